/*
 * Runs a paid gacha draw on the server. GachaRun posts the user id and turns the returned prize
 * list into gotPrize. It then charges stones locally, bumps the draw counter and calls
 * successAction, so callers read gotPrize inside that action. gachaPrice depends on that same
 * counter.
 */
using com.dornetro.unityLibraries;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using L2 = com.dornetro.unityLibraries.L2;

// ガチャのクラスです。
public class Gacha
{
    public static int gachaPrice {
        get {
            // The first draw (counter 0) costs 980, and every later draw costs 3200.
            return UserData.GetGacha6Count() == 0 ? 980 : 3200;
        }
    }
    
    public static List<GachaPrizeSettingBase> gachaSetting;

    public class GachaPrizeSettingBase {
        public string girlId;
        public int weight;
    }

	// サーバーでガチャを実行
	public static void GachaRun(System.Action successAction) {
		// Set before the request so that any no-retry server error sends the player back to
		// TitleScene.
		GlobalLayoutController.noRetryServerErrorBackAction = () => L2.Control.ChangeScene("TitleScene", "", false);
		GlobalLayoutController.ViewConnecting();
		L2.LGS.APIRequestSimpleText("app_api/gacha6/gacha6.php",
			"{\"user_id\":\""+UserData.serverUserId+"\"}",
			"gaga", "iqnx", "mmma", "pica", 0, 5f,
			(res) => {
				try {
					Dictionary<string, object> resDic = Json.Deserialize(res) as Dictionary<string, object>;
					if((string)resDic["result"] != "1") {
						GlobalLayoutController.ViewServerError();
						return;
					}
					
					List<object>jsonPrizeList = resDic["prize"] as List<object>;
					// Replaced on every parse, and a malformed entry throws and ends in the
					// no-retry error.
					gotPrize = new List<Prize.PrizeSettingBase>();
					foreach(var jsonPrize in jsonPrizeList) {
						var resPrize = jsonPrize as Dictionary<string, object>;
						gotPrize.Add(new Prize.PrizeSettingBase {
							type = (string)resPrize["type"],
							value = (string)resPrize["value"],
						});
					}
				}catch(System.Exception e)  {
					Debug.Log(e);
					GlobalLayoutController.ViewNoRetryServerError();
					return;
				}
				
				GlobalLayoutController.HideConnecting();

				// 紳士石を消費
				MelvaviaStone.currentStoneCount -= gachaPrice;
				// Runs after the deduction above, so the draw that reads counter 0 is charged 980.
				UserData.SetGacha6Count(UserData.GetGacha6Count() + 1);

				successAction();
				},
			() => {
				GlobalLayoutController.ViewNoRetryServerError();
			});
	}
	
	// ガチャの報酬
	public static List<Prize.PrizeSettingBase> gotPrize;

}
