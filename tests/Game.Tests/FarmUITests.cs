using System.Linq;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	// FarmUIScene: the present box, daily missions, main shop food select, train detail, bonus lists, shop design, item bonus.
	public class FarmUITests
	{
		readonly ITestOutputHelper output;
		public FarmUITests(ITestOutputHelper output) { this.output = output; }

		static GameServer.User Me { get { return Session.server.State.UserById(UserData.serverUserId); } }
		static bool Active(string path) { GameObject go = Session.Find(path); return go != null && go.activeInHierarchy; }
		static string Text(string path) { return Session.Find(path).GetComponent<UILabel>().text; }

		// Back on the farm as after a scene change (the farm logs in and reads the presents and missions again).
		static void Refarm()
		{
			Session.Farm();
			ReadStory();
			Control.ChangeScene("FarmScene", "Layout_Farm");
			Assert.True(Session.Until(() => Session.Shown("Layout_Farm") && !Control.changingScene && !Active("GlobalLayout/Connecting"), 1200), Session.Screen());
			ReadStory();
		}

		// A story the farm starts is read through as a player does.
		static void ReadStory()
		{
			Session.Frames(30);
			for (int i = 0; i < 100 && Session.Find("Story(Clone)") != null; i++)
			{
				Session.Find("Story(Clone)").transform.Find("White").gameObject.SendMessage("OnClick");
				Session.Frames(10);
			}
		}

		static void Open(string tap, string layout)
		{
			Assert.True(Session.Tap(tap), Session.Screen());
			Assert.True(Session.Until(() => Session.Shown(layout) && !Control.changingScene, 900), Session.Screen());
			Session.Frames(30);
		}

		// The row of the present box that shows the server's present.
		static string Row(GameServer.Present p) { return "Layout_PresentBox/Scroll/ListParent/List_" + (System.Array.FindIndex(Prize.prizeList, x => x.id == p.Id.ToString()) + 1); }

		[Fact]
		public void APresentFromTheFarmBadgeIsReceivedIntoTheGoldAndShowsAsReceived()
		{
			Session.Farm();
			Session.server.State.AddPresent(Me, "gold", "500", "おわび");
			GameServer.Present p = Session.server.State.Presents.Last();
			Refarm();
			Assert.Equal("" + Prize.presentCount, Text("Layout_Farm/FrontUI/PresentBox/Animation/PresentBox_NumberBase/Label"));
			Open("Layout_Farm/FrontUI/PresentBox/Animation/PresentBox", "Layout_PresentBox");
			Assert.Equal("500ゴールド", Text(Row(p) + "/Title"));
			Assert.Equal("おわび", Text(Row(p) + "/Text"));
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap(Row(p) + "/Button_Get"));
			Assert.True(Session.Until(() => Session.Shown("Popup_GetPresent"), 600), Session.Screen());
			Assert.Equal("1個のプレゼントを受け取りました！", Text("Popup_GetPresent/Alpha/Contents/Label"));
			Assert.Equal(gold + 500, UserData.GetGoldCount());
			Assert.NotEqual(0, p.ReceiveTime);
			Session.Tap("Popup_GetPresent/Alpha/Contents/ButtonOK");
			Session.Frames(30);
			Assert.DoesNotContain(Prize.prizeList, x => x.id == p.Id.ToString());
			Open("Layout_PresentBox/Scroll/ButtonReceived", "Layout_PresentBoxReceived");
			Assert.Contains("おわび", Session.Screen());
		}

		[Fact]
		public void ADailyMissionCountedOnTheFarmGivesItsPrizeIntoThePresentBox()
		{
			Session.Farm();
			UserData.SetTutorialViewed("TitleAfterFirstTutorialEnd", true);
			Refarm();
			// The day's missions seen once make it the day played; what is counted after that is sent with the next look.
			Open("Layout_Farm/FrontUI/DailyMission/PresentBox", "Layout_DailyMission");
			Open("Layout_DailyMission/Scroll/Button_Back", "Layout_Farm");
			DailyMission.MissionDetail b = DailyMission.missionDetail["B"];
			DailyMission.UpResultIfNeed(b.setting1, "", b.count);
			Assert.Equal("1", Text("Layout_Farm/FrontUI/DailyMission/PresentBox_NumberBase/Label"));
			Open("Layout_Farm/FrontUI/DailyMission/PresentBox", "Layout_DailyMission");
			Transform row = Session.Find("Layout_DailyMission/Scroll/ListParent").transform.GetChild(1);
			Assert.Equal(b.count + "/" + b.count, row.Find("Count").GetComponent<UILabel>().text);
			Assert.Equal(1, DailyMission.missionResult["F"].count);
			row.Find("ListButtonGet").gameObject.SendMessage("OnClick");
			Assert.True(Session.Until(() => Session.Shown("Popup_DailyMissionGetPrize"), 600), Session.Screen());
			Assert.Equal("1,000ゴールド", Text("Popup_DailyMissionGetPrize/Alpha/Contents/Title"));
			Assert.Contains(Session.server.State.Presents, x => x.UserId == Me.Id && x.Text == b.text.Replace("●", "" + b.count) && x.Value == "1000");
			Assert.Contains(Prize.prizeList, x => x.text == b.text.Replace("●", "" + b.count));
			row = Session.Find("Layout_DailyMission/Scroll/ListParent").transform.GetChild(1);
			Assert.True(row.Find("ListButtonGot").gameObject.activeSelf);
			Assert.False(row.Find("ListButtonGet").gameObject.activeSelf);
		}

		// The main shop opens the food screen once its gold is taken (the first tap takes it); shelves 1 and 2 are open.
		static void OpenItemSelect(params int[] foods)
		{
			Session.Farm();
			UserData.SetClearStage(1);
			UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
			for (int i = 1; i <= 6; i++) { UserData.Farm_SetMainShopShelfItem(i, 0); UserData.Farm_SetMainShopShelfStockCount(i, 0); }
			foreach (int id in foods) UserData.UpFoodItemCount(id, 7);
			Refarm();
			for (int i = 0; i < 3 && !Session.Shown("Layout_ItemSelect"); i++)
			{
				Transform image = Session.Find("Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab").transform.GetChild(0);
				Session.Tap("Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab/" + image.name + "/ClickTarget");
				Session.Until(() => Session.Shown("Layout_ItemSelect") && !Control.changingScene, 300);
			}
			Assert.True(Session.Shown("Layout_ItemSelect"), Session.Screen());
			Session.Frames(10);
		}

		[Fact]
		public void FoodChosenFromTheListGoesOnAShelfOfTheMainShop()
		{
			OpenItemSelect(1);
			Assert.Equal("+0", Text("Layout_ItemSelect/FoodAdded"));
			Open("Layout_ItemSelect/Shelf", "Layout_ItemSelectList");
			string cell = Enumerable.Range(1, 10).Select(i => "Layout_ItemSelectList/Scroll/ListParent/List_" + i).First(c => Text(c + "/ItemSelectList_ItemDataBase/Stock") == "" + UserData.GetFoodItemCount(1));
			Assert.True(Session.Tap(cell + "/ClickTarget"));
			Session.Frames(5);
			Assert.Equal("タンバリン", Text("Layout_ItemSelectList/Fukidashi/Data/Name"));
			Assert.True(Active(cell + "/Camera19/SelectedIcont"));
			Open("Layout_ItemSelectList/Fukidashi/ItemSelectList_ButtonDone", "Layout_ItemSelect");
			Assert.Equal(1, UserData.Farm_GetMainShopShelfItem(1));
			Assert.Equal("" + UserData.GetFoodItemCount(1), Text("Layout_ItemSelect/Shelf/Shelf_1/Stock"));
			Assert.Equal("+" + UserData.GetFoodItemCount(1), Text("Layout_ItemSelect/FoodAdded"));
			Open("Layout_ItemSelect/ItemSelect_ButtonOK", "Layout_Farm");
		}

		[Fact]
		public void OmakasePutsTheDearestHeldFoodOnTheFirstEmptyShelves()
		{
			OpenItemSelect(1, 2);
			Assert.True(Session.Tap("Layout_ItemSelect/ItemSelect_ButtonOmakase"));
			Session.Frames(2);
			Assert.Equal(2, UserData.Farm_GetMainShopShelfItem(1));
			Assert.Equal(1, UserData.Farm_GetMainShopShelfItem(2));
			Assert.Equal(0, UserData.Farm_GetMainShopShelfItem(3));
			Assert.Equal("" + UserData.GetFoodItemCount(2), Text("Layout_ItemSelect/Shelf/Shelf_1/Stock"));
		}

		[Fact]
		public void TheBonusListShowsEachFoodsSalesTowardItsNextBonus()
		{
			OpenItemSelect(1);
			Open("Layout_ItemSelect/ItemSelect_ButtonBonus", "Layout_BonusList");
			ItemSetting.ItemSettingBase item = ItemSetting.GetRealItemData(1);
			Assert.Equal("タンバリン", Text("Layout_BonusList/Scroll/ListParent/List_1/Name"));
			Assert.Equal(UserData.GetFoodTotalSellCount(1) + "/" + item.nextBonusSellCount + "個", Text("Layout_BonusList/Scroll/ListParent/List_1/Count"));
			Open("Layout_BonusList/Scroll/Header/ItemList_ButtonBack", "Layout_ItemSelect");
		}

		[Fact]
		public void AnotherShopDesignChosenIsTheMainShopsLookOnTheFarm()
		{
			UserData.SetEnbaleMainShopDesign("Sakura", true);
			UserData.SetSelectedMainShopDesign("Default");
			OpenItemSelect();
			Open("Layout_ItemSelect/ItemSelect_ButtonDesign", "Layout_ShopDesignChange");
			Assert.True(Active("Layout_ShopDesignChange/Scroll/ListParent/List_1/Selected"));
			Assert.True(Session.Tap("Layout_ShopDesignChange/Scroll/ListParent/List_2/ShopDesignChange_ListBase"));
			Session.Frames(2);
			Assert.Equal("Sakura", UserData.GetSelectedMainShopDesign());
			Assert.True(Active("Layout_ShopDesignChange/Scroll/ListParent/List_2/Selected"));
			Assert.False(Active("Layout_ShopDesignChange/Scroll/ListParent/List_1/Selected"));
			Assert.Equal(MainShopSetting.EffectiveName[MainShopSetting.SelectedEffective.ExpUpMini], Text("Layout_ShopDesignChange/Scroll/ListParent/List_2/Effective/Label"));
			Open("Layout_ShopDesignChange/ButtonOK", "Layout_ItemSelect");
			Open("Layout_ItemSelect/ItemSelect_ButtonOK", "Layout_Farm");
			Session.Frames(30);
			Assert.Equal("MainShopSakuraImage(Clone)", Session.Find("Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab").transform.GetChild(0).name);
			UserData.SetSelectedMainShopDesign("Default");
		}

		[Fact]
		public void TheStationShowsTheTrainDetailOfTheHeldPropertiesByArea()
		{
			Session.Farm();
			UserData.Farm_SetStationLevel(1);
			UserData.SetTutorialViewed("Tutorial_StationBuy_Viewed", true);
			UserData.Farm_SetPropertyLevel("Ohma_Maguroburger_1", 1);
			Refarm();
			Open("Layout_Farm/Scroll/Sizer/Station/ClickTarget", "Layout_TrainDetail");
			Assert.Contains(": Ohma:Ohma Maguroburger_1", Session.Screen());
			Assert.Contains(": Nkukyu:Nkukyu Massage", Session.Screen());
			Assert.True(Session.Tap("Layout_TrainDetail/TrainDetail_ButtonArea"));
			Assert.True(Session.Until(() => Session.Shown("Popup_PropertySort"), 300));
			Assert.True(Session.Tap("Popup_PropertySort/Alpha/Contents/Button_Kyusyu"));
			Session.Frames(30);
			Assert.DoesNotContain("Ohma:", Session.Screen());
			Assert.Contains(": Nkukyu:Nkukyu Massage", Session.Screen());
			Open("Layout_TrainDetail/TrainDetail_BubbonBack", "Layout_Farm");
		}

		[Fact]
		public void ThePropertyTabShowsTheGotBonusesAndGoesBack()
		{
			Session.Farm();
			UserData.SetTutorialViewed("trainFingerOut", true);
			Refarm();
			Open("GlobalLayout/BottomButtons/BottomButton_5", "Layout_PropertyShop");
			Open("Layout_PropertyShop/Header/PropertyShop_ButtonBonus", "Layout_GotBonusList");
			output.WriteLine(Session.Screen());
			Assert.Contains(": Nkukyu Massage", Session.Screen());
			Open("Layout_GotBonusList/Button_Back", "Layout_PropertyShop");
		}

		[Fact]
		public void AFoodSoldUpToItsBonusBringsTheBonusCatWhoseWindowLeadsToThePresentBox()
		{
			Session.Farm();
			UserData.SetClearStage(1);
			UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
			// The food on shelf 1 has been sold up to its next bonus while the player was away from the farm.
			ItemSetting.ItemSettingBase item = ItemSetting.GetRealItemData(2);
			UserData.UpFoodItemCount(2, 5);
			UserData.Farm_SetMainShopShelfItem(1, 2);
			UserData.Farm_SetMainShopShelfStockCount(1, 5);
			UserData.UpFoodTotalSellCount(2, item.nextBonusSellCount - UserData.GetFoodTotalSellCount(2));
			Refarm();
			Assert.True(Session.Until(() => ItemBonus.IsBonusGot(2, item.nextBonusNumber), 300));
			Assert.Contains("" + (2 + item.nextBonusNumber * 10000), Me.ItemBonus);
			Assert.Contains(Session.server.State.Presents, x => x.UserId == Me.Id && x.Text == item.name && x.ReceiveTime == 0);
			Assert.True(ItemBonusCat.isCatEnable);
			for (int i = 0; i < 3 && Session.Find("ItemBonusFullScreen_prefab(Clone)") == null; i++)
			{
				Transform image = Session.Find("Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab").transform.GetChild(0);
				Session.Tap("Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab/" + image.name + "/ClickTarget");
				Session.Frames(5);
			}
			Assert.True(Active("L2_LayoutRoot/ItemBonusFullScreen_prefab(Clone)/Item1"));
			Assert.False(Active("L2_LayoutRoot/ItemBonusFullScreen_prefab(Clone)/Item2"));
			Open("L2_LayoutRoot/ItemBonusFullScreen_prefab(Clone)/Button", "Layout_PresentBox");
			Assert.Contains(Prize.prizeList, x => x.text == item.name);
		}

		[Fact]
		public void APresentGoneOnTheServerIsRefusedWithTheServerErrorAndGivesNothing()
		{
			Session.Farm();
			Session.server.State.AddPresent(Me, "medal", "30", "きえる");
			GameServer.Present p = Session.server.State.Presents.Last();
			Control.ChangeScene("FarmUIScene", "Layout_PresentBox");
			Assert.True(Session.Until(() => Session.Shown("Layout_PresentBox") && Prize.prizeList.Any(x => x.id == p.Id.ToString()), 900));
			Session.Frames(10);
			p.ReceiveTime = Session.server.State.Now;
			long medals = UserData.GetMedalCount();
			Assert.True(Session.Tap(Row(p) + "/Button_Get"));
			Assert.True(Session.Until(() => Active("GlobalLayout/ServerError"), 600), Session.Screen());
			Assert.Equal(medals, UserData.GetMedalCount());
			Assert.False(Session.Shown("Popup_GetPresent"));
			GlobalLayoutController.HideServerError();
		}

		[Fact]
		public void ReceivingAllTakesEveryPresentAndCountsThem()
		{
			Session.Farm();
			Session.server.State.AddPresent(Me, "medal", "3", "まとめて");
			Session.server.State.AddPresent(Me, "gold", "40", "まとめて");
			Control.ChangeScene("FarmUIScene", "Layout_PresentBox");
			Assert.True(Session.Until(() => Session.Shown("Layout_PresentBox") && Prize.prizeList.Length >= 2 && !Active("GlobalLayout/Connecting"), 900));
			Session.Frames(10);
			int count = Prize.prizeList.Length;
			long medals = UserData.GetMedalCount();
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap("Layout_PresentBox/Scroll/Button_Ikkatsu"));
			Assert.True(Session.Until(() => Session.Shown("Popup_GetPresent") && Prize.prizeList.Length == 0, 900), Session.Screen());
			Assert.Equal(count + "個のプレゼントを受け取りました！", Text("Popup_GetPresent/Alpha/Contents/Label"));
			Assert.Equal(medals + 3, UserData.GetMedalCount());
			Assert.Equal(gold + 40, UserData.GetGoldCount());
			Assert.DoesNotContain(Session.server.State.Presents, x => x.UserId == Me.Id && x.ReceiveTime == 0);
			Assert.True(Active("Layout_PresentBox/Scroll/NoPresent"));
		}

		[Fact]
		public void APrizeAskedForAfterTheMissionDayChangedShowsTheChangedPopupInstead()
		{
			Session.Farm();
			UserData.SetTutorialViewed("TitleAfterFirstTutorialEnd", true);
			Refarm();
			Open("Layout_Farm/FrontUI/DailyMission/PresentBox", "Layout_DailyMission");
			Open("Layout_DailyMission/Scroll/Button_Back", "Layout_Farm");
			DailyMission.MissionDetail c = DailyMission.missionDetail["C"];
			DailyMission.UpResultIfNeed(c.setting1, "", c.count);
			Open("Layout_Farm/FrontUI/DailyMission/PresentBox", "Layout_DailyMission");
			int presents = Session.server.State.Presents.Count;
			Session.server.State.TimeOffset = 86400;
			try
			{
				Session.Find("Layout_DailyMission/Scroll/ListParent").transform.GetChild(2).Find("ListButtonGet").gameObject.SendMessage("OnClick");
				Assert.True(Session.Until(() => Session.Shown("Popup_DailyMissionChanged"), 600), Session.Screen());
			}
			finally { Session.server.State.TimeOffset = 0; }
			Assert.False(Session.Shown("Popup_DailyMissionGetPrize"));
			Assert.Equal(presents, Session.server.State.Presents.Count);
			Assert.False(DailyMission.missionResult["C"].isPrizeGet);
		}
	}
}
