/*
 * Sends up to five text values, with the server user id, as an errorLog request through API2, then
 * logs the reply and ignores failures.
 */
using System;


public class ErrorLog {
	public static void SendErrorLog(string value1, string value2 = "", string value3 = "", string value4 = "", string value5 = "") {
		string sendValue = "{";
		sendValue += " \\\"key\\\":\\\"" + UserData.serverUserId + "\\\"";
		sendValue += ",\\\"value1\\\":\\\"" + value1 + "\\\"";
		sendValue += ",\\\"value2\\\":\\\"" + value2 + "\\\"";
		sendValue += ",\\\"value3\\\":\\\"" + value3 + "\\\"";
		sendValue += ",\\\"value4\\\":\\\"" + value4 + "\\\"";
		sendValue += ",\\\"value5\\\":\\\"" + value5 + "\\\"";
		sendValue += "}";
		
		// errorLog is not in disableLoadingPopupKey, so a failed send still shows the server error
		// popup and becomes the stored retry request.
		API2.APIRequest("errorLog", sendValue,
			// 成功時
			delegate (System.Object o) {
				UnityEngine.Debug.Log(o);
				try {
				} catch (Exception e) {
					UnityEngine.Debug.Log(e);
				}
			},
			// 通信失敗時
			delegate () {
				
			}
		);
	}
}
