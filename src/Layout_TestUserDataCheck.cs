/*
 * Test layout that hides the header and bottom button when activated and offers a back button to
 * the test top layout; its loop does nothing.
 */
using com.dornetro.unityLibraries.L2;

public class Layout_TestUserDataCheck : L2_LayoutController
{
	private bool doing;
	private float processTime;
	private int addCount;
	private int deleteCount;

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
	}

	public override void Loop()
	{
	}
}
