/*
 * Drives property purchases and raid boss screens. It checks medals, levels and cleared sub-stages
 * on the client, and stamina, stones, points and properties on the server. Tab opens a bottom tab
 * of the set-up scene, and Go taps a path and waits for a layout. Raid moves the server clock to a
 * chosen day, syncs the client's clock and opens the first stage's popup, and a finally block puts
 * the clock back. WithEnemies rewrites two sub-stages' enemy hp for the length of a body, so the
 * results do not depend on the party's strength.
 */
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Xunit;

namespace Game.Tests
{
	public class RaidPropertyTests
	{
		/// <summary>
		/// List is the first row of a domestic property list. Confirm is the buy popup's contents.
		/// Kakunin is the stage popup's contents.
		/// </summary>
		const string List = "Layout_PropertyList/Scroll/ListParent/List_1/", Confirm = "Popup_PropertyListConfirm/Alpha/Contents/", Kakunin = "Popup_StageKakunin/Alpha/Contents/";
		const string Stage1 = "Layout_RaidBoss/StageList/ListParent/List_1/", Result = "L2_LayoutRoot/Layout_Musougiri(Clone)/Result/Background";

		// Taps path, then waits for the layout with no change under way.
		static void Go(string path, string layout, int max = 120)
		{
			// On failure, the path is the assert message.
			Assert.True(Session.Tap(path), path);
			Assert.True(Session.Until(() => Session.Shown(layout) && !Control.changingScene, max), Session.Screen());
		}

		/// <summary>
		/// Sets the medal count to exactly n through a delta that is cast to int. For example, 40
		/// held with n of 100 adds 60.
		/// </summary>
		static void Medals(long n) { UserData.UpMedalCount((int)(n - UserData.GetMedalCount())); }

		static void See(string text, int max = 300) { Assert.True(Session.Until(() => Session.Screen().Contains(text), max), Session.Screen()); }

		// Bottom tab n of the set-up scene (4, 5 open by the "trainFingerOut" tutorial); in a parade, its popup's OK.
		static void Tab(int n, string layout)
		{
			// Waits up to 300 frames for the global layout to initialise, then marks the tutorial
			// viewed and turns the bottom buttons on so tabs 4 and 5 can be tapped.
			Assert.True(Session.Until(() => L2_LayoutController.GetLayout("GlobalLayout").initialized, 300));
			UserData.SetTutorialViewed("trainFingerOut", true);
			GlobalLayoutController.SetBottomButtonActive(true);
			Assert.True(Session.Tap("GlobalLayout/BottomButtons/BottomButton_" + n));
			Session.Frames(2);
			// Two frames after the tap, a parade popup is dismissed if one is showing.
			if (Session.Shown("Popup_Parade")) Session.Tap("Popup_Parade/Alpha/Contents/ButtonOK");
			Assert.True(Session.Until(() => Session.Shown(layout) && !Control.changingScene, 600), Session.Screen());
		}

		// The property at level 0, the medals; tab 5 → area → its first station → the buy popup.
		static void OpenProperty(string id, long medals, string area)
		{
			Session.Farm();
			UserData.Farm_SetPropertyLevel(id, 0);
			Medals(medals);
			Tab(5, "Layout_PropertyShop");
			Go("Layout_PropertyShop/Map/ClickTarget_" + area, "Layout_PropertyArea");
			Go("Layout_PropertyArea/Scroll/ListParent/List_1/PropertyArea_ListBaseTop", "Layout_PropertyList");
			Go(List + "ClickTarget", "Popup_PropertyListConfirm");
		}

		[Fact]
		public void BuyingADomesticPropertyPaysMedalsAndRaisesItsLevel()
		{
			OpenProperty("Akihabara_Maidcafe", 100, "Kantou");
			int used = UserData.PropertyRank_GetTotalUseMedalCount("Akihabara");
			// The property costs 10 medals.
			Assert.Contains(Confirm + "Price: 10", Session.Screen());
			Assert.True(Session.Tap(Confirm + "PopupButton"));
			// The row's name now shows the next level's text.
			See(List + "Name: [ee4d7a]Akihabara Maidcafe [9d002c]2");
			Assert.Equal(1, UserData.Farm_GetPropertyLevel("Akihabara_Maidcafe"));
			// 100 medals less the price of 10 leaves 90, and the area's medal total rises by the
			// same 10.
			Assert.Equal(90, UserData.GetMedalCount());
			Assert.Equal(used + 10, UserData.PropertyRank_GetTotalUseMedalCount("Akihabara"));
			// Owned, it rises to its next level from the same popup.
			Go(List + "ClickTarget", "Popup_PropertyListConfirm");
			Assert.True(Session.Tap(Confirm + "PopupButton"));
			Assert.True(Session.Until(() => UserData.Farm_GetPropertyLevel("Akihabara_Maidcafe") == 2, 120), Session.Screen());
		}

