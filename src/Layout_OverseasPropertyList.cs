/*
 * Shows the list of overseas properties for the station in the static stationName and lets the
 * player buy them with medals, one at a time or as a batch. OnActiveLayout creates the layout
 * once, wires the header and popup buttons, then calls SetImage. SetImage fills one row per entry
 * of propertyList through SetListImage and works out whether every property is owned. After each
 * purchase SetImage runs again, and when the station first becomes fully owned it plays the bonus
 * animation in OpenKaishimeBonusWindow and KaishimeBonusStep2. The captured BGM is restored when
 * that window's OK button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

/// <summary>
/// Screen controller for the overseas property list; the static stationName and propertyList must
/// be assigned before the layout is activated.
/// </summary>
public class Layout_OverseasPropertyList : L2_LayoutController
{
	/// <summary>
	/// Key into PropertySetting.overseasPropertyKaishimeBonus, passed to the Property calls and
	/// shown in the header.
	/// </summary>
	public static string stationName;
	/// <summary>
	/// Rows are drawn in array order, and the batch purchase also walks this order.
	/// </summary>
	public static PropertySetting.PropertySettingBase[] propertyList;
	
	/// <summary>
	/// Root of the instantiated layout prefab; it stays null until the first activation, and every
	/// Find path in this class is relative to it.
	/// </summary>
	private Transform layoutTF;

	/// <summary>
	/// Blocks repeated presses of the confirm popup's buy button until its wait task clears it;
	/// SetImage also resets it on every redraw.
	/// </summary>
	private bool antiChainClick;

	public override void Initialize()
	{

	}

	/// <summary>
	/// Runs each time the layout becomes active, so the click handlers are registered again on
	/// every activation.
	/// </summary>
	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);

		//layout生成
		if (layoutTF == null) {
			// The prefab is instantiated only once and reused on later activations, because
			// layoutTF is kept.
			GameObject obj = ((GameObject)Instantiate(Asset.Load("OverseasPropertyListLayout",typeof(GameObject)) as GameObject));
			layoutTF = obj.transform;
			// Parented under this controller with unit scale, so the prefab keeps its authored
			// size.
			layoutTF.parent = this.transform;
			layoutTF.localScale = new Vector3(1,1,1);
		}

		//もどる
		ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/PropertyShop_ButtonBack"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			Control.ChangeLayout("Layout_OverseasPropertyArea");
		});

		//報酬一覧
		ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/PropertyList_ButtonBonus"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			// Records the current scene and this layout's name so the bonus list screen can come
			// back here.
			Layout_GotBonusList.backSceneName = Application.loadedLevelName;
			Layout_GotBonusList.backLayoutName = name;

			Control.ChangeScene("FarmUIScene","Layout_GotBonusList",false);
		});
		
		//説明ポップアップ
		ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/PropertyList_Hatena1"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			GetLayout("Popup_PropertyListHelp1").GetComponent<PopupController>().OpenPopup();
		});
		ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/PropertyList_Hatena2"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
			
			GetLayout("Popup_PropertyListHelp2").GetComponent<PopupController>().OpenPopup();
		});
		ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/PropertyList_Hatena3"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
			
			GetLayout("Popup_PropertyListHelp3").GetComponent<PopupController>().OpenPopup();
		});
		
		//開始メボタン
		ClickEvent.SetOnClickEvent(layoutTF.Find("KaishimeBonus/KaishimeBonus_ButtonOK"),()=>{
			// Closes the completion bonus window and resumes the BGM that OpenKaishimeBonusWindow
			// saved before the fanfare.
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			layoutTF.Find("KaishimeBonus").gameObject.SetActive(false);

			float tmpVolume = beforBGMVolume;
			Sound.PlayBGM(beforBGM,true,tmpVolume);
		});

		//まとめて買うキャプテン
		ClickEvent.SetOnClickEvent(layoutTF.Find("Matomete_Captain/Matomete_Captain"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			OpenMatometeBaisyuPopup();
		});

		// Hides the overlay that MatometeBaisyu shows while a batch purchase is in progress.
		layoutTF.Find("Matomete_Captain/AntiClickDummy").gameObject.SetActive(false);

		SetImage();
	}

	private void SetImage()
	{
		// Every redraw, including the one after a purchase, unlocks the single buy button again.
		antiChainClick = false;

		//駅名設定
		layoutTF.Find("Scroll/Header/StationName").GetComponent<UILabel>().text = stationName;
		
		//合計メダル
		layoutTF.Find("Scroll/Header/TotalGold").GetComponent<UILabel>().text = string.Format("{0:#,0}",Property.TrainGetGold());

		//開始メボタン
		layoutTF.Find("Scroll/Header/KaishimeBonus").GetComponent<UILabel>().text = Prize.GetPrizeName(PropertySetting.overseasPropertyKaishimeBonus[stationName],false);
		// The sprite name is built from the bonus type, so each bonus type needs a matching
		// "KaishimeBonus_" sprite.
		layoutTF.Find("KaishimeBonus/Detail").GetComponent<UISprite>().spriteName = "KaishimeBonus_" + PropertySetting.overseasPropertyKaishimeBonus[stationName].type;
		// The value is turned into a string and parsed, so it must hold an integer, or int.Parse
		// throws.
		layoutTF.Find("KaishimeBonus/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(PropertySetting.overseasPropertyKaishimeBonus[stationName].value.ToString()));
		// Assumed true here; SetListImage sets it false for any row still at level 0, so after the
		// loop it means every property is owned.
		kaishimeFlag = true;

		GameObject listBase = layoutTF.Find("Scroll/ListBase").gameObject;
		listBase.SetActive(false);
		Transform listBaseParent = layoutTF.Find("Scroll/ListParent");

		// Hides every existing row first, so rows left over from a longer list stay hidden.
		Control.SetChildrenActive(listBaseParent.gameObject,false);

		//リスト表示
		float startY = listBase.transform.localPosition.y;
		// Vertical spacing between rows in local units.
		float margineY = 93f;
		int i = 0;
		foreach(PropertySetting.PropertySettingBase propertyData in propertyList){
			i++;

			Transform listObject;
			// Rows are named List_1, List_2 and so on, and an existing row is reused instead of
			// cloning listBase again.
			if(listBaseParent.Find("List_" + i)){
				listObject = listBaseParent.Find("List_" + i);
			}
			else{
				listObject = ((GameObject)Instantiate(listBase)).transform;
				listObject.name = "List_" + i;
				listObject.parent = listBaseParent;
				listObject.localScale = new Vector3(1,1,1);
			}

			// Row i sits (i - 1) * 93 below the template row; with startY 200 the third row lands
			// at 200 - 2 * 93 = 14.
			float moveY = startY - (i - 1) * margineY;
			listObject.localPosition = new Vector3(listBase.transform.localPosition.x,moveY,0);
			listObject.gameObject.SetActive(true);

			SetListImage(listObject,propertyData);
		}

		// Positions the footer relative to the last row; with startY 200 and three rows it is 95 -
		// 200 - 186 = -291. With an empty list i stays 0, so the term adds 93.
		layoutTF.Find("Scroll/PropertyList_Bottom").localPosition = new Vector3(0,95 - startY - (i-1) * margineY,0);

		// The "all owned" banner shows only when no row reset kaishimeFlag.
		layoutTF.Find("Scroll/PropertyList_Kaishime").gameObject.SetActive(kaishimeFlag);
		
		// Fires only on the change from not fully owned to fully owned. beforKaishimeFlag starts
		// true, so the first draw after creation never opens the window.
		if(!beforKaishimeFlag && kaishimeFlag){
			//開始済みだったらスルー
			if(Property.IsKaishime(stationName)){
				return;
			}
			
			OpenKaishimeBonusWindow();
		}

		// Called only after the completion check, then the current state is stored for the next
		// comparison.
		Property.KaishimeFlagCaching();
		beforKaishimeFlag = kaishimeFlag;
	}

	private void SetListImage(Transform listObject,PropertySetting.PropertySettingBase propertySetting)
	{
		// The static setting is combined with the player's progress, giving level, maxLevel, cost,
		// gold rates and item.
		PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealOverseasPropertyData(propertySetting);

		//名前
		if(realPropertyData.level == 0){
			listObject.Find("Name").GetComponent<UILabel>().text = "[000000]" + propertySetting.propertyName; 
		}
		else if(realPropertyData.level == realPropertyData.maxLevel){
			listObject.Find("Name").GetComponent<UILabel>().text = "[3bacf4]" + propertySetting.propertyName; 
		}
		else{
			listObject.Find("Name").GetComponent<UILabel>().text = "[ee4d7a]" + propertySetting.propertyName + " [9d002c]" + (realPropertyData.level + 1); 
		}

		//メダル消費
		if(realPropertyData.level == realPropertyData.maxLevel){
			listObject.Find("Medal").gameObject.SetActive(false);
			listObject.Find("Baishu").gameObject.SetActive(true);

			listObject.Find("ListBase_Blue").gameObject.SetActive(true);
			listObject.Find("ListBase").gameObject.SetActive(false);
		}
		else{
			listObject.Find("Medal/Count").GetComponent<UILabel>().text = string.Format("{0:#,0}",realPropertyData.levelUpCost)	+ "枚"; 
			listObject.Find("Medal").gameObject.SetActive(true);
			listObject.Find("Baishu").gameObject.SetActive(false);

			listObject.Find("ListBase_Blue").gameObject.SetActive(false);
			listObject.Find("ListBase").gameObject.SetActive(true);
		}
		
		//ボーナス
		if(realPropertyData.level == 0){
			listObject.Find("Gold").GetComponent<UILabel>().text = "[000000]" + string.Format("{0:#,0}",Property.GetAddBonusGold(stationName,(long)(realPropertyData.nextLevelGoldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase),true)) + "G"; 
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[000000]" + Prize.GetPrizeName(new Prize.PrizeSettingBase{type = propertySetting.bonusType,value = propertySetting.bonusValue[0] + ""},true); 
			// A single unowned row is enough to mark the station as not fully owned for SetImage.
			kaishimeFlag = false;
		}
		else if(realPropertyData.level == realPropertyData.maxLevel){
			listObject.Find("Gold").GetComponent<UILabel>().text = "[3bacf4]" + string.Format("{0:#,0}",Property.GetAddBonusGold(stationName,(long)(realPropertyData.goldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase),true)) + "G"; 
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[3bacf4]" + Prize.GetPrizeName(new Prize.PrizeSettingBase{type = propertySetting.bonusType,value = propertySetting.bonusValue[0] + ""},true); 
		}
		else{
			listObject.Find("Gold").GetComponent<UILabel>().text = "[000000]" + string.Format("{0:#,0}",Property.GetAddBonusGold(stationName,(long)(realPropertyData.goldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase),true)) + "G"; 
			listObject.Find("Bonus").GetComponent<UILabel>().text = "[000000]" + Prize.GetPrizeName(new Prize.PrizeSettingBase{type = propertySetting.bonusType,value = propertySetting.bonusValue[0] + ""},true); 
		}

		// An itemId of 0 means no item, so both the icon and the image are hidden.
		bool itemFlag = (realPropertyData.itemId != 0);
		
		listObject.Find("ItemIcon").gameObject.SetActive(itemFlag);
		listObject.Find("ItemImage").gameObject.SetActive(itemFlag);

		if(itemFlag){
			// The sprite comes from FallItemController.spriteCache under "Food_" plus the item id,
			// so that entry must already be cached.
			listObject.Find("ItemImage").GetComponent<UnityEngine.SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + realPropertyData.itemId];
		}


		// Greys out the row when the player's medals do not cover levelUpCost.
		listObject.Find("NoBuy").gameObject.SetActive(!UserData.IsMedalBuyable(realPropertyData.levelUpCost));

		//クリック制御
		listObject.Find("ClickTarget").gameObject.SetActive(realPropertyData.enableLevelUp);
		ClickEvent.SetOnClickEvent(listObject.Find("ClickTarget"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);

			// The confirm popup is shared by all rows, so its contents and buy handler are
			// overwritten with this row's data on each click. realPropertyData is the snapshot
			// taken when the row was drawn.
			PopupController openPopup = GetLayout("Popup_PropertyListConfirm").GetComponent<PopupController>();
			Transform confirmPopupContent = GetLayout("Popup_PropertyListConfirm").FindTransform("Alpha/Contents");
			
			//名前
			confirmPopupContent.Find("Name").GetComponent<UILabel>().text = propertySetting.propertyName; 
			
			//図鑑メダル消費
			confirmPopupContent.Find("Price").GetComponent<UILabel>().text = string.Format("{0:#,0}",realPropertyData.levelUpCost); 
			confirmPopupContent.Find("Now").GetComponent<UILabel>().text = "現在：" + string.Format("{0:#,0}",UserData.GetMedalCount()) + "枚"; 
			
			//ボーナス
			confirmPopupContent.Find("Gold").GetComponent<UILabel>().text = string.Format("{0:#,0}",Property.GetAddBonusGold(stationName,(long)(realPropertyData.nextLevelGoldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase),true)) + "G"; 
			confirmPopupContent.Find("Bonus").GetComponent<UILabel>().text = Prize.GetPrizeName(new Prize.PrizeSettingBase{type = propertySetting.bonusType,value = propertySetting.bonusValue[0] + ""},true); 
			
			//item
			confirmPopupContent.Find("ItemImage").gameObject.SetActive(!(realPropertyData.itemId == 0));
			
			if(realPropertyData.itemId != 0){
				confirmPopupContent.Find("ItemImage").GetComponent<UnityEngine.SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + realPropertyData.itemId];
			}
			
			ClickEvent.SetOnClickEvent(confirmPopupContent.Find("PopupButton"),()=>{
				// The first press sets the lock and later presses are ignored until the wait task
				// named "antiChainClick_Wait" (length 2) clears it, or until SetImage redraws.
				if(antiChainClick){
					return;
				}
				antiChainClick = true;
				
				AddWaitTask("antiChainClick_Wait",2,
				()=>{
					
				},
				()=>{
					antiChainClick = false;
				});

				Debug.Log(propertySetting.propertyName);
				// Affordability is checked again at the moment of purchase; if the medals run
				// short, the popup is replaced by the medal shortage popup and nothing is bought.
				if(!UserData.IsMedalBuyable(realPropertyData.levelUpCost)){
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
					
					openPopup.ClosePopup();
					
					GlobalLayoutController.ViewMedalTarinaiPopup();
					return;
				}

				// The two purchase sounds are played on fixed channels 7 and 8.
				Sound.PlaySE(Asset.Load("SE_baisyu_fukatu",typeof(AudioClip)) as AudioClip,7,0.7f);
				Sound.PlaySE(Asset.Load("SE_baisyu_charlotte",typeof(AudioClip)) as AudioClip,8,0.7f);
				Baisyu(realPropertyData);

				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
				
				openPopup.ClosePopup();
			});
			
			// A new list is built on each open so only this row's item image takes part in the
			// popup's fade.
			openPopup.alphaSpriteRenderers = new List<SpriteRenderer>();
			openPopup.alphaSpriteRenderers.Add(confirmPopupContent.Find("ItemImage").GetComponent<UnityEngine.SpriteRenderer>());
			openPopup.OpenPopup();
		});
	}

	/// <summary>
	/// Buys a single property: the medals are deducted and counted as spent first, then the
	/// purchase request is sent.
	/// </summary>
	private void Baisyu(PropertySetting.RealPropertyData realPropertyData)
	{
		UserData.UpMedalCount(0 - realPropertyData.levelUpCost);
		UserData.AddTotalUseMedalCountOS(realPropertyData.levelUpCost);

		// The callback refreshes the global property count and redraws the list, which also runs
		// the completion check in SetImage.
		PropertySetting.BuyOverseasProperty(new string[]{realPropertyData.id},()=>{
			GlobalLayoutController.UpdatePropertyCount();
			
			SetImage();
		});
	}

	/// <summary>
	/// Recalculated on every SetImage: true when no property is at level 0.
	/// </summary>
	private bool kaishimeFlag;
	/// <summary>
	/// Value of kaishimeFlag from the previous SetImage; starting at true stops the bonus window
	/// from appearing on the first draw.
	/// </summary>
	private bool beforKaishimeFlag = true;
	/// <summary>
	/// BGM and volume captured before the fanfare so the OK button can resume them.
	/// </summary>
	private AudioClip beforBGM;
	private float beforBGMVolume;

	/// <summary>
	/// Plays the completion bonus sequence: it saves and stops the BGM, resets the window's parts,
	/// then starts three animations whose last one triggers KaishimeBonusStep2.
	/// </summary>
	private void OpenKaishimeBonusWindow()
	{
		beforBGM = Sound.GetPlayingBGM();
		beforBGMVolume = Sound.GetPlayingBGMVolume();

		Sound.StopBGM();
		Sound.PlaySEAutoChannel(Asset.Load("SE_Fanfare",typeof(AudioClip)) as AudioClip, 1);

		// Cancels any earlier run by task name, so reopening restarts the sequence instead of
		// stacking it.
		TaskCancel("KaishimeBonusStep1Alpha");
		TaskCancel("KaishimeBonusStep1Title");
		TaskCancel("KaishimeBonusStep1TitleAlpha");
		TaskCancel("KaishimeBonusStep2");
		

		// Hides the parts revealed later by KaishimeBonusStep2, so they start hidden on every run.
		layoutTF.Find("KaishimeBonus/Flash").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/KaishimeBonus_Image4").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/KaishimeBonus_Image5").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/KaishimeBonus_ButtonOK").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/Count").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/Detail").gameObject.SetActive(false);
		layoutTF.Find("KaishimeBonus/Kirakira").gameObject.SetActive(false);
		
		layoutTF.Find("KaishimeBonus").gameObject.SetActive(true);
		layoutTF.Find("KaishimeBonus/Image").gameObject.SetActive(true);
		layoutTF.Find("KaishimeBonus/Image2").gameObject.SetActive(true);
		layoutTF.Find("KaishimeBonus/Image3").gameObject.SetActive(true);
		layoutTF.Find("KaishimeBonus/PaperStorm").gameObject.SetActive(true);
		
		// All animated sprites start transparent, and the title starts at scale 10 so it can
		// shrink into place.
		layoutTF.Find("KaishimeBonus/Alpha").GetComponent<UISprite>().alpha = 0;

		layoutTF.Find("KaishimeBonus/Image").GetComponent<UISprite>().alpha = 0;
		layoutTF.Find("KaishimeBonus/Image").localScale = new Vector3(10,10,10);
		
		layoutTF.Find("KaishimeBonus/Image2").GetComponent<UISprite>().alpha = 0;
		layoutTF.Find("KaishimeBonus/Image3").GetComponent<UISprite>().alpha = 0;

		//キラキラ背景暗転
		AddAnimationTask("KaishimeBonusStep1Alpha",1,0.5f,0f,0f,0.3f,Easing.Linear,null,null,(r)=>{
			layoutTF.Find("KaishimeBonus/Alpha").GetComponent<UISprite>().alpha = r;
		},null);

		//提携メダル倍アップ拡大
		AddAnimationTask("KaishimeBonusStep1Title",1,0.5f,0f,10f,1f,Easing.QuarticIn,null,null,(r)=>{
			layoutTF.Find("KaishimeBonus/Image").localScale = new Vector3(r,r,r);
		},null);
		// Step 2 starts only from the completion callback of the title alpha animation below.
		Action nextAction = () => {
			KaishimeBonusStep2();
		};
		
		//提携メダル倍アップアルファ
		AddAnimationTask("KaishimeBonusStep1TitleAlpha",1,0.5f,0f,0f,1f,Easing.QuarticIn,null,null,(r)=>{
			layoutTF.Find("KaishimeBonus/Image").GetComponent<UISprite>().alpha = r;
			layoutTF.Find("KaishimeBonus/Image2").GetComponent<UISprite>().alpha = r;
			layoutTF.Find("KaishimeBonus/Image3").GetComponent<UISprite>().alpha = r;
		},nextAction);
	}

	/// <summary>
	/// Reveals the number, the images and finally the OK button and effects through four wait tasks
	/// of 0.5 each, all under the name "KaishimeBonusStep2" so OpenKaishimeBonusWindow can cancel
	/// them together.
	/// </summary>
	private void KaishimeBonusStep2(){
		Action nextAction = null;

		//数字出る
		nextAction = () => {
			layoutTF.Find("KaishimeBonus/Detail").gameObject.SetActive(true);
		};
		AddWaitTask("KaishimeBonusStep2",0.5f,null,nextAction);
		
		//プレゼントに音符が
		nextAction = () => {
			layoutTF.Find("KaishimeBonus/Count").gameObject.SetActive(true);
			layoutTF.Find("KaishimeBonus/KaishimeBonus_Image5").gameObject.SetActive(true);
		};
		AddWaitTask("KaishimeBonusStep2",0.5f,null,nextAction);


		//紙吹雪
		nextAction = () => {
			layoutTF.Find("KaishimeBonus/Count").gameObject.SetActive(true);
			layoutTF.Find("KaishimeBonus/KaishimeBonus_Image4").gameObject.SetActive(true);
		};
		AddWaitTask("KaishimeBonusStep2",0.5f,null,nextAction);
		
		//紙吹雪
		nextAction = () => {
			layoutTF.Find("KaishimeBonus/Count").gameObject.SetActive(true);
			layoutTF.Find("KaishimeBonus/KaishimeBonus_ButtonOK").gameObject.SetActive(true);
			layoutTF.Find("KaishimeBonus/Kirakira").gameObject.SetActive(true);
			layoutTF.Find("KaishimeBonus/Flash").gameObject.SetActive(true);
		};
		// The OK button appears only here, so the window cannot be closed before the last wait
		// finishes.
		AddWaitTask("KaishimeBonusStep2",0.5f,null,nextAction);
	}

	/// <summary>
	/// Shows how many unowned properties the player can buy at once and their total cost. Selection
	/// walks propertyList in order and stops at the first unowned property that does not fit.
	/// </summary>
	private void OpenMatometeBaisyuPopup(){
		Transform popup = GetLayout("Popup_MatometeBaisyu").transform;
		PopupController matometePopup = popup.GetComponent<PopupController>();

		int medalCount = 0;
		List<PropertySetting.RealPropertyData> readyToBuy = new List<PropertySetting.RealPropertyData>();
		foreach(PropertySetting.PropertySettingBase propertySetting in propertyList){
			PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealOverseasPropertyData(propertySetting);

			if(realPropertyData.level != 0){
				continue;
			}

			// The loop stops instead of skipping: with 1000 medals and costs 300, 500, 400, it
			// takes the first two (800), and 1200 > 1000 ends the loop.
			if(medalCount + realPropertyData.levelUpCost > UserData.GetMedalCount()){
				break;
			}

			medalCount += realPropertyData.levelUpCost;
			readyToBuy.Add(realPropertyData);
		}

		popup.Find("Alpha/Contents/NowMedal").GetComponent<UILabel>().text = "現在" + string.Format("{0:#,0}",UserData.GetMedalCount()) + "枚";
		// A total of 0 means nothing can be bought, so the grey button and the "NoBuy" text are
		// shown instead.
		if(medalCount == 0){
			popup.Find("Alpha/Contents/Matomete_Button_Baisyu").gameObject.SetActive(false);
			popup.Find("Alpha/Contents/Buy").gameObject.SetActive(false);
			popup.Find("Alpha/Contents/NoBuy").gameObject.SetActive(true);
			popup.Find("Alpha/Contents/Matomete_Button_Baisyu_g").gameObject.SetActive(true);
		}
		else{
			popup.Find("Alpha/Contents/Buy/Count").GetComponent<UILabel>().text = readyToBuy.Count + "件"; 
			popup.Find("Alpha/Contents/Buy/Medal").GetComponent<UILabel>().text = string.Format("{0:#,0}",medalCount) + "枚"; 

			popup.Find("Alpha/Contents/Matomete_Button_Baisyu").gameObject.SetActive(true);
			popup.Find("Alpha/Contents/Buy").gameObject.SetActive(true);
			popup.Find("Alpha/Contents/NoBuy").gameObject.SetActive(false);
			popup.Find("Alpha/Contents/Matomete_Button_Baisyu_g").gameObject.SetActive(false);
		}

		ClickEvent.SetOnClickEvent(popup.Find("Alpha/Contents/Matomete_Button_Cancel"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
			
			matometePopup.ClosePopup();
		});
		// MatometeBaisyu recomputes the selection from current data rather than using readyToBuy.
		ClickEvent.SetOnClickEvent(popup.Find("Alpha/Contents/Matomete_Button_Baisyu"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1);
			
			MatometeBaisyu();
			
			matometePopup.ClosePopup();
		});

		matometePopup.OpenPopup();
	}

	/// <summary>
	/// True while a batch purchase is in progress; it drops further MatometeBaisyu calls.
	/// </summary>
	private bool matometeBaisyuing;

	/// <summary>
	/// Buys every property chosen by the same in-order rule as OpenMatometeBaisyuPopup, using long
	/// totals, as a single request.
	/// </summary>
	private void MatometeBaisyu(){
		if(matometeBaisyuing){
			return;
		}
		
		matometeBaisyuing = true;
		// The overlay blocks the captain button until the wait task after the purchase callback
		// hides it.
		layoutTF.Find("Matomete_Captain/AntiClickDummy").gameObject.SetActive(true);
		
		Sound.PlaySE(Asset.Load("SE_baisyu_fukatu",typeof(AudioClip)) as AudioClip,7,0.7f);
		Sound.PlaySE(Asset.Load("SE_baisyu_charlotte",typeof(AudioClip)) as AudioClip,8,0.7f);
		
		long medalCount = 0;
		long userMedalCount = UserData.GetMedalCount();
		List<string> propertIds = new List<string>();
		foreach(PropertySetting.PropertySettingBase propertySetting in propertyList){
			PropertySetting.RealPropertyData realPropertyData = PropertySetting.GetRealOverseasPropertyData(propertySetting);
			
			if(realPropertyData.level != 0){
				continue;
			}
			
			// Same stop rule as the popup: the first unowned property that would exceed the
			// player's medals ends the selection.
			if(userMedalCount < medalCount + realPropertyData.levelUpCost){
				break;
			}
			
			medalCount += realPropertyData.levelUpCost;
			// One extra sound for each property selected.
			Sound.PlaySE(Asset.Load("SE_Punyo",typeof(AudioClip)) as AudioClip,8,0.4f);
			
			propertIds.Add(realPropertyData.id);
		}
		
		// The long total is cast to int for the UserData calls.
		UserData.UpMedalCount((int)(0 - medalCount));
		UserData.AddTotalUseMedalCountOS((int)medalCount);
		
		// After the server callback the list is redrawn, which may trigger the completion window,
		// and then a short wait task releases the lock and hides the overlay.
		PropertySetting.BuyOverseasProperty(propertIds.ToArray(),()=>{
			SetImage();
			
			AddWaitTask("MatometeBaisyu"
			            ,0.1f
			            ,()=>{
				matometeBaisyuing = false;
				layoutTF.Find("Matomete_Captain/AntiClickDummy").gameObject.SetActive(false);
			},()=>{

			});
		});
	}
}
