/*
 * Tracks the player's stone balance in currentStoneCount and moves it between the server and
 * in-app purchases. Server reads overwrite the local count. Spends and purchases adjust it locally
 * after the server or store confirms. Purchases go through Google Play product ids looked up by
 * stone amount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.dornetro.unityLibraries;
using MiniJSON;
using L2 = com.dornetro.unityLibraries.L2;

// 紳士石の処理
public class MelvaviaStone {
	/// <summary>
	/// Stays -1 until the first successful server read, so IsBuyable fails for any positive price
	/// until then.
	/// </summary>
	public static int currentStoneCount = -1;

	private static bool initialized = false;
	private static Dictionary<int, string> buyableItemList = new Dictionary<int,string> {
		// 課金紳士石
		{120, "stone_120"},
		{1100, "stone_1100"},
		{2000, "stone_2000"},
		{3200, "stone_3200"},
		{5600, "stone_5600"},
		{11800, "stone_11800"},

		// ウィークリー月額パック
		{480, "weekly480"},
		{1400, "monthly1400"}
	};

	public static void Initialize() {
		// Google Play IABイベントリスナーオブジェクトが無かったら作成
		if(GameObject.Find("GoogleIABEventListener") == null) {
			var listenerObj = new GameObject("GoogleIABEventListener");
			listenerObj.AddComponent<GoogleIABEventListener>();
			GameObject.DontDestroyOnLoad(listenerObj);
		}
		
		// Checked after the listener step, so the listener is recreated on any call if it is gone,
		// while IAP init runs once.
		if(MelvaviaStone.initialized) return;
		
		// Android初期化
		string androidPublicKey_rc3 = "YOUR_BLOWFISH_KEY";
		string androidPrivateKey_cp5 = "YOUR_ENCRYPTED_GOOGLE_PLAY_PUBLIC_KEY";
		
		IAP.init(L2.Blowfish.GetDornetroBlowfishDecodedText(androidPrivateKey_cp5, androidPublicKey_rc3));
		
		MelvaviaStone.initialized = true;
	}

	// 現在の紳士石数を取得
	public static void GetCurrentStoneCount(System.Action successAction = null) {
		// When not logged in, it returns without calling successAction.
		if(!UserData.IsLogin) {
			L2.Debug.Log("紳士石数取得失敗 ログインしていません");
			return;
		}

		if(successAction == null) {
			successAction = () => {};
		}

		L2.LGS.APIRequestSimpleText("base_api/gentleman_stone.php",
			"{\"user_id\":\"" + UserData.serverUserId + "\",\"mode\":\"currentStoneCount\"}",
			"w46m", "srtm", "5555", "8ws4", 2, 2f,
			(s) => { // 成功時
				// A non-numeric reply throws here, and a network error only logs, leaving the
				// count and the action untouched.
				currentStoneCount = int.Parse(s);
				L2.Debug.Log("紳士石数取得成功 " + currentStoneCount);
				successAction();
			},
			() => { // 通信エラー
				L2.Debug.Log("紳士石数取得失敗");
			});
	}

	// 引数の数の購入が可能か
	public static bool IsBuyable(int stoneCount) {
		return currentStoneCount >= stoneCount;
	}

	// 引数の数の紳士石を商品に使用
	public static void UseStone(int useCount, System.Action successAction, System.Action errorAction,
		string value1 = "", string value2 = "", string value3 = "", string value4 = "", string value5 = "") {

		// Rejected locally first, with no request, when the cached count is too low.
		if(!IsBuyable(useCount)) {
			errorAction();
			return;
		}

		L2.LGS.APIRequestSimpleText("base_api/gentleman_stone_use.php",
			"{\"uuid\":\"" + L2.Globals.UUID + "\",\"count\":\"" + useCount +
			"\",\"value1\":\"" + value1 +
			"\",\"value2\":\"" + value2 +
			"\",\"value3\":\"" + value3 +
			"\",\"value4\":\"" + value4 +
			"\",\"value5\":\"" + value5 +
			"\"}",
			"6sgh", "sfgj", "1446", "zvas", 0, 3f,
			(s) => { // 成功時
				// The server replies "1" on success, and anything else counts as an error and
				// leaves the count as it is.
				if(s != "1") {
					errorAction();
					return;
				}

				currentStoneCount -= useCount;
				successAction();

				L2.RaidPlayerPrefs.Write();
			},
			() => { // 通信エラー
				errorAction();
			});
	}

	// 紳士石数を引数の数だけ即座に減らす
	public static void InstantMinus(int stoneCount) {
		// The local count drops at once, and the server read that follows replaces it with the
		// server's figure on success.
		currentStoneCount -= stoneCount;
		
		// 念のためサーバーからも紳士石数を再取得しておく
		GetCurrentStoneCount();
	}


	// 紳士石を購入する ゲームストアと通信して購入権利を得ます
	public static void BuyStone(int buyCount, System.Action<string> successAction, System.Action errorAction) {
		if(!UserData.IsLogin) {
			L2.Debug.Log("BuyStone失敗 ログインしていません");
			errorAction();
			return;
		}

		// サーバーに増加数を伝える
		var serverSuccessAction = new System.Action<string>((s) => {
			// ウィークリー・月額パック購入時はサーバー側で紳士石数が増加するので、ここでは加算しない
			if(buyCount != 480 && buyCount != 1400) {
				// Example: buying 1100 adds 1100 locally, while 480 and 1400 add nothing here.
				currentStoneCount += buyCount;
			}
			
			successAction(s);
		});

		// 存在しなければエラー
		if(!buyableItemList.ContainsKey(buyCount)) {
			L2.Debug.LogWarning("buyableItemList[" + buyCount + "] は定義されていません！");
			errorAction();
			return;
		}

		// The product id comes from buyableItemList; for example, 3200 maps to stone_3200.
		L2.LGS.GentlemanStone.PayAndroid(UserData.serverUserId, buyableItemList[buyCount], serverSuccessAction, errorAction);
	}

	// 未消費アイテムをリトライする
	public static void RetryConsumeAndPointUp(System.Action<string> successAction) {
		if(!UserData.IsLogin) {
			L2.Debug.Log("RetryConsumeAndPointUp失敗 ログインしていません");
			return;
		}

		var itemList = new List<string>();
		foreach(var item in buyableItemList) {
			itemList.Add(item.Value);
		}
		// Retries consumption for every known product id, and the same successAction is also given
		// to RetryUpStone below.
		L2.LGS.GentlemanStone.RetryAndroidConsume(UserData.serverUserId, itemList.ToArray(), successAction);

		// ついでにリトライで紳士石アップをする
		L2.LGS.GentlemanStone.RetryUpStone(UserData.serverUserId, successAction);
	}

}