		[Fact]
		public void ADomesticPropertyIsRefusedWhenShortOfMedals()
		{
			OpenProperty("Kinosaki_Crab", 5, "Kinki");
			// With 5 medals, the row's NoBuy marker is shown.
			Assert.True(Session.Find(List + "NoBuy").activeSelf);
			Assert.True(Session.Tap(Confirm + "PopupButton"));
			// The tap shows the medal-shortage notice and leaves the level and medals unchanged.
			Assert.True(Session.Find("GlobalLayout/MedalTarinai").activeSelf);
			Assert.Equal(0, UserData.Farm_GetPropertyLevel("Kinosaki_Crab"));
			Assert.Equal(5, UserData.GetMedalCount());
		}

		[Fact]
		public void BuyingAnOverseasPropertyPaysMedalsAndTellsTheServer()
		{
			Session.Farm();
			// One country open (balloon level 2), none held: the login data's overseas part as the game reads it.
			GameServer.User u = Session.server.State.UserById(UserData.serverUserId);
			u.BalloonLevel = 2;
			u.Properties.Clear();
			// The server's property data for this user is serialized and then parsed with
			// MiniJSON, giving the dictionary the setters below read.
			var d = (Dictionary<string, object>)MiniJSON.Json.Deserialize(GameServer.JsonText.Serialize(Session.server.State.PropertyData(u)));
			// gettableLevel arrives as a string, so it is parsed to int.
			PropertySetting.overseasPropertyGettableLevel = int.Parse((string)d["gettableLevel"]);
			PropertySetting.SetOverseasPropertySetting(d["gettableList"]);
			PropertySetting.SetEnableOverseasPropertyList(d["enableList"]);
			PropertySetting.SetEnableOverseasPropertyKaishimeBonus(d["KaishimeBonus"]);
			Medals(1500);
			Tab(5, "Layout_PropertyShop");
			Go("Layout_PropertyShop/GotoOverseas", "Layout_OverseasPropertyTop");
			string list = "Layout_OverseasPropertyList/OverseasPropertyListLayout(Clone)/Scroll/ListParent/List_1/";
			Go("Layout_OverseasPropertyTop/OverseasPropertyTopLayout(Clone)/Map/ClickTarget1", "Layout_OverseasPropertyArea");
			Go("Layout_OverseasPropertyArea/OverseasPropertyAreaLayout(Clone)/Scroll/ListParent/List_1/PropertyArea_ListBaseTop", "Layout_OverseasPropertyList");
			Go(list + "ClickTarget", "Popup_PropertyListConfirm");
			Assert.True(Session.Tap(Confirm + "PopupButton"));
			See(list + "Name: [3bacf4]ニャギリスの物件1");
			// The server now holds only OP1_1 for this user.
			Assert.Equal(new[] { "OP1_1" }, u.Properties);
			// 1500 medals less the price leaves 500, so the price was 1000.
			Assert.Equal(500, UserData.GetMedalCount());
		}

