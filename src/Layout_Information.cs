/*
 * Shows the notice list. On activation it calls Notice.SetAllNoticeView and downloads the list,
 * then rebuilds rows from Notice.noticeList only in the download callback. The rows are cloned or
 * reused List_N rows spaced 130 apart. Tapping a row stores the notice id in
 * Layout_InformationDetail.viewNoticeDetailId and switches to that layout, which fetches the
 * detail itself.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_Information : L2_LayoutController {
	
	// 初期化処理
	public override void Initialize ()
	{
		// 戻るボタン
		ClickEvent.SetOnClickEvent( Find( "Scroll/Header/Button_Back" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Menu" );
			}, UIButtonMessage.Trigger.OnClick );
	}
	
	
	// 再起動処理
	public override void OnActiveLayout ()
	{
		Notice.SetAllNoticeView();
		
		// ヘッダー表示
		GlobalLayoutController.SetHeaderActive( true );
		
		// ボトムボタン表示
		GlobalLayoutController.SetBottomButtonActive( true );
		
		// お知らせサーバー取得
		Notice.DownLoadNoticeList(
			() =>
			{
				// 画像セット
				SetImage();
			});
	}
	
	
	public void SetImage(){
		
		// 元になるリストを除去
		GameObject baseObject = Find( "Scroll/ListBase" );
		baseObject.SetActive(false);
		
		// リストのおおもと
		Transform baseList = FindTransform( "Scroll/ListParent" );
		Control.SetChildrenActive( baseList.gameObject, false );
		
		
		// ボックス大きさ
		float boxUnitY    = baseObject.transform.localPosition.y;
		// The spacing is larger than the help lists' 115; with a template y of 200, List_2 sits at
		// 70.
		float boxUnitSize = 130f;
		
		int Count = 0;
		foreach( Notice.NoticeDataBase Value in Notice.noticeList )
		{
			Count++;
			Transform listObject;
			
			// 存在しているかどうか
			if(baseList.Find("List_"+ Count)){
				listObject = baseList.Find("List_"+ Count);
			}else{
				// 複製
				listObject = ((GameObject)Instantiate( baseObject )).transform;
				listObject.name = "List_"+ Count;
				listObject.parent = baseList;
				listObject.localScale = new Vector3( 1f, 1f, 1f );
			}
			
			float yPos = boxUnitY - ( ( Count - 1 ) * boxUnitSize );
			listObject.localPosition = new Vector3( 0, yPos, 0f );
			listObject.gameObject.SetActive( true );
			
			// 設定
			SetListImage(listObject, Value);
		}
	}
	
	
	/// <summary>
	/// Fills one row from a notice. The icon sprite name is built from the category, so category 3
	/// selects Infomation_Icon_3.
	/// </summary>
	private void SetListImage(Transform listObject, Notice.NoticeDataBase Value){
		
		// タイトル
		listObject.Find( "Title" ).GetComponent<UILabel>().text = Value.title;
		
		// 日付
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc) ;
		// The base is 09:00 UTC on the Unix epoch, so Value.time seconds are shown as a date nine
		// hours ahead of UTC. For example, 54000 seconds lands exactly on the next midnight and
		// prints the following day.
		epoch = epoch.AddSeconds(Value.time);
		listObject.Find( "Date" ).GetComponent<UILabel>().text = epoch.ToString("yyyy/M/d");
		
		// アイコン
		listObject.Find( "Icon" ).GetComponent<UISprite>().spriteName = "Infomation_Icon_"+ Value.category;
		
		// タッチ
		ClickEvent.SetOnClickEvent(listObject.Find( "ListBase" ), ()=>{
			Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
			
			// 表示するお知らせのID
			Layout_InformationDetail.viewNoticeDetailId = Value.id;
			
			Control.ChangeLayout( "Layout_InformationDetail" );
		});
	}
}
