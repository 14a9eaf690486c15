/*
 * Tests drive the running game through Session. Each test sets client data (UserData) or the
 * server's user record (Me), moves through the UI by tapping scene paths, and polls with
 * Session.Until. It then checks balances and levels on both sides. Shop is the shared way in: it
 * returns to the farm, runs an optional setup, seeds the server dia, and waits until the shop top
 * shows that dia before opening one shop. Buy and Paid wrap the tap, confirm and wait steps and a
 * purchase the store pays. Tests that change lasting farm or raid state undo it in finally blocks,
 * so the change does not outlast a failing assertion.
 */
using System;
using System.Linq;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// G prefixes GlobalLayout paths. The other constants are the farm shop scroll, the battle
		/// shop's long-tap button and the dia shop buttons.
		/// </summary>
		const string G = "GlobalLayout/", FarmShop = "Layout_FarmShop/Scroll/", LongTap = "Layout_BattleShop/Scroll/SpecialItem/LongTap/Button", Dia = "Layout_BuyDia/Scroll/Button/";
		/// <summary>
		/// Resolved again on every access from the server state and the client's serverUserId;
		/// tests read and set Stone, Booster and WeeklyDay through it.
		/// </summary>
		static GameServer.User Me { get { return Session.server.State.UserById(UserData.serverUserId); } }
		static bool Active(string path) { return Session.Find(path) != null; }
		/// <summary>
		/// Adds the difference to the current count, so from 1000 gold SetGold(999) adds -1 and
		/// SetGold(1000) adds 0.
		/// </summary>
		static void SetGold(long gold) { UserData.UpGoldCount(gold - UserData.GetGoldCount()); }

		// From the farm (after set) through bottom tab 6 to the shop top, which reads the dia balance from the server, then to a shop by its button.
		static void Shop(int dia, string button, string layout, Action set = null)
		{
			Session.Farm();
			// Setup runs after the farm has loaded and before the dia is seeded, so the shop is
			// entered with its values in place.
			set?.Invoke();
			// Only the server is set here; the wait below holds until the client's MelvaviaStone
			// count has caught up.
			Me.Stone = dia;
			UserData.SetTutorialViewed("ShopOpen", true);
			Session.Frames(5);
			// Turns the bottom buttons on so that tab 6 can be tapped.
			GlobalLayoutController.SetBottomButtonActive(true);
			Assert.True(Session.Tap(G + "BottomButtons/BottomButton_6"), Session.Screen());
			Assert.True(Session.Until(() => Session.Shown("Layout_ShopTop") && MelvaviaStone.currentStoneCount == dia, 600), Session.Screen());
			Assert.True(Session.Tap("Layout_ShopTop/" + button));
			Assert.True(Session.Until(() => Session.Shown(layout), 300), Session.Screen());
			// When the Popup_Kiyaku popup has appeared over the shop, its ButtonDoui button is
			// tapped so that later taps reach the shop.
			if (Session.Shown("Popup_Kiyaku")) Session.Tap("Popup_Kiyaku/Alpha/Contents/Kiyaku_ButtonDoui");
		}

		// Taps the item at path, then the button of the popup it opens; waits until the popup has closed.
		static void Buy(string path, string popup, string button)
		{
			Assert.True(Session.Tap(path), Session.Screen());
			Assert.True(Session.Until(() => Session.Shown(popup), 60));
			Assert.True(Session.Tap(popup + "/Alpha/Contents/" + button), Session.Screen());
			// A refused purchase must also close the popup; the refusal tests pass through here
			// and then check a GlobalLayout popup.
			Assert.True(Session.Until(() => !Session.Shown(popup), 300), Session.Screen());
		}

		// The store pays the purchases made in buy (only a test's own call does this).
		static void Paid(Action buy)
		{
			IAP.testPurchaseResult = true;
			// The finally resets the flag even when an assertion inside buy throws, so later taps
			// go unpaid again.
			try { buy(); } finally { IAP.testPurchaseResult = false; }
		}

		[Fact]
		public void FarmShopSellsAPlantForGoldAndRefusesWhenGoldIsShort()
		{
			Shop(0, "FarmShop", "Layout_FarmShop", () => UserData.Farm_SetPlantLevel("Wheat", 3, 0));
			// Wheat 3 is at level 0 and the first row costs 1000: at 999 the buy is refused with
			// GoldTarinai and nothing changes, and at 1000 it goes through and leaves 0 gold.
			SetGold(999);
			Buy(FarmShop + "ListParent/List_1/Gold", "Popup_FarmShop_BuyConfirm", "Gold/Button");
			Assert.True(Active(G + "GoldTarinai"));
			Assert.Equal(999, UserData.GetGoldCount());
			Assert.Equal(0, UserData.Farm_GetPlantLevel("Wheat", 3));
			SetGold(1000);
			Buy(FarmShop + "ListParent/List_1/Gold", "Popup_FarmShop_BuyConfirm", "Gold/Button");
			Assert.Equal(0, UserData.GetGoldCount());
			Assert.Equal(1, UserData.Farm_GetPlantLevel("Wheat", 3));
		}

		[Fact]
		public void FarmShopBuildsTheFirstStationWithItsTrainAndTheBigFarms()
		{
			int level = 0;
			try
			{
				Shop(800, "FarmShop", "Layout_FarmShop", () => {
					// Read inside the setup, after Session.Farm, so that the finally can put back
					// the level the farm had.
					level = UserData.Farm_GetFarmLevel();
					UserData.Farm_SetFarmLevel(7);
					UserData.Farm_SetStationLevel(0);
					UserData.Farm_SetTrainLevel(0);
					UserData.Farm_SetBigMashroomEnable(1, false);
					UserData.Farm_SetBigMashroomEnable(3, false);
				});
				// Traced: the station with its train costs 20000 (30000 to 10000), big mushroom 1
				// costs 10000 (to 0), and big mushroom 3 costs the 800 dia seeded above (to 0
				// Stone).
				SetGold(30000);
				Buy(FarmShop + "FirstTrain/FarmShop_List_ButtonGoldBase", "Popup_FarmShop_FirstStation", "Gold/Button");
				Assert.Equal(10000, UserData.GetGoldCount());
				Assert.Equal(1, UserData.Farm_GetStationLevel());
				Assert.Equal(1, UserData.Farm_GetTrainLevel());
				Buy(FarmShop + "BigMashroom/FarmShop_List_ButtonGoldBase", "Popup_FarmShop_BigMashroom", "Gold/Button");
				Assert.Equal(0, UserData.GetGoldCount());
				Assert.True(UserData.Farm_IsBigMashroomEnable(1));
				Buy(FarmShop + "BigSerebuMushroom/FarmShop_List_ButtonKakuchoDia", "Popup_FarmShop_BigMashroom", "Dia/Button");
				Assert.True(UserData.Farm_IsBigMashroomEnable(3));
				Assert.Equal(0, Me.Stone);
			}
			finally
			{
				// Farm level goes back to the saved value; station and train are set to 0, as the
				// setup left them.
				UserData.Farm_SetFarmLevel(level);
				UserData.Farm_SetStationLevel(0);
				UserData.Farm_SetTrainLevel(0);
			}
		}

		/// <summary>
		/// True when any road list in FarmManager.shopListOnRoad holds an entry whose
		/// realShopData.id equals shop.
		/// </summary>
		static bool OnRoad(string shop) { return FarmManager.shopListOnRoad.Values.Any(road => road.Any(c => c.realShopData.id == shop)); }

		[Fact]
		public void AShopBoughtInTheFarmShopStandsOnTheFarmWithTheShopsAfterIt()
		{
			try
			{
				// Pudding starts unbought and Onigiri already stands at level 1.
				Shop(0, "FarmShop", "Layout_FarmShop", () => { UserData.Farm_SetShopLevel("Pudding", 0); UserData.Farm_SetShopLevel("Onigiri", 1); });
				// Exactly Pudding's listed price, so the buy needs every coin.
				SetGold(FarmSetting.GetShopListForShop().First(s => s.id == "Pudding").price);
				// Rows List_1 to List_99 are searched for the one whose image sprite is "Pudding";
				// missing rows are skipped by ?. and First throws if no row matches.
				string row = Enumerable.Range(1, 99).Select(i => FarmShop + "ListParent/List_" + i).First(r => Session.Find(r + "/Image")?.GetComponent<UISprite>().spriteName == "Pudding");
				Buy(row + "/Gold", "Popup_FarmShop_BuyConfirm", "Gold/Button");
				Assert.Equal(1, UserData.Farm_GetShopLevel("Pudding"));
				Session.Farm();
				// Back on the farm, both the new Pudding and the Onigiri already owned must appear
				// on a road.
				Assert.True(Session.Until(() => OnRoad("Pudding") && OnRoad("Onigiri"), 300), Session.Screen());
			}
			finally
			{
				UserData.Farm_SetShopLevel("Pudding", 0);
				UserData.Farm_SetShopLevel("Onigiri", 0);
			}
		}

		[Fact]
		public void BattleShopRaisesTheLongTapLevelWithDia()
		{
			Shop(1000, "BattleShop", "Layout_BattleShop", () => UserData.SetLongTapLevel(0));
			Buy(LongTap, "Popup_BattleShop_SP", "BattleShop_PopupButton");
			Assert.True(Session.Until(() => UserData.GetLongTapLevel() == 1, 300), Session.Screen());
			Session.Frames(5);
			// The level-1 step costs 400 dia: 1000 becomes 600.
			Assert.Equal(600, Me.Stone);
			Assert.Contains(LongTap + "/Label: 600", Session.Screen());
			// Level reset for the test that follows; this runs only if every assertion above
			// passed.
			UserData.SetLongTapLevel(0);
		}

		[Fact]
		public void DiaSpendingIsRefusedWhenShortOnTheClientOrOnTheServer()
		{
			// 399 is one below the 400 cost, so the client refuses before any request and shows
			// DiaTarinai.
			Shop(399, "BattleShop", "Layout_BattleShop", () => UserData.SetLongTapLevel(0));
			Buy(LongTap, "Popup_BattleShop_SP", "BattleShop_PopupButton");
			Assert.True(Active(G + "DiaTarinai"));
			Session.Tap(G + "DiaTarinai/Alpha/Small/PopUp_Peke");
			MelvaviaStone.currentStoneCount = 400;	// as read before the balance was spent elsewhere
			Buy(LongTap, "Popup_BattleShop_SP", "BattleShop_PopupButton");
			// The server still holds 399, so it refuses; level and server balance stay unchanged.
			Assert.True(Session.Until(() => Active(G + "ServerError"), 300), Session.Screen());
			Assert.Equal(0, UserData.GetLongTapLevel());
			Assert.Equal(399, Me.Stone);
		}

		[Fact]
		public void RaidBossShopSellsTheOniMusougiriAndAStaminaBooster()
		{
			int level = 0, booster = 0;
			try
			{
				Shop(1200, "RaidBossShop", "Layout_RaidBossShop", () => {
					UserData.SetTutorialViewed("trainFingerOut", true);
					level = UserData.GetMusouGiriLevel();
					booster = Me.Booster;
					UserData.SetMusouGiriLevel(0);
					// The chained assignment clears the server booster and
					// RaidBoss.staminaBoosterLevel together.
					Me.Booster = RaidBoss.staminaBoosterLevel = 0;
				});
				Buy("Layout_RaidBossShop/Scroll/OniMusouGiri/Button", "Popup_RaidBossShop_OniMusouGiri", "Popup_ButtonBuy");
				Assert.Equal(1, UserData.GetMusouGiriLevel());
				// The Oni Musougiri costs 400 of the 1200 seeded dia, and the booster costs the
				// remaining 800.
				Assert.Equal(800, Me.Stone);
				Buy("Layout_RaidBossShop/Scroll/Right/RaidBossShop_RightButton", "Popup_RaidBossShop", "Popup_ButtonBuy");
				Assert.Equal(0, Me.Stone);
				Assert.Equal(1, Me.Booster);
				Assert.Equal(1, RaidBoss.staminaBoosterLevel);
			}
			finally	// the raid tests count on the level and the booster they found
			{
				UserData.SetMusouGiriLevel(level);
				Me.Booster = RaidBoss.staminaBoosterLevel = booster;
			}
		}

		[Fact]
		public void BuyingDiaEndsUnpaidUnlessTheStorePays()
		{
			Shop(50, "ShopTop_DiaPlus", "Layout_BuyDia");
			// Tapped without Paid, so the purchase ends unpaid and the 50 dia stay.
			Session.Tap(Dia + "Dia_120");
			Session.Frames(60);
			Assert.Equal(50, Me.Stone);
			// 50 seeded plus the 120 bought gives 170.
			Paid(() => Assert.True(Session.Tap(Dia + "Dia_120") && Session.Until(() => Me.Stone == 170, 300)));
			Session.Frames(30);
			Assert.Contains("Layout_BuyDia/Scroll/DiaCount: 170ダイヤ", Session.Screen());
		}

		[Fact]
		public void APassIsSoldOnlyWhileNoneRuns()
		{
			// WeeklyDay -1 stands for no running pass; the Weekly480 label reads 0 until one is
			// bought.
			Shop(0, "ShopTop_DiaPlus", "Layout_BuyDia", () => Me.WeeklyDay = -1);
			Assert.True(Session.Until(() => Session.Screen().Contains("Weekly480/Label: 0"), 300), Session.Screen());
			Paid(() => Assert.True(Session.Tap(Dia + "Weekly480") && Session.Until(() => Session.Shown("Popup_BuyPass"), 300)));
			Assert.True(Active("Popup_BuyPass/Alpha/Contents/Weekly"));
			Assert.NotEqual(-1, Me.WeeklyDay);
			Assert.Contains("Weekly480/Label: 6", Session.Screen());
			// Tapped again with the pass running, outside Paid; the CanNotBuyPass popup is
			// expected instead of a purchase.
			Session.Tap(Dia + "Weekly480");
			Assert.True(Session.Until(() => Session.Shown("Popup_CanNotBuyPass"), 60));
		}

		[Fact]
		public void TheCampaignBannerShowsTheCampaignGirlsAndLeadsBackToTheDiaShop()
		{
			Shop(0, "ShopTop_DiaPlus", "Layout_BuyDia");
			// Switching to the shop top and back redraws the dia shop, giving up to 30 chances for
			// BigBanner to be picked.
			for (int i = 0; i < 30 && !Active("Layout_BuyDia/Scroll/BigBanner"); i++)	// it shows this banner or another at random
				foreach (string layout in new[] { "Layout_ShopTop", "Layout_BuyDia" }) { Control.ChangeLayout(layout); Session.Frames(3); }
			Assert.True(Session.Tap("Layout_BuyDia/Scroll/BigBanner"));
			Assert.True(Session.Until(() => Session.Shown("Layout_CampaignDetail"), 120));
			Session.Frames(5);
			// The label must match the attack per second that GirlSetting computes for
			// TrainidolSakura with these arguments.
			Assert.Contains("Status1/Attack: " + GirlSetting.GetRealGirlData("TrainidolSakura", 0, 1, false, false).attackPerSecond, Session.Screen());
			Assert.False(Active(G + "Header"));
			Session.Tap("Layout_CampaignDetail/Scroll/CampaignDetail_ButtonBack");
			// The header is hidden on the campaign detail and must come back with the dia shop.
			Assert.True(Session.Until(() => Session.Shown("Layout_BuyDia") && Active(G + "Header"), 120));
		}

		[Fact]
		public void TheSpringCampaignCatLeadsToTheBundleSoldOnceForDia()
		{
			Session.Farm();
			Session.Frames(90);	// the farm's login ends before the farm is loaded again
			// The campaign is set to have started 60 seconds ago, and the 2800 bundle is marked
			// unbought before the farm scene reloads.
			UserData.SetStartDashCampaign2StartTime(LGS.Time.GetUnixTime() - 60);
			UserData.SetCampaignItemBought("2016StartDashCampaign2_2800", false);
			Control.ChangeScene("FarmScene");
			const string cat = "Layout_Farm/Scroll/Sizer/FukubukuroCat/ClickTarget";
			// The cat is usable only once the scene change has finished and its
			// ClickTargetController has a click action.
			Assert.True(Session.Until(() => !Control.changingScene && Session.Find(cat)?.GetComponent<ClickTargetController>().onClickAction != null, 600), Session.Screen());
			Me.Stone = 2800;
			// Asks the client to fetch the balance set on the server; the wait holds until it
			// reads 2800.
			MelvaviaStone.GetCurrentStoneCount();
			Assert.True(Session.Until(() => MelvaviaStone.currentStoneCount == 2800, 300));
			long gold = UserData.GetGoldCount();
			Session.Tap(cat);
			Assert.True(Session.Until(() => Session.Shown("Layout_SpringCampaign"), 600), Session.Screen());
			Session.Frames(5);
			Assert.Contains("Layout_SpringCampaign/Scroll/RestTime1: あと2日23時間", Session.Screen());
			Buy("Layout_SpringCampaign/Scroll/Button2800", "Popup_SpringCampaign2800", "PopupButtonBuy");
			Assert.True(Session.Shown("Popup_SpringCampaign2800Buy"));
			Assert.Equal(0, Me.Stone);
			// The bundle takes all 2800 dia, adds 300000 gold and the Ver2MagicalGirl girl, and
			// its button is then hidden.
			Assert.Equal(gold + 300000, UserData.GetGoldCount());
			Assert.True(UserData.IsPossessedGirl("Ver2MagicalGirl"));
			Assert.False(Active("Layout_SpringCampaign/Scroll/Button2800"));
		}

		[Fact]
		public void TheKurofuneShopSendsThePlayerBackToTheFarmWhileNoKurofuneIsInIt()
		{
			Session.Farm();
			Session.Frames(90);
			Assert.False(Active("Layout_Farm/FrontUI/Button_Kurofune"));
			// Opens the Kurofune shop directly while no Kurofune button is on the farm; the scene
			// must load and then return to the farm.
			Control.ChangeScene("ShopExtraScene", "Layout_KurofuneShop");
			Assert.True(Session.Until(() => Application.loadedLevelName == "ShopExtraScene", 300));
			Assert.True(Session.Until(() => Application.loadedLevelName == "FarmScene" && Session.Shown("Layout_Farm"), 600), Session.Screen());
		}
	}
}
