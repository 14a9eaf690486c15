using System;


public class ErrorLog {
	public static void SendErrorLog(string value1, string value2 = "", string value3 = "", string value4 = "", string value5 = "") {
		// Builds a JSON object whose quotes are already written as \" so it can sit inside the
		// string that API2 wraps it in; each value passes through Escape, but the user id is
		// inserted as it is.
		string sendValue = "{";
		sendValue += " \\\"key\\\":\\\"" + UserData.serverUserId + "\\\"";
		sendValue += ",\\\"value1\\\":\\\"" + Escape(value1) + "\\\"";
		sendValue += ",\\\"value2\\\":\\\"" + Escape(value2) + "\\\"";
		sendValue += ",\\\"value3\\\":\\\"" + Escape(value3) + "\\\"";
		sendValue += ",\\\"value4\\\":\\\"" + Escape(value4) + "\\\"";
		sendValue += ",\\\"value5\\\":\\\"" + Escape(value5) + "\\\"";
		sendValue += "}";
		
		// Sends the text as the "errorLog" request; a reply is only written to the Unity log, and
		// a failed request is dropped without notice.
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

	// Escaped twice: once for the JSON object, once more for the string that API2 puts it in.
	private static string Escape(string value) {
		return ErrorReport.EscapeJson(ErrorReport.EscapeJson(value));
	}
}
