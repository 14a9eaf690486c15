/*
 * xUnit tests that drive the battle screen by taps, frame steps and time away, then check the user
 * data and the text that Session.Screen reports. Each test enters battle through Battle, which
 * sets the tutorial, stage and enemy in UserData, taps the bottom button and waits until a new
 * enemy is shown and the battle is running. UserData is reached through static calls, so its state
 * is shared across tests. The special attack test therefore takes its girl away again in a finally
 * block.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using LGS = com.dornetro.unityLibraries.L2.LGS;

namespace Game.Tests
{
	public class BattleTests
	{
		const string TapArea = "Layout_Battle/TapAttackArea";

		// Bottom tab 3 from the farm (open once the tutorial has shown it) on the given stage and enemy (0: the boss), last there just now.
		static void Battle(int stage, int enemy)
		{
			Session.Farm();
			UserData.SetTutorialViewed("BattleOpen", true);
			UserData.SetFirstVisitedBattleScene();
			UserData.UpdateBattleSceneStayTime();
			UserData.SetPlayingStageNumber(stage);
			UserData.SetPlayingEnemyNumber(enemy);
			GlobalLayoutController.SetBottomButtonActive(true);
			// The controller from before the tap is kept, so that the wait below passes only once
			// a different controller with enemy data is in place, not the one already there.
			EnemyController left = Layout_Battle.enemyController;
			Assert.True(Session.Tap("GlobalLayout/BottomButtons/BottomButton_3"));
			Session.Frames(2);
			// The parade popup is closed only when it shows, so entry works whether or not it
			// appears.
			if (Session.Shown("Popup_Parade")) Assert.True(Session.Tap("Popup_Parade/Alpha/Contents/ButtonOK"));
			Assert.True(Session.Until(() => (object)Layout_Battle.enemyController != left && Layout_Battle.enemyController.realEnemyData != null && BattleManager.enableBattleProgress, 600), Session.Screen());
		}

		/// <summary>
		/// The attack area is tapped on every step before done is checked, so at least one tap
		/// always happens; max is passed on to Session.Until as its limit.
		/// </summary>
		static bool TapUntil(System.Func<bool> done, int max = 1200) { return Session.Until(() => { Session.Tap(TapArea); return done(); }, max); }

		/// <summary>
		/// Counts every food item id from 1 to ItemSetting.MaxItemCount, summed as long.
		/// </summary>
		static long Food() { return Enumerable.Range(1, ItemSetting.MaxItemCount).Sum(i => (long)UserData.GetFoodItemCount(i)); }

		// A finger held on the swipe area and drawn across the field.
		static void Swipe()
		{
			GameObject area = Session.Find("Layout_Battle/ItemSwipeArea");
			area.SendMessage("OnPress", true);
			// The pointer moves from x = -560 to 560 in steps of 35, which is 33 positions with
			// one frame each, while the press is held.
			for (int x = -560; x <= 560; x += 35) { Engine.mousePosition = new Vector3(x, 0, 0); Session.Frames(1); }
			area.SendMessage("OnPress", false);
			Session.Frames(40);
		}

		[Fact]
		public void TheTeamBeatsEnemiesAndASwipeCollectsTheirDrops()
		{
			Battle(1, 1);
			long food = Food();
			Assert.True(TapUntil(() => UserData.GetPlayingEnemyNumber() == 2), Session.Screen());
			Session.Frames(60);
			// Sixty frames after the kill the food count has not changed, which shows that drops
			// are gained only by the swipe that follows.
			Assert.Equal(food, Food());
			Swipe();
			Assert.True(Food() > food, Session.Screen());
			Assert.Contains("Layout_Battle/UI/ItemGetCount/Count: " + (Food() - food) + "\n", Session.Screen());
			Assert.Contains("Layout_Battle/UI/EnemyCount/Count: 4\n", Session.Screen());
		}

		[Fact]
		public void ABossKillClearsTheStageWithItsBonusOnlyTheFirstTime()
		{
			int stage = 1;
			while (UserData.IsClearStage(stage) || stage % 5 == 0) stage++;
			Battle(stage, 0);
			long gold = UserData.GetGoldCount();
			Assert.True(TapUntil(() => UserData.IsClearStage(stage)), Session.Screen());
			// The first clear pays stage * 1000 gold, e.g. 6000 for stage 6, and the next assert
			// checks that play moves on to the next stage.
			Assert.Equal(gold + stage * 1000, UserData.GetGoldCount());
			Assert.Equal(stage + 1, UserData.GetPlayingStageNumber());
			Assert.True(Session.Until(() => Session.Find("Layout_Battle/UI/ClearBonus") != null, 600));
			Assert.Contains("Layout_Battle/UI/ClearBonus/gold/Count: " + stage * 1000 + "\n", Session.Screen());
			Session.Frames(70);
			Assert.True(Session.Tap("Layout_Battle/UI/ClearBonus/Alpha"));
			Assert.Null(Session.Find("Layout_Battle/UI/ClearBonus"));
			Assert.True(Session.Until(() => Session.Screen().Contains("Layout_Battle/UI/StageCount/Count: " + (stage + 1) + "\n"), 120));

			// The same boss again: the stage goes on, with no bonus.
			Battle(stage, 0);
			gold = UserData.GetGoldCount();
			// This time the stage counts as passed when the playing stage number moves on, since
			// IsClearStage is already true.
			Assert.True(TapUntil(() => UserData.GetPlayingStageNumber() == stage + 1));
			Session.Frames(300);
			Assert.Equal(gold, UserData.GetGoldCount());
			Assert.Null(Session.Find("Layout_Battle/UI/ClearBonus"));
		}

		[Fact]
		public void AFullSpecialAttackMeterKillsSeveralEnemiesAndThenWaitsAgain()
		{
			Session.Farm();
			int girl = UserData.NewGirlGet("Ver2Alice");
			UserData.SetNewMember(girl);
			try
			{
				// Ready since long ago, so that hers is the first button even when the other members' meters have filled.
				UserData.SetGirlSpecialAttackMaxTime(girl, 1);
				Battle(1, 1);
				Assert.True(Session.Tap("Layout_Battle/SpecialAttackMeter/Button/ClickTarget"));
				Assert.True(Session.Until(() => BattleManager.enableBattleProgress && !BattleManager.IsSpecialAttacking, 900), Session.Screen());
				Assert.InRange(UserData.GetPlayingEnemyNumber(), 3, 4);
				// After firing, the girl's ready time lies in the future, which is why the second
				// tap below starts no special attack.
				Assert.True(UserData.GetGirlSpecialAttackMaxTime(girl) > LGS.Time.GetUnixTime());

				// Its meter is empty again: a second tap fires nothing.
				Assert.True(Session.Tap("Layout_Battle/SpecialAttackMeter/Button/ClickTarget"));
				Assert.False(BattleManager.IsSpecialAttacking);
				Assert.True(BattleManager.enableBattleProgress);
			}
			finally
			{
				// Runs even when an assert fails, so the added girl does not stay in the shared
				// user data for later tests.
				UserData.SetNewMember(girl);
				UserData.LostGirl(girl);
			}
		}

		[Fact]
		public void TimeAwayIsFoughtOnResumeUpToTheBossAndThenThroughIt()
		{
			Battle(1, 1);
			int waiting = UserData.GetWaitHarvestItem().Values.Sum();
			Session.Away(1200);
			// The first time away takes play from enemy 1 to the boss (enemy 0), adds waiting
			// harvest items, and hides the enemy counter.
			Assert.True(Session.Until(() => BattleManager.enableBattleProgress && Layout_Battle.enemyController.realEnemyData.isBoss), Session.Screen());
			Assert.Equal(0, UserData.GetPlayingEnemyNumber());
			Assert.True(UserData.GetWaitHarvestItem().Values.Sum() > waiting);
			Assert.Null(Session.Find("Layout_Battle/UI/EnemyCount"));

			// Away on the boss: it falls while away, and the stage is cleared on return.
			Session.Away(1200);
			Assert.True(Session.Until(() => UserData.GetPlayingStageNumber() == 2 && UserData.IsClearStage(1)), Session.Screen());
		}
	}
}
