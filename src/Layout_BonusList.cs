/*
 * Lists food items that still have a sell bonus ahead and lets the player lock on to one of them.
 * SetImage gathers items the player holds or has sold and lays out one reused or cloned row per
 * item. SetListImage then fills each row and chooses among the lock states. The lock and release
 * buttons store the lock-on id through UserData and call SetImage again, so every row redraws with
 * the new state. Loop calls ListPositionActive, which on a timer toggles rows by their position in
 * the scroll view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.Common;

public class Layout_BonusList : L2_LayoutController
{
    Transform scrollTF;
    /// <summary>
    /// Locked item id, read at the start of each SetImage. A value of 0 means no item is locked.
    /// </summary>
    int lockOnItemId;
    /// <summary>
    /// Rows filled by the last SetImage, in layout order. A new list is made on every rebuild.
    /// </summary>
    List<Transform> listTFList;
    Transform listPositionTarget;
    /// <summary>
    /// Seconds left until the next visibility pass. It starts at 0.2 and is reset to 0.1 after each
    /// pass.
    /// </summary>
    float listPositionActiveCheckWait = 0.2f;

    public Layout_BonusList()
    {
    }

    public override void Initialize()
    {
        // 初期化時に一度だけ実行される処理
        scrollTF = FindTransform("Scroll");
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/ItemList_ButtonBack"), delegate ()
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_ItemSelect");
        }, UIButtonMessage.Trigger.OnClick);
    }

    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(false);
        // Resetting both the panel position and its clip offset makes the list open scrolled to
        // the top.
        Find("Scroll").transform.localPosition = new Vector3(0, 0, 0);
        Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0, 0, 0);
        SetImage();
    }

    public override void Loop()
    {
        // 毎フレーム呼ばれる処理
        ListPositionActive();
    }

    void SetImage()
    {
        lockOnItemId = UserData.Farm_GetLockOnItemId();
        int ItemNum = ItemSetting.MaxItemCount;
        Dictionary<int, ItemSetting.ItemSettingBase> dic = new Dictionary<int, ItemSetting.ItemSettingBase>();
        // Item ids run from 1 to MaxItemCount inclusive.
        for (int i = 1; i <= ItemNum; i++)
        {
            ItemSetting.ItemSettingBase realItemData = ItemSetting.GetRealItemData(i);

            // Items the player neither holds nor has ever sold get no row.
            if (UserData.GetFoodItemCount(i) == 0 && UserData.GetFoodTotalSellCount(i) == 0)
            {
                continue;
            }

            // Items whose nextBonusNumber is 0 also get no row.
            if (realItemData.nextBonusNumber == 0)
            {
                continue;
            }

            dic[i] = realItemData;
        }

        listTFList = new List<Transform>();
        GameObject listing = Find("Scroll/ListBase");
        listing.SetActive(false);
        Transform parentTransform = FindTransform("Scroll/ListParent");
        // Every existing row is hidden first, so rows beyond the new count stay hidden.
        Control.SetChildrenActive(parentTransform.gameObject, false);
        float startY = listing.transform.localPosition.y;
        float offsetY = 160;
        int index = 0;

        foreach (KeyValuePair<int, ItemSetting.ItemSettingBase> pair in dic)
        {
            Transform oneList;
            index = index + 1;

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

            listTFList.Add(oneList);

            // Rows stack downward 160 units apart. With startY 0, the fourth row sits at y -480.
            float localY = startY - (index - 1) * offsetY;

            oneList.localPosition = new Vector3(0, localY, 0);
            oneList.gameObject.SetActive(true);
            SetListImage(oneList, pair.Value);
        }
    }

    void SetListImage(Transform listObject, ItemSetting.ItemSettingBase realItemData)
    {
        // The sprite comes from FallItemController.spriteCache by image file name. The dictionary
        // indexer throws if that name was never cached.
        listObject.Find("Image").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache[realItemData.imageFileName];
        listObject.Find("Name").GetComponent<UILabel>().text = realItemData.name;
        // "{0:#,0}" adds digit grouping, so a stock of 12345 shows as "12,345".
        listObject.Find("Stock").GetComponent<UILabel>().text = string.Format("{0:#,0}", realItemData.stock) + "コ";
        // Shows the total sold against the sell count needed for the next bonus, for example 30 of
        // 50.
        listObject.Find("Count").GetComponent<UILabel>().text = UserData.GetFoodTotalSellCount(realItemData.id) + "/" + realItemData.nextBonusSellCount + "個";
        listObject.Find("Bonus").GetComponent<UILabel>().text = Prize.GetPrizeName(realItemData.nextBonusDetail, false);
        listObject.Find("Sumi").gameObject.SetActive(realItemData.nextBonusNumber == 0);

        // While lock-on is not enabled, only the question-mark badge is shown, and the method
        // returns before any lock button is bound.
        if (UserData.Farm_IsEnableLockOn() == false)
        {
            listObject.Find("LockHatena").gameObject.SetActive(true);
            listObject.Find("Lock").gameObject.SetActive(false);
            listObject.Find("Lock_g").gameObject.SetActive(false);
            listObject.Find("LockRelease").gameObject.SetActive(false);
            return;
        }
        else
        {
            listObject.Find("LockHatena").gameObject.SetActive(false);
        }

        // There are three states. With nothing locked, Lock stores this item's id. If this item is
        // locked, LockRelease stores 0. If another item is locked, the grayed Lock_g opens an
        // error popup.
        if (lockOnItemId == 0)
        {
            listObject.Find("Lock").gameObject.SetActive(true);
            listObject.Find("Lock_g").gameObject.SetActive(false);
            listObject.Find("LockRelease").gameObject.SetActive(false);
            ClickEvent.SetOnClickEvent(listObject.Find("Lock"), delegate ()
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                UserData.Farm_SetLockOnItemId(realItemData.id);
                // Rebuilding reads the new lock id, so every row switches state at once.
                SetImage();
            });
        }
        else if (lockOnItemId == realItemData.id)
        {
            listObject.Find("Lock").gameObject.SetActive(false);
            listObject.Find("Lock_g").gameObject.SetActive(false);
            listObject.Find("LockRelease").gameObject.SetActive(true);
            ClickEvent.SetOnClickEvent(listObject.Find("LockRelease"), delegate ()
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                UserData.Farm_SetLockOnItemId(0);
                SetImage();
            });
        }
        else
        {
            listObject.Find("Lock").gameObject.SetActive(false);
            listObject.Find("Lock_g").gameObject.SetActive(true);
            listObject.Find("LockRelease").gameObject.SetActive(false);
            ClickEvent.SetOnClickEvent(listObject.Find("Lock_g"), delegate ()
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                L2_LayoutController.GetLayout("Popup_RockOnError").GetComponent<PopupController>().OpenPopup();
            });
        }
    }

    /// <summary>
    /// Uses the same countdown as the seed list, with a window from -1400 to 800 on row y plus
    /// scroll y.
    /// </summary>
    void ListPositionActive()
    {
        listPositionActiveCheckWait = listPositionActiveCheckWait - Time.deltaTime;

        if (listPositionActiveCheckWait > 0)
        {
            return;
        }

        listPositionActiveCheckWait = 0.1f;
        int i = 0;
        foreach (Transform myTF in listTFList)
        {
            i = i + 1;

            // The counter reaches Count on the last row, so the loop stops before toggling that
            // row.
            if (i == listTFList.Count)
            {
                break;
            }

            if (myTF.localPosition.y + scrollTF.localPosition.y < 800
                && myTF.localPosition.y + scrollTF.localPosition.y > -1400)
            {
                myTF.gameObject.SetActive(true);
            }
            else
            {
                myTF.gameObject.SetActive(false);
            }
        }
    }
}
