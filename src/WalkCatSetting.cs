/*
 * The cat table is one dictionary of base settings keyed by cat id; every query walks it and turns
 * entries into fresh RealWalkCatData objects whose sprite names are built from the id.
 * WalkCatListUp caches the cats that may walk now in walkCats, and GetWalkCatRandomize draws from
 * that cache by appearanceOdds weight, building it only when it is still null. The shop, pay-cat
 * and new-cat queries read farm level or ownership from UserData on each call and keep no state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 歩きねこの設定群. Every id here has an entry in Layout_Dictionary's profile table except
/// "PayCaptain", which the dictionary skips.
/// buyableType "free": the cat joins the farm by itself at buyableFarmLevel;
/// "gold" / "dia": sold in Layout_FarmShop from buyableFarmLevel on, owned once
/// UserData.Farm_SetWalkCatFlag(id, true) is saved. Dia cats are the pay cats: they are listed by
/// GetEnablePayCatList, spawned one each by WalkCatManager and never leave the field.
/// </summary>
public class WalkCatSetting {

	/// <summary>
	/// 歩きねこ内包クラス.
	/// </summary>
	public class RealWalkCatData {
		public string id;						//固有ID
		public string name;						//名前
		public string imageFileName;			//スプライト名の頭 (名前_向き_コマ)
		public string imageTextureName;			//スプライトを読むアセット名
		public int appearanceOdds;				//出現率 (重み)
		public int flyingCoinCount;				//獲得コイン
		public float getGoldMagnification;		//所持金倍率
		public int buyItemCountMin;				//個数最小
		public int buyItemCountMax;				//個数最大
		public int buyItemTotalCountMin;		//合計最小
		public int buyItemTotalCountMax;		//合計最大
		public float buyItemCycle;				//購入サイクル (秒)
		public string buyableType;				//free gold dia
		public int buyableFarmLevel;			//解禁ファームレベル
		public long price;						//値段
	}

	/// <summary>
	/// 歩きねこの基本設定値.
	/// </summary>
	public class WalkCatSettingBase {
		public string name;
		/// <summary>
		/// A weight, not a percent: if walkCats held only the two 100-odds starters and one 50-odds
		/// gold cat, the gold cat would be drawn in 50 of 250 draws. 0 keeps a cat from being
		/// drawn.
		/// </summary>
		public int appearanceOdds = 100;
		public int flyingCoinCount = 5;
		public float getGoldMagnification = 10f;
		public int buyItemCountMin = 1;
		public int buyItemCountMax = 3;
		public int buyItemTotalCountMin = 1;
		public int buyItemTotalCountMax = 2;
		public float buyItemCycle = 2f;
		public string buyableType = "free";
		/// <summary>
		/// Farm level from which a free cat walks and a gold or dia cat appears in the shop; dia
		/// cats keep this default of 1.
		/// </summary>
		public int buyableFarmLevel = 1;
		/// <summary>
		/// Left at 0 for free cats, which are never sold.
		/// </summary>
		public long price;
	}

	/// <summary>
	/// 今牧場を歩ける猫 (有料猫を除く). Filled by WalkCatListUp.
	/// </summary>
	public static RealWalkCatData[] walkCats;

	/// <summary>
	/// 歩きねこ基本設定値 &lt;id, 設定&gt;. The Captain has no odds: it walks only when forced.
	/// </summary>
	private static Dictionary<string, WalkCatSettingBase> walkCatBaseData = new Dictionary<string, WalkCatSettingBase> {
		{ "t_shirtboy",		new WalkCatSettingBase { name = "男の子" } },
		{ "t_shirtgirl",	new WalkCatSettingBase { name = "女の子" } },
		{ "arabic",			new WalkCatSettingBase { name = "アラビア風", buyableFarmLevel = 2 } },
		{ "primitive",		new WalkCatSettingBase { name = "原始にゃんこ", buyableFarmLevel = 3 } },
		{ "schoolgirl",		new WalkCatSettingBase { name = "女子高生にゃんこ", buyableFarmLevel = 4 } },
		{ "work",			new WalkCatSettingBase { name = "工事にゃんこ", buyableFarmLevel = 6 } },
		{ "BakugaiBoy",		new WalkCatSettingBase { name = "爆買いにゃんこ男の子", buyableFarmLevel = 8, buyItemCountMax = 6 } },
		{ "BakugaiGirl",	new WalkCatSettingBase { name = "爆買いにゃんこ女の子", buyableFarmLevel = 8, buyItemCountMax = 6 } },
		{ "Kimono",			new WalkCatSettingBase { name = "着物にゃんこ", buyableFarmLevel = 10 } },
		{ "Sailor",			new WalkCatSettingBase { name = "セーラー服にゃんこ", buyableFarmLevel = 12 } },
		{ "Captain",		new WalkCatSettingBase { name = "隊長", appearanceOdds = 0, flyingCoinCount = 20, getGoldMagnification = 100f } },
		{ "ribbonGirl",		new WalkCatSettingBase { name = "キュートにゃんこ", appearanceOdds = 50, flyingCoinCount = 8, getGoldMagnification = 20f, buyableType = "gold", buyableFarmLevel = 15, price = 50000 } },
		{ "princess",		new WalkCatSettingBase { name = "プリンセス", appearanceOdds = 50, flyingCoinCount = 8, getGoldMagnification = 20f, buyableType = "gold", buyableFarmLevel = 18, price = 80000 } },
		{ "lady",			new WalkCatSettingBase { name = "お嬢様にゃんこ", appearanceOdds = 50, flyingCoinCount = 10, getGoldMagnification = 30f, buyableType = "gold", buyableFarmLevel = 20, price = 100000 } },
		{ "witch",			new WalkCatSettingBase { name = "女の子魔法使い", appearanceOdds = 50, flyingCoinCount = 10, getGoldMagnification = 30f, buyableType = "gold", buyableFarmLevel = 23, price = 150000 } },
		{ "Baron",			new WalkCatSettingBase { name = "ひげ男爵", appearanceOdds = 50, flyingCoinCount = 12, getGoldMagnification = 40f, buyableType = "gold", buyableFarmLevel = 26, price = 200000 } },
		{ "Gothic",			new WalkCatSettingBase { name = "ゴスロリにゃんこ", appearanceOdds = 50, flyingCoinCount = 12, getGoldMagnification = 40f, buyableType = "gold", buyableFarmLevel = 30, price = 300000 } },
		{ "Lolita",			new WalkCatSettingBase { name = "ロリータにゃんこ", appearanceOdds = 50, flyingCoinCount = 14, getGoldMagnification = 50f, buyableType = "gold", buyableFarmLevel = 34, price = 400000 } },
		{ "Maid",			new WalkCatSettingBase { name = "メイドにゃんこ", appearanceOdds = 50, flyingCoinCount = 14, getGoldMagnification = 50f, buyableType = "gold", buyableFarmLevel = 38, price = 500000 } },
		{ "KaneZukin",		new WalkCatSettingBase { name = "かねずきんちゃん", flyingCoinCount = 20, getGoldMagnification = 100f, buyableType = "dia", price = 300 } },
		{ "Otohime",		new WalkCatSettingBase { name = "天女コスプレイヤー", flyingCoinCount = 20, getGoldMagnification = 100f, buyableType = "dia", price = 500 } },
		{ "Wedding",		new WalkCatSettingBase { name = "お金好き夫婦", flyingCoinCount = 30, getGoldMagnification = 150f, buyableType = "dia", price = 800 } },
		{ "PayCaptain",		new WalkCatSettingBase { name = "隊長", flyingCoinCount = 20, getGoldMagnification = 100f, buyableType = "dia", price = 100 } },
	};

	/// <summary>
	/// 歩きねこリアルデータ取得. An unknown id throws KeyNotFoundException.
	/// </summary>
	public static RealWalkCatData GetRealWalkCatData(string catId) {
		// Builds a new object on each call, so a caller may change the result without touching the
		// table.
		WalkCatSettingBase baseData = walkCatBaseData[catId];
		RealWalkCatData realData = new RealWalkCatData();
		realData.id = catId;
		realData.name = baseData.name;
		// Both asset names follow the id, e.g. "arabic" gives "WalkCat_arabic" and
		// "WalkCatSprite_arabic".
		realData.imageFileName = "WalkCat_" + catId;
		realData.imageTextureName = "WalkCatSprite_" + catId;
		realData.appearanceOdds = baseData.appearanceOdds;
		realData.flyingCoinCount = baseData.flyingCoinCount;
		realData.getGoldMagnification = baseData.getGoldMagnification;
		realData.buyItemCountMin = baseData.buyItemCountMin;
		realData.buyItemCountMax = baseData.buyItemCountMax;
		realData.buyItemTotalCountMin = baseData.buyItemTotalCountMin;
		realData.buyItemTotalCountMax = baseData.buyItemTotalCountMax;
		realData.buyItemCycle = baseData.buyItemCycle;
		realData.buyableType = baseData.buyableType;
		realData.buyableFarmLevel = baseData.buyableFarmLevel;
		realData.price = baseData.price;
		return realData;
	}

	/// <summary>
	/// The pay cats are the ones sold for dia.
	/// </summary>
	public static bool IsPayCat(string catId) {
		// As in GetRealWalkCatData, an id missing from the table throws; "PayCaptain" counts as a
		// pay cat, "Captain" does not.
		return walkCatBaseData[catId].buyableType == "dia";
	}

	/// <summary>
	/// 今いる猫: free cats whose level is reached and bought gold cats; pay cats are left out.
	/// </summary>
	public static void WalkCatListUp() {
		int farmLevel = UserData.Farm_GetFarmLevel();
		List<RealWalkCatData> list = new List<RealWalkCatData>();
		foreach (var setting in walkCatBaseData) {
			// Free cats pass on farm level alone, gold cats only when owned, dia cats never.
			// "Captain" is free at level 1, so it sits in walkCats with odds 0. At level 3 with no
			// gold cat bought the list holds t_shirtboy, t_shirtgirl, arabic, primitive and
			// Captain.
			if (setting.Value.buyableType == "free" ? farmLevel >= setting.Value.buyableFarmLevel : (setting.Value.buyableType == "gold" && UserData.Farm_IsWalkCatEnable(setting.Key))) {
				list.Add(GetRealWalkCatData(setting.Key));
			}
		}
		// walkCats is replaced whole; a level-up or purchase shows in draws only after this runs
		// again, since GetWalkCatRandomize rebuilds only a null cache.
		walkCats = list.ToArray();
	}

	/// <summary>
	/// 出現率の重みで今いる猫から一匹選ぶ.
	/// </summary>
	public static RealWalkCatData GetWalkCatRandomize() {
		if (walkCats == null) WalkCatListUp();
		int allOdds = 0;
		foreach (RealWalkCatData data in walkCats) allOdds += data.appearanceOdds;
		// Random.Range with int bounds excludes the maximum, so the number runs 1 to allOdds. With
		// boy 100, girl 100 and Captain 0 in that order, 150 drops to 50 after the boy and to -50
		// after the girl, who is picked.
		int lotteryNumber = Random.Range(1, allOdds + 1);
		foreach (RealWalkCatData data in walkCats) {
			lotteryNumber -= data.appearanceOdds;
			// The odds check keeps a zero-odds cat from ever being returned.
			if (data.appearanceOdds > 0 && lotteryNumber <= 0) return data;
		}
		// Reached only when no cat in walkCats has positive odds.
		return GetRealWalkCatData("t_shirtboy");
	}

	/// <summary>
	/// 買った有料猫のID.
	/// </summary>
	public static string[] GetEnablePayCatList() {
		List<string> ret = new List<string>();
		foreach (var setting in walkCatBaseData) {
			// Ownership is read from UserData on each call; the order is the dictionary's.
			if (setting.Value.buyableType == "dia" && UserData.Farm_IsWalkCatEnable(setting.Key)) ret.Add(setting.Key);
		}
		return ret.ToArray();
	}

	/// <summary>
	/// 今のファームレベルで買える、まだ持っていない猫.
	/// </summary>
	public static RealWalkCatData[] GetWalkCatListForShop() {
		int farmLevel = UserData.Farm_GetFarmLevel();
		List<RealWalkCatData> list = new List<RealWalkCatData>();
		foreach (var setting in walkCatBaseData) {
			// Dia cats keep the default buyableFarmLevel of 1, so at any farm level of 1 or more
			// every unowned dia cat is listed. At level 15 the only gold cat shown is ribbonGirl
			// if not owned; princess waits until 18.
			if (setting.Value.buyableType == "free" || farmLevel < setting.Value.buyableFarmLevel || UserData.Farm_IsWalkCatEnable(setting.Key)) continue;
			list.Add(GetRealWalkCatData(setting.Key));
		}
		return list.ToArray();
	}

	/// <summary>
	/// このファームレベルでショップに並び始める猫.
	/// </summary>
	public static string[] GetNewCatAtFarmLevel(int farmLevel) {
		List<string> ret = new List<string>();
		foreach (var setting in walkCatBaseData) {
			// All dia cats have level 1, so level 1 returns the four dia ids; level 15 returns
			// just "ribbonGirl".
			if (setting.Value.buyableType != "free" && setting.Value.buyableFarmLevel == farmLevel) ret.Add(setting.Key);
		}
		return ret.ToArray();
	}

	/// <summary>
	/// このファームレベルで自分から村にやってくる猫.
	/// </summary>
	public static string[] GetNewCatAtFarmLevel_ByFarmLevel(int farmLevel) {
		List<string> ret = new List<string>();
		foreach (var setting in walkCatBaseData) {
			// The odds test leaves out "Captain"; level 2 returns "arabic", and a level with no
			// free cat, such as 5, returns an empty array.
			if (setting.Value.buyableType == "free" && setting.Value.appearanceOdds > 0 && setting.Value.buyableFarmLevel == farmLevel) ret.Add(setting.Key);
		}
		return ret.ToArray();
	}
}
