/*
 * Builds the raid party. Reset creates a controller for each filled normal slot under keys 1 to n
 * and for each Ex character with a nonzero level under the keys after those. It also records the
 * highest super-plus level and the best level at it, places every member and sets their attack
 * cycles. TapAttack sends taps to the leader and to every Ex character, but only while battle
 * progress is allowed.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class RaidBossGirlManager : MonoBehaviour {
	//	アイドル
	static Dictionary<int, RaidBossGirlController> girlController;
	public static int maxLimitOverLevelInParty = 0;	//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルのスーパープラスレベル
	public static int maxLevelInParty = 0;	//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルの中で、最もレベルが高いアイドルのレベル
	int normalCharacterCount;	//	出撃している通常アイドルの数
	int exCharacterCount;	//	出撃しているExアイドルの数
	int leaderPositionNumber;	//	リーダーの配列位置
	RaidBossGirlController leaderGirlController;

	public static long GetAllPartyMemberTotalAttack () {
		// Returns 0 before the first Reset. Ex members are included, unlike the total that Reset
		// builds.
		if(girlController == null)	return 0;
		long a = 0;
		foreach (var item in girlController) {
			a += item.Value.GetRealGirlData().attackPerSecond;
		}
		return a;
	}

	//	アイドルの初期化と配置（最初に実行する関数）
	public void Reset () {
		maxLimitOverLevelInParty = 0;	//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルのスーパープラスレベル
		maxLevelInParty = 0;	//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルの中で、最もレベルが高いアイドルのレベル
		girlController = new Dictionary<int, RaidBossGirlController>();
		GirlManager.partyTotalAttackWithoutExCharacter_catch = 0;	//	Ex以外のパーティーの合計攻撃力
		//	通常アイドルの生成（Exを除く）
		normalCharacterCount = 0;
		// Empty slots are skipped and the rest are packed. Example: filled slots 1, 3 and 4 become
		// keys 1, 2 and 3.
		for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) {
			string memberId = UserData.GetBattleMemberId(i);
			if (memberId == null || memberId == string.Empty)	continue;
			normalCharacterCount++;
			girlController[normalCharacterCount] = RaidBossGirlController.MakeNewGirl();
			girlController[normalCharacterCount].enabeleBattleAction = true;
			girlController[normalCharacterCount].Reset(normalCharacterCount, memberId, false);
			//	既存処理
			GirlManager.partyTotalAttackWithoutExCharacter_catch += girlController[normalCharacterCount].attackPerSecond;
			//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルを探す為の処理
			if (maxLimitOverLevelInParty < girlController[normalCharacterCount].GetRealGirlData().limitOverLevel) {
				maxLimitOverLevelInParty = girlController[normalCharacterCount].GetRealGirlData().limitOverLevel;
				maxLevelInParty = 1;
			}
			//	パーティー内にいるアイドルで最もスーパープラスが進んでいるアイドルの中で、最もレベルが高いアイドルのレベルを特定する為の処理
			if (maxLimitOverLevelInParty == girlController[normalCharacterCount].GetRealGirlData().limitOverLevel && maxLevelInParty < girlController[normalCharacterCount].GetRealGirlData().level) {
				maxLevelInParty = girlController[normalCharacterCount].GetRealGirlData().level;
			}
		}
		leaderPositionNumber = UserData.GetLeaderPositionNumber();
		// The leader position is used as a packed key; if no member has that key, the dictionary
		// indexer throws.
		leaderGirlController = girlController[leaderPositionNumber];
		//	Exアイドルの生成
		string[] exCharacterIdList = GirlSetting.GetExCharacterIdList();
		exCharacterCount = 0;
		foreach (string exCharacterId in exCharacterIdList) {
			if (UserData.GetExCharacterLevel(exCharacterId) == 0)	continue;
			exCharacterCount++;
			girlController[normalCharacterCount + exCharacterCount] = RaidBossGirlController.MakeNewGirl();
			girlController[normalCharacterCount + exCharacterCount].enabeleBattleAction = true;
			girlController[normalCharacterCount + exCharacterCount].Reset(normalCharacterCount + exCharacterCount, exCharacterId, true);
		}
		//	アイドル位置配置
		int No = 1;
		Dictionary<int, Vector3> pos = BattleGirlPositionSetting.GetBattlePosition(girlController.Count);
		girlController[No].TF.localPosition = pos[No];
		//	Exアイドルの配置
		for (int i = 1; i <= exCharacterCount; i++) {
			No++;
			girlController[normalCharacterCount + i].TF.localPosition = pos[No];
		}
		//	残りの通常アイドルの配置
		for (int i = 2; i <= normalCharacterCount; i++) {
			No++;
			girlController[i].TF.localPosition = pos[No];
		}
		GirlManager.useSSPercentage = MachineSpec.GetUseSSPercentage(girlController.Count);	//	実際に使用するSSエフェクトの数を機種と人数で縛り、表示を間引く

		//	先行していた場合は後方へ移動
		foreach (var item in girlController) {
			item.Value.PositionAdjust();
			//	最初の攻撃にばらつきが欲しいので、格好の後に攻撃制限を掛ける
			item.Value.AttackCycleAdjust(GirlSetting.battleMemberCountAttackCycleMagnification[normalCharacterCount + exCharacterCount]);
		}
	}

	//	攻撃コンテンツ
	//	タップ攻撃
	public void TapAttack () {
		if (RaidBossBattleManager.enableBattleProgress == false)	return;
		leaderGirlController.TapAttack();	//	リーダー
		foreach (var item in girlController) {	//	Ex
			if (item.Value.isExCharacter == false)	continue;
			item.Value.TapAttack();
		}
	}
}
