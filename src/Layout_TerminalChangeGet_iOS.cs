/*
 * Runs the same two-step data transfer as the code-entry screen, but identifies the account by its
 * Game Center ID. Initialize sets up the starting panels once, and OnActiveLayout does nothing.
 * The login button calls GameCenter.GetAuthId, then AfterLogin asks TerminalChange.IsSet whether
 * saved data exists and shows either Step_Do or Step_NoData. Step_Do's button runs
 * TerminalChangeStart, which goes through Step1, applies the data, stores the lock token, and runs
 * Step2 after 1.5 seconds. Failures here are not counted; each one reports a server error and
 * returns to Step_Do.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class Layout_TerminalChangeGet_iOS : L2_LayoutController {

	// 終了可能フラグ
	public static bool doneFlag;

	public override void Initialize(){
		// 戻るボタン１
		Find ("Step_Login/Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// 戻るボタン２
		Find ("Step_Do/Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// 戻るボタン３
		Find ("Step_NoData/Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// AについてボタンOK
		Find ("Step_Do/Button_Do").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			TerminalChangeStart ();
		});

		// ゲームセンターにログインボタン
		Find ("Step_Login/Button_Login").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			// On a successful login AfterLogin runs; on failure the error popup opens and
			// Step_Login stays visible.
			Action afterLogin = () => {
				AfterLogin ();
			};
			GameCenter.GetAuthId (afterLogin, () => {
				GetLayout ("Popup_LoginError").GetComponent<PopupController> ().OpenPopup ();
			});
		});

		// OKボタン
		Find ("Done/Button_OK").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Application.Quit ();
		});
	
		// These panel states are set only in Initialize, because OnActiveLayout is empty.
		Show ("Step_Login");
		Hide ("Running");
		Hide ("Done");
		Hide ("Step_Do");
		Hide ("Step_NoData");
	}

	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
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

	/// <summary>
	/// The login panel is hidden at once, so no step panel is visible until IsSet's callback picks
	/// one.
	/// </summary>
	public void AfterLogin(){
		Hide ("Step_Login");

		// AppleIDを元にセーブデータがあるか調べる
		TerminalChange.IsSet (() => {
			// TerminalChange.isSet is read only after IsSet's callback has run.
			if(TerminalChange.isSet){
				Show ("Step_Do");
			}else{
				Show ("Step_NoData");
			}
		});
	}

	// 引き継ぎ開始
	void TerminalChangeStart(){
		// Leaving the layout while this is true quits the app. The empty-data, exception and
		// Step1 failure paths clear it.
		doneFlag = true;

		// メーターを戻す
		FindTransform ("Running/Meter").localScale = new Vector3 (0, 1, 1);
		// Meter and label reset to zero before Step1 starts.
		FindUILabel ("Running/Parcent").text = "0/100";
		
		// 実行中に表示変更
		Hide ("Step_Do");
		Show ("Running");
		Hide ("Done");
		

		// AppleのユニークIDを取得
		string uniqueId = GameCenter.uniqueId;

		// ステップ１
		TerminalChange.Step1 (uniqueId, () => {

			// Step1 succeeded; the meter moves to half width before the loaded data is checked.
			FindTransform ("Running/Meter").localScale = new Vector3 (0.5f, 1, 1);
			FindUILabel ("Running/Parcent").text = "50/100";
			// 正しくロードできたか
			if(TerminalChange.loadedGameData == string.Empty){
				// Empty data is treated as a server error, and the user is returned to Step_Do to
				// try again.
				GlobalLayoutController.ViewServerError ();
				doneFlag = false;
				Show ("Step_Do");
				Hide ("Running");
				Hide ("Done");
			}else{
				// バックアップを一時保存したは良いけどセット失敗したら戻す用
				try {
					// データを適応
					RaidPlayerPrefs.SetAllDataStringWithoutUUID (TerminalChange.loadedGameData);
					
					// トークンを保存
					TerminalChange.terminalChangeUnfinishLock = true;
					// The Game Center ID is stored as the lock code, where the code-entry screen
					// stores the typed code.
					TerminalChange.terminalChangeUnfinishLockCode = GameCenter.uniqueId;
					PlayerPrefs.SetInt ("terminalChangeUnfinishLock", (int)1);
					PlayerPrefs.SetString ("terminalChangeUnfinishLockCode", GameCenter.uniqueId);
				} catch (Exception e) {
					// A throw while applying data or saving the token clears the flag and returns
					// to Step_Do without running Step2.
					Debug.Log (e);
					GlobalLayoutController.ViewServerError ();
					doneFlag = false;
					Show ("Step_Do");
					Hide ("Running");
					Hide ("Done");
					return;
				}

				// ステップ２
				AddWaitTask("wait", 1.5f, () => {}, () => {Step2();});
			}
		}, () => {
			// Step1's failure callback. Nothing is counted; it shows the same server-error
			// recovery as empty data.
			GlobalLayoutController.ViewServerError ();
			doneFlag = false;
			Show ("Step_Do");
			Hide ("Running");
			Hide ("Done");
		});
	}

	// ステップ２　新しい端末に対して書き込み
	void Step2(){
		// GameCenter.uniqueId is read again here, not taken from the local copy in
		// TerminalChangeStart.
		TerminalChange.Step2 (GameCenter.uniqueId, () => {
			FindTransform ("Running/Meter").localScale = new Vector3 (1, 1, 1);
			FindUILabel ("Running/Parcent").text = "100/100";

			// 整合性チェック
			UserData.SetFoodCountCache ();					// フードの消費数整合性
			UserData.SetPropertyBonusCache ();				// チームボーナスの範囲効果整合性
			UserData.SetItemBonusCache ();					// 足とボーナスの持ちすぎ整合性
			GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;			// 最大値などのキャッシュ削除
			GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;		// 最大値などのキャッシュ削除

			// ステップ３
			AddWaitTask("wait", 1.5f, () => {}, () => {
				// The Done panel's OK button quits, and doneFlag is still true, so leaving the
				// layout quits as well.
				Hide ("Running");
				Show ("Done");
			});
		}, false);
	}

}
