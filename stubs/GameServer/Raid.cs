// A stand-in for the game's server: the raid boss paths (app_api/raidboss and app_api/raidboss2) of LGS.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer {
	public class Raid {
		private readonly State s;
		public Raid(State state) { s = state; }

		// null: no such path.
		public string Handle(string path, Args a) {
			switch(path) {
			case "app_api/raidboss/current_boss_id.php": return JsonText.Serialize(JsonText.Object("bossId", s.BossId(0).ToString()));
			case "app_api/raidboss/raid_boss_data.php": return BossData(UserOf(a, "user_id"));
			case "app_api/raidboss/stamina_use.php": return UseStamina(UserOf(a, "user_id"), 1);
			case "app_api/raidboss/stamina_use3.php": return UseStamina(UserOf(a, "user_id"), 3);
			case "app_api/raidboss/stamina_repair.php": return StaminaRepair(UserOf(a, "user_id"));
			case "app_api/raidboss/stamina_booster_get.php": return BoosterGet(UserOf(a, "user_id"));
			case "app_api/raidboss/attack_result.php": return AttackResult(UserOf(a, "user_id"), a);
			case "app_api/raidboss/ranking_list.php": return Ranking(UserOf(a, "user_id"), a.Int("rankingIndex"));
			case "app_api/raidboss/team_member_list.php": return TeamMembers(UserOf(a, "user_id"));
			case "app_api/raidboss/send_clap.php": return SendClap(UserOf(a, "from_id"), UserOf(a, "to_id"));
			case "app_api/raidboss/recieve_clap_list.php": return ClapList(UserOf(a, "user_id"), true);
			case "app_api/raidboss/send_clap_list.php": return ClapList(UserOf(a, "user_id"), false);
			case "app_api/raidboss2/setting.php": return Setting(UserOf(a, "user_id"));
			case "app_api/raidboss2/situation.php": return Situation(UserOf(a, "user_id"));
			case "app_api/raidboss2/time_table_list.php": return TimeTableList(-a.Int("boss_index"));
			case "app_api/raidboss2/time_table_detail.php": return TimeTableDetail(a.Int("timeTableId"));
			case "app_api/raidboss2/attack_result.php": return AttackResult2(UserOf(a, "user_id"), a);
			case "app_api/raidboss2/new_encount.php": return NewEncount(UserOf(a, "user_id"));
			case "app_api/raidboss2/ranking_list.php": return Ranking2(UserOf(a, "user_id"), Math.Max(0, a.Int("timeTableId")), -a.Int("rankingIndex"));
			case "app_api/raidboss2/top1_list.php": return Top1List(a.Int("bossId"));
			}
			return null;
		}

		private User UserOf(Args a, string key) { return s.UserById(a.Text(key)) ?? throw new Fail(400); }

		private string BossData(User u) {
			int boss = s.BossId(0), start = s.BossStart(0);
			return JsonText.Serialize(JsonText.Object("raidBossId", boss.ToString(), "attackTimeLimit", (start + State.Week).ToString(),
				"damageBoss0", s.TeamSum(boss, 0, r => r.Damage).ToString(), "damageBoss1", s.TeamSum(boss, 1, r => r.Damage).ToString(),
				"pointBoss0", s.TeamSum(boss, 0, r => r.Point).ToString(), "pointBoss1", s.TeamSum(boss, 1, r => r.Point).ToString(),
				"clearPlayerCount0", s.TeamSum(boss, 0, r => r.Damage > 0 ? 1 : 0).ToString(), "clearPlayerCount1", s.TeamSum(boss, 1, r => r.Damage > 0 ? 1 : 0).ToString(),
				"raid_boss_stamina_repair_time_cycle", State.StaminaCycle.ToString(), "dornetroCountMaxCount", State.ClapMax.ToString(),
				"dornetroCountRepairCycleSecond", State.ClapCycle.ToString(),
				"userData", JsonText.Object("raid_boss_stamina_repair_time", u.StaminaRepairTime.ToString(), "raid_boss_stamina_booster", u.Booster.ToString(),
					"raid_boss_stamina_max", s.StaminaMax(u).ToString(), "raid_boss_ranking_point", s.Raid(boss, u, false).Point.ToString(),
					"raid_boss_team_id", u.Team.ToString(), "raid_boss_clap_count_repair_time", u.ClapRepairTime.ToString()),
				"win_prize", WinPrize(), "ranking_prize", RankingPrizes()));
		}

		// The new attack's id; refused (409) when the stamina is short.
		private string UseStamina(User u, int n) {
			if(s.Stamina(u) < n) throw new Fail(409);
			u.StaminaRepairTime = s.Use(u.StaminaRepairTime, s.StaminaMax(u), State.StaminaCycle, n);
			int id = s.NextId++;
			s.AttackIds[id] = u.Id;
			return id.ToString();
		}

		// Full stamina for 100 dia, the price the client shows; "0" when the dia is short.
		private string StaminaRepair(User u) {
			if(u.Stone < 100) return "0";
			u.Stone -= 100;
			u.StaminaRepairTime = 0;
			return "1";
		}

		// One more stamina, up to two boosters (the client has paid its dia through gentleman_stone_use).
		private string BoosterGet(User u) {
			if(u.Booster >= 2) return "0";
			u.Booster++;
			return "1";
		}

		private bool IsAttackOf(User u, Args a) {
			int owner;
			return s.AttackIds.TryGetValue(a.Int("attack_id"), out owner) && owner == u.Id;
		}

		private string AttackResult(User u, Args a) {
			if(!IsAttackOf(u, a)) return "0";
			RaidRecord r = s.Raid(s.BossId(0), u);
			r.Damage += a.Long("damage");
			r.Point += a.Long("get_point");
			u.LastAttackTime = s.Now;
			u.RaidStage = a.Int("last_play_stageNumber");
			return "1";
		}

		private static Dictionary<string, object> Numbered(IEnumerable<object> items) {
			int i = 0;
			return items.ToDictionary(x => (++i).ToString(), x => x);
		}

		// The prizes: for each rank up to a bracket's number, a main prize (a girl or gold) and medals; the winning team's gold and medals.
		private static readonly int[] PrizeRanks = { 1, 3, 10, 30, 50, 100, 200, 500, 1000 };
		private static readonly string[] PrizeMains = { "Ver2Tsukuyomi", "Ver2Fujin", "100000", "50000", "Ver2Ruby", "30000", "20000", "10000", "Ver2Raijin" };
		private static Dictionary<string, object> Prize(string type, string value) { return JsonText.Object("type", type, "value", value); }
		public static List<object> RankingPrize(int rank) {
			int i = Array.FindIndex(PrizeRanks, r => rank >= 1 && rank <= r);
			return i < 0 ? ListOf() : ListOf(Prize(PrizeMains[i].StartsWith("Ver2") ? "girl" : "gold", PrizeMains[i]), Prize("medal", (1000 / (i + 1)).ToString()));
		}
		private static Dictionary<string, object> RankingPrizes() { return PrizeRanks.ToDictionary(r => r.ToString(), r => (object)RankingPrize(r)); }
		public static List<object> WinPrize() { return ListOf(Prize("gold", "10000"), Prize("medal", "100")); }

		private string Ranking(User u, int index) {
			int boss = s.BossId(index), start = s.BossStart(index);
			List<(User u, long p)> list = s.Ranking(boss, r => r.Point);
			int self = list.FindIndex(x => x.u == u);
			return JsonText.Serialize(JsonText.Object("selfRank", JsonText.Object("rank", (self + 1).ToString(), "point", s.Raid(boss, u, false).Point.ToString(), "nextGap", (self > 0 ? list[self - 1].p - list[self].p : 0).ToString()),
				"rankingDetail", JsonText.Object("startDate", boss.ToString(), "startTime", start.ToString(), "attackTimeLimit", (start + State.Week).ToString(),
					"endTime", (start + State.Week).ToString(), "winTeam", s.TeamSum(boss, 1, r => r.Damage) > s.TeamSum(boss, 0, r => r.Damage) ? "1" : "0"),
				"ranking", Numbered(list.Take(100).Select((x, i) => (object)JsonText.Object("rank", (i + 1).ToString(), "user_id", x.u.Id.ToString(), "name", x.u.Name,
					"point", x.p.ToString(), "team", x.u.Team.ToString())))));
		}

		private string TeamMembers(User u) {
			List<object> list = s.Users.Where(x => x.Team == u.Team && x.Uuid != "").Select(x => (object)JsonText.Object("user_id", x.Id.ToString(), "name", x.Name,
				"leader_girl_id", x.LeaderGirlId, "raid_boss_last_attack_time", x.LastAttackTime.ToString(), "raid_boss_playing_stage_number", x.RaidStage.ToString())).ToList();
			return JsonText.Serialize(JsonText.Object("count", list.Count.ToString(), "list", list));
		}

		// Refused (409) when the sender has no clap left.
		private string SendClap(User from, User to) {
			if(s.Count(from.ClapRepairTime, State.ClapMax, State.ClapCycle) < 1) throw new Fail(409);
			from.ClapRepairTime = s.Use(from.ClapRepairTime, State.ClapMax, State.ClapCycle, 1);
			s.Claps.Add(new Clap { From = from.Id, To = to.Id, Time = s.Now });
			return "1";
		}

		private string ClapList(User u, bool received) {
			return JsonText.Serialize(s.Claps.Where(c => (received ? c.To : c.From) == u.Id).Reverse().Take(50).Select(c => {
				User other = s.UserById((received ? c.From : c.To).ToString());
				return (object)JsonText.Object(received ? "from_user_id" : "to_user_id", other.Id.ToString(), "name", other.Name,
					"leader_girl_id", other.LeaderGirlId, "send_time", c.Time.ToString());
			}).ToList());
		}

		// raidboss2: three march stages and one battle field, fought over seven time slots (one a day) of the weekly boss.
		private static Dictionary<string, object> Per3(Func<int, object> f) { return JsonText.Object("1", f(1), "2", f(2), "3", f(3)); }
		private static List<object> ListOf(params object[] items) { return items.ToList(); }

		private static Dictionary<string, object> Slot(int n) {
			return JsonText.Object("NM", "エリア" + n, "BFS", "1", "TGF", "100", "PN", n.ToString(), "ST", ((n - 1) * 86400).ToString(), "ET", (n * 86400).ToString());
		}

		private string Setting(User u) {
			int start = s.BossStart(0);
			return JsonText.Serialize(JsonText.Object("bossId", s.BossId(0).ToString(), "startTime", start.ToString(), "endTime", (start + State.Week - 1).ToString(), "selfTeamId", u.Team.ToString(),
				"MSName", Per3(i => "進軍ステージ" + i), "MSBGI", Per3(i => "BackgroundImage_kazan"), "MSBGM", Per3(i => "BGM_Boss"),
				"MSEC", Per3(i => ListOf("3", "1")), "MSIB", Per3(i => ListOf("0", "1")), "MSBHP", Per3(i => ListOf((1000 * i).ToString(), (5000 * i).ToString())),
				"MSUHP", Per3(i => ListOf("100", "0")), "MSTI", Per3(i => ListOf("1", "1")), "MSTF", Per3(i => ListOf("3", "5")), "MSTM", Per3(i => ListOf("1", "2")),
				"MSEIFN", Per3(i => ListOf(ListOf("enemy_frog"), ListOf("enemy_frog"))),
				"BF", JsonText.Object("1", JsonText.Object("EC", ListOf("5", "4", "1"), "IB", ListOf("0", "1", "1"), "BHP", ListOf("1000", "5000", "20000"), "UHP", ListOf("100", "500", "0"),
					"TI", ListOf("1", "1", "1"), "TF", ListOf("5", "8", "10"), "TM", ListOf("1", "1", "2"))),
				"TT", Enumerable.Range(1, State.Slots).ToDictionary(n => n.ToString(), n => (object)Slot(n)),
				"RP", RankingPrizes(), "WP", WinPrize()));
		}

		private long TeamSlot(int boss, int team, int slot) { return s.TeamSum(boss, team, r => r.SlotFlags.GetValueOrDefault(slot)); }

		private List<(User u, long p)> SlotRanking(int boss, int slot) {
			return s.Ranking(boss, r => slot == 0 ? r.Flags : r.SlotFlags.GetValueOrDefault(slot)).Where(x => x.p > 0).ToList();
		}

		private string Situation(User u) {
			int boss = s.BossId(0);
			RaidRecord self = s.Raid(boss, u, false);
			IEnumerable<int> slots = Enumerable.Range(1, State.Slots);
			return JsonText.Serialize(JsonText.Object("bossId", boss.ToString(), "globalFlagTeam0", s.TeamSum(boss, 0, r => r.Flags).ToString(),
				"globalFlagTeam1", s.TeamSum(boss, 1, r => r.Flags).ToString(), "selfFlag", self.Flags.ToString(),
				"TT", slots.ToDictionary(n => n.ToString(), n => (object)JsonText.Object("F0", TeamSlot(boss, 0, n).ToString(), "F1", TeamSlot(boss, 1, n).ToString())),
				"TR", slots.Where(n => SlotRanking(boss, n).Count > 0).ToDictionary(n => n.ToString(), n => (object)SlotRanking(boss, n).Take(3)
					.Select((x, i) => (object)JsonText.Object("N", x.u.Name, "R", (i + 1).ToString(), "T", x.u.Team.ToString())).ToList()),
				"playLog", self.PlayLog.ToDictionary(kv => kv.Key.ToString(), kv => (object)kv.Value.ToString()),
				"rankLog", slots.Where(n => s.BossStart(0) + n * 86400 <= s.Now && SlotRanking(boss, n).Any(x => x.u == u))
					.ToDictionary(n => n.ToString(), n => (object)(SlotRanking(boss, n).FindIndex(x => x.u == u) + 1).ToString()),
				"dialyRanking", SlotRanking(boss, 0).Take(10).Select((x, i) => (object)JsonText.Object("R", (i + 1).ToString(), "U", x.u.Id.ToString(),
					"N", x.u.Name, "P", x.p.ToString(), "T", x.u.Team.ToString())).ToList()));
		}

		private string TimeTableList(int index) {
			int boss = s.BossId(index);
			return JsonText.Serialize(JsonText.Object("startTime", s.BossStart(index).ToString(), "TT", Enumerable.Range(1, State.Slots).ToDictionary(n => n.ToString(), n => {
				Dictionary<string, object> d = Slot(n);
				d["Flag"] = ListOf(TeamSlot(boss, 0, n).ToString(), TeamSlot(boss, 1, n).ToString());
				d["Top3"] = SlotRanking(boss, n).Take(3).Select((x, i) => (object)JsonText.Object("U", x.u.Id.ToString(), "R", (i + 1).ToString(), "N", x.u.Name, "T", x.u.Team.ToString())).ToList();
				return (object)d;
			})));
		}

		private string TimeTableDetail(int slot) {
			if(slot < 1 || slot > State.Slots) throw new Fail(404);
			Dictionary<string, object> d = Slot(slot);
			d["BD"] = "エリア" + slot + "の敵を倒して旗を集めよう";
			d["BGI"] = "BackgroundImage_kazan";
			d["BGM"] = "BGM_Boss";
			d["LBSI"] = "enemy_frog";
			d["PF"] = JsonText.Object("1", "1000", "2", "700", "3", "500", "4", "300", "11", "100", "51", "50");
			d["PM"] = JsonText.Object("1", "100", "2", "70", "3", "50", "4", "30", "11", "10", "51", "5");
			d["BSI"] = ListOf("enemy_frog");
			d["EMI"] = ListOf("enemy_frog");
			return JsonText.Serialize(d);
		}

		// "2" for an attack the user was not given.
		private string AttackResult2(User u, Args a) {
			if(!IsAttackOf(u, a)) return "2";
			RaidRecord r = s.Raid(s.BossId(0), u);
			int slot = a.Int("time_table_id");
			r.Flags += a.Long("get_point");
			r.PlayLog[slot] = a.Int("dead_count");
			if(slot <= State.Slots) r.SlotFlags[slot] = r.SlotFlags.GetValueOrDefault(slot) + a.Long("get_point");
			u.LastAttackTime = s.Now;
			return "1";
		}

		// A new weekly boss since the user's last one; with a prize when the user took part in that one.
		private string NewEncount(User u) {
			int boss = s.BossId(0), before = u.Raid2BossId;
			Dictionary<string, object> d = JsonText.Object("newBossId", boss.ToString(), "isChanged", before != boss ? "1" : "0");
			u.Raid2BossId = boss;
			if(before == boss) return JsonText.Serialize(d);
			d["newTeam"] = u.Team.ToString();
			List<(User u, long p)> ranking = SlotRanking(before, 0);
			d["isPrize"] = ranking.Any(x => x.u == u) ? "1" : "0";
			if((string)d["isPrize"] == "1") {
				d["beforTeam"] = u.Team.ToString();
				d["isTeamWin"] = s.TeamSum(before, u.Team, r => r.Flags) > s.TeamSum(before, 1 - u.Team, r => r.Flags) ? "1" : "0";
				d["getRankingPrizeRank"] = (ranking.FindIndex(x => x.u == u) + 1).ToString();
				d["getWinPrize"] = (string)d["isTeamWin"] == "1" ? WinPrize() : ListOf();
				d["getRankingPrize"] = RankingPrize(int.Parse((string)d["getRankingPrizeRank"]));
			}
			return JsonText.Serialize(d);
		}

		// Points in one time slot (0: the whole boss, which the client asks as -1); the client counts bosses 0 current, -1 the one before.
		// The whole boss ends at the week's last second (Sunday 23:59:59 JST), as in the setting: the client shows the day it falls on.
		private string Ranking2(User u, int slot, int index) {
			int boss = s.BossId(index), end = s.BossStart(index) + (slot >= 1 && slot <= State.Slots ? slot * 86400 : State.Week - 1);
			List<(User u, long p)> list = SlotRanking(boss, slot);
			int self = list.FindIndex(x => x.u == u);
			Dictionary<string, object> detail = JsonText.Object("endTime", end.ToString());
			if(s.Now >= end) detail["winTeam"] = list.Where(x => x.u.Team == 1).Sum(x => x.p) > list.Where(x => x.u.Team == 0).Sum(x => x.p) ? "1" : "0";
			return JsonText.Serialize(JsonText.Object("selfRank", JsonText.Object("R", (self + 1).ToString(), "P", (self < 0 ? 0 : list[self].p).ToString(),
					"G", (self > 0 ? list[self - 1].p - list[self].p : 0).ToString(), "T", u.Team.ToString()),
				"rankingDetail", detail,
				"ranking", Numbered(list.Take(100).Select((x, i) => (object)JsonText.Object("R", (i + 1).ToString(), "U", x.u.Id.ToString(), "N", x.u.Name,
					"P", x.p.ToString(), "T", x.u.Team.ToString())))));
		}

		// Each time slot's best user of the boss; "null" for none.
		private string Top1List(int boss) {
			Dictionary<string, object> d = new Dictionary<string, object>();
			for(int n = 1; n <= State.Slots; n++) {
				List<(User u, long p)> list = SlotRanking(boss, n);
				if(list.Count > 0) d[n.ToString()] = JsonText.Object("i", list[0].u.Id.ToString(), "n", list[0].u.Name, "l", list[0].u.LeaderGirlId);
			}
			return d.Count == 0 ? "null" : JsonText.Serialize(d);
		}
	}
}
