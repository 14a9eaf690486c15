/*
 * Lets the user type a transfer code and pulls the saved game data onto this device. The Done
 * button runs TerminalChangeStart, which checks the code length and calls TerminalChange.Step1. On
 * success it applies the loaded data, saves an unfinished-lock token in PlayerPrefs, waits 1.5
 * seconds, then runs Step2. Step2 rebuilds user caches and, after another 1.5 seconds, shows the
 * Done panel. The static errorCount and lastErrorTime keep their values across visits to this
 * layout and drive the too-many-errors popup. doneFlag is set when a transfer starts and cleared
 * on each failure path; leaving the layout while it is set quits the app.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class Layout_TerminalChangeGet : L2_LayoutController {
	// 通信エラー回数
	static int errorCount;
	// 最後にエラーした時間
	static int lastErrorTime;
	// 終了可能フラグ
	public static bool doneFlag;

	public override void Initialize(){
		// 戻る
		Find ("Input/Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// OKボタン
		Find ("Input/Button_Done").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			TerminalChangeStart ();
		});

		// アプリを終了する
		Find ("Done/Button_OK").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Application.Quit ();
		});
		
		// プラットフォーム対応表示
		MonoPlatFormObject (PlatformMode.Android, Find ("Input/Image11"));
		MonoPlatFormObject (PlatformMode.Android, Find ("Running/Image11"));
		MonoPlatFormObject (PlatformMode.iOS, Find ("Input/Image11_iOS"));
		MonoPlatFormObject (PlatformMode.iOS, Find ("Running/Image11_iOS"));
	}

	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);
		Show ("Input");
		Hide ("Running");
		Hide ("Done");
		// Every entry starts with the Input panel and a cleared flag, so leaving before a transfer
		// starts does not quit the app.
		doneFlag = false;

		// エラー回数チェック
		if (errorCount >= 5 && LGS.Time.GetUnixTime () - lastErrorTime < 180) {
			GetLayout ("Popup_TooManyCodeError").GetComponent<PopupController> ().OpenPopup ();
		} else {
			errorCount = 0;
		}
	}

	// レイアウトから離れる直前に呼ばれる
	public override void OnLeaveLayout(){
		// 完了済みならアプリを終了する
		if (doneFlag)
		{
			Debug.Log ("■■■アプリが終了します");
			Application.Quit ();
		}
	}

	// 引き継ぎ開始
	void TerminalChangeStart(){
		// The flag is set before validation; a bad length clears it again through ErrorCount.
		doneFlag = true;

		// コード文字数チェック
		if (Find ("Input/Input").GetComponent<UIInput>().value.Length != 12) {
			// エラー
			ErrorCount ();
			// A code that is not exactly 12 characters long, e.g. 11, counts as a failed attempt
			// without any server call.
			return;
		}

		// メーターを戻す
		FindTransform ("Running/Meter").localScale = new Vector3 (0, 1, 1);
		FindUILabel ("Running/Parcent").text = "0/100";
		
		// 実行中に表示変更
		Hide ("Input");
		Show ("Running");
		Hide ("Done");

		// ステップ１
		TerminalChange.Step1 (Find ("Input/Input").GetComponent<UIInput>().value, () => {
			// Step1's success callback; the meter moves to half width before the loaded data is
			// checked.
			FindTransform ("Running/Meter").localScale = new Vector3 (0.5f, 1, 1);
			FindUILabel ("Running/Parcent").text = "50/100";
			// 正しくロードできたか
			if(TerminalChange.loadedGameData == string.Empty){
				// Empty loaded data is reported as a server error, not as a bad code, so
				// errorCount is not increased.
				GlobalLayoutController.ViewServerError ();
				doneFlag = false;
				Show ("Input");
				Hide ("Running");
				Hide ("Done");
			}else{
				// バックアップを一時保存したは良いけどセット失敗したら戻す用
				try {
					// データを適応
					RaidPlayerPrefs.SetAllDataStringWithoutUUID (TerminalChange.loadedGameData);

					// トークンを保存
					TerminalChange.terminalChangeUnfinishLock = true;
					// Both the static field and PlayerPrefs hold the typed code as the lock code,
					// and PlayerPrefs keeps it across app restarts.
					TerminalChange.terminalChangeUnfinishLockCode = Find ("Input/Input").GetComponent<UIInput>().value;
					PlayerPrefs.SetInt ("terminalChangeUnfinishLock", (int)1);
					PlayerPrefs.SetString ("terminalChangeUnfinishLockCode", Find ("Input/Input").GetComponent<UIInput>().value);
				} catch (Exception e) {
					// A throw while applying the data or saving the token gets the same recovery
					// as empty data. The cleared flag means leaving afterwards does not quit.
					Debug.Log (e);
					GlobalLayoutController.ViewServerError ();
					doneFlag = false;
					Show ("Input");
					Hide ("Running");
					Hide ("Done");
					// Returning here skips scheduling Step2.
					return;
				}

				// ステップ２
				AddWaitTask("wait", 1.5f, () => {}, () => {Step2();});
			}
		}, () => {
			// エラー
			ErrorCount ();
		});

	}

	// エラーした時
	void ErrorCount(){
		
		// フラグ
		doneFlag = false;
		
		// エラー回数を足す
		errorCount++;
		
		// 時見間違え対策で最終エラー時間を記録する
		lastErrorTime = LGS.Time.GetUnixTime ();
		
		// 表示
		if (errorCount >= 5) {
			// errorCount is incremented before this check, so the fifth failure is the first to
			// open the lockout popup; counts 1 to 4 open the ordinary code-error popup.
			GetLayout ("Popup_TooManyCodeError").GetComponent<PopupController> ().OpenPopup ();
		} else {
			GetLayout ("Popup_CodeError").GetComponent<PopupController> ().OpenPopup ();
		}
		Show ("Input");
		Hide ("Running");
		Hide ("Done");
	}

	// ステップ２　新しい端末に対して書き込み
	void Step2(){
		// Step2 is sent the same typed code that Step1 used; only a success callback is passed.
		TerminalChange.Step2 (Find ("Input/Input").GetComponent<UIInput>().value, () => {
			FindTransform ("Running/Meter").localScale = new Vector3 (1, 1, 1);
			FindUILabel ("Running/Parcent").text = "100/100";

			// 整合性チェック
			UserData.SetFoodCountCache ();					// フードの消費数整合性
			UserData.SetPropertyBonusCache ();				// チームボーナスの範囲効果整合性
			UserData.SetItemBonusCache ();					// 足とボーナスの持ちすぎ整合性
			GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;			// 最大値などのキャッシュ削除
			GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;		// 最大値などのキャッシュ削除

			// ステップ３
			AddWaitTask("wait", 1.5f, () => {}, () =>{
				// After the second wait the Done panel replaces Running. doneFlag is still true,
				// so both its OK button and leaving the layout quit the app.
				Hide ("Input");
				Hide ("Running");
				Show ("Done");
			});
		}, false);
	}

}
