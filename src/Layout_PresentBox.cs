/*
 * Shows the unclaimed present box and lets the player claim one prize or all of them, return to
 * the farm, or open the received history. Each activation logs in, downloads Prize.prizeList and
 * rebuilds the rows in SetImage. Each claim ends by downloading the list again, rebuilding, and
 * opening Popup_GetPresent with the count. Dismissing that popup may lead into a big-seed popup,
 * gated by a shared static flag.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_PresentBox : L2_LayoutController {
	/// <summary>
	/// Public and static, so it outlives this layout and can be set from outside it. It is read
	/// when the present popup's OK is tapped, to decide whether the big-seed popup follows, and it
	/// is cleared on each activation and when that popup is dismissed.
	/// </summary>
	public static bool bigPlantSeedReceived = false;
	// 作成＆初期化
	public override void Initialize () {

		Find("Scroll/Button_Back").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene( "FarmScene", string.Empty, false );
		}, UIButtonMessage.Trigger.OnClick);

		Find("Scroll/ButtonReceived").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_PresentBoxReceived");
		}, UIButtonMessage.Trigger.OnClick);

		Find("Scroll/Button_Ikkatsu").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Counted before the request, so the message reports how many prizes were sent,
			// whatever the list holds once it has been downloaded again.
			int prizeCount = Prize.prizeList.Length;
			Prize.IkkatsuReceive (Prize.prizeList,
				()=>{
					// Reloads the unclaimed list so the claimed rows vanish; the popup lines below
					// run straight after this call, not inside its callback.
					Prize.DownLoadPresentBoxList(()=> {
						SetImage ();
					});
					GetLayout("Popup_GetPresent").FindUILabel("Alpha/Contents/Label").text = prizeCount + "個のプレゼントを受け取りました！";
					GetLayout("Popup_GetPresent").GetComponent<PopupController>().OpenPopup();
				});
		}, UIButtonMessage.Trigger.OnClick);

		// 取得したプレゼント用のポップアップのOKボタン
		GetLayout("Popup_GetPresent").Find("Alpha/Contents/ButtonOK").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// 大型苗の取得ポップアップを表示するか
			if (bigPlantSeedReceived) {
				GetLayout("Popup_BigPlantSeedReceived").GetComponent<PopupController>().OpenPopup();
			}
			GetLayout("Popup_GetPresent").GetComponent<PopupController>().ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);

		// 大型苗を取得した際に出すポップアップのOKボタン
		GetLayout("Popup_BigPlantSeedReceived").Find("Alpha/Contents/PresentBoxPopup_ButtonOK").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Cleared here so the next present popup does not lead into the big-seed popup again
			// unless the flag is set anew.
			bigPlantSeedReceived = false;
			GetLayout("Popup_BigPlantSeedReceived").GetComponent<PopupController>().ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);
	}
		
	// 有効になるたびに呼ばれる
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);
		Sound.PlayBGM_Farm();
		// Reset on every activation so a flag left from an earlier visit cannot trigger the
		// big-seed popup.
		bigPlantSeedReceived = false;

		// アイテム獲得ポップアップ関係の配列を空にする(初期化)
		UserData.ClearBonusGotItemList();

		// Rows are rebuilt only once the login callback and then the download callback have run.
		GlobalAction.ServerLogin (()=>{
			Prize.DownLoadPresentBoxList(()=> {
				SetImage ();
			});
		});
	}
	public override void Loop () { }
	public override void OnLeaveLayout () {
		// キャラの再計算を促す
		GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
		GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	}

	/// <summary>
	/// Rebuilds the visible rows from Prize.prizeList, reusing row objects named List_1, List_2 and
	/// so on under ListParent and cloning the ListBase template only when no row of that index
	/// exists yet. All children are hidden first, so rows beyond the current count, left over from
	/// a longer earlier list, stay hidden.
	/// </summary>
	private void SetImage () {
		Find("Scroll/NoPresent").SetActive(Prize.prizeList.Length == 0);

		GameObject listBase = Find("Scroll/ListBase");
		// Hidden so the template never shows as a row; clones made from it start inactive and are
		// switched on below.
		listBase.SetActive (false);
		Transform listParent = FindTransform("Scroll/ListParent");
		Control.SetChildrenActive (listParent.gameObject, false);
		
		float firstPosY = listBase.transform.localPosition.y;
		float margin = 130;
		
		int i = 0;
		foreach (Prize.PrizeSettingBase prizeBase in Prize.prizeList) {
			i ++;
			Transform listObject;
			if (listParent.Find("List_" + i)) {
				listObject = listParent.Find("List_" + i);
			} else {
				listObject = (Instantiate (listBase) as GameObject).transform;
				listObject.name = "List_" + i;
				// Assigning parent keeps the world scale, so the local scale is set back to 1
				// afterwards.
				listObject.parent = listParent;
				listObject.localScale = new Vector3 (1, 1, 1);
			}
			// Rows stack downward 130 units apart: row 1 sits at the template's y, and row 3 at
			// firstPosY - 260.
			float y = firstPosY - (i-1) * margin;
			listObject.localPosition = new Vector3 (0, y, 0);
			listObject.gameObject.SetActive(true);
			SetListImage (listObject, prizeBase);
		}
		RaidPlayerPrefs.Write ();
	}

	private void SetListImage (Transform listObject, Prize.PrizeSettingBase prizeData) {
		listObject.Find("Title").GetComponent<UILabel>().text = Prize.GetPrizeName (prizeData, false);
		listObject.Find("Text").GetComponent<UILabel>().text = prizeData.text;

		// Unix seconds are added to an epoch set nine hours ahead, so the label shows the time
		// shifted by nine hours; a time of 0 shows 1970/1/1 09:00.
		System.DateTime time = new System.DateTime (1970, 1, 1, 9, 00, 00, System.DateTimeKind.Utc);
		time = time.AddSeconds (prizeData.time);
		listObject.Find("Date").GetComponent<UILabel>().text = time.ToString("yyyy/M/d HH:mm");

		// Each matched type shows exactly one of GirlIcon, Icon and BigSeedIcon; a type matching
		// none of these branches leaves the three objects as the reused row last had them.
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
			// For girls, value is passed to GirlSetting.GetRealGirlData, and the atlas comes from
			// the prefab named by iconTextureName plus Prefab.
			GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData (prizeData.value, 0, 1, false, false);
			listObject.Find("GirlIcon").GetComponent<UISprite> ().atlas = ((GameObject)Asset.Load(realGirlData.iconTextureName + "Prefab", typeof(GameObject))).GetComponent<UIAtlas>();
			listObject.Find("GirlIcon").GetComponent<UISprite> ().spriteName = realGirlData.imageFileName;
			
		} else if (prizeData.type == "bigPlantSeed") {
			listObject.Find("GirlIcon").gameObject.SetActive (false);
			listObject.Find("Icon").gameObject.SetActive (false);
			listObject.Find("BigSeedIcon").gameObject.SetActive (true);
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
		
		// Rebound every time the row is filled, so a reused row's button claims the prize it
		// currently shows.
		listObject.Find("Button_Get").SetOnClickEvent (()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// After the claim, the list is downloaded again so the claimed row disappears, and the
			// popup reports a single present.
			Prize.PrizeToRealData (prizeData, ()=>{
				// 受け取ったプレゼントは受け取り済みへ移動
				Prize.DownLoadPresentBoxList(()=> {
					SetImage ();
				});
				
				// ポップアップ表示
				GetLayout("Popup_GetPresent").FindUILabel("Alpha/Contents/Label").text = "1個のプレゼントを受け取りました！";
				GetLayout("Popup_GetPresent").GetComponent<PopupController>().OpenPopup();
			});
		});
	}
}
