/*
 * Runs an automatic multi-kill attack: the party's per-tap damage times a level-based tap count
 * forms a damage budget that is spent on successive enemies. MusougiriStart first asks the server
 * to spend three stamina, and runs the kill loop only if that succeeds; IsEnableMusougiri is a
 * separate pre-check. Static fields carry damage and stage state between steps, so
 * SetDamageAndStage must run before either the check or the loop reads them. After the loop, the
 * code saves progress, grants rewards, stores the results and sends them to the server, and only
 * then does a result layout open.
 */
using System;
using UnityEngine;

using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class RaidBoss2Musougiri {
	
	public static bool isTargetMeter = false;
	
	/// <summary>
	/// Per-run results, reset at the start of each run and copied into Musougiri for the result
	/// screen.
	/// </summary>
	public static int deadCount = 0;
	public static int getFlag = 0;
	public static int getMedal = 0;
	public static int getFood = 0;
	
	private static long oneTapDamge = 0;
	/// <summary>
	/// Damage budget: one-tap damage times the level's tap count, e.g. 1,200 × 30 = 36,000.
	/// </summary>
	private static long totalDamage = 0;
	/// <summary>
	/// Unspent budget, reduced by each kill.
	/// </summary>
	private static long remainHp = 0;
	private static long subtractHp = 0;
	
	/// <summary>
	/// Returns true only when the budget covers the current enemy's hp minus its stored damage;
	/// e.g. hp 50,000 with 20,000 stored needs 30,000, so a 36,000 budget passes. In Field mode, a
	/// time table that has ended always fails.
	/// </summary>
	public static bool IsEnableMusougiri() {
		// Sets totalDamage and, in Field mode, the battleFieldSetting that the time check below
		// reads.
		SetDamageAndStage();
		
		RaidBoss2.EnemySettingBase enemyData = RaidBoss2BattleManager.GetEnemyData(true);
		if (RaidBoss2BattleManager.fieldMode == "Field" && RaidBoss2BattleManager.battleFieldSetting.timeTableEndUnixTime <= LGS.Time.GetUnixTime()) {
			return false;
		}
		
		subtractHp = enemyData.hp - UserData.RaidBoss2_GetDamageStock(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
		
		if (totalDamage < subtractHp) {
			return false;
		}
		
		return true;
	}

	public static void MusougiriStart() {
        SendStaminaRequest(() => {
            MusouGiriAction();
        });
	}

    /// <summary>
    /// With under three stamina it returns silently, with no request and no callback.
    /// </summary>
    private static void SendStaminaRequest(Action successAction) {
        if (RaidBoss.GetCurrentStamina() < 3) {
            return;
        }

        GlobalLayoutController.serverErrorRetryAction = () => SendStaminaRequest(successAction);
        GlobalLayoutController.ViewConnecting();
        string API = "app_api/raidboss/stamina_use3.php";
        string wwwStrings = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
        string wwwKey = "YOUR_API_KEY";
        string wwwSalt = "YOUR_API_SALT";
        string wwwIv = "YOUR_API_IV";
        string wwwEncodeKey = "YOUR_API_ENCODE_KEY";
        int debugMode = 0;
        float timeout = 5f;
        // A response that isn't an integer attack id shows a server error and skips successAction.
        Action<string> Success = (res) => {
            try {
                RaidBoss.attackId = int.Parse(res);
            }
            catch (Exception ex) {
                UnityEngine.Debug.Log(ex);
                GlobalLayoutController.ViewServerError();
                return;
            }
            // Spending three stamina pushes the repair time three cycles later; at full stamina
            // the timer restarts from now instead.
            if (RaidBoss.GetCurrentStamina() == RaidBoss.maxStaminaCount) {
                RaidBoss.staminaRepairTime = LGS.Time.GetUnixTime() + RaidBoss.staminaRepairTimeCycle * 3;
            }
            else {
                RaidBoss.staminaRepairTime += RaidBoss.staminaRepairTimeCycle * 3;
            }
            GlobalLayoutController.HideConnecting();
            successAction();
        };
        Action Failed = () => {
            GlobalLayoutController.ViewServerError();
        };
        LGS.APIRequestSimpleText(API, wwwStrings, wwwKey, wwwSalt, wwwIv, wwwEncodeKey, debugMode, timeout, Success, Failed);
    }

    /// <summary>
    /// ダメージの計算と、処理するステージをセットする
    /// </summary>
	private static void SetDamageAndStage() {
		
		oneTapDamge = GirlManager.GetPartyTotalAttackWithoutExCharacter_ForMusouGiri();
		// Ex characters at level 0 add nothing.
		string[] exSet = GirlSetting.GetExCharacterIdList();
		foreach (string id in exSet) {
			if (UserData.GetExCharacterLevel(id) == 0) {
				continue;
			}
			oneTapDamge += GirlSetting.GetRealExGirlData(id, UserData.GetExCharacterLevel(id)).attackPerSecond;
		}
		
		
		totalDamage = oneTapDamge * Musougiri.tapCount[UserData.GetMusouGiriLevel()];
		remainHp = totalDamage;
		
		Debug.Log("1タップで与えるダメージ： " + oneTapDamge);
		Debug.Log("与えるダメージ合計： " + totalDamage);
		
		
		// March: the first 1-based stage whose cleared count is below its enemy total becomes the
		// playing stage, resuming at that count; if every stage is cleared, the stage number stays
		// 0.
		if (RaidBoss2BattleManager.fieldMode == "March") {
			RaidBoss2BattleManager.playingTimeTableNumber = 0;
			RaidBoss2BattleManager.playingMarchStageNumber = 0;
			RaidBoss2BattleManager.playingMarchClearEnemyCount = 0;
			
			for (int i = 1; i <= RaidBoss2.marchStageTotalEnemyCount.Count; i++) {
				if (UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId, i) >= RaidBoss2.marchStageTotalEnemyCount[i]) {
					continue;
				}
				RaidBoss2BattleManager.playingMarchStageNumber = i;
				RaidBoss2BattleManager.playingMarchClearEnemyCount = UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId, i);
				break;
			}
		}
		else if (RaidBoss2BattleManager.fieldMode == "Field") {
			// Field: reloads this time table's setting and its cleared count.
			RaidBoss2BattleManager.battleFieldSetting = RaidBoss2.GetTimeTableDetail(RaidBoss2BattleManager.playingTimeTableNumber);
			RaidBoss2BattleManager.playingFieldClearEnemyCount = UserData.RaidBoss2_GetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
		}
		
	}

	private static void MusouGiriAction() {
        //結果用に変数を０初期化
        deadCount = 0;
		getFlag = 0;
        getMedal = 0;
        getFood = 0;
        totalDamage = 0;
        remainHp = 0;
        subtractHp = 0;

        SetDamageAndStage();
		
		// Kills at most maxDeadCount enemies for the level; GetEnemyData reflects the progress
		// that the steps below advance.
		for (int i = 1; i <= Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]; i++) {
			RaidBoss2.EnemySettingBase enemyData = RaidBoss2BattleManager.GetEnemyData(true);
			
			// Only the first enemy has stored damage subtracted, and the stock is then cleared so
			// it is not counted twice.
			if (deadCount == 0) {
				subtractHp = enemyData.hp - UserData.RaidBoss2_GetDamageStock(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
				UserData.RaidBoss2_ResetDamageStock(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
			}
			else {
				subtractHp = enemyData.hp;
			}
			
			// An enemy the budget can't finish takes the leftover as damage stock and ends the
			// run; e.g. 36,000 kills a first enemy needing 30,000, then 6,000 is stored against a
			// 10,000 hp one.
			if (remainHp < subtractHp) {
				UserData.RaidBoss2_AddDamageStock(RaidBoss2.currentRaidBossId, remainHp, RaidBoss2BattleManager.playingTimeTableNumber);
				Debug.Log("攻撃時残りHP： " + subtractHp + " 次回の最初の敵のhp： " + (subtractHp - remainHp));
				break;
			}
            deadCount++;
            remainHp -= subtractHp;
			Debug.Log("攻撃時残りHP： " + subtractHp + " 与えるダメージ残り： " + remainHp);

            getFlag += enemyData.getFlagCount;
            getMedal += enemyData.getMedalCount;
			getFood += enemyData.getItemCount;
			
			// Reaching a stage's enemy total moves to the next stage at count 0; passing the last
			// stage ends the loop.
			if (RaidBoss2BattleManager.fieldMode == "March") {
				RaidBoss2BattleManager.playingMarchClearEnemyCount++;
				if (RaidBoss2BattleManager.playingMarchClearEnemyCount >= RaidBoss2.marchStageTotalEnemyCount[RaidBoss2BattleManager.playingMarchStageNumber]) {
					RaidBoss2BattleManager.playingMarchStageNumber++;
					RaidBoss2BattleManager.playingMarchClearEnemyCount = 0;
				}
				if (RaidBoss2BattleManager.playingMarchStageNumber > RaidBoss2.marchStageTotalEnemyCount.Count) {
					break;
				}
			}
			else if (RaidBoss2BattleManager.fieldMode == "Field") {
				RaidBoss2BattleManager.playingFieldClearEnemyCount++;
			}
        }

        Debug.Log("無双斬り 結果 deadCount:" + deadCount + " getFlag:" + getFlag + " getFood:" + getFood + " getMedal:" + getMedal);

        // 入手アイテムを加える
        UserData.UpMedalCount(getMedal);
		for (int i = 0; i < getFood; i++) {
            UserData.UpFoodItemCount(GirlSetting.DropItemLot(), 1);
        }
		
		if (RaidBoss2BattleManager.fieldMode == "March") {
			UserData.RaidBoss2_SetPlayingMarchStage(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingMarchStageNumber, RaidBoss2BattleManager.playingMarchClearEnemyCount);
			UserData.RaidBoss2_SetBattlingEnemyImage(RaidBoss2.currentRaidBossId, 0, string.Empty);
		}
		else if (RaidBoss2BattleManager.fieldMode == "Field") {
			UserData.RaidBoss2_SetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber, RaidBoss2BattleManager.playingFieldClearEnemyCount);
			UserData.RaidBoss2_SetBattlingEnemyImage(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber, string.Empty);
		}


        // 結果表示用に保存
        Musougiri.deadCount = deadCount;
        Musougiri.getFlag = getFlag;
        Musougiri.getMedal = getMedal;
        Musougiri.getFood = getFood;

        int tableNumber, setPlayLogCount;
		if (RaidBoss2BattleManager.fieldMode == "March") {
			// March stage numbers are offset by 100000, so stage 3 is logged and sent as 100003;
			// Field uses the time table number.
			tableNumber = RaidBoss2BattleManager.playingMarchStageNumber + 100000;
			setPlayLogCount = RaidBoss2BattleManager.playingMarchClearEnemyCount;
		}
		else {
			tableNumber = RaidBoss2BattleManager.playingTimeTableNumber;
			setPlayLogCount = RaidBoss2BattleManager.playingFieldClearEnemyCount;
		}
		
		RaidBoss2.selfFlag += getFlag;
		RaidBoss2.playLog[tableNumber] = setPlayLogCount;
		// The layout opens and preferences are written only once SendResult calls back; level 0
		// uses the regular layout, any other level the Oni one.
		RaidBoss2.SendResult(tableNumber, getFlag, setPlayLogCount, () => {
			if (UserData.GetMusouGiriLevel() == 0) {
				MusougiriLayoutController.isRaidboss2 = true;
				MusougiriLayoutController.SetStart();
			}
			else {
				OniMusougiriLayoutController.isRaidboss2 = true;
				OniMusougiriLayoutController.SetStart();
			}
    
			RaidPlayerPrefs.Write();
		});
	}
	
}
