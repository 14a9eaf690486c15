/*
 * Issues a transfer code on this device and shows it in a popup with its expiry time. The Set
 * button calls TerminalChange.SetTerminalChange, and its callback opens the popup. On activation,
 * an existing terminalChangeCode opens the popup at once. The popup's Cancel button asks the
 * server whether the code was already used, cancels it if not, and goes to TitleScene either way.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_TerminalChangeSet : L2_LayoutController {
	
	public override void Initialize(){
		// 戻る
		Find ("Button_Back").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Control.ChangeLayout ("Layout_TerminalChange");
		});

		// 通信ボタン
		Find ("Button_Set").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			SetTerminalChange ();
		});

		// プラットフォーム対応表示
		MonoPlatFormObject (PlatformMode.Android, Find ("Image2_Android"));
		MonoPlatFormObject (PlatformMode.Android, Find ("Popup/Image_4_Android"));
		MonoPlatFormObject (PlatformMode.iOS, Find ("Image2_iOS"));
		MonoPlatFormObject (PlatformMode.iOS, Find ("Popup/Image_4_iOS"));
	}

	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);

		// すでに実行していた場合のコードが入っていうr
		if(TerminalChange.terminalChangeCode != string.Empty){
			// A non-empty stored code means one was already issued, so it is shown again without
			// another request.
			OpenPopup ();
		}else{
			Hide ("Popup");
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
		// The label is filled from TerminalChange's stored code, so the popup shows whatever the
		// last request left there.
		FindUILabel ("Popup/Code").text = TerminalChange.terminalChangeCode;

		// 有効期限
		DateTime javaStartTime = new DateTime (1970, 1, 1,9, 0, 0, DateTimeKind.Utc);
		// Expiry is the issue time in Unix seconds plus 86400 (one day). The base is nine hours
		// past the Unix epoch, so the result reads as UTC+9 wall-clock time. Example: a time of 0
		// shows as 1970/01/02 09:00.
		DateTime limit = javaStartTime.AddSeconds (TerminalChange.terminalChangeCodeTime+(24*60*60));
		FindUILabel ("Popup/Limit").text = limit.ToString ("yyyy/MM/dd HH:mm");

		// コードを見てた終わりボタン
		Find ("Popup/Button_Cancel").SetOnClickEvent (() => {
			Sound.PlaySEAutoChannel ((AudioClip)Asset.Load ("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			// Both branches end at TitleScene; a code that has not been used is cancelled on the
			// server first.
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
		Show ("Popup");
	}
}