		[Fact]
		public void ATripThatOpensACountryOpensItsPropertyListWithItsKaishimeBonusWithoutANewLogin()
		{
			FarmTests.AtBalloonLevel(() => {
				// An arrived trip of 100 foods from balloon level 1 (no country open); the resume's login brings its end time.
				GameServer.User u = Session.server.State.UserById(UserData.serverUserId);
				// Balloon level 1 with no total food, and a trip of 100 foods that has already
				// ended on the server.
				u.BalloonLevel = 1;
				u.TotalFood = 0;
				u.TripFoodCount = 100;
				u.TripEnd = Session.server.State.Now - 1;
				Session.Away(0);
				Assert.True(Session.Until(() => BigBalloon.endTime == u.TripEnd, 300));
				FarmTests.Reload();
				FarmTests.Shows("Layout_Farm/FrontUI/BalloonFinish", 180);
				Assert.True(Session.Tap("Layout_Farm/FrontUI/BalloonFinish"));
				// ok is the balloon level-up button. go is the new-area popup's button, which
				// leads to the overseas property list.
				const string ok = "L2_LayoutRoot/Balloon_LevelUp(Clone)/Animator/Button_OK", go = "L2_LayoutRoot/Popup_NewOverseasArea(Clone)/Alpha/Contents/Popup_NewArea_Button";
				FarmTests.Shows(ok, 600);
				Assert.True(Session.Tap(ok));
				FarmTests.Shows(go);
				Go(go, "Layout_OverseasPropertyList", 600);
				// The list shows the bonus without a new login having happened.
				See("Layout_OverseasPropertyList/OverseasPropertyListLayout(Clone)/Scroll/Header/KaishimeBonus: 牧場収入UP +5%");
			});
		}

		// The server's clock, then the client's by its sync, at a unix time, or (0) back at the offset it had, so that no
		// time the game has seen lies ahead.
		static long before;
		/// <summary>
		/// before is saved only when a time is set, so ClockAt(0) returns to the offset from the
		/// last nonzero call. Two nonzero calls in a row would lose the first saved offset.
		/// </summary>
		static void ClockAt(long unixTime)
		{
			if (unixTime != 0) before = Session.server.State.TimeOffset;
			// The offset is the target time minus the real current time. For example, a target
			// 1000 seconds ahead of now gives an offset of 1000.
			Session.server.State.TimeOffset = unixTime == 0 ? before : unixTime - System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			bool synced = false;
			// Waits up to 300 frames for the client's sync callback. The error callback does
			// nothing, so a failed sync only ends in the timeout.
			LGS.Time.CheckServerTimeAsync(() => synced = true, () => { });
			Assert.True(Session.Until(() => synced, 300));
		}

		// Raid boss v1 (tab 4 before 2016-04-28) at noon JST of a day of April 2016 (a boss week per test) with stamina n of 5:
		// top → stage list → the first stage's popup; body gets the server's user.
		static void Raid(int day, int stamina, System.Action<GameServer.User> body)
		{
			Session.Farm();
			// The clock moves (day - 13) days past the base time. For example, day 27 is 14 days,
			// or 1209600 seconds, past it.
			ClockAt(1460516400 + (day - 13) * 86400);
			try
			{
				GameServer.User u = Session.server.State.UserById(UserData.serverUserId);
				// Stamina 5 needs no repair time. Otherwise the repair time is now + (4 - stamina)
				// × 1800 + 60. For example, stamina 2 gives now + 3660.
				u.StaminaRepairTime = stamina == 5 ? 0 : Session.server.State.Now + (4 - stamina) * 1800 + 60;
				Tab(4, "Layout_RaidBossTop");
				See("Layout_RaidBossTop/Data/UserName");
				Go("Layout_RaidBossTop/Bottom/Button_RaidBoss", "Layout_RaidBoss");
				// The stage list has loaded once the first stage's name shows.
				See(Stage1 + "Name: 草原");
				Go(Stage1 + "Button_Go", "Popup_StageKakunin");
				body(u);
			}
			finally { ClockAt(0); }
		}

		// The instant clear's buttons (stage popup, own confirm); then the popup that opens, if named.
		static void MusouGiri(string popup)
		{
			Go(Kakunin + "Musougiri_Button", "Popup_MusouGiriKakunin");
			Assert.True(Session.Tap("Popup_MusouGiriKakunin/Alpha/Contents/Musougiri_Button"));
			// When a popup is named, waits up to 60 frames for it.
			if (popup != null) Assert.True(Session.Until(() => Session.Shown(popup), 60));
		}

