/*
 * Popup that repairs stamina for gems. It shows the current gem count and has two buttons: Cancel
 * closes it, and Repair either sends the player to the shortage popup or runs the repair, then
 * refreshes the count and closes.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Popup_StaminaRepair : PopupController
{
	/// <summary>
	/// Ignores further Repair taps from the first tap until the close animation after a successful
	/// repair has finished.
	/// </summary>
	private bool antiDoubleClieck;
	
	public override void PopUpInitialize()
	{
		antiDoubleClieck = false;
		
		// "{0:#,0}" adds group separators, so 12345 shows as 12,345.
		FindUILabel("Alpha/Contents/NowDia").text = "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
		
		ClickEvent.SetOnClickEvent(Find("Alpha/Contents/ButtonCancel"), delegate 
		{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);	
		ClickEvent.SetOnClickEvent(Find("Alpha/Contents/ButtonRepair"), delegate 
		{
			if (antiDoubleClieck) return;
			antiDoubleClieck = true;
			
			// Without enough gems, this closes and opens the shortage popup. The flag is
			// reset, so Repair works again when this popup reopens.
			if (MelvaviaStone.IsBuyable(100) == false)
			{
				antiDoubleClieck = false;
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				ClosePopup();
				GlobalLayoutController.ViewDiaTarinaiPopup();
				return;
			}
			
			RaidBoss.StaminaRepair(delegate
			{
				FindUILabel("Alpha/Contents/NowDia").text = "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
				ClosePopup2();
			});
		}, UIButtonMessage.Trigger.OnClick);
	}

	private void ClosePopup2()
	{
		HideAnimation(delegate
		{
			antiDoubleClieck = false;
		});
	}

}
