/*
 * Screen for moving game data between devices. Initialize wires the back button, the Android and
 * iOS source and destination buttons, and the OK buttons of four popups, and ties each transfer
 * button to one platform mode. When activated it hides the global header and bottom buttons, plays
 * farm BGM, shows a connecting message and checks the server time; only after that check succeeds
 * does it arrange the buttons and player labels.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Layout_TerminalChange : L2_LayoutController
{
	/// <summary>
	/// Defaults to TitleScene; being public static, it can be set before this layout is shown.
	/// </summary>
	public static string backScene = "TitleScene";
	
    // Awake のタイミングで呼ばれます
	public override void Initialize()
	{
		//初回のみ JustAwake および JustStart が呼ばれます
		isFirstLayout = true;
		
		//戻る
		GameObject Button0 = Find("Button_Back");
		// Every handler here first plays the same tap sound effect, then changes scene or layout.
		L2.ClickEvent.SetOnClickEvent (Button0,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeScene (backScene, string.Empty, false);
			}
		);
		
		
		//データを引き継ぐ（引き継ぎ元）
		GameObject Button1 = Find("Button_Moto");
		L2.ClickEvent.SetOnClickEvent (Button1,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeLayout ("Layout_TerminalChangeSet");
			}
		);
		
		//データを引き継ぐ（引き継ぎ先）
		GameObject Button2 = Find ("Button_Saki");
		L2.ClickEvent.SetOnClickEvent (Button2,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeLayout ("Layout_TerminalChangeGet");
			}
		);


		//データを引き継ぐ（引き継ぎ元 iOS）
		GameObject Button3 = Find("Button_Moto_iOS");
		L2.ClickEvent.SetOnClickEvent (Button3,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeLayout ("Layout_TerminalChangeSet_iOS");
			}
		);
		
		//データを引き継ぐ（引き継ぎ先 iOS）
		GameObject Button4 = Find ("Button_Saki_iOS");
		L2.ClickEvent.SetOnClickEvent (Button4,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeLayout ("Layout_TerminalChangeGet_iOS");
			}
		);
		

		//ポップアップ系
		GameObject Popup1 = L2_LayoutController.GetLayout("Popup_LoginError").Find ("Alpha/Contents/Button_OK");
		// The login-error and general-error popups both send the player to the title scene, while
		// the code-error popup only closes itself.
		L2.ClickEvent.SetOnClickEvent (Popup1,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeScene ("TitleScene", string.Empty, false);
			}
		);
		
		GameObject Popup2 = L2_LayoutController.GetLayout("Popup_CodeError").Find ("Alpha/Contents/Button_OK");
		L2.ClickEvent.SetOnClickEvent (Popup2,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2_LayoutController.GetLayout("Popup_CodeError").GetComponent<PopupController>().ClosePopup();
			}
		);
		
		GameObject Popup3 = L2_LayoutController.GetLayout("Popup_TooManyCodeError").Find("Alpha/Contents/Button_OK");
		L2.ClickEvent.SetOnClickEvent (Popup3,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				// After closing the too-many-codes popup, this same layout is requested again
				// through ChangeLayout.
				L2_LayoutController.GetLayout("Popup_TooManyCodeError").GetComponent<PopupController>().ClosePopup();
				L2.Control.ChangeLayout("Layout_TerminalChange");
			}
		);
		
		GameObject Popup4 = L2_LayoutController.GetLayout("Popup_Error").Find("Alpha/Contents/Button_OK");
		L2.ClickEvent.SetOnClickEvent (Popup4,
			delegate ()
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load ("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
				L2.Control.ChangeScene ("TitleScene", string.Empty, false);
			}
		);

		//android
		MonoPlatFormObject(L2.PlatformMode.Android ,Find("Button_Moto"));
		// The buttons without a suffix are given the Android mode and the _iOS buttons the iOS
		// mode.
		MonoPlatFormObject(L2.PlatformMode.Android, Find("Button_Saki"));

		//iOS
		MonoPlatFormObject(L2.PlatformMode.iOS ,Find("Button_Moto_iOS"));
		MonoPlatFormObject(L2.PlatformMode.iOS, Find("Button_Saki_iOS"));
	}

	
	//アクティブになった時に呼ばれるメッソド
	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		
		//BGM
		Sound.PlayBGM_Farm();
		
		//通信中メッセージ
		GlobalLayoutController.ViewConnecting();

		//時間合わせ
		System.Action Success = delegate()
		{
			//すでにコードが入力済みならここでひっかける(念のため)
			if (TerminalChange.terminalChangeCode != string.Empty)
			{
				//タイトルへ
				L2.Control.ChangeScene ("TitleScene", string.Empty, false);
				// A transfer code that is already set sends the player to the title scene and
				// skips all the layout work below.
				return;
			}
			
			//はじめから
			int CountData = L2.RaidPlayerPrefs.GetInt("Title_gameStartCount");
			// A stored start count of zero hides the source buttons and Image8, and moves Image9
			// and both destination buttons up to y 90 to fill the gap; any other count shows them
			// again at y 0.
			if (CountData == 0)
			{
				Hide("Button_Moto");
				Hide("Button_Moto_iOS");
				Hide("Image8");
				FindTransform ("Image9").localPosition = new Vector3 (0, 90, 0);
				FindTransform ("Button_Saki").localPosition = new Vector3 (0, 90, 0);
				FindTransform ("Button_Saki_iOS").localPosition = new Vector3 (0, 90, 0);
			}
			else
			{
				Show("Button_Moto");
				Show("Button_Moto_iOS");
				Show("Image8");
				FindTransform ("Image9").localPosition = new Vector3 (0, 0, 0);
				FindTransform ("Button_Saki").localPosition = new Vector3 (0, 0, 0);
				FindTransform ("Button_Saki_iOS").localPosition = new Vector3 (0, 0, 0);
			}
			
			//ログイン済みかチェック
			if (UserData.serverUserId != "0")
			{
				// A server user id other than "0" counts as logged in and fills the name and ID
				// labels; otherwise those labels and Label1 and Label2 are hidden.
				FindUILabel("Name").text = UserData.GetUserName();
				FindUILabel("ID").text = UserData.serverUserId;
			}
			else
			{
				Hide("Label1");
				Hide("Label2");
				Hide("Name");
				Hide("ID");
			}
			
			//通信中メッセージ
			GlobalLayoutController.HideConnecting ();
		};
		
		// Success runs only when the server time check succeeds; on failure the server error view
		// is shown instead.
		L2.LGS.Time.CheckServerTimeAsync(Success, delegate(){GlobalLayoutController.ViewServerError();});
	}
}
