using System;
using System.Diagnostics;
using System.IO;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// The game through the player's own loading code, with the server stand-in on a free loopback port. As in Unity,
	// the game keeps its state in statics, so the tests share one session: one server, one data folder, one player
	// who boots once and goes from the farm to each job. A restart is a new process of the player.
	public static class Session
	{
		public static readonly GameServer.Server server = new GameServer.Server();
		public static readonly Player.Game game = new Player.Game();
		public static readonly string dataDir = NewDataDir();
		static bool booted;

		public const string StoryPage = "L2_LayoutRoot/Layout_Kamishibai(Clone)/ClickTarget";

		public static string NewDataDir() { return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")); }

		// Runs frames until the condition holds; false when it still doesn't after max frames.
		public static bool Until(Func<bool> condition, int max = 1800)
		{
			for (int i = 0; i < max; i++)
			{
				if (condition()) return true;
				game.Frames(1);
			}
			return condition();
		}

		public static void Frames(int n) { game.Frames(n); }
		public static bool Tap(string path) { return game.Tap(path); }
		public static void Away(int seconds) { Assert.True(game.Away(seconds)); }
		public static GameObject Find(string path) { return GameObject.Find(path); }
		public static string Screen() { return game.Screen(); }
		public static bool Shown(string layout) { return L2_LayoutController.GetLayout(layout) != null && L2_LayoutController.GetLayout(layout).gameObject.activeSelf; }

		// The booted game on the farm: the first call starts it as a player does (opening story, title tap).
		public static void Farm()
		{
			if (!booted)
			{
				server.Start();
				game.Start(dataDir, server.Url, false);
				game.server = server; // the player's own commands (away) move this server's clock
				BootToFarm();
				booted = true;
				return;
			}
			if (Application.loadedLevelName != "FarmScene") Control.ChangeScene("FarmScene");
			Assert.True(Until(AtFarm, 1200), Screen());
		}

		// The farm is set up: its layout and the tabs of GlobalLayout are ready for taps.
		static bool AtFarm()
		{
			return Application.loadedLevelName == "FarmScene" && Shown("Layout_Farm") && !Control.changingScene && L2_LayoutController.GetLayout("Layout_Farm").initialized
				&& L2_LayoutController.GetLayout("GlobalLayout").initialized;
		}

		static void BootToFarm()
		{
			Assert.True(Until(() => Application.loadedLevelName == "TitleScene", 300), "no title");
			Frames(60);
			for (int page = 0; page < 20 && Find(StoryPage) != null; page++)
			{
				Tap(StoryPage);
				Frames(10);
			}
			Frames(30);
			Assert.True(Tap("Layout_Title/Sky"));
			Assert.True(Until(() => AtFarm() && Screen().Contains("GlobalLayout/Header/GoldNumber"), 2400), Screen());
		}

		// A new process of the player (dotnet run's program) over dataDir with the given script; its standard output.
		public static string RunPlayer(string dataDir, string serverUrl, params string[] script)
		{
			string scriptFile = Path.GetTempFileName();
			File.WriteAllLines(scriptFile, script);
			var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
			foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", dataDir, "--server", serverUrl, scriptFile })
				start.ArgumentList.Add(arg);
			using (Process process = Process.Start(start))
			{
				process.ErrorDataReceived += (s, e) => { };
				process.BeginErrorReadLine();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		// The script lines that boot a first start to the farm.
		public static readonly string[] BootScript = {
			"frames 120", "tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 10",
			"tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 10", "tap " + StoryPage, "frames 60",
			"tap Layout_Title/Sky", "frames 900", "screen", "quit" };
	}
}
