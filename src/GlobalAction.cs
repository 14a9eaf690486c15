/*
 * Handles app pause and resume: pausing freezes Time.timeScale and records the day, and resuming
 * picks a path by the loaded scene, either reinitializing, unfreezing at once, or checking server
 * time first and then notifying the active layout. Each server step sets
 * GlobalLayoutController.serverErrorRetryAction to re-run itself before calling the server, so the
 * error popup's retry restarts that step. GameOnResumeDo and ServerLogin let scenes chain a server
 * status check and login before they continue. _onResumeFlag marks a resume that still needs those
 * checks.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

// ゲーム全体で利用するメソッド等を定義したクラス
public class GlobalAction {

	// OnPause時の日付
	private static int onPauseYmd;

	// OnResume実行フラグ
	private static bool _onResumeFlag = false;
	/// <summary>
	/// True from a resume until GameOnResumeDo consumes it; GameOnPause resets it to false.
	/// </summary>
	public static bool onResumeFlag {
		get {
			return _onResumeFlag;
		}
	}

	// =====================================
	// Unityイベントから呼び出されるメソッド
	// =====================================

	// ゲームポーズ時に呼ばれるメソッド
	// ゲームストアから戻る時・iOSはホームボタンを押した時もここ
	public static void GameOnPause() {
		GlobalAction._onResumeFlag = false;
		Time.timeScale = 0;
		// Recorded so that GameOnResume_Step2 can tell whether the day changed while the game was
		// paused.
		onPauseYmd = L2.LGS.Time.Ymd;
	}
	
	// ゲームレジューム時に呼ばれるメソッド
	public static void GameOnResume() {
		if(Application.loadedLevelName == "TerminalChangeScene") {
			L2.Control.ReInitialize();
			return;
		}

		// While a server error popup is showing, only the clock is unfrozen and the retry action
		// is left as it is, so the popup's pending retry still runs.
		if(GlobalLayoutController.isServerErrorPopup) {
			Time.timeScale = 1;
			return;
		}

		// Set before the time check so that a retry from the error popup restarts the whole
		// resume.
		GlobalLayoutController.serverErrorRetryAction = () => {
			GameOnResume();
		};

		if(Application.loadedLevelName == "BootScene" || Application.loadedLevelName == "LoadingScene") {
			GlobalAction._onResumeFlag = true;
			Time.timeScale = 1;
			return;
		}
		
		if(Application.loadedLevelName == "ShopScene") {
			if(L2_LayoutController.GetLayout("Layout_BuyDia").FindGameObject().activeSelf) {
				GlobalAction._onResumeFlag = true;
				Time.timeScale = 1;
				return;
			}
		}

		if(Application.loadedLevelName == "TitleScene") {
			Time.timeScale = 1;
			L2.Control.ReInitialize();
			return;
		}
		
		// The connecting overlay stays up until the server time answers; on failure the error
		// popup appears while timeScale is still 0.
		GlobalLayoutController.ViewConnecting();
		L2.LGS.Time.CheckServerTimeAsync(() => {
			GlobalLayoutController.HideConnecting();

			GameOnResume_Step2();
		},() => {
			GlobalLayoutController.ViewServerError();
		});
	}
	
	// レジューム時の内部処理2
	private static void GameOnResume_Step2() {
		Time.timeScale = 1;

		// If the game is paused on one day and resumed after midnight, the stored Ymd differs from
		// the refreshed one, so the game reinitializes instead of resuming the scene.
		if(onPauseYmd != L2.LGS.Time.Ymd) {
			L2.Control.ReInitialize();
			return;
		}
		
		// Set only after the day check, so the scenes resumed below and GameOnResumeDo see a
		// pending resume.
		GlobalAction._onResumeFlag = true;
		
		if(Application.loadedLevelName == "FarmScene") {
			if(L2_LayoutController.GetLayout("Layout_Farm").FindGameObject().activeSelf) {
				L2_LayoutController.GetLayout("Layout_Farm").GetComponent<Layout_Farm>().OnResume();
			}
		}else if(Application.loadedLevelName == "BattleScene") {
			if(L2_LayoutController.GetLayout("Layout_Battle").FindGameObject().activeSelf) {
				BattleManager.OnResume();
			}
		} else if(Application.loadedLevelName == "RaidBoss2Scene") {
			// Because the flag was just set, this runs the status and login checks with nothing to
			// do afterwards.
			GameOnResumeDo(() => {});
		} else if(Application.loadedLevelName == "RaidBoss2BattleScene") {
			
		} else if(Application.loadedLevelName == "ShopScene") {
			if(L2_LayoutController.GetLayout("Layout_BuyDia").FindGameObject().activeSelf) {
				GlobalAction._onResumeFlag = true;
				Time.timeScale = 1;
				return;
			}
		} else if(Application.loadedLevelName == "ShopExtraScene") {
			if(L2_LayoutController.GetLayout("Layout_KurofuneShop").FindGameObject().activeSelf) {
				L2_LayoutController.GetLayout("Layout_KurofuneShop").GetComponent<Layout_KurofuneShop>().OnActiveLayout();
			}
		}
	}

	// フラグがあったらメンテチェックとサーバーログインをする
	public static void GameOnResumeDo(System.Action successAction) {
		// With no pending resume, nothing is checked and the callback runs at once.
		if(!GlobalAction._onResumeFlag) {
			successAction();
			return;
		}

		GlobalLayoutController.serverErrorRetryAction = () => {
			GameOnResumeDo(successAction);
		};

		GlobalLayoutController.ViewConnecting();

		// サーバー情報を読む
		L2.LGS.APIRequestStringDictionary(
			"base_api/server_status.php",
			"", 
			"ga5b", "vw76", "xsry", "beda", 2,2f,
			(serverData) => { // 成功時
				GlobalLayoutController.HideConnecting();
				
				// メンテ中だったら再起動
				if(serverData["maintenanceFlag"] == "1") {
					L2.Control.ReInitialize();
					return;
				}
				
				// 更新が必要だったら再起動
				bool needUpdate = false;
				try {
					// A missing key or a failed comparison leaves needUpdate false, so the resume
					// continues; an update is required when CompareVersion returns zero or more.
					needUpdate = Layout_Title.CompareVersion(serverData["needUpdateVersionAndroid"], dornetroUnityPlugin3.GetAppVersion()) >= 0;
				} catch(Exception) {}
				
				if(needUpdate) {
					L2.Control.ReInitialize();
					return;
				}
				
				GameOnResumeDo_step2(successAction);
			},
			() => {
				GlobalLayoutController.ViewServerError();
			});
	}
	private static void GameOnResumeDo_step2(System.Action successAction) {
		// Cleared before the device check and the login, so later calls run their callback
		// directly.
		GlobalAction._onResumeFlag = false;

		// もしチーターデバイスだったら
		if(dornetroUnityPlugin3.IsCheatDevice()) {
			GlobalLayoutController.OpenCheatDeviceError();
			return;
		}

		GlobalLayoutController.ViewConnecting();

		// サーバーのログインを実行する
		UserData.ServerLogin(() => {
			// A banned user is sent to reinitialization before the overlay is hidden.
			if(UserData.banFlag) {
				L2.Control.ReInitialize();
				return;
			}
			
			GlobalLayoutController.HideConnecting();
			
			successAction();
			
		},
		() => {
			GlobalLayoutController.ViewServerError();
		},true);
	}
	
	// サーバータイムのチェックを必ずクリアする
	private static void ServerTimeSync(System.Action successAction) {
		// Once server time has been checked, no request is made.
		if(L2.LGS.Time.IsChecked) {
			successAction();
			return;
		}

		GlobalLayoutController.serverErrorRetryAction = () => {
			ServerTimeSync(successAction);
		};

		GlobalLayoutController.ViewConnecting();

		L2.LGS.Time.CheckServerTimeAsync(() => {
			GlobalLayoutController.HideConnecting();

			successAction();
		},() => {
			GlobalLayoutController.ViewServerError();
		});
	}

	// サーバーログインを必ず成功する
	public static void ServerLogin(System.Action successAction) {

		GlobalLayoutController.serverErrorRetryAction = () => {
			ServerLogin(successAction);
		};
		
		// Login needs a checked server time, so ServerTimeSync fetches it and then re-enters
		// ServerLogin, which sets the retry action again.
		if(!L2.LGS.Time.IsChecked) {
			ServerTimeSync(() => {
				ServerLogin(successAction);
			});
			return;
		}

		GlobalLayoutController.ViewConnecting();
		
		UserData.ServerLogin(() => {
			
			GlobalLayoutController.HideConnecting();
			successAction();
			
		},() => {
			GlobalLayoutController.ViewServerError();
		},false);

	}

}
