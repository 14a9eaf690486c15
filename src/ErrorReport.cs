/*
 * Sends three log strings as a JSON error report through L2.LGS, escaping each string first so its
 * text can't break the JSON.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class ErrorReport : MonoBehaviour {

	private static Action <string> anf;
	private static Action ang;

	//エラーレポートメソッド
	public static void SendErrorReport( string log1, string log2, string log3 )
	{
		// The success and failure callbacks are empty, so the caller gets no result.
		L2.LGS.APIRequestSimpleText(
			"base_api/error_report.php",
				"{\"log1\":\"" + EscapeJson(log1) + "\",\"log2\":\"" + EscapeJson(log2) + "\",\"log3\":\"" + EscapeJson(log3) + "\"}",
				"eerr" , "ttrr" , "erer" , "esim", 0, 5f, delegate (string res) {	}, delegate () {	}
		);
	}

	public static string EscapeJson( string value )
	{
		// Null is returned unchanged, and the concatenation above then writes it as empty text,
		// giving "log1":"".
		if (value == null) { return value; }
		// Backslashes are doubled first, so the backslashes added by the later replacements aren't
		// doubled again.
		return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
	}
}
