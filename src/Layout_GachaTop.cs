/// <summary>
/// Gacha top screen: Initialize binds one button that plays the tap sound and opens
/// Layout_AddCharacter in PowerUpScene. Activation shows the header and bottom buttons, and Loop
/// advances a per-instance Animator with Time.time.
/// </summary>
public class Layout_GachaTop : L2_LayoutController
{
	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

	public Layout_GachaTop()
	{
	}

	public override void Initialize()
	{
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Lineup_ButtonGoHisatsuHelp"), () =>
		{
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
			com.dornetro.unityLibraries.L2.Control.ChangeScene("PowerUpScene", "Layout_AddCharacter");
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
	}

	public override void Loop()
	{
		animator.Update(UnityEngine.Time.time);
	}
}
