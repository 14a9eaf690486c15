/*
 * Start-up tests: an in-process boot reaching the farm, a second player process on the same data
 * folder and server that must log in as the same user, and a player with no reachable server that
 * must stop at the error popup.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootGoesFromTheTitleToTheFarm()
		{
			Session.Farm();
			Assert.True(Session.Until(() => Session.Screen().Contains("GlobalLayout/Header/GoldNumber: "), 120));
			string screen = Session.Screen();
			Assert.Contains("scene: FarmScene", screen);
			Assert.Contains("GlobalLayout/Header/LevelNumber: " + UserData.Farm_GetFarmLevel(), screen);
			Assert.Contains("GlobalLayout/Header/GoldNumber: ", screen);
			Assert.NotEqual("0", UserData.serverUserId);
		}

		[Fact]
		public void ASecondStartOverTheSameDataIsTheSameUserWithItsProgress()
		{
			Session.Farm();
			UserData.UpGoldCount(777);
			Session.Frames(2);
			// Gold is raised by 777 first, so the second player's header must show the saved count
			// rather than a fresh start.
			string output = Session.RunPlayer(Session.dataDir, Session.server.Url, "frames 120", "tap Layout_Title/Sky", "frames 900", "screen", "quit");
			// The id is the run of digits captured from the login line of the player's output.
			Assert.Equal(UserData.serverUserId, Regex.Match(output, "ログイン成功 id:(\\d+)").Groups[1].Value);
			Assert.Contains("GlobalLayout/Header/GoldNumber: " + UserData.GetGoldCount(), output);
		}

		[Fact]
		public void TitleShowsTheErrorPopupWhenNoServerAnswers()
		{
			// Uses a fresh data folder and a local address where no server is expected to answer.
			string output = Session.RunPlayer(Session.NewDataDir(), "http://127.0.0.1:9/", Session.BootScript);
			Assert.Contains("layout: Popup_AssetBundleError", output);
			Assert.DoesNotContain("scene: FarmScene", output);
		}
	}
}
