/*
 * Drives the power-up tab of the booted game through taps, then checks the saved user data, the
 * server's state and the screen dump. Each test reaches the tab from the farm through PowerUp or
 * Shop, and sets gold, levels or stones directly before it acts. ShortThenEnough runs a gold
 * purchase twice: first one gold short, then with exactly enough. Shown reads costs and prices
 * back from the screen text. All tests share Session's one game and server, so data left by one
 * test is still there for the next.
 */
using System.Linq;
using System.Text.RegularExpressions;
using com.dornetro.unityLibraries.L2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PowerUpGachaTests
	{
		/// <summary>
		/// Path prefix of the first row of the member list; the level tests expect battle member 1
		/// to be drawn here.
		/// </summary>
		const string Row1 = "Layout_PowerUp/Scroll/ListParent/List_1/";

		// Bottom tab 2 (opened by its tutorial), the members' list.
		static void PowerUp()
		{
			Session.Farm();
			UserData.SetTutorialViewed("PowerUpOpen", true);
			UserData.SetTutorialViewed("ShopOpen", true);
			Layout_PowerUp.viewMode = "Main";
			GlobalLayoutController.SetBottomButtonActive(true);
			Go("GlobalLayout/BottomButtons/BottomButton_2", "Layout_PowerUp");
		}

		static void Go(string path, string layout)
		{
			Assert.True(Session.Tap(path), path);
			// Waits up to 900 frames for the layout to be shown, with no scene change in progress
			// and the layout initialized; on timeout the screen dump is the failure message.
			Assert.True(Session.Until(() => Session.Shown(layout) && !Control.changingScene && L2_LayoutController.GetLayout(layout).initialized, 900), Session.Screen());
			Session.Frames(5);
		}

		static void Tap(string path) { Session.Tap(path); Session.Frames(30); }
		/// <summary>
		/// Sets gold to an absolute amount by adding the difference, which may be negative: holding
		/// 500, SetGold(120) passes -380.
		/// </summary>
		static void SetGold(long gold) { UserData.UpGoldCount(gold - UserData.GetGoldCount()); }
		// Tried one gold short (the gold-short popup shows, the check holds), then with just enough gold.
		static void ShortThenEnough(long cost, System.Action buy, System.Action unchanged)
		{
			// One gold short, the purchase must open the gold-short popup and leave the checked
			// value as it was. The popup is closed with its close button before the second try.
			SetGold(cost - 1);
			buy();
			Assert.NotNull(Session.Find("GlobalLayout/GoldTarinai"));
			unchanged();
			Session.Tap("GlobalLayout/GoldTarinai/Alpha/Small/PopUp_Peke");
			SetGold(cost);
			buy();
			// Paying with exactly the cost must leave zero gold, which shows the full cost was
			// charged.
			Assert.Equal(0, UserData.GetGoldCount());
		}

		/// <summary>
		/// Matches "path: digits" in the dump and drops the thousands commas, so
		/// ".../LevelUpCostNumber: 1,250" gives 1250; if the path is not found, long.Parse gets an
		/// empty string and throws.
		/// </summary>
		static long Shown(string path) { return long.Parse(Regex.Match(Session.Screen(), Regex.Escape(path) + ": ([\\d,]+)").Groups[1].Value.Replace(",", "")); }

		[Fact]
		public void LevelUpSpendsGoldAndShortGoldLeavesTheLevel()
		{
			Session.Farm();
			// The test girl is battle member 1, reset to level 1 with no limit over, so the first
			// row shows a level-up cost.
			int girl = UserData.GetBattleMemberGirlListIndex(1);
			UserData.SetGirlLevel(girl, 1);
			UserData.SetGirlLimitOverLevel(girl, 0);
			PowerUp();
			long cost = Shown(Row1 + "Cost/LevelUpCostNumber");
			SetGold(cost);
			Session.Tap(Row1 + "Button_LevelUp");
			Session.Frames(2);
			Assert.Equal(2, UserData.GetGirlLevel(girl));
			Assert.Equal(0, UserData.GetGoldCount());
			Assert.Equal(2, Shown(Row1 + "UI25/LV"));
			// This second tap comes with zero gold, so the level must stay at 2.
			Session.Tap(Row1 + "Button_LevelUp");
			Session.Frames(2);
			Assert.Equal(2, UserData.GetGirlLevel(girl));
		}

		[Fact]
		public void LimitOverAtTheLevelCapAsksThenSpendsGoldOrShowsGoldShort()
		{
			Session.Farm();
			int girl = UserData.GetBattleMemberGirlListIndex(1);
			UserData.SetGirlLimitOverLevel(girl, 0);
			UserData.SetGirlLevel(girl, 20);
			PowerUp();
			// At level 20 with no limit over, the row must show no level-up cost, only a
			// limit-over cost.
			Assert.Null(Session.Find(Row1 + "Cost/LevelUpCostNumber"));
			long cost = Shown(Row1 + "Cost/LimitOverCostNumber");
			ShortThenEnough(cost, () => {
				Tap(Row1 + "UI25/Button_LimitOver");
				Assert.True(Session.Shown("Popup_LimitOverConfirm"), Session.Screen());
				Tap("Popup_LimitOverConfirm/Alpha/Contents/Button_Yes");
			}, () => Assert.Equal(0, UserData.GetGirlLimitOverLevel(girl)));
			Assert.Equal(1, UserData.GetGirlLimitOverLevel(girl));
			// The name line must end with the new limit-over count 1 after a colour tag.
			Assert.Contains(Row1 + "Name: [ffde00]" + GirlSetting.GetRealGirlData(UserData.GetGirlListId(girl), 0, 1).name + " [ff0000]1\n", Session.Screen());
		}

		[Fact]
		public void MemberEditAddsATappedGirlAndLeaderEditMovesTheLeaderToTheFront()
		{
			PowerUp();
			UserData.NewGirlGet("G00001");
			int members = Members();
			Go("Layout_PowerUp/Scroll/Header/PowerUp_ButtonMemberEdit", "Layout_MemberEdit");
			// Picks the first row without a Selected mark, i.e. a girl not yet in the team, so the
			// tap adds her.
			string row = Rows("Layout_MemberEdit", "/Selected");
			Session.Tap(row + "/ClickTarget");
			Assert.Equal(members + 1, Members());
			Assert.NotNull(Session.Find(row + "/Selected"));
			Go("Layout_MemberEdit/Scroll/Header/MemberEdit_ButtonLeaderEdit", "Layout_LeaderEdit");
			int leader = UserData.GetBattleMemberGirlListIndex(1);
			// Tapping a row that is not the leader must change battle slot 1.
			Session.Tap(Rows("Layout_LeaderEdit", "/IsLeader") + "/ClickTarget");
			Assert.NotEqual(leader, UserData.GetBattleMemberGirlListIndex(1));
			Go("Layout_LeaderEdit/Scroll/Header/PowerUp_HeaderButtonBack", "Layout_PowerUp");
			Assert.Contains("MemberCount: " + (members + 1) + "/19人", Session.Screen());
			Assert.NotNull(Session.Find(Row1 + "IsLeader"));
			Assert.Contains(Row1 + "Name: [ffde00]" + GirlSetting.GetRealGirlData(UserData.GetLeaderGirlId(), 0, 1).name, Session.Screen());
		}

		/// <summary>
		/// A slot index of 0 means an empty team slot.
		/// </summary>
		static int Members() { return Enumerable.Range(1, 19).Count(i => UserData.GetBattleMemberGirlListIndex(i) != 0); }

		// The first shown row of the layout's list whose child (a mark) is not shown.
		static string Rows(string layout, string mark)
		{
			// Stops at the first row number that has no object; throws with the dump if every row
			// carries the mark.
			for (int i = 1; Session.Find(layout + "/Scroll/ListParent/List_" + i) != null; i++)
				if (Session.Find(layout + "/Scroll/ListParent/List_" + i + mark) == null) return layout + "/Scroll/ListParent/List_" + i;
			throw new Xunit.Sdk.XunitException("no row without " + mark + "\n" + Session.Screen());
		}

		[Fact]
		public void SellingAPickedGirlPaysHerPriceAndTakesHerAway()
		{
			Globals.platformMode = PlatformMode.Android;
			// The finally puts the platform mode back to iOS even if PowerUp fails.
			try { PowerUp(); } finally { Globals.platformMode = PlatformMode.iOS; }
			UserData.NewGirlGet("G00002");
			Go("Layout_PowerUp/Scroll/Header/PowerUp_ButtonSaleChara", "Layout_SaleCharacter");
			// Taps rows from 1 up until the sale screen's selection has an entry; any row that
			// does not select is passed over, but each tap must find its row.
			for (int i = 1; Layout_SaleCharacter.selectedTartget.Count == 0; i++)
				Assert.True(Session.Tap("Layout_SaleCharacter/Scroll/ListParent/List_" + i + "/ClickTarget"));
			int girl = Layout_SaleCharacter.selectedTartget[0];
			Assert.DoesNotContain(girl, Enumerable.Range(1, 19).Select(UserData.GetBattleMemberGirlListIndex));
			long price = GirlSetting.GetSellPrice(girl), gold = UserData.GetGoldCount();
			Go("Layout_SaleCharacter/Front/ButtonSale", "Layout_SaleCharacterConf");
			// The price is drawn with thousands separators, so 12000 appears as "12,000".
			Assert.Contains("SaleAmountWindow/Label: " + price.ToString("#,0"), Session.Screen());
			Tap("Layout_SaleCharacterConf/ButtonSale");
			Assert.True(Session.Shown("Popup_SaleCharacterDone"));
			Assert.Equal(gold + price, UserData.GetGoldCount());
			// A sold girl's slot is left with an empty id.
			Assert.True(string.IsNullOrEmpty(UserData.GetGirlListId(girl)));
		}

		[Fact]
		public void BuyingAGirlForGoldAddsHerOrShowsGoldShort()
		{
			Shop();
			const string row = "Layout_AddCharacter/Scroll/ListParent/List_1/", buy = "Popup_CharaBuyConfirm/Alpha/Contents/CharaShop_Popup_Button";
			// The expected first row is the first entry of today's list, keyed by the day-of-week
			// number.
			string id = GirlSetting.GetAddCharacterList((int)LGS.Time.GetDateTime().DayOfWeek)[0].girlId;
			long price = Shown(row + "CharaShop_ButtonGold/Label");
			int owned = Owned(id);
			ShortThenEnough(price, () => { Tap(row + "CharaShop_ButtonGold"); Tap(buy); }, () => Assert.Equal(owned, Owned(id)));
			Assert.True(Session.Shown("Popup_CharaBuyDone"), Session.Screen());
			Assert.Equal(owned + 1, Owned(id));
		}

		/// <summary>
		/// Counts the owned copies of a girl id across list slots 1 to 9999.
		/// </summary>
		static int Owned(string id) { return Enumerable.Range(1, 9999).Count(i => UserData.GetGirlListId(i) == id); }

		static GameServer.User Dia(int stone)
		{
			// Sets the stones on the server's user, asks the game to fetch its count, and waits up
			// to 300 frames for the game's copy to match.
			GameServer.User user = Session.server.State.UserById(UserData.serverUserId);
			user.Stone = stone;
			MelvaviaStone.GetCurrentStoneCount();
			Assert.True(Session.Until(() => MelvaviaStone.currentStoneCount == stone, 300));
			return user;
		}

		// The power-up header's shop, its normal girls (the gacha's banner is there too).
		static void Shop()
		{
			PowerUp();
			Go("Layout_PowerUp/Scroll/Header/PowerUp_ButtonAddChara", "Layout_CharacterShopTop");
			Go("Layout_CharacterShopTop/ButtonNormal", "Layout_AddCharacter");
		}

		static void ToLineup()
		{
			Shop();
			Go("Layout_AddCharacter/Scroll/Header/GachaBanner/ButtonGoLineup", "Layout_GachaLineup");
		}

		static void Draw()
		{
			// Checks that the confirmation shows the current price before confirming; the result
			// is not awaited here.
			Tap("Layout_GachaLineup/Scroll/Header/ButtonDia3200");
			Assert.Contains("NowDia: " + Gacha.gachaPrice + "ダイヤで購入", Session.Screen());
			Session.Tap("Popup_GachaConf/Alpha/Contents/PopupButton");
		}

		[Fact]
		public void GachaWithDiaSpendsThemAndShowsTheGirlWon()
		{
			ToLineup();
			GameServer.User user = Dia(5000);
			int price = Gacha.gachaPrice, draws = user.Gacha6Count;
			Draw();
			Assert.True(Session.Until(() => Session.Shown("Layout_GachaResult") && !Control.changingScene, 600), Session.Screen());
			// The server and the game must both drop by the price, and the won girl must be in the
			// server's presents.
			Assert.Equal(5000 - price, user.Stone);
			Assert.Equal(5000 - price, MelvaviaStone.currentStoneCount);
			Assert.Equal(draws + 1, user.Gacha6Count);
			Assert.Contains(Session.server.State.Presents, p => p.Value == Gacha.gotPrize[0].value && p.Type == "girl");
		}

		[Fact]
		public void GachaIsRefusedWithoutDiaAndAServerRefusalShowsTheServerError()
		{
			ToLineup();
			GameServer.User user = Dia(0);
			int draws = user.Gacha6Count;
			Draw();
			Session.Frames(60);
			Assert.NotNull(Session.Find("GlobalLayout/DiaTarinai"));
			Assert.False(Session.Shown("Popup_GachaConf"));
			Session.Tap("GlobalLayout/DiaTarinai/Alpha/Small/PopUp_Peke");
			// Only the game's copy is raised; the server still holds 0 stones, so it refuses the
			// draw, no draw is counted and the lineup stays shown.
			MelvaviaStone.currentStoneCount = 5000;
			Draw();
			Assert.True(Session.Until(() => Session.Find("GlobalLayout/ServerError") != null, 600), Session.Screen());
			Assert.Equal(draws, user.Gacha6Count);
			Assert.Equal(0, user.Stone);
			Assert.True(Session.Shown("Layout_GachaLineup"));
		}
	}
}
