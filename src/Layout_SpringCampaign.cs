/*
 * Drives a limited-time campaign screen. Initialize wires the navigation, shop and popup buttons
 * once, and OnActiveLayout refreshes the stone count, the countdown and the purchase buttons each
 * time the layout is shown. The two 2800 buttons open a confirmation popup, whose buy button
 * spends 2800 stones through MelvaviaStone.UseStone. On success, that callback grants the rewards,
 * records the purchase and hides the buttons. Loop counts the remaining time down every frame, and
 * UpdateRestTime writes it to two labels and resyncs it from the clock once a second.
 */
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_SpringCampaign : L2_LayoutController
{
    /// <summary>
    /// Static, so every instance shares this flag. It blocks repeated buy taps while a purchase is
    /// pending, and it is cleared when the popup is opened or the layout becomes active.
    /// </summary>
    private static bool antiDoubleClick = false;

    private float restTime = 0f;

    /// <summary>
    /// Empty until OnActiveLayout fills it, so a Loop before then writes to no labels.
    /// </summary>
    private List<UILabel> restTimeLabelList = new List<UILabel>();

    /// <summary>
    /// Seconds left until restTime is next recomputed from the clock.
    /// </summary>
    private float reloadTimeLimitWait = 1f;

    public override void Initialize()
    {
        GameObject objec = Find("Scroll/ButtonBack");
        ClickEvent.SetOnClickEvent(objec, delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeScene("FarmScene", "");
        }, UIButtonMessage.Trigger.OnClick);
        GameObject objec2 = Find("Scroll/ButtonDiaBuy");
        ClickEvent.SetOnClickEvent(objec2, delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeLayout("Layout_BuyDia");
        }, UIButtonMessage.Trigger.OnClick);
        GameObject objec3 = Find("Scroll/DiaPlus");
        ClickEvent.SetOnClickEvent(objec3, delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeLayout("Layout_BuyDia");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GetLayout("Popup_SpringCampaign500Buy").Find("Alpha/Contents/PopupButton1"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeScene("PowerUpScene", "Layout_MemberEdit");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GetLayout("Popup_SpringCampaign2800Buy").Find("Alpha/Contents/PopupButton2"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeScene("FarmUIScene", "Layout_ShopDesignChange");
        }, UIButtonMessage.Trigger.OnClick);
        GameObject objec4 = Find("Scroll/Button2800");
        ClickEvent.SetOnClickEvent(objec4, delegate
        {
            antiDoubleClick = false;
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            // {0:#,0} adds thousands separators, so 12345 stones show as 現在：12,345ダイヤ.
            GetLayout("Popup_SpringCampaign2800").FindUILabel("Alpha/Contents/NowDia").text = "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
            GetLayout("Popup_SpringCampaign2800").GetComponent<PopupController>().OpenPopup();
        }, UIButtonMessage.Trigger.OnClick);
        GameObject objec5 = Find("Scroll/Button2800_2");
        ClickEvent.SetOnClickEvent(objec5, delegate
        {
            antiDoubleClick = false;
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            GetLayout("Popup_SpringCampaign2800").FindUILabel("Alpha/Contents/NowDia").text = "現在：" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
            GetLayout("Popup_SpringCampaign2800").GetComponent<PopupController>().OpenPopup();
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GetLayout("Popup_SpringCampaign2800").Find("Alpha/Contents/PopupButtonBuy"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            if (!antiDoubleClick)
            {
                antiDoubleClick = true;
                // When the balance is short, the confirmation popup closes and the shortage popup
                // shows instead. The flag stays set until a 2800 button reopens the popup.
                if (!MelvaviaStone.IsBuyable(2800))
                {
                    GetLayout("Popup_SpringCampaign2800").GetComponent<PopupController>().ClosePopup();
                    GlobalLayoutController.ViewDiaTarinaiPopup();
                }
                else
                {
                    GlobalLayoutController.ViewConnecting();
                    // Rewards and popup switching happen only in the success callback. On failure
                    // only a server error shows, and the flag stays true, so buy taps do nothing
                    // until a 2800 button or reactivation clears it.
                    MelvaviaStone.UseStone(2800, delegate
                    {
                        UserData.NewGirlGet("Ver2MagicalGirl");
                        UserData.NewGirlGet("Ver2SwordsWoman");
                        UserData.UpGoldCount(300000L);
                        UserData.UpMedalCount(100);
                        UserData.SetEnbaleMainShopDesign("NekoKan", true);
                        GetLayout("Popup_SpringCampaign2800").GetComponent<PopupController>().ClosePopup();
                        GetLayout("Popup_SpringCampaign2800Buy").GetComponent<PopupController>().OpenPopup();
                        Hide("Scroll/Button2800");
                        Hide("Scroll/Button2800_2");
                        // Recording the purchase makes OnActiveLayout keep both buttons hidden on
                        // later visits.
                        UserData.SetCampaignItemBought("2016StartDashCampaign2_2800", true);
                        GlobalLayoutController.HideConnecting();
                    }, delegate
                    {
                        GlobalLayoutController.ViewServerError();
                    }, "2016StartDashCampaign2", "2800");
                }
            }
        }, UIButtonMessage.Trigger.OnClick);
    }

    public override void OnActiveLayout()
    {
        antiDoubleClick = false;
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        FindUILabel("Scroll/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);
        // Remaining seconds = campaign start time + 3 days (259,200 s) − current Unix time. The
        // result is negative once the window has passed, and Loop clamps it to zero.
        restTime = UserData.GetStartDashCampaign2StartTime() + 60L * 60 * 24 * 3 - LGS.Time.GetUnixTime();
        // Rebuilt on each activation, so the same two labels aren't appended again every time the
        // layout is shown.
        restTimeLabelList = new List<UILabel>();
        restTimeLabelList.Add(FindUILabel("Scroll/RestTime1"));
        restTimeLabelList.Add(FindUILabel("Scroll/RestTime2"));
        Find("Scroll/Button2800").SetActive(!UserData.IsCampaignItemBought("2016StartDashCampaign2_2800"));
        Find("Scroll/Button2800_2").SetActive(!UserData.IsCampaignItemBought("2016StartDashCampaign2_2800"));
    }

    public override void Loop()
    {
        // Counts down locally between the once-a-second resyncs in UpdateRestTime.
        restTime -= Time.deltaTime;
        if (restTime < 0f)
            restTime = 0f;
        UpdateRestTime();
    }

    private void UpdateRestTime()
    {
        // Shows the two largest units, truncated: 90061 s gives あと1日1時間, 3725 s gives あと1時間2分, and
        // 75 s gives あと1分15秒.
        int num = (int)restTime;
        string str = "あと";
        if (num >= 24 * 60 * 60)
            str += (num / (24 * 60 * 60)) + "日" + ((num % (60 * 60 * 24)) / (60 * 60)) + "時間";
        else if (num >= 60 * 60)
            str += (num / (60 * 60)) + "時間" + ((num % (60 * 60)) / 60) + "分";
        else if (num >= 60)
            str += (num / 60) + "分" + (num % 60) + "秒";
        else
            str += num + "秒";

        foreach (UILabel uiLabel in restTimeLabelList)
            uiLabel.text = str;

        // The labels update every frame, but restTime is recomputed from the Unix time only once
        // this wait runs out. This replaces the drift from summing deltaTime.
        reloadTimeLimitWait -= Time.deltaTime;
        if (reloadTimeLimitWait > 0)
            return;
        reloadTimeLimitWait = 1f; //1秒ごとに更新
        restTime = UserData.GetStartDashCampaign2StartTime() + 60L * 60 * 24 * 3 - LGS.Time.GetUnixTime();
    }
}
