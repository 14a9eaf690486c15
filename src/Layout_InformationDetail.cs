/*
 * Shows a single notice. On activation it downloads the detail for the static viewNoticeDetailId,
 * which the list screen sets before switching here. The download callback then fills the title,
 * date, icon and body from Notice.noticeDetail.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_InformationDetail : L2_LayoutController {
	
	public static int viewNoticeDetailId;
	
	// 初期化処理
	public override void Initialize ()
	{
		// 戻るボタン
		ClickEvent.SetOnClickEvent( Find( "Header/Button_Back" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Information" );
			}, UIButtonMessage.Trigger.OnClick );
	}
	
	
	// 再起動処理
	public override void OnActiveLayout ()
	{
		// ヘッダー表示
		GlobalLayoutController.SetHeaderActive( true );
		
		// ボトムボタン表示
		GlobalLayoutController.SetBottomButtonActive( true );
		
		// お知らせ詳細サーバー取得
		Notice.DownLoadNoticeDetail(viewNoticeDetailId,
			() =>
			{
				// 画像セット
				SetImage();
			});
	}
	
	
	// 画像セット
	public void SetImage(){
		Find( "Scroll" ).GetComponent<UIScrollView>().ResetPosition();
		
		// 表示のため初期化はここでする
		FindUILabel("Title").text = Notice.noticeDetail.title;
		
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc) ;
		// The same nine-hour shift from the Unix epoch as the list rows is used, so a notice shows
		// the same date here as in the list.
		epoch = epoch.AddSeconds(Notice.noticeDetail.time);
		FindUILabel("Date").text = epoch.ToString("yyyy/M/d");
		FindUISprite("Icon").spriteName = "Infomation_Icon_"+ Notice.noticeDetail.category;
		
		FindUILabel("Scroll/Label").text = Notice.noticeDetail.body;
		
		NGUITools.AddWidgetCollider(Find( "Scroll/Label" ));
	}
}
