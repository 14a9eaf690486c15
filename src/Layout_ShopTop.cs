/*
 * Shows the shop hub: Initialize wires each shop tile to its scene or layout and sets the close
 * buttons of the two tutorial popups. Each activation plays the farm music, then refreshes the
 * diamond count through a chain of callbacks, each starting only when the previous one finishes:
 * resume handling, server login, retry of pending stone consumption, balance fetch, and finally
 * the header label.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_ShopTop : L2_LayoutController {

	//****************************************


	public Layout_ShopTop () {
	}


	//****************************************


	public override void Initialize(){
		isFirstLayout =	true;

		ClickEvent.SetOnClickEvent(Find("CharacterShop"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			// Both character shops open the same scene and differ only in the target layout
			// passed.
			Control.ChangeScene("PowerUpScene", "Layout_AddCharacter", false);
		});
		ClickEvent.SetOnClickEvent(Find("ExCharacterShop"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeScene("PowerUpScene", "Layout_AddExCharacter", false);
		});
		ClickEvent.SetOnClickEvent(Find("BattleShop"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BattleShop");
		});

		ClickEvent.SetOnClickEvent(Find("FarmShop"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_FarmShop");
		});

		ClickEvent.SetOnClickEvent(Find("RaidBossShop"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			// The raid boss shop stays locked until bottom menu entry 4 is open; before that a
			// popup is shown instead of navigating.
			if ( ! GlobalLayoutController.IsBottomOpen(4) ) {
				GetLayout("Popup_Ikenai").GetComponent<PopupController>().OpenPopup();
			} else {
				Control.ChangeLayout("Layout_RaidBossShop");
			}
		});

		ClickEvent.SetOnClickEvent(Find("ShopTop_DiaPlus"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeLayout("Layout_BuyDia");
		});

		// The tutorial popups close only through their own close buttons, registered here.
		ClickEvent.SetOnClickEvent(GetLayout("Popup_Tutorial").Find("Alpha/Contents/Popup_ButtonClose"), () => {
		    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			GetLayout("Popup_Tutorial").GetComponent<PopupController>().ClosePopup();
		});

		ClickEvent.SetOnClickEvent(GetLayout("Popup_TutorialTrain").Find("Alpha/Contents/Popup_ButtonClose"), () => {
		    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f);
			GetLayout("Popup_TutorialTrain").GetComponent<PopupController>().ClosePopup();
		});
	}

	public override void OnActiveLayout(){
// ヘッダーREDグレー
		GlobalLayoutController.SetHeaderActive (true);
// ボトムボタンREDグレー
		GlobalLayoutController.SetBottomButtonActive (true);

		Sound.PlayBGM_Farm();

		// Because each step runs in the previous step's callback, the label is written only after
		// login and the balance fetch complete.
		GlobalAction.GameOnResumeDo (() => {
			GlobalAction.ServerLogin (() => {
				AfterLogin ();
				}
			);
		});
	}


	void AfterLogin () {

		// The callback argument is ignored; only completion matters here.
		MelvaviaStone.RetryConsumeAndPointUp ((ss)=>{// ss：デバッグ確認用なので何に使っても良いです
			MelvaviaStone.GetCurrentStoneCount (()=>{
				AfterLogin_Step2();
				}
			);
		});
	}


	void AfterLogin_Step2 () {
		// Formats with group separators, e.g. 12345 becomes "12,345" under a culture that uses
		// commas.
		FindUILabel ("DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
	}


	public override void Loop(){
	}
}
