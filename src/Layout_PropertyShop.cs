/*
 * Sets up the property shop screen's buttons and refreshes its header each time the screen is
 * shown. Initialize gives each area in PropertySetting.areaList its own map tap target. A tap
 * stores that area in Layout_PropertyArea.viewArea and then switches to that layout. The header
 * buttons store the current scene and this layout's name as the way back before they open a
 * FarmUIScene layout. OnActiveLayout turns on the shared header and bottom menu, fills
 * Layout_Farm.farmLevelSetting if it is still null, and prints the gold total; OnLeaveLayout hides
 * the icon ad that OnActiveLayout may have shown.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;


public class Layout_PropertyShop : L2_LayoutController
{
	public override void Initialize()
	{
		isFirstLayout = true;

		foreach(var i in PropertySetting.areaList)
		{
			// Gives each click delegate its own copy of the area name, which it reads when the tap
			// fires.
			string iC = i;
			ClickEvent.SetOnClickEvent(Find("Map/ClickTarget_"+iC),delegate
			{
				Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip),1f);
				Layout_PropertyArea.viewArea = iC;
				Control.ChangeLayout("Layout_PropertyArea");
			});
		}

		ClickEvent.SetOnClickEvent(Find("Header/PropertyShop_ButtonBack"),delegate
		{
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip),1f);
			Control.ChangeScene("FarmScene");
		});

		ClickEvent.SetOnClickEvent(Find("Header/PropertyShop_ButtonHas"),delegate
		{
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip),1f);
			// The return scene and layout must be set before the scene change so that the detail
			// screen can send the player back here.
			Layout_TrainDetail.backSceneName = Application.loadedLevelName;
			Layout_TrainDetail.backLayoutName = name;
			Control.ChangeScene("FarmUIScene","Layout_TrainDetail");
		});

		ClickEvent.SetOnClickEvent(Find("Header/PropertyShop_ButtonBonus"),delegate
		{
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip),1f);
			Layout_GotBonusList.backSceneName = Application.loadedLevelName;
			Layout_GotBonusList.backLayoutName = name;
			Control.ChangeScene("FarmUIScene","Layout_GotBonusList");
		});

		ClickEvent.SetOnClickEvent(Find("GotoOverseas"),delegate
		{
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip),1f);
			Control.ChangeLayout("Layout_OverseasPropertyTop");
		});
	}


	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		Sound.PlayBGM_Farm();

		if(Layout_Farm.farmLevelSetting == null)
		{
			Layout_Farm.farmLevelSetting = FarmSetting.GetRealFarmLevelData(UserData.Farm_GetFarmLevel());
		}

		UserData.SetBottomMenuOpen(true);
		FindUILabel("Header/TotalGold").text = string.Format("{0:#,0}",Property.TrainGetGold());

		// The icon ad is shown only after this tutorial has been marked as viewed.
		if(UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd"))
		{
			AdSetting.ShowIMobileIconAd();
		}

		// The overseas entry is shown only when the gettable level setting is nonzero.
		Find("GotoOverseas").SetActive(PropertySetting.overseasPropertyGettableLevel == 0 ? false : true);
	}

	
	public override void OnLeaveLayout()
	{
		AdSetting.HideIMobileIconAd();
	}
}
