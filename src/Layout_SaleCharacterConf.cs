/*
 * Confirmation screen for selling the characters chosen on Layout_SaleCharacter. OnActiveLayout
 * fills up to ten list rows from the static selectedTartget ids and totals their sell prices. Sale
 * credits that total as gold, removes every selected character and opens a done popup whose OK
 * button returns to the sale list. selectedTartget must be filled before this layout is activated,
 * because SetImage reads it without a null check. Cancel returns with antiSelectedTartgetReset set
 * to true, while finishing a sale returns with it set to false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class Layout_SaleCharacterConf : L2_LayoutController
{
  /// <summary>
  /// Ids of the characters to sell. They are read by SetImage for display and pricing, and by Sale
  /// for removal.
  /// </summary>
  public static List<int> selectedTartget = (List<int>) null;
  /// <summary>
  /// Sum of sell prices for the rows shown. It is reset and recomputed on each SetImage and paid
  /// out by Sale.
  /// </summary>
  private static long totalSaleGold = 0;
  public Layout_SaleCharacterConf()
    : base()
  {
  }
  public override void Initialize()
  {
    ClickEvent.SetOnClickEvent(Find("ButtonCancel"), (Action) (() => 
    {
      Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
      Layout_SaleCharacter.antiSelectedTartgetReset = true;
      Control.ChangeLayout("Layout_SaleCharacter");
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    ClickEvent.SetOnClickEvent(Find("ButtonSale"), (Action) (() => 
    {
      Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
      Sale();
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    return;
  }
  public override void OnActiveLayout()
  {
    GlobalLayoutController.SetHeaderActive(false);
    GlobalLayoutController.SetBottomButtonActive(false);
    SetImage();
    return;
  }
  private void SetImage()
  {
    Show("SaleConf_Title1");
    Hide("SaleConf_Title2");
    totalSaleGold = 0;
    // Rows List_0 to List_9 are used, so only the first ten ids are shown and added to the total.
    // A row is hidden when there are fewer selections than its index.
    for (int i = 0; i <= 9; i++)
    {
      if (selectedTartget.Count <= i)
      {
        Hide("List_" + i);
      }
      else
      {
        GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(UserData.GetGirlListId(selectedTartget[i]), UserData.GetGirlLimitOverLevel(selectedTartget[i]), UserData.GetGirlLevel(selectedTartget[i]), false, false);
        FindUISprite("List_" + i + "/GirlIcon").atlas = (Asset.Load(realGirlData.iconTextureName + "Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
        FindUISprite("List_" + i + "/GirlIcon").spriteName = realGirlData.imageFileName;
        FindUISprite("List_" + i + "/Attack").spriteName = "PowerUp_ListRank_" + realGirlData.attackPerSecondRank;
        Find("List_" + i + "/LV").GetComponent<UILabel>().text = "LV." + realGirlData.level;
        Find("List_" + i + "/LimitOverLV").GetComponent<UILabel>().text = string.Empty + realGirlData.limitOverLevel;
        // The limit-over label and its base are shown only for a nonzero limit-over level.
        if (realGirlData.limitOverLevel != 0)
        {
          Find("List_" + i + "/LimitOverLV").gameObject.SetActive(true);
          Find("List_" + i + "/LimitOverBase").gameObject.SetActive(true);
        }
        else
        {
          Find("List_" + i + "/LimitOverLV").gameObject.SetActive(false);
          Find("List_" + i + "/LimitOverBase").gameObject.SetActive(false);
        }
        // If any selected character has a rank other than C, B or A, the second title replaces the
        // first.
        if (realGirlData.attackPerSecondRank != "C" && realGirlData.attackPerSecondRank != "B" && realGirlData.attackPerSecondRank != "A")
        {
          Hide("SaleConf_Title1");
          Show("SaleConf_Title2");
        }
        totalSaleGold += GirlSetting.GetSellPrice(selectedTartget[i]);
      }
    }
    // The "#,0" format groups thousands, so 1234567 displays as "1,234,567".
    FindUILabel("SaleAmountWindow/Label").text = string.Format("{0:#,0}", totalSaleGold);
    return;
  }
  private void Sale()
  {
    // The done popup's OK handler is set again on each sale. It returns to the list with
    // antiSelectedTartgetReset set to false.
    ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_SaleCharacterDone").Find("Alpha/Contents/Popup_Sort_ButtonOK"), (Action) (() => 
    {
      Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
      Layout_SaleCharacter.antiSelectedTartgetReset = false;
      Control.ChangeLayout("Layout_SaleCharacter");
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    // Gold is credited first, then each selected id is removed through LostGirl, and only then
    // does the popup open.
    UserData.UpGoldCount((long) totalSaleGold);
    using (List<int>.Enumerator enumerator = selectedTartget.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        int current = enumerator.Current;
        UserData.LostGirl(current);
      }
    }
    L2_LayoutController.GetLayout("Popup_SaleCharacterDone").GetComponent<PopupController>().OpenPopup();
    return;
  }
}