		[Fact]
		public void ARaidBossBattleUsesStaminaAndSendsItsResult()
		{
			Raid(27, 5, u => {
				u.LastAttackTime = 0;
				Go(Kakunin + "StageList_PopupKakunin_ButtonOk", "Layout_RaidBossBattle", 600);
				// Entering the battle spends one stamina on the server, leaving 4 of 5.
				Assert.Equal(4, Session.server.State.Stamina(u));
				Session.Frames(120);
				// Twenty attack taps, 5 frames apart.
				for (int i = 0; i < 20; i++) { Session.Tap("Layout_RaidBossBattle/TapAttackArea"); Session.Frames(5); }
				Assert.True(Session.Until(() => Session.Find("Layout_RaidBossBattle/UI/TimeUp/ButtonBack") != null, 900), Session.Screen());
				// The result reached the server: the attack time is set and the stage is 1.
				Assert.NotEqual(0, u.LastAttackTime);
				Assert.Equal(1, u.RaidStage);
				Assert.True(Session.Tap("Layout_RaidBossBattle/UI/TimeUp/ButtonBack"));
				See(Stage1 + "Name: 草原", 900);
			});
		}

		[Fact]
		public void WithoutStaminaABattleAsksForARepairOfAHundredDia()
		{
			Raid(27, 0, u => {
				// The server has 150 stones. The client count is set to 50 first so that the
				// repair is refused on the client.
				u.Stone = 150;
				// Short of dia, the shortage shows; with enough, the popup opened again repairs.
				MelvaviaStone.currentStoneCount = 50;
				Go(Kakunin + "StageList_PopupKakunin_ButtonOk", "Popup_StaminaRepair");
				Assert.True(Session.Tap("Popup_StaminaRepair/Alpha/Contents/ButtonRepair"));
				Assert.True(Session.Find("GlobalLayout/DiaTarinai").activeSelf);
				// With 150 on the client the repair goes through, and the server ends with 150 −
				// 100 = 50 and full stamina.
				MelvaviaStone.currentStoneCount = 150;
				Session.Frames(60);
				Go(Stage1 + "Button_Go", "Popup_StageKakunin");
				Go(Kakunin + "StageList_PopupKakunin_ButtonOk", "Popup_StaminaRepair");
				Assert.True(Session.Tap("Popup_StaminaRepair/Alpha/Contents/ButtonRepair"));
				Assert.True(Session.Until(() => RaidBoss.GetCurrentStamina() == 5, 300));
				Assert.Equal(50, u.Stone);
				Assert.Equal(5, Session.server.State.Stamina(u));
			});
		}

		[Fact]
		public void AnInstantClearUsesThreeStaminaAndClearsWhatThePartyCanDefeat()
		{
			Raid(20, 5, u => WithEnemies(() => {
				// Keeps the instant clear on the first raid boss's path.
				MusougiriLayoutController.isRaidboss2 = false;
				long medals = UserData.GetMedalCount(), points = Session.server.State.Raid(RaidBoss.currentRaidBossId, u, false).Point;
				MusouGiri(null);
				Assert.True(Session.Until(() => Session.Find(Result) != null, 1200), Session.Screen());
				// The instant clear spends 3 of the 5 stamina.
				Assert.Equal(2, Session.server.State.Stamina(u));
				// Only sub-stage 1-1 falls, because WithEnemies gives 1-2 the largest possible hp.
				Assert.Equal(1, Musougiri.deadCount);
				Assert.True(UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 1));
				// The clear gives one medal and 10 points on the server.
				Assert.Equal(medals + 1, UserData.GetMedalCount());
				Assert.Equal(points + 10, Session.server.State.Raid(RaidBoss.currentRaidBossId, u, false).Point);
				Session.Frames(120);
				Assert.True(Session.Tap(Result));
				See(Stage1 + "Percentage: 20", 900);
			}));
		}

