/*
 * Shows the confirm popup before a raid stage battle: stage name, a stamina gauge and an OK button
 * that spends stamina and loads the battle scene. It also shows a button into either
 * Popup_MusouGiriKakunin or Popup_OniMusouGiriKakunin, chosen by Musougiri level. Click handlers
 * are set again on each OpenKakuninPopup call.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Popup_StageKakunin : PopupController
{
	/// <summary>
	/// 1度だけ実行される初期化処理
	/// </summary>
	public override void PopUpInitialize()
	{
		L2.ClickEvent.SetOnClickEvent(Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"),
			() =>
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				ClosePopup();
			},
			UIButtonMessage.Trigger.OnClick);
	}

	public override void PopUpOnActive()
	{
	}

	public override void PopUpLoop()
	{
	}

	public void OpenKakuninPopup(int stageNumber)
	{
		// Stage 0 leaves the name label unchanged.
		if (stageNumber != 0)
		{
			FindUILabel("Alpha/Contents/Name").text = RaidBoss.stageName[stageNumber];
		}

		int stamina = RaidBoss.GetCurrentStamina();
		// Only the gauge whose size equals max stamina (3, 4 or 5) is shown.
		for (int i = 3; i <= 5; i++)
		{
			Find("Alpha/Contents/Stamina/" + i).SetActive(i == RaidBoss.maxStaminaCount);
		}

		// Lights icons up to current stamina in every gauge; for example, stamina 2 lights icons 1
		// and 2, and the continues skip icons that a smaller gauge lacks.
		for (int i=1; i<=5; i++)
		{
			Find("Alpha/Contents/Stamina/5/Stamina_" + i).SetActive(stamina >= i);

			if (i > 4) {continue;}
			Find("Alpha/Contents/Stamina/4/Stamina_" + i).SetActive(stamina >= i);

			if (i > 3) {continue;}
			Find("Alpha/Contents/Stamina/3/Stamina_" + i).SetActive(stamina >= i);
		}

		L2.ClickEvent.SetOnClickEvent(Find("Alpha/Contents/StageList_PopupKakunin_ButtonOk"),
			() =>
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

				// With no stamina left, the stamina repair popup opens instead of the battle.
				if (RaidBoss.GetCurrentStamina() <= 0)
				{
					L2_LayoutController.GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
					ClosePopup();
				}
				else
				{
					RaidBoss.UseStamina(
						() =>
						{
							L2.Control.ChangeScene("RaidBossBattleScene");
						});
				}
			},
			UIButtonMessage.Trigger.OnClick);

		// Level 0 shows the plain button and any higher level shows the Musou button; both
		// handlers are registered either way.
		if (UserData.GetMusouGiriLevel() == 0)
		{
			Show("Alpha/Contents/Musougiri_Button");
			Hide("Alpha/Contents/Musougiri_MusouButton");
		}
		else
		{
			Hide("Alpha/Contents/Musougiri_Button");
			Show("Alpha/Contents/Musougiri_MusouButton");
		}

		L2.ClickEvent.SetOnClickEvent(Find("Alpha/Contents/Musougiri_Button"),
			() =>
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				L2_LayoutController.GetLayout("Popup_MusouGiriKakunin").GetComponent<PopupController>().OpenPopup();
				ClosePopup();
			},
			UIButtonMessage.Trigger.OnClick);

		L2.ClickEvent.SetOnClickEvent(Find("Alpha/Contents/Musougiri_MusouButton"),
			() =>
			{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				L2_LayoutController.GetLayout("Popup_OniMusouGiriKakunin").GetComponent<PopupController>().OpenPopup();
				ClosePopup();
			},
			UIButtonMessage.Trigger.OnClick);

		// The text uses the tables for the current level; for example, level 1 reads 150 taps and
		// 65 kills.
		FindUILabel("Alpha/Contents/Musougiri_About/Label").text
			= "行動力を3つ消費して"
				+ Musougiri.tapCount[UserData.GetMusouGiriLevel()]
				+ "タップ以内に\n"
				+ "倒せる敵を"
				+ Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]
				+ "匹まで倒します";

		OpenPopup();
	}
}
