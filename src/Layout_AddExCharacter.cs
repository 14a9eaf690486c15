/*
 * Runs the ex-character shop screen. It lays out one row per ex-character id in a two-column grid,
 * fills each row with that character's stats and a level-up button, and lets the player buy the
 * next level with diamonds or gold. OnActiveLayout calls SetImage, which reuses or clones row
 * objects and calls SetListImage for each one. A row button opens the purchase popup through
 * OpenExCharacterPopup, whose confirm button calls BuyExCharacter or BuyExCharacterGold, and both
 * rerun SetImage after a successful purchase. Loop reads the row list that SetImage builds and
 * swaps every row between its current and next-level stat panels every three seconds.
 */
using com.dornetro.unityLibraries.L2;
using System.Collections.Generic;
using UnityEngine;

public class Layout_AddExCharacter : L2_LayoutController
{
    /// <summary>
    /// Static, so the value is shared by every instance of this layout; each purchase attempt sets
    /// it, and opening the purchase popup or retrying a diamond purchase clears it.
    /// </summary>
    private static bool antiDoubleClick;
    /// <summary>
    /// Seconds left before Loop next swaps the stat panels; Loop puts it back to 3 after each swap.
    /// </summary>
    private float statusChangeWait = 3f;
    /// <summary>
    /// True while the rows show their StatusNext panel, false while they show StatusNow.
    /// </summary>
    private bool statusChangeStatus;
    /// <summary>
    /// Row transforms filled by SetImage; Loop walks this list to swap panels, so it holds only the
    /// rows in use for the current id list.
    /// </summary>
    private List<Transform> listTFList;

    /// <summary>
    /// Wires the header buttons; each handler plays the tap sound and then changes scene or layout,
    /// or opens the status help popup.
    /// </summary>
    public override void Initialize()
    {
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/PowerUp_HeaderButtonBack"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("FarmScene", string.Empty, false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/CharaShop_Button_Normal"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_AddCharacter");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_Hatena"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            GetLayout("Popup_AboutStatus").GetComponent<PopupController>().OpenPopup();
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_FarmShop_g"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("ShopScene", "Layout_FarmShop", false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_BattleShop_g"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("ShopScene", "Layout_BattleShop", false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/Button_RaidBossShop_g"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("ShopScene", "Layout_RaidBossShop", false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTop_DiaPlus"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(Find("Scroll/Header/ExCharaShop_ButtonDetail"), delegate
        {
            Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
            Control.ChangeLayout("Layout_AboutExCharacter");
        }, UIButtonMessage.Trigger.OnClick);
    }

    /// <summary>
    /// Shows the shared header and bottom buttons, starts the farm BGM, builds the sprite caches
    /// that OnLeaveLayout clears, and rebuilds the rows.
    /// </summary>
    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(true);
        GlobalLayoutController.SetBottomButtonActive(true);
        Sound.PlayBGM_Farm();
        GirlController.MakeSpriteCache();
        AttackEffectController.MakeSpriteCache();
        // SetImage also refreshes the diamond count and recreates listTFList, which Loop depends
        // on.
        SetImage();

        // The battle shop button shows only when IsBottomOpen(6) is true; otherwise its Hatena
        // placeholder takes its place, so exactly one of the pair is visible.
        if (GlobalLayoutController.IsBottomOpen(6))
        {
            this.Show("Scroll/Header/Button_BattleShop_g");
            this.Hide("Scroll/Header/Button_BattleShop_Hatena");
        }
        else
        {
            this.Hide("Scroll/Header/Button_BattleShop_g");
            this.Show("Scroll/Header/Button_BattleShop_Hatena");
        }

        // Same pairing for the raid boss shop button, keyed on IsBottomOpen(4).
        if (GlobalLayoutController.IsBottomOpen(4))
        {
            this.Show("Scroll/Header/Button_RaidBossShop_g");
            this.Hide("Scroll/Header/Button_RaidBossShop_Hatena");
        }
        else
        {
            this.Hide("Scroll/Header/Button_RaidBossShop_g");
            this.Show("Scroll/Header/Button_RaidBossShop_Hatena");
        }
    }

