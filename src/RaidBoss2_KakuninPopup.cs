/*
 * Fills and opens a stage confirmation popup: it shows the stamina gauge matching the maximum
 * stamina, lights one icon per current stamina point, and wires up Cancel, OK and the two
 * Musougiri buttons. OK either opens the stamina repair popup when stamina is empty, or spends
 * stamina and loads the battle scene. A Musougiri button opens the confirmation popup for the
 * player's level.
 */
using UnityEngine;

using com.dornetro.unityLibraries.L2;

public class RaidBoss2_KakuninPopup : MonoBehaviour {
	private Transform TF;
	
	public void OpenPopup() {
		TF = transform;
		
		// Only the gauge variant whose name (3, 4 or 5) equals maxStaminaCount is active; e.g. a
		// max of 4 shows only gauge 4.
		for (int i = 3; i <= 5; i++) {
			TF.Find("Alpha/Contents/Stamina/" + i).gameObject.SetActive(i == RaidBoss.maxStaminaCount);
		}
		
		int currentStamina = RaidBoss.GetCurrentStamina();
		// Icons are set in all three gauges, each up to its own size; e.g. stamina 2 lights icons
		// 1 and 2 and hides the rest.
		for (int i = 1; i <= 5; i++) {
			TF.Find("Alpha/Contents/Stamina/5/Stamina_" + i).gameObject.SetActive(currentStamina >= i);
			if (i <= 4) {
				TF.Find("Alpha/Contents/Stamina/4/Stamina_" + i).gameObject.SetActive(currentStamina >= i);
			}
			if (i <= 3) {
				TF.Find("Alpha/Contents/Stamina/3/Stamina_" + i).gameObject.SetActive(currentStamina >= i);
			}
		}
		
		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel") , () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			GetComponent<PopupController>().ClosePopup();
		});
		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/StageList_PopupKakunin_ButtonOk") , () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			if (RaidBoss.GetCurrentStamina() <= 0) {
				L2_LayoutController.GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
				GetComponent<PopupController>().ClosePopup();
				return;
			}
			RaidBoss.UseStamina(() => {
				Control.ChangeScene("RaidBoss2BattleScene", string.Empty, false);
			});
		});
		
		// Level 0 shows the regular Musougiri button, any higher level the Oni one.
		if (UserData.GetMusouGiriLevel() == 0) {
            TF.Find("Alpha/Contents/Musougiri_Button").gameObject.SetActive(true);
			TF.Find("Alpha/Contents/Musougiri_MusouButton").gameObject.SetActive(false);
		}
		else {
			TF.Find("Alpha/Contents/Musougiri_Button").gameObject.SetActive(false);
            TF.Find("Alpha/Contents/Musougiri_MusouButton").gameObject.SetActive(true);
		}
		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/Musougiri_Button"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			L2_LayoutController.GetLayout("Popup_MusouGiriKakunin").GetComponent<PopupController>().OpenPopup();
			GetComponent<PopupController>().ClosePopup();
		});
		
		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/Musougiri_MusouButton"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			L2_LayoutController.GetLayout("Popup_OniMusouGiriKakunin").GetComponent<PopupController>().OpenPopup();
			GetComponent<PopupController>().ClosePopup();
		});
		// The description uses the tap count and kill cap for the current level, the same values
		// the attack itself uses.
		TF.Find("Alpha/Contents/Musougiri_About/Label").GetComponent<UILabel>().text = "行動力を3つ消費して" + Musougiri.tapCount[UserData.GetMusouGiriLevel()] + "タップ以内に\n倒せる敵を" + Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()] + "匹まで倒します";
		GetComponent<PopupController>().OpenPopup();
	}
}
