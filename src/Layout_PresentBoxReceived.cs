/*
 * Shows a read-only history of prizes already received, with a back button to the present box.
 * Each activation logs in, downloads Prize.receivedList and rebuilds the rows. It uses the same
 * row pooling, 130-unit vertical spacing and type-to-icon mapping as the unclaimed list. Each row
 * is stamped with its received time, and no row has a claim button.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_PresentBoxReceived : L2_LayoutController {

	// 初期化
	public override void Initialize () {
		Find("Scroll/Button_Back").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_PresentBox");
		}, UIButtonMessage.Trigger.OnClick);
	}
		
	// 有効になるたびに呼ばれる
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);

		// Rows are rebuilt only once the login callback and then the download callback have run.
		GlobalAction.ServerLogin (()=>{
			Prize.DownLoadReceivedList(()=> {
				SetImage ();
			});
		});
	}

	/// <summary>
	/// Shows or clones one row per received prize, named List_1 upward. All children of ListParent
	/// are hidden first, so rows left over from a longer earlier list stay hidden.
	/// </summary>
	private void SetImage () {
		Find("Scroll/NoPresent").SetActive(Prize.receivedList.Length == 0);
		
		GameObject listBase = Find("Scroll/ListBase");
		// Hidden so the template is not shown as a row; its clones start inactive and are
		// activated below.
		listBase.SetActive (false);
		Transform listParent = FindTransform("Scroll/ListParent");
		Control.SetChildrenActive (listParent.gameObject, false);
		
		float firstPosY = listBase.transform.localPosition.y;
		float margin = 130;
		
		int i = 0;
		foreach (Prize.PrizeSettingBase prizeBase in Prize.receivedList) {
			i ++;
			Transform listObject;
			if (listParent.Find("List_" + i)) {
				listObject = listParent.Find("List_" + i);
			} else {
				listObject = (Instantiate (listBase) as GameObject).transform;
				listObject.name = "List_" + i;
				// Setting parent keeps the world scale, so the local scale is reset to 1
				// afterwards.
				listObject.parent = listParent;
				listObject.localScale = new Vector3 (1, 1, 1);
			}
			// Row i sits (i-1)*130 below the template: the second row is at firstPosY - 130.
			float y = firstPosY - (i-1) * margin;
			listObject.localPosition = new Vector3 (0, y, 0);
			listObject.gameObject.SetActive(true);
			SetListImage (listObject, prizeBase);
		}
	}
	
	/// <summary>
	/// Fills a row's title, text, received date and icon; no click handler is bound to the row
	/// here.
	/// </summary>
	private void SetListImage (Transform listObject, Prize.PrizeSettingBase prizeData) {
		listObject.Find("Title").GetComponent<UILabel>().text = Prize.GetPrizeName (prizeData, false);
		listObject.Find("Text").GetComponent<UILabel>().text = prizeData.text;
		
		// receivedTime is added as seconds to an epoch nine hours ahead of Unix time; a
		// receivedTime of 3600 shows 1970/1/1 10:00 after the received prefix.
		System.DateTime time = new System.DateTime (1970, 1, 1, 9, 00, 00, System.DateTimeKind.Utc);
		time = time.AddSeconds (prizeData.receivedTime);
		listObject.Find("Date").GetComponent<UILabel>().text = "受取:" + time.ToString("yyyy/M/d HH:mm");
		
		// Exactly one of the three icon objects is shown for each matched type; an unmatched type
		// leaves them as the reused row last had them.
		if (prizeData.type == "gentlemanStone") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Dia";
			
		} else if (prizeData.type == "gold") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Gold";
			
		} else if (prizeData.type == "medal") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Medal";
			
		} else if (prizeData.type == "girl") {
			listObject.Find("GirlIcon").gameObject.SetActive (true);
			listObject.Find("Icon").gameObject.SetActive (false);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			// value identifies the girl, and the atlas is loaded from the prefab named
			// iconTextureName plus Prefab.
			GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData (prizeData.value, 0, 1, false, false);
			listObject.Find("GirlIcon").GetComponent<UISprite> ().atlas = ((GameObject)Asset.Load(realGirlData.iconTextureName + "Prefab", typeof(GameObject))).GetComponent<UIAtlas>();
			listObject.Find("GirlIcon").GetComponent<UISprite> ().spriteName = realGirlData.imageFileName;
			
		} else if (prizeData.type == "bigPlantSeed") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (false);
			listObject.Find("BigSeedIcon").gameObject.SetActive (true);
			// The prize value itself is used as the sprite name.
			listObject.Find("BigSeedIcon/Icon").GetComponent<UISprite>().spriteName = prizeData.value;
			
		} else if (prizeData.type == "farmSaleUp") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_farmSaleUp";
			
		} else if (prizeData.type == "leaderAttackUp") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_leaderAttackUp";
			
		} else if (prizeData.type == "attackUp") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_attackUp";
			
		} else if (prizeData.type == "mainShopDesign") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (true);
			listObject.Find("BigSeedIcon").gameObject.SetActive (false);
			listObject.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_MainShopDesign";
			
		}
	}
}