    /// <summary>
    /// Counts the wait down by Time.deltaTime and, once it reaches zero or less, resets it and
    /// flips every row between panels. Example: with calls 0.5 s apart, the sixth call takes the
    /// wait from 0.5 to 0 and performs the swap.
    /// </summary>
    public override void Loop()
    {
        statusChangeWait -= Time.deltaTime;

        if (statusChangeWait > 0f)
        {
            return;
        }

        // The wait is reset to a fixed 3 rather than having 3 added, so any time past zero on the
        // triggering call is dropped.
        statusChangeWait = 3f;

        // The rows were showing StatusNext, so they switch back to StatusNow; the else branch does
        // the opposite.
        if (statusChangeStatus)
        {
            statusChangeStatus = false;

            foreach (var item in listTFList)
            {
                item.Find("Camera18/StatusNow").gameObject.SetActive(true);
                item.Find("Camera18/StatusNext").gameObject.SetActive(false);
            }
        }
        else
        {
            statusChangeStatus = true;

            foreach (var item in listTFList)
            {
                item.Find("Camera18/StatusNow").gameObject.SetActive(false);
                item.Find("Camera18/StatusNext").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole list from GirlSetting.GetExCharacterIdList(). It runs again after each
    /// purchase so that levels, prices and buttons reflect the new level.
    /// </summary>
    private void SetImage()
    {
        // Formats the diamond count with group separators, e.g. 12345 becomes "12,345".
        FindUILabel("Scroll/Header/DiaCount").text = string.Format("{0:#,0}", MelvaviaStone.currentStoneCount);

        // A fresh list, so Loop never touches rows left over from an earlier call.
        listTFList = new List<Transform>();

        string[] exCharacterIdList = GirlSetting.GetExCharacterIdList();
        GameObject goBase = Find("Scroll/ListBase");
        // The template row is kept hidden, and new rows are cloned from it.
        goBase.SetActive(false);
        Transform parent = FindTransform("Scroll/ListParent");
        // Hides every existing row first; rows reused below are reactivated, so any extra rows
        // left from a longer earlier list stay hidden.
        Control.SetChildrenActive(parent.gameObject, false);

        // Every row is placed relative to the template's y position; footCount is the number of
        // columns and gap the vertical distance between rows.
        float listBaseYPos = goBase.transform.localPosition.y;
        int footCount = 2;
        float gap = 560;

        int loopCount = 0;

        foreach (string value in exCharacterIdList)
        {
            loopCount++;

            Transform tfListObject;
            // Row objects are named List_1, List_2 and so on by position and reused across calls,
            // so only ids beyond the existing count create a new clone.
            if (parent.Find("List_" + loopCount))
            {
                tfListObject = parent.Find("List_" + loopCount);
            }
            else
            {
                // The clone is taken from the template, named for reuse on the next rebuild,
                // parented under ListParent and given unit scale.
                GameObject go = Instantiate(goBase) as GameObject;
                go.name = "List_" + loopCount;
                tfListObject = go.transform;
                tfListObject.parent = parent;
                tfListObject.localScale = new Vector3(1f, 1f, 1f);
            }

            listTFList.Add(tfListObject);

            float xPos = 0;
            // The column comes from the index modulo 2 and the row from integer division by 2.
            // Example: the third id has index 2, giving x = -205 + 410 * 0 = -205 and y = base - 1
            // * 560, the left cell of the second row; the fourth id gives x = 205 on the same row.
            xPos = -205 + 410 * ((loopCount - 1) % footCount);
            float yPos = listBaseYPos - ((loopCount - 1) / footCount) * gap;
            tfListObject.localPosition = new Vector3(xPos, yPos, 0);
            tfListObject.gameObject.SetActive(true);
            SetListImage(tfListObject, value);
        }
    }

    /// <summary>
    /// Fills one row for the character id in Value, choosing one of three displays from the stored
    /// level: 0, the data's maxLevel, or anything in between.
    /// </summary>
    private void SetListImage(Transform listObject, string Value)
    {
        // Data for the stored level; it also supplies the image, price type, cost and level-up
        // flag used after the branches, and the button handlers capture it.
        var realGirlData = GirlSetting.GetRealExGirlData(Value, UserData.GetExCharacterLevel(Value));

        GirlSetting.RealGirlData _realGirlData;

        // At level 0 the character is not yet bought, so both panels show the level-1 stats on the
        // plain background with no plus icon, and the swap in Loop shows no visible change.
        if (realGirlData.level == 0)
        {
            _realGirlData = GirlSetting.GetRealExGirlData(Value, 1);
            listObject.Find("Camera18/StatusNow/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification;
            listObject.Find("Camera18/StatusNow/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", _realGirlData.attackPerSecond);
            // The absence time is held in seconds and shown in minutes by dividing by 60.
            listObject.Find("Camera18/StatusNow/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/StatusNext/StatusBase").GetComponent<UISprite>().spriteName = "ExCharaShop_ListStatusBase";
            listObject.Find("Camera18/StatusNext/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification;
            listObject.Find("Camera18/StatusNext/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", _realGirlData.attackPerSecond);
            listObject.Find("Camera18/StatusNext/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/PlusIcon").gameObject.SetActive(false);
        }
        else if (realGirlData.level == realGirlData.maxLevel)
        {
            // At max level both panels show the current stats, and the plus icon sprite is picked
            // by level number, e.g. level 3 selects "ExCharaShop_Plus3".
            _realGirlData = GirlSetting.GetRealExGirlData(Value, UserData.GetExCharacterLevel(Value));
            listObject.Find("Camera18/StatusNow/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification;
            listObject.Find("Camera18/StatusNow/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", _realGirlData.attackPerSecond);
            listObject.Find("Camera18/StatusNow/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/StatusNext/StatusBase").GetComponent<UISprite>().spriteName = "ExCharaShop_ListStatusBase";
            listObject.Find("Camera18/StatusNext/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification;
            listObject.Find("Camera18/StatusNext/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", _realGirlData.attackPerSecond);
            listObject.Find("Camera18/StatusNext/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/PlusIcon").GetComponent<UISprite>().spriteName = "ExCharaShop_Plus" + _realGirlData.level;
            listObject.Find("Camera18/PlusIcon").gameObject.SetActive(true);
        }
        else
        {
            // Between levels, StatusNow shows the current stats and StatusNext shows current →
            // next on a second background sprite, with the next values wrapped in NGUI colour
            // tags.
            _realGirlData = GirlSetting.GetRealExGirlData(Value, UserData.GetExCharacterLevel(Value));
            // Data for the stored level plus one, used only for the next-level panel.
            var realGirlData2 = GirlSetting.GetRealExGirlData(Value, UserData.GetExCharacterLevel(Value) + 1);
            listObject.Find("Camera18/StatusNow/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification;
            listObject.Find("Camera18/StatusNow/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", _realGirlData.attackPerSecond);
            listObject.Find("Camera18/StatusNow/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/StatusNext/StatusBase").GetComponent<UISprite>().spriteName = "ExCharaShop_ListStatusBase2";
            listObject.Find("Camera18/StatusNext/AttackMag").GetComponent<UILabel>().text = "×" + _realGirlData.exAttackMagnification + "→[ffec00]×" + realGirlData2.exAttackMagnification;
            // The next-level attack field shows only the next value, not a current → next pair.
            listObject.Find("Camera18/StatusNext/Attack").GetComponent<UILabel>().text = "[ffec00]" + string.Format("{0:#,0}", realGirlData2.attackPerSecond);
            listObject.Find("Camera18/StatusNext/Absense").GetComponent<UILabel>().text = _realGirlData.absenceTimeSecond / 60 + "分→[ffec00]" + realGirlData2.absenceTimeSecond / 60 + "分";

            listObject.Find("Camera18/PlusIcon").GetComponent<UISprite>().spriteName = "ExCharaShop_Plus" + _realGirlData.level;
            listObject.Find("Camera18/PlusIcon").gameObject.SetActive(true);
        }

        // Every row starts on StatusNow, wherever Loop is in its cycle.
        listObject.Find("Camera18/StatusNow").gameObject.SetActive(true);
        listObject.Find("Camera18/StatusNext").gameObject.SetActive(false);
        // The row's animation is copied from a prefab named by the image file name with
        // "_wait_ssa" appended.
        listObject.Find("GirlImage").GetComponent<SsSprite>().Animation = (Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        listObject.Find("Camera18/CharaName").GetComponent<UISprite>().spriteName = "ExCharaShop_CharaName_" + Value;

        // enableLevelUp decides between a price button and the bought button, and priceType picks
        // the diamond or the gold button, so exactly one of the three buttons is active.
        if (realGirlData.enableLevelUp)
        {
            if (realGirlData.priceType == GirlSetting.FirstPriceType.Dia)
            {
                listObject.Find("CharaShop_ButtonDia/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.levelUpCost);
                // The handler captures this call's realGirlData, so the popup shows the data from
                // the latest rebuild.
                ClickEvent.SetOnClickEvent(listObject.Find("CharaShop_ButtonDia"), delegate
                {
                    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                    OpenExCharacterPopup(realGirlData);
                });

                listObject.Find("CharaShop_ButtonGold").gameObject.SetActive(false);
                listObject.Find("CharaShop_ButtonBought").gameObject.SetActive(false);
                listObject.Find("CharaShop_ButtonDia").gameObject.SetActive(true);
            }
            else
            {
                listObject.Find("CharaShop_ButtonGold/Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.levelUpCost);
                ClickEvent.SetOnClickEvent(listObject.Find("CharaShop_ButtonGold"), delegate
                {
                    Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                    OpenExCharacterPopup(realGirlData);
                });

                listObject.Find("CharaShop_ButtonGold").gameObject.SetActive(true);
                listObject.Find("CharaShop_ButtonBought").gameObject.SetActive(false);
                listObject.Find("CharaShop_ButtonDia").gameObject.SetActive(false);
            }
        }
        else
        {
            // No further level can be bought, so only the bought button stays visible.
            listObject.Find("CharaShop_ButtonBought").gameObject.SetActive(true);
            listObject.Find("CharaShop_ButtonGold").gameObject.SetActive(false);
            listObject.Find("CharaShop_ButtonDia").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the shared Popup_BattleShop_Ex layout for one character and opens it; the confirm
    /// button is rewired on each call to buy with the currency given by realGirlData.priceType.
    /// </summary>
    private void OpenExCharacterPopup(GirlSetting.RealGirlData realGirlData)
    {
        // Clearing the static flag here lets the purchase method for this opening get past its
        // guard.
        antiDoubleClick = false;

        var popupObj = GetLayout("Popup_BattleShop_Ex");
        // Each call hands the popup controller a new list that holds only this popup's girl image
        // and shadow renderers.
        popupObj.GetComponent<PopupController>().alphaSpriteRenderers = new List<SpriteRenderer>();
        popupObj.GetComponent<PopupController>().alphaSpriteRenderers.Add(popupObj.Find("Alpha/Contents/GirlBase/GirlImage").GetComponent<SpriteRenderer>());
        popupObj.GetComponent<PopupController>().alphaSpriteRenderers.Add(popupObj.Find("Alpha/Contents/GirlBase/Shadow").GetComponent<SpriteRenderer>());
        var image = popupObj.Find("Alpha/Contents/GirlBase/Image").GetComponent<UISprite>();
        // The atlas comes from a prefab named from the image file name, and the sprite is that
        // atlas's first wait frame, resized to its pixel size.
        image.atlas = (Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
        image.spriteName = realGirlData.imageFileName + "_wait0000";
        image.MakePixelPerfect();
        popupObj.FindUILabel("Alpha/Contents/Name").text = "[ffffff]" + realGirlData.name;
        // The name shows the level being bought, which is the stored level plus one; when the
        // stored level is one below maxLevel, "MAX" replaces the number. Example: with maxLevel 5,
        // stored level 4 shows MAX and stored level 2 shows 3.
        if (realGirlData.level == realGirlData.maxLevel - 1)
        {
            popupObj.FindUILabel("Alpha/Contents/Name").text += " [ff9b9b]MAX";
        }
        else
        {
            popupObj.FindUILabel("Alpha/Contents/Name").text += " [ff9b9b]" + (realGirlData.level + 1);
        }
        popupObj.FindUISprite("Alpha/Contents/CharaName").spriteName = "ExCharaShop_CharaName_" + realGirlData.girlId;

        // The status line takes three forms: not purchased at level 0, the current multiplier
        // alone at maxLevel, and current ⇒ next multiplier in between.
        if (realGirlData.level == 0)
        {
            popupObj.Find("Alpha/Contents/Status").GetComponent<UILabel>().text = "現在：未購入";
        }
        else if (realGirlData.level == realGirlData.maxLevel)
        {
            popupObj.Find("Alpha/Contents/Status").GetComponent<UILabel>().text = "現在：" + realGirlData.exAttackMagnification + "倍";
        }
        else
        {
            popupObj.Find("Alpha/Contents/Status").GetComponent<UILabel>().text = "現在：" + realGirlData.exAttackMagnification + "倍 ⇒ " + realGirlData.nextLevelExAttackMagnification + "倍";
        }

        // A diamond price shows the player's current diamonds and the diamond price block and puts
        // the confirm button at x 113; a gold price hides the diamond parts, shows the gold block
        // and puts the button at x 162.
        if (realGirlData.priceType == GirlSetting.FirstPriceType.Dia)
        {
            popupObj.FindUILabel("Alpha/Contents/NowDia").text = "現在:" + string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";
            popupObj.FindUILabel("Alpha/Contents/DiaBase/Price").text = string.Format("{0:#,0}", realGirlData.levelUpCost);
            ClickEvent.SetOnClickEvent(popupObj.Find("Alpha/Contents/BattleShop_PopupButton"), delegate
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                // The popup closes before the purchase runs, and the diamond purchase shows its
                // own connecting indicator.
                GetLayout("Popup_BattleShop_Ex").GetComponent<PopupController>().ClosePopup();
                BuyExCharacter(realGirlData, popupObj);
            }, UIButtonMessage.Trigger.OnClick);
            popupObj.FindTransform("Alpha/Contents/BattleShop_PopupButton").localPosition = new Vector3(113f, -117f, 0f);

            popupObj.Show("Alpha/Contents/NowDia");
            popupObj.Show("Alpha/Contents/DiaBase");
            popupObj.Show("Alpha/Contents/Dia_Icon");
            popupObj.Hide("Alpha/Contents/GoldBase");

        }
        else
        {
            popupObj.FindUILabel("Alpha/Contents/GoldBase/Price").text = string.Format("{0:#,0}", realGirlData.levelUpCost);
            popupObj.FindTransform("Alpha/Contents/BattleShop_PopupButton").localPosition = new Vector3(162f, -117f, 0f);
            ClickEvent.SetOnClickEvent(popupObj.Find("Alpha/Contents/BattleShop_PopupButton"), delegate
            {
                Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
                GetLayout("Popup_BattleShop_Ex").GetComponent<PopupController>().ClosePopup();
                BuyExCharacterGold(realGirlData, popupObj);
            }, UIButtonMessage.Trigger.OnClick);

            popupObj.Hide("Alpha/Contents/NowDia");
            popupObj.Hide("Alpha/Contents/DiaBase");
            popupObj.Hide("Alpha/Contents/Dia_Icon");
            popupObj.Show("Alpha/Contents/GoldBase");
        }

        popupObj.GetComponent<PopupController>().OpenPopup();
    }

    /// <summary>
    /// Buys one level with diamonds through MelvaviaStone.UseStone, passing the cost, a success
    /// callback, a failure callback, the tag "exChara" and the character id.
    /// </summary>
    private void BuyExCharacter(GirlSetting.RealGirlData realGirlData, L2_LayoutController popupObj)
    {
        // Blocks a second call while an attempt is under way; OpenExCharacterPopup and the retry
        // action clear the flag.
        if (antiDoubleClick)
        {
            return;
        }
        antiDoubleClick = true;

        // When MelvaviaStone.IsBuyable(cost) is false, the not-enough-diamonds popup is shown and
        // nothing is charged.
        if (!MelvaviaStone.IsBuyable(realGirlData.levelUpCost))
        {
            GlobalLayoutController.ViewDiaTarinaiPopup();
            return;
        }
        // Stored in serverErrorRetryAction before the request; it clears the guard first, because
        // otherwise the rerun would return at the guard.
        GlobalLayoutController.serverErrorRetryAction = () =>
        {
            antiDoubleClick = false;
            BuyExCharacter(realGirlData, popupObj);
        };
        // The connecting indicator stays up until the success callback hides it.
        GlobalLayoutController.ViewConnecting();

        MelvaviaStone.UseStone(
            realGirlData.levelUpCost,
            () =>
            {
                // The level is stored only after UseStone reports success, one above the level
                // captured when the popup was filled.
                UserData.SetExCharacterLevel(realGirlData.girlId, realGirlData.level + 1);

                Sound.PlaySEAutoChannel(Asset.Load("SE_kyouka_issyoni", typeof(AudioClip)) as AudioClip, 1f);
                // Rebuilding the rows shows the new level, the next price and the new diamond
                // count.
                SetImage();
                GlobalLayoutController.HideConnecting();
                popupObj.GetComponent<PopupController>().ClosePopup();
            },
            () =>
            {
                // On failure the level is unchanged, and the guard stays set until the retry
                // action runs.
                GlobalLayoutController.ViewServerError();
            },
             "exChara",
             realGirlData.girlId,
             string.Empty,
             string.Empty,
             string.Empty
        );
    }

    /// <summary>
    /// Buys one level with gold entirely locally, with no server call, connecting indicator or
    /// retry action.
    /// </summary>
    private void BuyExCharacterGold(GirlSetting.RealGirlData realGirlData, L2_LayoutController popupObj)
    {
        if (antiDoubleClick)
        {
            return;
        }
        antiDoubleClick = true;

        // When UserData.IsGoldBuyable(cost) is false, the not-enough-gold popup is shown and gold
        // and level stay unchanged.
        if (!UserData.IsGoldBuyable(realGirlData.levelUpCost))
        {
            GlobalLayoutController.ViewGoldTarinaiPopup();
            return;
        }

        // The cost is subtracted by passing its negative to UpGoldCount, e.g. a cost of 5000
        // passes -5000, and then the level is raised by one.
        UserData.UpGoldCount(0 - realGirlData.levelUpCost);
        UserData.SetExCharacterLevel(realGirlData.girlId, realGirlData.level + 1);

        Sound.PlaySEAutoChannel(Asset.Load("SE_kyouka_issyoni", typeof(AudioClip)) as AudioClip, 1f);
        // Rebuilds the rows so the new level and the next price are shown.
        SetImage();
        popupObj.GetComponent<PopupController>().ClosePopup();
    }

    /// <summary>
    /// Releases the sprite caches built in OnActiveLayout.
    /// </summary>
    public override void OnLeaveLayout()
    {
        GirlController.ClearSpriteCache();
        AttackEffectController.ClearSpriteCache();
    }
}
