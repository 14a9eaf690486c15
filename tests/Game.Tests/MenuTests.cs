/*
 * Drives the game's menu screens end to end by tapping paths in the layout tree and waiting a
 * bounded number of frames for each screen, then checks labels, UserData and the test server's
 * state in Session.server.State. Each test reaches the menu through Menu(); Go moves between
 * layouts and waits until no scene change or connecting overlay is left. Tests that change shared
 * values (sound mute, a user's Uuid, the stored transfer code, the quit flag) set them back in
 * finally blocks or at their end, so later tests start from the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Retries the tap on the seventh bottom button for up to 600 frames until it succeeds,
		/// then waits up to 900 frames for Layout_Menu with no scene change under way, and gives it
		/// 20 more frames before the test taps into it.
		/// </summary>
		static void Menu()
		{
			Session.Farm();
			Wait(() => Session.Tap("GlobalLayout/BottomButtons/BottomButton_7"));
			Wait(() => Session.Shown("Layout_Menu") && !Control.changingScene, 900);
			Session.Frames(20);
		}

		// A tap (or with no path, the layout opened as the code opens it) and the layout shown.
		static void Go(string path, string layout)
		{
			if (path == null) Control.ChangeLayout(layout);
			else Assert.True(Session.Tap(path), path);
			// Waiting for the connecting overlay to go as well keeps a layout that shows while a
			// server call is still running from counting as reached.
			Wait(() => Session.Shown(layout) && !Control.changingScene && !Shown("GlobalLayout/Connecting"), 900);
			Session.Frames(5);
		}

		/// <summary>
		/// Session.Screen() is evaluated after Until returns, so a failure message shows the screen
		/// as it was at the end of the wait.
		/// </summary>
		static void Wait(Func<bool> condition, int frames = 600) { Assert.True(Session.Until(condition, frames), Session.Screen()); }
		static bool Shown(string path) { return Session.Find(path) != null; }
		/// <summary>
		/// Session.Find gives null for a missing path, and the call on it then throws, which fails
		/// the test at that step.
		/// </summary>
		static string Label(string path) { return Session.Find(path).GetComponent<UILabel>().text; }
		// The player's typing into the layout's input box (made when first looked for, as a blank placeholder).
		static void Type(string path, string text) { L2_LayoutController.GetLayout(path.Split('/')[0]).Find(path.Substring(path.IndexOf('/') + 1)).GetComponent<UIInput>().value = text; }

		[Fact]
		public void RenameChangesTheNameOnTheServerUpToItsLimit()
		{
			Menu();
			GameServer.User user = Session.server.State.UserById(UserData.serverUserId);
			// Server and device counts both start at 0, so the notice reads that two renames
			// remain.
			user.RenameCount = 0;
			UserData.SetRenameCount(0);
			Go("Layout_Menu/MenuTop_Rename", "Layout_ReName");
			Assert.Equal("名前の変更は後「2回」できます", Label("Layout_ReName/Notice"));
			// The tick count suffix makes the name differ from earlier runs, so the later check of
			// user.Name is not met by an old value.
			string name = "ねこ" + Environment.TickCount % 1000;
			Type("Layout_ReName/Input", name);
			Go("Layout_ReName/Button_Change", "Popup_RenameDone");
			Assert.Equal(name, user.Name);
			// One rename has been counted on the device.
			Assert.Equal(1, UserData.GetRenameCount());
			Session.Tap("Popup_RenameDone/Alpha/Contents/ButtonOK");
			Assert.Equal(name, Label("Layout_ReName/NowName"));

			// Over ten characters: refused on the device.
			Type("Layout_ReName/Input", "12345678901");
			Session.Tap("Layout_ReName/Button_Change");
			Assert.Equal("名前は10文字以内で設定してください", Label("Layout_ReName/Notice"));

			// The server's own limit: its refusal shows the server error, whose back button returns to the title.
			user.RenameCount = 2;
			Type("Layout_ReName/Input", "たま");
			Session.Tap("Layout_ReName/Button_Change");
			Wait(() => Shown("GlobalLayout/ServerError"));
			Assert.Equal(name, user.Name);
			Session.Tap("GlobalLayout/ServerError/ButtonBack");
			// The error ends in the title scene, so the next part has to open the menu again.
			Wait(() => Application.loadedLevelName == "TitleScene" && !Control.changingScene);

			// Two renames on the device: the change button is gone.
			Menu();
			UserData.SetRenameCount(2);
			Go("Layout_Menu/MenuTop_Rename", "Layout_ReName");
			Assert.False(Shown("Layout_ReName/Button_Change"));
			Assert.Equal("名前の変更の上限に達しました。", Label("Layout_ReName/Notice"));
		}

		[Fact]
		public void StoryReplayShowsTheStoryAndReturnsToTheList()
		{
			Menu();
			UserData.SetTutorialViewed("TitleAfterFirstTutorialEnd", true);
			Go("Layout_Menu/MenuTop_Story", "Layout_Story");
			// On the event story tab the first row is the one named "OP".
			Session.Tap("Layout_Story/Scroll/Header/Tab/Tab_EventStory_g");
			Assert.Equal("OP", Label("Layout_Story/Scroll/ListParent/List_1/StoryName"));
			Go("Layout_Story/Scroll/ListParent/List_1/ClickTarget", "Layout_StoryMode");
			// The story's object is kept so the loop can tap it and the end can check that it was
			// destroyed.
			GameObject story = L2_LayoutRoot.lyaoutRootObject.GetComponentsInChildren<StoryController>()[0].gameObject;
			Wait(() => story.transform.Find("Alpha/Camera27/TextWindow/TextWindow/Label").GetComponent<UILabel>().text == "OP");
			// At most five taps on White, 45 frames apart; the loop stops as soon as Layout_Story
			// is shown again.
			for (int i = 0; i < 5 && !Session.Shown("Layout_Story"); i++)
			{
				story.transform.Find("White").gameObject.SendMessage("OnClick");
				Session.Frames(45);
			}
			Assert.True(Session.Shown("Layout_Story"));
			// This uses the engine's null comparison, which is true once the story object has been
			// destroyed, not only when the reference is null.
			Assert.True(story == null);
		}

		[Fact]
		public void MutedGamePlaysNoSound()
		{
			Menu();
			Go("Layout_Menu/MenuTop_Setting", "Layout_Setting");
			// The finally block unmutes even when an assertion fails, so later tests still play
			// sound.
			try
			{
				Session.Tap("Layout_Setting/Sound/Setting_ButtonOff_g");
				Assert.True(Sound.mute);
				Assert.True(Shown("Layout_Setting/Sound/Setting_ButtonOff") && Shown("Layout_Setting/Sound/Setting_ButtonOn_g"));
				// Effects still playing from the tap are stopped, so only those started by going
				// back are checked.
				Sound.StopAllSE();
				Go("Layout_Setting/Button_Back", "Layout_Menu");
				// Enumerable.Range(100, 8) gives ids 100 to 107; while muted none of them may be
				// playing after going back, and once unmuted at least one must be.
				Assert.DoesNotContain(Enumerable.Range(100, 8), Sound.IsPlayingSE);
				Go("Layout_Menu/MenuTop_Setting", "Layout_Setting");
				Session.Tap("Layout_Setting/Sound/Setting_ButtonOn_g");
				Assert.False(Sound.mute);
				Sound.StopAllSE();
				Go("Layout_Setting/Button_Back", "Layout_Menu");
				Assert.Contains(Enumerable.Range(100, 8), Sound.IsPlayingSE);
			}
			finally { Sound.mute = false; }
		}

		[Fact]
		public void RestoreBringsBackTheLastBackup()
		{
			Menu();
			GameServer.State state = Session.server.State;
			int id = int.Parse(UserData.serverUserId);
			// This user's backups are removed so the screen starts with none to restore.
			state.Backups.RemoveAll(b => b.UserId == id);
			Go("Layout_Menu/MenuTop_Setting", "Layout_Setting");
			Go("Layout_Setting/Dummy", "Layout_BackUpRestore");
			Assert.Contains("現在、復元可能なバックアップはありません。", Label("Layout_BackUpRestore/Label"));
			Assert.False(Shown("Layout_BackUpRestore/ButtonRestore"));

			// A backup as the login sends it, then progress made after it.
			UserData.SetBottomMenuOpen(true);
			UserDataBackUp.enbaleUserDataBackUp = true;
			UserDataBackUp.SendBackUp();
			Wait(() => state.Backups.Any(b => b.UserId == id));
			long gold = UserData.GetGoldCount();
			// Gold earned after the backup: a restore must bring it back to gold, while a failed
			// restore leaves gold + 500.
			UserData.UpGoldCount(500);
			Go("Layout_BackUpRestore/Button_Back", "Layout_Support");
			Go("Layout_Support/Button_Back", "Layout_Menu");
			Go("Layout_Menu/MenuTop_Setting", "Layout_Setting");
			Go("Layout_Setting/Dummy", "Layout_BackUpRestore");
			Assert.Contains("のバックアップ", Label("Layout_BackUpRestore/Label"));
			Go("Layout_BackUpRestore/ButtonRestore", "Popup_RestoreConfirm");

			// The backup gone from the server: an error and the data as it was; a retry once it is back restores it.
			List<GameServer.Backup> mine = state.Backups.FindAll(b => b.UserId == id);
			state.Backups.RemoveAll(b => b.UserId == id);
			Session.Tap("Popup_RestoreConfirm/Alpha/Contents/ButtonOK");
			Wait(() => Shown("GlobalLayout/ServerError"));
			Assert.Equal(gold + 500, UserData.GetGoldCount());
			state.Backups.AddRange(mine);
			Session.Tap("GlobalLayout/ServerError/ButtonRetry");
			Wait(() => Session.Shown("Popup_RestoreFinish"));
			Assert.Equal(gold, UserData.GetGoldCount());
			Session.Tap("Popup_RestoreFinish/Alpha/Contents/ButtonOK");
			// The flag is cleared so the quit request does not carry into later tests.
			Assert.True(Engine.quitRequested);
			Engine.quitRequested = false;
		}

		[Fact]
		public void HelpAndInformationShowTheirListsAndText()
		{
			GameServer.State state = Session.server.State;
			// NextId++ takes a fresh id, so the notice's title and body are unique to this run.
			int nid = state.NextId++;
			state.Notices.Add(new GameServer.Notice { Id = nid, Time = state.Now, Category = "1", Title = "お知らせ" + nid, Body = "本文" + nid });
			Menu();
			Go("Layout_Menu/MenuTop_Help", "Layout_Help");
			// Row List_1 shows the entry at index 1 of HelpSetting's lists, here and on the
			// category and detail screens.
			Assert.Equal(HelpSetting.bigCategory[1], Label("Layout_Help/Scroll/ListParent/List_1/Label"));
			Go("Layout_Help/Scroll/ListParent/List_1/ListBase", "Layout_HelpCategory");
			string title = HelpSetting.subCategory[1][1];
			Assert.Equal(title, Label("Layout_HelpCategory/Scroll/ListParent/List_1/Label"));
			Go("Layout_HelpCategory/Scroll/ListParent/List_1/ListBase", "Layout_HelpDetail");
			Assert.Equal(title, Label("Layout_HelpDetail/Title"));
			Assert.Equal(HelpSetting.helpDetail[title].body, Label("Layout_HelpDetail/Scroll/Label"));

			Menu();
			Go("Layout_Menu/MenuTop_Infomation", "Layout_Information");
			// The rows are waited for on their own, as they may appear after the layout itself.
			Wait(() => Shown("Layout_Information/Scroll/ListParent/List_1"));
			Assert.Equal("お知らせ" + nid, Label("Layout_Information/Scroll/ListParent/List_1/Title"));
			Go("Layout_Information/Scroll/ListParent/List_1/ListBase", "Layout_InformationDetail");
			Wait(() => Label("Layout_InformationDetail/Title") == "お知らせ" + nid);
			Assert.Equal("本文" + nid, Label("Layout_InformationDetail/Scroll/Label"));
		}

		[Fact]
		public void DeviceTransferMovesTheProgressToAnotherDeviceOnce()
		{
			Menu();
			GameServer.User user = Session.server.State.UserById(UserData.serverUserId);
			// get is the command prefix the second player's script uses to tap inside
			// Layout_TerminalChangeGet_iOS.
			string uuid = user.Uuid, url = Session.server.Url, get = "tap Layout_TerminalChangeGet_iOS/";
			UserData.UpGoldCount(1234);
			long gold = UserData.GetGoldCount();
			try
			{
				Go("Layout_Menu/MenuTop_TerminalChange", "Layout_TerminalChange");
				Go("Layout_TerminalChange/Button_Moto_iOS", "Layout_TerminalChangeSet_iOS");
				Session.Tap("Layout_TerminalChangeSet_iOS/Step_Login/Button_Login");
				Session.Tap("Layout_TerminalChangeSet_iOS/Step_Set/Button_Set");
				Wait(() => Shown("Layout_TerminalChangeSet_iOS/Popup"));
				// The code is twelve capital letters or digits.
				string code = TerminalChange.terminalChangeCode;
				Assert.Matches("^[A-Z0-9]{12}$", code);

				// Another device, new to the game, signs in to Game Center from the title and gets the data.
				string dir = Session.NewDataDir();
				// The other player runs the boot script up to but not including the tap on
				// Layout_Title/Sky, then opens the transfer screen from the title and goes through
				// the receive steps, with frame waits between taps.
				Session.RunPlayer(dir, url, Session.BootScript.TakeWhile(l => l != "tap Layout_Title/Sky").Concat(new[] {
					"tap Layout_Title/Button_terminalChange", "frames 120", "tap Layout_TerminalChange/Button_Saki_iOS", "frames 5",
					get + "Step_Login/Button_Login", "frames 60", get + "Step_Do/Button_Do", "frames 400", get + "Done/Button_OK" }).ToArray());
				Assert.True(Session.server.State.Codes.Find(c => c.Code == code).Finished);
				// A second run from the same data directory must log a login as the first device's
				// user id and show the same gold in the header.
				string output = Session.RunPlayer(dir, url, "frames 120", "tap Layout_Title/Sky", "frames 900", "screen", "quit");
				Assert.Equal(UserData.serverUserId, Regex.Match(output, "ログイン成功 id:(\\d+)").Groups[1].Value);
				Assert.Contains("GlobalLayout/Header/GoldNumber: " + gold + "\n", output);

				// The code works once.
				bool refused = false;
				// Step1 with the used code must call its second callback, which sets refused.
				TerminalChange.Step1(code, () => { }, () => refused = true);
				Wait(() => refused);
			}
			finally
			{
				// Puts back the user's Uuid and clears the stored transfer code in memory and in
				// the saved prefs, so later tests start without it.
				user.Uuid = uuid;
				TerminalChange.terminalChangeCode = "";
				PlayerPrefs.SetString("terminalChangeCode", "");
				PlayerPrefs.Save();
			}
		}

		[Fact]
		public void CodeScreensIssueTwelveCharactersAndRefuseWrongCodesUpToFiveTimes()
		{
			Menu();
			Go("Layout_Menu/MenuTop_TerminalChange", "Layout_TerminalChange");
			// The code screens (Android's; on iOS their buttons are hidden).
			Go(null, "Layout_TerminalChangeSet");
			Session.Tap("Layout_TerminalChangeSet/Button_Set");
			Wait(() => Shown("Layout_TerminalChangeSet/Popup"));
			string code = Label("Layout_TerminalChangeSet/Popup/Code");
			Assert.Matches("^[A-Z0-9]{12}$", code);
			// The code shown on screen must exist on the server and be active.
			GameServer.TransferCode issued = Session.server.State.Codes.Find(c => c.Code == code);
			Assert.True(issued.Active);
			// Closing it unused hands the code back and goes to the title.
			Session.Tap("Layout_TerminalChangeSet/Popup/Button_Cancel");
			Wait(() => Application.loadedLevelName == "TitleScene" && !Control.changingScene);
			Assert.True(issued.Cancelled);
			Assert.Equal("", TerminalChange.terminalChangeCode);

			Menu();
			Go("Layout_Menu/MenuTop_TerminalChange", "Layout_TerminalChange");
			Go(null, "Layout_TerminalChangeGet");
			// Five refused entries: too short, the code just cancelled, two unknown
			// twelve-character codes and one thirteen characters long.
			string[] codes = { "ABC", code, "ZZZZZZZZZZZZ", "ABCDEFGHJKLMN", "ZZZZZZZZZZZ2" };
			for (int i = 0; i < 5; i++)
			{
				Type("Layout_TerminalChangeGet/Input/Input", codes[i]);
				Session.Tap("Layout_TerminalChangeGet/Input/Button_Done");
				// Entries 0 to 3 give Popup_CodeError; the fifth (i == 4) gives
				// Popup_TooManyCodeError.
				string popup = i < 4 ? "Popup_CodeError" : "Popup_TooManyCodeError";
				Wait(() => Session.Shown(popup));
				Session.Tap(popup + "/Alpha/Contents/Button_OK");
				Session.Frames(30);
			}
			Wait(() => Session.Shown("Layout_TerminalChange"));
			// Still locked when it is opened again within three minutes.
			Control.ChangeLayout("Layout_TerminalChangeGet");
			Wait(() => Session.Shown("Popup_TooManyCodeError"));
		}

		[Fact]
		public void DataDietDeletesTheNamedBossesSavedKeysOnly()
		{
			Session.Farm();
			// The tick count picks fresh boss ids for each run; other is the next id, a boss whose
			// data must stay.
			int boss = 20990000 + Environment.TickCount % 9999, other = boss + 1;
			UserData.RaidBoss2_AddDamageStock(boss, 100, 4);
			UserData.RaidBoss2_AddDamageStock(boss, 200, 48);
			UserData.RaidBoss2_AddDamageStock(other, 300, 4);
			UserData.RaidBoss2_SetEndPopupViewed(boss, 4, true);
			UserData.RaidBoss_SetLastBossMeterDeadCount(boss, 3);
			const string index = "L2SB_long_raidBoss2DataLong_Exist_SI";
			// The index string is read before the diet so only this boss's entries can be checked
			// as removed.
			string before = RaidPlayerPrefs.GetString(index, "");
			UserData.DataDiet_Weekly(boss.ToString());
			// All three of the boss's values must read 0, checked as one sum.
			Assert.Equal(0, UserData.RaidBoss2_GetDamageStock(boss, 4) + UserData.RaidBoss2_GetDamageStock(boss, 48) + UserData.RaidBoss_GetLastBossMeterDeadCount(boss));
			Assert.False(UserData.RaidBoss2_IsEndPopupViewed(boss, 4));
			Assert.Equal(300, UserData.RaidBoss2_GetDamageStock(other, 4));
			// _48 is cut first: with boss 20991234, removing "^DS20991234_4" first would leave the
			// "8" of "^DS20991234_48" behind.
			Assert.Equal(before.Replace("^DS" + boss + "_48", "").Replace("^DS" + boss + "_4", ""), RaidPlayerPrefs.GetString(index, ""));
		}
	}
}
