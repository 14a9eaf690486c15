/*
 * Runs the character shop top screen. Its buttons each play the tap sound and then open the
 * diamond purchase layout in ShopScene or switch to the normal shop, the ex-character shop or the
 * ex-character help layout, and the screen refreshes the diamond count each time it becomes
 * active.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_CharacterShopTop : L2_LayoutController
{
    public override void Initialize()
    {
        ClickEvent.SetOnClickEvent(Find("ShopTop_DiaPlus"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("ButtonNormal"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_AddCharacter");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("ButtonEx"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_AddExCharacter");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("ButtonHelp"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_AboutExCharacter");
        }, UIButtonMessage.Trigger.OnClick);
    }

    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        // The count is read again on every activation and formatted with group separators, e.g.
        // 1234567 shows as "1,234,567".
        FindUILabel("DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
        Sound.PlayBGM_Farm();
    }
}
