/*
 * Lists one row for each big-plant seed the player holds and plants the chosen seed in the first
 * free farm plot. On activation SetImage expands the seed settings into one entry per seed held
 * and fills reused or cloned rows. Each row's button fills the shared confirm popup and rebinds
 * its confirm button, which plants through PlantingSuperBig or PlantingMiddle and then returns to
 * the farm scene. Every frame Loop calls ListPositionActive, which on a timer shows only the rows
 * near the visible part of the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.Common;

public class Layout_BigPlantSeed : L2_LayoutController
{
    /// <summary>
    /// Contents root of the confirm popup. Row buttons write the tapped seed's name, cycle and gold
    /// text into its labels.
    /// </summary>
    Transform popupTF;
    PopupController popup;
    Transform scrollTF;
    /// <summary>
    /// Number of rows filled by the last SetImage. ListPositionActive uses it to bound its loop
    /// over the list parent's children.
    /// </summary>
    int listCount;
    Transform listPositionTarget;
    /// <summary>
    /// Seconds left until the next visibility pass. It starts at 0.2 and is reset to 0.1 after each
    /// pass.
    /// </summary>
    float listPositionActiveCheckWait = 0.2f;

    public Layout_BigPlantSeed()
    {
    }

    public override void Initialize()
    {
        // 初期化時に一度だけ実行される処理
        scrollTF = FindTransform("Scroll");
        // The popup component and its contents transform come from the same layout, so opening the
        // popup shows the labels the row button filled.
        popup = L2_LayoutController.GetLayout("Popup_BigPlantConfirm").GetComponent<PopupController>();
        popupTF = L2_LayoutController.GetLayout("Popup_BigPlantConfirm").FindTransform("Alpha/Contents");
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/ItemList_ButtonBack"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("FarmScene", string.Empty, false);
        }, UIButtonMessage.Trigger.OnClick);
    }

    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        // Rows are rebuilt on every activation, so they follow the current seed counts after
        // planting or buying.
        SetImage();
    }

    public override void Loop()
    {
        // 毎フレーム呼ばれる処理
        ListPositionActive();
    }

    void SetImage()
    {
        // Each seed unit gets its own entry. Holding 2 of seed A and 1 of seed B gives [A, A, B],
        // so three rows. A count of zero or less adds nothing.
        List<string> numberList = new List<string>();
        foreach (KeyValuePair<string, FarmSetting.BigPlantSettingBase> item in FarmSetting.bigPlantSettings)
        {
            int count = UserData.GetSeedCount(item.Key);
            for (int i = 1; i <= count; i++)
            {
                numberList.Add(item.Key);
            }
        }

        GameObject listing = Find("Scroll/ListBase");
        // The template stays hidden. Clones of the inactive template start inactive and are
        // switched on per row below.
        listing.SetActive(false);
        Transform parentTransform = FindTransform("Scroll/ListParent");
        // Every existing row is hidden first, so rows left over from a longer earlier list stay
        // hidden when the list shrinks.
        Control.SetChildrenActive(parentTransform.gameObject, false);
        float startY = listing.transform.localPosition.y;
        float offsetY = 150;
        int index = 0;

        foreach (string iName in numberList)
        {
            Transform oneList;
            index = index + 1;

            // Rows are reused by name (List_1, List_2, ...), and a clone is made only when that
            // index has never existed.
            if (parentTransform.Find("List_" + index) != null)
            {
                oneList = parentTransform.Find("List_" + index);
            }
            else
            {
                oneList = ((GameObject)GameObject.Instantiate(listing)).transform;
                oneList.name = "List_" + index;
                oneList.parent = parentTransform;
                oneList.localScale = new Vector3(1, 1, 1);
            }
            // Rows stack downward 150 units apart. With startY 0, row 3 sits at y -300.
            float localY = startY - (index - 1) * offsetY;

            oneList.localPosition = new Vector3(0, localY, 0);
            oneList.gameObject.SetActive(true);
            SetListImage(oneList, iName);
        }

        listCount = index;
    }

    void SetListImage(Transform listObject, string Value)
    {
        // Value is always a key taken from bigPlantSettings in SetImage, so the indexer finds it.
        FarmSetting.BigPlantSettingBase plantData = FarmSetting.bigPlantSettings[Value];
        listObject.Find("Icon").GetComponent<UISprite>().spriteName = Value;
        listObject.Find("Name").GetComponent<UILabel>().text = plantData.name;

        // The largest unit the time reaches is chosen. For example, 5400 seconds is not under 3600
        // but is under 86400, so it is divided by 3600 and shown in hours.
        if (plantData.growFinishTime < 60)
        {
            listObject.Find("Cycle").GetComponent<UILabel>().text = plantData.growFinishTime + "秒で収穫可能";
        }
        else if (plantData.growFinishTime < 3600)
        {
            listObject.Find("Cycle").GetComponent<UILabel>().text = (plantData.growFinishTime / 60) + "分で収穫可能";
        }
        else if (plantData.growFinishTime < 86400)
        {
            listObject.Find("Cycle").GetComponent<UILabel>().text = (plantData.growFinishTime / 3600) + "時間で収穫可能";
        }
        else
        {
            listObject.Find("Cycle").GetComponent<UILabel>().text = (plantData.growFinishTime / 86400) + "日で収穫可能";
        }

        listObject.Find("Gold").GetComponent<UILabel>().text = "[000000]ゴールド[fe7200]S";

        // The same second, minute, hour and day bands are used for how long the plant bears fruit.
        if (plantData.deadTimeSecond < 60)
        {
            listObject.Find("Time").GetComponent<UILabel>().text = plantData.deadTimeSecond + "秒間実ります";
        }
        else if (plantData.deadTimeSecond < 3600)
        {
            listObject.Find("Time").GetComponent<UILabel>().text = (plantData.deadTimeSecond / 60) + "分間実ります";
        }
        else if (plantData.deadTimeSecond < 86400)
        {
            listObject.Find("Time").GetComponent<UILabel>().text = (plantData.deadTimeSecond / 3600) + "時間実ります";
        }
        else
        {
            listObject.Find("Time").GetComponent<UILabel>().text = (plantData.deadTimeSecond / 86400) + "日間実ります";
        }

        // The closure captures this row's plantData and Value. A tap rebinds the popup's confirm
        // button, so the popup always acts on the most recently tapped row.
        ClickEvent.SetOnClickEvent(listObject.Find("BigPlantSeed_ListButton"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            popupTF.Find("Name").GetComponent<UILabel>().text = plantData.name;
            popupTF.Find("Cycle").GetComponent<UILabel>().text = listObject.Find("Cycle").GetComponent<UILabel>().text;
            popupTF.Find("Gold").GetComponent<UILabel>().text = listObject.Find("Gold").GetComponent<UILabel>().text;
            ClickEvent.SetOnClickEvent(popupTF.Find("BigPlantSeed_PopupButton"), delegate ()
            {
                // Super-big seeds go to the 4 super-big plots, and all other seeds go to the 12
                // middle plots.
                if (plantData.isSuperBigPlant)
                {
                    PlantingSuperBig(Value);
                }
                else
                {
                    PlantingMiddle(Value);
                }
            });
            popup.OpenPopup();
        });
    }

    /// <summary>
    /// Scans middle plots 1 to 12 and uses the first plot whose seed id is empty. It removes one
    /// seed from stock, records the seed in that plot, closes the popup and changes scene. If every
    /// plot is taken, nothing changes and the popup stays open.
    /// </summary>
    void PlantingMiddle(string seedId)
    {
        for (int i = 1; i <= 12; i++)
        {
            if (UserData.Farm_GetMiddleSoilSeedId(i) != string.Empty)
            {
                continue;
            }
            UserData.UpSeedCount(seedId, -1);
            UserData.Farm_SetMiddleSoilSeedId(i, seedId);
            popup.ClosePopup();
            Control.ChangeScene("FarmScene", string.Empty, false);
            return;
        }
    }

    /// <summary>
    /// Does the same as PlantingMiddle over super-big plots 1 to 4.
    /// </summary>
    void PlantingSuperBig(string seedId)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (UserData.Farm_GetSuperBigSoilSeedId(i) != string.Empty)
            {
                continue;
            }
            UserData.UpSeedCount(seedId, -1);
            UserData.Farm_SetSuperBigSoilSeedId(i, seedId);
            popup.ClosePopup();
            Control.ChangeScene("FarmScene", string.Empty, false);
            return;
        }
    }

    /// <summary>
    /// Counts down by frame time and does its work only when the wait reaches zero. A row is shown
    /// when its y plus the scroll y lies between -1200 and 800. For example, a row at -1000 with
    /// the scroll at 300 gives -700, so the row is shown.
    /// </summary>
    void ListPositionActive()
    {
        listPositionActiveCheckWait = listPositionActiveCheckWait - Time.deltaTime;

        if (listPositionActiveCheckWait > 0)
        {
            return;
        }

        listPositionActiveCheckWait = 0.1f;

        // Visits child indexes 0 to listCount - 2 of the list parent.
        for (int i = 0; i < listCount - 1; i++)
        {
            // The row is fetched by child index, so the order follows the list parent's child
            // order, not the List_ names.
            listPositionTarget = FindTransform("Scroll/ListParent").GetChild(i);

            if (listPositionTarget.localPosition.y + scrollTF.localPosition.y < 800
                && listPositionTarget.localPosition.y + scrollTF.localPosition.y > -1200)
            {
                listPositionTarget.gameObject.SetActive(true);
            }
            else
            {
                listPositionTarget.gameObject.SetActive(false);
            }
        }
    }
}
