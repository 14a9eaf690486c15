/*
 * Wires two header buttons in a scrollable layout, each playing a tap sound first: the back button
 * returns to Layout_AddExCharacter and the plus button switches to ShopScene opening
 * Layout_BuyDia. Each activation shows the global header and bottom buttons and refreshes the
 * stone count label.
 */
using UnityEngine;
using L2 = com.dornetro.unityLibraries.L2;

public class Layout_AboutExCharacter : L2_LayoutController {
	public override void Initialize() {
		L2.ClickEvent.SetOnClickEvent(
			Find ("Scroll/Header/PowerUp_HeaderButtonBack"),
			() => {
				L2.Sound.PlaySEAutoChannel(
					L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
					1
				);
				L2.Control.ChangeLayout("Layout_AddExCharacter");
			}
		);
		L2.ClickEvent.SetOnClickEvent(
			Find ("Scroll/Header/ShopTop_DiaPlus"),
			() => {
				L2.Sound.PlaySEAutoChannel(
					L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
					1
				);
				L2.Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
			}
		);
	}

	public override void OnActiveLayout() {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		// The "#,0" format adds group separators and still prints zero, e.g. 12345 becomes
		// "12,345" and 0 becomes "0".
		FindUILabel("Scroll/Header/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
	}	
}
