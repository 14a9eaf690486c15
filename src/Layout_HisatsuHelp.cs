/// <summary>
/// Help screen with two header buttons that play the tap sound: Back opens Layout_AddCharacter in
/// PowerUpScene, and the plus button opens Layout_BuyDia in ShopScene. Activation shows the global
/// header and bottom buttons and prints the stone count. Loop drives its own Animator with
/// Time.time.
/// </summary>
public class Layout_HisatsuHelp : L2_LayoutController
{
	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

	public Layout_HisatsuHelp()
	{
	}

	public override void Initialize()
	{
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Scroll/Header/PowerUp_HeaderButtonBack"), () =>
		{
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
			com.dornetro.unityLibraries.L2.Control.ChangeScene("PowerUpScene", "Layout_AddCharacter");
		}, UIButtonMessage.Trigger.OnClick);

		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTop_DiaPlus"), () =>
		{
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
			com.dornetro.unityLibraries.L2.Control.ChangeScene("ShopScene", "Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		// The format "{0:#,0}" groups thousands and prints 0 for zero; under a culture that uses
		// commas, 1234567 shows as "1,234,567". The count is read only on activation.
		FindUILabel("Scroll/Header/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
	}

	public override void Loop()
	{
		animator.Update(UnityEngine.Time.time);
	}
}
