/*
 * Runs the farm shop screen. It builds a scrolling grid of cards from the setting tables and the
 * player's UserData: plants, shops, ShopVer2 upgrades, walk cats, the station and train upgrades,
 * and the big farm buildings. Tapping a card opens a confirm popup that spends gold or diamonds.
 * SetImage is the hub: OnActiveLayout calls it on entry, and every successful purchase calls it
 * again, so the grid and the diamond count always match the new state. Gold purchases apply
 * locally at once, while diamond purchases go through MelvaviaStone.UseStone and apply only in its
 * success callback. Loop runs a throttled pass that shows or hides cards by their scrolled height.
 */
using com.dornetro.unityLibraries.L2;

public class Layout_FarmShop : L2_LayoutController {
	
	/// <summary>
	/// Static, so one flag guards every purchase popup on this screen. The popup openers set it to
	/// false. The first press of any buy button sets it to true, and later presses return at once
	/// until an opener or a server-error retry clears it. It stays true after a successful buy,
	/// after a shortage message and after a failed server call.
	/// </summary>
	private static bool antiDoubleClick;
	/// <summary>
	/// Fixed diamond cost for the main shop upgrade. MainShopLevelUpDia passes it to both
	/// MelvaviaStone.IsBuyable and UseStone. The value is 200, the same as the station and train
	/// costs below.
	/// </summary>
	private int mainShopLevelUpDiaPrice = 200;//メインショップレベル上げのダイヤ代
	/// <summary>
	/// Diamond cost passed to IsBuyable and UseStone in StationLevelUpDia. It does not depend on
	/// the station level being bought.
	/// </summary>
	private int stationLevelUpDiaPrice = 200;//ステーションレベル上げのダイヤ代
	/// <summary>
	/// Diamond cost passed to IsBuyable and UseStone in TrainLevelUpDia. Like the station cost, it
	/// is flat for every train level.
	/// </summary>
	private int trainLevelUpDiaPrice = 200;//トレインレベル上げのダイヤ代
	
	/// <summary>
	/// The scrolling container. ListPositionActive adds its local y to each card's local y to get
	/// the card's height on screen.
	/// </summary>
	private UnityEngine.Transform scrollTF;
	/// <summary>
	/// Pooled List_N cards placed by the last SetImage call, in grid order. Each call rebuilds it
	/// from empty, and ListPositionActive walks it. Fixed scene cards such as Scroll/StationLV or
	/// Scroll/FirstTrain are positioned in the same grid but are never added here.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.Transform> listTFList;
	private UnityEngine.Transform listPositionTarget;
	
	/// <summary>
	/// Seconds left before the next visibility pass. It starts at 0.2 and is reset to 0.1 after
	/// each pass, so the pass runs about ten times a second instead of every frame.
	/// </summary>
	private float listPositionActiveCheckWait = 0.2f;//リスト位置のアクティブ確認のためのウェイト
	
	/// <summary>
	/// Looks up the scroll container and wires the header buttons. Each handler plays the tap sound
	/// before it switches away. ChangeScene leaves this scene for the farm or the character shop.
	/// ChangeLayout shows another layout, such as the battle shop, raid boss shop or diamond
	/// purchase screen.
	/// </summary>
	public override void Initialize() {
		
		scrollTF = FindTransform("Scroll");
		
		//ボタン系
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonBack"), () => {
			// Each header handler loads the tap clip by name and plays it on an automatically
			// chosen channel before the switch. The sound therefore starts before the new scene or
			// layout takes over.
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			Control.ChangeScene("FarmScene");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_CharaShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			// The second argument names the layout to open inside PowerUpScene.
			Control.ChangeScene("PowerUpScene", "Layout_AddCharacter");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_BattleShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			// ChangeLayout replaces this layout within the current scene. The battle and raid boss
			// shops are reached this way, not through a scene change.
			Control.ChangeLayout("Layout_BattleShop");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_RaidBossShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			Control.ChangeLayout("Layout_RaidBossShop");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTop_DiaPlus"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			// Both diamond buttons in the header open the same diamond purchase layout.
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Shop_ButtonDiaBuy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
	}
	
	/// <summary>
	/// Runs each time this layout becomes active. It turns on the shared header and bottom buttons,
	/// starts the farm BGM and rebuilds the grid through SetImage. It then swaps each shop tab
	/// button with its Hatena placeholder, depending on whether GlobalLayoutController reports the
	/// matching bottom slot as open.
	/// </summary>
	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive( true );
		GlobalLayoutController.SetBottomButtonActive( true );
		
		// SetImage runs on every activation, so the grid and the diamond count reflect changes
		// made on other screens since the last visit.
		Sound.PlayBGM_Farm();
		SetImage();
		
		// Slot 6 gates the character and battle shop tabs together. In both branches each tab's _g
		// button and its Hatena placeholder end up in opposite states, so exactly one of the two
		// is visible.
		if( GlobalLayoutController.IsBottomOpen( 6 ) ){	//キャラショップ・バトルショップの解禁チェック
			Show("Scroll/Header/Button_CharaShop_g");
			Hide("Scroll/Header/Button_CharaShop_Hatena");
			Show("Scroll/Header/Button_BattleShop_g");
			Hide("Scroll/Header/Button_BattleShop_Hatena");
		}else{
			Hide("Scroll/Header/Button_CharaShop_g");
			Show("Scroll/Header/Button_CharaShop_Hatena");
			Hide("Scroll/Header/Button_BattleShop_g");
			Show("Scroll/Header/Button_BattleShop_Hatena");
		}
		
