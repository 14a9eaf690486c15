/*
 * Runs the shop screen. Initialize caches six popup layouts and binds the fixed navigation
 * buttons. OnActiveLayout sends the player to FarmScene unless Kurofune.IsInFarm holds. SetImage
 * fills in the time limit, diamond count, fukubukuro, main shop design and character slots, and
 * binds their buy buttons. Each buy button opens a confirmation popup, and that popup's buy button
 * is bound when it opens. The fukubukuro is paid in diamonds through MelvaviaStone.UseStone with
 * server callbacks, while the design and characters take gold or medals locally through UserData.
 * Each successful purchase calls SetImage again so the screen redraws. All three flows share the
 * static antiDoubleClick flag.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_KurofuneShop : L2_LayoutController {

	/// <summary>
	/// Each popup is held twice: the layout, used for Find lookups of its children, and its
	/// PopupController, used to open and close it.
	/// </summary>
	L2_LayoutController fukubukuroConfirmPopupTF = null;
	PopupController fukubukuroConfirmPopup = null;

	L2_LayoutController fukubukuroBuyPopupTF = null;
	PopupController fukubukuroBuyPopup = null;


	L2_LayoutController fukubukuroMainShopConfirmPopupTF = null;
	PopupController fukubukuroMainShopConfirmPopup = null;

	L2_LayoutController fukubukuroMainShopBuyPopupTF = null;
	PopupController fukubukuroMainShopBuyPopup = null;


	L2_LayoutController fukubukuroCharaConfirmPopupTF = null;
	PopupController fukubukuroCharaConfirmPopup = null;

	L2_LayoutController fukubukuroCharaConfirmDonePopupTF = null;
	PopupController fukubukuroCharaConfirmDonePopup = null;



	/// <summary>
	/// Runs before OnActiveLayout can call SetImage, which dereferences every popup field assigned
	/// here, so those calls depend on this having run first.
	/// </summary>
	public override void Initialize()
	{
		fukubukuroConfirmPopupTF = GetLayout("Popup_KurofuneShopConfirm");
		fukubukuroConfirmPopup = fukubukuroConfirmPopupTF.GetComponent<PopupController>();


		fukubukuroBuyPopupTF = GetLayout("Popup_KurofuneShopFukubukuroBuy");
		fukubukuroBuyPopup = fukubukuroBuyPopupTF.GetComponent<PopupController>();


		fukubukuroMainShopConfirmPopupTF = GetLayout("Popup_KurofuneShopMainShopConfirm");
		fukubukuroMainShopConfirmPopup = fukubukuroMainShopConfirmPopupTF.GetComponent<PopupController>();

		fukubukuroMainShopBuyPopupTF = GetLayout("Popup_KurofuneShopMainShopBuy");
		fukubukuroMainShopBuyPopup = fukubukuroMainShopBuyPopupTF.GetComponent<PopupController>();

		fukubukuroCharaConfirmPopupTF = GetLayout("Popup_KurofuneShopCharaBuyConfirm"); 
		fukubukuroCharaConfirmPopup = fukubukuroCharaConfirmPopupTF.GetComponent<PopupController>();
		// Registers the character confirm popup's Sprite child, the same object OpenCharaPopup
		// activates, in the popup's alphaSpriteRenderers list.
		fukubukuroCharaConfirmPopup.alphaSpriteRenderers.Add(fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/GirlImage/Sprite").GetComponent<SpriteRenderer>());


		fukubukuroCharaConfirmDonePopupTF = GetLayout("Popup_KurofuneShopCharaBuyDone"); 
		fukubukuroCharaConfirmDonePopup = fukubukuroCharaConfirmDonePopupTF.GetComponent<PopupController>();



		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonBack"), delegate()
	    {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
			Control.ChangeScene("FarmScene");
		},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTop_DiaPlus"), delegate()
	    {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
			Control.ChangeScene("ShopScene","Layout_BuyDia");
		},UIButtonMessage.Trigger.OnClick);


		// The post-purchase popups get their navigation handlers once here, because their targets
		// never change between purchases.
		ClickEvent.SetOnClickEvent(fukubukuroMainShopBuyPopupTF.Find("Alpha/Contents/KurofuneShop_PopupButtonFarm"), delegate()
	    {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
			Control.ChangeScene("FarmUIScene","Layout_ShopDesignChange");
		},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(fukubukuroCharaConfirmDonePopupTF.Find("Alpha/Contents/CharaShop_Popup_ButtonCharaEdit"), delegate()
	               {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
			Control.ChangeScene("PowerUpScene","Layout_MemberEdit");
		},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(fukubukuroBuyPopupTF.Find("Alpha/Contents/KurofuneShop_PopupButtonMemberEdit"), delegate()
	               {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
			Control.ChangeScene("PowerUpScene","Layout_MemberEdit");
		},UIButtonMessage.Trigger.OnClick);


	}

	
	/// <summary>
	/// Header and bottom buttons are turned on before the farm check, so they are active even when
	/// the scene is about to change.
	/// </summary>
	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);


		// Returning right after ChangeScene keeps SetImage from filling a layout that is being
		// left.
		if(!Kurofune.IsInFarm())
		{
			Control.ChangeScene("FarmScene");
			return;
		}
				
		SetImage();
    }

	/// <summary>
	/// Rebuilds the whole screen from current Kurofune and UserData state and rebinds every dynamic
	/// button. It is called on activation and again after each purchase, so any new purchase flow
	/// that changes state should also call it to keep the labels and buttons current.
	/// </summary>
	public void SetImage()
	{
		// The epoch is set nine hours past UTC midnight, so the shown time reads nine hours ahead
		// of UTC. For example, a limit of 3600 seconds gives 1970-01-01 10:00.
		System.DateTime unixTime=new System.DateTime(1970,1,1,9,0,0,System.DateTimeKind.Utc);
		unixTime=unixTime.AddSeconds(Kurofune.GetTimeLimit());

		// The parts are joined without padding. Continuing the example, minute 5 at 10 o'clock
		// prints as "10:5", and the result is "1月1日 10:5".
		string limitestr=unixTime.Month + "月" + unixTime.Day + "日 " + unixTime.Hour + ":" + unixTime.Minute;
		Find("Scroll/Waku/TimeLimit").GetComponent<UILabel>().text="販売期間 " + limitestr + " まで";

		// "{0:#,0}" groups thousands with the current culture's separator, so 1234567 stones shows
		// as "1,234,567".
		FindUILabel("Scroll/Header/DiaCount").text=string.Format("{0:#,0}",MelvaviaStone.currentStoneCount);

		fukubukuroConfirmPopupTF.FindUILabel("Alpha/Contents/NowDia").text="現在:" + string.Format("{0:#,0}",MelvaviaStone.currentStoneCount) + "ダイヤ";


		
		//Fukubukuro

		Kurofune.FukubukuroSettingBase fukubukuroData=Kurofune.GetFukubukuro();

		GirlSetting.RealGirlData girlData=GirlSetting.GetRealGirlData(fukubukuroData.characterId, 0, 1);

		// The girl's animation is copied from a prefab named after imageFileName plus "_wait_ssa".
		// The prefab has to exist, or the cast or GetComponent on its result fails.
		Find("Scroll/Fukubukuro/GirlImage").GetComponent<SsSprite>().Animation=((GameObject)Asset.Load(girlData.imageFileName + "_wait_ssa",typeof(GameObject))).GetComponent<SsSprite>().Animation;
		FindUISprite("Scroll/Fukubukuro/CharaBack").spriteName="KurofuneShop_Fukubukuro" + fukubukuroData.characterId + "Back";

		FindUILabel("Scroll/Fukubukuro/ButtonDia/Label").text=string.Format("{0:#,0}",fukubukuroData.diaPrice);


		// Opening the confirm popup clears antiDoubleClick. Without that, a guard left set by an
		// earlier purchase would block the next buy tap.
		ClickEvent.SetOnClickEvent(Find("Scroll/Fukubukuro/ButtonDia"), delegate()
	               {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);

			antiDoubleClick=false;

			// The popup image and price are filled at tap time from the data captured by this
			// SetImage pass.
			fukubukuroConfirmPopupTF.FindUISprite("Alpha/Contents/Image").spriteName="KurofuneShop_PopupImage_" + fukubukuroData.characterId;
			fukubukuroConfirmPopupTF.FindUILabel("Alpha/Contents/Price").text=string.Format("{0:#,0}",fukubukuroData.diaPrice) + "ダイヤで購入";

			fukubukuroConfirmPopup.OpenPopup();

			Kurofune.FukubukuroSettingBase i_fukubukuroData=fukubukuroData;

			// The buy handler is bound only when the confirm popup opens, so it always carries the
			// fukubukuro shown at that moment.
			ClickEvent.SetOnClickEvent(fukubukuroConfirmPopupTF.Find("Alpha/Contents/KurofuneShop_PopupButtonBuy"),delegate()
			{
				BuyFukubukuro(i_fukubukuroData);
			},UIButtonMessage.Trigger.OnClick);
		},UIButtonMessage.Trigger.OnClick);



		//MainShop

		Kurofune.BuyableMainshopSettingBase mainShopDesign=Kurofune.GetMainShopDesign();

		// Unowned designs get a gold buy button, and owned ones get a button that opens the design
		// changer. Because SetImage runs after a purchase, the screen switches to the second form
		// right after buying.
		if(!UserData.IsEnbaleMainShopDesign(mainShopDesign.designId))
		{
			FindUILabel("Scroll/Farm/ButtonGold/Label").text=string.Format("{0:#,0}",mainShopDesign.price);
			Show ("Scroll/Farm/ButtonGold");
			Hide("Scroll/Farm/ButtonMainShopDesign");
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Farm/ButtonGold"), delegate()
		               {
				antiDoubleClick=false;

				Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);

				fukubukuroMainShopConfirmPopupTF.FindUILabel("Alpha/Contents/Price").text=string.Format("{0:#,0}",mainShopDesign.price);

				fukubukuroMainShopConfirmPopup.OpenPopup();

				ClickEvent.SetOnClickEvent(fukubukuroMainShopConfirmPopupTF.Find("Alpha/Contents/ButtonBuy"), delegate()
		               {
					// The guard is set before the gold check, so a second tap during this handler
					// returns early. It stays set after success until the confirm popup is opened
					// again.
					if(antiDoubleClick) return;
					antiDoubleClick=true;

					Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);

					// If gold is short, the confirm popup closes and nothing is granted or
					// deducted.
					if(!UserData.IsGoldBuyable(mainShopDesign.price))
					{
						GlobalLayoutController.ViewGoldTarinaiPopup();
						fukubukuroMainShopConfirmPopup.ClosePopup();
						return;
					}

					// The design is enabled and the price is charged before SetImage, so the
					// redraw finds the design owned and shows ButtonMainShopDesign.
					UserData.SetEnbaleMainShopDesign(mainShopDesign.designId,true);
					// The price is charged by passing its negation to UpGoldCount. For a price of
					// 500, UpGoldCount receives -500.
					UserData.UpGoldCount(0-mainShopDesign.price);

					SetImage();

					Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_okaiage_fukatu", typeof(AudioClip)), 0.7f);
					Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_okaiage_charlotte", typeof(AudioClip)), 0.7f);

					fukubukuroMainShopConfirmPopup.ClosePopup();
					fukubukuroMainShopBuyPopup.OpenPopup();

				},UIButtonMessage.Trigger.OnClick);

			},UIButtonMessage.Trigger.OnClick);
		}
		else
		{
			Hide ("Scroll/Farm/ButtonGold");
			Show("Scroll/Farm/ButtonMainShopDesign");
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Farm/ButtonMainShopDesign"), delegate()
		               {
				Control.ChangeScene("FarmUIScene","Layout_ShopDesignChange");
			},UIButtonMessage.Trigger.OnClick);
		}




		//Chara


		Kurofune.KurofuneShopCharacterSettingBase[] charaSet=Kurofune.GetCharacter();

		// The counter is raised before use, so slots are 1-based. The first array entry fills
		// Character1, the second Character2, and so on, and the scene needs one slot per entry.
		int charaNumber=0;
		foreach(Kurofune.KurofuneShopCharacterSettingBase code in charaSet)
		{
			girlData=GirlSetting.GetRealGirlData(code.characterId, 0, 1);
			
			charaNumber++;
			
			Find("Scroll/Character/Character" + charaNumber + "/GirlImage").GetComponent<SsSprite>().Animation=((GameObject)Asset.Load(girlData.imageFileName + "_wait_ssa",typeof(GameObject))).GetComponent<SsSprite>().Animation;

			
			FindUISprite("Scroll/Character/Character" + charaNumber + "/Front/AttackRank").spriteName="PowerUp_ListRank_" + girlData.attackPerSecondRank;
			FindUISprite("Scroll/Character/Character" + charaNumber + "/Front/ItemRank").spriteName="PowerUp_ListRank_" + girlData.dropItemRank;
			// absenceTimeSecond is shown in whole minutes using integer division, so 150 seconds
			// displays as 2.
			Find("Scroll/Character/Character" + charaNumber + "/Front/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(girlData.absenceTimeSecond/60);



			// Buyable entries hide all three buttons, then show only the one that matches
			// priceType. A price type that is neither Gold nor Medal leaves every button hidden
			// with no handler.
			if(code.isBuyable)
			{
				Hide("Scroll/Character/Character" + charaNumber + "/Button_g");
				Hide("Scroll/Character/Character" + charaNumber + "/ButtonGold");
				Hide("Scroll/Character/Character" + charaNumber + "/ButtonMedal");

				// i_girlSet holds the girlData of this iteration, and the click delegates below
				// capture it rather than the girlData variable that later iterations overwrite.
				GirlSetting.RealGirlData i_girlSet=girlData;
				if(girlData.priceType == GirlSetting.FirstPriceType.Gold)
				{
					Show ("Scroll/Character/Character" + charaNumber + "/ButtonGold");
					FindUILabel("Scroll/Character/Character" + charaNumber + "/ButtonGold/Label").text=string.Format("{0:#,0}",i_girlSet.price);
					
					ClickEvent.SetOnClickEvent(Find("Scroll/Character/Character" + charaNumber + "/ButtonGold"), delegate()
		               {
						Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
						OpenCharaPopup(i_girlSet);
					},UIButtonMessage.Trigger.OnClick);
				}
				else if(girlData.priceType == GirlSetting.FirstPriceType.Medal)
				{
					Show ("Scroll/Character/Character" + charaNumber + "/ButtonMedal");
					FindUILabel("Scroll/Character/Character" + charaNumber + "/ButtonMedal/Label").text=string.Format("{0:#,0}",i_girlSet.price);
					
					ClickEvent.SetOnClickEvent(Find("Scroll/Character/Character" + charaNumber + "/ButtonMedal"), delegate()
		               {
						Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
						OpenCharaPopup(i_girlSet);
					},UIButtonMessage.Trigger.OnClick);
				}

			}
			else
			{
				// Entries that cannot be bought show only Button_g, and no click handler is bound
				// to it here.
				Show ("Scroll/Character/Character" + charaNumber + "/Button_g");
				Hide("Scroll/Character/Character" + charaNumber + "/ButtonGold");
				Hide("Scroll/Character/Character" + charaNumber + "/ButtonMedal");
			}
		}
	}

	/// <summary>
	/// Buys a fukubukuro with diamonds through a server call. Success grants the character, medals
	/// and gold, advances to the next fukubukuro and redraws. Failure closes the popup and shows
	/// the server error view.
	/// </summary>
	void BuyFukubukuro(Kurofune.FukubukuroSettingBase fukubukuroData)
	{
		// The guard stays set while the request is pending, so repeated taps cannot send a second
		// UseStone call.
		if(antiDoubleClick) return;
		antiDoubleClick=true;

		if(!MelvaviaStone.IsBuyable(fukubukuroData.diaPrice))
		{
			GlobalLayoutController.ViewDiaTarinaiPopup();
			fukubukuroConfirmPopup.ClosePopup();
			return;
		}


		// The retry action clears the guard before calling this method again with the same data.
		// Without that step, the retry would return at the guard check.
		GlobalLayoutController.serverErrorRetryAction=delegate()
		{
			antiDoubleClick=false;
			BuyFukubukuro(fukubukuroData);
		};


		GlobalLayoutController.ViewConnecting();

		// The last two arguments pass a "KurofuneFukubkuro" label and the character id along with
		// the stone payment.
		MelvaviaStone.UseStone(fukubukuroData.diaPrice,delegate()
	       {
			fukubukuroConfirmPopup.ClosePopup();
			GlobalLayoutController.HideConnecting();

			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_okaiage_fukatu", typeof(AudioClip)), 0.7f);
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_okaiage_charlotte", typeof(AudioClip)), 0.7f);

			//new girl
			UserData.NewGirlGet(fukubukuroData.characterId);

			//set medal and gold
			UserData.UpMedalCount(fukubukuroData.getMedal);
			UserData.UpGoldCount(fukubukuroData.getGold);

			fukubukuroBuyPopup.OpenPopup();

			// SetNextFukubukuro runs before SetImage, so the redraw shows the next fukubukuro and
			// its price.
			Kurofune.SetNextFukubukuro();

			SetImage();
		},
	       delegate()
	       {
			// The failure path leaves antiDoubleClick set. A plain retry only works through
			// serverErrorRetryAction, and a fresh attempt through the fukubukuro button, which
			// clears the flag.
			fukubukuroConfirmPopup.ClosePopup();

			GlobalLayoutController.ViewServerError();
		},
		"KurofuneFukubkuro", fukubukuroData.characterId);




	}

	/// <summary>
	/// Fills the character confirm popup from girlData, binds its buy button for the character's
	/// currency, and opens the popup. Clearing antiDoubleClick here lets the first buy tap through.
	/// </summary>
	void OpenCharaPopup(GirlSetting.RealGirlData girlData)
	{
		antiDoubleClick=false;

		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Name").GetComponent<UILabel>().text=girlData.name;
		fukubukuroCharaConfirmPopupTF.FindUILabel("Alpha/Contents/Price").text=string.Format("{0:#,0}",girlData.price);
		
		UISprite girlImage=fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/GirlImage/Image").GetComponent<UISprite>();
		
		// The portrait atlas is loaded from a prefab named "UIGirlTexture_" plus imageFileName
		// plus "_Prefab", and its first wait frame is shown at pixel-perfect size.
		girlImage.atlas=((GameObject)Asset.Load("UIGirlTexture_" + girlData.imageFileName + "_Prefab",typeof(GameObject))).GetComponent<UIAtlas>();
		girlImage.spriteName=girlData.imageFileName + "_wait0000";
		girlImage.MakePixelPerfect();

		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/GirlImage/Image").gameObject.SetActive(true);

		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/GirlImage/Sprite").gameObject.SetActive(true);


		//status
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/Attack").GetComponent<UILabel>().text=string.Format("{0:#,0}",girlData.attackPerSecond);
		// Absence is shown in whole minutes, so 3600 seconds shows as "60分".
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/Absence").GetComponent<UILabel>().text=(girlData.absenceTimeSecond/60) + "分";
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/Item").GetComponent<UILabel>().text=girlData.dropItemRank;
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AttackRank").GetComponent<UISprite>().spriteName="PowerUp_ListRank_" + girlData.attackPerSecondRank;
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceRank").GetComponent<UISprite>().spriteName="PowerUp_ListRank_" + girlData.absenceTimeRank;
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/ItemRank").GetComponent<UISprite>().spriteName="PowerUp_ListRank_" + girlData.dropItemRank;

		// All higher digits are hidden first, so a short number does not keep digits left over
		// from a longer number shown earlier.
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_10").gameObject.SetActive(false);
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_100").gameObject.SetActive(false);
		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_1000").gameObject.SetActive(false);

		// Each digit sprite is named from one decimal place, and each extra digit moves the group
		// 8 units right. For example, 1234 minutes shows 4, 3, 2 and 1 in the ones, tens, hundreds
		// and thousands slots, and the group ends at x = 24.
		int absenceNumber=girlData.absenceTimeSecond/60;

		fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_1").GetComponent<UISprite>().spriteName="Absence_Number_" + absenceNumber%10;
		fukubukuroCharaConfirmPopupTF.FindTransform("Alpha/Contents/Status/AbsenceNumbers").localPosition=new Vector3(0,0,0);

		if(absenceNumber>=10)
		{
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_10").GetComponent<UISprite>().spriteName="Absence_Number_" + absenceNumber/10%10;
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_10").gameObject.SetActive(true);
			
			fukubukuroCharaConfirmPopupTF.FindTransform("Alpha/Contents/Status/AbsenceNumbers").localPosition=new Vector3(8,0,0);
		}

		if(absenceNumber>=100)
		{
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_100").GetComponent<UISprite>().spriteName="Absence_Number_" + absenceNumber/100%10;
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_100").gameObject.SetActive(true);
			
			fukubukuroCharaConfirmPopupTF.FindTransform("Alpha/Contents/Status/AbsenceNumbers").localPosition=new Vector3(16,0,0);
		}

		if(absenceNumber>=1000)
		{
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_1000").GetComponent<UISprite>().spriteName="Absence_Number_" + absenceNumber/1000%100;
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Status/AbsenceNumbers/Number_1000").gameObject.SetActive(true);
			
			fukubukuroCharaConfirmPopupTF.FindTransform("Alpha/Contents/Status/AbsenceNumbers").localPosition=new Vector3(24,0,0);
		}

		// Only the Medal and Gold types get a handler and a currency icon. For any other type, the
		// popup opens with whatever handler and icons it had before.
		if(girlData.priceType == GirlSetting.FirstPriceType.Medal)
		{
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Medal").gameObject.SetActive(true);
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Gold").gameObject.SetActive(false);
			
			ClickEvent.SetOnClickEvent(fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/CharaShop_Popup_Button"), delegate()
			{
				if(antiDoubleClick) return;
				antiDoubleClick=true;

				Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
				
				// If medals are short, the popup closes and nothing is deducted. The guard stays
				// set until the popup is opened again.
				if(!UserData.IsMedalBuyable(girlData.price))
				{
					GlobalLayoutController.ViewMedalTarinaiPopup();
					fukubukuroCharaConfirmPopup.ClosePopup();
					return;
				}
				
				// The price is deducted before BuyCharacter runs, so BuyCharacter itself never
				// charges.
				UserData.UpMedalCount(0-girlData.price);

				BuyCharacter(girlData);
				
			},UIButtonMessage.Trigger.OnClick);
			
		}
		else if(girlData.priceType == GirlSetting.FirstPriceType.Gold)
		{
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Medal").gameObject.SetActive(false);
			fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/Gold").gameObject.SetActive(true);
			
			ClickEvent.SetOnClickEvent(fukubukuroCharaConfirmPopupTF.Find("Alpha/Contents/CharaShop_Popup_Button"), delegate()
			{
				if(antiDoubleClick) return;
				antiDoubleClick=true;

				Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1);
				
				// The gold path matches the medal path but checks and deducts gold instead of
				// medals.
				if(!UserData.IsGoldBuyable(girlData.price))
				{
					GlobalLayoutController.ViewGoldTarinaiPopup();
					fukubukuroCharaConfirmPopup.ClosePopup();
					return;
				}
				
				UserData.UpGoldCount(0-girlData.price);

				BuyCharacter(girlData);
				
			},UIButtonMessage.Trigger.OnClick);
		}


		fukubukuroCharaConfirmPopup.OpenPopup();
	}

	/// <summary>
	/// Grants a character whose price the caller has already taken, records the purchase in
	/// Kurofune, redraws the screen, then swaps the confirm popup for the done popup.
	/// </summary>
	void BuyCharacter(GirlSetting.RealGirlData girlData)
	{
		UserData.NewGirlGet(girlData.girlId);

		// The purchase is recorded before SetImage, so the redraw reads the updated Kurofune
		// character state.
		Kurofune.CharacterBuy(girlData.girlId);

		SetImage();

		Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_kyouka_issyoni", typeof(AudioClip)), 0.7f);



		fukubukuroCharaConfirmPopup.ClosePopup();
		fukubukuroCharaConfirmDonePopup.OpenPopup();
	}

	/// <summary>
	/// Static, so the flag is shared by every instance and by the fukubukuro, design and character
	/// flows. Each flow's button opener clears it, and each flow's buy handler sets it before doing
	/// any work.
	/// </summary>
	static bool antiDoubleClick=false;
}
