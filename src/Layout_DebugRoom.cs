/*
 * Debug screen whose buttons edit the save data directly through UserData and other static
 * settings classes. Initialize binds the handlers only when Debug.isEnableDebug is set. Most
 * handlers end by changing to Layout_DebugRoom itself, which re-selects this layout so that
 * OnActiveLayout rewrites the spec, stage and character-count labels. OnLeaveLayout sets two
 * GirlManager fields to -1 every time the screen is left, since the actions here alter girl levels
 * and counts.
 */
using System.Collections.Generic;

public class Layout_DebugRoom : L2_LayoutController
{

	public override void Initialize()
	{
		// With debug disabled, every button on this screen is left without a handler.
		if(!com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
		{
			return;
		}

		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Button_Back"), () =>
		{
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_Menu");
		}, UIButtonMessage.Trigger.OnClick);
		// Gold and medal grants add a fixed amount per tap and do not re-select the layout.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("GoldGet"), () =>
		{
			UserData.UpGoldCount(100000000);
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("MedalGet"), () =>
		{
			UserData.UpMedalCount(1000000);
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Reset"), () =>
		{
			AllDataReset();
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("AllShop_Plant"), () =>
		{
			AllShop_Plant();
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("FirstStage"), () =>
		{
			// Stay time is updated before stage and enemy are set to 1. BattleScene is then loaded
			// with an empty string as its second argument.
			UserData.UpdateBattleSceneStayTime();
			UserData.SetPlayingStageNumber(1);
			UserData.SetPlayingEnemyNumber(1);
			com.dornetro.unityLibraries.L2.Control.ChangeScene("BattleScene", string.Empty);
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("AllFood"), () =>
		{
			// Item ids run from 1 to MaxItemCount inclusive. Items whose priceMagnification is 0
			// are skipped; every other item gains 100.
			for(int i = 1; i <= ItemSetting.MaxItemCount; i++)
			{
				if(ItemSetting.GetRealItemData(i).priceMagnification == 0)
				{
					continue;
				}
				UserData.UpFoodItemCount(i, 100);
			}
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("BottomMenuOpen"), () =>
		{
			UserData.SetBottomMenuOpen(true);
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Yukine"), () =>
		{
			// UserData.YukineSama is called with no arguments, and the layout is then re-selected.
			UserData.YukineSama();

			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Title"), () =>
		{
			// Control.ReInitialize is called instead of a layout change.
			com.dornetro.unityLibraries.L2.Control.ReInitialize();
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("TutorialOff"), () =>
		{
			// Besides the global tutorial-off flag, the single tutorial key
			// "Tutorial_PropertyBuy_End" is marked as viewed.
			UserData.SetTutorialOff(true);
			UserData.SetTutorialViewed("Tutorial_PropertyBuy_End", true);
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Stage25"), () =>
		{
			UserData.SetPlayingStageNumber(UserData.GetPlayingStageNumber() + 25);
			UserData.SetPlayingEnemyNumber(1);
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("FarmLv43"), () =>
		{
			UserData.Farm_SetFarmLevel(43);
			// The global farm level data is refreshed after the level is set, for both the 43 and
			// 45 buttons.
			GlobalLayoutController.UpdateFarmLevelData();
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("FarmLv45"), () =>
		{
			UserData.Farm_SetFarmLevel(45);
			GlobalLayoutController.UpdateFarmLevelData();
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("MemoryClear"), () =>
		{
			// Unused assets are unloaded first, then a full garbage collection is forced.
			UnityEngine.Resources.UnloadUnusedAssets();
			System.GC.Collect();
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("MizugiCharacter"), () =>
		{
			// Each of the 28 ids is granted once per tap.
			UserData.NewGirlGet("Ver2FukamiYukie");
			UserData.NewGirlGet("Ver2HayamiKanade");
			UserData.NewGirlGet("Ver2IizukaSaaya");
			UserData.NewGirlGet("Ver2KaguraMomone");
			UserData.NewGirlGet("Ver2KamijoRin");
			UserData.NewGirlGet("Ver2KatsuragiYurina");
			UserData.NewGirlGet("Ver2MinamidaEmiri");
			UserData.NewGirlGet("Ver2MiuraAkari");
			UserData.NewGirlGet("Ver2MochizukiAyane");
			UserData.NewGirlGet("Ver2MomoseMio");
			UserData.NewGirlGet("Ver2OikawaMinori");
			UserData.NewGirlGet("Ver2OzoraYrika");
			UserData.NewGirlGet("Ver2ShinozakiAiri");
			UserData.NewGirlGet("Ver2Morrigan");
			UserData.NewGirlGet("Ver2Succubus");
			UserData.NewGirlGet("Ver2Cinderella");
			UserData.NewGirlGet("Ver2LittleRedRidingHood");
			UserData.NewGirlGet("Ver2SnowWhite");
			UserData.NewGirlGet("Ver2PrincessAurora");
			UserData.NewGirlGet("Ver2DarkAlice");
			UserData.NewGirlGet("Ver2DarkSnowWhite");
			UserData.NewGirlGet("Ver2QueenOfHearts");
			UserData.NewGirlGet("Ver2Mermaid");
			UserData.NewGirlGet("Ver2SnowQueen");
			UserData.NewGirlGet("Ver2CheshireCat");
			UserData.NewGirlGet("Ver2Rapunzel");
			UserData.NewGirlGet("Ver2DarkMermaid");
			UserData.NewGirlGet("Ver2Raphael");
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Momone1"), () =>
		{
			UserData.NewGirlGet("Ver2KaguraMomone");
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Momone50"), () =>
		{
			// The same id is granted repeatedly: 1, 50 or 890 times depending on the button.
			for(int i = 1; i <= 50; i++)
			{
				UserData.NewGirlGet("Ver2KaguraMomone");
			}
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Momone890"), () =>
		{
			for(int i = 1; i <= 890; i++)
			{
				UserData.NewGirlGet("Ver2KaguraMomone");
			}
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("LevelMax"), () =>
		{
			// Indices run from 1 to MaxGirlListIndex inclusive. Each one gets limit-over level 20
			// and then level 100.
			for(int i = 1; i <= GirlSetting.MaxGirlListIndex; i++)
			{
				UserData.SetGirlLimitOverLevel(i, 20);
				UserData.SetGirlLevel(i, 100);
			}
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("AllPropertyGet"), () =>
		{
			// Walks every area, then every kind in that area, then every property of that kind,
			// setting each property id to level 1.
			foreach(var area in PropertySetting.areaList)
			{
				Dictionary<string, PropertySetting.PropertySettingBase[]> possessionList = PropertySetting.PropertyListByArea(area);

				foreach(var kind in possessionList)
				{
					foreach(var renderer in kind.Value)
					{
						UserData.Farm_SetPropertyLevel(renderer.id, 1);
					}
				}
			}
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
		}, UIButtonMessage.Trigger.OnClick);
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("AllOverSeaPropertyGet"), () =>
		{
			// All properties come from PropertySetting.Debug_GetAllProperty, and the layout is not
			// re-selected afterwards.
			PropertySetting.Debug_GetAllProperty();
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);

		// The performance rank is shown under a caption saying lower is better.
		FindUILabel("Spec").text = "端末の性能（低いほど優秀）" + "\n" + MachineSpec.GetPerformanceRank();

		// Shows the current stage number, so the effect of the Stage25 button is visible after
		// re-selection.
		FindUILabel("Stage25/Label").text = "25ステージ進める" + "\n" + "今" + UserData.GetPlayingStageNumber();
		FindUILabel("CharaCount").text = "持ってるキャラ数" + "\n" + UserData.GetTotalGirlCount();
	}

	/// <summary>
	/// Nothing runs per frame on this screen.
	/// </summary>
	public override void Loop()
	{

	}

	public override void OnLeaveLayout()
	{
		// Both GirlManager attack fields are set to -1 on every exit.
		GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
		GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	}

	private void AllDataReset()
	{
		// Delegates entirely to UserData.AllDataReset; no layout change follows.
		UserData.AllDataReset();
	}

	private void AllShop_Plant()
	{
		var shopIdList = FarmSetting.GetAllShopSetting();
		foreach(var shopId in shopIdList)
		{
			// Every shop from GetAllShopSetting is set to level 1 with its present box marked
			// opened.
			UserData.Farm_SetShopLevel(shopId.Key, 1);
			UserData.Farm_SetOpenedShopPresentBox(shopId.Key, true);
		}

		var plantIdList = FarmSetting.GetAllPlantSetting();
		foreach(var plantId in plantIdList)
		{
			// Slots run from 1 to the length of buyableFarmLevel. A plant with three entries gets
			// slots 1, 2 and 3 set to level 1, each with its present box opened.
			for(int plantCount = 1; plantCount <= plantId.Value.buyableFarmLevel.Length; plantCount++)
			{
				UserData.Farm_SetPlantLevel(plantId.Key, plantCount, 1);
				UserData.Farm_SetOpenedPlantPresentBox(plantId.Key, plantCount, true);
			}
		}

		// Big mushrooms 1, 2 and 3 are enabled, and the layout is then re-selected.
		UserData.Farm_SetBigMashroomEnable(1, true);
		UserData.Farm_SetBigMashroomEnable(2, true);
		UserData.Farm_SetBigMashroomEnable(3, true);


		com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_DebugRoom");
	}
}
