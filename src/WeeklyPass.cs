/*
 * Fetches the remaining days of the weekly and monthly passes, plus the present count, with a
 * restPassDay request through API2, then calls successAction.
 */
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class WeeklyPass {
	public static bool isWeeklyBonusGot = false;
	public static bool isMonthlyBonusGot = false;

	/// <summary>
	/// Filled from the reply's string fields, parsed as integers in order. A missing or non-numeric
	/// field stops the method in the catch, so successAction is not called, but assignments made
	/// before it remain.
	/// </summary>
	public static int weeklyPassRestDayCount;
	public static int monthlyPassRestDayCount;
	public static void DownLoadRestDayCount(Action successAction) {
		string sendValue = "{";
		sendValue += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
		sendValue += "}";

		API2.APIRequest("restPassDay", sendValue,
			// 成功時
			(System.Object o) => {
				UnityEngine.Debug.Log(o);
				try {
					Dictionary<string, object> json  = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
					weeklyPassRestDayCount = int.Parse((string)json["WeeklyRestDay"]);
					monthlyPassRestDayCount = int.Parse((string)json["MonthlyRestDay"]);
					Prize.presentCount = int.Parse((string)json["PrizeCount"]);
				} catch(Exception e) {
					UnityEngine.Debug.Log(e);
					return;
				}
				successAction();
			},
			// 通信失敗時
			() => {
				
			}
		);
	}
}
