/*
 * Keeps base settings for balloon cats in a private table keyed by id, which the static
 * constructor fills once. GetRealBalloonCatData hands callers a fresh RealBalloonCatData copy of
 * an entry. The copy carries the id along with the base values, so callers can change it without
 * altering the table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 空飛ぶ猫の設定群.
/// </summary>
public class BalloonCatSetting {
	
	/// <summary>
	/// 風船猫内包クラス.
	/// </summary>
	public class RealBalloonCatData{
		public string id;						//固有ID
		public string name;						//名前
		public int appearanceOdds;				//出現率
		public int flyingCoinCount;				//獲得コイン
		public float getGoldMagnification;		//所持金倍率
		public int buyItemCountMin;				//個数最小
		public int buyItemCountMax;				//個数最大
		public int buyItemTotalCountMin;		//合計最小
		public int buyItemTotalCountMax;		//合計最大
		public float buyItemCycle;				// 購入サイクル
	}
	
	/// <summary>
	/// 風船猫の設定配列.
	/// </summary>
	public static RealBalloonCatData[] balloonCats;

	/// <summary>
	/// 風船猫基本設定値 <id, 設定>.
	/// </summary>
	private static Dictionary<string, BalloonCatSettingBase2 > balloonCatBaseData2;
	
	
	/// <summary>
	/// スタティックコンストラクタ.
	/// </summary>
	static BalloonCatSetting()
	{
		var catBaseData = new Dictionary<string, BalloonCatSettingBase2 >();
		
		// Only the id "balloonCat" is registered, so it is the only id GetRealBalloonCatData
		// accepts. getGoldMagnification takes the int 20 as 20f by implicit conversion.
		catBaseData.Add("balloonCat", new BalloonCatSettingBase2 {
			name = "デブ猫風船",
			appearanceOdds = 20,
			flyingCoinCount = 20,
			getGoldMagnification = 20,
			buyItemTotalCountMin = 1,
			buyItemTotalCountMax = 1,
			buyItemCountMin = 1,
			buyItemCountMax = 5000,
			buyItemCycle = 1f,
		});
		
		balloonCatBaseData2 = catBaseData;
	}

	/// <summary>
	/// 風船猫リアルデータ取得.
	/// </summary>
	public static RealBalloonCatData GetRealBalloonCatData(string catId)
	{
		RealBalloonCatData realBalloonCatData = new RealBalloonCatData();

		// The indexer throws KeyNotFoundException for an id not added in the static constructor
		// and ArgumentNullException for a null id. Nothing here catches either.
		BalloonCatSettingBase2 bcBase = balloonCatBaseData2 [catId];

		// Each field is copied one by one. A field added to both classes also needs a line here,
		// or the copy keeps its default value.
		realBalloonCatData.id = catId;
		realBalloonCatData.name                     = bcBase.name;
		realBalloonCatData.appearanceOdds           = bcBase.appearanceOdds;
		realBalloonCatData.flyingCoinCount          = bcBase.flyingCoinCount;
		realBalloonCatData.getGoldMagnification     = bcBase.getGoldMagnification;
		realBalloonCatData.buyItemCountMin          = bcBase.buyItemCountMin;
		realBalloonCatData.buyItemCountMax          = bcBase.buyItemCountMax;
		realBalloonCatData.buyItemTotalCountMin     = bcBase.buyItemTotalCountMin;
		realBalloonCatData.buyItemTotalCountMax     = bcBase.buyItemTotalCountMax;
		realBalloonCatData.buyItemCycle         = bcBase.buyItemCycle;

		return realBalloonCatData;
	}
	
	/// <summary>
	/// 風船猫内包クラス.
	/// </summary>
	public class BalloonCatSettingBase2
	{
		public string		name;					//名前
		public int			appearanceOdds;			//出現率
		public int			flyingCoinCount;		//獲得コイン
		public float		getGoldMagnification;	//所持金倍率
		public int			buyItemCountMin;		//個数最小
		public int			buyItemCountMax;		//個数最大
		public int			buyItemTotalCountMin;	//合計最小
		public int			buyItemTotalCountMax;	//合計最大
		public float			buyItemCycle;			// 購入サイクル
	}
}
