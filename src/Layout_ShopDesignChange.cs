/*
 * Lets the player pick the main shop design from a horizontal row of the designs they have
 * enabled, with the current design's background shown behind the list. Tapping a row saves the
 * choice through UserData at once and rebuilds the whole view, so the background and the Selected
 * marker follow it. Both the back and OK buttons only return to the item select layout.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_ShopDesignChange : L2_LayoutController {
	// 初期化
	public override void Initialize () {
		Find("Header/ButtonBack").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout( "Layout_ItemSelect" );
		}, UIButtonMessage.Trigger.OnClick);

		Find("ButtonOK").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout( "Layout_ItemSelect" );
		}, UIButtonMessage.Trigger.OnClick);
	}
	
	// 有効になるたびに呼ばれる
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);
		SetImage();
	}

	private void SetImage () {
		Find("Texture").GetComponent<UITexture>().mainTexture = Asset.Load(MainShopSetting.mainShopSetting[UserData.GetSelectedMainShopDesign()].backgroundTextureName, typeof(Texture2D)) as Texture2D;

		GameObject listBase = Find("Scroll/ListBase");
		listBase.SetActive (false);
		Transform listParent = FindTransform("Scroll/ListParent");
		Control.SetChildrenActive (listParent.gameObject, false);

		float firstPosX = listBase.transform.localPosition.x;
		float margin = 350;

		int i = 0;
		foreach (var v in MainShopSetting.mainShopSetting) {
			// Designs that are not enabled are skipped before i is incremented, so enabled ones
			// fill List_1, List_2 and so on without gaps.
			if (UserData.IsEnbaleMainShopDesign(v.Key) == false) {
				continue;
			}
			i ++;
			Transform listObject;
			if (listParent.Find("List_" + i)) {
				listObject = listParent.Find("List_" + i);
			} else {
				listObject = (Instantiate (listBase) as GameObject).transform;
				listObject.name = "List_" + i;
				listObject.parent = listParent;
				listObject.localScale = new Vector3 (1, 1, 1);
			}
			// Rows run rightward 350 units apart: the third enabled design sits at firstPosX +
			// 700.
			float x = firstPosX + (i-1) * margin;
			listObject.localPosition = new Vector3 (x, 0, 0);
			listObject.gameObject.SetActive(true);
			SetListImage (listObject, v.Key, v.Value);
		}
	}

	private void SetListImage (Transform listObject, string designId, MainShopSetting.SettingBase Value) {
		listObject.Find("ShopImage").GetComponent<UISprite>().spriteName = "ShopDesignChange_ShopImage_" + Value.UIImageName;
		listObject.Find("ShopName").GetComponent<UISprite>().spriteName = "ShopDesignChange_ShopName_" + Value.UIImageName;

		// Designs with no effect hide the effect badge; the others show the name from
		// MainShopSetting.EffectiveName.
		if (Value.selectedEffective == MainShopSetting.SelectedEffective.None) {
			listObject.Find("Effective").gameObject.SetActive(false);
		} else {
			listObject.Find("Effective/Label").GetComponent<UILabel>().text = MainShopSetting.EffectiveName[Value.selectedEffective];
			listObject.Find("Effective").gameObject.SetActive(true);
		}

		listObject.Find("Selected").gameObject.SetActive(designId == UserData.GetSelectedMainShopDesign());

		listObject.Find("ShopDesignChange_ListBase").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Saving and then calling SetImage again redraws every row, which moves the Selected
			// marker and swaps the background.
			UserData.SetSelectedMainShopDesign(designId);
			SetImage();
		});
	}
}
