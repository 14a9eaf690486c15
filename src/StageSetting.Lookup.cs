/*
 * Turns the static per-stage table into the concrete values a battle uses, and answers which
 * enemies the player has already met. GetRealStageData and GetRealEnemyData share one branch: on
 * the last stage, once it is cleared, they build a loop stage with GetAfterAllStageClearStageData;
 * otherwise they read the table directly. The static temp fields carry the chosen settings between
 * steps inside a call. stageSettings must hold data before any method here runs.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class StageSetting {

	public class StageSettingBase {
		public string backgroundImageName;
		public string clearBonusType;
		public string clearBonusValue;
		public string normalBGM;
		public string bossBGM;
		public int enemyHpBase;
		public int bossHpBase;
		public int[] enemyOrder;
		public Dictionary<int,EnemySettingBase> enemySettings;
		public EnemySettingBase bossSetting;
	}

	public class EnemySettingBase {
		public string SSFileName;
		public long hpMagnification;
		public int damageItemCountMin;
		public int damageItemCountMax;
		public int deadItemCountMin;
		public int deadItemCountMax;
		public string deadBigPlantSeedId;
		public int deadBigPlantSeedCount;
	}


	public class RealStageData {
		public string backgroundImageName;
		public int enemyCount;
		public string clearBonusType;
		public string clearBonusValue;
		public string normalBGM;
		public string bossBGM;
	}

	public class RealEnemyData {
		public bool isBoss;
		public string SSFileName;
		public long maxHp;
		public int damageItemCount;
		public int deadItemCount;
		public string deadBigPlantSeedId;
		public int deadBigPlantSeedCount;
	}

	/// <summary>
	/// A new object is assigned on every call, so objects returned earlier keep their values.
	/// </summary>
	private static StageSetting.RealStageData returnRealStageData;
	private static StageSetting.RealEnemyData returnRealEnemyData;
	private static StageSetting.StageSettingBase stageSetting_temp;
	private static StageSetting.EnemySettingBase enemySetting_temp;



	/// <summary>
	/// Keyed by stage number; GetTotalStageCount treats the entry count as the last stage number,
	/// so keys are expected to run 1..N.
	/// </summary>
	private static Dictionary<int,StageSetting.StageSettingBase> stageSettings;

	public static bool IsExistStage(int stageNumber) {
		return(stageSettings.ContainsKey(stageNumber));
	}
	
	public static StageSetting.RealStageData GetRealStageData(int stageNumber) {
		returnRealStageData = new StageSetting.RealStageData();


		// オールステージクリア後ループステージの場合
		if(stageNumber == GetTotalStageCount() && UserData.IsClearStage(GetTotalStageCount())) {

			// まだループ先が決まってない場合はランダムに決める
			if(UserData.GetPlaingStageNumberAfterAllStageClear() == 0) {
				// Random.Range with int arguments excludes the upper bound, so with 5 stages the
				// loop target is 2..5. Zero means no target has been chosen yet, and the stored
				// choice is reused on later calls.
				UserData.SetPlaingStageNumberAfterAllStageClear(UnityEngine.Random.Range(2, GetTotalStageCount() + 1));
			}
			
			// ループ先のステージ設定データを取得
			stageSetting_temp = GetAfterAllStageClearStageData();

			
		}
		else {
			if (stageSettings.ContainsKey (stageNumber)) {
				stageSetting_temp = stageSettings [stageNumber];
			} else {
				// An unknown stage number falls back to stage 1.
				stageSetting_temp = stageSettings [1];
			}
		}


		returnRealStageData.clearBonusType = stageSetting_temp.clearBonusType;
		returnRealStageData.clearBonusValue = stageSetting_temp.clearBonusValue;
        returnRealStageData.backgroundImageName = stageSetting_temp.backgroundImageName;
        // The enemy count is the length of the spawn order, not the number of distinct enemy
        // settings.
        returnRealStageData.enemyCount = stageSetting_temp.enemyOrder.Length;
		returnRealStageData.normalBGM = stageSetting_temp.normalBGM;
		returnRealStageData.bossBGM = stageSetting_temp.bossBGM;
        return returnRealStageData;
    }


	/// <summary>
	/// enemyNumber is 1-based; 0 asks for the boss. The stage is resolved the same way as in
	/// GetRealStageData.
	/// </summary>
	public static StageSetting.RealEnemyData GetRealEnemyData(int stageNumber, int enemyNumber, long partyTotalAttack) {
		returnRealEnemyData = new StageSetting.RealEnemyData();

		
		// オールステージクリア後ループステージの場合
		if(stageNumber == GetTotalStageCount() && UserData.IsClearStage(GetTotalStageCount())) {
			
			// まだループ先が決まってない場合はランダムに決める
			if(UserData.GetPlaingStageNumberAfterAllStageClear() == 0) {
				UserData.SetPlaingStageNumberAfterAllStageClear(UnityEngine.Random.Range(2, GetTotalStageCount() + 1));
			}
			
			// ループ先のステージ設定データを取得
			stageSetting_temp = GetAfterAllStageClearStageData();
			
			
		}
		else {
			if(stageSettings.ContainsKey(stageNumber)) {
				stageSetting_temp = stageSettings[stageNumber];
			}
			else {
				stageSetting_temp = stageSettings[1];
			}
		}


		// ボスじゃない場合
		if(enemyNumber != 0 && stageSetting_temp.enemyOrder.Length != 0) {

			if(stageSetting_temp.enemyOrder.Length >= enemyNumber) {
				enemySetting_temp = stageSetting_temp.enemySettings[stageSetting_temp.enemyOrder[enemyNumber-1]];
			}
			else {
				// An enemyNumber past the end of enemyOrder reuses the first entry in the order.
				enemySetting_temp = stageSetting_temp.enemySettings[stageSetting_temp.enemyOrder[0]];
			}

			returnRealEnemyData.isBoss = false;

			// The HP scales with party strength. Example: enemyHpBase 100, hpMagnification 3 and
			// partyTotalAttack 50 give 100 + 150 = 250. The int base is widened to long.
			returnRealEnemyData.maxHp = stageSetting_temp.enemyHpBase + enemySetting_temp.hpMagnification * partyTotalAttack;

		}

		// ボスの場合
		else {
			enemySetting_temp = stageSetting_temp.bossSetting;

			returnRealEnemyData.isBoss = true;

			returnRealEnemyData.maxHp = stageSetting_temp.bossHpBase + enemySetting_temp.hpMagnification * partyTotalAttack;

		}

		returnRealEnemyData.SSFileName = enemySetting_temp.SSFileName;

		// The upper bound gets +1 because the int overload of Random.Range excludes it. Min 1 and
		// max 3 give 1, 2 or 3.
		returnRealEnemyData.damageItemCount = UnityEngine.Random.Range(enemySetting_temp.damageItemCountMin, enemySetting_temp.damageItemCountMax+1);
		returnRealEnemyData.deadItemCount = UnityEngine.Random.Range(enemySetting_temp.deadItemCountMin, enemySetting_temp.deadItemCountMax+1);

		returnRealEnemyData.deadBigPlantSeedId = enemySetting_temp.deadBigPlantSeedId;
		returnRealEnemyData.deadBigPlantSeedCount = enemySetting_temp.deadBigPlantSeedCount;


		return returnRealEnemyData;
		
	}

	/// <summary>
	/// Mixes two stages. HP bases, spawn order and enemy stats come from the final stage, while the
	/// background, the music and every sprite name come from the loop target. The clear bonus
	/// fields are not copied, so they stay null. The loop target must already be stored in
	/// UserData.
	/// </summary>
	public static StageSettingBase GetAfterAllStageClearStageData() {

		StageSetting.StageSettingBase settingDataBase = new StageSetting.StageSettingBase();

		StageSetting.StageSettingBase settingDataBase1_origin = stageSettings[GetTotalStageCount()];
		StageSetting.StageSettingBase settingDataBase2_newLoopTarget = stageSettings[UserData.GetPlaingStageNumberAfterAllStageClear()];

		settingDataBase.backgroundImageName = settingDataBase2_newLoopTarget.backgroundImageName;
		settingDataBase.normalBGM = settingDataBase2_newLoopTarget.normalBGM;
		settingDataBase.bossBGM = settingDataBase2_newLoopTarget.bossBGM;
		settingDataBase.enemyHpBase = settingDataBase1_origin.enemyHpBase;
		settingDataBase.bossHpBase = settingDataBase1_origin.bossHpBase;
		settingDataBase.enemyOrder = settingDataBase1_origin.enemyOrder;



		// These are the final stage's own dictionary and boss objects, not copies. The SSFileName
		// writes below therefore change the final stage's stored entries.
		settingDataBase.enemySettings = settingDataBase1_origin.enemySettings;
		settingDataBase.bossSetting = settingDataBase1_origin.bossSetting;

		foreach(KeyValuePair<int, StageSetting.EnemySettingBase> enemySettingData in settingDataBase1_origin.enemySettings) {
			// The loop target is indexed with the final stage's enemy keys, so it must contain
			// every one of those keys or the lookup throws.
			settingDataBase.enemySettings[enemySettingData.Key].SSFileName = settingDataBase2_newLoopTarget.enemySettings[enemySettingData.Key].SSFileName;
		}
		settingDataBase.bossSetting.SSFileName = settingDataBase2_newLoopTarget.bossSetting.SSFileName;
		

		return settingDataBase;
		
	}
	


	/// <summary>
	/// Tests the same condition that GetRealStageData and GetRealEnemyData use to enter loop mode.
	/// </summary>
	public static bool IsAfterAllStageClearLooping(int playingStageNumber) {
		if(playingStageNumber != GetTotalStageCount()) {
			return false;
		}
		if(!UserData.IsClearStage(GetTotalStageCount())) {
			return false;
		}
		return true;
	}


	public static int GetTotalStageCount() {
		return stageSettings.Count;
	}


	/// <summary>
	/// Collects the normal-enemy sprite names from stages numbered below the current playing stage,
	/// each name once. List.Contains makes this scan linear per insert.
	/// </summary>
	public static string[] GetDictionaryNormalEnemys() {
		List<string> normalEnemyList = new List<string>();
		foreach(KeyValuePair<int, StageSetting.StageSettingBase> stageSettintData in stageSettings) {
			if(stageSettintData.Key < UserData.GetPlayingStageNumber()) {
				for(int i=0; i<=(stageSettintData.Value.enemyOrder.Length-1); i++) {
					if(!normalEnemyList.Contains(stageSettintData.Value.enemySettings[stageSettintData.Value.enemyOrder[i]].SSFileName)) {
						normalEnemyList.Add(stageSettintData.Value.enemySettings[stageSettintData.Value.enemyOrder[i]].SSFileName);
					}
				}
			}
		}


		return normalEnemyList.ToArray();
	}

	/// <summary>
	/// Same as the normal-enemy list, but takes one boss sprite per earlier stage.
	/// </summary>
	public static string[] GetDictionaryBossEnemys() {
		List<string> retArray = new List<string>();
		foreach(KeyValuePair<int, StageSetting.StageSettingBase> stageSettintData in stageSettings) {
			if(stageSettintData.Key < UserData.GetPlayingStageNumber()) {
				if(!retArray.Contains(stageSettintData.Value.bossSetting.SSFileName)) {
					retArray.Add(stageSettintData.Value.bossSetting.SSFileName);
				}
			}
		}


		return retArray.ToArray();
	}


	/// <summary>
	/// Maps each sprite name to the stage where enumeration first meets it. It returns true if any
	/// name maps to stageNumber. Stages at or above the playing stage are never scanned, so such a
	/// stageNumber gives false.
	/// </summary>
	public static bool IsFirstEncountEnemyInStage(int stageNumber) {
		Dictionary<string, int> firstEncountEnemys = new Dictionary<string, int>();

		foreach(KeyValuePair<int, StageSetting.StageSettingBase> stageSettintData in stageSettings) {
			if(stageSettintData.Key < UserData.GetPlayingStageNumber()) {
				for(int i=0; i<=(stageSettintData.Value.enemyOrder.Length-1); i++) {
					if(!firstEncountEnemys.ContainsKey(stageSettintData.Value.enemySettings[stageSettintData.Value.enemyOrder[i]].SSFileName)) {
						firstEncountEnemys.Add(stageSettintData.Value.enemySettings[stageSettintData.Value.enemyOrder[i]].SSFileName, stageSettintData.Key);
					}
				}
			}
		}


		return firstEncountEnemys.ContainsValue(stageNumber);
	}

	/// <summary>
	/// Boss version of the check above. Two stages sharing a boss sprite credit only the stage
	/// reached first.
	/// </summary>
	public static bool IsFirstEncountBossInStage(int stageNumber) {
		Dictionary<string, int> firstEncountEnemys = new Dictionary<string, int>();

		foreach(KeyValuePair<int, StageSetting.StageSettingBase> stageSettintData in stageSettings) {
			if(stageSettintData.Key < UserData.GetPlayingStageNumber()) {
				if(!firstEncountEnemys.ContainsKey(stageSettintData.Value.bossSetting.SSFileName)) {
					firstEncountEnemys.Add(stageSettintData.Value.bossSetting.SSFileName, stageSettintData.Key);
				}
			}
		}


		return firstEncountEnemys.ContainsValue(stageNumber);
	}





}
