/*
 * Runs the character shop screen. Initialize binds the header and popup buttons to scene or layout
 * changes. OnActiveLayout refreshes the stone count, the shop buttons and the card grid each time
 * the screen is shown. SetImage builds one card per character offered for the current weekday, and
 * a card's buy button leads through OpenBuyPopup to BuyGoldChara or BuyDiaChara, which call
 * UserData.NewGirlGet and rebuild the grid. Loop counts restTime down each frame, and
 * UpdateRestTime writes it to the header and to every card label collected by SetListImage. The
 * static antiDoubleClick flag is cleared when a confirmation popup opens and set on the first
 * confirm, so one request runs per opening.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_AddCharacter : L2_LayoutController
{
	/// <summary>
	/// Static, so it is shared by all instances. OpenBuyPopup and GachaPopup clear it, the first
	/// confirm in BuyGoldChara, BuyDiaChara or GetGacha sets it, and a server-error retry clears it
	/// again.
	/// </summary>
	static bool antiDoubleClick = false;
	/// <summary>
	/// Purchase confirmation popup, cached in Initialize. OpenBuyPopup fills it and the buy methods
	/// close it, so Initialize must run before any card is tapped.
	/// </summary>
	PopupController popup;
	/// <summary>
	/// Seconds left until the next day boundary. OnActiveLayout sets it and Loop counts it down,
	/// never below zero.
	/// </summary>
	float restTime;

	/// <summary>
	/// Read-only pass-through to Gacha.gachaPrice, used for both the popup label and the stone
	/// check in GetGacha.
	/// </summary>
	public static int gachaPrice
	{
		get { return Gacha.gachaPrice; }
	}

	public override void Initialize ()
	{
		popup = GetLayout ("Popup_CharaBuyConfirm").GetComponent<PopupController> ();


		// 戻るボタンを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/PowerUp_HeaderButtonBack"), delegate {
	
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("FarmScene", string.Empty, false);
		}, UIButtonMessage.Trigger.OnClick);

		// パーティ編成ボタンを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/PowerUp_ButtonMemberEdit"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout ("Layout_MemberEdit");

		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/CharaShop_Button_Ex"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout ("Layout_AddExCharacter");

		}, UIButtonMessage.Trigger.OnClick);

		// ファーム商店ボタンを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Button_FarmShop_g"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("ShopScene", "Layout_FarmShop", false);

		}, UIButtonMessage.Trigger.OnClick);

		// 合戦商店ボタンを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Button_BattleShop_g"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("ShopScene", "Layout_BattleShop", false);

		}, UIButtonMessage.Trigger.OnClick);

		// 討伐商店ボタンを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Button_RaidBossShop_g"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("ShopScene", "Layout_RaidBossShop", false);

		}, UIButtonMessage.Trigger.OnClick);

		// ダイヤ購入ボタンを押した時の処理

		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/ShopTop_DiaPlus"), delegate {
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("ShopScene", "Layout_BuyDia", false);
		}, UIButtonMessage.Trigger.OnClick);

		// This button and ShopTop_DiaPlus both open Layout_BuyDia in ShopScene.
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Shop_ButtonDiaBuy"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene ("ShopScene", "Layout_BuyDia", false);

		}, UIButtonMessage.Trigger.OnClick);

		// ハテナを押した時の処理
		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Button_Hatena"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout ("Popup_AboutStatus").GetComponent<PopupController>().OpenPopup ();

		}, UIButtonMessage.Trigger.OnClick);

		// 購入完了ポップアップのボタンを押した時の処理
		ClickEvent.SetOnClickEvent (GetLayout ("Popup_CharaBuyDone").Find ("Alpha/Contents/CharaShop_Popup_ButtonCharaEdit"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout ("Layout_MemberEdit");

		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/CharaShop_Hatena"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout ("Popup_AboutRestTime").GetComponent<PopupController>().OpenPopup ();
		
		}, UIButtonMessage.Trigger.OnClick);


		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/GachaBanner/ButtonGoLineup"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			Control.ChangeScene ("GachaScene",string.Empty,false);

		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/GachaBanner/ButtonGoHisatsuHelp"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			
			Control.ChangeScene ("GachaScene","Layout_HisatsuHelp",false);
			
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent (Find ("Scroll/Header/GachaBanner/ButtonDia3200"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			GachaPopup();
		}, UIButtonMessage.Trigger.OnClick);

		// Confirm button of the popup opened by GachaPopup; repeat taps are ignored by the guard
		// in GetGacha.
		ClickEvent.SetOnClickEvent (GetLayout("Popup_GachaConf").Find ("Alpha/Contents/PopupButton"), delegate {
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			
			GetGacha();
		}, UIButtonMessage.Trigger.OnClick);

	}


	public override void OnActiveLayout ()
	{
		GlobalLayoutController.SetHeaderActive (true);
		GlobalLayoutController.SetBottomButtonActive(true);

		// Unix time is shifted by nine hours before taking the remainder, so the day boundary
		// falls at midnight UTC+9. If 82,800 seconds of that shifted day have passed, restTime is
		// 86,400 - 82,800 = 3,600. It is computed only on activation; Loop just counts down from
		// it.
		restTime = 24 * 60 * 60 - (com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime () + 9 * 60 * 60) % (24 * 60 * 60);

		FindUILabel ("Scroll/Header/DiaCount").text = string.Format ("{0:#,0}", MelvaviaStone.currentStoneCount);

		Sound.PlayBGM_Farm ();

		// SetImage writes DiaCount again and rebuilds the card grid and restTimeLabelList.
		SetImage ();


		// Each shop button is shown only when IsBottomOpen returns true for its number; otherwise
		// its Hatena counterpart is shown in its place.
		if (GlobalLayoutController.IsBottomOpen (6)) {
			Show ("Scroll/Header/Button_BattleShop_g");
			Hide ("Scroll/Header/Button_BattleShop_Hatena");
		} else {
			Hide ("Scroll/Header/Button_BattleShop_g");
			Show ("Scroll/Header/Button_BattleShop_Hatena");
		}

		if (GlobalLayoutController.IsBottomOpen (4)) {
			Show ("Scroll/Header/Button_RaidBossShop_g");
			Hide ("Scroll/Header/Button_RaidBossShop_Hatena");
		} else {
			Hide ("Scroll/Header/Button_RaidBossShop_g");
			Show ("Scroll/Header/Button_RaidBossShop_Hatena");
		}

		//ガチャラインナップ
		if (UserData.GetGacha6Count () == 0) {
			// GachaImage2 is visible only while GetGacha6Count returns zero.
			Show("Scroll/Header/GachaBanner/GachaImage2");
		}
		else {
			Hide("Scroll/Header/GachaBanner/GachaImage2");
		}
	}


	public override void Loop ()
	{
		// At zero the value is held there, and nothing here rebuilds the grid, so a new day's
		// lineup appears only after the next OnActiveLayout.
		restTime -= Time.deltaTime;

		if (restTime < 0) {
			restTime = 0;
		}

		UpdateRestTime ();
	}


	public override void OnLeaveLayout ()
	{
		// Sets two static GirlManager fields to -1 each time this layout is left.
		GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
		GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	}


	void SetImage ()
	{
		FindUILabel ("Scroll/Header/DiaCount").text = string.Format ("{0:#,0}", MelvaviaStone.currentStoneCount);

		// Recreated on each rebuild, so UpdateRestTime touches only the labels of cards filled in
		// this pass.
		restTimeLabelList = new List<UILabel> ();

		// その日のトレードを取得
		GirlSetting.RealGirlData[] realGirlDataArray = GirlSetting.GetAddCharacterList ((int)com.dornetro.unityLibraries.L2.LGS.Time.GetDateTime ().DayOfWeek);
		
		// ListBase is a hidden template; each card is a clone of it under ListParent.
		GameObject listBase = Find ("Scroll/ListBase");
		
		listBase.SetActive (false);
		
		Transform parent = FindTransform ("Scroll/ListParent");
		// All existing cards are hidden first, so cards left from a longer earlier list stay
		// hidden; only indexes reached by the loop are shown again.
		Control.SetChildrenActive (parent.gameObject, false);
		
		float baseY = listBase.transform.localPosition.y;
		
		// Three columns 300 units apart and rows 430 units apart.
		int listCol = 3;
		float listWidth = 300 * listCol;
		float listHeight = 430;
		
		int realGirlDataIndex = 0;
		
		Transform list;
		
		foreach (GirlSetting.RealGirlData realGirlData in realGirlDataArray) {
			// Incremented before use, so card names and grid positions are 1-based: List_1, List_2
			// and so on.
			realGirlDataIndex++;
			
			// Existing clones are reused by name. A new one is cloned from the template only the
			// first time an index is needed, with its scale reset to 1.
			if (parent.Find ("List_" + realGirlDataIndex)) {
				list = parent.Find ("List_" + realGirlDataIndex);
			} else {
				list = ((GameObject)Instantiate (listBase)).transform;
				list.name = "List_" + realGirlDataIndex;
				list.parent = parent;
				list.localScale = new Vector3 (1, 1, 1);
			}
			
			// listCol / 2 is integer division (1), so columns sit at x = -300, 0 and 300. For the
			// fifth card, (5-1)%3 = 1 gives x = 0 and (5-1)/3 = 1 gives y = baseY - 430, the
			// middle of the second row.
			float x = -listWidth / listCol * (listCol / 2) + (listWidth / listCol) * ((realGirlDataIndex - 1) % listCol);
			float y = baseY - (((realGirlDataIndex - 1) / listCol) * listHeight);

			list.localPosition = new Vector3 (x, y, 0);
			
			list.gameObject.SetActive (true);
			
			SetListImage (list, realGirlData);
		}
	}

	
	List<UILabel> restTimeLabelList = new List<UILabel> ();


	void SetListImage (Transform listObject, GirlSetting.RealGirlData realGirlData)
	{
		listObject.Find ("Camera18/Name").GetComponent<UILabel> ().text = realGirlData.name;

		// The still Image and Sprite are hidden; the card shows the SsSprite animation taken from
		// the "<imageFileName>_wait_ssa" asset.
		listObject.Find ("GirlImage/Image").gameObject.SetActive (false);
		listObject.Find ("GirlImage/Sprite").gameObject.SetActive (false);

		//ssaのロード
		listObject.Find ("GirlImage/SSImage").GetComponent<SsSprite> ().Animation = 
			(Asset.Load (realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;


		// isBigCharacter puts the figure at y 67 instead of 56.
		if (realGirlData.isBigCharacter) {
			listObject.Find ("GirlImage").localPosition = new Vector3 (0, 67, 0);
		}
		else {
			listObject.Find ("GirlImage").localPosition = new Vector3 (0, 56, 0);
		}

		listObject.Find ("GirlImage/Image").localPosition = new Vector3 (0,realGirlData.positionAdjust.y, 0);

		listObject.Find ("Camera18/Status/Attack").GetComponent<UILabel> ().text = string.Format ("{0:#,0}",realGirlData.attackPerSecond);
		// absenceTimeSecond / 60 is integer division, so the remainder is dropped: 150 seconds
		// shows as 2.
		listObject.Find ("Camera18/Status/Absence").GetComponent<UILabel> ().text = realGirlData.absenceTimeSecond / 60 + "分";
		listObject.Find ("Camera18/Status/Item").GetComponent<UILabel> ().text = realGirlData.dropItemRank;

		// Rank sprites are "PowerUp_ListRank_" plus the rank value; dropItemRank serves as both
		// label text and sprite suffix.
		listObject.Find ("Camera18/Status/AttackRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
		listObject.Find ("Camera18/Status/AbsenceRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.absenceTimeRank;
		listObject.Find ("Camera18/Status/ItemRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.dropItemRank;

		listObject.Find ("Camera18/Status/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber (realGirlData.absenceTimeSecond/60);

		// Only the button for the price type stays active, but both buttons get handlers below and
		// both lead to OpenBuyPopup.
		if (realGirlData.priceType == GirlSetting.FirstPriceType.Dia) {
			listObject.Find ("CharaShop_ButtonDia/Label").GetComponent<UILabel> ().text = string.Format ("{0:#,0}", realGirlData.price);

			listObject.Find ("UnBuyable").gameObject.SetActive (false);
			listObject.Find ("CharaShop_ButtonDia").gameObject.SetActive (true);
			listObject.Find ("CharaShop_ButtonGold").gameObject.SetActive (false);
		} else {
			listObject.Find ("CharaShop_ButtonGold/Label").GetComponent<UILabel> ().text = string.Format ("{0:#,0}", realGirlData.price);

			listObject.Find ("UnBuyable").gameObject.SetActive (false);
			listObject.Find ("CharaShop_ButtonDia").gameObject.SetActive (false);
			listObject.Find ("CharaShop_ButtonGold").gameObject.SetActive (true);
		}

		ClickEvent.SetOnClickEvent (listObject.Find ("CharaShop_ButtonDia"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			OpenBuyPopup (realGirlData);
		});

		ClickEvent.SetOnClickEvent (listObject.Find ("CharaShop_ButtonGold"), delegate {

			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			OpenBuyPopup (realGirlData);
		});

		// Each card's RestTime label is collected so UpdateRestTime can write the shared countdown
		// into it.
		restTimeLabelList.Add (listObject.Find ("RestTime").GetComponent<UILabel> ());
	}

	void OpenBuyPopup (GirlSetting.RealGirlData realGirlData)
	{
		// Clearing the flag here re-enables the confirm button for this opening; the buy methods
		// set it again on the first tap.
		antiDoubleClick = false;
		
		Transform contents = popup.FindTransform ("Alpha/Contents");
		
		// Each opening gives the popup a new list holding only its girl SpriteRenderer.
		popup.alphaSpriteRenderers = new List<SpriteRenderer> ();
		popup.alphaSpriteRenderers.Add (contents.Find ("GirlImage/Sprite").GetComponent<SpriteRenderer> ());
		
		contents.Find ("Name").GetComponent<UILabel> ().text = realGirlData.name;

		//画像の上が切れるのを防止
		UISprite uiSprite = contents.Find ("GirlImage/Image").GetComponent<UISprite> ();
		
		// The popup shows a still frame: the atlas comes from the
		// "UIGirlTexture_<imageFileName>_Prefab" asset, and the sprite is frame
		// "<imageFileName>_wait0000" sized by MakePixelPerfect.
		uiSprite.atlas = (Asset.Load ("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
		uiSprite.spriteName = realGirlData.imageFileName + "_wait0000";
		
		uiSprite.MakePixelPerfect ();
		
		contents.Find ("GirlImage/Image").gameObject.SetActive (true);
		contents.Find ("GirlImage/Sprite").gameObject.SetActive (false);
		
		contents.Find ("Status/Attack").GetComponent<UILabel> ().text = string.Format ("{0:#,0}",realGirlData.attackPerSecond);
		contents.Find ("Status/Absence").GetComponent<UILabel> ().text = realGirlData.absenceTimeSecond / 60 + "分";
		contents.Find ("Status/Item").GetComponent<UILabel> ().text = realGirlData.dropItemRank;
		
		contents.Find ("Status/AttackRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
		contents.Find ("Status/AbsenceRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.absenceTimeRank;
		contents.Find ("Status/ItemRank").GetComponent<UISprite> ().spriteName = "PowerUp_ListRank_" + realGirlData.dropItemRank;
		
		// Absence minutes are drawn one sprite per digit. The tens, hundreds and thousands sprites
		// start hidden, and the units sprite always shows.
		contents.Find ("Status/AbsenceNumbers/Number_10").gameObject.SetActive (false);
		contents.Find ("Status/AbsenceNumbers/Number_100").gameObject.SetActive (false);
		contents.Find ("Status/AbsenceNumbers/Number_1000").gameObject.SetActive (false);
		
		int absenceMin = realGirlData.absenceTimeSecond / 60;
		
		contents.Find ("Status/AbsenceNumbers/Number_1").GetComponent<UISprite> ().spriteName = "Absence_Number_" + (absenceMin % 10);
		
		// The digit group moves right by 8 units for each extra digit. For 125 minutes the sprites
		// read 1, 2, 5 and the group ends at x 16.
		contents.Find ("Status/AbsenceNumbers").localPosition = new Vector3 (0, 0, 0);
		
		if (absenceMin >= 10) {
			contents.Find ("Status/AbsenceNumbers/Number_10").GetComponent<UISprite> ().spriteName = "Absence_Number_" + (absenceMin / 10 % 10);
			contents.Find ("Status/AbsenceNumbers/Number_10").gameObject.SetActive (true);
			
			contents.Find ("Status/AbsenceNumbers").localPosition = new Vector3 (8, 0, 0);
		}
		
		if (absenceMin >= 100) {
			contents.Find ("Status/AbsenceNumbers/Number_100").GetComponent<UISprite> ().spriteName = "Absence_Number_" + (absenceMin / 100 % 10);
			contents.Find ("Status/AbsenceNumbers/Number_100").gameObject.SetActive (true);
			
			contents.Find ("Status/AbsenceNumbers").localPosition = new Vector3 (16, 0, 0);
		}
		
		if (absenceMin >= 1000) {
			contents.Find ("Status/AbsenceNumbers/Number_1000").GetComponent<UISprite> ().spriteName = "Absence_Number_" + (absenceMin / 1000 % 100);
			contents.Find ("Status/AbsenceNumbers/Number_1000").gameObject.SetActive (true);
			
			contents.Find ("Status/AbsenceNumbers").localPosition = new Vector3 (24, 0, 0);
		}
		
		
		
		// The single confirm button is rebound on every opening to the current character and
		// currency, and the matching currency icon is shown.
		if (realGirlData.priceType == GirlSetting.FirstPriceType.Dia) {
			contents.Find ("CharaShop_Popup_Dia").gameObject.SetActive (true);
			contents.Find ("CharaShop_Popup_Gold").gameObject.SetActive (false);
			
			//ダイヤの時のイベント追加
			ClickEvent.SetOnClickEvent (contents.Find ("CharaShop_Popup_Button"), delegate {
				
				Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				
				BuyDiaChara (realGirlData);
			});
		} else {
			contents.Find ("CharaShop_Popup_Dia").gameObject.SetActive (false);
			contents.Find ("CharaShop_Popup_Gold").gameObject.SetActive (true);
			
			
			//ゴールドの時のイベント追加
			ClickEvent.SetOnClickEvent (contents.Find ("CharaShop_Popup_Button"), delegate {
				
				Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				
				BuyGoldChara (realGirlData);
			});
		}
		
		contents.Find ("Price").GetComponent<UILabel> ().text = string.Format ("{0:#,0}",realGirlData.price);
		
		popup.OpenPopup ();
	}
	
	/// <summary>
	/// The popup closes at once. If gold is short, the method stops with antiDoubleClick still set
	/// until OpenBuyPopup clears it.
	/// </summary>
	void BuyGoldChara (GirlSetting.RealGirlData realGirlData)
	{
		if (antiDoubleClick) {
			return;
		}
		
		antiDoubleClick = true;
		
		popup.ClosePopup ();
		
		if (! UserData.IsGoldBuyable(realGirlData.price) ) {
			// ゴールドがたりないポップアップを表示させて終了
			GlobalLayoutController.ViewGoldTarinaiPopup ();
			return;
		}
		
		// The character is added, then the price is deducted as a negative amount, then SetImage
		// rebuilds the grid and restTimeLabelList.
		UserData.NewGirlGet (realGirlData.girlId);
		UserData.UpGoldCount (0 - realGirlData.price);
		
		SetImage ();
		
		Sound.PlaySEAutoChannel (Asset.Load ("SE_kyouka_issyoni", typeof(AudioClip)) as AudioClip);

		GetLayout ("Popup_CharaBuyDone").GetComponent<PopupController> ().OpenPopup ();
	}

	/// <summary>
	/// Unlike the gold path, the character is added only in UseStone's success callback.
	/// </summary>
	void BuyDiaChara (GirlSetting.RealGirlData realGirlData)
	{
		if (antiDoubleClick) {
			return;
		}
		
		antiDoubleClick = true;
		
		// When stones are short, the popup closes and antiDoubleClick stays set until the next
		// OpenBuyPopup.
		if (! MelvaviaStone.IsBuyable(realGirlData.price))
		{
			GlobalLayoutController.ViewDiaTarinaiPopup ();
			popup.ClosePopup ();
			return;
		}
		
		// Stored before the request so the server-error flow can retry. The retry clears the guard
		// and re-enters with the same character, repeating the stone check.
		GlobalLayoutController.serverErrorRetryAction = delegate {
			antiDoubleClick = false;								
			BuyDiaChara (realGirlData);
		};
		
		GlobalLayoutController.ViewConnecting ();	
		
		// Along with the price, UseStone receives "normalChara" and the girl id.
		MelvaviaStone.UseStone (realGirlData.price, delegate { //成功
			
			popup.ClosePopup ();
			
			GlobalLayoutController.HideConnecting ();
			
			Sound.PlaySEAutoChannel (Asset.Load ("SE_kyouka_issyoni", typeof(AudioClip)) as AudioClip);
			
			UserData.NewGirlGet (realGirlData.girlId);
			
			GetLayout ("Popup_CharaBuyDone").GetComponent<PopupController> ().OpenPopup ();
			
			SetImage ();
		}, delegate { //失敗
			
			// On failure only the confirmation popup closes; ViewServerError follows, and the
			// retry action stored above is the way back in.
			popup.ClosePopup ();
			
			GlobalLayoutController.ViewServerError ();
			
		}, "normalChara", realGirlData.girlId);
	}
	
	//restTime

	void UpdateRestTime ()
	{
		// Truncated to whole seconds: 5,025 gives "1時間23分", 125 gives "2分5秒" and 45 gives "45秒".
		int num = (int)restTime;
		
		if (num >= 3600) {
			FindUILabel ("Scroll/Header/CharaShop_Image2/Label").text = num / 3600 + "時間" + (num % 3600 / 60) + "分";
		} else if (num >= 60) {
			FindUILabel ("Scroll/Header/CharaShop_Image2/Label").text = num / 60 + "分" + (num % 60) + "秒";
		} else {
			FindUILabel ("Scroll/Header/CharaShop_Image2/Label").text = num + "秒";
		}
		
	
		// The header label is read back after being written above, so every card shows the same
		// countdown with its prefix.
		foreach(UILabel uiLabel in restTimeLabelList)
		{
			uiLabel.text = "販売終了まで " + FindUILabel ("Scroll/Header/CharaShop_Image2/Label").text;
		}
	}

	/// <summary>
	/// Clears the guard so the gacha confirm works once for this opening, fills the labels, then
	/// opens Popup_GachaConf.
	/// </summary>
	void GachaPopup()
	{
		antiDoubleClick = false;
		
		L2_LayoutController popup = L2_LayoutController.GetLayout ("Popup_GachaConf");
		// The label at Price receives the current stone count, and the label at NowDia receives
		// the gacha price.
		popup.FindUILabel ("Alpha/Contents/Price").text = "現在:" + string.Format("{0:#,0}",MelvaviaStone.currentStoneCount) + "ダイヤ";;
		
		popup.FindUILabel ("Alpha/Contents/NowDia").text = "" + gachaPrice.ToString() + "ダイヤで購入";

		GetLayout ("Popup_GachaConf").GetComponent<PopupController> ().OpenPopup ();
	}

	/// <summary>
	/// Follows the same guarded flow as BuyDiaChara: one tap per opening, a check against
	/// gachaPrice that closes the popup when stones are short, a retry action that clears the guard
	/// and re-enters, then the connecting indicator.
	/// </summary>
	void GetGacha()
	{
		
		if (antiDoubleClick) {
			return;
		}
		
		antiDoubleClick = true;	
		
		if (! MelvaviaStone.IsBuyable(gachaPrice))
		{
			GlobalLayoutController.ViewDiaTarinaiPopup ();
			GetLayout ("Popup_GachaConf").GetComponent<PopupController> ().ClosePopup ();
			return;
		}
		
		GlobalLayoutController.serverErrorRetryAction = delegate {
			antiDoubleClick = false;								
			GetGacha ();
		};
		
		GlobalLayoutController.ViewConnecting ();	
		
		// GachaRun gets only a completion callback, which switches to GachaScene's
		// Layout_GachaResult and hides the connecting indicator.
		Gacha.GachaRun (delegate{ 
			Control.ChangeScene ("GachaScene","Layout_GachaResult",false);

			GlobalLayoutController.HideConnecting ();
		});

	}
	
}
