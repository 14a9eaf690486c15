/*
 * Entry layout of the test screens: the back button always leads to the menu scene, while the
 * check buttons and the server login are set up only when debug is enabled.
 */
using com.dornetro.unityLibraries.L2;

public class Layout_TestTop : L2_LayoutController
{
	public override void Initialize()
	{
		isFirstLayout = true;
		
		ClickEvent.SetOnClickEvent(Find("Button_Back"), () => 
		{
			Control.ChangeScene("MenuScene");
		});

		// Returning here leaves the four check buttons without click handlers when debug is off.
		if (!Debug.isEnableDebug)
		{
			return;
		}

		ClickEvent.SetOnClickEvent(Find("Button_AssetCheck"), () => 
		{
			Control.ChangeLayout("Layout_TestAssetCheck");
		});

		ClickEvent.SetOnClickEvent(Find("Button_CharaCheck"), () => 
		{
			Control.ChangeLayout("Layout_TestCharaCheck");
		});

		ClickEvent.SetOnClickEvent(Find("Button_PositionCheck"), () => 
		{
			Control.ChangeLayout("Layout_TestPositionCheck");
		});

		ClickEvent.SetOnClickEvent(Find("Button_UserDataCheck"), () => 
		{
			Control.ChangeLayout("Layout_TestUserDataCheck");
		});
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		if (!Debug.isEnableDebug)
		{
			return;
		}

		// Login runs each time the layout becomes active, not only once in Initialize.
		GlobalAction.ServerLogin(() =>
		{
			AfterLogin();
		});
	}

	private void AfterLogin()
	{
	}
}
