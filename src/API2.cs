/*
 * Sends requests to the game server by mode name and hands the decoded reply to a callback.
 * APIRequest checks the mode against keySetting and wraps the caller's payload in a JSON envelope.
 * It encrypts the payload with that mode's key1 and key2 plus two random leading characters,
 * encrypts the mode name under modeDecodeKey, and calls the L2 async GET helper. The reply is
 * stripped, decrypted with key4 then key3, and parsed with MiniJSON. After three checks its
 * "value" field reaches the success callback. The last request is kept in static fields so the
 * server-error popup can resend it through RetryAPIRequest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class API2 {
	/// <summary>
	/// Used only to encrypt the mode name sent as query parameter a.
	/// </summary>
	private static string modeDecodeKey = "<mode-key>";
	// ローディングと通信エラーを表示しない通信リスト
	private static string[] disableLoadingPopupKey = {};
	// 自動リトライ回数のデフォルトは0
	// 2回リトライになる
	private static string[] autoRetryKey = {
		"login",
		"dailyMissionDetail",
		"dailyMissionGet",
		"balloonDeparture",
		"balloonFinish",
		"balloonStatus",
		"selectStallCat",
		"streetStallCatList",
		"leaveStallCat",
		"buyProperty",
		"DB_BalloonFinish"
	};
	/// <summary>
	/// Key sets for each mode. key1 and key2 encrypt the outgoing payload, and key3 and key4
	/// decrypt the reply. A mode missing here is rejected before any network call.
	/// </summary>
	protected static Dictionary<string, Dictionary<string, string>> keySetting = new Dictionary<string, Dictionary<string, string>>
	{
		{ 
			"ping", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"generalUpdate", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"dailyMissionDetail", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"dailyMissionGet", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"balloonDeparture", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"balloonFinish", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"selectStallCat", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"leaveStallCat", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"buyProperty", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"errorLog", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"balloonStatus", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"streetStallCatList", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"restPassDay", 
			new Dictionary<string, string> 
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"DB_BalloonFinish",
			new Dictionary<string, string>
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"DB_SSSoldOut",
			new Dictionary<string, string>
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		},
		{ 
			"DB_GetAllProperty",
			new Dictionary<string, string>
			{
				{ "key1", "<key1>" },
				{ "key2", "<key2>" },
				{ "key3", "<key3>" },
				{ "key4", "<key4>" }
			}
		}
	};
	/// <summary>
	/// A 62-character alphabet from which GetAPIEncodeString picks the two random characters it
	/// prepends to each payload.
	/// </summary>
	protected static string randomString = "0123456789qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM";

	/// <summary>
	/// Base address from the L2 library. The request path is appended directly, so the base must
	/// end with a slash.
	/// </summary>
	public static string serverURL {
		get {return com.dornetro.unityLibraries.L2.LGS.serverURL;}
	}

	/// <summary>
	/// The most recent request that is not in disableLoadingPopupKey. Each new request overwrites
	/// it, so a retry resends only the latest one.
	/// </summary>
	private static string apiMode_forRetry;
	private static string sendValue_forRetry;
	private static Action<object> successAction_forRetry;
	private static Action errorAction_forRetry;

	public static void APIRequest(string apiMode, string sendValue, Action<object> successAction, Action errorAction) {
		// While disableLoadingPopupKey is empty, every mode is stored for retry here and later
		// shows the connecting indicator and the error popup.
		if(Array.IndexOf(disableLoadingPopupKey, apiMode) == -1) {
			apiMode_forRetry = apiMode;
			sendValue_forRetry = sendValue;
			successAction_forRetry = successAction;
			errorAction_forRetry = errorAction;
		}
		// Shared failure path for an unknown mode, a failed request and a rejected reply. It hides
		// the indicator, shows the server error popup, then calls the caller's errorAction.
		Action finalyErrorAction = () => {
			if(Array.IndexOf(disableLoadingPopupKey, apiMode) == -1) {
				GlobalLayoutController.HideConnecting();
				GlobalLayoutController.ViewServerError();
			}
			com.dornetro.unityLibraries.L2.Debug.Log("APIエラー");
			errorAction();
		};
		// Checked before encoding, because GetAPIEncodeString indexes keySetting[apiMode] and
		// throws for an unknown mode.
		if(!keySetting.ContainsKey(apiMode)) {
			finalyErrorAction();
			return;
		}
		// sendValue sits inside a JSON string literal, so callers must escape its quotes, which is
		// why they build it with backslash-quote pairs.
		string postValue = "{\"APIConnection\":\"Success\",\"value\":\"" + sendValue + "\"}";
		string sendUrl = serverURL;
		sendUrl += "API2/api.html?a=" + GetEncodedString(apiMode, modeDecodeKey);
		sendUrl += "&b=" + GetAPIEncodeString(apiMode, postValue);
		if(Array.IndexOf(disableLoadingPopupKey, apiMode) == -1) {
			GlobalLayoutController.ViewConnecting();
		}
		int retryCount = 0;
		if(Array.IndexOf(autoRetryKey, apiMode) != -1) {
			retryCount = 2;
		}
		// The popup's retry runs RetryAPIRequest, which replays the stored fields rather than this
		// call's arguments.
		GlobalLayoutController.serverErrorRetryAction = () => {
			RetryAPIRequest();
		};
		com.dornetro.unityLibraries.L2.WWW.GetServerResponceAsync(
			sendUrl,
			retryCount,
			10.0f,
			(string s) => {
				Debug.Log(GetAPIDecodeString(apiMode, s));
				Dictionary<string, object> json = JsonToDictionary(GetAPIDecodeString(apiMode, s));
				// nullがはいているかレスポンスパターンがおかしくなっていないか
				if(json == null) {
					finalyErrorAction();
					return;
				}
				// サーバー側の反映が成功しているか
				if(!IsAPIRequestSuccess(json)) {
					finalyErrorAction();
					return;
				}
				// サーバー側でエラーが起きていないか
				if((string)json["errorCode"] != "0") {
					finalyErrorAction();
					return;
				}
				// Only a reply that passes all three checks hides the indicator and any earlier
				// error popup. successAction receives json["value"], not the whole object.
				if(Array.IndexOf(disableLoadingPopupKey, apiMode) == -1) {
					GlobalLayoutController.HideConnecting();
				}
				GlobalLayoutController.HideServerError();
				successAction(json["value"]);
			},
			finalyErrorAction
		);
	}

	public static void RetryAPIRequest() {
		Debug.Log("リトライ apiMode:"+apiMode_forRetry+" sendValue:"+sendValue_forRetry);
		APIRequest(apiMode_forRetry, sendValue_forRetry, successAction_forRetry, errorAction_forRetry);
	}

	// 文字列を暗号化する
	protected static string GetEncodedString(string targetString, string key) {
		// Any exception from the L2 encoder becomes an empty string instead of propagating.
		string encodedString = string.Empty;
		try {
			encodedString = com.dornetro.unityLibraries.L2.Blowfish.GetDornetroBlowfishEncodedText(targetString, key);
		} catch (Exception) {
			encodedString = string.Empty;
		}
		return encodedString;
	}

	// 暗号化された文字列を復号化する
	protected static string GetDecodedString(string targetString, string key) {
		string decodedString = string.Empty;
		try {
			decodedString = com.dornetro.unityLibraries.L2.Blowfish.GetDornetroBlowfishDecodedText(targetString, key);
		} catch (Exception) {
			decodedString = string.Empty;
		}
		return decodedString;
	}

	/// <summary>
	/// Encrypts with key1, encrypts that result again with key2, then prepends two random
	/// characters. Random.Range with integer bounds excludes the upper bound, so each index runs
	/// from 0 to 61.
	/// </summary>
	protected static string GetAPIEncodeString(string apiMode, string targetString) {
		string encodedString = GetEncodedString(targetString, keySetting[apiMode]["key1"]);
		encodedString = GetEncodedString(encodedString, keySetting[apiMode]["key2"]);
		encodedString = randomString.Substring(UnityEngine.Random.Range(0, randomString.Length), 1) + encodedString;
		encodedString = randomString.Substring(UnityEngine.Random.Range(0, randomString.Length), 1) + encodedString;
		return encodedString;
	}

	protected static string GetAPIDecodeString(string apiMode, string targetString) {
		// Drops the first two characters, then decrypts with key4 and then key3, which is the
		// reverse of encrypting with key3 and then key4. A reply shorter than two characters makes
		// Substring throw.
		string decodedString = targetString.Substring(2);
		decodedString = GetDecodedString(decodedString, keySetting[apiMode]["key4"]);
		decodedString = GetDecodedString(decodedString, keySetting[apiMode]["key3"]);
		return decodedString;
	}

	protected static Dictionary<string, object> JsonToDictionary(string json) {
		Dictionary<string, object> jsonObj;
		try {
			// Returns null both when parsing throws and when the top level is not a JSON object,
			// because the as-cast then yields null.
			jsonObj = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		} catch (Exception) {
			return null;
		}
		return jsonObj;
	}

	protected static List<object> JsonToList(string json) {
		List<object> jsonObj;
		try {
			jsonObj = MiniJSON.Json.Deserialize(json) as List<object>;
		} catch (Exception) {
			return null;
		}
		return jsonObj;
	}

	protected static bool IsAPIRequestSuccess(Dictionary<string, object> jsonObj) {
		// APIReturn is a separate flag from errorCode, which APIRequest checks next.
		return (string)jsonObj["APIReturn"] == "Success";
	}
}
