// A stand-in for the game's server: the LGS paths (a POST of the call's json and four key strings; the reply text as body).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer {
	public class Lgs {
		private const string codeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		// The girls of the gacha's lineup.
		private static readonly string[] gachaGirls = {
			"Ver2Amaterasu", "Ver2Raijin", "Ver2Ruby", "Ver2Diamond", "Ver2Emerald", "Ver2Uriel", "Ver2Michael", "Ver2Gabriel",
			"Ver2Raphael", "Ver2PrincessAurora", "Ver2Rapunzel", "Ver2Mermaid", "Ver2DarkAlice", "Ver2KaguraMomone", "Ver2CheshireCat",
			"Ver2DarkSnowWhite", "Ver2LittleRedRidingHood", "Ver2QueenOfHearts", "Ver2SnowQueen", "Ver2FukamiYukie", "Ver2HayamiKanade",
			"Ver2IizukaSaaya", "Ver2KamijoRin", "Ver2KatsuragiYurina", "Ver2MinamidaEmiri", "Ver2MiuraAkari", "Ver2MomoseMio", "Ver2OzoraYrika"
		};

		private readonly State s;
		public Lgs(State state) { s = state; }

		// null: no such path.
		public string Handle(string path, Args a) {
			switch(path) {
			case "base_api/server_time.php": return JsonText.Serialize(JsonText.Object("time", s.Now.ToString()));
			case "base_api/server_status.php":
				return JsonText.Serialize(JsonText.Object("maintenanceFlag", s.Maintenance ? "1" : "0", "maintenanceBody", s.MaintenanceBody,
					"needUpdateVersionAndroid", s.NeedUpdateVersionAndroid, "enableUserDataBackUp", s.EnableUserDataBackUp ? "1" : "0"));
			case "base_api/user_login.php": return Login(a);
			case "base_api/gentleman_stone.php": return Stone(a);
			case "base_api/gentleman_stone_use.php": return StoneUse(a);
			case "base_api/error_report.php":
			case "app_api/analysis/active_user.php":
			case "app_api/analysis/battle_log.php":
			case "app_api/analysis/device_model.php":
			case "app_api/analysis/extra_data.php":
				s.Reports.Add(path + " " + a.Raw);
				return "1";
			case "app_api/user/basic_data.php": return BasicData(a);
			case "app_api/gacha6/gacha6.php": return Gacha(a);
			case "app_api/itemBonus/item_bonus_receive.php": return ItemBonus(a);
			case "app_api/notice/notice_list.php": return NoticeList(a);
			case "app_api/notice/notice_detail.php": return NoticeDetail(a);
			case "app_api/prize/prize_list.php": return PrizeList(a, false);
			case "app_api/prize/received_list.php": return PrizeList(a, true);
			case "app_api/prize/prize_receive.php": return PrizeReceive(a);
			case "app_api/prize/login_bonus_enable.php": return LoginBonusEnable(a);
			case "app_api/userDataBackUp/save_backup.php": return SaveBackup(a);
			case "app_api/userDataBackUp/restore_list.php": return RestoreList(a);
			case "app_api/userDataBackUp/get_restore_data.php": return RestoreData(a);
			case "app_api/userWarning/get_warning.php": return UserOf(a).Warning;
			case "app_api/terminalChange/set.php": return CodeSet(a);
			case "app_api/terminalChange/changeStep1.php": return CodeStep1(a);
			case "app_api/terminalChange/changeStep2.php": return CodeStep2(a);
			case "app_api/terminalChange/cancel.php": return CodeCancel(a);
			case "app_api/terminalChange/isFinished.php": return Code(a.Text("code"))?.Finished == true ? "1" : "0";
			case "app_api/terminalChange/isEnable.php": return Code(a.Text("code"))?.Active == true ? "1" : "0";
			case "app_api/terminalChange/isSet.php":
				return a.Text("gameCenterId") != "" && s.Codes.Any(c => c.Active && c.GameCenterId == a.Text("gameCenterId")) ? "1" : "0";
			}
			return new Raid(s).Handle(path, a);
		}

		private User UserOf(Args a) { return s.UserById(a.Text("user_id")) ?? throw new Fail(400); }

		// One account a device (uuid); a rename (rename_flag "1") is refused after the second.
		private string Login(Args a) {
			if(a.Text("uuid") == "") throw new Fail(400);
			User u = s.UserByUuid(a.Text("uuid"));
			if(u == null) s.Users.Add(u = new User { Id = s.NextId++, Uuid = a.Text("uuid") });
			if(a.Text("rename_flag") == "1") {
				if(u.RenameCount >= 2) throw new Fail(403);
				u.RenameCount++;
			}
			// A restart logs in with an empty name (the client keeps the name only from basic data): the stored one stays.
			if(a.Text("name") != "") u.Name = a.Text("name");
			u.DeviceId = a.Text("deviceId");
			return JsonText.Serialize(JsonText.Object("id", u.Id.ToString(), "name", u.Name));
		}

		// mode "currentStoneCount" (or "get"): the balance as plain text. mode "add": the client sends it only after a paid
		// purchase; a receipt is credited once. A weekly/monthly pack also starts its pass.
		private string Stone(Args a) {
			User u = UserOf(a);
			if(a.Text("mode") == "currentStoneCount" || a.Text("mode") == "get") return u.Stone.ToString();
			if(a.Text("mode") != "add") throw new Fail(400);
			if(a.Text("receipt") == "" || a.Int("amount") <= 0) return JsonText.Serialize(JsonText.Object("result", "ng", "stone", u.Stone.ToString()));
			if(s.Receipts.Add(a.Text("receipt"))) {
				u.Stone += a.Int("amount");
				if(a.Text("product_id").StartsWith("weekly")) u.WeeklyDay = u.WeeklyGranted = State.Day(s.Now);
				if(a.Text("product_id").StartsWith("monthly")) u.MonthlyDay = u.MonthlyGranted = State.Day(s.Now);
			}
			return JsonText.Serialize(JsonText.Object("result", "ok", "stone", u.Stone.ToString()));
		}

		// "1" when the balance covers the count, else "0".
		private string StoneUse(Args a) {
			User u = s.UserByUuid(a.Text("uuid")) ?? throw new Fail(400);
			if(a.Int("count") <= 0 || u.Stone < a.Int("count")) return "0";
			u.Stone -= a.Int("count");
			return "1";
		}

		private string BasicData(Args a) {
			User u = UserOf(a);
			u.LeaderGirlId = a.Text("leader_girl_id");
			int now = s.Now, today = State.Ymd(now), day = State.Day(now), boss = s.BossId(0);
			Dictionary<string, object> r = JsonText.Object("userName", u.Name, "ban_flag", "0",
				"raidBossStaminaRepairTime", u.StaminaRepairTime.ToString(), "raidBossStaminaMax", s.StaminaMax(u).ToString(),
				"raidBossStaminaRepairCycle", State.StaminaCycle.ToString(), "raid_boss_stamina_booster", u.Booster.ToString(),
				"raidBossTeamId", u.Team.ToString(), "isBossChange", "0");
			if(u.LastBossId != 0 && u.LastBossId != boss) {
				List<(User u, long p)> ranking = s.Ranking(u.LastBossId, x => x.Point);
				r["isBossChange"] = "1";
				r["beforSelfTeamId"] = u.Team.ToString();
				r["isTeamWin"] = s.TeamSum(u.LastBossId, u.Team, x => x.Damage) > s.TeamSum(u.LastBossId, 1 - u.Team, x => x.Damage) ? "1" : "0";
				r["getRankingPrizeRank"] = (ranking.FindIndex(x => x.u == u) + 1).ToString();
				r["getWinPrize"] = (string)r["isTeamWin"] == "1" ? Raid.WinPrize() : new List<object>();
				r["getRankingPrize"] = Raid.RankingPrize(int.Parse((string)r["getRankingPrizeRank"]));
			}
			u.LastBossId = boss;
			r["balloonData"] = JsonText.Object("data", s.StallData(u));
			r["OverseasProperty"] = s.PropertyData(u);
			r["WeeklyPass"] = JsonText.Object("Weekly", Grant(u.WeeklyDay, 6, ref u.WeeklyGranted, day), "Monthly", Grant(u.MonthlyDay, 27, ref u.MonthlyGranted, day),
				"WeeklyRestDay", Rest(u.WeeklyDay, 6, day), "MonthlyRestDay", Rest(u.MonthlyDay, 27, day));
			string bonus = "0";
			if(u.LoginBonusEnabled && u.LoginBonusYmd != today) {
				u.LoginBonusDay = u.LoginBonusDay % 10 + 1;
				u.LoginBonusYmd = today;
				bonus = u.LoginBonusDay.ToString();
			}
			r["loginBonusGet"] = bonus;
			r["getItemBonus"] = string.Join(",", u.ItemBonus);
			r["presentCount"] = s.Presents.Count(p => p.UserId == u.Id && p.ReceiveTime == 0).ToString();
			r["lastNoticeId"] = s.Notices.Select(n => n.Id).DefaultIfEmpty(0).Max().ToString();
			return JsonText.Serialize(r);
		}

		// A pass bought on day b runs its days after b; each of them is granted once, at the first call that day.
		private static string Grant(int b, int days, ref int granted, int day) {
			if(b < 0 || day - b < 1 || day - b > days || granted == day) return "0";
			granted = day;
			return "1";
		}
		public static string Rest(int b, int days, int day) { return (b < 0 ? 0 : Math.Max(0, days - (day - b))).ToString(); }

		// The price the client shows (the first draw is cheaper); the girl goes to the present box.
		private string Gacha(Args a) {
			User u = UserOf(a);
			int price = u.Gacha6Count == 0 ? 980 : 3200;
			if(u.Stone < price) return JsonText.Serialize(JsonText.Object("result", "0", "prize", new List<object>()));
			u.Stone -= price;
			u.Gacha6Count++;
			string girl = gachaGirls[Random.Shared.Next(gachaGirls.Length)];
			s.AddPresent(u, "girl", girl, "ガチャ");
			return JsonText.Serialize(JsonText.Object("result", "1", "prize", new List<object> { JsonText.Object("type", "girl", "value", girl) }));
		}

		// Each item bonus once; its prize goes to the present box.
		private string ItemBonus(Args a) {
			User u = UserOf(a);
			if(u.ItemBonus.Add(a.Text("item_id"))) s.AddPresent(u, a.Text("prize_type"), a.Text("prize_value"), a.Text("item_name"));
			return "1";
		}

		private string NoticeList(Args a) {
			int count = a.Int("list_count") > 0 ? a.Int("list_count") : int.MaxValue;
			return JsonText.Serialize(s.Notices.OrderByDescending(n => n.Id).Take(count).ToDictionary(n => n.Id.ToString(),
				n => (object)JsonText.Object("id", n.Id.ToString(), "category", n.Category, "title", n.Title, "time", n.Time.ToString())));
		}

		private string NoticeDetail(Args a) {
			Notice n = s.Notices.Find(x => x.Id == a.Int("noticeId"));
			if(n == null) throw new Fail(404);
			return JsonText.Serialize(JsonText.Object("id", n.Id.ToString(), "category", n.Category, "title", n.Title, "body", n.Body, "time", n.Time.ToString()));
		}

		// Unreceived presents (the ids the client has already received are marked so first), or the received ones; "null" for none.
		private string PrizeList(Args a, bool received) {
			User u = UserOf(a);
			foreach(string id in a.Text("receivedIds").Split(',')) {
				Present p = s.Presents.Find(x => x.UserId == u.Id && x.ReceiveTime == 0 && x.Id.ToString() == id);
				if(p != null) p.ReceiveTime = s.Now;
			}
			List<object> list = s.Presents.Where(p => p.UserId == u.Id && (p.ReceiveTime != 0) == received).Select(p => {
				Dictionary<string, object> prize = JsonText.Object("type", p.Type, "value", p.Value, "text", p.Text);
				if(p.Value2 != null) prize["value2"] = p.Value2;
				Dictionary<string, object> d = JsonText.Object("id", p.Id.ToString(), "distributed_type", p.DistributedType, "set_time", p.SetTime.ToString(), "prize_json", JsonText.Serialize(prize));
				if(received) d["receive_time"] = p.ReceiveTime.ToString();
				return (object)d;
			}).ToList();
			return list.Count == 0 ? "null" : JsonText.Serialize(list);
		}

		// "1" for an unreceived present of the user's; a dia present is credited here.
		private string PrizeReceive(Args a) {
			User u = UserOf(a);
			Present p = s.Presents.Find(x => x.UserId == u.Id && x.ReceiveTime == 0 && x.Id.ToString() == a.Text("prize_id"));
			if(p == null) return "0";
			p.ReceiveTime = s.Now;
			if(p.Type == "gentlemanStone") u.Stone += int.Parse(p.Value);
			return "1";
		}

		// The login bonus starts at day 1 today; later days count on in basic_data.
		private string LoginBonusEnable(Args a) {
			User u = UserOf(a);
			if(!u.LoginBonusEnabled) {
				u.LoginBonusEnabled = true;
				u.LoginBonusDay = 1;
				u.LoginBonusYmd = State.Ymd(s.Now);
			}
			return "1";
		}

		// The client doubles each backslash once more than JSON undoes; stored data has that undone. The last three are kept.
		private string SaveBackup(Args a) {
			User u = UserOf(a);
			s.Backups.Add(new Backup { Id = s.NextId++, UserId = u.Id, Time = s.Now, Data = a.Text("saveData").Replace("\\\\", "\\") });
			List<Backup> mine = s.Backups.FindAll(b => b.UserId == u.Id);
			if(mine.Count > 3) s.Backups.Remove(mine[0]);
			return "1";
		}

		private string RestoreList(Args a) {
			User u = UserOf(a);
			List<object> list = s.Backups.Where(b => b.UserId == u.Id).Reverse().Select(b => (object)JsonText.Object("id", b.Id.ToString(), "time", b.Time.ToString())).ToList();
			return list.Count == 0 ? "null" : JsonText.Serialize(list);
		}

		private string RestoreData(Args a) {
			User u = UserOf(a);
			Backup b = s.Backups.Find(x => x.UserId == u.Id && x.Id == a.Int("data_id"));
			return b == null ? "{}" : JsonText.Serialize(JsonText.Object("save_data", b.Data));
		}

		// A code, or a Game Center player id (the iOS transfer sends it as the code): the latest code set with it.
		private TransferCode Code(string code) { return s.Codes.Find(c => c.Code == code) ?? s.Codes.FindLast(c => code != "" && c.GameCenterId == code); }

		// A new 12-character code for the device's save data (its earlier code ends); "0" without a uuid.
		private string CodeSet(Args a) {
			if(a.Text("uuid") == "") return "0";
			foreach(TransferCode c in s.Codes) if(c.Uuid == a.Text("uuid") && c.Active) c.Cancelled = true;
			string code;
			do code = new string(Enumerable.Range(0, 12).Select(i => codeChars[Random.Shared.Next(codeChars.Length)]).ToArray());
			while(Code(code) != null);
			s.Codes.Add(new TransferCode { Code = code, Uuid = a.Text("uuid"), SaveData = a.Text("saveData").Replace("\\\\", "\\"), GameCenterId = a.Text("gameCenterId") });
			return code;
		}

		private string CodeStep1(Args a) {
			TransferCode c = Code(a.Text("code"));
			return "<decodeCheck>" + (c != null && c.Active ? c.SaveData : "0");
		}

		// The code is used up and its account (id, dia, ...) moves to the new device.
		private string CodeStep2(Args a) {
			TransferCode c = Code(a.Text("code"));
			if(c == null || !c.Active || a.Text("uuid") == "") return "0";
			c.Finished = true;
			User old = s.UserByUuid(c.Uuid);
			if(old != null && c.Uuid != a.Text("uuid")) {
				User mine = s.UserByUuid(a.Text("uuid"));
				if(mine != null) mine.Uuid = "";
				old.Uuid = a.Text("uuid");
				old.DeviceId = a.Text("deviceId");
			}
			return "1";
		}

		private string CodeCancel(Args a) {
			TransferCode c = Code(a.Text("code"));
			if(c == null || !c.Active || c.Uuid != a.Text("uuid")) return "0";
			c.Cancelled = true;
			return "1";
		}
	}
}
