/*
 * Shows the properties of the station named in the static stationName and propertyList fields and
 * lets the player spend medals to buy them. Each row shows a property's level, daily gold, bonus
 * and cost, and tapping a row opens a confirm popup that raises its level by one. SetImage redraws
 * the header and every row, and it runs again after each purchase so the rows and their click
 * handlers match the new levels. SetListImage clears kaishimeFlag for every row still at level 0,
 * and a false-to-true change between redraws plays a celebration. A bulk button buys unbought
 * properties in list order, one at a time, with short waits between purchases.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_PropertyList : L2_LayoutController {

	/// <summary>
	/// Station key used for the header labels, the kaishimeBonus lookups and the gold and ranking
	/// calls. Both statics must be set before the layout becomes active, because SetImage reads
	/// them directly.
	/// </summary>
	public static string stationName;
	public static PropertySetting.PropertySettingBase[] propertyList;
	
	/// <summary>
	/// Set to true at the start of each SetImage and cleared by SetListImage for any row at level
	/// 0. After the rows are drawn it is true only if no listed property is unbought, which
	/// includes an empty list.
	/// </summary>
	private bool kaishimeFlag;
	/// <summary>
	/// Starts true, so a first redraw with everything already bought plays no celebration. A redraw
	/// that reads false must come first, followed by one that reads true.
	/// </summary>
	private bool beforKaishimeFlag = true;
	/// <summary>
	/// The BGM and volume saved when the celebration starts, so the OK button can resume the same
	/// track at the same volume.
	/// </summary>
	private AudioClip beforBGM;
	private float beforBGMVolume;
	/// <summary>
	/// Guards MatometeBaisyu against a second run while its queued purchases are still pending.
	/// </summary>
	private bool matometeBaisyuing = false;


	public override void Initialize () {
		
		// The back button plays the tap sound and switches to the property area layout.
		Find("Scroll/Header/PropertyShop_ButtonBack").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_PropertyArea");
		});
		
		Find("Scroll/Header/PropertyList_ButtonBonus").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Stores the current scene and this layout's name before switching scenes, so the
			// bonus list knows where to return.
			Layout_GotBonusList.backSceneName = Application.loadedLevelName;
			Layout_GotBonusList.backLayoutName = this.name;
			Control.ChangeScene("FarmUIScene", "Layout_GotBonusList", false);
		});

		Find("Scroll/Header/PropertyList_Hatena1").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout("Popup_PropertyListHelp1").GetComponent<PopupController>().OpenPopup();
		});

		Find("Scroll/Header/PropertyList_Hatena2").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout("Popup_PropertyListHelp2").GetComponent<PopupController>().OpenPopup();
		});

		Find("Scroll/Header/PropertyList_Hatena3").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout("Popup_PropertyListHelp3").GetComponent<PopupController>().OpenPopup();
		});
		
		// Closing the celebration resumes the BGM that OpenKaishimeBonusWindow saved and stopped.
		Find("KaishimeBonus/KaishimeBonus_ButtonOK").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Hide("KaishimeBonus");
			float beforBGMVolume2 = this.beforBGMVolume;
			Sound.PlayBGM(this.beforBGM, true, beforBGMVolume2);
		});
		
		Find("Matomete_Captain/Matomete_Captain").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			OpenMatometeBaisyuPopup();
		});
	}
		
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);

		// Clears the bulk-purchase lock and hides its tap blocker each time the layout becomes
		// active.
		this.matometeBaisyuing = false;
		Hide("Matomete_Captain/AntiClickDummy");
		
		Hide("KaishimeBonus");

		//7段階狩りまではMatomete_Captainを非表示
		if(!UserData.IsTutorialViewed("Tutorial_PropertyBuy_End") && UserData.Farm_GetFarmLevel() < 7) {
			// The bulk-purchase button is hidden only when both conditions hold: the purchase
			// tutorial is unviewed and the farm level is below 7.
			Hide("Matomete_Captain");
		}
		
		SetImage ();

	}

	public override void Loop () {

		// Spins the flash at 30 degrees per second around z, scaled by frame time, so one full
		// turn takes 12 seconds at any frame rate.
		FindTransform("KaishimeBonus/Flash").Rotate(0,0, -30 * Time.deltaTime);
	}
	
	public override void OnLeaveLayout () {
		//プロパティーの集計の祝い金のキャッシュの更新
		UserData.SetPropertyBonusCache();
	}

	private void SetImage () {
		FindUILabel("Scroll/Header/StationName").text = Layout_PropertyList.stationName;
		FindUILabel("Scroll/Header/TotalGold").text = string.Format("{0:#,0}", Property.TrainGetGold());
		// The kaishimeBonus dictionary is indexed by the station name. Its value string is parsed
		// with int.Parse, which throws a FormatException if the string is not an integer.
		FindUILabel("Scroll/Header/KaishimeBonus").text = Prize.GetPrizeName(PropertySetting.kaishimeBonus[Layout_PropertyList.stationName], false);
		FindUISprite("KaishimeBonus/Detail").spriteName = "KaishimeBonus_" + PropertySetting.kaishimeBonus[Layout_PropertyList.stationName].type;
		Find("KaishimeBonus/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(PropertySetting.kaishimeBonus[Layout_PropertyList.stationName].value));

		//開締めフラグ
		this.kaishimeFlag = true;


		// The hidden ListBase object is the template for the rows. Rows named List_1, List_2 and
		// so on are reused if they already exist, and cloned otherwise. All rows are deactivated
		// first, so rows left over from a longer list stay hidden.
		GameObject listBase = Find("Scroll/ListBase");
		listBase.SetActive(false);
		Transform listParent = FindTransform("Scroll/ListParent");
		
		Control.SetChildrenActive(listParent.gameObject, false);

		float listStartyPosition = listBase.transform.localPosition.y;
		float distance = 93f;
		
		int listCounter = 0;
		foreach (PropertySetting.PropertySettingBase p in Layout_PropertyList.propertyList) {
			listCounter ++;
			Transform listObject;
			if(listParent.Find("List_" + listCounter)) {
				listObject = listParent.Find("List_" + listCounter);
			} else {
				listObject = (Instantiate(listBase) as GameObject).transform;
				listObject.name = "List_" + listCounter;
				listObject.parent = listParent;
				listObject.localScale = new Vector3(1,1,1);
			}
			
			// Rows are spaced 93 units apart, moving down from the template's y. For example, with
			// the template at y = 0, row 3 sits at 0 - 2 * 93 = -186.
			float y = listStartyPosition - (listCounter - 1) * distance;
			listObject.localPosition = new Vector3(listBase.transform.localPosition.x, y, 0);
			listObject.gameObject.SetActive(true);
			
			SetListImage(listObject, p);
		}
		
		// The footer is placed below the last row using the final listCounter.
		FindTransform("Scroll/PropertyList_Bottom").localPosition = new Vector3(0, 95 - listStartyPosition - (listCounter - 1) * distance, 0);

		Find("Scroll/PropertyList_Kaishime").SetActive(kaishimeFlag);
			
		// The celebration opens only when kaishimeFlag has just turned true and
		// Property.IsKaishime is false for the station. When IsKaishime is true, the method
		// returns here, before the caching call and before beforKaishimeFlag is updated.
		if(!beforKaishimeFlag && kaishimeFlag) {
			//演出はゲームを始めてからノータイムの時だけ
			if(Property.IsKaishime(Layout_PropertyList.stationName)) {return;}
			OpenKaishimeBonusWindow();
			
		}
		//ローカルプレイヤーの開締めフラグを保存しておく
		Property.KaishimeFlagCaching();
		beforKaishimeFlag = kaishimeFlag;

	}
		
	//プロパティー 購入のリスト描画
	private void SetListImage (Transform listObject, PropertySetting.PropertySettingBase propertySetting) {
		PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealPropertyData(propertySetting);
		
		// The name uses NGUI color tags for three states: unbought, maxed, and in progress. Rows
		// in progress also show the next level, level + 1.
		if(realPropertyData.level == 0) {
			listObject.Find("Name").GetComponent<UILabel>().text = "[000000]" + propertySetting.propertyName;
		} else if(realPropertyData.level == realPropertyData.maxLevel) {
			listObject.Find("Name").GetComponent<UILabel>().text = "[3bacf4]" + propertySetting.propertyName;
		} else {
			listObject.Find("Name").GetComponent<UILabel>().text = "[ee4d7a]" + propertySetting.propertyName + " [9d002c]" + (realPropertyData.level + 1);
		}

		if(realPropertyData.level == realPropertyData.maxLevel) {
			//最大レベルの場合のみ青くなる
			listObject.Find("Medal").gameObject.SetActive(false);
			listObject.Find("Baishu").gameObject.SetActive(true);
			listObject.Find("ListBase_Blue").gameObject.SetActive(true);
			listObject.Find("ListBase").gameObject.SetActive(false);
		} else {	
			listObject.Find("Medal/Count").GetComponent<UILabel>().text = string.Format("{0:#,0}", realPropertyData.levelUpCost) + "枚";
			listObject.Find("Medal").gameObject.SetActive(true);
			listObject.Find("Baishu").gameObject.SetActive(false);
			listObject.Find("ListBase_Blue").gameObject.SetActive(false);
			listObject.Find("ListBase").gameObject.SetActive(true);
		}
		
		// Unbought rows show the gold the next level would yield; all other rows show the current
		// level's gold. Each amount is the magnification times the farm's trainBase, truncated to
		// long and passed through GetAddBonusGold. The bonus label always uses the first
		// bonusValue entry.
		if(realPropertyData.level == 0) {
			listObject.Find("Gold").GetComponent<UILabel>().text = "[000000]" + string.Format("{0:#,0}",  Property.GetAddBonusGold(Layout_PropertyList.stationName, (long)(realPropertyData.nextLevelGoldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase), true)) + "G";
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[000000]" + Prize.GetPrizeName(new Prize.PrizeSettingBase() {type = propertySetting.bonusType, value = string.Empty + propertySetting.bonusValue[0]}, true);
			kaishimeFlag = false;
		} else if(realPropertyData.level == realPropertyData.maxLevel) {
			listObject.Find("Gold").GetComponent<UILabel>().text = "[3bacf4]" + string.Format("{0:#,0}",  Property.GetAddBonusGold(Layout_PropertyList.stationName, (long)(realPropertyData.goldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase), true)) + "G";
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[3bacf4]" + Prize.GetPrizeName(new Prize.PrizeSettingBase() {type = propertySetting.bonusType, value = string.Empty + propertySetting.bonusValue[0]}, true);
		} else {
			listObject.Find("Gold").GetComponent<UILabel>().text = "[000000]" + string.Format("{0:#,0}",  Property.GetAddBonusGold(Layout_PropertyList.stationName, (long)(realPropertyData.goldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase), true)) + "G";
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[000000]" + Prize.GetPrizeName(new Prize.PrizeSettingBase() {type = propertySetting.bonusType, value = string.Empty + propertySetting.bonusValue[0]}, true);
		}
		
		listObject.Find("ItemIcon").gameObject.SetActive(realPropertyData.itemId != 0);
		listObject.Find("ItemImage").gameObject.SetActive(realPropertyData.itemId != 0);
		if(realPropertyData.itemId != 0) {
			// Looks up the food sprite by the key Food_ plus the item id; a missing key makes the
			// dictionary indexer throw.
			listObject.Find("ItemImage").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + realPropertyData.itemId];
		}
		
		// Greys the row with NoBuy when the player cannot afford the level-up cost.
		listObject.Find("NoBuy").gameObject.SetActive(!UserData.IsMedalBuyable(realPropertyData.levelUpCost));
		
		// Rows that cannot level up get no active click target. The handler captures this redraw's
		// realPropertyData, so its level and cost are the values from when the row was drawn.
		listObject.Find("ClickTarget").gameObject.SetActive(realPropertyData.enableLevelUp);
		listObject.Find("ClickTarget").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			
			PopupController popup = GetLayout("Popup_PropertyListConfirm").GetComponent<PopupController>();
			
			Transform popupContents = GetLayout("Popup_PropertyListConfirm").FindTransform("Alpha/Contents");
			
			popupContents.Find("Name").GetComponent<UILabel>().text  = propertySetting.propertyName;
			popupContents.Find("Price").GetComponent<UILabel>().text = string.Format("{0:#,0}", realPropertyData.levelUpCost);
			popupContents.Find("Now").GetComponent<UILabel>().text   = "現在：" + string.Format("{0:#,0}", UserData.GetMedalCount()) + "枚";

			popupContents.Find("Gold").GetComponent<UILabel>().text = string.Format("{0:#,0}",  Property.GetAddBonusGold(Layout_PropertyList.stationName, (long)(realPropertyData.nextLevelGoldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase), true)) + "G";
			popupContents.Find("Bonus").GetComponent<UILabel>().text = Prize.GetPrizeName(new Prize.PrizeSettingBase() {type = propertySetting.bonusType, value = string.Empty + propertySetting.bonusValue[0]}, true);

			popupContents.Find("ItemImage").gameObject.SetActive(realPropertyData.itemId != 0);
			if(realPropertyData.itemId != 0) {
				popupContents.Find("ItemImage").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + realPropertyData.itemId];
			}
			
			// The buy handler is assigned again on every popup open, using the row's captured
			// data.
			popupContents.Find("PopupButton").SetOnClickEvent(() => {
				// Only the level shown in the popup can be bought here; if the property was bought since the
				// popup opened, the tap does nothing and the popup stays open.
				if(UserData.Farm_GetPropertyLevel(realPropertyData.id) != realPropertyData.level) {
					return;
				}
				
				// With too few medals, the popup closes and the shortage popup opens instead of
				// buying.
				if(! UserData.IsMedalBuyable(realPropertyData.levelUpCost)) {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
					popup.ClosePopup();
					GlobalLayoutController.ViewMedalTarinaiPopup();
					return;
				}
				
				Sound.PlaySE(Asset.Load("SE_baisyu_fukatu", typeof(AudioClip)) as AudioClip, 7, 0.7f);
				Sound.PlaySE(Asset.Load("SE_baisyu_charlotte", typeof(AudioClip)) as AudioClip, 8, 0.7f);
				Baisyu(realPropertyData);
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				popup.ClosePopup();
				// The redraw after the purchase rebinds every row with fresh data and can trigger
				// the celebration if this purchase was the last unbought property.
				SetImage();
			});
			
			// Replaces the popup's fade list with just the item image, so the sprite fades along
			// with the popup.
			popup.alphaSpriteRenderers = new List<SpriteRenderer>();
			popup.alphaSpriteRenderers.Add(popupContents.Find("ItemImage").GetComponent<SpriteRenderer>());
			popup.OpenPopup();
		});	
		
	}
	
	//ひとつ買収
	private void Baisyu (PropertySetting.RealPropertyData realPropertyData) {
		// Deducts the cost, adds the spent medals to the station's ranking total, and raises the
		// level by one. Affordability is not checked here; callers check it before calling.
		UserData.UpMedalCount(0 - realPropertyData.levelUpCost);
		UserData.PropertyRank_AddUseMedalCount(Layout_PropertyList.stationName, realPropertyData.levelUpCost);
		UserData.Farm_SetPropertyLevel(realPropertyData.id, realPropertyData.level + 1);
		
		GlobalLayoutController.UpdatePropertyCount();
	}

	//祝い金のおめでとー
	private void OpenKaishimeBonusWindow () {
		//BGMの記憶して演出の尺を無音で確保
		beforBGM = Sound.GetPlayingBGM();
		beforBGMVolume = Sound.GetPlayingBGMVolume();
		Sound.StopBGM();
		Sound.PlaySEAutoChannel(Asset.Load("SE_Fanfare", typeof(AudioClip)) as AudioClip);
		
		//切めたおめでとーの演出開始
		TaskCancel("KaishimeBonusStep1Alpha");
		TaskCancel("KaishimeBonusStep1Title");
		TaskCancel("KaishimeBonusStep1TitleAlpha");
		TaskCancel("KaishimeBonusStep2");
		
		Hide("KaishimeBonus/Flash");
		Hide("KaishimeBonus/KaishimeBonus_Image4");
		Hide("KaishimeBonus/KaishimeBonus_Image5");
		Hide("KaishimeBonus/KaishimeBonus_ButtonOK");
		Hide("KaishimeBonus/Count");
		Hide("KaishimeBonus/Detail");
		Hide("KaishimeBonus/Kirakira");
		Show("KaishimeBonus");
		Show("KaishimeBonus/Image");
		Show("KaishimeBonus/Image2");
		Show("KaishimeBonus/Image3");
		Show("KaishimeBonus/PaperStorm");
		
		FindUISprite("KaishimeBonus/Alpha").alpha = 0;

		FindUISprite("KaishimeBonus/Image").alpha = 0;
		FindTransform("KaishimeBonus/Image").localScale = new Vector3(10, 10, 10);
		FindUISprite("KaishimeBonus/Image2").alpha = 0;
		FindUISprite("KaishimeBonus/Image3").alpha = 0;
		
		AddAnimationTask("KaishimeBonusStep1Alpha", 1.0f, 0.5f, 0, 0, 0.3f, Easing.Linear, null, null
			,(f) => {
				FindUISprite("KaishimeBonus/Alpha").alpha = f;
			}
		);
		AddAnimationTask("KaishimeBonusStep1Title", 1.0f, 0.5f, 0, 10, 1, Easing.QuarticIn, null, null
			,(f) => {
				FindTransform("KaishimeBonus/Image").localScale = new Vector3(f, f, f);
			}
		);
		
		// Step 2 runs when the title alpha animation ends.
		System.Action task = new System.Action(() => {KaishimeBonusStep2();});
		
		AddAnimationTask("KaishimeBonusStep1TitleAlpha", 1.0f, 0.5f, 0, 0, 1, Easing.QuarticIn, null, null
			,(f) => {
				FindUISprite("KaishimeBonus/Image").alpha = f;
				FindUISprite("KaishimeBonus/Image2").alpha = f;
				FindUISprite("KaishimeBonus/Image3").alpha = f;
			}
			, task
		);

	}

	private void KaishimeBonusStep2 () {
		System.Action task;
		
		task = new System.Action( () => {
			Show("KaishimeBonus/Detail");
		});
		
		// The four waits share one task name, which is the name OpenKaishimeBonusWindow cancels
		// before a replay. They reveal the detail, the count, the images, and finally the OK
		// button and flash.
		AddWaitTask("KaishimeBonusStep2", 0.5f, null, task);
		task = new System.Action( () => {
			Show("KaishimeBonus/Count");
			Show("KaishimeBonus/KaishimeBonus_Image5");
		});
		
		AddWaitTask("KaishimeBonusStep2", 0.5f, null, task);
		task = new System.Action( () => {
			Show("KaishimeBonus/Count");
			Show("KaishimeBonus/KaishimeBonus_Image4");
		});
		
		AddWaitTask("KaishimeBonusStep2", 0.5f, null, task);
		task = new System.Action( () => {
			Show("KaishimeBonus/Count");
			Show("KaishimeBonus/KaishimeBonus_ButtonOK");
			Show("KaishimeBonus/Kirakira");
			Show("KaishimeBonus/Flash");
		});
		
		AddWaitTask("KaishimeBonusStep2", 0.5f, null, task);

	}
	
	//いっきに買収
	private void OpenMatometeBaisyuPopup() {
		Transform popupTransform = GetLayout("Popup_MatometeBaisyu").transform;
		PopupController matometePopup = popupTransform.GetComponent<PopupController>();
		//まとめて買収できるものを列挙
		long totalMedalCost = 0;
		List<PropertySetting.RealPropertyData> listMatomete = new List<PropertySetting.RealPropertyData>();
		// Picks unbought properties in list order until the running total would exceed the medal
		// count, then stops. Later, cheaper properties are not considered. For example, with 100
		// medals and costs 30, 50, 40, it picks 30 and 50 (80 medals), and 30 + 50 + 40 = 120
		// stops the scan.
		foreach (PropertySetting.PropertySettingBase p in Layout_PropertyList.propertyList) {
			PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealPropertyData(p);
			if(realPropertyData.level != 0) {continue;}
			
			if(totalMedalCost + realPropertyData.levelUpCost > UserData.GetMedalCount()) {break;}
			totalMedalCost += realPropertyData.levelUpCost;
			listMatomete.Add(realPropertyData);
		}
		
		popupTransform.Find("Alpha/Contents/NowMedal").GetComponent<UILabel>().text = "現在" + string.Format("{0:#,0}", UserData.GetMedalCount()) + "枚";
		
		//買収できるものがなければボタンを押せなくしておく
		if(totalMedalCost == 0) {
			popupTransform.Find("Alpha/Contents/Matomete_Button_Baisyu").gameObject.SetActive(false);
			popupTransform.Find("Alpha/Contents/Buy").gameObject.SetActive(false);
			popupTransform.Find("Alpha/Contents/NoBuy").gameObject.SetActive(true);
			popupTransform.Find("Alpha/Contents/Matomete_Button_Baisyu_g").gameObject.SetActive(true);
		} else {
			popupTransform.Find("Alpha/Contents/Buy/Count").GetComponent<UILabel>().text = listMatomete.Count + "件";
			popupTransform.Find("Alpha/Contents/Buy/Medal").GetComponent<UILabel>().text = string.Format("{0:#,0}", totalMedalCost) + "枚";
			
			popupTransform.Find("Alpha/Contents/Matomete_Button_Baisyu").gameObject.SetActive(true);
			popupTransform.Find("Alpha/Contents/Buy").gameObject.SetActive(true);
			popupTransform.Find("Alpha/Contents/NoBuy").gameObject.SetActive(false);
			popupTransform.Find("Alpha/Contents/Matomete_Button_Baisyu_g").gameObject.SetActive(false);
		}
		
		// Both handlers are reassigned on every open, so they act on the state at the time of the
		// tap rather than the state at the time the popup was built.
		popupTransform.Find("Alpha/Contents/Matomete_Button_Cancel").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			matometePopup.ClosePopup();
		});
		
		// MatometeBaisyu recomputes the selection itself, using the same rule as the popup.
		popupTransform.Find("Alpha/Contents/Matomete_Button_Baisyu").SetOnClickEvent(() => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			MatometeBaisyu();
			matometePopup.ClosePopup();
		});
		
		matometePopup.OpenPopup();
	}

	//いっきに買収 買収本体
	private void MatometeBaisyu() {

		if(this.matometeBaisyuing) { return; }
		this.matometeBaisyuing = true;
		
		//タップ不感にするダミー演出
		Show("Matomete_Captain/AntiClickDummy");
		
		Sound.PlaySE(Asset.Load("SE_baisyu_fukatu", typeof(AudioClip)) as AudioClip, 7, 0.7f);
		Sound.PlaySE(Asset.Load("SE_baisyu_charlotte", typeof(AudioClip)) as AudioClip, 8, 0.7f);
		
		//まとめて買収できるものを列挙
		long totalMedalCost = 0;
		// The medal count is read once. Each cost is added before the comparison, so the loop
		// stops at the first property that would overdraw the snapshot, matching the popup's
		// selection.
		long nowMedal = UserData.GetMedalCount();
		foreach (PropertySetting.PropertySettingBase p in Layout_PropertyList.propertyList) {
			PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealPropertyData(p);
			if(realPropertyData.level != 0) {continue;}
			
			totalMedalCost += realPropertyData.levelUpCost;
			if(nowMedal < totalMedalCost) {break;}
			
			//ちょっと間をあけて買収するように
			AddWaitTask("MatometeBaisyu", 0.1f, () => {
				Sound.PlaySE(Asset.Load("SE_Punyo", typeof(AudioClip)) as AudioClip, 8, 0.4f);
				Baisyu(realPropertyData);
				SetImage();
			}, () => {});
		} 

		// Queued last under the same name, this task releases the lock and removes the tap blocker
		// after the purchases.
		AddWaitTask("MatometeBaisyu", 0.1f, () => {
			this.matometeBaisyuing = false;
			
			Hide("Matomete_Captain/AntiClickDummy");
		}, () => {});
	}
}