		// Slot 4 gates the raid boss tab on its own, with the same _g / Hatena swap.
		if( GlobalLayoutController.IsBottomOpen( 4 ) ){	//レイドボスショップの解禁チェック
			Show("Scroll/Header/Button_RaidBossShop_g");
			Hide("Scroll/Header/Button_RaidBossShop_Hatena");
		}else{
			Hide("Scroll/Header/Button_RaidBossShop_g");
			Show("Scroll/Header/Button_RaidBossShop_Hatena");
		}
	}
	
	/// <summary>
	/// Only the throttled visibility pass runs here. ListPositionActive subtracts Time.deltaTime,
	/// so it expects to be called once per frame.
	/// </summary>
	public override void Loop(){
		
		//リスト位置によってアクティブ状態を変更
		ListPositionActive();
	}
	
	//表示更新
	private void SetImage() {
		//ダイヤ
		FindUILabel("Scroll/Header/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
		
		//リスト生成。
		listTFList = new System.Collections.Generic.List<UnityEngine.Transform>();
		// i is the running slot number shared by every section below. Each shown card increments
		// it first, so the first card is slot 1, and the final value tells whether anything was
		// shown. Cards use a 4-column grid: X = spaceX[i % 4] and Y = limitY - ((i-1)/4) * spaceY,
		// with integer division. For i = 5, X = spaceX[1] = -375 and Y = limitY - 280, the left
		// cell of row two. For i = 4, X = spaceX[0] = 375, the right end of row one.
		int i = 0;
		// The template card. It is switched off before any cloning, so every fresh clone also
		// starts inactive until SetActive(true) below.
		UnityEngine.GameObject listBase = Find("Scroll/ListBase");
		listBase.SetActive(false);
		UnityEngine.Transform listParent = FindTransform("Scroll/ListParent");
		// Every pooled card from the previous build is hidden first. When the new list is shorter,
		// the leftover List_N clones stay invisible instead of showing stale items.
		Control.SetChildrenActive(listParent.gameObject, false);
		// The template's own height is the Y of the top row. Each further row is spaceY (280)
		// lower.
		float limitY = listBase.transform.localPosition.y;
		int limitX = 4;
		float spaceY = 280.0f;
		// Indexed by i % 4, so columns run left to right for remainders 1, 2, 3, 0: -375, -125,
		// 125, 375. Slot numbers therefore fill each row from the left.
		float[] spaceX = new float[]{ 375.0f, -375.0f, -125.0f, 125.0f};
		
		//植物(見本小麦のみ先頭に表示)
		FarmSetting.RealPlantData[] plantDataList = FarmSetting.GetPlantListForShop();
		foreach(FarmSetting.RealPlantData plantData in plantDataList){
			if(plantData.id != "Wheat" || plantData.number != 3){ //見本小麦以外は後で
				continue;
			}
			i++;
			UnityEngine.Transform listTF;
			// Cards are pooled by name. List_i is reused if it already exists under listParent,
			// and is otherwise cloned from the template, so the slot number and the clone name
			// stay in step across rebuilds.
			if( listParent.Find( "List_" + i ) ){
				listTF = listParent.Find( "List_" + i );
			}else{
				// Instantiate returns an Object. The cast gives the GameObject whose transform
				// becomes this slot's card.
				listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
				listTF.name = "List_" + i;
				// Reparenting through transform.parent keeps the world transform, which can change
				// the clone's local scale, so the scale is reset to 1 right after.
				listTF.parent = listParent;
				listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
			}
			// Only pooled cards join listTFList, so only they take part in the scroll visibility
			// pass.
			listTFList.Add( listTF );
			float X = spaceX[i%limitX];
			float Y = limitY - ((i-1)/limitX)*spaceY;
			listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
			
			// Activated explicitly because a fresh clone starts inactive and a reused card was
			// hidden at the start of this method.
			listTF.gameObject.SetActive(true);
			//Iconを初期状態に
			listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_Shop";
			//猫を消す
			listTF.Find("WalkCatBase").gameObject.SetActive(false);
			//商品画像セット
			listTF.Find("Image").GetComponent<UISprite>().spriteName = plantData.id;
			// Icon, cat, Image and both price buttons are reset on every reuse. A pooled card may
			// last have shown a walk cat with Image hidden, or a different currency.
			listTF.Find("Image").gameObject.SetActive(true);
			//金額セット
			listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", plantData.price);
			// Both price labels get the same number, and only the button matching buyableType is
			// shown. An item whose type is neither gold nor dia shows no price button at all.
			listTF.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", plantData.price);
			listTF.Find("Gold").gameObject.SetActive(plantData.buyableType == "gold");
			listTF.Find("Dia").gameObject.SetActive(plantData.buyableType == "dia");
			//押されたら
			FarmSetting.RealPlantData Value_copy = plantData;
			ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBuyPlantPopup( Value_copy );
			} );
			ClickEvent.SetOnClickEvent(listTF.Find("Dia"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBuyPlantPopup( Value_copy );
			} );
		}
		
		//はじめてのトレイン
		if( UserData.Farm_GetTrainLevel() == 0 ){
			i++;
			// Resolved once here. The click handlers below capture this reference and reuse it to
			// fill and open the popup.
			L2_LayoutController loadedPopup = L2_LayoutController.GetLayout("Popup_FarmShop_FirstStation");
			// If the farm has reached the level for station 1, the card's button opens the buy
			// popup with the station-1 price. Otherwise it opens the NoBuy popup, whose OK button
			// is wired here to close it.
			if( UserData.Farm_GetFarmLevel() >= FarmSetting.stationBuyableFarmLevel[1] ){
				ClickEvent.SetOnClickEvent(Find("Scroll/FirstTrain/FarmShop_List_ButtonGoldBase"), () => {
					// The flag is cleared here because this popup is opened directly from the
					// card, with no opener method to reset it.
					antiDoubleClick = false;
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					loadedPopup.FindUILabel( "Alpha/Contents/Gold/Label" ).text = string.Format( "{0:#,0}", FarmSetting.stationPrice[1] );
					loadedPopup.GetComponent<PopupController>().OpenPopup();
				}, UIButtonMessage.Trigger.OnClick);
			}else{
				ClickEvent.SetOnClickEvent(Find("Scroll/FirstTrain/FarmShop_List_ButtonGoldBase"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					L2_LayoutController.GetLayout("Popup_FarmShop_FirstStationNoBuy").GetComponent<PopupController>().OpenPopup();
				}, UIButtonMessage.Trigger.OnClick);
				ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_FarmShop_FirstStationNoBuy").Find("Alpha/Contents/ButtonOK"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					L2_LayoutController.GetLayout("Popup_FarmShop_FirstStationNoBuy").GetComponent<PopupController>().ClosePopup();
				}, UIButtonMessage.Trigger.OnClick);
			}
			// The card always shows stationPrice[1], the price of the first station.
			FindUILabel("Scroll/FirstTrain/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", FarmSetting.stationPrice[1] );
			FindTransform("Scroll/FirstTrain").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
			// The handler reads the station level when pressed, so at level 0 it charges
			// stationPrice[1], matching the label. After payment it raises the station level. On
			// reaching level 1 it also sets the train to level 1, with a restart time of the
			// current Unix time plus 60 seconds.
			ClickEvent.SetOnClickEvent(loadedPopup.Find("Alpha/Contents/Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( FarmSetting.stationPrice[UserData.Farm_GetStationLevel()+1] ) ){
					// Short on gold: the shortage popup appears and this popup closes. The flag
					// stays set until the card button clears it on the next open.
					GlobalLayoutController.ViewGoldTarinaiPopup();
					loadedPopup.GetComponent<PopupController>().ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0 - FarmSetting.stationPrice[UserData.Farm_GetStationLevel()+1] );//金支払い
				UserData.Farm_SetStationLevel( UserData.Farm_GetStationLevel()+1 );
				if( UserData.Farm_GetStationLevel() == 1 ){ //トレインを1にしたのと同時
					UserData.Farm_SetTrainRestartTime( com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() + 60 );
					UserData.Farm_SetTrainLevel( 1 );
				}
				// The rebuild hides this card, because the train level is no longer 0 after a
				// successful purchase.
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_0005_", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);//購入音
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				loadedPopup.GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick);
		}else{
			Hide("Scroll/FirstTrain");
		}
		
		//ファームレベルアップは表示しない
		Hide("Scroll/FarmLV");
		
		//メインショップレベル変更
		Hide("Scroll/MainShopLV");
		
		//ステーション変更
		if( UserData.Farm_GetStationLevel() >= 3 || UserData.Farm_GetTrainLevel() == 0 ){
			Hide("Scroll/StationLV");
		}else{
			// Shown only once the farm level reaches the next station's threshold. Inside this
			// branch that condition already holds, so the gold button is the visible one and the
			// Kakucho button is hidden. Example: at station level 1, key 2 supplies the sprite
			// Station2, the farm-level label and the price.
			if( UserData.Farm_GetFarmLevel() >= FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel()+1] ){
				i++;
				FindUISprite("Scroll/StationLV/Image").spriteName = "Station" + ( UserData.Farm_GetStationLevel() + 1 );
				FindUILabel("Scroll/StationLV/Label").text = "牧場LV." + FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel()+1];
				FindUILabel("Scroll/StationLV/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", FarmSetting.stationPrice[UserData.Farm_GetStationLevel()+1] );
				Find("Scroll/StationLV/FarmShop_List_ButtonGoldBase").SetActive( UserData.Farm_GetFarmLevel() >= FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel()+1] );
				Find("Scroll/StationLV/FarmShop_List_ButtonKakuchoDia").SetActive( UserData.Farm_GetFarmLevel() < FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel()+1] );
				ClickEvent.SetOnClickEvent(Find("Scroll/StationLV/FarmShop_List_ButtonKakuchoDia"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenStationLevelPopup();
				}, UIButtonMessage.Trigger.OnClick);
				ClickEvent.SetOnClickEvent(Find("Scroll/StationLV/FarmShop_List_ButtonGoldBase"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenStationLevelPopup();
				}, UIButtonMessage.Trigger.OnClick);
				// Placed at the current slot with the same grid formula as the pooled cards, so
				// fixed and pooled cards interleave without gaps.
				FindTransform("Scroll/StationLV").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
				Show("Scroll/StationLV");
			}else{
				Hide("Scroll/StationLV");
			}
		}
		//トレイン変更
		if( UserData.Farm_GetTrainLevel() >= 3 || UserData.Farm_GetTrainLevel() == 0 ){
			Hide("Scroll/TrainLV");
		}else{
			// Shown only once the farm level reaches the next train's threshold. At train level 2,
			// key 3 supplies the sprite Train3, the label and the price.
			if( UserData.Farm_GetFarmLevel() >= FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel()+1] ){
				i++;
				FindUISprite("Scroll/TrainLV/Image").spriteName = "Train" + ( UserData.Farm_GetTrainLevel() + 1 );
				FindUILabel("Scroll/TrainLV/Label").text = "牧場LV." + FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel()+1];
				FindUILabel("Scroll/TrainLV/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", FarmSetting.trainPrice[UserData.Farm_GetTrainLevel()+1] );
				Find("Scroll/TrainLV/FarmShop_List_ButtonGoldBase").SetActive( UserData.Farm_GetFarmLevel() >= FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel()+1] );
				Find("Scroll/TrainLV/FarmShop_List_ButtonKakuchoDia").SetActive( UserData.Farm_GetFarmLevel() < FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel()+1] );
				ClickEvent.SetOnClickEvent(Find("Scroll/TrainLV/FarmShop_List_ButtonKakuchoDia"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenTrainLevelPopup();
				}, UIButtonMessage.Trigger.OnClick);
				ClickEvent.SetOnClickEvent(Find("Scroll/TrainLV/FarmShop_List_ButtonGoldBase"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenTrainLevelPopup();
				}, UIButtonMessage.Trigger.OnClick);
				FindTransform("Scroll/TrainLV").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
				Show("Scroll/TrainLV");
			}else{
				Hide("Scroll/TrainLV");
			}
		}
		
		//巨大きのこ牧場建設
		if( ! UserData.Farm_IsBigMashroomEnable( 1 ) && UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[1] ){
			i++;
			FindUILabel("Scroll/BigMashroom/Label").text = "牧場LV." + BigMashroomSetting.buyableFarmLevel[1];
			FindUILabel("Scroll/BigMashroom/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", BigMashroomSetting.price[1] );
			Find("Scroll/BigMashroom/FarmShop_List_ButtonGoldBase").SetActive( UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[1] );
			Find("Scroll/BigMashroom/FarmShop_List_ButtonKakuchoDia").SetActive( UserData.Farm_GetFarmLevel() < BigMashroomSetting.buyableFarmLevel[1] );
			ClickEvent.SetOnClickEvent(Find("Scroll/BigMashroom/FarmShop_List_ButtonKakuchoDia"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 1 );
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/BigMashroom/FarmShop_List_ButtonGoldBase"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 1 );
			}, UIButtonMessage.Trigger.OnClick );
			FindTransform("Scroll/BigMashroom").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
			Show("Scroll/BigMashroom");
		}else{
			Hide("Scroll/BigMashroom");
		}
		
		//巨大たけのこ牧場建設
		if( ! UserData.Farm_IsBigMashroomEnable( 2 ) && UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[2] ){
			i++;
			FindUILabel("Scroll/BigBambooShoot/Label").text = "牧場LV." + BigMashroomSetting.buyableFarmLevel[2];
			FindUILabel("Scroll/BigBambooShoot/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", BigMashroomSetting.price[2] );
			Find("Scroll/BigBambooShoot/FarmShop_List_ButtonGoldBase").SetActive( UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[2] );
			Find("Scroll/BigBambooShoot/FarmShop_List_ButtonKakuchoDia").SetActive( UserData.Farm_GetFarmLevel() < BigMashroomSetting.buyableFarmLevel[2] );
			ClickEvent.SetOnClickEvent(Find("Scroll/BigBambooShoot/FarmShop_List_ButtonKakuchoDia"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 2 );
			}, UIButtonMessage.Trigger.OnClick );
			ClickEvent.SetOnClickEvent(Find("Scroll/BigBambooShoot/FarmShop_List_ButtonGoldBase"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 2 );
			}, UIButtonMessage.Trigger.OnClick );
			FindTransform("Scroll/BigBambooShoot").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
			Show("Scroll/BigBambooShoot");
		}else{
			Hide("Scroll/BigBambooShoot");
		}
		
		//Shop
		{
			// First shop pass: every entry whose buyableType is not dia. The diamond entries get
			// cards in a later pass near the end of the grid.
			FarmSetting.RealShopData[] shopDataList = FarmSetting.GetShopListForShop();
			foreach(FarmSetting.RealShopData shopData in shopDataList){
				if(shopData.buyableType == "dia"){
					continue;
				}
				i++;
				UnityEngine.Transform listTF;
				if( listParent.Find( "List_" + i ) ){
					listTF = listParent.Find( "List_" + i );
				}else{
					listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
					listTF.name = "List_" + i;
					listTF.parent = listParent;
					listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				}
				listTFList.Add( listTF );
				float X = spaceX[i%limitX];
				float Y = limitY - ((i-1)/limitX)*spaceY;
				listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
				
				listTF.gameObject.SetActive(true);
				//Iconを初期状態に
				listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_Shop";
				//猫を消す
				listTF.Find("WalkCatBase").gameObject.SetActive(false);
				//商品画像セット
				listTF.Find("Image").GetComponent<UISprite>().spriteName = shopData.id + ( shopData.level == 1 ? string.Empty : "_" + shopData.level );
				listTF.Find("Image").gameObject.SetActive(true);
				//金額セット
				listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", shopData.price);
				listTF.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", shopData.price);
				listTF.Find("Gold").gameObject.SetActive(shopData.buyableType == "gold");
				listTF.Find("Dia").gameObject.SetActive(shopData.buyableType == "dia");
				//押されたら
				FarmSetting.RealShopData Value_copy = shopData;
				ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyShopPopup( Value_copy );
				} );
				ClickEvent.SetOnClickEvent(listTF.Find("Dia"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyShopPopup( Value_copy );
				} );
			}
		}
		
		//ShopVer2
		{
			// Each ShopVer2 entry is resolved by its key into current data. Entries at max level
			// (nextLevel 0) and entries not yet buyable get no card and use no slot.
			System.Collections.Generic.Dictionary<string, ShopVer2Setting.ShopVer2SettingBase> settingList = ShopVer2Setting.GetSettingList();
			//必要データをRealShopVer2Dataで取得
			foreach( System.Collections.Generic.KeyValuePair< string, ShopVer2Setting.ShopVer2SettingBase> pair in settingList ){
				// Per-key data for the player's current level: the next level, its price and
				// bonus, the shop image, and whether it can be bought now.
				ShopVer2Setting.RealShopVer2Data realShop2Data = ShopVer2Setting.GetRealData( pair.Key );
				if( realShop2Data.nextLevel == 0 ){//最大レベルなら飛ばす
				}else{
					if( ! realShop2Data.isBuyable ){//レベルが足りないなら飛ばす
						continue;
					}
					i++;
					UnityEngine.Transform listTF;
					if( listParent.Find( "List_" + i ) ){
						listTF = listParent.Find( "List_" + i );
					}else{
						listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
						listTF.name = "List_" + i;
						listTF.parent = listParent;
						listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
					}
					listTFList.Add( listTF );
					float X = spaceX[i%limitX];
					float Y = limitY - ((i-1)/limitX)*spaceY;
					listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
					
					listTF.gameObject.SetActive(true);
					//Iconを初期状態に
					listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_Shop2";
					//猫を消す
					listTF.Find("WalkCatBase").gameObject.SetActive(false);
					//商品画像セット
					listTF.Find("Image").GetComponent<UISprite>().spriteName = realShop2Data.imageNameForShop;
					listTF.Find("Image").gameObject.SetActive(true);
					//金額セット
					listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", realShop2Data.nextLevelPrice);
					// ShopVer2 upgrades are always paid in gold here, so only the gold button is
					// shown and wired. The Dia label is left untouched.
					listTF.Find("Gold").gameObject.SetActive(true);
					listTF.Find("Dia").gameObject.SetActive(false);
					//押されたら
					ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
						Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
						// realShop2Data is declared inside the loop body, so each lambda keeps the
						// entry of its own card.
						OpenBuyShop2Popup( realShop2Data );
					} );
				}
			}
		}
		
		//植物(見本小麦以外)
		foreach(FarmSetting.RealPlantData plantData in plantDataList){
			if(plantData.id == "Wheat" && plantData.number == 3){ //見本小麦
				continue;
			}
			i++;
			UnityEngine.Transform listTF;
			if( listParent.Find( "List_" + i ) ){
				listTF = listParent.Find( "List_" + i );
			}else{
				listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
				listTF.name = "List_" + i;
				listTF.parent = listParent;
				listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
			}
			listTFList.Add( listTF );
			float X = spaceX[i%limitX];
			float Y = limitY - ((i-1)/limitX)*spaceY;
			listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
			
			listTF.gameObject.SetActive(true);
			//Iconを初期状態に
			listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_Shop";
			//猫を消す
			listTF.Find("WalkCatBase").gameObject.SetActive(false);
			//商品画像セット
			listTF.Find("Image").GetComponent<UISprite>().spriteName = plantData.id;
			listTF.Find("Image").gameObject.SetActive(true);
			//金額セット
			listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", plantData.price);
			listTF.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", plantData.price);
			listTF.Find("Gold").gameObject.SetActive(plantData.buyableType == "gold");
			listTF.Find("Dia").gameObject.SetActive(plantData.buyableType == "dia");
			//押されたら
			FarmSetting.RealPlantData Value_copy = plantData;
			ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBuyPlantPopup( Value_copy );
			} );
			ClickEvent.SetOnClickEvent(listTF.Find("Dia"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBuyPlantPopup( Value_copy );
			} );
		}
		
		{//歩きねこ
			// Every cat the setting returns for the shop gets a card. No ownership or level filter
			// is applied in this method.
			WalkCatSetting.RealWalkCatData[] walkCatDataList = WalkCatSetting.GetWalkCatListForShop();
			
			foreach( WalkCatSetting.RealWalkCatData walkCatData in walkCatDataList){
				i++;
				UnityEngine.Transform listTF;
				if( listParent.Find( "List_" + i ) ){
					listTF = listParent.Find( "List_" + i );
				}else{
					listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
					listTF.name = "List_" + i;
					listTF.parent = listParent;
					listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				}
				listTFList.Add( listTF );
				float X = spaceX[i%limitX];
				float Y = limitY - ((i-1)/limitX)*spaceY;
				listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
				
				listTF.gameObject.SetActive(true);
				//Iconを初期状態に
				listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_CelebCat";
				//猫画像セット
				listTF.Find("WalkCatBase").GetComponent<WalkCatController>().ShopMode( walkCatData );
				listTF.Find("WalkCatBase").gameObject.SetActive(true);
				listTF.Find("Image").gameObject.SetActive(false);
				//金額セット
				listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", walkCatData.price);
				listTF.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", walkCatData.price);
				listTF.Find("Gold").gameObject.SetActive(walkCatData.buyableType == "gold");
				listTF.Find("Dia").gameObject.SetActive(walkCatData.buyableType == "dia");
				//押されたら
				WalkCatSetting.RealWalkCatData Value_copy = walkCatData;
				ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyCatPopup( Value_copy );
				} );
				ClickEvent.SetOnClickEvent(listTF.Find("Dia"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyCatPopup( Value_copy );
				} );
			}
		}
		
		//巨大セレブきのこ牧場建設
		if( ! UserData.Farm_IsBigMashroomEnable( 3 ) && UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[3] ){
			i++;
			FindUILabel("Scroll/BigSerebuMushroom/Label").text = "牧場LV." + BigMashroomSetting.buyableFarmLevel[3];
			FindUILabel("Scroll/BigSerebuMushroom/FarmShop_List_ButtonGoldBase/Label").text = string.Format( "{0:#,0}", BigMashroomSetting.price[3] );
			FindUILabel("Scroll/BigSerebuMushroom/FarmShop_List_ButtonKakuchoDia/Label").text = string.Format( "{0:#,0}", BigMashroomSetting.price[3] );
			Find("Scroll/BigSerebuMushroom/FarmShop_List_ButtonGoldBase").SetActive( BigMashroomSetting.buyType[3] == "gold" );
			Find("Scroll/BigSerebuMushroom/FarmShop_List_ButtonKakuchoDia").SetActive( BigMashroomSetting.buyType[3] != "gold" );
			ClickEvent.SetOnClickEvent(Find("Scroll/BigSerebuMushroom/FarmShop_List_ButtonKakuchoDia"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 3 );
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/BigSerebuMushroom/FarmShop_List_ButtonGoldBase"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
				OpenBigMashroomBuyPopup( 3 );
			}, UIButtonMessage.Trigger.OnClick );
			FindTransform("Scroll/BigSerebuMushroom").localPosition = new UnityEngine.Vector3( spaceX[i%limitX], limitY - ((i-1)/limitX)*spaceY, 0f );
			Show("Scroll/BigSerebuMushroom");
		}else{
			Hide("Scroll/BigSerebuMushroom");
		}
		
		{//ダイヤで買うショップ品
			// Same shop array as the earlier pass, now only the dia entries, so diamond shops come
			// after everything else. Here the sprite is the bare id, with no level suffix.
			FarmSetting.RealShopData[] shopDataList = FarmSetting.GetShopListForShop();
			foreach(FarmSetting.RealShopData shopData in shopDataList){
				if(shopData.buyableType != "dia"){
					continue;
				}
				i++;
				UnityEngine.Transform listTF;
				if( listParent.Find( "List_" + i ) ){
					listTF = listParent.Find( "List_" + i );
				}else{
					listTF = (UnityEngine.Object.Instantiate( listBase ) as UnityEngine.GameObject).transform;
					listTF.name = "List_" + i;
					listTF.parent = listParent;
					listTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				}
				listTFList.Add( listTF );
				float X = spaceX[i%limitX];
				float Y = limitY - ((i-1)/limitX)*spaceY;
				listTF.localPosition = new UnityEngine.Vector3( X, Y, 0 );
				
				listTF.gameObject.SetActive(true);
				//Iconを初期状態に
				listTF.Find("Icon").GetComponent<UISprite>().spriteName = "FarmShop_ListIcon_Shop";
				//猫を消す
				listTF.Find("WalkCatBase").gameObject.SetActive(false);
				//商品画像セット
				listTF.Find("Image").GetComponent<UISprite>().spriteName = shopData.id;
				listTF.Find("Image").gameObject.SetActive(true);
				//金額セット
				listTF.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", shopData.price);
				listTF.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", shopData.price);
				listTF.Find("Gold").gameObject.SetActive(shopData.buyableType == "gold");
				listTF.Find("Dia").gameObject.SetActive(shopData.buyableType == "dia");
				//押されたら
				FarmSetting.RealShopData Value_copy = shopData;
				ClickEvent.SetOnClickEvent(listTF.Find("Gold"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyShopPopup( Value_copy );
				} );
				ClickEvent.SetOnClickEvent(listTF.Find("Dia"), () => {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);
					OpenBuyShopPopup( Value_copy );
				} );
			}
		}
		
		//解禁するものが全くなければ
		if( i == 0 ){
			//最終段ならば完成イメージを表示する
			if( UserData.Farm_GetFarmLevel() == FarmSetting.MaxFarmLevel ){
				// i still being 0 means no section produced a card. At FarmSetting.MaxFarmLevel
				// the NoItem panel shows image 2, and below it shows image 1.
				FindUISprite("Scroll/NoItem/Image").spriteName = "NoItem_Image2";
			}else{
				FindUISprite("Scroll/NoItem/Image").spriteName = "NoItem_Image1";
			}
			Show("Scroll/NoItem");
		}else{
			Hide("Scroll/NoItem");
		}
	}
	
	//牧場LVアップで解禁するポップアップを開く。
	private void OpenNewItemPopup() {
		// Fills the farm-level-up popup with one icon per thing unlocked at the current farm
		// level, then opens it. Old icons under NewItemParent are destroyed first. New ones are
		// cloned from NewItemBase in a fixed order: train, station, big building, cats, shops,
		// then plants. That order decides their positions.
		PopupController popup = L2_LayoutController.GetLayout("Popup_FarmLvUp").GetComponent<PopupController>();
		UnityEngine.Transform contents = L2_LayoutController.GetLayout("Popup_FarmLvUp").FindTransform("Alpha/Contents");
		
		//NewItemをすべて削除
		int itemCount = contents.Find( "NewItemParent" ).childCount;
		System.Collections.Generic.List<UnityEngine.GameObject> deleteItem = new System.Collections.Generic.List<UnityEngine.GameObject>();
		for(int i=0;i<itemCount;i++){
			deleteItem.Add( contents.Find( "NewItemParent" ).GetChild(i).gameObject );
		}
		foreach(UnityEngine.GameObject obj in deleteItem){
			UnityEngine.Object.Destroy( obj );
		}
		
		//表示用テーブル作り
		//ベースオブジェクト(アクティブ表示OFFの値がコピーされるため注意)
		UnityEngine.GameObject NewBase = (contents.Find("NewItemBase")).gameObject;
		NewBase.SetActive(false);
		System.Collections.Generic.List<UnityEngine.Transform> setItemList = new System.Collections.Generic.List<UnityEngine.Transform>();
		
		//トレイン
		if( FarmSetting.trainBuyableFarmLevel.ContainsValue( UserData.Farm_GetFarmLevel() ) ){
			foreach(System.Collections.Generic.KeyValuePair<int, int> pair in FarmSetting.trainBuyableFarmLevel){
				if( pair.Value != UserData.Farm_GetFarmLevel() ){
					continue;
				}
				// Clones start inactive because the template was switched off above. Each is shown
				// only after its parts are set.
				UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
				UnityEngine.Transform objTF = obj.transform;
				objTF.parent = contents.Find("NewItemParent");
				objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				objTF.Find("WalkCatBase").gameObject.SetActive(false);
				objTF.Find("Label").gameObject.SetActive(false);
				// Icon name is Train plus the key, so key 2 gives Train2. The text label is hidden
				// for this kind.
				objTF.Find("Icon").GetComponent<UISprite>().spriteName = "Train" + pair.Key;
				objTF.gameObject.SetActive(true);
				
				setItemList.Add( objTF );
				break;
			}
		}
		//ステーション
		if( FarmSetting.stationBuyableFarmLevel.ContainsValue( UserData.Farm_GetFarmLevel() ) ){
			foreach(System.Collections.Generic.KeyValuePair<int, int> pair in FarmSetting.stationBuyableFarmLevel){
				if( pair.Value != UserData.Farm_GetFarmLevel() ){
					continue;
				}
				UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
				UnityEngine.Transform objTF = obj.transform;
				objTF.parent = contents.Find("NewItemParent");
				objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				objTF.Find("WalkCatBase").gameObject.SetActive(false);
				objTF.Find("Label").gameObject.SetActive(false);
				// Same pattern as the train: key 3 gives the sprite Station3.
				objTF.Find("Icon").GetComponent<UISprite>().spriteName = "Station" + pair.Key;
				objTF.gameObject.SetActive(true);
				
				setItemList.Add( objTF );
				break;
			}
		}
		//巨大きのこ牧場
		if( BigMashroomSetting.buyableFarmLevel.ContainsValue( UserData.Farm_GetFarmLevel() ) ){
			foreach(System.Collections.Generic.KeyValuePair<int, int> pair in BigMashroomSetting.buyableFarmLevel){
				if( pair.Value != UserData.Farm_GetFarmLevel() ){
					continue;
				}
				UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
				UnityEngine.Transform objTF = obj.transform;
				objTF.parent = contents.Find("NewItemParent");
				objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
				objTF.Find("WalkCatBase").gameObject.SetActive(false);
				// Big buildings show a fixed text label instead of an icon. The label is the same
				// whichever key matched.
				objTF.Find("Label").GetComponent<UILabel>().text = "巨大きのこ";
				objTF.Find("Icon").gameObject.SetActive(false);
				objTF.gameObject.SetActive(true);
				
				setItemList.Add( objTF );
				break;
			}
		}
		//ねこ
		string[] newCatList = WalkCatSetting.GetNewCatAtFarmLevel( UserData.Farm_GetFarmLevel() );
		foreach( string id in newCatList ){
			UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
			UnityEngine.Transform objTF = obj.transform;
			objTF.parent = contents.Find("NewItemParent");
			objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
			objTF.Find("WalkCatBase").GetComponent<WalkCatController>().ShopMode( WalkCatSetting.GetRealWalkCatData(id) );
			objTF.Find("WalkCatBase").gameObject.SetActive(true);
			objTF.Find("Label").gameObject.SetActive(false);
			objTF.Find("Icon").gameObject.SetActive(false);
			objTF.gameObject.SetActive(true);
			
			setItemList.Add( objTF );
		}
		//ショップ(ショップ扱い)
		string[] newShopList = FarmSetting.GetNewShopAtFarmLevel( UserData.Farm_GetFarmLevel() );
		foreach( string id in newShopList ){
			UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
			UnityEngine.Transform objTF = obj.transform;
			objTF.parent = contents.Find("NewItemParent");
			objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
			objTF.Find("WalkCatBase").gameObject.SetActive(false);
			objTF.Find("Label").gameObject.SetActive(false);
			objTF.Find("Icon").GetComponent<UISprite>().spriteName = id;
			objTF.gameObject.SetActive(true);
			
			setItemList.Add( objTF );
		}
		//植物
		System.Collections.Generic.Dictionary<string, int> newPlantList = FarmSetting.GetNewPlantAtFarmLevel( UserData.Farm_GetFarmLevel() );
		foreach(System.Collections.Generic.KeyValuePair<string, int> pair in newPlantList){
			UnityEngine.GameObject obj = (UnityEngine.Object.Instantiate( NewBase ) as UnityEngine.GameObject);
			UnityEngine.Transform objTF = obj.transform;
			objTF.parent = contents.Find("NewItemParent");
			objTF.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
			objTF.Find("WalkCatBase").gameObject.SetActive(false);
			objTF.Find("Label").GetComponent<UILabel>().text = "×" + pair.Value;
			objTF.Find("Icon").GetComponent<UISprite>().spriteName = pair.Key;
			objTF.gameObject.SetActive(true);
			
			setItemList.Add( objTF );
		}
		//位置設定
		switch(setItemList.Count){
		case 1:
			setItemList[0].localPosition = new UnityEngine.Vector3( 0f, 30f, 0f );
			break;
		case 2:
			setItemList[0].localPosition = new UnityEngine.Vector3( -100f, 30, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( 100f, 30f, 0f );
			break;
		case 3:
			setItemList[0].localPosition = new UnityEngine.Vector3( -170f, 30, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( 0f, 30f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 170f, 30f, 0f );
			break;
		case 4:
			setItemList[0].localPosition = new UnityEngine.Vector3( -240f, 30, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( -80f, 30f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 80f, 30f, 0f );
			setItemList[3].localPosition = new UnityEngine.Vector3( 240f, 30f, 0f );
			break;
		case 5:
			setItemList[0].localPosition = new UnityEngine.Vector3( -170f, 87, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( 0f, 87f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 170f, 87f, 0f );
			setItemList[3].localPosition = new UnityEngine.Vector3( -100f, -73, 0f );
			setItemList[4].localPosition = new UnityEngine.Vector3( 100f, -73f, 0f );
			break;
		case 6:
			setItemList[0].localPosition = new UnityEngine.Vector3( -170f, 87, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( 0f, 87f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 170f, 87f, 0f );
			setItemList[3].localPosition = new UnityEngine.Vector3( -170f, -73, 0f );
			setItemList[4].localPosition = new UnityEngine.Vector3( 0f, -73f, 0f );
			setItemList[5].localPosition = new UnityEngine.Vector3( 170f, -73f, 0f );
			break;
		case 7:
			setItemList[0].localPosition = new UnityEngine.Vector3( -240f, 87, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( -80f, 87f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 80f, 87f, 0f );
			setItemList[3].localPosition = new UnityEngine.Vector3( 240f, 87f, 0f );
			setItemList[4].localPosition = new UnityEngine.Vector3( -170f, -73, 0f );
			setItemList[5].localPosition = new UnityEngine.Vector3( 0f, -73f, 0f );
			setItemList[6].localPosition = new UnityEngine.Vector3( 170f, -73f, 0f );
			break;
		case 8:
			setItemList[0].localPosition = new UnityEngine.Vector3( -240f, 87, 0f );
			setItemList[1].localPosition = new UnityEngine.Vector3( -80f, 87f, 0f );
			setItemList[2].localPosition = new UnityEngine.Vector3( 80f, 87f, 0f );
			setItemList[3].localPosition = new UnityEngine.Vector3( 240f, 87f, 0f );
			setItemList[4].localPosition = new UnityEngine.Vector3( -240f, -73, 0f );
			setItemList[5].localPosition = new UnityEngine.Vector3( -80f, -73f, 0f );
			setItemList[6].localPosition = new UnityEngine.Vector3( 80f, -73f, 0f );
			setItemList[7].localPosition = new UnityEngine.Vector3( 240f, -73f, 0f );
			break;
		}
		
		//イベント
		ClickEvent.SetOnClickEvent(contents.Find("FarmLvUpPopup_ButtonOK"), () => {
			// The OK handler only closes the popup. It is set again on each call.
			popup.ClosePopup();
		} );
		
		//解禁リストを描画
		popup.OpenPopup();
	}
	
	//メインショップレベルアップウィンドウ
	private void OpenMainShopLevelPopup() {
		// Opens the main shop upgrade popup for the next level, capped at 3. If the farm level has
		// reached that level's threshold, the gold panel shows the price and pays at once.
		// Otherwise the diamond panel shows the required farm level and the current diamond count,
		// and its button pays mainShopLevelUpDiaPrice instead.
		antiDoubleClick = false;//二重参照防止
		if( UserData.Farm_GetMainShopLevel() >= 3 ){
			return;
		}
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_MainShop").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_MainShop").FindTransform("Alpha/Contents");
		// Sprite for the next level, so at level 1 this is MainShop2.
		contents.Find("ShopImage").GetComponent<UISprite>().spriteName = "MainShop" + (UserData.Farm_GetMainShopLevel() + 1);
		//状態よってデザイン変更
		if( UserData.Farm_GetFarmLevel() >= FarmSetting.mainShopBuyableFarmLevel[UserData.Farm_GetMainShopLevel() + 1] ){
			//金額表示
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", FarmSetting.mainShopPrice[UserData.Farm_GetMainShopLevel() + 1]);
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				// The price is looked up again at press time from the level at that moment, not
				// from when the popup opened.
				if( ! UserData.IsGoldBuyable( FarmSetting.mainShopPrice[UserData.Farm_GetMainShopLevel() + 1] ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				// Gold is taken by passing the negative price to UpGoldCount, before the level is
				// raised.
				UserData.UpGoldCount( 0 - FarmSetting.mainShopPrice[UserData.Farm_GetMainShopLevel() + 1] );//金支払い
				UserData.Farm_SetMainShopLevel( UserData.Farm_GetMainShopLevel() + 1 );
				// Rebuilds the grid so the new level is reflected before the popup closes.
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Dia/Label").GetComponent<UILabel>().text = "牧場LV." + FarmSetting.mainShopBuyableFarmLevel[UserData.Farm_GetMainShopLevel() + 1];
			// The diamond panel shows the farm level needed for the gold price next to the current
			// diamond balance.
			contents.Find("Dia/Now").GetComponent<UILabel>().text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			//DIAで買うボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				MainShopLevelUpDia();
			});
		}
		// The popup opens only after one panel and its button are fully set up.
		popup.OpenPopup();
	}

	/// <summary>
	/// Diamond path for the main shop upgrade. After the flag check and a local IsBuyable check, it
	/// stores a retry action, shows the connecting overlay and calls UseStone with the tag
	/// MainShopLevelUp. The level rises only in the success callback, which also rebuilds the grid,
	/// hides the overlay and closes the popup.
	/// </summary>
	private void MainShopLevelUpDia() {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( mainShopLevelUpDiaPrice ) ) {
			// With too few diamonds, the shortage popup appears, the upgrade popup stays open and
			// the flag stays set, so further presses do nothing until the popup is reopened.
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		// Stored before the server call so the server-error view can rerun the purchase. The retry
		// clears the flag first, or the repeated call would return at once.
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			MainShopLevelUpDia();
		};
		GlobalLayoutController.ViewConnecting();
		// UseStone takes the amount, a success callback, a failure callback and five strings. The
		// first string is the purchase tag, and item purchases pass an id in the second.
		MelvaviaStone.UseStone( mainShopLevelUpDiaPrice, () => {
			UserData.Farm_SetMainShopLevel( UserData.Farm_GetMainShopLevel() + 1 );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			// The connecting overlay is hidden only on success. On failure the server-error view
			// takes over, and the stored retry can run the whole method again.
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_MainShop").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "MainShopLevelUp", string.Empty, string.Empty, string.Empty, string.Empty );
	}

	/// <summary>
	/// Station upgrade popup, capped at level 3, on the shared Popup_FarmShop_Station layout with
	/// the station title sprite. It writes the bonus and arrival texts into the gold panel and
	/// copies them into the diamond panel, so both panels read the same. The panel choice follows
	/// the same farm-level rule as the main shop.
	/// </summary>
	private void OpenStationLevelPopup() {
		antiDoubleClick = false;//二重参照防止
		if( UserData.Farm_GetStationLevel() >= 3 ){
			return;
		}
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_Station").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_Station").FindTransform("Alpha/Contents");
		contents.Find("Title").GetComponent<UISprite>().spriteName = "FarmShop_Popup_StationImage1";
		contents.Find("StationImage").GetComponent<UISprite>().spriteName = "Station" + (UserData.Farm_GetStationLevel() + 1);
		// Bonus text for the next station level: a stationBonus of 10 gives a line ending in
		// 10%UP.
		contents.Find("Gold/Gold").GetComponent<UILabel>().text = "牧場収入" + FarmSetting.stationBonus[UserData.Farm_GetStationLevel() + 1] + "%UP";
		contents.Find("Gold/Time").GetComponent<UILabel>().text = 0 + "時間で到着";
		contents.Find("Dia/Gold").GetComponent<UILabel>().text = contents.Find("Gold/Gold").GetComponent<UILabel>().text;
		contents.Find("Dia/Time").GetComponent<UILabel>().text = contents.Find("Gold/Time").GetComponent<UILabel>().text;
		//状態よってデザイン変更
		if( UserData.Farm_GetFarmLevel() >= FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel() + 1] ){
			//金額表示
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", FarmSetting.stationPrice[UserData.Farm_GetStationLevel() + 1]);
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				// Price and level are read at press time from the current station level.
				if( ! UserData.IsGoldBuyable( FarmSetting.stationPrice[UserData.Farm_GetStationLevel() + 1] ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0 - FarmSetting.stationPrice[UserData.Farm_GetStationLevel() + 1] );//金支払い
				UserData.Farm_SetStationLevel( UserData.Farm_GetStationLevel() + 1 );
				// On the first station, the train also starts at level 1, with its restart time
				// set to the current Unix time plus 86400 seconds.
				if( UserData.Farm_GetStationLevel() == 1 ){ //トレインを1にしたのと同時
					UserData.Farm_SetTrainRestartTime( com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() + 86400 );
					UserData.Farm_SetTrainLevel( 1 );
				}
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_0005_", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);//購入音
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Dia/Label").GetComponent<UILabel>().text = "牧場LV." + FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel() + 1];
			contents.Find("Dia/Now").GetComponent<UILabel>().text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			//DIAで買うボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				StationLevelUpDia();
			});
		}
		popup.OpenPopup();
	}
	/// <summary>
	/// Diamond path for the station, with the same flow as MainShopLevelUpDia and the tag
	/// StationLevelUp. The success callback raises only the station level.
	/// </summary>
	private void StationLevelUpDia() {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( stationLevelUpDiaPrice ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			StationLevelUpDia();
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( stationLevelUpDiaPrice, () => {
			UserData.Farm_SetStationLevel( UserData.Farm_GetStationLevel() + 1 );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_0005_", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);//購入音
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_Station").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "StationLevelUp", string.Empty, string.Empty, string.Empty, string.Empty );
	}

	/// <summary>
	/// Train version of the station popup on the same layout. The title and image switch to train
	/// sprites, so whichever of the two openers ran last decides what the shared layout shows.
	/// </summary>
	private void OpenTrainLevelPopup() {
		antiDoubleClick = false;//二重参照防止
		if( UserData.Farm_GetTrainLevel() >= 3 ){
			return;
		}
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_Station").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_Station").FindTransform("Alpha/Contents");
		contents.Find("Title").GetComponent<UISprite>().spriteName = "FarmShop_Popup_TrainImage1";
		contents.Find("StationImage").GetComponent<UISprite>().spriteName = "Train" + (UserData.Farm_GetTrainLevel() + 1);
		// Bonus text for the next train level, taken from trainBonus with key trainLevel + 1.
		contents.Find("Gold/Gold").GetComponent<UILabel>().text = "牧場収入" + FarmSetting.trainBonus[UserData.Farm_GetTrainLevel() + 1] + "%UP";
		contents.Find("Gold/Time").GetComponent<UILabel>().text = 0 + "時間で到着";
		contents.Find("Dia/Gold").GetComponent<UILabel>().text = contents.Find("Gold/Gold").GetComponent<UILabel>().text;
		contents.Find("Dia/Time").GetComponent<UILabel>().text = contents.Find("Gold/Time").GetComponent<UILabel>().text;
		//状態よってデザイン変更
		if( UserData.Farm_GetFarmLevel() >= FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel() + 1] ){
			//金額表示
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", FarmSetting.trainPrice[UserData.Farm_GetTrainLevel() + 1]);
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( FarmSetting.trainPrice[UserData.Farm_GetTrainLevel() + 1] ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0 - FarmSetting.trainPrice[UserData.Farm_GetTrainLevel() + 1] );//金支払い
				// Raises the train level by one. The rebuild then moves the train card to the next
				// level, or hides it at level 3.
				UserData.Farm_SetTrainLevel( UserData.Farm_GetTrainLevel() + 1 );
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_0005_", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);//購入音
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Dia/Label").GetComponent<UILabel>().text = "牧場LV." + FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel() + 1];
			contents.Find("Dia/Now").GetComponent<UILabel>().text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			//DIAで買うボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				TrainLevelUpDia();
			});
		}
		popup.OpenPopup();
	}
	/// <summary>
	/// Diamond path for the train, with the same flow and the tag TrainLevelUp. It closes the
	/// shared station popup on success.
	/// </summary>
	private void TrainLevelUpDia() {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( trainLevelUpDiaPrice ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			TrainLevelUpDia();
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( trainLevelUpDiaPrice, () => {
			UserData.Farm_SetTrainLevel( UserData.Farm_GetTrainLevel() + 1 );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_0005_", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);//購入音
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_Station").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "TrainLevelUp", string.Empty, string.Empty, string.Empty, string.Empty );
	}
	
	//巨大きのこ牧場購入ウィンドウ
	private void OpenBigMashroomBuyPopup( int bigMushroomNumber ) {
		// Opens the buy popup for big building 1, 2 or 3. Only these three numbers set the image
		// and name, and any other number leaves the previous content. The panel comes from buyType
		// for that number: gold shows the price and pays at once, and anything else shows the
		// diamond panel, whose button runs BigMashroomBuyDia.
		antiDoubleClick = false;//二重参照防止
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_BigMashroom").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_BigMashroom").FindTransform("Alpha/Contents");
		//種類によって変化する情報
		if( bigMushroomNumber == 1 ) {
			contents.Find("Image").gameObject.SetActive(true);
			contents.Find("Image").GetComponent<UISprite>().spriteName = "BigMushroom";
			contents.Find("Name").GetComponent<UILabel>().text = "巨大きのこ牧場";
		}else if( bigMushroomNumber == 2 ) {
			contents.Find("Image").gameObject.SetActive(true);
			contents.Find("Image").GetComponent<UISprite>().spriteName = "BigBambooShoot";
			contents.Find("Name").GetComponent<UILabel>().text = "巨大たけのこ牧場";
		}else if( bigMushroomNumber == 3 ) {
			contents.Find("Image").gameObject.SetActive(true);
			contents.Find("Image").GetComponent<UISprite>().spriteName = "BigSerebuMushroom";
			contents.Find("Name").GetComponent<UILabel>().text = "巨大セレブきのこ牧場";
		}
		//購入判定がGoldかDiaか求める。
		if( BigMashroomSetting.buyType[bigMushroomNumber] == "gold" ){
			//金額表示
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", BigMashroomSetting.price[bigMushroomNumber]);
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( BigMashroomSetting.price[bigMushroomNumber] ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0 - BigMashroomSetting.price[bigMushroomNumber] );//金支払い
				// Marks this building as owned, so the rebuild drops its card from the grid.
				UserData.Farm_SetBigMashroomEnable( bigMushroomNumber, true );
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Dia/Label").GetComponent<UILabel>().text = "牧場LV." + BigMashroomSetting.buyableFarmLevel[bigMushroomNumber];
			contents.Find("Dia/Now").GetComponent<UILabel>().text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			// In this popup the diamond button itself carries the price label.
			contents.Find("Dia/Button/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", BigMashroomSetting.price[bigMushroomNumber]);
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			//DIAで買うボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				// bigMushroomNumber is a parameter captured by the lambda, so each open binds the
				// number it was called with.
				BigMashroomBuyDia( bigMushroomNumber );
			});
		}
		popup.OpenPopup();
	}
	/// <summary>
	/// Diamond path for a big building. It reads the price once from the table and sends the tag
	/// BigMashroom plus the number, so building 3 sends BigMashroom3.
	/// </summary>
	private void BigMashroomBuyDia(int bigMushroomNumber) {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		int price = BigMashroomSetting.price[bigMushroomNumber];
		if( ! MelvaviaStone.IsBuyable( price ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			BigMashroomBuyDia( bigMushroomNumber );
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( price, () => {
			UserData.Farm_SetBigMashroomEnable( bigMushroomNumber, true );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_BigMashroom").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "BigMashroom" + bigMushroomNumber, string.Empty, string.Empty, string.Empty, string.Empty );
	}

	//歩きねこ購入ウィンドウ
	private void OpenBuyCatPopup(WalkCatSetting.RealWalkCatData Value) {
		// Walk cat buy popup. It shows the cat in shop mode with its name, then the gold or
		// diamond panel chosen by buyableType.
		antiDoubleClick = false;//二重参照防止
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirmCat").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirmCat").FindTransform("Alpha/Contents");

		//フェードアウト・インの入れ物確保
		popup.alphaSpriteRenderers = new System.Collections.Generic.List<UnityEngine.SpriteRenderer>();
		// A new list replaces the popup's fade targets on each open, so only this cat's image and
		// shadow renderers fade along with the popup.
		popup.alphaSpriteRenderers.Add(contents.Find("WalkCatBase/CatImage").GetComponent<UnityEngine.SpriteRenderer>());
		popup.alphaSpriteRenderers.Add(contents.Find("WalkCatBase/Shadow").GetComponent<UnityEngine.SpriteRenderer>());
		//猫画像表示設定
		contents.Find("WalkCatBase").GetComponent<WalkCatController>().ShopMode( Value );
		contents.Find("WalkCatBase").gameObject.SetActive(true);
		//名称設定
		contents.Find("Name").GetComponent<UILabel>().text = Value.name;
		//購入判定がGoldかDiaか求める。
		if( Value.buyableType == "gold" ){
			//金額表示
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( Value.price ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0L - Value.price );//金支払い
				// Ownership is a flag keyed by cat id, and the rebuild reflects it.
				UserData.Farm_SetWalkCatFlag( Value.id, true );
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			contents.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			// The diamond panel shows the price and the current balance at the moment the popup
			// opens.
			contents.Find("Dia/NowDia").GetComponent<UILabel>().text = "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			//DIAで買うボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				BuyDiaWalkCat( Value );
			});
		}
		//購入ウィンドウを描画
		popup.OpenPopup();
	}
	/// <summary>
	/// Diamond path for a walk cat. The price is cast to int for the stone calls, and the cat id is
	/// sent with the tag BuyWalkCat.
	/// </summary>
	private void BuyDiaWalkCat(WalkCatSetting.RealWalkCatData Value) {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( (int)Value.price ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			BuyDiaWalkCat( Value );
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( (int)Value.price, () => {
			UserData.Farm_SetWalkCatFlag( Value.id, true );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirmCat").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "BuyWalkCat", Value.id, string.Empty, string.Empty, string.Empty );
	}

	//植物購入ウィンドウ
	private void OpenBuyPlantPopup(FarmSetting.RealPlantData Value) {
		// Plant buy popup on the shared Popup_FarmShop_BuyConfirm layout. It hides the cat, shows
		// the plant sprite and name, and writes a harvest-time text. The panel again follows
		// buyableType.
		antiDoubleClick = false;//二重参照防止
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").FindTransform("Alpha/Contents");
		//植物ならばそのまんま
		contents.Find("WalkCatBase").gameObject.SetActive(false);
		contents.Find("Image").gameObject.SetActive(true);
		contents.Find("Image").GetComponent<UISprite>().spriteName = Value.id;
		contents.Find("Name").GetComponent<UILabel>().text = Value.name;
		// Times under 60 are shown in seconds. From 60 up they are divided by 60 and truncated, so
		// 150 gives 2 minutes and 59 gives 59 seconds.
		if( Value.growFinishTime < 60 ) {
			contents.Find("Text").GetComponent<UILabel>().text = Value.growFinishTime + "秒で収穫可能";
		}else{
			contents.Find("Text").GetComponent<UILabel>().text = (int)(Value.growFinishTime / 60.0f) + "分で収穫可能";
		}
		contents.Find("GetGold").GetComponent<UILabel>().text = string.Empty;
		contents.Find("FarmShop_PopupImage1").gameObject.SetActive(true);
		contents.Find("FarmShop_PopupImage2").gameObject.SetActive(false);
		// Positions and visibility are set on every open because the shop popup reuses this layout
		// with a different set of parts shown.
		contents.Find("FarmShop_PopupImage1").localPosition = new UnityEngine.Vector3( 120f, 0f, 0f );
		contents.Find("Text").localPosition = new UnityEngine.Vector3( -100f, -63f, 0f );
		
		//購入判定がGoldかDiaか求める。
		if( Value.buyableType == "gold" ){
			//金額表示
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( Value.price ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0L - Value.price );//金支払い
				// A bought plant is set to level 1 under its id and number.
				UserData.Farm_SetPlantLevel( Value.id, Value.number, 1 );
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			contents.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			//処理
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				BuyDiaPlant( Value );
			});
		}
		popup.OpenPopup();
	}
	/// <summary>
	/// Diamond path for a plant. The extra argument is id_number, so id Wheat with number 3 sends
	/// Wheat_3.
	/// </summary>
	private void BuyDiaPlant(FarmSetting.RealPlantData Value) {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( (int)Value.price ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			BuyDiaPlant( Value );
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( (int)Value.price, () => {
			UserData.Farm_SetPlantLevel( Value.id, Value.number, 1 );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "BuyPlant", Value.id + "_" + Value.number, string.Empty, string.Empty, string.Empty );
	}

	//ショップ購入ウィンドウ
	private void OpenBuyShopPopup(FarmSetting.RealShopData Value) {
		// Shop buy popup on the same layout as plants. It clears the text fields and hides both
		// decorative images the plant popup may have left on.
		antiDoubleClick = false;//二重参照防止
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").FindTransform("Alpha/Contents");
		//ショップの表示
		contents.Find("WalkCatBase").gameObject.SetActive(false);
		contents.Find("Image").gameObject.SetActive(true);
		// Same sprite rule as the grid: level 1 uses the bare id, and higher levels add _ and the
		// level.
		contents.Find("Image").GetComponent<UISprite>().spriteName = Value.id + ( Value.level == 1 ? string.Empty : "_" + Value.level );
		contents.Find("Name").GetComponent<UILabel>().text = Value.name;
		contents.Find("Text").GetComponent<UILabel>().text = string.Empty;
		contents.Find("GetGold").GetComponent<UILabel>().text = string.Empty;
		contents.Find("FarmShop_PopupImage1").gameObject.SetActive(false);
		contents.Find("FarmShop_PopupImage2").gameObject.SetActive(false);
		
		//購入判定がGoldかDiaか求める。
		if( Value.buyableType == "gold" ){
			//金額表示
			contents.Find("Gold").gameObject.SetActive(true);
			contents.Find("Dia").gameObject.SetActive(false);
			contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			//購入ボタンのイベント
			ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
				if( antiDoubleClick ){ return; } //二重参照防止
				antiDoubleClick = true;
				if( ! UserData.IsGoldBuyable( Value.price ) ) {
					GlobalLayoutController.ViewGoldTarinaiPopup();
					popup.ClosePopup();
					return;
				}
				UserData.UpGoldCount( 0L - Value.price );//金支払い
				// Sets the shop to this entry's level and marks its present box as not opened.
				UserData.Farm_SetShopLevel( Value.id, Value.level );
				UserData.Farm_SetOpenedShopPresentBox( Value.id, false );
				SetImage();
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
				popup.ClosePopup();
			});
		}else{
			//DIA説明表示
			contents.Find("Gold").gameObject.SetActive(false);
			contents.Find("Dia").gameObject.SetActive(true);
			contents.Find("Dia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.price);
			//処理
			ClickEvent.SetOnClickEvent(contents.Find("Dia/Button"), () => {
				BuyDiaShop( Value );
			});
		}
		popup.OpenPopup();
	}

	//ショップ２購入ウィンドウ
	private void OpenBuyShop2Popup(ShopVer2Setting.RealShopVer2Data Value) {
		// ShopVer2 upgrade popup, gold only. It shows the next bonus as + value %, so 5 shows +5%,
		// and picks the effect sprite from Shop2Popup_Text_ plus nextBonusType. A purchase sets
		// the shop to nextLevel and resets its present box flag.
		antiDoubleClick = false;//二重参照防止
		PopupController popup                   = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirmShop2").GetComponent<PopupController>();
		UnityEngine.Transform contents          = L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirmShop2").FindTransform("Alpha/Contents");
		//ショップの表示
		contents.Find("Image").gameObject.SetActive(true);
		contents.Find("Image").GetComponent<UISprite>().spriteName = Value.imageNameForShop;
		contents.Find("Label").GetComponent<UILabel>().text = "+" + Value.nextBonusValue + "%";
		contents.Find("Effective").GetComponent<UISprite>().spriteName = "Shop2Popup_Text_" + Value.nextBonusType;
		//通貨表示
		contents.Find("Gold").gameObject.SetActive(true);
		contents.Find("Gold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", Value.nextLevelPrice);
		ClickEvent.SetOnClickEvent(contents.Find("Gold/Button"), () => {
			if( antiDoubleClick ){ return; } //二重参照防止
			antiDoubleClick = true;
			if( ! UserData.IsGoldBuyable( Value.nextLevelPrice ) ) {
				GlobalLayoutController.ViewGoldTarinaiPopup();
				popup.ClosePopup();
				return;
			}
			UserData.UpGoldCount( 0L - Value.nextLevelPrice );//金支払い
			// The level set comes from the data captured when the popup opened, not from a fresh
			// lookup.
			UserData.Farm_SetShop2Level( Value.id, Value.nextLevel );
			UserData.Farm_SetOpenedShop2PresentBox( Value.id, false );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			popup.ClosePopup();
		});
		popup.OpenPopup();
	}

	/// <summary>
	/// Diamond path for a dia shop entry. Success sets the shop level to 1 and closes the shared
	/// buy popup.
	/// </summary>
	private void BuyDiaShop(FarmSetting.RealShopData Value) {
		if( antiDoubleClick ){ return; } //二重参照防止
		antiDoubleClick = true;
		if( ! MelvaviaStone.IsBuyable( (int)Value.price ) ) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			BuyDiaShop( Value );
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.UseStone( (int)Value.price, () => {
			UserData.Farm_SetShopLevel( Value.id, 1 );
			SetImage();
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_fukatu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			Sound.PlaySEAutoChannel(Asset.Load("SE_okaiage_charlotte", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 0.7f);
			GlobalLayoutController.HideConnecting();
			L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").GetComponent<PopupController>().ClosePopup();
		}, () => {
			GlobalLayoutController.ViewServerError();
		}, "BuyPlant", Value.id, string.Empty, string.Empty, string.Empty );
	}
	
	//リスト位置によってアクティブ状態を変える
	private void ListPositionActive() {
		// Counts the wait down by the frame time, and runs the pass only once the wait reaches
		// zero.
		listPositionActiveCheckWait -= UnityEngine.Time.deltaTime;
		if( listPositionActiveCheckWait > 0f ) {
			return;
		}
		listPositionActiveCheckWait = 0.1f;
		
		//一定値越えたら消す
		int count = 0;
		// Each pooled card stays active only while its y plus the scroll container's y lies
		// strictly between -1400 and 800. A card at y -900 shows with the scroll at 0 (sum -900)
		// and hides once the scroll reaches -600 (sum -1500).
		foreach( UnityEngine.Transform tf in listTFList ){
			count++;
			if( count == listTFList.Count ){ break; }
			if( tf.localPosition.y + scrollTF.localPosition.y < 800f
				&& tf.localPosition.y + scrollTF.localPosition.y > -1400f
			){
				tf.gameObject.SetActive(true);
			}else{
				tf.gameObject.SetActive(false);
			}
		}
	}
}
