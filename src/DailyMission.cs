/*
 * Keeps the day's mission definitions and progress in static dictionaries and syncs them with the
 * server through API2. DownLoadMissionSetting sends locally pending counts and rebuilds
 * missionDetail and missionResult from the reply. Game code then calls UpResultIfNeed, which
 * raises matching categories and sets category F to the number of other completed categories. Each
 * change is stored as pending data for the next download. GetPrize marks a category's prize as
 * taken once the server accepts it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyMission {
	/// <summary>
	/// Set when the server's mission date differs from the date being played.
	/// </summary>
	public static bool needDailyMissionChangePopup = false;
	/// <summary>
	/// When true, the next download rebuilds the data even if the date is unchanged. The download
	/// resets it to false.
	/// </summary>
	public static bool isFromTitle = false;
	private static string _missionDate;
	public static string missionDate {
		get {
			return _missionDate;
		}
		private set {
			_missionDate = value;
		}
	}
	
	/// <summary>
	/// Keyed by category and filled only by DownLoadMissionSetting. UpResultCount and
	/// CategoryFCheck index both dictionaries by a detail's category field, so each key must equal
	/// its category, and missionResult must hold every category including F.
	/// </summary>
	public static Dictionary<string, MissionDetail> missionDetail;
	public static Dictionary<string, MissionResult> missionResult;

	public class MissionDetail {
		public string category;
		public int number;
		public string setting1;
		public string setting2 = string.Empty;
		public string text;
		public long count;
		public string prizeType;
		public string prizeValue;
	}
	public class MissionResult {
		public long count;
		public bool isPrizeGet;
	}

	public static void DownLoadMissionSetting(Action successAction) {
		// チュートリアルが終わってない場合は何もしない
		if(!UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd")) {
			// Still calls successAction, so callers continue the same way as after a download.
			successAction();
			return;
		}
		// Escaped JSON with the pending counts for A, B, C, D and F, which API2 wraps inside its
		// own JSON string.
		string sendValue = "{";
		sendValue += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
		sendValue += ",\\\"playingDate\\\":\\\"" + UserData.GetPlayingDailyMissionDate() + "\\\"";
		sendValue += ",\\\"resultA\\\":\\\"" + UserData.GetSendWaitDailyMissionData("A") + "\\\"";
		sendValue += ",\\\"resultB\\\":\\\"" + UserData.GetSendWaitDailyMissionData("B") + "\\\"";
		sendValue += ",\\\"resultC\\\":\\\"" + UserData.GetSendWaitDailyMissionData("C") + "\\\"";
		sendValue += ",\\\"resultD\\\":\\\"" + UserData.GetSendWaitDailyMissionData("D") + "\\\"";
		sendValue += ",\\\"resultF\\\":\\\"" + UserData.GetSendWaitDailyMissionData("F") + "\\\"";
		sendValue += "}";
		
		// On a communication failure the error callback is empty, so successAction is not called.
		API2.APIRequest("dailyMissionDetail", sendValue,
			// 成功時
			(System.Object o) => {
				Debug.Log(o);
				try {
					// The value is itself a JSON string with its own errorCode, separate from the
					// one API2 already checked.
					Dictionary<string, object> json  = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
					if((string)json["errorCode"] != "0") {
						GlobalLayoutController.ViewServerError();
						return;
					}
					Dictionary<string, object> data = json["data"] as Dictionary<string, object>;
					// Unless the call comes from the title, an unchanged date keeps the cached
					// dictionaries.
					if(isFromTitle == false && missionDate == (string)data["date"]) {
						successAction();
						return;
					}
					isFromTitle = false;
					missionDate = (string)data["date"];
					// Compares the server date with the stored playing date, not with the previous
					// missionDate.
					if(UserData.GetPlayingDailyMissionDate() != missionDate) {
						needDailyMissionChangePopup = true;
					}
					Dictionary<string, object> jsonDetail = data["detail"] as Dictionary<string, object>;
					// detail and result are JSON strings nested inside the object, so each needs a
					// second parse.
					Dictionary<string, object> detailJson  = MiniJSON.Json.Deserialize((string)jsonDetail["detail"]) as Dictionary<string, object>;
					missionDetail = new Dictionary<string,DailyMission.MissionDetail>();
					foreach(KeyValuePair<string, object> kv in detailJson){
						Dictionary<string, object> j = kv.Value as Dictionary<string, object>;
						missionDetail[kv.Key] = new MissionDetail();
						missionDetail[kv.Key].category = (string)j["category"];
						// Absent fields keep their defaults: setting2 stays empty and setting1
						// stays null, and UpResultIfNeed matches against these values.
						if(j.ContainsKey("number")) {
							missionDetail[kv.Key].number = int.Parse((string)j["number"]);
						}
						if(j.ContainsKey("setting1")) {
							missionDetail[kv.Key].setting1 = (string)j["setting1"];
						}
						if(j.ContainsKey("setting2")) {
							missionDetail[kv.Key].setting2 = (string)j["setting2"];
						}
						if(j.ContainsKey("text")) {
							missionDetail[kv.Key].text = (string)j["text"];
						}
						if(j.ContainsKey("count")) {
							missionDetail[kv.Key].count = long.Parse((string)j["count"]);
						}
						if(j.ContainsKey("prizeType")) {
							missionDetail[kv.Key].prizeType = (string)j["prizeType"];
						}
						if(j.ContainsKey("prizeValue")) {
							missionDetail[kv.Key].prizeValue = (string)j["prizeValue"];
						}
					}
					Dictionary<string, object> resultJson  = MiniJSON.Json.Deserialize((string)jsonDetail["result"]) as Dictionary<string, object>;
					missionResult = new Dictionary<string,DailyMission.MissionResult>();
					foreach(KeyValuePair<string, object> kv in resultJson){
						Dictionary<string, object> j = kv.Value as Dictionary<string, object>;
						missionResult[kv.Key] = new MissionResult();
						missionResult[kv.Key].count = long.Parse((string)j["count"]);
						missionResult[kv.Key].isPrizeGet = (string)j["isPrizeGet"] == "1";
						// Server totals replace the local ones, so each pending count is reset to
						// 0.
						UserData.SetSendWaitDailyMissionData(kv.Key, 0);
					}
				} catch(Exception e) {
					// A missing field or a non-numeric number or count ends up here, and
					// successAction is then not called.
					ErrorLog.SendErrorLog("DailyMission.DownLoadMissionSetting()でエラー");
					Debug.Log(e);
					return;
				}
				successAction();
			},
			// 通信失敗時
			() => {
				
			}
		);
	}
	public static void GetPrize(string category, string date, Action successAction) {
		string sendValue = "{\\\"userId\\\":\\\"" + UserData.serverUserId + "\\\",\\\"category\\\":\\\"" + category + "\\\",\\\"date\\\":\\\"" + date + "\\\"}";
		API2.APIRequest("dailyMissionGet", sendValue,
			// 成功時
			(System.Object o) => {
				Debug.Log(o);
				try {
					Dictionary<string, object> json  = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
					// Only errorCode 0 updates missionResult and calls successAction. dateChanged
					// opens the mission-changed popup instead.
					if((string)json["errorCode"] == "0") {
						missionResult[category].isPrizeGet = true;
					} else if((string)json["errorCode"] == "dateChanged") {
						L2_LayoutController.GetLayout("Popup_DailyMissionChanged").GetComponent<PopupController>().OpenPopup();
						return;
					} else {
						GlobalLayoutController.ViewServerError();
						return;
					}
				} catch(Exception e) {
					Debug.Log(e);
					return;
				}
				successAction();
			},
			// 通信失敗時
			() => {
				
			}
		);
	}

	// 指定されたミッションに合致するものがあれば カウントを進める
	public static void UpResultIfNeed(string setting1, string setting2, long upCount = 1) {
		// Nothing is counted before the first download has filled missionDetail.
		if(missionDetail == null) {
			return;
		}
		// Before 4:00 an older missionDate still counts; from 4:00 on, it must equal today's Ymd.
		// For example, a mission dated the previous day still advances at 02:00 but not at 05:00.
		if(com.dornetro.unityLibraries.L2.LGS.Time.Hour >= 4 && missionDate != string.Empty + com.dornetro.unityLibraries.L2.LGS.Time.Ymd) {
			return;
		}
		foreach(KeyValuePair<string, MissionDetail> kv in missionDetail) {
			if(kv.Value.setting1 == setting1 && kv.Value.setting2 == setting2) {
				UpResultCount(kv.Value.category, upCount);
			}
		}
		CategoryFCheck();
	}
	// カウントを進める
	private static void UpResultCount(string category, long upCount) {
		// Stops once the target is reached, but the addition is not capped: count 4, target 5 and
		// upCount 3 give 7.
		if(missionResult[category].count >= missionDetail[category].count) return;
		missionResult[category].count += upCount;
		// Stored as pending so that the next DownLoadMissionSetting sends it.
		UserData.SetSendWaitDailyMissionData(category, missionResult[category].count);
		DailyMissyionIconController.SetIcon();
	}
	// メインミッションのカウントをチェックし
	private static void CategoryFCheck() {
		// F counts the non-F categories that have reached their target. With A and C complete and
		// B not, F becomes 2.
		int completeCount = 0;
		foreach(KeyValuePair<string, MissionDetail> kv in missionDetail) {
			if(kv.Value.category == "F") continue;
			if(missionResult[kv.Value.category].count >= missionDetail[kv.Value.category].count) {
				completeCount++;
			}
		}
		// Skips the write and the icon refresh when F is unchanged.
		if((long)missionResult["F"].count == completeCount) return;
		missionResult["F"].count = completeCount;
		UserData.SetSendWaitDailyMissionData("F", missionResult["F"].count);
		DailyMissyionIconController.SetIcon();
	}
}
