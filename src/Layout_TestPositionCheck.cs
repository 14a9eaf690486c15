/*
 * Test layout that shows the device screen size once when activated and the current pointer
 * position on each loop, with a back button to the test top layout.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_TestPositionCheck : L2_LayoutController
{
	public override void Initialize()
	{
		ClickEvent.SetOnClickEvent(Find("Button_Back"), () => 
		{
			Control.ChangeLayout("Layout_TestTop");
		});
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		FindUILabel("Data/Label").text = "Screen\n" + dornetroUnityPlugin3.DeviceScreenWidht + "," + dornetroUnityPlugin3.DeviceScreenHeight;
	}

	public override void Loop()
	{
		Vector3 pos = com.dornetro.unityLibraries.L2.Input.GetMousePosition();
		// The int casts truncate toward zero, so 12.9 shows as 12.
		FindUILabel("Position/Label").text = "Position\n" + (int)pos.x + "," + (int)pos.y;
	}
}
