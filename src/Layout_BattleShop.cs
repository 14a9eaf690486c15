/*
 * Runs the battle shop screen. Initialize connects the header buttons and the diamond-purchase
 * buttons on two popups to scene or layout changes, each with a tap sound. OnActiveLayout
 * refreshes the header, the shop buttons that depend on unlocks and, through SetImage, the
 * long-tap upgrade display. Buying the long-tap upgrade goes through the SP popup: the item button
 * fills and opens it, and its confirm button closes it and calls BuyLongTap. BuyLongTap checks the
 * stone balance, spends stones through the server and, on success, raises the level and redraws
 * with SetImage. A static flag stops BuyLongTap from running again until the item button is
 * pressed or a server retry runs.
 */
using UnityEngine;

using com.dornetro.unityLibraries.L2;

public class Layout_BattleShop : L2_LayoutController {

	/// <summary>
	/// The flag is static, so every instance of this layout shares it; BuyLongTap sets it, and the
	/// item button and the retry action clear it.
	/// </summary>
	private static bool antiDoubleClick = false;

	public override void Initialize(){

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/ButtonBack"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeScene( "BattleScene");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/Button_FarmShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_FarmShop");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/Button_CharaShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeScene( "PowerUpScene", "Layout_AddCharacter");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/Button_RaidBossShop_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_RaidBossShop");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/ShopTop_DiaPlus"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Scroll/Header/Shop_ButtonDiaBuy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);

		// Both popups keep their diamond-purchase button at the same child path, so only the
		// layout name differs between these two registrations.
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_BattleShop_Ex").Find("Alpha/Contents/BattleShop_PopupButtonDiaBuy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_BattleShop_SP").Find("Alpha/Contents/BattleShop_PopupButtonDiaBuy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		Sound.PlayBGM_Farm();

		SetImage();

		// Each shop button has a placeholder, and exactly one of the pair is shown, depending on
		// whether the bottom entry with that index is open.
		if(GlobalLayoutController.IsBottomOpen(6)){
			Show("Scroll/Header/Button_CharaShop_g");
			Hide("Scroll/Header/Button_CharaShop_Hatena");
		}else{
			Hide("Scroll/Header/Button_CharaShop_g");
			Show("Scroll/Header/Button_CharaShop_Hatena");
		}
		if (GlobalLayoutController.IsBottomOpen (4)) {
			Show("Scroll/Header/Button_RaidBossShop_g");
			Hide("Scroll/Header/Button_RaidBossShop_Hatena");
		} else {
			Hide("Scroll/Header/Button_RaidBossShop_g");
			Show("Scroll/Header/Button_RaidBossShop_Hatena");
		}
	}

	public override void Loop(){
	}

	private void SetImage(){

		// The "{0:#,0}" format groups thousands, so 12345 shows as 12,345.
		FindUILabel ("Scroll/Header/DiaCount").text = string.Format ("{0:#,0}", MelvaviaStone.currentStoneCount);

		var spPopupObj = L2_LayoutController.GetLayout("Popup_BattleShop_SP");

		// At the maximum level the buy button is hidden and only the current seconds show.
		// Otherwise the label shows the next level's price and both the current and next seconds,
		// indexed by level and level + 1.
		if (UserData.GetLongTapLevel () >= BattleSetting.MaxLongTapLevel) {
			Hide("Scroll/SpecialItem/LongTap/Button");
			FindUILabel ("Scroll/SpecialItem/LongTap/Status").text = "現在：" + BattleSetting.longTapSecond [UserData.GetLongTapLevel ()] + "秒";

		} else {
			FindUILabel ("Scroll/SpecialItem/LongTap/Button/Label").text = "" + BattleSetting.longTapPrice [UserData.GetLongTapLevel () + 1];
			FindUILabel ("Scroll/SpecialItem/LongTap/Status").text = "現在：" + BattleSetting.longTapSecond [UserData.GetLongTapLevel ()] + "秒 ⇒ " + BattleSetting.longTapSecond [UserData.GetLongTapLevel () + 1] + "秒";
		}

		// SetImage runs on every activation and after each purchase, so this handler is registered
		// again each time.
		ClickEvent.SetOnClickEvent(Find ("Scroll/SpecialItem/LongTap/Button"), () => {
			// Clearing the flag here lets a new purchase start, because BuyLongTap sets it and its
			// success path does not clear it.
			antiDoubleClick = false;
			Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			spPopupObj.FindUISprite("Alpha/Contents/Image").spriteName = "BattleShop_PopupLongTap";
			spPopupObj.FindUILabel("Alpha/Contents/Price").text = "現在:" + string.Format ("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
			spPopupObj.FindUILabel("Alpha/Contents/NowDia").text = "" + BattleSetting.longTapPrice [UserData.GetLongTapLevel () + 1] + "ダイヤで購入";
			spPopupObj.GetComponent<PopupController>().OpenPopup();

			// The confirm handler is set each time the popup opens, and BuyLongTap reads the level
			// itself, so the price is taken at the moment of purchase.
			ClickEvent.SetOnClickEvent(spPopupObj.Find("Alpha/Contents/BattleShop_PopupButton"), () => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				L2_LayoutController.GetLayout("Popup_BattleShop_SP").GetComponent<PopupController>().ClosePopup();
				BuyLongTap ();
			}, UIButtonMessage.Trigger.OnClick);

		}, UIButtonMessage.Trigger.OnClick);

	}

	private void BuyLongTap(){
		// Returns at once while the flag is still set from an earlier call.
		if (antiDoubleClick) {
			return;
		}
		antiDoubleClick = true;

		// Checks the price of the next level; at level 2, for example, it checks longTapPrice[3].
		// If the player cannot afford it, a shortage popup is shown and nothing is sent.
		if (!MelvaviaStone.IsBuyable (BattleSetting.longTapPrice [UserData.GetLongTapLevel () + 1])) {
			GlobalLayoutController.ViewDiaTarinaiPopup ();
			return;
		}

		// Set before the server call so that a server error can retry; the retry clears the flag
		// first, or the guard above would block it.
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			BuyLongTap ();
		};

		GlobalLayoutController.ViewConnecting ();
		// The success callback reads the level again, so it rises by one from its value at that
		// moment; the five trailing strings are passed unchanged to UseStone.
		MelvaviaStone.UseStone (BattleSetting.longTapPrice [UserData.GetLongTapLevel () + 1], () => {
			// 購入後の演出

			UserData.SetLongTapLevel (UserData.GetLongTapLevel () + 1);
			Sound.PlaySEAutoChannel (Asset.Load ("SE_okaiage_fukatu", typeof(AudioClip)) as AudioClip, 0.7f);
			Sound.PlaySEAutoChannel (Asset.Load ("SE_okaiage_charlotte", typeof(AudioClip)) as AudioClip, 0.7f);
			SetImage ();
			GlobalLayoutController.HideConnecting ();
			L2_LayoutController.GetLayout("Popup_BattleShop_SP").GetComponent<PopupController>().ClosePopup();
		}, () => {
			// On failure the server error view is shown, and a retry goes through the
			// serverErrorRetryAction set above.
			GlobalLayoutController.ViewServerError();
		}, "spItem", "longTap", string.Empty, string.Empty, string.Empty);
	}

}
