/*
 * Works out the current weekly period from server Unix time. From that period it derives the end
 * time, the rotating set of shop characters and the per-period purchase flags. GetKurofuneId is
 * the hub: whenever the computed week differs from the stored one, it advances the lucky-bag id
 * before storing the new week, so any getter that calls it can trigger that rollover.
 * GetFukubukuro reads the stored bag id without recomputing the week.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

// 黒船期間を操作するスクリプト
public class Kurofune {

	// 基準となる時間
	private static int kurofuneIdStartTime = 1462460400;

	// 黒船の終了時間のベース 黒船IDが0のとき
	private static int kurofuneEndTimeBase = 1462978799;

	// 特典種類
	private static Dictionary<int, FukubukuroSettingBase> fukubukuroSetting = new Dictionary<int, FukubukuroSettingBase> {
		{1,new FukubukuroSettingBase {diaPrice = 3200, characterId = "BigCandySakura", getMedal = 500, getGold = 2500000}},
		{2,new FukubukuroSettingBase {diaPrice = 3200, characterId = "BigOnigiriKyouka", getMedal = 500, getGold = 2500000}},
		{3,new FukubukuroSettingBase {diaPrice = 3200, characterId = "BigKitsunebi", getMedal = 500, getGold = 2500000}},
		{4,new FukubukuroSettingBase {diaPrice = 3200, characterId = "BigManamiSuccubus", getMedal = 500, getGold = 2500000}},
	};
	/// <summary>
	/// One lucky-bag offer, and the entries are keyed 1 to 4 in fukubukuroSetting.
	/// </summary>
	public class FukubukuroSettingBase {
		public int diaPrice;
		public string characterId;
		public int getMedal;
		public long getGold;
	}
	
	// 商品設定 黒船ID % 4で切り替え
	private static Dictionary<int, KurofuneShopCharacterSettingBase[]> buyableCharacter = new Dictionary<int, KurofuneShopCharacterSettingBase[]>{
		{0, new KurofuneShopCharacterSettingBase[] {
				new KurofuneShopCharacterSettingBase {characterId = "WhitePrincess"},
				new KurofuneShopCharacterSettingBase {characterId = "DarkAlice"},
				new KurofuneShopCharacterSettingBase {characterId = "Hat"},
			}
		},
		{1, new KurofuneShopCharacterSettingBase[] {
				new KurofuneShopCharacterSettingBase {characterId = "AliceCharlotte"},
				new KurofuneShopCharacterSettingBase {characterId = "SKnightMinami"},
				new KurofuneShopCharacterSettingBase {characterId = "Miyabi"},
			}
		},
		{2, new KurofuneShopCharacterSettingBase[] {
				new KurofuneShopCharacterSettingBase {characterId = "PiratesChiaki"},
				new KurofuneShopCharacterSettingBase {characterId = "PiratesMayu"},
				new KurofuneShopCharacterSettingBase {characterId = "PiratesYukime"},
			}
		},
		{3, new KurofuneShopCharacterSettingBase[] {
				new KurofuneShopCharacterSettingBase {characterId = "Nayuta"},
				new KurofuneShopCharacterSettingBase {characterId = "FuruhataAyaka"},
				new KurofuneShopCharacterSettingBase {characterId = "KashiwagiShizuku"},
			}
		},
	};

	// 拠点ショップのデザイン設定
	private static BuyableMainshopSettingBase mainShopDesign = new BuyableMainshopSettingBase {
		designId = "Hamburger",
		price = 15000000,
	};
	
	public class BuyableMainshopSettingBase {
		public string designId;
		public long price;
	}
	
	/// <summary>
	/// isBuyable is filled in only on the copies returned by GetCharacter, and the static table
	/// leaves it false.
	/// </summary>
	public class KurofuneShopCharacterSettingBase {
		public string characterId;
		public bool isBuyable;
	}

	// 今の黒船IDを判定
	private static  int GetKurofuneId() {

		// 604800 seconds is 7 days, so the id counts whole weeks since kurofuneIdStartTime; for
		// example, 10 days after it gives 1.
		int newKurofuneId = ((L2.LGS.Time.GetUnixTime() - kurofuneIdStartTime) / 604800);

		// もし切り替わっていたら
		if(newKurofuneId != UserData.GetNowKurofuneId()) {
			Debug.Log("黒船IDが変わったにゃー 変わったID" + newKurofuneId);

			// 次の黒船福袋を抽選
			SetNextFukubukuro();

			// 現在の黒船IDを更新
			UserData.SetNowKurofuneId(newKurofuneId);
		}
		return newKurofuneId;
	}
	
	// 拠点内にあるか
	public static bool IsInFarm() {
		return false;
	}
	
	// 黒船の終了時間を取得
	public static int GetTimeLimit() {
		// The base is 518399 seconds (6 days minus 1 second) after the start time, so each period
		// ends that long after its own week begins.
		return kurofuneEndTimeBase + (GetKurofuneId() * 604800);
	}
	
	// 今週の福袋情報を取得
	public static FukubukuroSettingBase GetFukubukuro() {
		// A stored id outside 1 to 4 throws KeyNotFoundException.
		return fukubukuroSetting[UserData.GetKurofuneFukubukuroId()];
	}

	// 拠点ショップのデザイン設定を返す
	public static BuyableMainshopSettingBase GetMainShopDesign() {
		return mainShopDesign;
	}
	
	// 現在の特典品を貰う
	public static KurofuneShopCharacterSettingBase[] GetCharacter() {
		var ret = new List<KurofuneShopCharacterSettingBase>();
		
		// Ids 0,1,2,3,4,... map to tables 0,1,2,3,0,..., so the three-character lineup repeats
		// every four weeks.
		KurofuneShopCharacterSettingBase[] characterList = buyableCharacter[(GetKurofuneId() % 4)];
		int kurofuneId = GetKurofuneId();
		foreach(KurofuneShopCharacterSettingBase character in characterList) {
			KurofuneShopCharacterSettingBase addCharacter = new KurofuneShopCharacterSettingBase();
			addCharacter.characterId = character.characterId;
			// Copies keep the per-user bought flag off the shared static table.
			addCharacter.isBuyable = !UserData.IsKurofuneCharacterBuy(kurofuneId, addCharacter.characterId);
			ret.Add(addCharacter);
		}
		
		return ret.ToArray();
	}
	
	public static void SetNextFukubukuro() {
		int next = UserData.GetKurofuneFukubukuroId() + 1;
		// Cycles 1→2→3→4→1, and a stored 0 also becomes 1.
		if(next >= 5) {
			next = 1;
		}
		UserData.SetKurofuneFukubukuroId(next);
	}

	// 黒船ショップ購入フラグを上げる
	public static void CharacterBuy(string girlId) {
		UserData.SetKurofuneCharacterBuy(GetKurofuneId(), girlId, true);
	}
	
	// 次の指定曜日を取得する(本日が曜日でしたら本日を返却する)
	static public DateTime GetNearestDayOfWeek(DateTime day, DayOfWeek wantDayOfWeek) {
		DayOfWeek dayOfWeek = day.DayOfWeek;
		
		if (dayOfWeek == wantDayOfWeek) {
			return day;
		}
		
		// Example: Monday (1) wanting Friday (5) gives (6-1+5)%7+1 = 4 days later, and Monday
		// wanting Sunday (0) gives 6.
		return day.AddDays((6 - (int)day.DayOfWeek + (int)wantDayOfWeek) % 7 + 1);
	}

}
