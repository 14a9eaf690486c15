/*
 * Issues a transfer on this device for a Game Center account. Initialize shows the login step, and
 * a successful GetAuthId swaps it for Step_Set. Step_Set's button calls
 * TerminalChange.SetTerminalChange, and its callback opens the popup. Unlike the code-based
 * screen, the popup shows no code. Its Cancel button checks whether the transfer finished, cancels
 * it on the server if not, and goes to TitleScene.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_TerminalChangeSet_iOS : L2_LayoutController {
	
	public override void Initialize(){
		// 戻るボタン
		Find ("Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// ログインからのデータあり確認
		Find ("Step_Login/Button_Login").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			// On login success the set step replaces the login step; on failure the error popup
			// opens and the login step stays.
			GameCenter.GetAuthId (() => {
				Show("Step_Set");
				Hide ("Step_Login");
			}, () => {
				GetLayout ("Popup_LoginError").GetComponent<PopupController> ().OpenPopup ();
			});
		});

		// 引き継ぎデータ生成
		Find ("Step_Set/Button_Set").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			SetTerminalChange ();
		});

		Show("Step_Login");
		Hide("Step_Set");
		Hide("Popup");
	}

	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		// 名前とID
		// UserDataにサーバーから取得したデータがある場合は表示
		if (UserData.serverUserId != "0") {
			FindUILabel ("Name").text = UserData.GetUserName ();
			FindUILabel ("ID").text = UserData.serverUserId;
		} else {
			// Without a server ID, the name and ID labels and their captions are hidden.
			Hide ("Label1");
			Hide ("Label2");
			Hide ("Name");
			Hide ("ID");
		}
	}

	// 通信する
	void SetTerminalChange(){
		TerminalChange.SetTerminalChange (() => {
			OpenPopup ();
		});
	}

	// 引き継ぎコードポップアップを表示
	void OpenPopup(){
		// The Back button is hidden, so it cannot be used while the popup is open.
		Hide ("Button_Back");

		// コードを見てた終了ボタン
		Find ("Popup/Button_Cancel").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			// Both results lead to TitleScene; an unfinished transfer is cancelled on the server
			// first.
			TerminalChange.IsFinishedCode (() => {
				if (TerminalChange.isFinished) {
					Control.ChangeScene ("TitleScene", string.Empty, false);
				} else {
					// サーバーにトークンを返して終わり
					TerminalChange.CancelTerminalChange (() => {
						Control.ChangeScene ("TitleScene", string.Empty, false);
					});
				}
			});					
		});

		// 表示
		Hide("Step_Login");
		Hide ("Step_Set");
		Show ("Popup");
	}
}
