// A stand-in for the game's server: the small in-memory state that its replies carry across calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer {
	public class User {
		public int Id;
		public string Uuid, Name = "", DeviceId = "", LeaderGirlId = "", Warning = "";
		public int RenameCount, Stone, Gacha6Count;
		public int Team { get { return Id % 2; } }
		// Login bonus (day 1..10) and the passes (the day number they were bought on, -1 for none).
		public bool LoginBonusEnabled;
		public int LoginBonusDay, LoginBonusYmd, WeeklyDay = -1, MonthlyDay = -1, WeeklyGranted, MonthlyGranted;
		public HashSet<string> ItemBonus = new HashSet<string>();
		// Daily missions: the mission date and, for it, each category's count and receipt.
		public string MissionDate = "";
		public Dictionary<string, long> MissionCount = new Dictionary<string, long>();
		public HashSet<string> MissionGot = new HashSet<string>();
		// Balloon: cumulative food delivered, the trip under way (end 0 = none), the last finished trip's food, the stall.
		public int BalloonLevel = 1, TotalFood, TripEnd, TripFoodCount;
		public long TripPrice;
		public Dictionary<string, int> TripFoods = new Dictionary<string, int>(), LastTripFoods = new Dictionary<string, int>();
		public StallCat[] Stall = new StallCat[5];
		public HashSet<string> Properties = new HashSet<string>();
		// Raid: stamina and clap counts as the client counts them (a time when they are full again), the boss last seen.
		public int StaminaRepairTime, Booster, ClapRepairTime, LastAttackTime, RaidStage, LastBossId, Raid2BossId;
	}

	public class StallCat {
		public string UserId, Name, Color;
		public int Time;
		public List<long[]> Foods = new List<long[]>();
	}

	public class Present {
		public int Id, UserId, SetTime, ReceiveTime;
		public string DistributedType = "personal", Type, Value, Value2, Text;
	}

	public class Notice {
		public int Id, Time;
		public string Category = "", Title = "", Body = "";
	}

	public class TransferCode {
		public string Code, Uuid, SaveData, GameCenterId;
		public bool Cancelled, Finished;
		public bool Active { get { return !Cancelled && !Finished; } }
	}

	public class Backup {
		public int Id, UserId, Time;
		public string Data;
	}

	public class Clap {
		public int From, To, Time;
	}

	// One user's part in one raid boss (both raid modes share the weekly boss).
	public class RaidRecord {
		public long Damage, Point, Flags;
		public Dictionary<int, int> PlayLog = new Dictionary<int, int>();
		public Dictionary<int, long> SlotFlags = new Dictionary<int, long>();
	}

	public class State {
		public const int Week = 7 * 86400, StaminaBase = 5, StaminaCycle = 1800, ClapMax = 5, ClapCycle = 3600;
		public const int BalloonMaxLevel = 8, TripSeconds = 3600, Slots = 7;

		// Seconds added to the real clock (tests move time with it).
		public long TimeOffset;
		public int Now { get { return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TimeOffset); } }

		public bool Maintenance, EnableUserDataBackUp = true;
		public string MaintenanceBody = "", NeedUpdateVersionAndroid = "0";

		public List<User> Users = new List<User>();
		public List<Present> Presents = new List<Present>();
		public List<Notice> Notices = new List<Notice>();
		public List<TransferCode> Codes = new List<TransferCode>();
		public List<Backup> Backups = new List<Backup>();
		public List<Clap> Claps = new List<Clap>();
		public HashSet<string> Receipts = new HashSet<string>();
		public Dictionary<(int boss, int user), RaidRecord> Raids = new Dictionary<(int, int), RaidRecord>();
		public Dictionary<int, int> AttackIds = new Dictionary<int, int>();
		// Error reports, analysis data and error logs, as sent.
		public List<string> Reports = new List<string>();
		public int NextId = 1;

		// The game's day is Japan's (UTC+9), as the client's LGS.Time counts it.
		public static DateTime Jst(int t) { return DateTimeOffset.FromUnixTimeSeconds(t).ToOffset(TimeSpan.FromHours(9)).DateTime; }
		public static int Ymd(int t) { DateTime d = Jst(t); return d.Year * 10000 + d.Month * 100 + d.Day; }
		public static int Day(int t) { return (t + 9 * 3600) / 86400; }

		// The raid boss runs a week from Monday 00:00; index 0 is the current one, 1 the one before...; its id is its first day's Ymd.
		public int BossStart(int index) {
			int now = Now;
			DateTime d = Jst(now);
			return now - ((int)d.DayOfWeek + 6) % 7 * 86400 - (int)d.TimeOfDay.TotalSeconds - index * Week;
		}
		public int BossId(int index) { return Ymd(BossStart(index)); }

		public User UserById(string id) { return Users.Find(u => u.Id.ToString() == id); }
		public User UserByUuid(string uuid) { return uuid == "" ? null : Users.Find(u => u.Uuid == uuid); }

		public void AddPresent(User u, string type, string value, string text, string value2 = null) {
			Presents.Add(new Present { Id = NextId++, UserId = u.Id, SetTime = Now, Type = type, Value = value, Value2 = value2, Text = text });
		}

		public int StaminaMax(User u) { return StaminaBase + u.Booster; }
		public int Stamina(User u) { return Count(u.StaminaRepairTime, StaminaMax(u), StaminaCycle); }
		// As the client counts: full at or after the repair time, one less for each cycle (or part) before it.
		public int Count(int repairTime, int max, int cycle) {
			int gap = repairTime - Now;
			return repairTime == 0 || gap <= 0 ? max : max - gap / cycle - 1;
		}
		// Using n of a count that repairs one per cycle moves its repair time on by n cycles.
		public int Use(int repairTime, int max, int cycle, int n) {
			return Count(repairTime, max, cycle) == max ? Now + cycle * n - 1 : repairTime + cycle * n;
		}

		// The user's part in the boss; a look (create false) at one not taken gives an empty part that is not kept.
		public RaidRecord Raid(int boss, User u, bool create = true) {
			RaidRecord r;
			if(!Raids.TryGetValue((boss, u.Id), out r)) {
				r = new RaidRecord();
				if(create) Raids[(boss, u.Id)] = r;
			}
			return r;
		}
		// The users with a part in the boss, best first by the given points.
		public List<(User u, long p)> Ranking(int boss, Func<RaidRecord, long> points) {
			return Raids.Where(kv => kv.Key.boss == boss).Select(kv => (UserById(kv.Key.user.ToString()), points(kv.Value)))
				.OrderByDescending(x => x.Item2).ThenBy(x => x.Item1.Id).ToList();
		}
		public long TeamSum(int boss, int team, Func<RaidRecord, long> points) {
			return Ranking(boss, points).Where(x => x.u.Team == team).Sum(x => x.p);
		}

		// Balloon: the cumulative food a level ends at, the countries open at a level (one more per level up).
		public static int LevelExp(int level) { return 100 * level * (level + 1) / 2; }
		public static int CountriesAt(int level) { return Math.Min(level - 1, Countries.Length); }

		// Overseas properties: each open country has one station of three properties
		// (name, id, gold a day, price, bonus type, bonus value) and a bonus for holding them all;
		// basic_data carries every station's bonus, as a trip's result opens countries without a new table.
		public static readonly string[] Countries = { "ニャギリス", "フニャンス", "ニャイツ", "ニャメリカ", "スペニャン", "イタリニャ", "オーストラリニャ" };
		private static readonly string[] bonusTypes = { "farmSaleUp", "attackUp", "leaderAttackUp" };
		public static string Station(int c) { return Countries[c] + "駅"; }
		public static List<string[]> PropertiesOf(int c) {
			return Enumerable.Range(1, 3).Select(p => new[] { Countries[c] + "の物件" + p, "OP" + (c + 1) + "_" + p,
				(28800 * (c + 1)).ToString(), (1000 * (c + 1) * p).ToString(), bonusTypes[p - 1], "1" }).ToList();
		}
		public static string[] KaishimeBonus(int c) { return new[] { "farmSaleUp", "5" }; }

		public Dictionary<string, object> PropertyData(User u) {
			int n = CountriesAt(u.BalloonLevel);
			return JsonText.Object("gettableLevel", n.ToString(), "gettableList", GettableList(n), "enableList", u.Properties.ToList<object>(),
				"KaishimeBonus", Enumerable.Range(0, Countries.Length).ToDictionary(c => Station(c), c => (object)KaishimeBonus(c)), "bonus", Bonus(u));
		}
		public static Dictionary<string, object> GettableList(int n) {
			return Enumerable.Range(0, n).ToDictionary(c => Countries[c], c => (object)JsonText.Object(Station(c), PropertiesOf(c)));
		}
		// The bonus of the held properties, and each station's bonus when all of its properties are held.
		public Dictionary<string, object> Bonus(User u) {
			Dictionary<string, long> sum = bonusTypes.ToDictionary(t => t, t => 0L);
			for(int c = 0; c < Countries.Length; c++) {
				List<string[]> props = PropertiesOf(c);
				foreach(string[] p in props) if(u.Properties.Contains(p[1])) sum[p[4]] += long.Parse(p[5]);
				if(props.All(p => u.Properties.Contains(p[1]))) sum[KaishimeBonus(c)[0]] += long.Parse(KaishimeBonus(c)[1]);
			}
			return sum.ToDictionary(kv => kv.Key, kv => (object)kv.Value);
		}

		// The balloon's end time and the stall's cats, as the client reads them (each cat as JSON text).
		public Dictionary<string, object> StallData(User u) {
			Dictionary<string, object> d = JsonText.Object("endTime", u.TripEnd.ToString());
			for(int i = 1; i <= 4; i++) {
				StallCat c = u.Stall[i];
				if(c == null) continue;
				d["streetStallCat" + i] = JsonText.Serialize(JsonText.Object("userId", c.UserId, "name", c.Name, "time", c.Time.ToString(), "color", c.Color,
					"foods", c.Foods.Select(f => (object)JsonText.Object("id", f[0], "count", f[1])).ToList()));
			}
			return d;
		}
	}
}
