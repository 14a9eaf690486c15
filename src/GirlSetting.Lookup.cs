/*
 * Builds runtime character records from the static setting tables and derives game values from
 * them: attack per level, level-up and limit-over costs, sell prices, random drops and ID lists.
 * GetRealGirlData merges the two base tables for an id and clamps limit-over level and level
 * against maxLvAtLimitOverLevel. It then adds bonus percentages read from UserData.
 * GetRealExGirlData builds EX characters from per-level arrays, scaling attack from the team's
 * total attack. Attack and sell-price totals are memoized in static caches that recurse down
 * through lower limit-over levels, and several other static fields are shared between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GirlSetting {
	/// <summary>
	/// Currency of the first purchase; only Gold is tested here, to hide gold-priced characters the
	/// user already owns.
	/// </summary>
	public enum FirstPriceType : int {
		Gold = 0,
		Dia,
		Medal,
	}
	
	/// <summary>
	/// Flattened, computed view of one character at one level and limit-over level, filled by
	/// GetRealGirlData or GetRealExGirlData; fields a builder does not set keep their defaults,
	/// e.g. levelUpCost stays 0 when enableLevelUp is false.
	/// </summary>
	public class RealGirlData {
		public string girlId;
		public string name;
		public string imageTextureName;
		public string iconTextureName;
		public string imageFileName;
		public bool isBigCharacter;
		public Vector3 positionAdjust;
		
		public int level;
		public int limitOverLevel;

		/// <summary>
		/// Already includes the team, attack and leader bonus percentages applied in
		/// GetRealGirlData.
		/// </summary>
		public long attackPerSecond;
		public float attackCycleSecond;
		public float attackCycleSecondBase;
		public string attackEffectName;
		public int attackCount;
		public int attackAnimationFrameCount;
		public bool antiAttackAnimationLoop;
		
		public int absenceTimeSecond;
		public float absenceItemAt1Minutes;
		public float absenceItemMax;
		
		public string levelUpCostRank;
		public string attackPerSecondRank;
		public string absenceTimeRank;
		public string dropItemRank;
		public int dropItemCycleCount;
		public DropItemSettingBase[] dropItemTable;
		
		public FirstPriceType priceType;
		public int price;
		
		public bool enableLevelUp;
		public bool enableLimitOver;
		
		public int levelUpCost;
		public int limitOverCost;
		
		/// <summary>
		/// Attack at the next level when a level-up is possible, or attack at level 1 of the next
		/// limit-over level when only a limit-over is possible; the latter carries no bonuses.
		/// </summary>
		public long nextLevelAttack;

		public int maxLevel;
		public int maxLimitOverLevel;

		public bool isExCharacter;
		
		/// <summary>
		/// Set only for EX characters, from the exAttackMagnification array at the current and next
		/// level.
		/// </summary>
		public float exAttackMagnification;
		public float nextLevelExAttackMagnification;

		public int characterVersion;
		public string Ver2ImagePrefabName;
		public string Ver2AnimationNameKey;
		public SpecialAttack.SpecialAttackImageSetting specialAttackImageSetting;
		public SpecialAttack.SpecialAttackSetting specialAttackSetting;
		public float specialAttackWaitSecond;
	}
	
	// ---------- 女子基本設定 ----------
	public class GirlSettingBase {
		public string name;
		public string imageTextureName;
		public string iconTextureName;
		public string imageFileName;
		public bool isBigCharacter;
		public Vector3 positionAdjust = new Vector3(0.0f, 0.0f, 0.0f);
		public string attackEffectName;
		public int attackAnimationFrameCount;
		public bool antiAttackAnimationLoop;
		//EXキャラの設定
		public float[] exAttackCycleSecond;
		/// <summary>
		/// The EX arrays are indexed by level, so each needs at least maxLevel+1 entries, where
		/// maxLevel is GirlSettingBase2.price.Length - 1.
		/// </summary>
		public int[] exAttackCount;
		public float[] exAttackMagnification;
		public int[] exAbsenceTimeMinutes;

		public int characterVersion = 1; // 新コンテンツかどうか(ver2以上の場合新コンテンツ)
		public string Ver2ImagePrefabName = null; // Ver2のキャラクタ画像プレハブ
		public string Ver2AnimationNameKey = null; // Ver2のキャラクターアニメキー

		public SpecialAttack.SpecialAttackImageSetting specialAttackImageSetting;
	}

	/// <summary>
	/// Numeric half of a character's settings, keyed by the same id as GirlSettingBase;
	/// IsExistGirlData requires an entry in both tables.
	/// </summary>
	public class GirlSettingBase2 {
		public int attackPerSecondBase;
		public float attackCycleSecond;
		public int attackCount;
		public string levelUpCostRank;
		public string attackPerSecondRank;
		public string absenceTimeRank;
		public string dropItemRank;
		public FirstPriceType priceType;
		/// <summary>
		/// GetRealGirlData reads index 1 as the purchase price; for EX characters the length fixes
		/// the max level and entry level+1 is the cost of reaching that level.
		/// </summary>
		public int[] price;
	}
	
	// ---------- 女子必殺技攻撃 ----------
	public class GirlSpecialAttackSettingBase {
		public SpecialAttack.SpecialAttackSetting specialAttackSetting;
		public float specialAttackWaitSecond ;
	}
	
	// ---------- ドロップアイテム ----------
	public class DropItemSettingBase{
		/// <summary>
		/// Relative weight: an entry's chance is its odds divided by the sum of all odds in the
		/// table.
		/// </summary>
		public int odds;
		public int itemId;
	}
	
	// ======================================================================

	// ---------- ドロップロット抽選 ----------
	public static int DropItemLot() {
		// ドロップするアイテムをランダムに抽選
		dropItemTable = dropItemSetting[UserData.GetGetableFoodLevel()];
		// Adds the rockOnItem with weight 20 to the table chosen for the current food level.
		if(rockOnItem != 0) {
			dropItemTable.Add(new DropItemSettingBase{odds=20, itemId=rockOnItem});
		}
		
		oddsTotal = 0;
		foreach (DropItemSettingBase drop in dropItemTable) {
			oddsTotal += drop.odds;
		}
		
		// Integer Random.Range excludes its max, so the roll is 1..oddsTotal. Example: odds 50,
		// 30, 20 and roll 65 give 15 after the first entry and -15 after the second, so the second
		// item drops; roll 50 picks the first.
		oddsRand = Random.Range(1, oddsTotal+1);
		
		foreach (DropItemSettingBase drop in dropItemTable) {
			oddsRand -= drop.odds;
			if(oddsRand <= 0) {
				return drop.itemId;
			}
		}
		// Reached when no entry brings the roll to zero, e.g. all weights zero: total 0,
		// Range(1,1) returns 1 and nothing subtracts it, so the first item is returned.
		return dropItemTable[0].itemId;
	}
	
	/// <summary>
	/// Resolves each id in the week's lineup at level 1, limit-over 0, without team or leader
	/// bonuses; only gold-priced characters that are owned are dropped, so other price types stay
	/// listed even when owned.
	/// </summary>
	public static RealGirlData[] GetAddCharacterList(int weekNumber) {
		List<RealGirlData> retList = new List<RealGirlData>();
		foreach(string forGirlId in addCharacterListSetting[weekNumber]) {
			// 購入済キャラはリストから除く
			RealGirlData data = GetRealGirlData(forGirlId, 0, 1, false, false);
			if(data.priceType == FirstPriceType.Gold && UserData.IsPossessedGirl(forGirlId)) {
				continue;
			}
			
			retList.Add(data);
		}
		return retList.ToArray();
	}
	
	public static RealGirlData GetRealGirlData(string girlId, int limitOverLevel = 0, int level = 1, bool isBattleMember = false, bool leaderFlag = false) {
		// Ids missing from either table fall back to "PrKyouka", and the returned girlId is then
		// that fallback id.
		if(!IsExistGirlData(girlId)) {
			girlId = "PrKyouka";
		}
			
		GirlSettingBase data = girlBaseData[girlId];
		GirlSettingBase2 data2 = girlBaseData2[girlId];
		
		RealGirlData retData = new RealGirlData();
		
		retData.girlId = girlId;
		retData.name = data.name;
		retData.imageTextureName = data.imageTextureName;
		retData.iconTextureName = data.iconTextureName;
		retData.imageFileName = data.imageFileName;
		retData.isBigCharacter = data.isBigCharacter;
		retData.positionAdjust = data.positionAdjust;
		retData.levelUpCostRank = data2.levelUpCostRank;
		retData.attackPerSecondRank = data2.attackPerSecondRank;
		retData.absenceTimeRank = data2.absenceTimeRank;
		retData.dropItemRank = data2.dropItemRank;
		
		// maxLimitOverLevel is the last index of maxLvAtLimitOverLevel; requested values above it
		// are clamped down, and negative values are not clamped.
		retData.maxLimitOverLevel = maxLvAtLimitOverLevel.Count - 1;
		if(limitOverLevel > retData.maxLimitOverLevel) {
			limitOverLevel = retData.maxLimitOverLevel;
		}
		
		// Example: with maxLvAtLimitOverLevel of [50, 60], limitOverLevel 1 and level 70 give
		// level 60.
		retData.maxLevel = maxLvAtLimitOverLevel[limitOverLevel];
		if(level > retData.maxLevel) {
			level = retData.maxLevel;
		}
		retData.level = level;
		retData.limitOverLevel = limitOverLevel;
		
		retData.attackPerSecond = data2.attackPerSecondBase + GetRealAttackPerSecond(retData.attackPerSecondRank,limitOverLevel,level);
		retData.attackCycleSecond = data2.attackCycleSecond;
		retData.attackCycleSecondBase = data2.attackCycleSecond;
		retData.attackEffectName = data.attackEffectName;
		retData.attackCount = data2.attackCount;
		// A frame count of 0 means unset and becomes 5.
		if(data.attackAnimationFrameCount == 0) {
			retData.attackAnimationFrameCount = 5;
		} else {
			retData.attackAnimationFrameCount = data.attackAnimationFrameCount;
		}
		
		retData.antiAttackAnimationLoop = data.antiAttackAnimationLoop;

		// tmp keeps the unbonused attack so each bonus is a percentage of the same base and they
		// add rather than compound: base 1000, teamAttackUp 10, attackUp 20 gives 1000 + 100 + 200
		// = 1300.
		long tmp = retData.attackPerSecond;
		if(isBattleMember){
			retData.attackPerSecond +=(long)(tmp * (UserData.GetBonusValue("teamAttackUp")/100f));
		}
		if(leaderFlag) {
			retData.attackPerSecond += (long)(tmp * ((UserData.GetBonusValue("attackUp") + UserData.GetBonusValue("leaderAttackUp"))/100f));
		}else{
			retData.attackPerSecond += (long)(tmp * (UserData.GetBonusValue("attackUp")/100f));
		}

		// Absence values are looked up by absenceTimeRank, drop cycle by dropItemRank.
		retData.absenceTimeSecond = absenceTimeSecondSetting[retData.absenceTimeRank];
		retData.absenceItemAt1Minutes = absenceItemAt1MinutesSetting[retData.absenceTimeRank];
		retData.absenceItemMax = absenceItemMaxSetting[retData.absenceTimeRank];
		retData.dropItemRank = data2.dropItemRank;
		retData.dropItemCycleCount = dropItemCycleCountSetting[retData.dropItemRank];
		
		// The next-level preview uses the same bonus rules as the current attack.
		if(level < retData.maxLevel) {
			retData.enableLevelUp = true;
			retData.levelUpCost = GetRealLevelUpCost(data2.levelUpCostRank, limitOverLevel, level);
			retData.nextLevelAttack = data2.attackPerSecondBase + GetRealAttackPerSecond(retData.attackPerSecondRank, limitOverLevel, level+1);
			tmp = retData.nextLevelAttack;
			if(isBattleMember){
				retData.nextLevelAttack += (long)(tmp * (UserData.GetBonusValue("teamAttackUp")/100f));
			}
			if(leaderFlag) {
				retData.nextLevelAttack += (long)(tmp * ((UserData.GetBonusValue("attackUp") + UserData.GetBonusValue("leaderAttackUp"))/100f));
			}else{
				retData.nextLevelAttack += (long)(tmp * (UserData.GetBonusValue("attackUp")/100f));
			}
		}
		
		// リミットオーバー可能かどうか
		if(!retData.enableLevelUp && limitOverLevel < retData.maxLimitOverLevel) {
			// Reached only at max level with a higher limit-over level left, so level-up and
			// limit-over are never both enabled.
			retData.enableLimitOver = true;
			retData.limitOverCost = GetRealLimitOverCost(data2.levelUpCostRank, limitOverLevel);
			retData.nextLevelAttack = data2.attackPerSecondBase + GetRealAttackPerSecond(retData.attackPerSecondRank, limitOverLevel+1, 1);
		}

		retData.priceType = data2.priceType;
		// Index 1 of the price array is the purchase price.
		retData.price = data2.price[1];
		retData.characterVersion = data.characterVersion;
		retData.Ver2ImagePrefabName = data.Ver2ImagePrefabName;
		retData.Ver2AnimationNameKey = data.Ver2AnimationNameKey;

		// Special attack fields, including the image setting, are copied only when the id has an
		// entry in girlSpecialAttackBaseData.
		if(girlSpecialAttackBaseData.ContainsKey(girlId)) {
			retData.specialAttackImageSetting = data.specialAttackImageSetting;
			retData.specialAttackSetting = girlSpecialAttackBaseData[girlId].specialAttackSetting;
			retData.specialAttackWaitSecond = girlSpecialAttackBaseData[girlId].specialAttackWaitSecond;
		}

		return retData;
	}
	
	// ---------- EXキャラの生成 ----------
	public static RealGirlData GetRealExGirlData(string girlId, int level) {
		// Unlike GetRealGirlData, there is no existence check or fallback id here.
		GirlSettingBase data = exGirlBaseData[girlId];
		GirlSettingBase2 data2 = exGirlBaseData2[girlId];
		
		RealGirlData retData = new RealGirlData();
		
		retData.girlId = girlId;
		retData.name = data.name;
		retData.imageTextureName = data.imageTextureName;
		retData.iconTextureName = data.iconTextureName;
		retData.imageFileName = data.imageFileName;
		retData.isBigCharacter = data.isBigCharacter;
		retData.positionAdjust = data.positionAdjust;
		
		// Level is clamped only from above; price[0] is never read as a level-up cost.
		retData.maxLevel = data2.price.Length - 1;

		if(level > retData.maxLevel) {
			level = retData.maxLevel;
		}
		retData.level = level;
		
		// Team total attack, excluding EX characters, times this level's magnification; the
		// product is taken in decimal and truncated to long. Example: 1,000,000 × 0.5 gives
		// 500,000.
		retData.attackPerSecond = (long)((decimal)GirlManager.GetAllGirlTotalAttackWithoutExCharacter() * (decimal)data.exAttackMagnification[level]);
		retData.attackCycleSecond = data.exAttackCycleSecond[level];
		retData.attackCycleSecondBase = retData.attackCycleSecond;
		retData.attackEffectName = data.attackEffectName;
		retData.attackCount = data.exAttackCount[level];
		if(data.attackAnimationFrameCount == 0) {
			retData.attackAnimationFrameCount = 5;
		} else {
			retData.attackAnimationFrameCount = data.attackAnimationFrameCount;
		}
		
		retData.antiAttackAnimationLoop = data.antiAttackAnimationLoop;
		
		// The table holds minutes; the record holds seconds.
		retData.absenceTimeSecond = data.exAbsenceTimeMinutes[level] * 60;

		// EX characters take drop cycle and absence item values all from exCharacterDropItemRank,
		// while normal characters key the absence item tables by absenceTimeRank.
		retData.dropItemRank = exCharacterDropItemRank;
		retData.dropItemCycleCount = dropItemCycleCountSetting[retData.dropItemRank];
		retData.absenceItemAt1Minutes = absenceItemAt1MinutesSetting[retData.dropItemRank];
		retData.absenceItemMax = absenceItemMaxSetting[retData.dropItemRank];
		
		if(level < retData.maxLevel) {
			retData.enableLevelUp = true;
			// The cost of going from level to level+1 is price[level+1].
			retData.levelUpCost = data2.price[level+1];
			retData.nextLevelExAttackMagnification = data.exAttackMagnification[level+1];
		}
		
		retData.priceType = data2.priceType;

		retData.isExCharacter = true;
		retData.exAttackMagnification = data.exAttackMagnification[level];

		retData.characterVersion = data.characterVersion;
		retData.Ver2ImagePrefabName = data.Ver2ImagePrefabName;
		retData.Ver2AnimationNameKey = data.Ver2AnimationNameKey;

		return retData;
	}
	
	// ---------- 攻撃力の算出 ----------
	private static int GetRealAttackPerSecond(string attackPerSecondRank, int limitOverLevel, int level) {
		// attackCache[limitOverLevel][rank] holds attack at level 1 of that limit-over level: 0 at
		// limit-over 0, else the attack at the previous level's max plus one attackBase step.
		// Example: attackBase[0] 10, max level 50, attackBase[1] 20: limit-over 0 level 50 gives
		// 490, limit-over 1 level 1 gives 510, level 3 gives 550.
		if(!attackCache.ContainsKey(limitOverLevel)) {
			attackCache[limitOverLevel] = new Dictionary<string, int>();
		}
		if(!attackCache[limitOverLevel].ContainsKey(attackPerSecondRank)) {
			if(limitOverLevel == 0) {
				attackCache[limitOverLevel][attackPerSecondRank] = 0;
			} else {
				attackCache[limitOverLevel][attackPerSecondRank] = GetRealAttackPerSecond(attackPerSecondRank, limitOverLevel-1, maxLvAtLimitOverLevel[limitOverLevel-1]) + attackBase[limitOverLevel][attackPerSecondRank];
			}
		}
		
		return attackCache[limitOverLevel][attackPerSecondRank] + (level-1) * attackBase[limitOverLevel][attackPerSecondRank];
	}
	
	// ---------- レベルアップコストの算出 ----------
	private static int GetRealLevelUpCost(string levelUpCostRank, int limitOverLevel, int level) {
		// Returns the cost of going from level to level+1, equal to base × 1.03^(level-1),
		// truncated. Example: base 100, level 3 gives 100 × 1.03 × 1.03 = 106.09, so 106. The
		// running value is kept in the static field returnlevelUpCost.
		level++;
		
		returnlevelUpCost = levelUpCostBase[limitOverLevel][levelUpCostRank];
		for (int lv = 2; lv < level; lv++) {
			returnlevelUpCost = returnlevelUpCost * 1.03f;
		}
		return (int)returnlevelUpCost;
	}
	
	// ---------- リミットオーバーコストの算出 ----------
	private static int GetRealLimitOverCost(string levelUpCostRank, int limitOverLevel) {
		// Five times the cost of the final level-up step, from max level minus one to max level.
		return GetRealLevelUpCost(levelUpCostRank, limitOverLevel, maxLvAtLimitOverLevel[limitOverLevel] - 1) * 5;
	}
	
	// ---------- 売却価格の算出 ----------
	public static long GetSellPrice(int girlIndex) {
		// Sell price is sellPriceBase for the attack rank plus 70% of the level-up and limit-over
		// cost spent, with integer truncation: 1005 spent adds 703.
		long retSellPrice = 0;
		
		int limitOverLevel = UserData.GetGirlLimitOverLevel(girlIndex);
		int level = UserData.GetGirlLevel(girlIndex);
		RealGirlData girlData = GetRealGirlData(UserData.GetGirlListId(girlIndex), limitOverLevel, level, false, false);
		
		retSellPrice += sellPriceBase[girlData.attackPerSecondRank];
		
		if(!sellPriceCache.ContainsKey(girlData.levelUpCostRank)) {
			sellPriceCache[girlData.levelUpCostRank] = new Dictionary<int, long>();
		}
		// SetSellPriceCache fills the entry for limitOverLevel-1, the total spent through all
		// earlier limit-over levels; at limit-over 0 that is the -1 entry, which is 0.
		if(!sellPriceCache[girlData.levelUpCostRank].ContainsKey(limitOverLevel)) {
			SetSellPriceCache(girlData.levelUpCostRank, limitOverLevel-1);
		}
		
		long levelUpCostWork = sellPriceCache[girlData.levelUpCostRank][limitOverLevel-1];
		// Adds each step cost from level 1 up to the current level, since the cost for lv is the
		// price of reaching lv+1.
		for(int lv = 1;lv < girlData.level;lv++) {
			levelUpCostWork += GetRealLevelUpCost(girlData.levelUpCostRank, limitOverLevel, lv);
		}
		
		retSellPrice += (levelUpCostWork * 70 / 100);
		
		return retSellPrice;
	}
	
	/// <summary>
	/// Stores, per cost rank, the total spent to finish a limit-over level including its
	/// limit-over: the previous level's total plus level steps 1..maxLv-1 plus the limit-over cost.
	/// Index -1 is the base case 0, and the rank's inner dictionary must already exist.
	/// </summary>
	private static void SetSellPriceCache(string levelUpCostRank, int limitOverLevel) {
		if(limitOverLevel < 0) {
			sellPriceCache[levelUpCostRank][limitOverLevel] = 0L;
			return;
		}

		long retValue = 0L;
		
		if(!sellPriceCache[levelUpCostRank].ContainsKey(limitOverLevel-1)) {
			SetSellPriceCache(levelUpCostRank, limitOverLevel-1);
		}
		
		retValue += sellPriceCache[levelUpCostRank][limitOverLevel-1];
		
		int maxLv = maxLvAtLimitOverLevel[limitOverLevel];
		
		for (int lv = 1; lv < maxLv; lv++) {
			retValue += GetRealLevelUpCost(levelUpCostRank, limitOverLevel, lv);
		}
		
		retValue += GetRealLimitOverCost(levelUpCostRank, limitOverLevel);
		
		sellPriceCache[levelUpCostRank][limitOverLevel] = retValue;
	}
	
	// ---------- 全キャラ取得 ----------
	public static string[] GetAllGirlIdList() {
		// Built once from the girlBaseData2 keys, so it can include ids missing from girlBaseData;
		// later calls return the same array.
		if(GetAllGirlIdList_cache == null) {
			GetAllGirlIdList_cache = new string[girlBaseData2.Count];
			girlBaseData2.Keys.CopyTo(GetAllGirlIdList_cache,0);
		}
		return GetAllGirlIdList_cache;
	}
	
	// ---------- EXキャラリスト取得 ----------
	public static string[] GetExCharacterIdList() {
		// Builds a new array on each call.
		List<string> returnList = new List<string>();
		foreach(KeyValuePair<string, GirlSettingBase> baseData in exGirlBaseData) {
			returnList.Add(baseData.Key);
		}
		return returnList.ToArray();
	}
	
	public static bool IsExistGirlData(string girlId) {
		return girlBaseData.ContainsKey(girlId) && girlBaseData2.ContainsKey(girlId);
	}
	
	public static bool IsExistGirlImage(string imageName) {
		// Built once, lazily, from imageFileName of ids present in both tables; lookup is a linear
		// scan.
		if(girlImageNameList == null) {
			girlImageNameList = new List<string>();
			foreach(KeyValuePair<string, GirlSettingBase> data in girlBaseData) {
				if(!IsExistGirlData(data.Key)) continue;
				
				girlImageNameList.Add(data.Value.imageFileName);
			}
		}
		
		return girlImageNameList.IndexOf(imageName) != -1;
	}
	
	// ---------- 攻撃力ランクリスト取得 ----------
	public static string[] GetAttackRankList() {
		// The key set of attackBase at limit-over 0 defines the rank list.
		List<string> retList = new List<string>();
		foreach(KeyValuePair<string, int> data in attackBase[0]) {
			retList.Add(data.Key);
		}
		return retList.ToArray();
	}
}
