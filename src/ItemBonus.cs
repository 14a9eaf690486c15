/*
 * Claims item bonuses and farm level-up bonuses. GetBonus asks the server to record a claim, and
 * on success it marks the claim in gotBonusList, the display and local user data.
 * GetFarmLevelUpBonus grants gold locally and makes no request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.dornetro.unityLibraries;
using MiniJSON;
using L2 = com.dornetro.unityLibraries.L2;

// 商品ボーナスの操作クラス
public class ItemBonus {

	// 現在所持している商品のボーナスゲット情報
	// "{アイテムID + ボーナス番号 * 10000}"
	public static List<string> gotBonusList = new List<string>();

	// このボーナスはゲット済みか
	public static bool IsBonusGot(int itemId, int bonusNumber) {
		// Key example: item 25 with bonus 2 gives "20025", and keys stay distinct only while item
		// ids are below 10000.
		return gotBonusList.IndexOf("" + (itemId + (bonusNumber * 10000))) != -1;
	}

	public static void GetBonus(ItemSetting.ItemSettingBase realItemData, System.Action successAction) {

		// An already-claimed bonus returns without calling successAction, and so does a failed
		// request, whose handler is empty.
		if(IsBonusGot(realItemData.id, realItemData.nextBonusNumber)) {
			return;
		}
		
		L2.LGS.APIRequestSimpleText("app_api/itemBonus/item_bonus_receive.php",
			"{\"user_id\":\""+UserData.serverUserId+"\",\""+
			"item_id\":\""+(realItemData.id + (realItemData.nextBonusNumber * 10000))+"\",\""+
			"item_name\":\""+realItemData.name+"\",\""+
			"prize_type\":\""+realItemData.nextBonusDetail.type+"\",\""+
			"prize_value\":\""+realItemData.nextBonusDetail.value+"\"}",
			"thee", "ikqa", "25ll", "kaka", 2, 5f,
			res => {
				// ゲットしたリストに突っ込む
				gotBonusList.Add("" + (realItemData.id + (realItemData.nextBonusNumber * 10000)));

				// 表示もゲット扱いにする
				ItemBonusCat.SetItemBonusCat(realItemData.id, realItemData.nextBonusNumber);

				// ローカルデータの方にもゲットしたボーナスを記録
				UserData.AddBonusGotItemList(realItemData.id, realItemData.nextBonusNumber);

				// ゴールドもらったならゴールド増加のログも取る
				if(realItemData.nextBonusDetail.type == "gold") {
					// The value must be an integer string, or long.Parse throws before
					// successAction.
					UserData.UpGoldLogCount("foodBonus", long.Parse(realItemData.nextBonusDetail.value));
				}

				successAction();
			},
			() => {

			});
	}
	
	public static void GetFarmLevelUpBonus(int farmLevel, System.Action successAction) {
		FarmSetting.FarmLevelDataBase farmLevelData = FarmSetting.GetRealFarmLevelData(farmLevel);
		
		// When no bonus is defined for this level, it returns without calling successAction.
		if(farmLevelData.levelUpBonus == null) {
			return;
		}
		
		// 金
		if(farmLevelData.levelUpBonus.type == "gold") {
			// Only gold is granted here, and other types still reach successAction with nothing
			// added.
			UserData.UpGoldCount(long.Parse(farmLevelData.levelUpBonus.value));
			UserData.UpGoldLogCount("farmLevelUpBonus", long.Parse(farmLevelData.levelUpBonus.value));
		}
		
		successAction();
	}
	
}
