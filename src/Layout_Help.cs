/*
 * Builds the top help list: each entry of HelpSetting.bigCategory becomes one row cloned from a
 * hidden template. Tapping a row stores that entry's int key in Layout_HelpCategory.viewCategory
 * and then switches to that layout. SetImage rebuilds the rows on every activation, reusing rows
 * named List_1, List_2 and so on from earlier passes.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_Help : L2_LayoutController {
	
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
		// Every existing row is hidden first, so rows left over from a longer earlier list stay
		// hidden; only rows the loop below reaches are turned back on.
		Control.SetChildrenActive( baseList.gameObject, false );
		
		
		// ボックス大きさ
		float boxUnitY    = baseObject.transform.localPosition.y;
		float boxUnitSize = 115f;
		
		// Count is incremented before use, so the first row is named List_1 and sits exactly at
		// the template's y.
		int Count = 0;
		foreach( KeyValuePair<int, string> Value in HelpSetting.bigCategory ){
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
			
			// Rows stack downward from the template's y, 115 apart: with a template y of 200,
			// List_1 sits at 200, List_2 at 85 and List_3 at -30.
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
		
		// Key is a parameter, so each row's handler keeps its own category value rather than the
		// last one in the loop.
		ClickEvent.SetOnClickEvent(listObject.Find( "ListBase" ), ()=>{
			Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip );
			
			// 表示するほうのカテゴリ
			Layout_HelpCategory.viewCategory = Key;
			
			Control.ChangeLayout( "Layout_HelpCategory" );
		});
	}
}
