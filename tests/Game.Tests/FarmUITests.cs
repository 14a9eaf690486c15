/*
 * Drives the farm's UI through a running game session against the in-memory game server, tapping
 * object paths, waiting for layouts and then checking both the client's data (UserData, Prize,
 * DailyMission) and the server's State. Each change a test makes on the server is made before
 * Refarm or PresentBox, because the client only sees it when the next login or box load fetches
 * it. The tests share one session and one server state, so tests that move the clock, farm level
 * or shop design put them back, several inside finally. Open, TapShop and Session.Until all fail
 * with a dump of the screen.
 */
using System.Linq;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// FarmUIScene: present box, daily missions, the main shop's food select and design, train detail, bonus lists, item bonus.
	public class FarmUITests
	{
		/// <summary>
		/// Shop's first child is the image of the design in use; its name changes with the design,
		/// as the design test checks.
		/// </summary>
		const string Shop = "Layout_Farm/Scroll/Sizer/MainShop/ImagePrefab", Missions = "Layout_Farm/FrontUI/DailyMission/PresentBox";
		static GameServer.State Server { get { return Session.server.State; } }
		/// <summary>
		/// Looked up on each use by the client's serverUserId, so it follows whichever user the
		/// session is logged in as.
		/// </summary>
		static GameServer.User Me { get { return Server.UserById(UserData.serverUserId); } }
		/// <summary>
		/// False both for a missing object and for one under an inactive parent, so it can test
		/// rows that may not exist.
		/// </summary>
		static bool Active(string path) { GameObject go = Session.Find(path); return go != null && go.activeInHierarchy; }
		/// <summary>
		/// Throws when the path is missing or holds no UILabel; callers check Active first or
		/// expect the object to be shown.
		/// </summary>
		static string Text(string path) { return Session.Find(path).GetComponent<UILabel>().text; }
		/// <summary>
		/// Sends OnClick straight to the object, with no tap position, for buttons found under a
		/// row rather than by path.
		/// </summary>
		static void Click(Transform t) { t.gameObject.SendMessage("OnClick"); }

		// Back on the farm after a scene change (it logs in and reads presents and missions again); a story it starts is read through.
		static void Refarm()
		{
			Session.Farm();
			ReadStory();
			Control.ChangeScene("FarmScene", "Layout_Farm");
			// Done only when the layout shows, no scene change is under way and the Connecting
			// overlay is gone, so the login's replies have been read.
			Assert.True(Session.Until(() => Session.Shown("Layout_Farm") && !Control.changingScene && !Active("GlobalLayout/Connecting"), 1200), Session.Screen());
			// The farm scene can start a story of its own once it loads, so stories are read
			// again.
			ReadStory();
		}

		static void ReadStory()
		{
			// Gives a story time to appear before the loop looks for it.
			Session.Frames(30);
			// Clicks the story's White child every 10 frames while it exists, for at most 100
			// clicks, so a story that never closes ends the loop instead of hanging it.
			for (int i = 0; i < 100 && Session.Find("Story(Clone)") != null; i++, Session.Frames(10)) Click(Session.Find("Story(Clone)").transform.Find("White"));
		}

		static void Open(string tap, string layout)
		{
			Assert.True(Session.Tap(tap), Session.Screen());
			Assert.True(Session.Until(() => Session.Shown(layout) && !Control.changingScene, 900), Session.Screen());
			// Lets the new layout finish setting itself up before the test reads it.
			Session.Frames(30);
		}

		// The main shop's first tap takes its sales; the next opens what it opens.
		static void TapShop(System.Func<bool> opened)
		{
			// At most three taps, 5 frames apart, stopping as soon as opened() holds: a tap that
			// only takes sales opens nothing.
			for (int i = 0; i < 3 && !opened(); i++, Session.Frames(5))
				Session.Tap(Shop + "/" + Session.Find(Shop).transform.GetChild(0).name + "/ClickTarget");
			Assert.True(Session.Until(() => opened() && !Control.changingScene, 300), Session.Screen());
		}

		// The first active row of a list whose label shows the text; null for none.
		static string Cell(string list, string label, string text) { return Enumerable.Range(1, 10).Select(i => list + i).FirstOrDefault(c => Active(c + label) && Text(c + label) == text); }

		/// <summary>
		/// The row is the present's 1-based place in the client's list: a present at index 2 is
		/// List_3. One not listed gives List_0, which matches no row.
		/// </summary>
		static string Row(GameServer.Present p) { return "Layout_PresentBox/Scroll/ListParent/List_" + (System.Array.FindIndex(Prize.prizeList, x => x.id == "" + p.Id) + 1); }

		static GameServer.Present PresentBox(string type, string value, string value2 = null)
		{
			Session.Farm();
			// The text is built before AddPresent raises NextId, so it ends with the new present's
			// Id: with NextId 12, the text ends in 12 and the Id is 12.
			Server.AddPresent(Me, type, value, "おわび" + Server.NextId, value2);
			GameServer.Present p = Server.Presents.Last();
			Control.ChangeScene("FarmUIScene", "Layout_PresentBox");
			// Waits until the client's box has loaded this present, not only until the layout
			// shows.
			Assert.True(Session.Until(() => Session.Shown("Layout_PresentBox") && Prize.prizeList.Any(x => x.id == "" + p.Id) && !Active("GlobalLayout/Connecting"), 900));
			Session.Frames(10);
			return p;
		}

		[Fact]
		public void APresentFromTheFarmBadgeIsReceivedIntoTheGoldAndShowsAsReceived()
		{
			Session.Farm();
			Server.AddPresent(Me, "gold", "500", "おわび");
			GameServer.Present p = Server.Presents.Last();
			// The present is added while the client is on the farm, so the badge count only
			// includes it after the next login.
			Refarm();
			Assert.Equal("" + Prize.presentCount, Text("Layout_Farm/FrontUI/PresentBox/Animation/PresentBox_NumberBase/Label"));
			Open("Layout_Farm/FrontUI/PresentBox/Animation/PresentBox", "Layout_PresentBox");
			Assert.Equal("500ゴールド", Text(Row(p) + "/Title"));
			// Read before the tap, so the check below proves exactly 500 were added.
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap(Row(p) + "/Button_Get"));
			// The present must leave the client's list, not only the popup appear, before the gold
			// is checked.
			Assert.True(Session.Until(() => Session.Shown("Popup_GetPresent") && !Prize.prizeList.Any(x => x.id == "" + p.Id), 600), Session.Screen());
			Assert.Equal("1個のプレゼントを受け取りました！", Text("Popup_GetPresent/Alpha/Contents/Label"));
			Assert.Equal(gold + 500, UserData.GetGoldCount());
			// The server has recorded the receipt.
			Assert.NotEqual(0, p.ReceiveTime);
			Session.Tap("Popup_GetPresent/Alpha/Contents/ButtonOK");
			Open("Layout_PresentBox/Scroll/ButtonReceived", "Layout_PresentBoxReceived");
			Assert.Contains(": おわび", Session.Screen());
		}

		[Fact]
		public void AMainMembersAttackUpPresentTurnsOnItsBonus()
		{
			GameServer.Present p = PresentBox("teamAttackUp", "10", "10001");
			// Cleared first, so the check below proves that receiving the present set the bonus.
			UserData.SetFoodBonusGot(10001, false);
			Assert.True(Session.Tap(Row(p) + "/Button_Get"));
			Assert.True(Session.Until(() => !Prize.prizeList.Any(x => x.id == "" + p.Id), 600), Session.Screen());
			Assert.True(UserData.IsFoodBonusGot(10001));
		}

		[Fact]
		public void ReceivingAllTakesEveryPresentAndAPresentGoneOnTheServerGivesTheServerErrorAndNothing()
		{
			PresentBox("medal", "3");
			// The box can still hold presents left by other tests, so the count and the medal
			// total cover the whole list; only medal presents add medals.
			int count = Prize.prizeList.Length;
			long medals = UserData.GetMedalCount() + Prize.prizeList.Where(x => x.type == "medal").Sum(x => long.Parse(x.value));
			Assert.True(Session.Tap("Layout_PresentBox/Scroll/Button_Ikkatsu"));
			Assert.True(Session.Until(() => Session.Shown("Popup_GetPresent") && Prize.prizeList.Length == 0, 900), Session.Screen());
			Assert.Equal(count + "個のプレゼントを受け取りました！", Text("Popup_GetPresent/Alpha/Contents/Label"));
			Assert.Equal(medals, UserData.GetMedalCount());
			// No present of this user is left unreceived on the server.
			Assert.DoesNotContain(Server.Presents, x => x.UserId == Me.Id && x.ReceiveTime == 0);

			GameServer.Present gone = PresentBox("medal", "30");
			// Taken on the server after the client listed it, so the client asks for a present the
			// server no longer gives.
			gone.ReceiveTime = Server.Now;
			Assert.True(Session.Tap(Row(gone) + "/Button_Get"));
			Assert.True(Session.Until(() => Active("GlobalLayout/ServerError"), 600), Session.Screen());
			Assert.Equal(medals, UserData.GetMedalCount());
			// Hidden here so the next test does not start under the error overlay.
			GlobalLayoutController.HideServerError();
		}

		// After the tutorial the farm shows the day's missions; a look at them makes it the day played, and what is counted
		// on the farm after that goes to the server with the next look. The mission's row.
		static Transform MissionReached(string category)
		{
			Session.Farm();
			// Marks the tutorial that comes before missions as seen.
			UserData.SetTutorialViewed("TitleAfterFirstTutorialEnd", true);
			Refarm();
			// Opening the missions makes today the day played, so the count added below is sent
			// with the next look.
			Open(Missions, "Layout_DailyMission");
			Open("Layout_DailyMission/Scroll/Button_Back", "Layout_Farm");
			DailyMission.MissionDetail m = DailyMission.missionDetail[category];
			const string badge = "Layout_Farm/FrontUI/DailyMission/PresentBox_NumberBase/Label";
			// The badge shows only when some mission is reached; with none, it counts as 0.
			int reached = Active(badge) ? int.Parse(Text(badge)) : 0;
			long done = DailyMission.missionResult["F"].count;
			// Adds exactly the missing count: a mission needing 5 with 2 counted gets 3, so it is
			// reached and no more.
			DailyMission.UpResultIfNeed(m.setting1, "", m.count - DailyMission.missionResult[category].count);
			Assert.Equal("" + (reached + 1), Text(badge));
			// The "F" result goes up by one when this mission is reached.
			Assert.Equal(done + 1, DailyMission.missionResult["F"].count);
			Open(Missions, "Layout_DailyMission");
			// Rows follow missionDetail's key order.
			Transform row = Session.Find("Layout_DailyMission/Scroll/ListParent").transform.GetChild(DailyMission.missionDetail.Keys.ToList().IndexOf(category));
			Assert.Equal(m.count + "/" + m.count, row.Find("Count").GetComponent<UILabel>().text);
			return row;
		}

		[Fact]
		public void ADailyMissionCountedOnTheFarmGivesItsPrizeIntoThePresentBox()
		{
			Transform row = MissionReached("B");
			// The present's text is the mission text with ● replaced by its count.
			string text = DailyMission.missionDetail["B"].text.Replace("●", "" + DailyMission.missionDetail["B"].count);
			Click(row.Find("ListButtonGet"));
			Assert.True(Session.Until(() => Session.Shown("Popup_DailyMissionGetPrize"), 600), Session.Screen());
			Assert.Equal("1,000ゴールド", Text("Popup_DailyMissionGetPrize/Alpha/Contents/Title"));
			Assert.Contains(Server.Presents, x => x.UserId == Me.Id && x.Text == text && x.Value == "1000");
			Assert.Contains(Prize.prizeList, x => x.text == text);
			// Found again because the list is rebuilt after the prize; index 1 is taken as mission
			// B's row.
			row = Session.Find("Layout_DailyMission/Scroll/ListParent").transform.GetChild(1);
			Assert.True(row.Find("ListButtonGot").gameObject.activeSelf);
			Assert.False(row.Find("ListButtonGet").gameObject.activeSelf);
		}

		[Fact]
		public void APrizeAskedForAfterTheMissionDayChangedShowsTheChangedPopupInstead()
		{
			Transform row = MissionReached("C");
			int presents = Server.Presents.Count;
			// A day on the server's clock changes the mission day under the client; finally puts
			// it back even when an assertion fails.
			Server.TimeOffset += 86400;
			try
			{
				Click(row.Find("ListButtonGet"));
				Assert.True(Session.Until(() => Session.Shown("Popup_DailyMissionChanged"), 600), Session.Screen());
			}
			finally { Server.TimeOffset -= 86400; }
			Assert.False(Session.Shown("Popup_DailyMissionGetPrize"));
			Assert.Equal(presents, Server.Presents.Count);
			Assert.False(DailyMission.missionResult["C"].isPrizeGet);
			// A prize that the server refuses (here taken already) shows the server error, not the prize.
			Me.MissionGot.Add("C");
			Click(row.Find("ListButtonGet"));
			Assert.True(Session.Until(() => Active("GlobalLayout/ServerError"), 600), Session.Screen());
			Assert.False(Session.Shown("Popup_DailyMissionGetPrize"));
			Assert.Equal(presents, Server.Presents.Count);
			GlobalLayoutController.HideServerError();
		}

		[Fact]
		public void AnErrorLogReachesTheServerWithItsTextAsWritten()
		{
			// What DailyMission sends when the day's missions don't read; an exception's text holds quotes, backslashes and lines.
			Session.Farm();
			// Holds a quote, a backslash and a line break, all of which JSON must escape.
			const string message = "Exception: \"x\" at C:\\game\nline 2";
			ErrorLog.SendErrorLog(message);
			Assert.True(Session.Until(() => Server.Reports.Any(r => r.StartsWith("errorLog ")), 600), Session.Screen());
			// The report is "errorLog " followed by the JSON body; Substring(9) skips that
			// 9-character prefix before the JSON is parsed.
			Assert.Equal(message, GameServer.JsonText.Parse(Server.Reports.Last(r => r.StartsWith("errorLog ")).Substring(9)).Text("value1"));
		}

		// Past stage 1 the main shop opens the food screen; all shelves are emptied and each food given is held 7 times more.
		static void ItemSelect(params int[] foods)
		{
			Session.Farm();
			// Stage 1 cleared and the shop tutorial seen, so the shop's tap opens the food screen.
			UserData.SetClearStage(1);
			UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
			// Shelves 1 to 6 get no food and no stock.
			for (int i = 1; i <= 6; i++) { UserData.Farm_SetMainShopShelfItem(i, 0); UserData.Farm_SetMainShopShelfStockCount(i, 0); }
			foreach (int id in foods) UserData.UpFoodItemCount(id, 7);
			Refarm();
			TapShop(() => Session.Shown("Layout_ItemSelect"));
			Session.Frames(10);
		}

		[Fact]
		public void FoodChosenFromTheListGoesOnAShelfOfTheMainShop()
		{
			ItemSelect(1);
			// Nothing placed yet, so nothing is added.
			Assert.Equal("+0", Text("Layout_ItemSelect/FoodAdded"));
			Open("Layout_ItemSelect/Shelf", "Layout_ItemSelectList");
			// Food 1's held count, used to find its row by the stock label.
			string held = "" + UserData.GetFoodItemCount(1);
			string cell = Cell("Layout_ItemSelectList/Scroll/ListParent/List_", "/ItemSelectList_ItemDataBase/Stock", held);
			Assert.True(Session.Tap(cell + "/ClickTarget"));
			Session.Frames(5);
			Assert.Equal("タンバリン", Text("Layout_ItemSelectList/Fukidashi/Data/Name"));
			Assert.True(Active(cell + "/Camera19/SelectedIcont"));
			Open("Layout_ItemSelectList/Fukidashi/ItemSelectList_ButtonDone", "Layout_ItemSelect");
			Assert.Equal(1, UserData.Farm_GetMainShopShelfItem(1));
			Assert.Equal(held, Text("Layout_ItemSelect/Shelf/Shelf_1/Stock"));
			// The whole held count goes onto the shelf.
			Assert.Equal("+" + held, Text("Layout_ItemSelect/FoodAdded"));
			Open("Layout_ItemSelect/ItemSelect_ButtonOK", "Layout_Farm");
		}

		[Fact]
		public void OmakasePutsTheDearestHeldFoodOnTheFirstEmptyShelves()
		{
			ItemSelect(1, 2);
			Assert.True(Session.Tap("Layout_ItemSelect/ItemSelect_ButtonOmakase"));
			// Food 2 goes on shelf 1 and food 1 on shelf 2, leaving shelf 3 empty: food 2 is taken
			// as the dearer one.
			Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 3 }.Select(UserData.Farm_GetMainShopShelfItem));
			Assert.Equal("" + UserData.GetFoodItemCount(2), Text("Layout_ItemSelect/Shelf/Shelf_1/Stock"));
		}

		[Fact]
		public void TheBonusListsShowEachFoodsSalesTowardItsBonusAndTheBonusesGot()
		{
			ItemSelect(1, 2);
			Open("Layout_ItemSelect/ItemSelect_ButtonBonus", "Layout_BonusList");
			// A food whose bonuses are all got is left out.
			foreach (ItemSetting.ItemSettingBase item in new[] { 1, 2 }.Select(ItemSetting.GetRealItemData))
			{
				string row = Cell("Layout_BonusList/Scroll/ListParent/List_", "/Name", item.name);
				// A row is missing exactly when the food's nextBonusNumber is 0.
				Assert.Equal(item.nextBonusNumber == 0, row == null);
				if (row != null) Assert.Equal(UserData.GetFoodTotalSellCount(item.id) + "/" + item.nextBonusSellCount + "個", Text(row + "/Count"));
			}
			Open("Layout_BonusList/Scroll/Header/ItemList_ButtonBack", "Layout_ItemSelect");

			// Marks this tutorial as seen before the bottom button opens the property shop.
			UserData.SetTutorialViewed("trainFingerOut", true);
			Refarm();
			Open("GlobalLayout/BottomButtons/BottomButton_5", "Layout_PropertyShop");
			Open("Layout_PropertyShop/Header/PropertyShop_ButtonBonus", "Layout_GotBonusList");
			Assert.Contains("/Title: Nkukyu Massage", Session.Screen());
			Open("Layout_GotBonusList/Button_Back", "Layout_PropertyShop");
		}

		[Fact]
		public void AnotherShopDesignChosenIsTheMainShopsLookOnTheFarm()
		{
			// Sakura is enabled and Default chosen before the screen opens, so Sakura is row 2 and
			// Default row 1.
			UserData.SetEnbaleMainShopDesign("Sakura", true);
			UserData.SetSelectedMainShopDesign("Default");
			ItemSelect();
			Open("Layout_ItemSelect/ItemSelect_ButtonDesign", "Layout_ShopDesignChange");
			const string list = "Layout_ShopDesignChange/Scroll/ListParent/List_";
			Assert.True(Active(list + "1/Selected"));
			Assert.True(Session.Tap(list + "2/ShopDesignChange_ListBase"));
			Assert.Equal("Sakura", UserData.GetSelectedMainShopDesign());
			Assert.True(Active(list + "2/Selected"));
			Assert.False(Active(list + "1/Selected"));
			Assert.Equal(MainShopSetting.EffectiveName[MainShopSetting.SelectedEffective.ExpUpMini], Text(list + "2/Effective/Label"));
			Open("Layout_ShopDesignChange/ButtonOK", "Layout_ItemSelect");
			Open("Layout_ItemSelect/ItemSelect_ButtonOK", "Layout_Farm");
			Assert.Equal("MainShopSakuraImage(Clone)", Session.Find(Shop).transform.GetChild(0).name);
			// Back to Default for the tests that follow.
			UserData.SetSelectedMainShopDesign("Default");
		}

		[Fact]
		public void TheStationShowsTheTrainDetailOfTheHeldPropertiesByArea()
		{
			Session.Farm();
			UserData.Farm_SetStationLevel(1);
			UserData.SetTutorialViewed("Tutorial_StationBuy_Viewed", true);
			// One property held, so the detail lists it beside the listed Nkukyu one.
			UserData.Farm_SetPropertyLevel("Ohma_Maguroburger_1", 1);
			Refarm();
			Open("Layout_Farm/Scroll/Sizer/Station/ClickTarget", "Layout_TrainDetail");
			Assert.Contains(": Ohma:Ohma Maguroburger_1", Session.Screen());
			Assert.Contains(": Nkukyu:Nkukyu Massage", Session.Screen());
			Open("Layout_TrainDetail/TrainDetail_ButtonArea", "Popup_PropertySort");
			Assert.True(Session.Tap("Popup_PropertySort/Alpha/Contents/Button_Kyusyu"));
			Session.Frames(30);
			// Sorting by Kyushu hides the Ohma rows and keeps the Nkukyu one.
			Assert.DoesNotContain("Ohma:", Session.Screen());
			Assert.Contains(": Nkukyu:Nkukyu Massage", Session.Screen());
			Open("Layout_TrainDetail/TrainDetail_BubbonBack", "Layout_Farm");
		}

		[Fact]
		public void AnArrivedTrainBringsTheGoldOfTheHeldPropertiesThatItsDetailShows()
		{
			Session.Farm();
			UserData.Farm_SetStationLevel(1);
			UserData.Farm_SetTrainLevel(1);
			UserData.SetTutorialViewed("Tutorial_StationBuy_Viewed", true);
			// A train already on the field, so tapping it collects its gold.
			UserData.Farm_SetTrainInField(true);
			Refarm();
			Open("Layout_Farm/Scroll/Sizer/Station/ClickTarget", "Layout_TrainDetail");
			Assert.Contains("/Gold: 100G", Session.Screen());
			Assert.DoesNotContain("/Gold: 0G", Session.Screen());
			Open("Layout_TrainDetail/TrainDetail_BubbonBack", "Layout_Farm");
			// Both read before the tap, so the gold must rise by exactly the income.
			long gold = UserData.GetGoldCount(), income = Property.TrainGetGold();
			Assert.True(income > 0);
			Assert.True(Session.Tap("Layout_Farm/Scroll/Sizer/Train/ClickTarget"));
			Assert.Equal(gold + income, UserData.GetGoldCount());
		}

		// The level's story is read, then its tutorial starts (at 2 the power-up one, whose first step points at the farm shop);
		// one left running is ended first and after.
		[Fact]
		public void ReachingFarmLevelTwoPlaysItsStoryAndThenItsTutorial()
		{
			// Removes the power-up tutorial's object and flag and the spotlight; run before the
			// test and again in finally.
			System.Action end = () => {
				if (GameObject.Find("TutorialManager_PowerUpOpen") != null) Object.Destroy(GameObject.Find("TutorialManager_PowerUpOpen"));
				TutorialManager.isEnable["PowerUpOpen"] = false;
				GlobalLayoutController.SpotLightOff();
			};
			Session.Farm();
			int level = UserData.Farm_GetFarmLevel();
			end();
			UserData.SetTutorialStep("PowerUpOpen", 0);
			UserData.SetClearStage(1);
			UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
			UserData.Farm_SetFarmLevel(1);
			// One point short of level 2, so the next sales level the farm up.
			UserData.Farm_SetFarmLevelExp(FarmSetting.GetRealFarmLevelData(1).nextLevelUpExp - 1);
			// Stocks give the first shop tap sales to take.
			UserData.Farm_SetMainShopGoldStock(5);
			UserData.Farm_SetMainShopTambourineStock(1);
			try
			{
				Refarm();
				// The tap that takes the sales raises the level and shows its popup.
				TapShop(() => Popup_FarmLevelUpController.isEnable);
				const string ok = "L2_LayoutRoot/Popup_FarmLevelUp(Clone)/Alpha/Contents/Popup_FarmLevelUp_ButtonOK";
				Assert.True(Session.Until(() => Session.Find(ok) != null, 300), Session.Screen());
				Assert.True(Session.Tap(ok));
				Assert.True(Session.Until(() => Session.Find("Story(Clone)") != null, 300), Session.Screen());
				// The tutorial waits while the story shows.
				Assert.Equal(0, UserData.GetTutorialStep("PowerUpOpen"));
				ReadStory();
				Assert.True(Session.Until(() => UserData.GetTutorialStep("PowerUpOpen") == 1, 300), Session.Screen());
			}
			finally
			{
				end();
				// Restores the level and refreshes what the global layout shows of it.
				UserData.Farm_SetFarmLevel(level);
				GlobalLayoutController.UpdateFarmLevelData();
			}
		}

		[Fact]
		public void AFoodSoldUpToItsBonusBringsTheBonusCatWhoseWindowLeadsToThePresentBox()
		{
			Session.Farm();
			UserData.SetClearStage(1);
			UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
			// Food on shelf 1, sold up to its next bonus while the player was away from the farm.
			ItemSetting.ItemSettingBase item = ItemSetting.GetRealItemData(2);
			UserData.UpFoodItemCount(2, 5);
			UserData.Farm_SetMainShopShelfItem(1, 2);
			UserData.Farm_SetMainShopShelfStockCount(1, 5);
			// Adds only the difference, so the total sold equals the next bonus's count: 28 sold
			// with 30 needed adds 2.
			UserData.UpFoodTotalSellCount(2, item.nextBonusSellCount - UserData.GetFoodTotalSellCount(2));
			Refarm();
			Assert.True(Session.Until(() => ItemBonus.IsBonusGot(2, item.nextBonusNumber), 300));
			// The server keys a food bonus as id plus bonus number times 10000: food 2's bonus 3
			// is "30002".
			Assert.Contains("" + (2 + item.nextBonusNumber * 10000), Me.ItemBonus);
			Assert.Contains(Server.Presents, x => x.UserId == Me.Id && x.Text == item.name && x.ReceiveTime == 0);
			Assert.True(ItemBonusCat.isCatEnable);
			const string window = "L2_LayoutRoot/ItemBonusFullScreen_prefab(Clone)";
			// The first tap takes the shelf's sales; the window shows on a later tap.
			TapShop(() => Active(window));
			Assert.True(Active(window + "/Item1"));
			Assert.False(Active(window + "/Item2"));
			// The window's button leads to the present box, which holds the bonus present.
			Open(window + "/Button", "Layout_PresentBox");
			Assert.Contains(Prize.prizeList, x => x.text == item.name);
		}
	}
}