		[Fact]
		public void AnEnemyWhoseStoredDamageCoversItsHpIsLeftAtOneAndFallsToTheNextAttack()
		{
			Raid(27, 5, u => WithEnemies(() => {
				// Sub-stage 1-1's saved cleared flag is turned off so it can be fought again.
				com.dornetro.unityLibraries.L2.Savable.SavableBool.GetInstance("raidBossDataBool")[RaidBoss.currentRaidBossId + "_1_1"] = false;
				UserData.RaidBoss_ResetCurrentEnemyDamage();
				// A stored damage of 1 equals the hp of 1 that WithEnemies gives.
				UserData.RaidBoss_AddCurrentEnemyDamage(1);
				Go(Kakunin + "StageList_PopupKakunin_ButtonOk", "Layout_RaidBossBattle", 600);
				Session.Frames(120);
				// Although the stored damage covers its hp, the enemy is still alive when the
				// battle starts.
				Assert.True(Layout_RaidBossBattle.enemyController.IsAlive);
				// Taps up to 20 times and stops once 1-1 is cleared.
				for (int i = 0; i < 20 && !UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 1); i++) { Session.Tap("Layout_RaidBossBattle/TapAttackArea"); Session.Frames(5); }
				Assert.True(UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 1));
				Assert.True(Session.Until(() => Session.Find("Layout_RaidBossBattle/UI/TimeUp/ButtonBack") != null, 900), Session.Screen());
				Assert.True(Session.Tap("Layout_RaidBossBattle/UI/TimeUp/ButtonBack"));
				See(Stage1 + "Name: 草原", 900);
			}));
		}

		// Sub-stage 1-1 falls to any party and 1-2 to none, whatever party the tests before have built.
		static void WithEnemies(System.Action body)
		{
			var stage = RaidBoss.subStageSetting[1];
			// The original hp values are saved so the finally block can restore them even if body
			// throws.
			long hp1 = stage[1].enemyHp, hp2 = stage[2].enemyHp;
			stage[1].enemyHp = 1;
			stage[2].enemyHp = long.MaxValue;
			try { body(); } finally { stage[1].enemyHp = hp1; stage[2].enemyHp = hp2; }
		}

		[Fact]
		public void AnInstantClearIsRefusedWithTwoStaminaOrWhenThePartyCannotDefeatTheNextEnemy()
		{
			Raid(13, 2, u => WithEnemies(() => {
				// With 1-1 cleared, the next enemy is 1-2, which cannot be defeated.
				UserData.RaidBoss_SetClearSubStage(RaidBoss.currentRaidBossId, 1, 1);
				// With 2 stamina, the instant clear opens the repair popup instead.
				MusouGiri("Popup_StaminaRepair");
				MelvaviaStone.currentStoneCount = 50;
				Assert.True(Session.Tap("Popup_StaminaRepair/Alpha/Contents/ButtonRepair"));
				Assert.True(Session.Find("GlobalLayout/DiaTarinai").activeSelf);
				// Clearing the client's repair time lets the next try pass the stamina check and
				// reach the enemy check.
				RaidBoss.staminaRepairTime = 0;
				Session.Frames(60);
				Go(Stage1 + "Button_Go", "Popup_StageKakunin");
				MusouGiri("Popup_MusouGiriDekinai");
				// Both refusals leave the server's stamina at 2, and 1-2 stays uncleared.
				Assert.Equal(2, Session.server.State.Stamina(u));
				Assert.False(UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 2));
			}));
		}

		[Fact]
		public void TheRaidBossRankingShowsTheSelfRankAndItsPrizeListGoesBack()
		{
			Session.Farm();
			// The clock moves 9 days past the base time.
			ClockAt(1460516400 + 9 * 86400);
			try
			{
				GameServer.State s = Session.server.State;
				// This user's points for boss 0 on the server are set to 1234.
				s.Raid(s.BossId(0), s.UserById(UserData.serverUserId)).Point = 1234;
				Tab(4, "Layout_RaidBossTop");
				See("Layout_RaidBossTop/Data/UserName");
				Go("Layout_RaidBossTop/Bottom/Button_Ranking", "Layout_RaidBossRanking");
				// Points are shown with a thousands separator. The trailing newline stops a longer
				// number from matching.
				See("Layout_RaidBossRanking/Scroll/SelfRank/Point: 1,234\n");
				// The self row shows the rank-1 symbol.
				Assert.Equal("Ranking_ListRank1", Session.Find("Layout_RaidBossRanking/Scroll/SelfRank/RankSymbol").GetComponent<UISprite>().spriteName);
				Assert.Contains("Layout_RaidBossRanking/Scroll/Rank/ListParent/List_1/Name: " + UserData.GetUserName() + "\n", Session.Screen());
				Go("Layout_RaidBossRanking/Scroll/Ranking_ButtonPrize", "Layout_RaidBossRankingPrize");
				See("RankingPrizeList/1000/Medal/Count: 111\n");
				Go("Layout_RaidBossRankingPrize/Scroll_iOS/Header/Ranking_Header_ButtonBack", "Layout_RaidBossRanking");
			}
			finally { ClockAt(0); }
		}
	}
}
