/*
 * Fills a raid-boss ranking-prize screen from the prize tables in RaidBoss2, and returns to the
 * raid-boss top layout from any of its three back buttons. On activation it downloads the raid
 * settings if no win prize is loaded yet. SetImage then picks one of three scroll variants: the
 * sea variant for sea or Douwa stages, the iOS variant on iOS, or the standard one. Each variant
 * fills the win-prize counts, two featured characters with their rank icons and absence minutes,
 * and one row per rank key of the ranking prize list. All values come from the static
 * currentWinPrize and currentRankingPrize, which must be filled before any fill method runs.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries.L2;

public class Layout_RaidBoss2RankingPrize : global::L2_LayoutController
{
    #region implemented abstract members of L2_LayoutController
    /// <summary>
    /// Only one of the three scroll variants is visible at a time, and each has its own back
    /// button, so each gets the same handler. A variant whose button is not wired here would have a
    /// back button that does nothing.
    /// </summary>
    public override void Initialize ()
    {
        ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Ranking_Header_ButtonBack"), delegate {
            // The tap sound is loaded by asset name on every click, before the layout switch.
            Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeLayout ("Layout_RaidBoss2Top");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent (Find ("Scroll_iOS/Header/Ranking_Header_ButtonBack"), delegate {
            Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeLayout ("Layout_RaidBoss2Top");
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent (Find ("Scroll_Sea/Header/Ranking_Header_ButtonBack"), delegate {
            Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
            Control.ChangeLayout ("Layout_RaidBoss2Top");
        }, UIButtonMessage.Trigger.OnClick);
    }

    /// <summary>
    /// Runs each time the layout becomes active, so every entry refills the screen from the current
    /// RaidBoss2 data rather than keeping what an earlier entry drew.
    /// </summary>
    public override void OnActiveLayout ()
    {
        GlobalLayoutController.SetHeaderActive (false);
        GlobalLayoutController.SetBottomButtonActive (true);
        // Only currentWinPrize is checked to decide whether to download. SetImage also indexes
        // currentRankingPrize, so it relies on that table being filled whenever currentWinPrize is
        // non-null.
        if (RaidBoss2.currentWinPrize == null) {
            // SetImage runs inside the completion callback, so it only reads the prize tables
            // after the download has delivered them. If the callback is never invoked, the screen
            // stays unfilled.
            RaidBoss2.DownLoadRaidBoss2Setting (delegate {
                SetImage ();
            });
        } else {
            SetImage ();
        }
    }

    /// <summary>
    /// Chooses the scroll variant and fills it. Exactly one of Scroll, Scroll_iOS and Scroll_Sea
    /// ends up shown on every path, because each branch hides the other two before filling its own.
    /// </summary>
    private void SetImage()
    {
        if (RaidBoss2.IsSeaStage())
        {
            Hide("Scroll");
            Hide("Scroll_iOS");
            Show("Scroll_Sea");
            SetSeaStageImage();
            return;
        }
        // A Douwa stage gets the same sea layout and fill as a sea stage. Since both checks lead
        // to identical steps, their order does not change the result.
        if (RaidBoss2.IsDouwaStage())
        {
            Hide("Scroll");
            Hide("Scroll_iOS");
            Show("Scroll_Sea");
            SetSeaStageImage();
            return;
        }
        // Scroll_Sea is hidden once here because both remaining paths, iOS and standard, need it
        // off.
        Hide("Scroll_Sea");
        if (platformMode == PlatformMode.iOS)
        {
            Hide("Scroll");
            Show("Scroll_iOS");
            SetImage_iOS();
            return;
        }
        Show("Scroll");
        Hide("Scroll_iOS");
        // currentWinPrize holds gold at index 0 and medals at index 1. Both values are strings,
        // and int.Parse throws if either is not a plain integer.
        Find("Scroll/WinPrize/GoldCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[0].value));
        Find("Scroll/WinPrize/MedalCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[1].value));
        // For raid ids below the threshold, the top image is hidden and PrizeDetail_Image11 is
        // left as it is. From the threshold on, Image11 is hidden and TopImage shows a sprite
        // named after the rank-1 prize value.
        if (RaidBoss2.currentRaidBossId < 20160602)
        {
            Hide("Scroll/TopImage");
        }
        else
        {
            Hide("Scroll/PrizeDetail_Image11");
            Show("Scroll/TopImage");
            FindUISprite("Scroll/TopImage").spriteName = "PrizeDetail_" + RaidBoss2.currentRankingPrize[1][0].value;
        }
        // The featured pair comes from rank keys 50 (left) and 1000 (right), so both keys must
        // exist in currentRankingPrize. Each key's first prize value becomes the suffix of both
        // the portrait sprite and the name sprite.
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[50][0].value;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[1000][0].value;
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[50][0].value;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[1000][0].value;
        // The character data is looked up by the same prize value used for the portrait, so the
        // stats shown match the character pictured.
        GirlSetting.RealGirlData leftStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[50][0].value);
        GirlSetting.RealGirlData rightStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[1000][0].value);
        // Each rank value drives two sprite sets, RankIcon_ and RankIcon2_, so both sets need a
        // sprite for every rank value the data can hold.
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/AttackRank").spriteName = "RankIcon_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/AttackRank2").spriteName = "RankIcon2_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/ItemRank").spriteName = "RankIcon_" + leftStatus.dropItemRank;
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/ItemRank2").spriteName = "RankIcon2_" + leftStatus.dropItemRank;
        FindUISprite("Scroll/RankingPrizeTop/LeftGirlImage/AbsenceRank").spriteName = "RankIcon_" + leftStatus.absenceTimeRank;
        // Integer division turns seconds into whole minutes and drops the remainder; for example,
        // 150 seconds shows as 2.
        Find("Scroll/RankingPrizeTop/LeftGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(leftStatus.absenceTimeSecond / 60);
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/AttackRank").spriteName = "RankIcon_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/AttackRank2").spriteName = "RankIcon2_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/ItemRank").spriteName = "RankIcon_" + rightStatus.dropItemRank;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/ItemRank2").spriteName = "RankIcon2_" + rightStatus.dropItemRank;
        FindUISprite("Scroll/RankingPrizeTop/RightGirlImage/AbsenceRank").spriteName = "RankIcon_" + rightStatus.absenceTimeRank;
        Find("Scroll/RankingPrizeTop/RightGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(rightStatus.absenceTimeSecond / 60);
        // Each rank key must match a child object named by that number under RankingPrizeList. For
        // example, key 50 writes into Scroll/RankingPrizeList/50, so the prefab needs one row per
        // key in the table.
        foreach (KeyValuePair<int, List<Prize.PrizeSettingBase>> rankList in RaidBoss2.currentRankingPrize)
        {
            // The first prize of a rank is either a character, whose value is a sprite suffix, or
            // gold, whose value is parsed as a count. Exactly one of the Girl and Gold children is
            // shown, so a row never displays both.
            if (rankList.Value[0].type == "girl")
            {
                FindUISprite("Scroll/RankingPrizeList/" + rankList.Key + "/Girl").spriteName = "PrizeDetail_ListImage_" + rankList.Value[0].value;
                Show("Scroll/RankingPrizeList/" + rankList.Key + "/Girl");
                Hide("Scroll/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            else
            {
                // A non-girl first prize must hold an integer string, or int.Parse throws and the
                // remaining rows stay unfilled.
                Find("Scroll/RankingPrizeList/" + rankList.Key + "/Gold/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[0].value));
                Hide("Scroll/RankingPrizeList/" + rankList.Key + "/Girl");
                Show("Scroll/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            // Every rank's list needs a second entry holding the medal count, whatever the first
            // prize type is.
            Find("Scroll/RankingPrizeList/" + rankList.Key + "/Medal/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[1].value));
        }
    }

    /// <summary>
    /// Fills the iOS variant the same way as the standard one, plus an extra layout choice keyed on
    /// the rank-1 prize value.
    /// </summary>
    private void SetImage_iOS()
    {
        GirlSetting.RealGirlData leftStatus;
        GirlSetting.RealGirlData rightStatus;
        // In both branches leftStatus comes from rank 50, the same rank as the left portrait and
        // name below, so the stats and the portrait describe the same character.
        if (RaidBoss2.currentRankingPrize[1][0].value != "BigEmily")
        {
            // When the rank-1 prize is not BigEmily, PrizeDetail_Image11 is hidden and the three
            // sections move up. Each of the three offsets is exactly 544 units above the other
            // branch's (145 vs -399, -512 vs -1056, -2044 vs -2588), which closes the space the
            // image would take.
            leftStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[50][0].value);
            rightStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[1000][0].value);
            Hide("Scroll_iOS/PrizeDetail_Image11");
            // Positions are set in both branches, not just one, so re-entering with different
            // rank-1 data always moves the sections to match that data.
            FindTransform("Scroll_iOS/RankingPrizeTop").localPosition = new Vector3(0, 145, 0);
            FindTransform("Scroll_iOS/RankingPrizeList").localPosition = new Vector3(0, -512, 0);
            FindTransform("Scroll_iOS/WinPrize").localPosition = new Vector3(0, -2044, 0);
            // The iOS-specific Image6 sprite is used only in this branch; the other branch
            // restores the plain sprite.
            FindUISprite("Scroll_iOS/RankingPrizeTop/PrizeDetail_Image6").spriteName = "PrizeDetail_Image6_iOS";
        }
        else
        {
            leftStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[50][0].value);
            rightStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[1000][0].value);
            // With BigEmily as the rank-1 prize, Image11 is shown and every section is pushed 544
            // units down to make room for it.
            Show("Scroll_iOS/PrizeDetail_Image11");
            FindTransform("Scroll_iOS/RankingPrizeTop").localPosition = new Vector3(0, -399, 0);
            FindTransform("Scroll_iOS/RankingPrizeList").localPosition = new Vector3(0, -1056, 0);
            FindTransform("Scroll_iOS/WinPrize").localPosition = new Vector3(0, -2588, 0);
            FindUISprite("Scroll_iOS/RankingPrizeTop/PrizeDetail_Image6").spriteName = "PrizeDetail_Image6";
        }
        // These top-section steps match the standard variant's line for line under the Scroll_iOS
        // root, so a change to one usually belongs in both.
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[50][0].value;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[1000][0].value;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[50][0].value;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[1000][0].value;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/AttackRank").spriteName = "RankIcon_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/AttackRank2").spriteName = "RankIcon2_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/ItemRank").spriteName = "RankIcon_" + leftStatus.dropItemRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/ItemRank2").spriteName = "RankIcon2_" + leftStatus.dropItemRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/LeftGirlImage/AbsenceRank").spriteName = "RankIcon_" + leftStatus.absenceTimeRank;
        Find("Scroll_iOS/RankingPrizeTop/LeftGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(leftStatus.absenceTimeSecond / 60);
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/AttackRank").spriteName = "RankIcon_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/AttackRank2").spriteName = "RankIcon2_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/ItemRank").spriteName = "RankIcon_" + rightStatus.dropItemRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/ItemRank2").spriteName = "RankIcon2_" + rightStatus.dropItemRank;
        FindUISprite("Scroll_iOS/RankingPrizeTop/RightGirlImage/AbsenceRank").spriteName = "RankIcon_" + rightStatus.absenceTimeRank;
        Find("Scroll_iOS/RankingPrizeTop/RightGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(rightStatus.absenceTimeSecond / 60);
        // The same row fill as the standard variant. Every rank key needs a matching child under
        // Scroll_iOS/RankingPrizeList.
        foreach (KeyValuePair<int, List<Prize.PrizeSettingBase>> rankList in RaidBoss2.currentRankingPrize)
        {
            if (rankList.Value[0].type == "girl")
            {
                FindUISprite("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Girl").spriteName = "PrizeDetail_ListImage_" + rankList.Value[0].value;
                Show("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Girl");
                Hide("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            else
            {
                Find("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Gold/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[0].value));
                Hide("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Girl");
                Show("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            Find("Scroll_iOS/RankingPrizeList/" + rankList.Key + "/Medal/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[1].value));
        }
        // The win prize is filled last here. Its order relative to the other steps has no effect,
        // because each step writes to separate objects.
        Find("Scroll_iOS/WinPrize/GoldCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[0].value));
        Find("Scroll_iOS/WinPrize/MedalCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[1].value));
    }
    /// <summary>
    /// Fills the sea variant. Three banner images are keyed on the rank 1, 3 and 30 prizes, and the
    /// featured pair comes from ranks 200 and 1000 instead of 50 and 1000.
    /// </summary>
    private void SetSeaStageImage()
    {
        // If the rank-1 value matches none of the four names, Image_1 keeps whatever sprite it
        // already had.
        if (RaidBoss2.currentRankingPrize[1][0].value == "Ver2Tsukuyomi")
        {
            FindUISprite("Scroll_Sea/Image_1").spriteName = "Image_Ver2Tsukuyomi";
            // Only this case sets a height; the other cases leave Image_1 at its current height.
            FindUISprite("Scroll_Sea/Image_1").height = 489;
        }
        else if (RaidBoss2.currentRankingPrize[1][0].value == "Ver2Fujin")
        {
            FindUISprite("Scroll_Sea/Image_1").spriteName = "Image_Ver2Fujin";
        }
        else if (RaidBoss2.currentRankingPrize[1][0].value == "Ver2Morrigan")
        {
            FindUISprite("Scroll_Sea/Image_1").spriteName = "Image_Ver2Morrigan";
        }
        else if (RaidBoss2.currentRankingPrize[1][0].value == "Ver2Succubus")
        {
            FindUISprite("Scroll_Sea/Image_1").spriteName = "Image_Ver2Succubus";
        }
        // Rank 3 chooses Image_2 from six names, and an unmatched value leaves the sprite
        // unchanged.
        if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2Fujin")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2Fujin";
        }
        else if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2Cinderella")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2Cinderella";
        }
        else if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2DarkMermaid")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2DarkMermaid";
        }
        else if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2SnowWhite")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2SnowWhite";
        }
        else if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2Morrigan")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2Morrigan";
        }
        else if (RaidBoss2.currentRankingPrize[3][0].value == "Ver2Succubus")
        {
            FindUISprite("Scroll_Sea/Image_2").spriteName = "Image_Ver2Succubus";
        }
        // Rank 30 chooses Image_3 from three names, and an unmatched value leaves the sprite
        // unchanged. Keys 1, 3 and 30 must all exist, or the indexer fails before the win prize is
        // drawn.
        if (RaidBoss2.currentRankingPrize[30][0].value == "Ver2Cinderella")
        {
            FindUISprite("Scroll_Sea/Image_3").spriteName = "Image_Ver2Cinderella";
        }
        else if (RaidBoss2.currentRankingPrize[30][0].value == "Ver2DarkMermaid")
        {
            FindUISprite("Scroll_Sea/Image_3").spriteName = "Image_Ver2DarkMermaid";
        }
        else if (RaidBoss2.currentRankingPrize[30][0].value == "Ver2SnowWhite")
        {
            FindUISprite("Scroll_Sea/Image_3").spriteName = "Image_Ver2SnowWhite";
        }
        Find("Scroll_Sea/WinPrize/GoldCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[0].value));
        Find("Scroll_Sea/WinPrize/MedalCount").GetComponent<ImageNumber2>().SetNumber(int.Parse(RaidBoss2.currentWinPrize[1].value));
        // Rank keys 200 and 1000 must both exist in currentRankingPrize for sea stages. The left
        // character's stats below are looked up from the same rank 200 value as its portrait.
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[200][0].value;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage").spriteName = "PrizeDetail_GirlImage_" + RaidBoss2.currentRankingPrize[1000][0].value;
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[200][0].value;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/GirlName").spriteName = "PrizeDetail_GirlName_" + RaidBoss2.currentRankingPrize[1000][0].value;
        GirlSetting.RealGirlData leftStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[200][0].value);
        GirlSetting.RealGirlData rightStatus = GirlSetting.GetRealGirlData(RaidBoss2.currentRankingPrize[1000][0].value);
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/AttackRank").spriteName = "RankIcon_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/AttackRank2").spriteName = "RankIcon2_" + leftStatus.attackPerSecondRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/ItemRank").spriteName = "RankIcon_" + leftStatus.dropItemRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/ItemRank2").spriteName = "RankIcon2_" + leftStatus.dropItemRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/LeftGirlImage/AbsenceRank").spriteName = "RankIcon_" + leftStatus.absenceTimeRank;
        Find("Scroll_Sea/RankingPrizeTop/LeftGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(leftStatus.absenceTimeSecond / 60);
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/AttackRank").spriteName = "RankIcon_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/AttackRank2").spriteName = "RankIcon2_" + rightStatus.attackPerSecondRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/ItemRank").spriteName = "RankIcon_" + rightStatus.dropItemRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/ItemRank2").spriteName = "RankIcon2_" + rightStatus.dropItemRank;
        FindUISprite("Scroll_Sea/RankingPrizeTop/RightGirlImage/AbsenceRank").spriteName = "RankIcon_" + rightStatus.absenceTimeRank;
        Find("Scroll_Sea/RankingPrizeTop/RightGirlImage/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(rightStatus.absenceTimeSecond / 60);
        // This is the same per-rank row fill as the other variants, so every key needs a matching
        // child under Scroll_Sea/RankingPrizeList.
        foreach (KeyValuePair<int, List<Prize.PrizeSettingBase>> rankList in RaidBoss2.currentRankingPrize)
        {
            if (rankList.Value[0].type == "girl")
            {
                FindUISprite("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Girl").spriteName = "PrizeDetail_ListImage_" + rankList.Value[0].value;
                Show("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Girl");
                Hide("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            else
            {
                Find("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Gold/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[0].value));
                Hide("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Girl");
                Show("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Gold");
            }
            Find("Scroll_Sea/RankingPrizeList/" + rankList.Key + "/Medal/Count").GetComponent<ImageNumber2>().SetNumber(int.Parse(rankList.Value[1].value));
        }
    }
    #endregion
}
