/*
 * Lists the subcategories of the category chosen on the help top screen, read from
 * HelpSetting.subCategory with the static viewCategory as the key. Rows are built with the same
 * clone-and-reuse method as the help top screen. Tapping a row passes its title string to
 * Layout_HelpDetail.viewDetail, which that screen uses as the key into HelpSetting.helpDetail.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_HelpCategory : L2_LayoutController {
	
	/// <summary>
	/// The help top screen sets this just before it changes layout to here, and SetImage reads it
	/// on each activation.
	/// </summary>
	public static int viewCategory;
	
	// 初期化処理
	public override void Initialize ()
	{
		// 戻るボタン
		ClickEvent.SetOnClickEvent( Find( "Scroll/Header/Button_Back" ), () =>
			{
				Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
				Control.ChangeLayout( "Layout_Help" );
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
		
		// 元になるリストを除去
		GameObject baseObject = Find( "Scroll/ListBase" );
		baseObject.SetActive(false);
		
		// リストのおおもと
		Transform baseList = FindTransform( "Scroll/ListParent" );
		Control.SetChildrenActive( baseList.gameObject, false );
		
		
		// ボックス大きさ
		float boxUnitY    = baseObject.transform.localPosition.y;
		float boxUnitSize = 115f;
		
		int Count = 0;
		foreach( KeyValuePair<int, string> Value in HelpSetting.subCategory[viewCategory] )
		{
			// 東西交易イベント用
			if(LGS.Time.Ymd < 20160428 )
			{
				// Before a fixed cutoff read from LGS.Time.Ymd, one entry is skipped by matching
				// its exact title text. The skip comes before Count++, so the remaining rows keep
				// consecutive names and positions with no gap.
				if(Value.Value == "東西戦に関するQ＆A")
				{
					continue;
				}
			}
			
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
			SetListImage(listObject, Value.Key, Value.Value );
		}
	}
	
	
	private void SetListImage(Transform listObject, int Key, string Value){
		
		// ラベル表示
		listObject.Find( "Label" ).GetComponent<UILabel>().text = Value;
		
		// The title string, not the int key, is handed on, so the detail screen can only find
		// entries whose helpDetail key equals this exact text.
		ClickEvent.SetOnClickEvent(listObject.Find( "ListBase" ), ()=>{
			Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
			
			// 表示するほうのカテゴリ
			Layout_HelpDetail.viewDetail = Value;
			
			Control.ChangeLayout( "Layout_HelpDetail" );
		});
	}
}
