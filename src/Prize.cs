/*
 * Fetches, names and claims present-box prizes through server calls, and keeps the results in
 * static arrays that other code reads. DownLoadPresentBoxList and DownLoadReceivedList post a JSON
 * body, parse the returned rows into PrizeSettingBase objects and replace prizeList or
 * receivedList. PrizeToRealData asks the server to mark one prize as received and then applies it
 * to UserData locally. Each request first stores a retry closure in
 * GlobalLayoutController.serverErrorRetryAction and shows the connecting view, so the server error
 * screen can re-run the same call with the same arguments. On success the connecting view is
 * hidden before the caller's action runs; on failure only the server error is shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Prize
{
	/// <summary>
	/// Number of entries in prizeList after the last present-box download; set to zero when the
	/// server answers with the text null.
	/// </summary>
	public static int presentCount = 0;
	/// <summary>
	/// One prize row as parsed from the server; value and value2 hold raw strings whose meaning
	/// depends on type, and numeric ones are parsed only when shown or applied.
	/// </summary>
	public class PrizeSettingBase
	{	
		public string id;
		public string distributedType;
		public string type;
		public string value;
		public string value2;
		public string text;
		/// <summary>
		/// Filled from set_time in both downloads, while receivedTime is filled only by
		/// DownLoadReceivedList.
		/// </summary>
		public int time;
		public int receivedTime;
		public int sellCount;
		/// <summary>
		/// Write-only setter that stores the int's decimal string in value, e.g. amount = 1500
		/// gives value "1500".
		/// </summary>
		public int amount { set { this.value = value.ToString(); } }
	}	
	
	/// <summary>
	/// Both lists start empty rather than null, so callers can read Length before any download.
	/// </summary>
	public static PrizeSettingBase[] prizeList = new PrizeSettingBase[0]{};
	public static PrizeSettingBase[] receivedList = new PrizeSettingBase[0]{};
	
	/// <summary>
	/// Builds display text from type, formatting counts with thousands separators; dubleLineFlag
	/// puts a newline instead of a space between label and amount. For gold with value "12000" the
	/// number part is "12,000". Numeric values go through int.Parse, so non-numeric or too-large
	/// text throws. Unknown types log a warning and return an empty string.
	/// </summary>
	public static string GetPrizeName(PrizeSettingBase prizeData, bool dubleLineFlag=false)
	{
		switch (prizeData.type) 
		{
		case "gentlemanStone":
			return "ダイヤ" + ((dubleLineFlag) ? "\n" : " ") + ((int)int.Parse(prizeData.value)).ToString("#,0") + "個";
		case "girl":
			return GirlSetting.GetRealGirlData(prizeData.value).name;
		case "gold":
			return ((int)int.Parse(prizeData.value)).ToString("#,0") + "ゴールド";
		case "medal":
			return "にゃんこメダル" + ((dubleLineFlag) ? "\n" : " ") + ((int)int.Parse(prizeData.value)).ToString("#,0") + "枚";
		case "bigPlantSeed":
			// Uses value as the key into FarmSetting.bigPlantSettings and value2 as the seed count
			// shown after the name.
			return FarmSetting.bigPlantSettings[prizeData.value].name + "の種 ×" + prizeData.value2;
		case "farmSaleUp":
			return "牧場収入UP" + ((dubleLineFlag) ? "\n" : " ") + "+" + prizeData.value + "%";
		case "walkCatGoldBoost":
			return "通行猫の回収" + ((dubleLineFlag) ? "\n" : " ") + "+" + prizeData.value + "%";
		case "attackUp":
			return "全員の攻撃力" + ((dubleLineFlag) ? "\n" : " ") + "+" + prizeData.value + "%";
		case "teamAttackUp":
			return "メインメンバー攻撃力" + ((dubleLineFlag) ? "\n" : " ") + "+" + prizeData.value + "%";
		case "leaderAttackUp":
			return "リーダーの攻撃力" + ((dubleLineFlag) ? "\n" : " ") + "+" + prizeData.value + "%";
		case "mainShopDesign":
			MainShopSetting.SettingBase previewData = MainShopSetting.GetRealMainShopData(prizeData.value);
			return previewData.name;
		default:
			L2.Debug.LogWarning("定義されていないPrize.typeです！ " + prizeData.type);
			break;
		}
		
		return string.Empty;
	}

	//==========================================================
	public static void DownLoadPresentBoxList(Action successAction)
	{
		// Registered before the request so the server error view can repeat this exact download
		// with the same callback.
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Prize.DownLoadPresentBoxList(successAction); 
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/prize/prize_list.php";

		// Sends the locally recorded received prize ids along with checkFlag.
		string json = @"{""user_id"":""" + UserData.serverUserId + @""",""checkFlag"":""1"",""receivedIds"":""" + UserData.GetReceivedPrizeIds() + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		// Retry count and timeout in seconds are passed to the request helper together with the
 		// four key parts.
 		int retryLimit = 2;
		float timeOOutSec = 5;
		
		// Call the API.
    	Action<string> suc = delegate(string retText){
			
			// Local received ids are cleared as soon as any answer arrives, before parsing, so
			// they are gone even if parsing then fails.
			UserData.ClearReceivedPrizeIds();
			List<PrizeSettingBase> prizeDataBaseList = new List<PrizeSettingBase>();
			// The literal text null means an empty box; prizeList becomes empty and the call still
			// counts as success.
			if (retText == "null")
			{
				Prize.prizeList = prizeDataBaseList.ToArray();
				Prize.presentCount = 0;
				GlobalLayoutController.HideConnecting();
				successAction.Invoke();
				return;
			}
			
			try 
			{
				// Each row needs id, distributed_type, set_time and prize_json, where prize_json
				// is itself a JSON string with type, value, text and optional value2. A missing
				// key, a bad number or a non-list reply throws and lands in the catch below.
				List<object> dataList = MiniJSON.Json.Deserialize(retText) as List<object>;
				foreach (object data in dataList) 
				{
					PrizeSettingBase prizeDataBase = new PrizeSettingBase();
					Dictionary<string, object> prizeData = data as Dictionary<string, object>;
					prizeDataBase.id = prizeData["id"].ToString();
					prizeDataBase.distributedType = prizeData["distributed_type"].ToString();
					prizeDataBase.time = int.Parse(prizeData["set_time"].ToString());
					Dictionary<string, object> prizeJson = MiniJSON.Json.Deserialize(prizeData["prize_json"].ToString()) as Dictionary<string, object>;
					prizeDataBase.type = prizeJson["type"].ToString();
					prizeDataBase.value = prizeJson["value"].ToString();
					if (prizeJson.ContainsKey("value2"))
					{
						prizeDataBase.value2 = prizeJson["value2"].ToString();
					}
					else
					{
						prizeDataBase.value2 = string.Empty;
					}
					prizeDataBase.text = prizeJson["text"].ToString();
					prizeDataBaseList.Add(prizeDataBase);
				}
				// prizeList is replaced only after every row parses, so a failure keeps the
				// previous list.
				Prize.prizeList = prizeDataBaseList.ToArray();
				Prize.presentCount = Prize.prizeList.Length;
			}
			catch (System.Exception ex) 
			{
				// On a parse error successAction is never called and the server error screen takes
				// over.
				UnityEngine.Debug.Log(ex);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
    	};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		// suc receives the raw response text; fail runs when the helper gives up after its
		// retries.
		L2.LGS.APIRequestSimpleText( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
		
	}
	
	//==========================================================
	public static void PrizeToRealData(PrizeSettingBase prizeData, Action successAction)
	{
		// Claims one prize on the server, then grants it locally; the response must be exactly 1,
		// and any other text shows the server error without granting anything.
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Prize.PrizeToRealData(prizeData, successAction); 
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/prize/prize_receive.php";

		string json = @"{""user_id"":""" + UserData.serverUserId + @""",""distributed_type"":""" + prizeData.distributedType + @""",""prize_id"":""" + prizeData.id + @""",""checkFlag"":""1"",""receivedIds"":""" + UserData.GetReceivedPrizeIds() + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		int retryLimit = 2;
		float timeOOutSec = 5;
		
		// Call the API.
    	Action<string> suc = delegate(string retText){
			
			if (retText != @"1")
			{
				GlobalLayoutController.ViewServerError();
				return;
			}
			
			// If the id is already in the local received-id list, the grant is skipped and only
			// success is reported, so the same prize is not applied twice.
			string receivedIds = UserData.GetReceivedPrizeIds();
			if (receivedIds != string.Empty && receivedIds != null)
			{
				string[] idKeys = receivedIds.Split(',');
				foreach (string id in idKeys)
				{
					if (id == prizeData.id)
					{
						GlobalLayoutController.HideConnecting();
						successAction.Invoke();
						return;
					}
				}
			}
			
			switch (prizeData.type) 
			{
			case "gentlemanStone":
				// Diamonds are not added locally; the current count is fetched again through
				// MelvaviaStone instead.
				MelvaviaStone.GetCurrentStoneCount(null);
				break;
			case "girl":
				UserData.NewGirlGet(prizeData.value);
				break;
			case "gold":
				UserData.UpGoldCount(long.Parse(prizeData.value));
				break;
   			case "medal":
				UserData.UpMedalCount(int.Parse(prizeData.value));
				break;
			case "bigPlantSeed":
				UserData.UpSeedCount(prizeData.value, int.Parse(prizeData.value2));
				Layout_PresentBox.bigPlantSeedReceived = true;
				break;
			// All five bonus types pass value2 as the index to SetFoodBonusGot; value only feeds
			// the display text in GetPrizeName.
			case "farmSaleUp":
				UserData.SetFoodBonusGot(int.Parse(prizeData.value2), true);
				break;
			case "walkCatGoldBoost":
				UserData.SetFoodBonusGot(int.Parse(prizeData.value2), true);
				break;
			case "attackUp":
				UserData.SetFoodBonusGot(int.Parse(prizeData.value2), true);
				break;
			case "teamAttackUp":
				UserData.SetFoodBonusGot(int.Parse(prizeData.value2), true);
				break;
			case "leaderAttackUp":
				UserData.SetFoodBonusGot(int.Parse(prizeData.value2), true);
				break;
			case "mainShopDesign":
				UserData.SetEnbaleMainShopDesign(prizeData.value, true);
				break;
			default:
				L2.Debug.LogWarning("定義されていないPrize.typeです！ " + prizeData.type);
				break;
			}
			
			// Only personal prizes are recorded as received, so the duplicate check above can
			// match only those.
			if (prizeData.distributedType == "personal")
			{
				UserData.AddNewReceivedPrizeIds(prizeData.id);
			}
			
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
		};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		L2.LGS.APIRequestSimpleText( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
	}

	//==========================================================
	public static void IkkatsuReceive(PrizeSettingBase[] prizeData, Action successAction)
	{
		// A null or empty array calls successAction at once without any request.
		if( prizeData == null || prizeData.Length == 0) // 最低1件は受け取りのある想定
		{
			successAction.Invoke();
			return;
		}
		
		// All claims start in the same pass without waiting for each other; only the last prize
		// carries successAction, and the others get an empty callback. With three prizes, the
		// first two get the empty delegate and the third the real one, which runs when that third
		// response returns and not necessarily after the other two.
		int prizeCount = 0;
		foreach (PrizeSettingBase prize in prizeData)
		{
			prizeCount += 1;
			if (prizeCount == prizeData.Length)
			{
				Prize.PrizeToRealData(prize, successAction);
			}
			else
			{
				Prize.PrizeToRealData(prize, 
					delegate {
						return;
					} );
			}
		}
	}
	
	//==========================================================
	public static void DownLoadReceivedList(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Prize.DownLoadReceivedList(successAction); 
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/prize/received_list.php";

		// Sends only the user id; the reply lists prizes already received, including receive_time.
		string json = @"{""user_id"":""" + UserData.serverUserId + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		int retryLimit = 2;
		float timeOOutSec = 5;
		
		// Call the API.
    	Action<string> suc = delegate(string retText){
			
			List<PrizeSettingBase> prizeDataBaseList = new List<PrizeSettingBase>();
			// Same null handling as the present box: receivedList becomes empty and success still
			// runs.
			if (retText == "null")
			{
				Prize.receivedList = prizeDataBaseList.ToArray();
				GlobalLayoutController.HideConnecting();
				successAction.Invoke();
				return;
			}
			
			try 
			{
				List<object> dataList = MiniJSON.Json.Deserialize(retText) as List<object>;
				foreach (object data in dataList) 
				{
					PrizeSettingBase prizeDataBase = new PrizeSettingBase();
					Dictionary<string, object> prizeData = data as Dictionary<string, object>;
					prizeDataBase.id = prizeData["id"].ToString();
					prizeDataBase.distributedType = prizeData["distributed_type"].ToString();
					prizeDataBase.time = int.Parse(prizeData["set_time"].ToString());
					// Unlike the present-box parse, each row here must also carry receive_time, or
					// the whole parse fails.
					prizeDataBase.receivedTime = int.Parse(prizeData["receive_time"].ToString());
					Dictionary<string, object> prizeJson = MiniJSON.Json.Deserialize(prizeData["prize_json"].ToString()) as Dictionary<string, object>;
					prizeDataBase.type = prizeJson["type"].ToString();
					prizeDataBase.value = prizeJson["value"].ToString();
					if (prizeJson.ContainsKey("value2"))
					{
						prizeDataBase.value2 = prizeJson["value2"].ToString();
					}
					else
					{
						prizeDataBase.value2 = string.Empty;
					}
					prizeDataBase.text = prizeJson["text"].ToString();
					prizeDataBaseList.Add(prizeDataBase);
				}
				// receivedList is replaced only after all rows parse.
				Prize.receivedList = prizeDataBaseList.ToArray();
			}
			catch (System.Exception ex) 
			{
				UnityEngine.Debug.Log(ex);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
    	};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		L2.LGS.APIRequestSimpleText( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
		
	}

	//==========================================================
	public static void EnableLoginBonusToServer(Action successAction)
	{
		// Tells the server to enable the login bonus; the response text is ignored, so any answer
		// counts as success.
		GlobalLayoutController.serverErrorRetryAction = 
			delegate {
				Prize.EnableLoginBonusToServer(successAction);
			};
		GlobalLayoutController.ViewConnecting();
		
		// リクエストURL
		string apiUrl = "app_api/prize/login_bonus_enable.php";

		string json = @"{""user_id"":""" + UserData.serverUserId + @"""}";
		string d="KEY_PART_D";
		string e="KEY_PART_E";
		string g="KEY_PART_G";
		string h="KEY_PART_H";
 		// Five retries here, against two in the other calls.
 		int retryLimit = 5;
		float timeOOutSec = 5;
		
		// Call the API.
    	Action<string> suc = delegate(string retText){
			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
			return;
    	};
		
		Action fail = delegate(){
			GlobalLayoutController.ViewServerError();
		};
		
		L2.LGS.APIRequestSimpleText( apiUrl, json, d, e, g, h, retryLimit, timeOOutSec, suc, fail );
	}

	
}
