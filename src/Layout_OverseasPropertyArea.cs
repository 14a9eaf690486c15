/*
 * Shows one overseas area's property groups as a grid of cards and lets the user switch areas or
 * open a group. OnActiveLayout builds the layout once, wires the header buttons, then calls
 * SetImage. SetImage reads the static viewAreaName and viewAreaNumber, toggles the seven area tabs
 * and lays out one card per group, and SetListImage fills each card with its owned count and new
 * badge. The static fields must be set before activation, because SetImage looks up
 * overseasPropertySetting by viewAreaName.
 */
using System;
using System.Collections.Generic;
using gu = global::GlobalLayoutController;
using L2 = com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_OverseasPropertyArea : L2.LayoutController
{
    /// <summary>
    /// Static so other code can set them before the layout is shown; the area tab handlers always
    /// set both together, the name as the settings key and the number for the board sprite and the
    /// highlighted tab.
    /// </summary>
    public static string viewAreaName;
    public static int viewAreaNumber;
    Transform layoutTF;


	public override void Initialize()
	{

	}

   	public override void OnActiveLayout()
    {

        gu.SetHeaderActive(true);
        gu.SetBottomButtonActive(true);

        // The prefab is instantiated only on the first activation and reused after that, while the
        // click handlers below are registered again on every activation.
        if (layoutTF == null)
        {
            GameObject layoutObject = Instantiate(L2.Asset.Load("OverseasPropertyAreaLayout", typeof(GameObject)) as GameObject) as GameObject;
            layoutTF = layoutObject.transform;
            layoutTF.parent = transform;
            layoutTF.localScale = new Vector3(1f, 1f, 1f);
        }

        L2.ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/Area_ButtonBack"), () =>
        {
            L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

            L2.Control.ChangeLayout("Layout_OverseasPropertyTop");
        });

        L2.ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/Area_Button1"), () =>
        {
            L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

            Layout_TrainDetail.backSceneName = Application.loadedLevelName;
            Layout_TrainDetail.backLayoutName = this.name;
            L2.Control.ChangeScene("FarmUIScene", "Layout_TrainDetail", false);
        });
        L2.ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Header/Area_Button2"), () =>
        {
            L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

            Layout_GotBonusList.backSceneName = Application.loadedLevelName;
            Layout_GotBonusList.backLayoutName = this.name;
            L2.Control.ChangeScene("FarmUIScene", "Layout_GotBonusList", false);
        });

        SetImage();
    }

    void SetImage()
    {

        layoutTF.Find("Scroll/Header/Area_Board").GetComponent<UISprite>().spriteName = "Area_Board"+viewAreaNumber;

        // Tabs are numbered 1 to 7 and i indexes countryName directly, so index 0 is not used
        // here. An area with settings shows its normal button, or the _g variant if it is the
        // current area; an area without settings shows only the _Hatena placeholder, in both tab
        // rows.
        for (int i = 1; i <= 7; i++)
        {
            if (PropertySetting.overseasPropertySetting.ContainsKey(Layout_OverseasPropertyTop.countryName[i]))
            {
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i).gameObject.SetActive((i != viewAreaNumber));
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i + "_g").gameObject.SetActive((i == viewAreaNumber));
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i).gameObject.SetActive((i != viewAreaNumber));
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i + "_g").gameObject.SetActive((i == viewAreaNumber));
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i + "_Hatena").gameObject.SetActive(false);
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i + "_Hatena").gameObject.SetActive(false);
            }
            else
            {
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i).gameObject.SetActive(false);
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i + "_g").gameObject.SetActive(false);
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i).gameObject.SetActive(false);
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i + "_g").gameObject.SetActive(false);
                layoutTF.Find("Scroll/Area/Area_AreaButton" + i + "_Hatena").gameObject.SetActive(true);
                layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i + "_Hatena").gameObject.SetActive(true);
            }

            // The copy gives each lambda its own value; lambdas capturing the shared loop variable
            // i would all read 8 once the loop ends.
            int i_copy = i;

            // The handlers are registered even on buttons just hidden for areas without settings.
            L2.ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/Area/Area_AreaButton" + i), () =>
            {
                L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

                viewAreaName = Layout_OverseasPropertyTop.countryName[i_copy];
                viewAreaNumber = i_copy;
                SetImage();
            });
            L2.ClickEvent.SetOnClickEvent(layoutTF.Find("Scroll/AreaBottom/Area_AreaButton" + i), () =>
            {
                L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

                viewAreaName = Layout_OverseasPropertyTop.countryName[i_copy];
                viewAreaNumber = i_copy;
                SetImage();
            });
        }

        Dictionary<string, PropertySetting.PropertySettingBase[]> flatList = PropertySetting.overseasPropertySetting[viewAreaName];

        // ListBase is kept hidden as a template, and each card is a clone of it.
        GameObject pList = layoutTF.Find("Scroll/ListBase").gameObject;
        pList.SetActive(false);

        UIAtlas StationNameAtlas = (Resources.Load("Scenes/RaidBossScene/Image/UI/StationNameTexture", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
        UIAtlas RaidBossUI_2Atlas = (Resources.Load("Scenes/RaidBossScene/Image/UI/RaidBossUI_2", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
        pList.transform.Find("PropertyArea_ListBaseBottom").GetComponent<UISprite>().atlas = RaidBossUI_2Atlas;
        pList.transform.Find("Meter").GetComponent<UISprite>().atlas = RaidBossUI_2Atlas;
        pList.transform.Find("Meter_Red").GetComponent<UISprite>().atlas = RaidBossUI_2Atlas;
        pList.transform.Find("PropertyArea_ListBaseTop").GetComponent<UISprite>().atlas = RaidBossUI_2Atlas;
        pList.transform.Find("Icon_New").GetComponent<UISprite>().atlas = StationNameAtlas;

        Transform parentList = layoutTF.Find("Scroll/ListParent");
        // Every existing card is hidden first, and cards named List_N are reused by position, so
        // when the new area has fewer groups, the extra cards stay hidden.
        L2.Control.SetChildrenActive(parentList.gameObject, false);


        float fsY = pList.transform.localPosition.y;
        int warpNum = 3;
        float width = 1030.0f;
        float height = 140.0f;
        int AC = 0;
        foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> de in flatList)
        {
            AC++;
            Transform pListInstance;
            if (parentList.Find("List_" + AC))
            {
                pListInstance = parentList.Find("List_" + AC);
            }
            else
            {
                pListInstance = (Instantiate(pList) as GameObject).transform;
                pListInstance.name = "List_" + AC;
                pListInstance.parent = parentList;
                pListInstance.localScale = new Vector3(1, 1, 1);
            }

            // With width 1030 and warpNum 3, a column is 343.33 wide and warpNum / 2 is 1 by
            // integer division. So AC 1, 2 and 3 get x of -343.33, 0 and 343.33, and AC 4 wraps
            // back to -343.33; the integer division in y puts AC 4 one row lower, at fsY - 140.
            float x = (0 - width / warpNum * (warpNum / 2)) + width / warpNum * ((AC - 1) % warpNum);
            float y = fsY - ((AC - 1) / warpNum) * height;
            pListInstance.localPosition = new Vector3(x, y, 0);

            pListInstance.gameObject.SetActive(true);
            SetListImage(pListInstance, de.Key, de.Value);
        }
        // Moves the bottom tab row down by the number of card rows after the first; for 5 cards,
        // (5 - 1) / 3 = 1, giving y = -140. With no cards, -1 / 3 truncates to 0.
        layoutTF.Find("Scroll/AreaBottom").localPosition = new Vector3(0, 0 - ((AC - 1) / warpNum) * height, 0);

    }

    void SetListImage(Transform listObject,string Key, PropertySetting.PropertySettingBase[] Value)
    {

        // The sprite name comes from the first entry's id, with every "_1" in it replaced by "_"
        // and the unchanged id appended. For an id "abc_1" this gives "abc_abc_1". Value must not
        // be empty.
        listObject.Find("TitleImage").GetComponent<UISprite>().spriteName = Value[0].id.Replace("_1", "_") + Value[0].id;

        int HoldCount = 0;
        // Loops over the same array that was passed in as Value, looked up again by area and key.
        foreach (PropertySetting.PropertySettingBase pd in PropertySetting.overseasPropertySetting[viewAreaName][Key])
        {
            if (PropertySetting.IsEnableProperty(pd.id))
            {
                HoldCount++;
            }
        }

        // For example, 2 held out of 5 shows "2/5" and scales the meter to 0.4. When every entry
        // is held, the red meter replaces the scaled one.
        listObject.Find("Pacent").GetComponent<UILabel>().text = "" + HoldCount + "/" + Value.Length;
        listObject.Find("Meter").gameObject.SetActive((HoldCount != Value.Length));
        listObject.Find("Meter_Red").gameObject.SetActive((HoldCount == Value.Length));
        listObject.Find("Meter").localScale = new Vector3((float)HoldCount / (float)Value.Length, 1, 1);

        // The new badge depends only on the first entry's id; the click handler below marks it
        // visited, so the badge is gone the next time the cards are drawn.
        if (UserData.IsVisitedPropertyList(Value[0].id))
        {
            listObject.Find("Icon_New").gameObject.SetActive(false);
        }
        else
        {
            listObject.Find("Icon_New").gameObject.SetActive(true);
        }

        // Hands the group's key and entries to Layout_OverseasPropertyList through its static
        // fields before switching layout.
        L2.ClickEvent.SetOnClickEvent(listObject.Find("PropertyArea_ListBaseTop"), () =>
        {
            UserData.SetVisitedPropertyList(Value[0].id, true);

            L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);

            Layout_OverseasPropertyList.stationName = Key;
            Layout_OverseasPropertyList.propertyList = Value;
            L2.Control.ChangeLayout("Layout_OverseasPropertyList");
        });
    }
}
