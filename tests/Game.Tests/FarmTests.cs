/*
 * Drives the farm scene through the session helpers and checks the saved user data, the in-process
 * server's records and the rendered screen text. Each test writes the saved data it needs and then
 * calls Reload, so that a freshly built farm reads that data; it then taps object paths and polls
 * with Session.Until, which is given a frame limit. Reload, Shows and AtBalloonLevel are internal
 * so that other test classes can use them. All tests share one session and one server, so each
 * test resets the shelves, stocks, soils or stall slots it depends on.
 */
using System.Linq;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FarmTests
	{
		/// <summary>
		/// Sizer prefixes objects inside the farm's scrolling area. Root prefixes instantiated
		/// popups, whose names carry the "(Clone)" suffix.
		/// </summary>
		const string Sizer = "Layout_Farm/Scroll/Sizer/", Root = "L2_LayoutRoot/";

		internal static void Reload()
		{
			// The current manager is kept so that BackOnFarm can tell the new scene's manager
			// apart from it. Without it, the wait could pass at once on the farm that is still
			// showing.
			FarmManager old = Layout_Farm.farmManager;
			Control.ChangeScene("FarmScene");
			BackOnFarm(old);
		}

		// The farm that replaces old is set up.
		static void BackOnFarm(FarmManager old)
		{
			// The wait lasts up to 1200 frames and needs three things: a different manager
			// instance, time progress enabled, and the header's gold number in the screen text. On
			// failure, the screen text is the assert message.
			Assert.True(Session.Until(() => Layout_Farm.farmManager != old && Layout_Farm.farmManager.enableTimeProgress && Session.Screen().Contains("Header/GoldNumber"), 1200), Session.Screen());
		}

		/// <summary>
		/// The wait lasts up to frames frames, 300 by default. On failure, the assert message is
		/// the screen dump.
		/// </summary>
		internal static void Shows(string path, int frames = 300) { Assert.True(Session.Until(() => Session.Find(path) != null, frames), Session.Screen()); }

		static void TapMainShop()
		{
			// The shop's picture is whichever design prefab is the first child of ImagePrefab, so
			// the path is built from that child's current name. For example, with the Sakura
			// design chosen, the child is MainShopSakuraImage(Clone).
			Assert.True(Session.Tap(Sizer + "MainShop/ImagePrefab/" + Layout_Farm.mainShopController.transform.Find("ImagePrefab").GetChild(0).name + "/ClickTarget"));
		}

		// Balloons and stalls open at farm level 43; the player's own level comes back afterwards.
		internal static void AtBalloonLevel(System.Action body)
		{
			Session.Farm();
			// The level is read before it is raised so that the finally block can put it back.
			int level = UserData.Farm_GetFarmLevel();
			UserData.Farm_SetFarmLevel(FarmSetting.balloonBuyableFarmLevel);
			try { body(); }
			finally
			{
				UserData.Farm_SetFarmLevel(level);
				GlobalLayoutController.UpdateFarmLevelData();
				Reload();
			}
		}

		// Empties the shelves and puts count of food 1 on shelf 1, as the item select screen does.
		static void Shelve(int count)
		{
			// All six shelves are cleared first, so shelf 1 is the only one holding food.
			for (int i = 1; i <= 6; i++) UserData.Farm_SetMainShopShelfItem(i, 0);
			// UpFoodItemCount adds a delta, so passing count minus the held amount sets the held
			// amount to exactly count. For example, holding 7 with count 20 adds 13. Shelve(0)
			// leaves none of food 1.
			UserData.UpFoodItemCount(1, count - UserData.GetFoodItemCount(1));
			UserData.Farm_SetMainShopShelfItemInEmpty(1);
		}

		[Fact]
		public void WalkingCatsBuyTheShelvedFoodAndATapOnTheShopCollectsTheSales()
		{
			Session.Farm();
			UserData.SetClearStage(1);
			Shelve(20);
			Reload();
			// Walking cats that pass the shop now and then go in and buy.
			Assert.True(Session.Until(() => UserData.Farm_GetMainShopGoldStock() > 0, 3600), Session.Screen());
			// The shelf stock falling below 20 shows that the sales came out of shelf 1.
			Assert.True(UserData.Farm_GetMainShopShelfStockCount(1) < 20);
			long gold = UserData.GetGoldCount(), sales = UserData.Farm_GetMainShopGoldStock();
			TapMainShop();
			// A single tap moves the whole gold stock into the player's gold and empties both the
			// gold stock and the tambourine stock.
			Assert.Equal(gold + sales, UserData.GetGoldCount());
			Assert.Equal(0, UserData.Farm_GetMainShopGoldStock() + UserData.Farm_GetMainShopTambourineStock());
		}

		[Fact]
		public void ExperienceFromTheShopRaisesTheFarmLevelWithAPopup()
		{
			Session.Farm();
			UserData.SetClearStage(1);
			int level = UserData.Farm_GetFarmLevel();
			// The experience is set one short of the next level, so any experience the shop tap
			// gives tips the farm over.
			UserData.Farm_SetFarmLevelExp(FarmSetting.GetRealFarmLevelData(level).nextLevelUpExp - 1);
			// Small stocks give the tap something to collect, and the collection is what grants
			// the experience.
			UserData.Farm_SetMainShopGoldStock(5);
			UserData.Farm_SetMainShopTambourineStock(1);
			Reload();
			TapMainShop();
			Assert.Equal(level + 1, UserData.Farm_GetFarmLevel());
			Assert.True(Popup_FarmLevelUpController.isEnable);
			const string ok = Root + "Popup_FarmLevelUp(Clone)/Alpha/Contents/Popup_FarmLevelUp_ButtonOK";
			Shows(ok);
			Assert.True(Session.Tap(ok));
			Assert.True(Session.Until(() => !Popup_FarmLevelUpController.isEnable, 120));
			// The header's level label changes only after the popup has closed, so it is polled
			// separately.
			Assert.True(Session.Until(() => Session.Screen().Contains("LevelNumber: " + (level + 1)), 300));
		}

		[Fact]
		public void ABalloonTripCarriesFoodAwayAndBringsItsPriceBackAsAPresent()
		{
			AtBalloonLevel(() => {
				// The shelf is emptied and every food from id 3 upward is cleared, with food 2 set
				// to exactly 150. Food 2 is then the only food a trip can carry, apart from any of
				// food 1 that is still held.
				Shelve(0);
				for (int id = 3; id <= ItemSetting.MaxItemCount; id++) UserData.UpFoodItemCount(id, -UserData.GetFoodItemCount(id));
				UserData.UpFoodItemCount(2, 150 - UserData.GetFoodItemCount(2));
				Reload();
				Shows("Layout_Farm/FrontUI/BalloonReady", 180);
				Assert.True(Session.Tap("Layout_Farm/FrontUI/BalloonReady"));
				const string ui = Root + "BalloonDepartureUI(Clone)/UI/";
				Shows(ui + "Departure");
				Assert.True(Session.Tap(ui + "Departure_Button2"));
				Assert.True(Session.Tap(ui + "Departure"));
				Assert.True(Session.Tap(Root + "Popup_BalloonDeparture(Clone)/Alpha/Contents/DeparturePopup_ButtonOK"));
				GameServer.User user = Session.server.State.UserById(UserData.serverUserId);
				// Once the departure is confirmed, the server records an end time and the held
				// food 2 drops from 150 to 50, which means the trip carried 100.
				Assert.True(Session.Until(() => user.TripEnd != 0 && UserData.GetFoodItemCount(2) == 50, 300), Session.Screen());
				int presents = Session.server.State.Presents.Count;
				// The player comes back when the trip has ended (the resume's login brings the end time), then to the farm.
				user.TripEnd = Session.server.State.Now - 1;
				Session.Away(0);
				// The client's end time matches the server's only after the resume's login has
				// run.
				Assert.True(Session.Until(() => BigBalloon.endTime == user.TripEnd, 300));
				Reload();
				Shows("Layout_Farm/FrontUI/BalloonFinish", 180);
				Assert.True(Session.Tap("Layout_Farm/FrontUI/BalloonFinish"));
				Shows(Root + "Balloon_Success(Clone)");
				// Finishing the trip clears the end time on the server.
				Assert.Equal(0, user.TripEnd);
				GameServer.Present present = Session.server.State.Presents[presents];
				// Price is priceMagnification times 100, truncated. The "farmSaleUp" bonus then
				// adds that many percent, again truncated. For example, a price of 300 with a
				// bonus of 5 gives 300 + 15 = 315, sent as the string "315".
				long price = (long)(ItemSetting.GetRealItemData(2).priceMagnification * 100);
				Assert.Equal(("gold", (price + (long)(price * UserData.GetBonusValue("farmSaleUp") / 100f)).ToString()), (present.Type, present.Value));
			});
		}

		[Fact]
		public void ATappedReceptionCatTakesAnotherPlayersBalloonCatIntoTheStall()
		{
			AtBalloonLevel(() => {
				GameServer.State state = Session.server.State;
				GameServer.User user = state.UserById(UserData.serverUserId);
				// Stall slots 1 to 4 on the server are emptied so that the reception cat has room
				// to seat a cat.
				for (int i = 1; i <= 4; i++) user.Stall[i] = null;
				// The other user exists only on the server. Their last trip carried 5000 of food
				// 2, which the stall cat must bring.
				var other = new GameServer.User { Id = state.NextId++, Name = "Tama" };
				other.LastTripFoods["2"] = 5000;
				state.Users.Add(other);
				Session.Away(0);
				// The resume's login brings the empty stall back to the client.
				Assert.True(Session.Until(() => StreetStall.GetNowStreetStallCat() == 0, 300));
				Reload();
				Assert.True(Session.Tap(Sizer + "StreetStall/ReceptionCat(Clone)/ClickTarget"));
				const string stall = Root + "Layout_SelectStall(Clone)/Bottom/";
				Shows(stall + "SelectStall_ButtonOmakase");
				Assert.True(Session.Tap(stall + "SelectStall_ButtonOmakase"));
				Assert.True(Session.Tap(stall + "SelectStall_ButtonOK"));
				// The client's stall must hold a cat with the other user's name and food.
				Assert.True(Session.Until(() => System.Linq.Enumerable.Any(StreetStall.nowCats.Values, c => c.userName == "Tama" && c.itemData[2] == 5000), 300), Session.Screen());
				// The server's stall must record the same cat.
				Assert.Contains(user.Stall, c => c != null && c.Name == "Tama");
				Assert.True(Session.Until(() => Session.Find(Root + "Layout_SelectStall(Clone)") == null, 120));
			});
		}

		[Fact]
		public void WhileAwayTheShopSellsAllItHoldsOrWhatTheTimeAllows()
		{
			Session.Farm();
			// The shelf is emptied and the farm reloaded first, so the farm notes the time with
			// nothing to sell. The stocks are zeroed before food 1 is shelved.
			Shelve(0);
			Reload();
			UserData.Farm_SetMainShopGoldStock(0);
			UserData.Farm_SetMainShopTambourineStock(0);
			Shelve(20);
			// While the player is away, the shop sells the 20 shelved food.
			Session.Away(600);
			Assert.True(Session.Until(() => UserData.Farm_GetMainShopGoldStock() > 0, 600), Session.Screen());
			// All 20 are sold. The gold is mainShopGoldBase times priceMagnification times 20,
			// truncated, and the tambourines are getTambourineCount times 20. Both the held count
			// and shelf 1's item go back to 0.
			Assert.Equal((long)(Layout_Farm.farmLevelSetting.mainShopGoldBase * ItemSetting.GetRealItemData(1).priceMagnification * 20), UserData.Farm_GetMainShopGoldStock());
			Assert.Equal(ItemSetting.GetRealItemData(1).getTambourineCount * 20, UserData.Farm_GetMainShopTambourineStock());
			Assert.Equal(0, UserData.GetFoodItemCount(1));
			Assert.Equal(0, UserData.Farm_GetMainShopShelfItem(1));
			// What sells is the level's sales a minute times the minutes since the farm last noted the time.
			int rate = Layout_Farm.farmLevelSetting.absenceSellCountAtOneMinute;
			// The budget is the minutes since the noted stay time, including the coming 600-second
			// absence, times the rate. For example, 1200 seconds at a rate of 3 gives 20 minutes
			// times 3, which is 60.
			int budget = (int)((LGS.Time.GetUnixTime() + 600 - UserData.GetFarmSceneStayTime()) / 60f * rate);
			// Shelving three budgets' worth means time limits the sales, not stock.
			Shelve(3 * budget);
			int tambourines = UserData.Farm_GetMainShopTambourineStock();
			Session.Away(600);
			Assert.True(Session.Until(() => UserData.Farm_GetMainShopShelfStockCount(1) < 3 * budget, 600), Session.Screen());
			int sold = 3 * budget - UserData.Farm_GetMainShopShelfStockCount(1);
			// The upper bound allows rate/6 extra sales, the sales of ten more seconds. For
			// example, a rate of 6 allows one more.
			Assert.InRange(sold, budget, budget + rate / 6);
			Assert.Equal(ItemSetting.GetRealItemData(1).getTambourineCount * sold, UserData.Farm_GetMainShopTambourineStock() - tambourines);
		}

		[Fact]
		public void TappingARipePlantOpensItsBoxThenHarvestsGold()
		{
			Session.Farm();
			// Wheat plant 3 is set to level 1 with its box closed and a growth start of 0, so it
			// is long past ripe.
			UserData.Farm_SetPlantLevel("Wheat", 3, 1);
			UserData.Farm_SetOpenedPlantPresentBox("Wheat", 3, false);
			UserData.Farm_SetPlantGrowStartTime("Wheat", 3, 0);
			Reload();
			long gold = UserData.GetGoldCount();
			// The first tap on a ripe plant only opens its box, so the gold stays the same.
			Assert.True(Session.Tap(Sizer + "Plant/Wheat/Wheat_3"));
			Session.Frames(40);
			Assert.True(UserData.Farm_IsOpenedPlantPresentBox("Wheat", 3));
			Assert.Equal(gold, UserData.GetGoldCount());
			Assert.True(Session.Tap(Sizer + "Plant/Wheat/Wheat_3"));
			Session.Frames(30);
			// The harvest is plantGoldBase times 60, rounded up. For example, a plantGoldBase of
			// 2.5 gives 150.
			long got = (long)System.Math.Ceiling(Layout_Farm.farmLevelSetting.plantGoldBase * 60f);
			Assert.Equal(gold + got, UserData.GetGoldCount());
			Assert.True(Session.Until(() => Session.Screen().Contains("GoldNumber: " + (gold + got)), 300), Session.Screen());
			// Harvested, it grows again from now: a tap before it is ripe brings nothing.
			Assert.True(Session.Tap(Sizer + "Plant/Wheat/Wheat_3"));
			Session.Frames(2);
			Assert.Equal(gold + got, UserData.GetGoldCount());
			// Nor does one on a plant of three stages that, after a reload, is 95 percent grown.
			UserData.Farm_SetPlantLevel("Watermelon", 3, 1);
			UserData.Farm_SetOpenedPlantPresentBox("Watermelon", 3, true);
			// The growth start is moved back by 95 percent of growFinishTime, which leaves the
			// plant just short of ripe.
			UserData.Farm_SetPlantGrowStartTime("Watermelon", 3, LGS.Time.GetUnixTime() - (int)(FarmSetting.GetRealPlantData("Watermelon", 3).growFinishTime * 0.95f));
			Reload();
			Assert.True(Session.Tap(Sizer + "Plant/Watermelon/Watermelon_3"));
			Session.Frames(30);
			Assert.Equal(gold + got, UserData.GetGoldCount());
		}

		[Fact]
		public void WithTheLastFallLongPastAWildBillFallsAndATapCollectsIt()
		{
			Session.Farm();
			// All twelve wild-bill spots are cleared, and a last-fall time of 0 makes a new fall
			// due at once.
			for (int i = 1; i <= 12; i++) UserData.Farm_SetWildBillStatus(i, 0);
			UserData.Farm_SetLastBillFallUnixTime(0);
			Reload();
			int bill = 0;
			// The lambda stores the first spot whose status is nonzero, so bill names the spot
			// that fell.
			Assert.True(Session.Until(() => (bill = Enumerable.Range(1, 12).FirstOrDefault(i => UserData.Farm_GetWildBillStatus(i) != 0)) != 0, 600), Session.Screen());
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap(Sizer + "WildBills/WildBill_" + bill + "/ClickTarget"));
			Assert.True(UserData.GetGoldCount() > gold);
			// Collecting a bill clears its spot's status back to 0.
			Assert.Equal(0, UserData.Farm_GetWildBillStatus(bill));
		}

		[Fact]
		public void AMushroomFarmGrowsOneMushroomEachTenMinutesAwayAndATapHarvestsIt()
		{
			Session.Farm();
			UserData.Farm_SetBigMashroomEnable(1, true);
			Reload();
			// 25 minutes since the last growth, checked as the farm does on the app's return (Layout_Farm.OnResume).
			for (int place = 1; place <= 6; place++) UserData.Farm_SetGrownBigMashroom(1, place, 0);
			UserData.Farm_SetBigMashroomGrowStartTime(1, LGS.Time.GetUnixTime() - 25 * 60);
			// Initialize(1) reruns the growth check on the farm's own manager.
			Session.Find(Sizer + "BigMashroom").GetComponent<BigMashroomManager>().Initialize(1);
			// 25 minutes at one mushroom per ten minutes grows places 1 and 2 but not place 3.
			Assert.NotEqual(0, UserData.Farm_GetGrownBigMashroom(1, 2));
			Assert.Equal(0, UserData.Farm_GetGrownBigMashroom(1, 3));
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap(Sizer + "BigMashroom/Mashrooms/1"));
			Assert.Equal(0, UserData.Farm_GetGrownBigMashroom(1, 1));
			Assert.True(UserData.GetGoldCount() > gold);
			// The harvested mushroom's object is removed from the scene.
			Assert.Null(Session.Find(Sizer + "BigMashroom/Mashrooms/1"));
		}

		[Fact]
		public void ATapOnAnEmptySoilPlantsABigSeedThatHarvestsIntoGoldWhenRipe()
		{
			Session.Farm();
			const string seed = "Middle_Kaki";
			// All twelve middle soils are emptied.
			for (int i = 1; i <= 12; i++) UserData.Farm_SetMiddleSoilSeedId(i, string.Empty);
			// Each big seed's count is set through a delta: 2 for the chosen seed and 0 for every
			// other. The seed list therefore holds only the chosen seed.
			foreach (string id in FarmSetting.bigPlantSettings.Keys) UserData.UpSeedCount(id, (id == seed ? 2 : 0) - UserData.GetSeedCount(id));
			Reload();
			Assert.True(Session.Tap(Sizer + "MiddleSoil/MiddleSoil_1/ClickTarget"));
			// The test waits for the second row to exist, then taps the first row, which the
			// asserts below show is the chosen seed.
			Shows("Layout_BigPlantSeed/Scroll/ListParent/List_2/BigPlantSeed_ListButton", 600);
			Assert.True(Session.Tap("Layout_BigPlantSeed/Scroll/ListParent/List_1/BigPlantSeed_ListButton"));
			Shows("Popup_BigPlantConfirm/Alpha/Contents/BigPlantSeed_PopupButton");
			// Confirming the seed changes the scene, so the old manager is kept for BackOnFarm.
			FarmManager old = Layout_Farm.farmManager;
			Assert.True(Session.Tap("Popup_BigPlantConfirm/Alpha/Contents/BigPlantSeed_PopupButton"));
			BackOnFarm(old);
			Assert.NotNull(Session.Find(Sizer + "MiddleSoil/MiddleSoil_1/Image"));
			// Planting uses one of the two seeds.
			Assert.Equal(1, UserData.GetSeedCount(seed));
			Assert.Equal(seed, UserData.Farm_GetMiddleSoilSeedId(1));
			FarmSetting.BigPlantSettingBase plant = FarmSetting.bigPlantSettings[seed];
			Assert.True(Session.Until(() => LGS.Time.GetUnixTime() - UserData.Farm_GetMiddleSoilGrowStartTime(1) >= plant.growFinishTime, 900));
			long gold = UserData.GetGoldCount();
			Assert.True(Session.Tap(Sizer + "MiddleSoil/MiddleSoil_1/ClickTarget"));
			// The harvest is getGoldMagnification times bigPlantGoldBase, truncated.
			Assert.Equal(gold + (long)(plant.getGoldMagnification * Layout_Farm.farmLevelSetting.bigPlantGoldBase), UserData.GetGoldCount());
		}

		[Fact]
		public void AfterCollectingTheShopsSalesTheHeaderShowsTheNewGold()
		{
			Session.Farm();
			UserData.SetClearStage(1);
			Shelve(0);
			UserData.Farm_SetMainShopGoldStock(500);
			UserData.Farm_SetMainShopTambourineStock(0);
			Reload();
			TapMainShop();
			long gold = UserData.GetGoldCount();
			// The trailing newline keeps a longer number from matching. For example, gold of 1500
			// does not match a header showing 15000.
			Assert.True(Session.Until(() => Session.Screen().Contains("GoldNumber: " + gold + "\n"), 600), Session.Screen());
		}
	}
}
