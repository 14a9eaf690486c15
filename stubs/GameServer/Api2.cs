// A stand-in for the game's server: API2 (GET API2/api.html?a=&b=, Blowfish-encoded as src/API2.cs writes and reads it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer {
	public class Api2 {
		// The keys as API2.cs holds them (every mode has the same four).
		private const string modeKey = "<mode-key>";
		private static readonly string[] keys = { "<key1>", "<key2>", "<key3>", "<key4>" };
		private const string randomString = "0123456789qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM";

		// The day's missions by category: setting1 (what the client counts), text (● is the count), count, prize type, prize value.
		// Category F counts the other categories completed.
		private static readonly Dictionary<string, string[][]> missions = new Dictionary<string, string[][]> {
			{ "A", new[] { new[] { "BattleEnemyCount", "敵を●体倒す", "50", "medal", "5" }, new[] { "BattleBossCount", "ボスを●体倒す", "3", "medal", "5" } } },
			{ "B", new[] { new[] { "FarmPlantHarvestCount", "作物を●回収穫する", "10", "gold", "1000" }, new[] { "FarmSellFoodCount", "食材を●個売る", "30", "gold", "1000" } } },
			{ "C", new[] { new[] { "TapWalkCatCaptain", "通行猫を●回タップする", "10", "medal", "3" }, new[] { "FarmParkTreeHarvestCount", "公園の木を●回収穫する", "3", "medal", "3" } } },
			{ "D", new[] { new[] { "RaidBossBattleCount", "レイドボスに●回挑戦する", "1", "medal", "10" }, new[] { "RaidBossFlagCount", "旗を●本集める", "10", "medal", "10" } } },
			{ "F", new[] { new[] { "DailyMissionClear", "ミッションを●個達成する", "4", "medal", "20" } } }
		};

		private readonly State s;
		public Api2(State state) { s = state; }

		// null: no such mode.
		public string Handle(Dictionary<string, string> query) {
			string a, b;
			query.TryGetValue("a", out a);
			query.TryGetValue("b", out b);
			string mode = Blowfish.Decode(a ?? "", modeKey);
			if(b == null || b.Length < 2) throw new Fail(400);
			Args post = JsonText.Parse(Blowfish.Decode(Blowfish.Decode(b.Substring(2), keys[1]), keys[0]));
			if(post.Text("APIConnection") != "Success") throw new Fail(400);
			string errorCode = "0", value;
			try {
				object v = Run(mode, JsonText.Parse(post.Text("value")));
				if(v == null) return null;
				value = JsonText.Serialize(v);
			} catch(Fail) {
				errorCode = "1";
				value = "";
			}
			string reply = JsonText.Serialize(JsonText.Object("APIReturn", "Success", "errorCode", errorCode, "value", value));
			return Pad() + Pad() + Blowfish.Encode(Blowfish.Encode(reply, keys[2]), keys[3]);
		}

		private static string Pad() { return randomString[Random.Shared.Next(randomString.Length)].ToString(); }

		private User UserOf(Args v) { return s.UserById(v.Text("userId")) ?? throw new Fail(400); }

		private object Run(string mode, Args v) {
			switch(mode) {
			case "dailyMissionDetail": return MissionDetail(UserOf(v), v);
			case "dailyMissionGet": return MissionGet(UserOf(v), v);
			case "restPassDay": {
				User u = UserOf(v);
				int day = State.Day(s.Now);
				return JsonText.Object("WeeklyRestDay", Lgs.Rest(u.WeeklyDay, 6, day), "MonthlyRestDay", Lgs.Rest(u.MonthlyDay, 27, day),
					"PrizeCount", s.Presents.Count(p => p.UserId == u.Id && p.ReceiveTime == 0).ToString());
			}
			case "errorLog":
				s.Reports.Add(mode + " " + v.Raw);
				return JsonText.Object();
			case "balloonStatus": return JsonText.Object("data", BalloonStatus(UserOf(v)));
			case "balloonDeparture": return Departure(UserOf(v), v);
			case "balloonFinish": return Finish(UserOf(v));
			case "DB_BalloonFinish": {
				User u = UserOf(v);
				if(u.TripEnd != 0) u.TripEnd = s.Now;
				return JsonText.Object();
			}
			case "streetStallCatList": {
				User u = UserOf(v);
				return JsonText.Object("data", s.Users.Where(x => x != u && x.LastTripFoods.Count > 0).Select(x => (object)JsonText.Object("userId", x.Id.ToString(), "name", x.Name,
					"foods", x.LastTripFoods.Select(f => (object)JsonText.Object("id", long.Parse(f.Key), "count", (long)f.Value)).ToList())).ToList());
			}
			case "selectStallCat": return SelectStallCat(UserOf(v), v);
			case "leaveStallCat": {
				User u = UserOf(v);
				foreach(string place in v.Text("place").Split(',')) {
					int i;
					if(int.TryParse(place, out i) && i >= 1 && i <= 4) u.Stall[i] = null;
				}
				return JsonText.Object("data", s.StallData(u));
			}
			case "DB_SSSoldOut": {
				// Every stall cat arrived long ago, so all it brought is sold.
				User u = UserOf(v);
				foreach(StallCat c in u.Stall) if(c != null) c.Time = 1;
				return s.StallData(u);
			}
			case "buyProperty": {
				User u = UserOf(v);
				HashSet<string> gettable = Enumerable.Range(0, State.CountriesAt(u.BalloonLevel)).SelectMany(c => State.PropertiesOf(c)).Select(p => p[1]).ToHashSet();
				foreach(string id in v.Text("propertyIdList").Split(',')) if(gettable.Contains(id)) u.Properties.Add(id);
				return JsonText.Object("enableList", u.Properties.ToList<object>(), "bonus", s.Bonus(u));
			}
			case "DB_GetAllProperty": {
				// Every country open and every property held.
				User u = UserOf(v);
				u.BalloonLevel = Math.Max(u.BalloonLevel, State.Countries.Length + 1);
				for(int c = 0; c < State.Countries.Length; c++) foreach(string[] p in State.PropertiesOf(c)) u.Properties.Add(p[1]);
				return s.PropertyData(u);
			}
			}
			return null;
		}

		// The mission day starts at 04:00 (Japan).
		private string MissionDate() { return State.Ymd(s.Now - 4 * 3600).ToString(); }

		private static Dictionary<string, string[]> MissionsOf(string date) {
			int d = int.Parse(date);
			return missions.ToDictionary(kv => kv.Key, kv => kv.Value[d % kv.Value.Length]);
		}

		// The day's missions and the user's results; the counts the client sends for that day are kept (the larger wins).
		private object MissionDetail(User u, Args v) {
			string date = MissionDate();
			if(u.MissionDate != date) {
				u.MissionDate = date;
				u.MissionCount.Clear();
				u.MissionGot.Clear();
			}
			Dictionary<string, string[]> today = MissionsOf(date);
			if(v.Text("playingDate") == date) {
				foreach(string c in today.Keys) u.MissionCount[c] = Math.Max(u.MissionCount.GetValueOrDefault(c), v.Long("result" + c));
			}
			string detail = JsonText.Serialize(today.ToDictionary(kv => kv.Key, kv => (object)JsonText.Object("category", kv.Key, "number", "1", "setting1", kv.Value[0], "setting2", "",
				"text", kv.Value[1], "count", kv.Value[2], "prizeType", kv.Value[3], "prizeValue", kv.Value[4])));
			string result = JsonText.Serialize(today.Keys.ToDictionary(c => c, c => (object)JsonText.Object("count", u.MissionCount.GetValueOrDefault(c).ToString(),
				"isPrizeGet", u.MissionGot.Contains(c) ? "1" : "0")));
			return JsonText.Object("errorCode", "0", "data", JsonText.Object("date", date, "detail", JsonText.Object("detail", detail, "result", result)));
		}

		// errorCode "dateChanged" for another day's mission, "notCleared" before its count is reached or after its prize;
		// the prize goes to the present box.
		private object MissionGet(User u, Args v) {
			string date = MissionDate(), c = v.Text("category");
			if(v.Text("date") != date || u.MissionDate != date) return JsonText.Object("errorCode", "dateChanged");
			string[] m;
			if(!MissionsOf(date).TryGetValue(c, out m) || u.MissionCount.GetValueOrDefault(c) < long.Parse(m[2]) || !u.MissionGot.Add(c)) {
				return JsonText.Object("errorCode", "notCleared");
			}
			s.AddPresent(u, m[3], m[4], m[1].Replace("●", m[2]));
			return JsonText.Object("errorCode", "0");
		}

		// Level n ends at LevelExp(n) food delivered in all; it carries 100 food a level.
		private Dictionary<string, object> BalloonStatus(User u) {
			return JsonText.Object("endTime", u.TripEnd.ToString(), "totalFoodCount", u.TotalFood.ToString(), "balloonLevel", u.BalloonLevel.ToString(),
				"nowLevelExp", State.LevelExp(u.BalloonLevel - 1).ToString(), "nextLevelExp", State.LevelExp(u.BalloonLevel).ToString(),
				"maxFoodCount", (100 * u.BalloonLevel).ToString(), "isLevelMax", u.BalloonLevel >= State.BalloonMaxLevel ? "1" : "0");
		}

		// Refused while a trip is under way or with more food than the balloon carries.
		private object Departure(User u, Args v) {
			Args foods = JsonText.Parse(v.Text("foodJson"));
			int count = foods.Keys.Sum(k => foods.Int(k));
			if(u.TripEnd != 0 || count > 100 * u.BalloonLevel) throw new Fail(409);
			u.TripFoods = foods.ToDictionary(kv => kv.Key, kv => foods.Int(kv.Key));
			u.TripFoodCount = count;
			u.TripPrice = v.Long("totalFoodPrice");
			u.TripEnd = s.Now + State.TripSeconds;
			return JsonText.Object("data", BalloonStatus(u));
		}

		private static int Percent(int level, int total) {
			if(level >= State.BalloonMaxLevel) return 100;
			return (total - State.LevelExp(level - 1)) * 100 / (State.LevelExp(level) - State.LevelExp(level - 1));
		}

		// A trip that has arrived: its food counts toward the level, its price (as the client reckoned it) comes as gold
		// to the present box, and its food becomes a cat for other users' stalls.
		private object Finish(User u) {
			if(u.TripEnd == 0 || s.Now < u.TripEnd) throw new Fail(409);
			int before = u.BalloonLevel, beforeTotal = u.TotalFood;
			u.TotalFood += u.TripFoodCount;
			while(u.BalloonLevel < State.BalloonMaxLevel && u.TotalFood >= State.LevelExp(u.BalloonLevel)) u.BalloonLevel++;
			int open = State.CountriesAt(u.BalloonLevel);
			string newArea = open > State.CountriesAt(before) ? State.PropertiesOf(open - 1)[0][1] : "";
			if(u.TripPrice > 0) s.AddPresent(u, "gold", u.TripPrice.ToString(), "気球の報酬");
			if(u.TripFoodCount > 0) u.LastTripFoods = u.TripFoods;
			Dictionary<string, object> d = JsonText.Object("successStatus", "0", "getGold", u.TripPrice.ToString(), "getMedal", "0",
				"beforLevel", before.ToString(), "afterLevel", u.BalloonLevel.ToString(),
				"beforExpPercent", Percent(before, beforeTotal).ToString(), "beforRestExp", Math.Max(0, State.LevelExp(before) - beforeTotal).ToString(),
				"afterExpPercent", Percent(u.BalloonLevel, u.TotalFood).ToString(), "afterRestExp", Math.Max(0, State.LevelExp(u.BalloonLevel) - u.TotalFood).ToString(),
				"beforMaxFood", (100 * before).ToString(), "afterMaxFood", (100 * u.BalloonLevel).ToString(), "newOverseasArea", newArea,
				"gettablePropertyLevel", open.ToString(), "gettablePropertyList", State.GettableList(open));
			u.TripEnd = 0;
			u.TripFoodCount = 0;
			u.TripPrice = 0;
			u.TripFoods = new Dictionary<string, int>();
			return JsonText.Object("data", d);
		}

		// The chosen cats take the free places of the stall (1..4), arriving now.
		private object SelectStallCat(User u, Args v) {
			try {
				using(JsonDocument doc = JsonDocument.Parse(v.Text("catDataJson"))) {
					foreach(JsonElement cat in doc.RootElement.EnumerateArray()) {
						int i = Array.FindIndex(u.Stall, 1, c => c == null);
						if(i < 0) break;
						u.Stall[i] = new StallCat { UserId = cat.GetProperty("userId").GetString(), Name = cat.GetProperty("name").GetString(),
							Color = cat.GetProperty("color").GetString(), Time = s.Now,
							Foods = cat.GetProperty("foods").EnumerateArray().Select(f => new[] { f.GetProperty("id").GetInt64(), f.GetProperty("count").GetInt64() }).ToList() };
					}
				}
			} catch(Exception e) when(e is JsonException || e is InvalidOperationException || e is KeyNotFoundException) {
				throw new Fail(400);
			}
			return JsonText.Object("data", s.StallData(u));
		}
	}
}
