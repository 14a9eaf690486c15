/*
 * Shows the owned characters as a sortable five-column grid and lets the player pick up to ten of
 * them to sell, then hands the picks to the sale confirmation layout. Initialize wires the header,
 * sale and popup buttons once; OnActiveLayout resets or keeps the picks and calls SetImage, which
 * rebuilds the rows and gives each row its tap and press handlers through SetListImage. Taps go
 * through NumberSaleMember and SetSelectData, which redraw the pick numbers, the count and the
 * summed sell price. Loop drives the long-tap timer and, through ListPositionActive, hides rows
 * scrolled far out of view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class Layout_SaleCharacter : L2_LayoutController {
    /// <summary>
    /// Maps a girl list index to the battle position it holds; BattleMemberCaching refills it on
    /// each SetImage, and rows found here cannot be picked for sale.
    /// </summary>
    public static Dictionary<int, int> battleMemberData = new Dictionary<int, int>();
    PopupController statusPopup;
    Transform statusPopupTF;
    public static bool buttleGirlUp = false;
    /// <summary>
    /// LV=LV順 Attack攻撃力順 Item商品ゲット順 Absense放置時間順
    /// </summary>
    public static string sortTarget = "LV";
    /// <summary>
    /// Header label text for each sortTarget key; SetImage reads it with sortTarget as the key, so
    /// sortTarget must stay one of these four keys.
    /// </summary>
    public static Dictionary<string, string> sortTargetName = new Dictionary<string, string>(){
		{"LV","LV順"},
		{"Attack","攻撃力順"},
        {"Item","商品ゲット順"},
        {"Absence","放置時間順"}
	};
    Transform scrollTF;
    /// <summary>
    /// One-shot flag: when it is true as the layout activates, the previous selectedTartget list is
    /// kept instead of replaced, and OnActiveLayout sets it back to false right after.
    /// </summary>
    public static bool antiSelectedTartgetReset = false;
    /// <summary>
    /// Girl list indexes picked for sale, in tap order; the order gives each row its displayed
    /// number and the list is passed as is to Layout_SaleCharacterConf.
    /// </summary>
    public static List<int> selectedTartget;
    Animator animator = new Animator();
    /// <summary>
    /// Filled by SetImage with only the rows used in the current build, so RenumberBattleMember and
    /// ListPositionActive touch no leftover rows.
    /// </summary>
    Dictionary<int, Transform> listTFList;    //girlListId-Transform
    public override void Initialize() {
        scrollTF = FindTransform("Scroll");

        //ヘッダー
        GameObject powerUp_HeaderButtonBack = Find("Scroll/Header/PowerUp_HeaderButtonBack");
        ClickEvent.SetOnClickEvent(powerUp_HeaderButtonBack, () => {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_PowerUp");
        }, UIButtonMessage.Trigger.OnClick);

        GameObject memberEdit_HeaderButtonLeaderEdit = Find("Scroll/Header/MemberEdit_ButtonLeaderEdit");
        ClickEvent.SetOnClickEvent(memberEdit_HeaderButtonLeaderEdit, () => {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_LeaderEdit");
        }, UIButtonMessage.Trigger.OnClick);

        ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonSort"), () => {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            OpenSortPopup(() => {
                SetImage();
            });
        }, UIButtonMessage.Trigger.OnClick);

        //売却ボタンを押下
        GameObject buttonSale = Find("Front/ButtonSale");
        // The current list object itself is assigned, so the confirmation layout sees the same
        // picks this layout holds.
        ClickEvent.SetOnClickEvent(buttonSale, () => {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Layout_SaleCharacterConf.selectedTartget = selectedTartget;
            Control.ChangeLayout("Layout_SaleCharacterConf");
        }, UIButtonMessage.Trigger.OnClick);

        //ステータスポップアップ初期化
        statusPopupTF = GetLayout("Popup_CharaStatus").FindTransform("Alpha/Contents");
        statusPopup = GetLayout("Popup_CharaStatus").GetComponent<PopupController>();
        // The level digits are drawn by ImageNumber from the CommonSprite sheet; the three digit
        // renderers below are added to the popup's alphaSpriteRenderers list.
        statusPopupTF.Find("LV").GetComponent<ImageNumber>().Initialize(Asset.LoadAllSprite("CommonSprite"));
        statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(0).GetComponent<SpriteRenderer>());
        statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(1).GetComponent<SpriteRenderer>());
        statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(2).GetComponent<SpriteRenderer>());

        //ステータスポップアップ閉じるボタン
        ClickEvent.SetOnClickEvent(statusPopupTF.Find("Popup_CharaStatus_ButtonClose"), () => {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            statusPopup.ClosePopup();
        });
    }
    public override void OnActiveLayout() {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);

        Sound.PlayBGM_Farm();
        //キャラ売却確認画面から帰ってきた場合、選択状態を維持させる
        if (!antiSelectedTartgetReset) {
            // A fresh list drops earlier picks; it must exist before SetImage, which reads its
            // Count.
            selectedTartget = new List<int>();
        }
        antiSelectedTartgetReset = false;
        SetImage();
    }
    /// <summary>
    /// Starts true and is set false on each press, then true again once the long-tap timer opens
    /// the status popup; a tap that follows a finished long tap therefore does not change the
    /// picks.
    /// </summary>
    bool longTapped = true;
    /// <summary>
    /// Seconds left before ListPositionActive next checks row visibility; the first check waits 0.2
    /// s, later ones 0.1 s.
    /// </summary>
    float listPositionActiveCheckWait = 0.2f;
    /// <summary>
    /// Scroll Y at the moment of a press, used to cancel the long tap if the list was dragged.
    /// </summary>
    float longTapStartY;
    public override void Loop() {
        ListPositionActive();
        animator.Update(Time.time);
    }
    void SetImage() {
        // Rebuilt on each call, so the maps used by selection and visibility checks match the rows
        // made below.
        listTFList = new Dictionary<int, Transform>();
        //UIの値を書き換える
        //ソート順
        FindUILabel("Scroll/Header/SortBase/Label").text = sortTargetName[sortTarget];

        BattleMemberCaching();
        Dictionary<int, GirlSetting.RealGirlData> dataList = new Dictionary<int, GirlSetting.RealGirlData>();
        // Slots run from 1 to MaxGirlListIndex inclusive; empty or null ids are skipped, so the
        // dictionary keys have gaps.
        for (int girlListIndex = 1; girlListIndex <= GirlSetting.MaxGirlListIndex; girlListIndex++) {
            if (UserData.GetGirlListId(girlListIndex) == string.Empty || UserData.GetGirlListId(girlListIndex) == null) {
                continue;
            }
            dataList[girlListIndex] = GirlSetting.GetRealGirlData(UserData.GetGirlListId(girlListIndex), UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), false, false);
        }
        // The second OrderByDescending re-sorts the whole sequence by limitOverLevel, and since
        // LINQ ordering is stable, ties keep the level order. Example: (limit 1, LV 10), (limit 0,
        // LV 50), (limit 1, LV 30) become limit 1 LV 30, limit 1 LV 10, limit 0 LV 50.
        IOrderedEnumerable<KeyValuePair<int, GirlSetting.RealGirlData>> sortedDataList = dataList.OrderByDescending(n => n.Value.level).OrderByDescending(n => n.Value.limitOverLevel);   //レベル順
        if (sortTarget == "Attack") {
            sortedDataList = dataList.OrderByDescending(n => n.Value.attackPerSecond);   //攻撃力順
        } else if (sortTarget == "Item") {
            sortedDataList = dataList.OrderBy(n => n.Value.dropItemCycleCount);   //商品ゲット順
        } else if (sortTarget == "Absence") {
            sortedDataList = dataList.OrderByDescending(n => n.Value.absenceTimeSecond);   //放置時間
        }
        GameObject listBase = Find("Scroll/ListBase");
        // The template row stays hidden and only its clones are shown.
        listBase.SetActive(false);
        Transform listTFParent = FindTransform("Scroll/ListParent");
        // Hiding every child first keeps rows from a longer earlier list out of view when fewer
        // characters remain.
        Control.SetChildrenActive(listTFParent.gameObject, false);
        float basicListHeight = listBase.transform.localPosition.y; //最初に整列されているY値
        int columnNumberMax = 5;    //一行に五つ整列される想定
        float columnWidth = 1000f;  //列のX座標の幅
        float lineWidth = 290f;     //行のY座標の幅
        int listCount = 0;
        foreach (KeyValuePair<int, GirlSetting.RealGirlData> girlListIndexToRealGirlData in sortedDataList) {
            listCount++;
            Transform listObject;
            // Rows named List_1, List_2 and so on are reused across rebuilds; a clone of the
            // template is made only when that name is not found yet.
            if (listTFParent.Find("List_" + listCount)) {
                listObject = listTFParent.Find("List_" + listCount);
            } else {
                listObject = (GameObject.Instantiate(listBase) as GameObject).transform;
                listObject.name = "List_" + listCount;
                listObject.parent = listTFParent;
                listObject.localScale = new Vector3(1, 1, 1);
            }
            listTFList[girlListIndexToRealGirlData.Key] = listObject;
            // Each column is 1000 / 5 = 200 wide and 5 / 2 is integer 2, so X runs from -400 to
            // 400. Example: the 7th row gives (6 % 5) = 1, X = -400 + 200 = -200, and 6 / 5 = 1
            // line down, Y = base - 290.
            float tempX = 0f - columnWidth / columnNumberMax * (columnNumberMax / 2) + (columnWidth / columnNumberMax) * ((listCount - 1) % columnNumberMax);
            float tempY = basicListHeight - ((((listCount - 1) / columnNumberMax)) * lineWidth);
            listObject.localPosition = new Vector3(tempX, tempY, 0);
            listObject.gameObject.SetActive(true);
            SetListImage(listObject, girlListIndexToRealGirlData.Key, girlListIndexToRealGirlData.Value);
        }
        // Also written by SetSelectData, so the count shows even when there are no rows.
        FindUILabel("Front/NowCount/Label").text = selectedTartget.Count + "/10";
    }
    void SetListImage(Transform listObject, int girlListIndex, GirlSetting.RealGirlData realGirlData) {
#region キャラ情報取得
        //リーダー
        if (girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber())) {
            listObject.Find("IsLeader").gameObject.SetActive(true);
            realGirlData = GirlSetting.GetRealGirlData(realGirlData.girlId, realGirlData.limitOverLevel, realGirlData.level, true, true);
        } else {
            listObject.Find("IsLeader").gameObject.SetActive(false);
        }
#endregion 
        //キャラ画像
        listObject.Find("GirlIcon").GetComponent<UISprite>().atlas = (Asset.Load(realGirlData.iconTextureName + "Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
        listObject.Find("GirlIcon").GetComponent<UISprite>().spriteName = realGirlData.imageFileName;
        //攻撃力
        listObject.Find("Attack").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
        //継続時間
        listObject.Find("Time").GetComponent<UILabel>().text = (realGirlData.absenceTimeSecond / 60) + "分";
        //商品取得確率
        listObject.Find("Get").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.dropItemRank;
        // The small label shows whichever value the list is sorted by; only the LV mode also shows
        // the limit-over badge below.
        if (sortTarget == "LV") {
            //LV
            listObject.Find("LV").GetComponent<UILabel>().text = "LV." + realGirlData.level;
        } else if (sortTarget == "Attack") {
            //攻撃力
            listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.attackPerSecond);
        } else if (sortTarget == "Item") {
            //追加商品
            listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.dropItemRank);
        } else if (sortTarget == "Absence") {
            //放置時間
            listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.absenceTimeSecond / 60 + "分");
        }
        //限界突破
        if (realGirlData.limitOverLevel != 0 && sortTarget == "LV") {
            // Prefixing an empty string turns the number into text for the label.
            listObject.Find("LimitOverLV").GetComponent<UILabel>().text = string.Empty + realGirlData.limitOverLevel;
            listObject.Find("LimitOverLV").gameObject.SetActive(true);
            listObject.Find("LimitOverBase").gameObject.SetActive(true);
        } else {
            listObject.Find("LimitOverLV").gameObject.SetActive(false);
            listObject.Find("LimitOverBase").gameObject.SetActive(false);
        }
        //数字
        listObject.Find("Number").gameObject.SetActive(false);
        //選択済
        listObject.Find("Selected").gameObject.SetActive(false);

        //出撃中かのタッチイベント
        if (battleMemberData.ContainsKey(girlListIndex)) {
            ClickEvent.SetOnClickEvent(listObject.Find("ClickTarget"), () => {
                animator.AllClear();
            });
        } else {
            ClickEvent.SetOnClickEvent(listObject.Find("ClickTarget"), () => {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                // Clearing the animator drops the pending long-tap timer, so a short tap does not
                // open the status popup.
                animator.AllClear();

                if (longTapped) {
                    return;
                }
                NumberSaleMember(girlListIndex, listObject);
            });
        }

        // A press starts a 0.5 s timer named longTap; if it runs out before the click clears it,
        // the status popup opens instead of a pick.
        ClickEvent.SetOnPressEvent(listObject.Find("ClickTarget"), () => {
            longTapped = false;
            longTapStartY = FindTransform("Scroll").localPosition.y;
            animator.Add("longTap", 0.5f, 0, 0, 1, Animator.Animation.Empty, null, null, null, () => {
                // If the scroll moved more than 20 units either way since the press, the press is
                // treated as a drag and no popup opens.
                if (FindTransform("Scroll").localPosition.y - longTapStartY < -20 || FindTransform("Scroll").localPosition.y - longTapStartY > 20) {
                    return;
                }
                // The status popup stays closed until the StatusOpen tutorial has been viewed.
                if (!UserData.IsTutorialViewed("StatusOpen")) {
                    return;
                }

                statusPopupTF.Find("Name").GetComponent<UILabel>().text = "[ffde00]" + realGirlData.name;
                // A character at its highest limit-over level gets a red MAX after the name,
                // otherwise a nonzero limit-over level gets its number; zero adds nothing.
                if (realGirlData.limitOverLevel == realGirlData.maxLimitOverLevel) {
                    statusPopupTF.Find("Name").GetComponent<UILabel>().text += " [ff0000]MAX";
                } else if (realGirlData.limitOverLevel != 0) {
                    statusPopupTF.Find("Name").GetComponent<UILabel>().text += " [ff0000]" + realGirlData.limitOverLevel;
                }
                UISprite UISprite = statusPopupTF.Find("GirlImage/Image").GetComponent<UISprite>();
                UISprite.atlas = (Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
                // The popup uses the standing-pose sprite from a per-character atlas, not the list
                // icon atlas.
                UISprite.spriteName = realGirlData.imageFileName + "_wait0000";
                UISprite.MakePixelPerfect();
                statusPopupTF.Find("LV").GetComponent<ImageNumber>().SetNumber(realGirlData.level);
                statusPopupTF.Find("Status/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.attackPerSecond);
                statusPopupTF.Find("Status/Absence").GetComponent<UILabel>().text = (realGirlData.absenceTimeSecond / 60) + "分";
                statusPopupTF.Find("Status/Item").GetComponent<UILabel>().text = (realGirlData.dropItemRank);
                statusPopupTF.Find("Status/AttackRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
                statusPopupTF.Find("Status/AbsenceRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.absenceTimeRank;
                statusPopupTF.Find("Status/ItemRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + realGirlData.dropItemRank;
                statusPopup.OpenPopup();
                // Marks the long tap as done so the click that follows the release is ignored.
                longTapped = true;
            });
        });
        // Runs once per built row, so every row's selection marks, the count and the price are
        // redrawn each time.
        SetSelectData();
    }
    void BattleMemberCaching() {
        // A new dictionary is built each time, so a change of battle members shows on the next
        // SetImage. If one index is in two positions, the later position wins.
        battleMemberData = new Dictionary<int, int>();
        for (int positionNumber = 1; positionNumber <= GirlSetting.MaxBattleMemberCount; positionNumber++) {
            battleMemberData[UserData.GetBattleMemberGirlListIndex(positionNumber)] = positionNumber;
        }
    }
    /// <summary>
    /// Toggles a pick: a picked index is removed and the later picks move up one number; a new
    /// index is added at the end only while fewer than ten are picked.
    /// </summary>
    void NumberSaleMember(int girlListIndex, Transform listObject) {
        if (selectedTartget.IndexOf(girlListIndex) != -1) {
            selectedTartget.Remove(girlListIndex);
            SetSelectData();
            return;
        }
        if (selectedTartget.Count >= 10) {
            return;
        }
        selectedTartget.Add(girlListIndex);
        SetSelectData();
    }
    /// <summary>
    /// Redraws everything that depends on the picks: numbers, the count out of 10, which sale
    /// button is shown and the total price.
    /// </summary>
    void SetSelectData() {
        RenumberBattleMember();
        FindUILabel("Front/NowCount/Label").text = selectedTartget.Count + "/10";
        // With nothing picked, the grey sale button replaces the active one, so the confirmation
        // layout cannot open with an empty list.
        if (selectedTartget.Count == 0) {
            Hide("Front/ButtonSale");
            Show("Front/ButtonSale_g");
        } else {
            Show("Front/ButtonSale");
            Hide("Front/ButtonSale_g");
        }
        // Summed as long so many high prices do not overflow; the {0:#,0} format adds thousands
        // separators, for example 12345 shows as 12,345.
        long sellAmount = 0;
        foreach (var targetGirlListIndex in selectedTartget) {
            sellAmount += GirlSetting.GetSellPrice(targetGirlListIndex);
        }
        FindUILabel("Front/SaleAmount/Label").text = string.Format("{0:#,0}", sellAmount);
    }
    void RenumberBattleMember() {
        foreach (KeyValuePair<int, Transform> d in listTFList) {
            if (selectedTartget.IndexOf(d.Key) != -1) {
                // The number is the position in the pick order plus one; for example, the third
                // pick shows the MemberEdit_ListNumber_3 sprite.
                d.Value.Find("Number").GetComponent<UISprite>().spriteName = "MemberEdit_ListNumber_" + (selectedTartget.IndexOf(d.Key) + 1);
                d.Value.Find("Number").gameObject.SetActive(true);
                d.Value.Find("Selected").gameObject.SetActive(true);
            } else {
                d.Value.Find("Number").gameObject.SetActive(false);
                d.Value.Find("Selected").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// ソートの順番を入れ替えるポップアップ
    /// </summary>
    public void OpenSortPopup(System.Action finishAction) {
        // The button for the current sort is hidden and its grey variant shown, so only the other
        // three orders can be chosen.
        PopupController popup = GetLayout("Popup_Sort").GetComponent<PopupController>();
        Transform ContentsTF = GetLayout("Popup_Sort").FindTransform("Alpha/Contents");
        ContentsTF.Find("Popup_Sort_ButtonLV").gameObject.SetActive(sortTarget != "LV");
        ContentsTF.Find("Popup_Sort_ButtonLV_g").gameObject.SetActive(sortTarget == "LV");
        ContentsTF.Find("Popup_Sort_ButtonAttack").gameObject.SetActive(sortTarget != "Attack");
        ContentsTF.Find("Popup_Sort_ButtonAttack_g").gameObject.SetActive(sortTarget == "Attack");
        ContentsTF.Find("Popup_Sort_ButtonItem").gameObject.SetActive(sortTarget != "Item");
        ContentsTF.Find("Popup_Sort_ButtonItem_g").gameObject.SetActive(sortTarget == "Item");
        ContentsTF.Find("Popup_Sort_ButtonAbsence").gameObject.SetActive(sortTarget != "Absence");
        ContentsTF.Find("Popup_Sort_ButtonAbsence_g").gameObject.SetActive(sortTarget == "Absence");

        ClickEvent.SetOnClickEvent(ContentsTF.Find("Popup_Sort_ButtonLV"), () => {
            Sound.PlaySEAutoChannel (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,1f);
            sortTarget = "LV";
            // finishAction runs after sortTarget changes, so SetImage rebuilds with the new order
            // and label.
            finishAction();
            popup.ClosePopup();
        });
        ClickEvent.SetOnClickEvent(ContentsTF.Find("Popup_Sort_ButtonAttack"), () => {
            Sound.PlaySEAutoChannel (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,1f);
            sortTarget = "Attack";
            finishAction();
            popup.ClosePopup();
        });
        ClickEvent.SetOnClickEvent(ContentsTF.Find("Popup_Sort_ButtonItem"), () => {
            Sound.PlaySEAutoChannel (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,1f);
            sortTarget = "Item";
            finishAction();
            popup.ClosePopup();
        });
        ClickEvent.SetOnClickEvent(ContentsTF.Find("Popup_Sort_ButtonAbsence"), () => {
            Sound.PlaySEAutoChannel (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,1f);
            sortTarget = "Absence";
            finishAction();
            popup.ClosePopup();
        });
        // OK closes the popup without changing the order.
        ClickEvent.SetOnClickEvent(ContentsTF.Find("Popup_Sort_ButtonOK"), () => {
            Sound.PlaySEAutoChannel (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,1f);
            popup.ClosePopup();
        });

        popup.OpenPopup();
    }
    void ListPositionActive() {
        // Counts down by frame time and does its work only when the wait reaches zero.
        listPositionActiveCheckWait -= Time.deltaTime;
        if (listPositionActiveCheckWait > 0) {
            return;
        }
        listPositionActiveCheckWait = 0.1f; //0.1秒周期
        int checkCount = 0;
        // Uses only rows in the current build; each row's on-screen Y is its own Y plus the scroll
        // offset.
        foreach (KeyValuePair<int, Transform> temp in listTFList) {
            checkCount++;
            if (checkCount == listTFList.Count) {
                break;
            }
            // Rows within 800 units above or below the view stay active; for example, a row at
            // -1000 with the scroll at 300 sits at -700 and is shown.
            if (temp.Value.localPosition.y + scrollTF.localPosition.y < 800 && temp.Value.localPosition.y + scrollTF.localPosition.y > -800) {
                temp.Value.gameObject.SetActive(true);
            } else {
                temp.Value.gameObject.SetActive(false);
            }
        }
    }
}
