/*
 * Shows one help article. The title held in the static viewDetail is both the header text and the
 * key into HelpSetting.helpDetail. That entry's body fills the scrolling label, and its button
 * string picks at most one link button below the text. The link buttons are wired once in
 * Initialize and shown or hidden in SetImage on every activation.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_HelpDetail : L2_LayoutController {
	
	public static string viewDetail;
	
	// 初期化処理
	public override void Initialize ()
	{
		// 戻るボタン
		ClickEvent.SetOnClickEvent( Find( "Header/Button_Back" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_HelpCategory" );
			}, UIButtonMessage.Trigger.OnClick );
		
		// キャラクター獲得画面・ボタン
		ClickEvent.SetOnClickEvent( Find( "Scroll/Button/Help_ButtonCharaShop" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeScene( "PowerUpScene", "Layout_AddCharacter", false );
			}, UIButtonMessage.Trigger.OnClick );
		
		// 時限キャラクター獲得画面・ボタン
		ClickEvent.SetOnClickEvent( Find( "Scroll/Button/Help_ButtonExCharaShop" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeScene( "PowerUpScene", "Layout_AddExCharacter", false );
			}, UIButtonMessage.Trigger.OnClick );
		
		// ランキング報酬画面・ボタン
		ClickEvent.SetOnClickEvent( Find( "Scroll/Button/Help_ButtonRankingPrize" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				
				// 東西交易イベント用
				if(LGS.Time.Ymd >= 20160428 )
				{
					// At or after a fixed cutoff in LGS.Time.Ymd, the prize button opens the
					// RaidBoss2 scene's prize layout; before it, the RaidBoss scene's prize
					// layout.
					Control.ChangeScene( "RaidBoss2Scene", "Layout_RaidBoss2RankingPrize", false );
				}else{
					Control.ChangeScene( "RaidBossScene", "Layout_RaidBossRankingPrize", false );
				}
			}, UIButtonMessage.Trigger.OnClick );
	}
	
	
	// 再起動処理
	public override void OnActiveLayout ()
	{
		// ヘッダー表示
		GlobalLayoutController.SetHeaderActive( true );
		
		// ボトムボタン表示
		GlobalLayoutController.SetBottomButtonActive( true );
		
		// 画像セット
		SetImage();
	}
	
	
	public void SetImage(){
		Find( "Scroll" ).GetComponent<UIScrollView>().ResetPosition();
		
		FindUILabel("Title").text = viewDetail;
		
		FindUILabel("Scroll/Label").text = HelpSetting.helpDetail[viewDetail].body;
		
		NGUITools.AddWidgetCollider(Find( "Scroll/Label" ));
		
		// All three buttons start hidden, so a button from an article shown earlier never stays
		// visible. Each is then shown only when its gate passes and the entry's button string
		// equals its name exactly.
		Find("Scroll/Button/Help_ButtonCharaShop").SetActive(false);
		Find("Scroll/Button/Help_ButtonExCharaShop").SetActive(false);
		Find("Scroll/Button/Help_ButtonRankingPrize").SetActive(false);
		
		// The two shop buttons need farm level 4 or more, while the ranking prize button depends
		// only on the raid bottom entry being open.
		if( UserData.Farm_GetFarmLevel() >= 4){
			Find("Scroll/Button/Help_ButtonCharaShop").SetActive(HelpSetting.helpDetail[viewDetail].button == "CharaShop");
			Find("Scroll/Button/Help_ButtonExCharaShop").SetActive(HelpSetting.helpDetail[viewDetail].button == "ExCharaShop");
		}
		
		if(GlobalLayoutController.IsBottomOpen(GlobalLayoutController.BottomType.Raid))
			Find("Scroll/Button/Help_ButtonRankingPrize").SetActive(HelpSetting.helpDetail[viewDetail].button == "RankingPrize");
		
		// This moves the button group below the text: a printed label height of 500 puts it at y =
		// 84 - 500 = -416.
		FindTransform("Scroll/Button").localPosition = new Vector3( 0, 84 - FindUILabel("Scroll/Label").printedSize.y, 0f);
	}
}
