/*
 * Shows the daily missions with their progress and lets the player claim finished prizes.
 * OnActiveLayout downloads the mission settings, and only then does SetImage destroy every row and
 * clone a fresh one per mission from the hidden template. Progress for each mission is read from
 * DailyMission.missionResult under the same key. Each row shows one of three states: in progress,
 * ready to claim, or claimed. A claim calls DailyMission.GetPrize, then reloads the present box,
 * then rebuilds the list and opens the prize popup, in that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.Common;

public class Layout_DailyMission : L2_LayoutController
{
    public Layout_DailyMission()
    {
    }

    public override void Initialize()
    {
        // 初期化時に一度だけ実行される処理
        Hide("Scroll/ListBase");
        ClickEvent.SetOnClickEvent(Find("Scroll/Button_Back"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("FarmScene", string.Empty, false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/DailyMission_Hatena"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            L2_LayoutController.GetLayout("Popup_DailyMissionAbout").GetComponent<PopupController>().OpenPopup();
        }, UIButtonMessage.Trigger.OnClick);
        // The prize popup's OK button is bound once here and only closes that popup.
        L2_LayoutController getPrizePopup = L2_LayoutController.GetLayout("Popup_DailyMissionGetPrize").GetComponent<L2_LayoutController>();
        ClickEvent.SetOnClickEvent(getPrizePopup.Find("Alpha/Contents/Popup_ButtonOK"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            L2_LayoutController.GetLayout("Popup_DailyMissionGetPrize").GetComponent<PopupController>().ClosePopup();
        }, UIButtonMessage.Trigger.OnClick);
        // The OK button on the changed-missions popup calls Control.ReInitialize instead of just
        // closing the popup.
        L2_LayoutController dailyMissionChangedPopup = L2_LayoutController.GetLayout("Popup_DailyMissionChanged").GetComponent<L2_LayoutController>();
        ClickEvent.SetOnClickEvent(dailyMissionChangedPopup.Find("Alpha/Contents/Popup_ButtonOK"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ReInitialize();
        }, UIButtonMessage.Trigger.OnClick);
    }

    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(false);
        // SetImage runs only inside the download callback, so rows are built from freshly
        // downloaded settings.
        DailyMission.DownLoadMissionSetting(delegate ()
        {
            SetImage();
        });
    }

    public void SetImage()
    {
        GameObject listpf = Find("Scroll/ListBase");
        Transform parent = Find("Scroll/ListParent").transform;
        int childCount = parent.childCount;
        // Children are copied into a list first, so the loop that destroys them does not walk the
        // hierarchy it is changing.
        List<Transform> transformList = new List<Transform>();

        for (int i = 0; i < childCount; i++)
        {
            transformList.Add(parent.GetChild(i));
        }

        foreach (Transform child in transformList)
        {
            UnityEngine.GameObject.Destroy(child.gameObject);
        }

        int count = 0;

        foreach (KeyValuePair<string, DailyMission.MissionDetail> pair in DailyMission.missionDetail)
        {
            GameObject setlP = ((GameObject)UnityEngine.GameObject.Instantiate(listpf));
            setlP.transform.parent = parent;
            setlP.transform.localScale = new Vector3(1, 1, 1);
            // Rows stack downward 160 units below the template's y. The third row (count 2) sits
            // 320 below it. z is 0.
            setlP.transform.localPosition = new Vector3(0, listpf.transform.localPosition.y + count * -160);
            Transform lastContent = setlP.transform;
            // The "●" placeholder in the mission text is replaced by the grouped target count. A
            // target of 1500 is inserted as "1,500".
            lastContent.Find("Title").GetComponent<UILabel>().text = pair.Value.text.Replace("●", string.Empty + string.Format("{0:#,0}", pair.Value.count));

            lastContent.Find("Prize").GetComponent<UILabel>().text = Prize.GetPrizeName(new Prize.PrizeSettingBase()
            {
                type = pair.Value.prizeType,
                value = pair.Value.prizeValue
            }, false);

            // The icon follows the prize type. Any other type keeps the template's sprite.
            if (pair.Value.prizeType == "medal")
            {
                lastContent.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Medal";
            }
            else if (pair.Value.prizeType == "gold")
            {
                lastContent.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Gold";
            }
            else if (pair.Value.prizeType == "gentlemanStone")
            {
                lastContent.Find("Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Dia";
            }

            // A missionResult entry must exist for every missionDetail key, or the indexer throws.
            // A count below the target means the mission is still in progress.
            if (DailyMission.missionResult[pair.Key].count < pair.Value.count)
            {
                lastContent.Find("Count").GetComponent<UILabel>().text = string.Format("{0:#,0}", DailyMission.missionResult[pair.Key].count)
                                                                         + "/" + string.Format("{0:#,0}", pair.Value.count);
                lastContent.Find("ListGray").gameObject.SetActive(false);
                lastContent.Find("ListStamp").gameObject.SetActive(false);
                lastContent.Find("ListButtonGot").gameObject.SetActive(false);
                lastContent.Find("ListButtonGet_g").gameObject.SetActive(true);
                lastContent.Find("ListButtonGet").gameObject.SetActive(false);
                lastContent.Find("MeterOrange").gameObject.SetActive(true);
                lastContent.Find("MeterGreen").gameObject.SetActive(false);
                // The orange meter's x scale is the fraction done. The float casts make 3 of 10
                // give 0.3 rather than 0.
                lastContent.Find("MeterOrange").localScale = new Vector3((float)DailyMission.missionResult[pair.Key].count / (float)pair.Value.count, 1, 1);
            }
            else if (DailyMission.missionResult[pair.Key].isPrizeGet == false)
            {
                // The target is reached but the prize is not yet taken, so the stamp, the green
                // meter and the active Get button are shown.
                lastContent.Find("Count").GetComponent<UILabel>().text = DailyMission.missionResult[pair.Key].count + "/" + pair.Value.count;
                lastContent.Find("ListGray").gameObject.SetActive(false);
                lastContent.Find("ListStamp").gameObject.SetActive(true);
                lastContent.Find("ListButtonGot").gameObject.SetActive(false);
                lastContent.Find("ListButtonGet_g").gameObject.SetActive(false);
                lastContent.Find("ListButtonGet").gameObject.SetActive(true);
                lastContent.Find("MeterOrange").gameObject.SetActive(false);
                lastContent.Find("MeterGreen").gameObject.SetActive(true);
                // A local copy is captured so each row's closure claims its own mission.
                DailyMission.MissionDetail Value_copy = pair.Value;
                ClickEvent.SetOnClickEvent(lastContent.Find("ListButtonGet"), delegate ()
                {
                    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                    // The claim sends the category together with the stored playing date, and the
                    // nested callbacks run only after each request returns.
                    DailyMission.GetPrize(Value_copy.category, UserData.GetPlayingDailyMissionDate(), delegate ()
                    {
                        Prize.DownLoadPresentBoxList(delegate ()
                        {
                            // The list is rebuilt before the popup opens, so the claimed row
                            // already shows as done behind it.
                            SetImage();
                            L2_LayoutController getPrizePopup = L2_LayoutController.GetLayout("Popup_DailyMissionGetPrize").GetComponent<L2_LayoutController>();

                            if (Value_copy.prizeType == "medal")
                            {
                                getPrizePopup.Find("Alpha/Contents/Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Medal";
                            }
                            else if (Value_copy.prizeType == "gold")
                            {
                                getPrizePopup.Find("Alpha/Contents/Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Gold";
                            }
                            else if (Value_copy.prizeType == "gentlemanStone")
                            {
                                getPrizePopup.Find("Alpha/Contents/Icon").GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Dia";
                            }

                            getPrizePopup.Find("Alpha/Contents/Title").GetComponent<UILabel>().text = Prize.GetPrizeName(new Prize.PrizeSettingBase()
                            {
                                type = Value_copy.prizeType,
                                value = Value_copy.prizeValue
                            }, false);

                            L2_LayoutController.GetLayout("Popup_DailyMissionGetPrize").GetComponent<PopupController>().OpenPopup();
                        });
                    });
                });
            }
            else
            {
                // The prize is already taken, so the row is grayed and the Got button is shown.
                lastContent.Find("Count").GetComponent<UILabel>().text = DailyMission.missionResult[pair.Key].count + "/" + pair.Value.count;
                lastContent.Find("ListGray").gameObject.SetActive(true);
                lastContent.Find("ListStamp").gameObject.SetActive(true);
                lastContent.Find("ListButtonGot").gameObject.SetActive(true);
                lastContent.Find("ListButtonGet_g").gameObject.SetActive(false);
                lastContent.Find("ListButtonGet").gameObject.SetActive(false);
                lastContent.Find("MeterOrange").gameObject.SetActive(false);
                lastContent.Find("MeterGreen").gameObject.SetActive(true);
            }

            // Clones copy the inactive template, so each clone is switched on once filled.
            setlP.SetActive(true);
            count++;
        }

        // Runs after the rows are built and records the mission date that later claims send with
        // GetPrize.
        UserData.SetPlayingDailyMissionDate(DailyMission.missionDate);
    }
}
