using System;
using System.Reflection;
using com.dornetro.unityLibraries.L2;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Raid boss v2 (bottom tab 4): the top, the march stages, a battle and its result, the rankings, the time-table result.
	public class RaidBoss2Tests
	{
		static State S { get { return Session.server.State; } }
		static User Me { get { return S.UserById(UserData.serverUserId); } }
		const string Top = "Layout_RaidBoss2Top/", March = "Layout_RaidBoss2March/", Battle = "Layout_RaidBoss2Battle/";
		const string Name = "Popup_NameInput/Alpha/Contents/";

		static bool Active(string path) { return Session.Find(path) != null && Session.Find(path).activeInHierarchy; }
		static bool TopDrawn() { return Session.Shown("Layout_RaidBoss2Top") && Session.Screen().Contains(Top + "Data/UserName: " + UserData.GetUserName() + "\n"); }

		static void TypeName(string name)
		{
			Session.Frames(30);
			Session.Find(Name + "Input").GetComponent<UIInput>().value = name;
			Assert.True(Session.Tap(Name + "Button_OK"));
		}

		// From the farm through tab 4 (open once the "trainFingerOut" tutorial is seen) to the drawn raid top; a player
		// without a name gives one, a first visit to the boss watches the team effect to its end and taps it away.
		static void EnterTop(bool stopAtName = false)
		{
			Session.Farm();
			UserData.SetTutorialViewed("trainFingerOut", true);
			GlobalLayoutController.SetBottomButtonActive(true);
			Assert.True(Session.Tap("GlobalLayout/BottomButtons/BottomButton_4"));
			Assert.True(Session.Until(() => Session.Shown("Popup_NameInput") || Session.Shown("Layout_RaidBoss2TeamEffect") || TopDrawn(), 900), Session.Screen());
			if (Session.Shown("Popup_NameInput"))
			{
				if (stopAtName) return;
				TypeName("Tester");
				Assert.True(Session.Until(() => Session.Shown("Layout_RaidBoss2TeamEffect") || TopDrawn(), 600), Session.Screen());
			}
			if (Session.Shown("Layout_RaidBoss2TeamEffect"))
			{
				Assert.True(Session.Until(() => Active("Layout_RaidBoss2TeamEffect/Alpha/Image2"), 600));
				Assert.True(Session.Tap("Layout_RaidBoss2TeamEffect/Alpha/Background"));
				Assert.True(Session.Until(TopDrawn, 600), Session.Screen());
			}
		}

		// No march stage cleared yet (the clear counts are the server's play log).
		static void ResetMarch() { S.Raid(S.BossId(0), Me).PlayLog.Clear(); }

		// From the top (or the march layout) to stage 1's confirmation, and its OK.
		static void ConfirmStage1(bool fromTop = true)
		{
			if (fromTop) Assert.True(Session.Tap(Top + "Bottom/Button_RaidBoss"));
			Assert.True(Session.Until(() => Session.Screen().Contains(March + "Stage1/Parcentage: 達成率　0%"), 600), Session.Screen());
			Assert.True(Session.Tap(March + "Stage1/BoardButton"));
			Session.Frames(2);
			Assert.True(Session.Tap("Popup_StageKakunin/Alpha/Contents/StageList_PopupKakunin_ButtonOk"));
		}

		// Taps the enemy until the 10 seconds are up (or a strong party has cleared every stage) and the result has gone
		// (or failed to go) to the server.
		static void Fight()
		{
			Assert.True(Session.Until(() => Session.Screen().Contains(Battle + "UI/StageName: 進軍ステージ1 ST1"), 900), Session.Screen());
			Assert.True(Session.Until(() => { Session.Tap(Battle + "TapAttackArea"); Session.Frames(2); return Active(Battle + "UI/TimeUp") || Active("GlobalLayout/ServerError") || S.Raid(RaidBoss2.currentRaidBossId, Me).PlayLog.Count > 0; }, 600));
			Session.Frames(10);
		}

		[Fact]
		public void FirstEntryAsksForANameOfAtMostTenCharactersThenShowsTheTop()
		{
			Session.Farm();
			// a player who has not named themselves yet: the name lives in memory (and the server takes it at each login)
			typeof(UserData).GetField("userName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
			Me.RenameCount = 0;
			UserData.SetRenameCount(0);
			EnterTop(true);
			TypeName("ABCDEFGHIJK");
			Session.Frames(2);
			Assert.Contains(Name + "Notice: 名前は10文字以内で設定してください", Session.Screen());
			EnterTop();
			Assert.Equal("Tester", Me.Name);
			Assert.Contains(Top + "Data/SelfPoint: " + S.Raid(RaidBoss2.currentRaidBossId, Me, false).Flags.ToString("#,0"), Session.Screen());
		}

		[Fact]
		public void AMarchBattleSpendsStaminaAndSavesWhatTheServerTookAsTheAttackResult()
		{
			Session.Farm();
			RaidBoss.staminaRepairTime = Me.StaminaRepairTime = 0;
			ResetMarch();
			EnterTop();
			int boss = RaidBoss2.currentRaidBossId;
			long flags = S.Raid(boss, Me, false).Flags;
			ConfirmStage1();
			Fight();
			Assert.NotEmpty(S.Raid(boss, Me).PlayLog);
			Assert.True(S.Raid(boss, Me).Flags > flags);
			Assert.Equal(RaidBoss2.selfFlag, S.Raid(boss, Me).Flags);
			Assert.Equal(S.StaminaMax(Me) - 1, S.Stamina(Me));
			Assert.True(Session.Tap(Battle + (Active(Battle + "UI/TimeUp") ? "UI/TimeUp/ButtonBack" : "UI/AllStageClear/ClickTaget")));
			// back on the march with its progress, or, once a strong party has cleared every march stage, on the field
			int cleared = UserData.RaidBoss2_GetClearMarchStageCount(boss, 1);
			Assert.True(Session.Until(() => Session.Screen().Contains(March + "Stage1/Parcentage: 達成率　" + Math.Min(100, cleared * 25) + "%") || Session.Shown("Layout_RaidBoss2Field"), 900), Session.Screen());
		}

		[Fact]
		public void WithoutStaminaTheStageOffersRepairAndARefusedAttackResultSavesNothing()
		{
			Session.Farm();
			RaidBoss.staminaRepairTime = Me.StaminaRepairTime = S.Now + State.StaminaCycle * S.StaminaMax(Me) - 1;
			ResetMarch();
			EnterTop();
			ConfirmStage1();
			Assert.True(Session.Until(() => Session.Shown("Popup_StaminaRepair"), 600), Session.Screen());
			Assert.Equal("RaidBoss2Scene", Application.loadedLevelName);

			RaidBoss.staminaRepairTime = Me.StaminaRepairTime = 0;
			Assert.True(Session.Tap("Popup_StaminaRepair/Alpha/Contents/ButtonCancel"));
			Session.Frames(30);
			int boss = RaidBoss2.currentRaidBossId;
			long flags = S.Raid(boss, Me, false).Flags;
			ConfirmStage1(false);
			Assert.True(Session.Until(() => Application.loadedLevelName == "RaidBoss2BattleScene", 900));
			S.AttackIds.Clear();
			Fight();
			Assert.True(Active("GlobalLayout/ServerError"));
			Assert.False(Active(Battle + "UI/TimeUp"));
			Assert.Empty(S.Raid(boss, Me).PlayLog);
			Assert.Equal(flags, S.Raid(boss, Me, false).Flags);
		}

		[Fact]
		public void TheRankingShowsTheSelfRankItsGapAndOutOfRankForTheBossBefore()
		{
			Session.Farm();
			User rival = S.Users.Find(u => u.Name == "Rival2");
			if (rival == null) S.Users.Add(rival = new User { Id = S.NextId++, Uuid = "", Name = "Rival2" });
			int boss = S.BossId(0);
			S.Raid(boss, Me).Flags = 1000;
			S.Raid(boss, rival).Flags = 1500;
			S.Raids.Remove((S.BossId(1), Me.Id));
			EnterTop();
			Assert.True(Session.Tap(Top + "Bottom/Button_Ranking"));
			Assert.True(Session.Until(() => Session.Screen().Contains("Scroll/SelfRank/Point: 1,000\n"), 600), Session.Screen());
			Assert.Equal("Ranking_ListRank2", Session.Find("Layout_RaidBoss2Ranking/Scroll/SelfRank/RankSymbol").GetComponent<UISprite>().spriteName);
			Assert.Matches("Fukidashi/Label: 500\n(.|\n)*List_1/Name: Rival2\n(.|\n)*List_2/Name: " + UserData.GetUserName() + "\n", Session.Screen());

			Assert.True(Session.Tap("Layout_RaidBoss2Ranking/Scroll/Header/Now/Ranking_Header_ButtonBefor"));
			Assert.True(Session.Until(() => Session.Screen().Contains("Scroll/SelfRank/Rank: 圏外\n"), 600), Session.Screen());
		}

		[Fact]
		public void AnEndedTimeSlotShowsItsRankAndPrizeOnce()
		{
			Session.Farm();
			// a day into the week, so that its first slot has ended
			long shift = Math.Max(0, S.BossStart(0) + 86400 + 60 - S.Now);
			S.TimeOffset += shift;
			try
			{
				int boss = S.BossId(0);
				S.Raid(boss, Me).SlotFlags[1] = 5;
				UserData.RaidBoss2_SetEndPopupViewed(boss, 1, false);
				EnterTop();
				Assert.True(Session.Until(() => Session.Screen().Contains("Popup_TimeTableResult/Alpha/Contents/FlagOn/Name: エリア1\n"), 600), Session.Screen());
				Assert.Contains("FlagOn/Flag: 1,000フラッグ獲得\n  Popup_TimeTableResult/Alpha/Contents/FlagOn/Medal: 100にゃんこメダル獲得\n", Session.Screen());
				Assert.True(Session.Tap("Popup_TimeTableResult/Alpha/Contents/EndPopup_ButtonOK"));
				Assert.True(Session.Until(() => !Session.Shown("Popup_TimeTableResult"), 600));
				EnterTop();
				Session.Frames(30);
				Assert.False(Session.Shown("Popup_TimeTableResult"));
			}
			finally { S.TimeOffset -= shift; }
		}

		[Fact]
		public void ThePrizeListShowsEachRankingPrizeAndTheWinPrize()
		{
			EnterTop();
			Assert.True(Session.Tap(Top + "Bottom/Button_Prize"));
			Assert.True(Session.Until(() => Session.Screen().Contains("RankingPrizeList/1000/Medal/Count: 111\n"), 600), Session.Screen());
			Assert.Contains("WinPrize/GoldCount: 10000\n", Session.Screen());
		}
	}
}
