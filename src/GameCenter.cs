/*
 * Caches a platform sign-in id and name for the session, and can build a device id kept in
 * PlayerPrefs.
 */
using com.dornetro.unityLibraries;
using UnityEngine;


public class GameCenter {
	
	// テスト用に直接指定するUUID
	public static string testUUID = "";
	private static string _uniqueId = "";
	public static string uniqueId {
		get {
			return _uniqueId;
		}
	}
	private static  string _userName = "";
	public static string userName {
		get {
			return _userName;
		}
	}

	// 端末固有の文字列を（初回取得失敗時は成功時に）取得
	public static void GetAuthId(System.Action successAction, System.Action errorAction) {
		// A cached id skips sign-in, while a failed sign-in leaves it empty so the next call tries
		// again.
		if(GameCenter._uniqueId != "") {
			successAction();
			return;
		}
		
		GlobalLayoutController.ViewConnecting();
		GameCenterSignIn.Authenticate((id, name) => {
			GlobalLayoutController.HideConnecting();
			_uniqueId = id;
			_userName = name;
			successAction();
		}, () => {
			GlobalLayoutController.HideConnecting();
			errorAction();
		});
	}

	/// <summary>
	/// Returns testUUID when it is set, otherwise a GUID generated once and reused from the
	/// PlayerPrefs key AuthUniqueId.
	/// </summary>
	private static string GetUUID() {

		// テストでUUIDを直接指定してたら、これを返す
		if(GameCenter.testUUID != "") {
			return GameCenter.testUUID;
		}

		// 端末固有ID
		string uniqueId = PlayerPrefs.GetString("AuthUniqueId", "");

		// もし無かったら一個生成して保存
		if(uniqueId == "") {
			uniqueId = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("AuthUniqueId", uniqueId);
		}

		return uniqueId;
	}
}
