/*
 * Holds street-stall state: occupied slots 1–4 live in nowCats, and candidate cats live in
 * catList. SetNowCats and the selectStallCat reply parse the same shape, where each
 * "streetStallCat{n}" value is itself a JSON string with userId, name, time, an optional color and
 * a foods list of id/count pairs. DownLoadStreetStallCatList fills catList, SelectStreetStallCat
 * sends the chosen cats and rebuilds nowCats from the reply, and LeaveStreetStallCat sends the
 * pending leave places kept in UserData. Parse errors are logged and skip successAction, and the
 * network error callbacks do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class StreetStall{
	
	/// <summary>
	/// Keys are slot numbers 1–4, and a missing key means an empty slot. The dictionary is replaced
	/// whole on each parse, not updated in place.
	/// </summary>
	public static Dictionary<int,StreetStallCatData> nowCats = new Dictionary<int, StreetStallCatData>();

	/// <summary>
	/// colors[0] is the fallback when the server omits a color.
	/// </summary>
	private static string[] colors = new string[4]{"Blue","Green","Pink","Yellow"};

	public static List<StreetStallCatData> catList;

	public static void SetNowCats(System.Object jsonObj){
		
		Dictionary<string, System.Object> data = jsonObj as Dictionary<string, System.Object>;
		// Stores endTime on BigBalloon. int.Parse throws before nowCats is reset if the value is
		// not numeric.
		BigBalloon.endTime = int.Parse((string)data["endTime"]);
		nowCats = new Dictionary<int, StreetStallCatData> ();
		// Slots absent from the data stay out of the new dictionary, so GetEmptyNumbers reports
		// them as empty.
		for (int i = 1; i <= 4; i++) {
			if (!data.ContainsKey ("streetStallCat" + i)) {
				continue;
			}
			nowCats [i] = new StreetStallCatData();
			// The slot value is a nested JSON string and needs its own Deserialize.
			var pCatData = Json.Deserialize ((string)data["streetStallCat"+i]) as Dictionary<string, System.Object>;
			nowCats [i].userId = int.Parse ((string)pCatData ["userId"]);
			nowCats [i].userName = (string)pCatData ["name"];
			nowCats [i].startTime = int.Parse ((string)pCatData ["time"]);
			if (pCatData.ContainsKey ("color")) {
				nowCats [i].color = (string)pCatData ["color"];
			} else {
				nowCats [i].color = colors [0];
			}
			var pItemDataList = pCatData ["foods"] as List<System.Object>;
			nowCats [i].itemData = new Dictionary<int, int> ();
			foreach (var item in pItemDataList) {
				var pItemData = item as Dictionary<string,System.Object>;
				// MiniJSON returns whole numbers boxed as long, hence unboxing to long before
				// narrowing to int. A repeated id overwrites the earlier count.
				nowCats [i].itemData [(int)(long)pItemData ["id"]] = (int)(long)pItemData ["count"];
			}
		}
	}

	/// <summary>
	/// Counts non-null entries, which equals the number of filled slots because the parsing code
	/// never stores null.
	/// </summary>
	public static int GetNowStreetStallCat(){
		int pResult = 0;
		foreach (var dic in nowCats) {
			if (dic.Value == null) {
			} else {
				pResult++;
			}
		}
		return pResult;
	}

	public static bool IsAlreadyUser(int userId){
		
		// A userId of 0 never matches, even if a slot holds 0.
		if (userId == 0) {
			return false;
		}
		foreach (var dic in nowCats) {
			if (dic.Value == null) {
				continue;
			}
			if (dic.Value.userId == userId) {
				return true;
			}

		}
		return false;
	}

	/// <summary>
	/// Lists slots that are missing or null in order; with slots 1 and 3 filled, the result is [2,
	/// 4].
	/// </summary>
	private static int[] GetEmptyNumbers(){
		List<int> pResult = new List<int> ();
		for (int i = 1; i <= 4; i++) {
			if (nowCats.ContainsKey (i) && nowCats [i] != null) {
				continue;
			}
			pResult.Add (i);
		}
		return pResult.ToArray ();
	}

	public static void DownLoadStreetStallCatList(Action successAction){
		string pJsonValue = "{";
		// The quotes are sent backslash-escaped, so the body reads like { \"userId\":\"42\"}, the
		// same form the other requests in this class use.
		pJsonValue += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
		pJsonValue += "}"; 
		API2.APIRequest("streetStallCatList", pJsonValue, o => {
			Debug.Log(o);
			try{
				var pData = Json.Deserialize ((string)o) as Dictionary<string, System.Object>;
				var pCatList = pData["data"] as List<System.Object>;

				catList = new List<StreetStallCatData>();
				// With no data list, catList stays empty but successAction still runs.
				if (pCatList == null) {
					successAction ();
					return;
				}

				foreach(var cat in pCatList){
					var pCatData = cat as Dictionary<string, System.Object>;
					var pCatDataObj = new StreetStallCatData ();
					pCatDataObj.userId = int.Parse ((string)pCatData ["userId"]);
					pCatDataObj.userName = (string)pCatData ["name"];
					pCatDataObj.itemData = new Dictionary<int, int> ();
					// Each candidate gets a random color on the client, since the list reply
					// carries none.
					pCatDataObj.color = colors [UnityEngine.Random.Range (0, colors.Length)];

					var pItemDataList = pCatData ["foods"] as List<System.Object>;
					foreach (var item in pItemDataList) {
						var pItemData = item as Dictionary<string,System.Object>;
						pCatDataObj.itemData [(int)(long)pItemData ["id"]] = (int)(long)pItemData ["count"];
					}
					catList.Add (pCatDataObj);
				}
			}catch(System.Exception err){
				Debug.Log (err);
				return;
			}
			successAction();
		}, () => {
		});
	}

	/// <summary>
	/// Builds the cat array by hand, with each element in the form
	/// {"userId":"1","name":"..","color":"..","foods":[{"id":3,"count":2}]}.
	/// </summary>
	public static void SelectStreetStallCat(StreetStallCatData[] catData, Action successAction){
		string pTmpCatDataJson = "[";
		int i = 0;
		foreach (var cat in catData) {
			// The i and i2 counters put commas only between elements, never before the first one.
			if (i != 0) {
				pTmpCatDataJson += ",";
			}
			pTmpCatDataJson += "{\"userId\":\""+cat.userId+"\",\"name\":\""+cat.userName+"\",\"color\":\""+cat.color+"\",";
			int i2 = 0;
			pTmpCatDataJson += "\"foods\":[";
			foreach(var foodData in cat.itemData){
				if (i2 != 0) {
					pTmpCatDataJson += ",";
				}

				pTmpCatDataJson += "{\"id\":" + foodData.Key + ",\"count\":" + foodData.Value + "}";
				i2 ++;
			}
			pTmpCatDataJson += "]";
			pTmpCatDataJson += "}";
			i++;
		}
		pTmpCatDataJson += "]";
		string pJsonValue = "{";
		pJsonValue += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
		// Sends the array as a string value, with each " replaced by \\\", one escaping level
		// deeper than the outer keys.
		pJsonValue += ",\\\"catDataJson\\\":\\\"" + pTmpCatDataJson.Replace("\"","\\\\\\\"") + "\\\"";
		pJsonValue += "}"; 
		Debug.Log (pTmpCatDataJson);
		API2.APIRequest("selectStallCat", pJsonValue, o => {
			Debug.Log(o);
			try{
				var pData = Json.Deserialize ((string)o) as Dictionary<string, System.Object>;
				var pStallData = pData["data"] as Dictionary<string, System.Object>;

				// Rebuilds nowCats from the reply exactly as SetNowCats does, but does not read
				// endTime here.
				nowCats = new Dictionary<int, StreetStallCatData> ();
				for (int i2 = 1; i2 <= 4; i2++) {
					if (!pStallData.ContainsKey ("streetStallCat" + i2)) {
						continue;
					}
					nowCats [i2] = new StreetStallCatData();
					var pCatData = Json.Deserialize ((string)pStallData["streetStallCat"+i2]) as Dictionary<string, System.Object>;
					nowCats [i2].userId = int.Parse ((string)pCatData ["userId"]);
					nowCats [i2].userName = (string)pCatData ["name"];
					nowCats [i2].startTime = int.Parse ((string)pCatData ["time"]);
					if (pCatData.ContainsKey ("color")) {
						nowCats [i2].color = (string)pCatData ["color"];
					} else {
						nowCats [i2].color = colors [0];
					}
					var pItemDataList = pCatData ["foods"] as List<System.Object>;
					nowCats [i2].itemData = new Dictionary<int, int> ();
					foreach (var item in pItemDataList) {
						var pItemData = item as Dictionary<string,System.Object>;
						nowCats [i2].itemData [(int)(long)pItemData ["id"]] = (int)(long)pItemData ["count"];
					}
				}
			}catch(System.Exception err){
				Debug.Log (err);
				return;
			}
			successAction();
		}, () => {
		});
	}

	/// <summary>
	/// When no leave is pending, successAction gets an empty array and no request is sent.
	/// </summary>
	public static void LeaveStreetStallCat(Action<int[]> successAction){
		var leaveTarget = UserData.GetStreetStallLeaveWait ();
		if (string.IsNullOrEmpty (leaveTarget)) {
			successAction (new int[0]);
			return;
		}
		string pJsonValue = "{";
		pJsonValue += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
		pJsonValue += ",\\\"place\\\":\\\"" + leaveTarget + "\\\"";
		pJsonValue += "}";
		API2.APIRequest("leaveStallCat", pJsonValue, o => {

			Debug.Log(o);
			try{
			}catch(System.Exception err){
				Debug.Log (err);
				return;
			}
			// The pending value is cleared on any reply, and the reported slots come from the
			// local string, not the reply.
			UserData.ResetStreetStallLeaveWait ();
			var pChange = new List<int>();
			// Skips empty pieces and duplicates while keeping order, so "2,,3,2" yields [2, 3]. A
			// non-numeric piece throws FormatException inside the callback.
			var pList = leaveTarget.Split(',');
			foreach(string str in pList){
				if (string.IsNullOrEmpty (str)) {
					continue;
				}
				if (pChange.IndexOf (int.Parse (str)) != -1) {
					continue;
				}
				pChange.Add (int.Parse (str));
			}
			successAction(pChange.ToArray());
		}, () => {
		});
	}

	public class StreetStallCatData {
		public int userId;
		public string userName;
		public string color;
		public Dictionary<int,int> itemData;
		public int startTime;
	}
}
