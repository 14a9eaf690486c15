/*
 * Drives the main menu. Initialize wires every menu button once, mostly as a tap sound followed by
 * a layout or scene change. The debug buttons are wired only when the library's debug flag is on
 * and are hidden otherwise. Each activation restarts the farm music, unloads unused assets, then
 * runs the resume step and the server login as a nested callback chain. The notice badge, name, ID
 * and banner are refreshed only after both have called back.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_Menu : L2_LayoutController {
	
	// 初期化処理
	public override void Initialize ()
	{
		isFirstLayout = true;
		
		// 戻るボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_ButtonBack" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				// The back button leaves the menu entirely by loading the farm scene instead of
				// switching layout.
				Control.ChangeScene( "FarmScene" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// トレーナー名変更
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Rename" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_ReName" );
			}, UIButtonMessage.Trigger.OnClick );
		
		
		// 物語ボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Story" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Story" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// 設定ボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Setting" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Setting" );
			}, UIButtonMessage.Trigger.OnClick );
		
		
		
		// ヘルプボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Help" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Help" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// 公式サイトボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_OfficialSite" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				// This opens the site through Application.OpenURL instead of changing layout, so
				// the menu stays where it is.
				Application.OpenURL( "http://game-site.example/" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// サポートボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Support" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Support" );
			}, UIButtonMessage.Trigger.OnClick );
		
		
		// 約款ボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Kiyaku" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_KiyakuDetail" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// お知らせボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Infomation" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Information" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// 機種変更ボタン
		ClickEvent.SetOnClickEvent( Find( "MenuTop_TerminalChange" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				// The menu's scene name is written into the static Layout_TerminalChange.backScene
				// before the scene change, so the value is already set when that scene starts.
				Layout_TerminalChange.backScene = "MenuScene";
				Control.ChangeScene( "TerminalChangeScene" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// 図鑑
		ClickEvent.SetOnClickEvent( Find( "MenuTop_Dictionary" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Dictionary" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// もろもろデバック
		if(com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
		{
			// デバックボタン
			ClickEvent.SetOnClickEvent( Find( "ButtonDebug" ), () =>
				{
				// The debug handlers play no tap sound. They are registered only inside this
				// branch.
				Control.ChangeLayout( "Layout_DebugRoom" );
			}, UIButtonMessage.Trigger.OnClick );
			
			// デバックシーンボタン
			ClickEvent.SetOnClickEvent( Find( "ButtonDebugScene" ), () =>
				{
				Control.ChangeScene( "TestScene" );
			}, UIButtonMessage.Trigger.OnClick );
			
			
			// 大きな気球イベントを終了させるボタン
			ClickEvent.SetOnClickEvent( Find( "ButtonBalloonFinish" ), () =>
				{
				BigBalloon.Debug_BalloonForceFinish();
			}, UIButtonMessage.Trigger.OnClick );
			
			// 露店イベントを終了させるボタン
			ClickEvent.SetOnClickEvent( Find( "ButtonStreetStallFinish" ), () =>
				{
				BigBalloon.Debug_StreetStallSoldOut();
			}, UIButtonMessage.Trigger.OnClick );
			
			// 海外物件を全て取得するボタン
			ClickEvent.SetOnClickEvent( Find( "ButtonAllOverseasProperty" ), () =>
				{
				PropertySetting.Debug_GetAllProperty();
			}, UIButtonMessage.Trigger.OnClick );
		}else{
			// With debug off, all five debug objects are hidden instead of being wired.
			Hide("ButtonDebug");
			Hide("ButtonDebugScene");
			Hide("ButtonBalloonFinish");
			Hide("ButtonStreetStallFinish");
			Hide("ButtonAllOverseasProperty");
		}
	}
	
	
	// 再起動処理
	public override void OnActiveLayout ()
	{
		// ヘッダー表示
		GlobalLayoutController.SetHeaderActive( true );
		
		// ボトムボタン表示
		GlobalLayoutController.SetBottomButtonActive( true );
		
		// メニューに戻ってきたらBGMスタート
		Sound.PlayBGM_Farm();
		
		// 不要なアセットを削除
		Resources.UnloadUnusedAssets();
		
		// ゲーム再開
		GlobalAction.GameOnResumeDo(
			() =>
			{
				// サーバーログイン
				GlobalAction.ServerLogin(
					() =>
					{
						// The menu labels are not touched until the resume step and then the login
						// have both called back.
						AfterLogin();
					});
			});
	}
	
	
	// サーバーログイン後の処理
	private void AfterLogin()
	{
		// お知らせ
		Find("MenuTop_Infomation/Bottom_NumberBase").SetActive(Notice.IsYetViewNotice());
		
		// 名前とID
		FindUILabel("Name").text = UserData.GetUserName();
		FindUILabel("ID").text = UserData.serverUserId;
		
		// バナー
		Find("Banner").SetActive(GlobalLayoutController.IsBottomOpen(GlobalLayoutController.BottomType.Banner) );
	}
	
	
	// 毎フレーム呼ばれるコールバック
	public override void Loop ()
	{
	}
	
}
