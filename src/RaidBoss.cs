/*
 * Holds the raid boss mode's client state in static fields, and fills or changes that state
 * through server calls. Every network method follows one pattern. It stores a retry closure in
 * GlobalLayoutController.serverErrorRetryAction, shows the connecting overlay and posts a
 * hand-built JSON body. On success it parses the reply into the statics, hides the overlay and
 * runs the caller's callback; a parse exception or request error shows the server error view
 * instead, and the callback does not run. DownLoadBossData must succeed before the stamina and
 * clap counters mean anything, since it loads the repair times and cycles they compute from.
 * UseStamina sets attackId, which SendResult later sends back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaidBoss
{
	/// <summary>
	/// Settings for one sub-stage, parsed from the server's sub_stage_setting block; getPrize holds
	/// up to five rewards, one per slot whose type is non-empty.
	/// </summary>
	public class SubStageSettingBase
	{
		public long enemyHp;

		public string enemyImage;

		public int getItemCount;

		public int getPointCount;

		public List<Prize.PrizeSettingBase> getPrize;
	}

	/// <summary>
	/// One ranking row. List rows get rank, userId, name, point and team. The self row gets rank,
	/// point, nextGap and the local user name instead.
	/// </summary>
	public class RankingDataBase
	{
		public int rank;

		public string userId;

		public string name;

		public int point;

		public int team;

		public int nextGap;
	}

	/// <summary>
	/// One member of the player's team as returned by team_member_list; both times are parsed from
	/// strings into ints.
	/// </summary>
	public class TeamMemberDataBase
	{
		public string userId;

		public string name;

		public string leaderGirlId;

		public int lastAttackTime;

		public int playingStageNumber;
	}

	/// <summary>
	/// One clap entry, shared by the received and sent lists: userId holds the sender in
	/// recieveClapList and the recipient in sendClapList.
	/// </summary>
	public class DorneTroDataBase
	{
		public string userId;

		public string name;

		public string leaderGirlId;

		public int sendTime;
	}

	/// <summary>
	/// Time at which stamina is back to full, compared with the current time from GetUnixTime; zero
	/// also counts as full. UseStamina moves it later, and StaminaRepair resets it to zero.
	/// </summary>
	public static int staminaRepairTime;

	public static int staminaBoosterLevel;

	public static int maxStaminaCount;

	/// <summary>
	/// Seconds it takes to restore one stamina point. It is used as a divisor, so it must be loaded
	/// by DownLoadBossData before any stamina query.
	/// </summary>
	public static int staminaRepairTimeCycle;

	public static int rankingPoint;

	/// <summary>
	/// Selects which team's damage counter is the player's own: 0 picks damageBoss0, and any other
	/// value picks damageBoss1.
	/// </summary>
	public static int teamId;

	/// <summary>
	/// Clap counterpart of staminaRepairTime, read by GetCurrentEnableClapCount.
	/// </summary>
	public static int clapCountRepairTime;

	public static int maxclapCount;

	public static int clapCountRepairTimeCycle;

	public static int beforSelfTeamId;

	public static float bossMeterHpUpPercentage = 1f;

	public static bool isTeamWin;

	public static int getRankingPrizeRank;

	public static bool lastBossIsDead;

	/// <summary>
	/// Zero means no boss has been loaded yet, which IsBassChangeInPlaying checks before comparing
	/// times.
	/// </summary>
	public static int currentRaidBossId = 0;

	public static bool isBoosChange = false;

	/// <summary>
	/// Time after which the current boss's attack window has ended, compared with the current time
	/// in IsBassChangeInPlaying.
	/// </summary>
	public static int currentRaidBossAttackTimeLimit;

	/// <summary>
	/// Damage needed to clear one HP meter of the boss; it divides the team damage when
	/// lastBossIsDead is decided.
	/// </summary>
	public static int currentRaidBossHpAt1Meter;

	public static int currentRaidBossHpMeterCount;

	public static string currentRaidBossImage;

	public static string currentRaidBossBackground;

	public static string currentRaidBossBGM;

	public static int currentRaidBossGetPointAtDead;

	public static int currentRaidBossGetPointAt1Meter;

	public static List<Prize.PrizeSettingBase> currentRaidBossGetPrizeAt1Meter;

	public static List<Prize.PrizeSettingBase> getWinPrize = new List<Prize.PrizeSettingBase>();

	public static List<Prize.PrizeSettingBase> getRankingPrize = new List<Prize.PrizeSettingBase>();

	public static int currentBonusBossHpAt1Meter;

	public static string currentBonusBossImage;

	public static string currentBonusBossBackground;

	public static string currentBonusBossBGM;

	public static int currentBonusBossGetPointAt1Meter;

	public static List<Prize.PrizeSettingBase> currentBonusBossGetPrizeAt1Meter;

	/// <summary>
	/// Total damage dealt by each team, overwritten on every DownLoadBossData.
	/// </summary>
	private static long damageBoss0;

	private static long damageBoss1;

	public static long pointBoss0;

	public static long pointBoss1;

	/// <summary>
	/// The player's own team damage, picked from the two team counters by teamId after boss data
	/// loads.
	/// </summary>
	public static long selfTeamBossDamage;

	public static long clearPlayerCount0;

	public static long clearPlayerCount1;

	/// <summary>
	/// Scratch counters shared by the parsing loops. They become the 1-based keys of the stage
	/// dictionaries, so each loop resets them first.
	/// </summary>
	private static int count = 0;

	private static int count2 = 0;

	/// <summary>
	/// Id returned by the stamina use call and echoed to the server by SendResult, so UseStamina
	/// must run before each SendResult.
	/// </summary>
	public static int attackId;

	public static Dictionary<int, string> stageName;

	public static Dictionary<int, string> stageBackgroundImageName;

	public static Dictionary<int, string> stageBGMFileName;

	/// <summary>
	/// Sub-stage settings indexed first by stage number and then by sub-stage number, both counted
	/// from 1.
	/// </summary>
	public static Dictionary<int, Dictionary<int, SubStageSettingBase>> subStageSetting;

	public static List<Prize.PrizeSettingBase> currentWinPrize;

	/// <summary>
	/// Prize lists keyed by the integer parsed from each ranking_prize key.
	/// </summary>
	public static Dictionary<int, List<Prize.PrizeSettingBase>> currentRankingPrize;

	/// <summary>
	/// Scratch values for GetCurrentStamina, kept as statics and overwritten on every call.
	/// </summary>
	private static int timeGap;

	private static int returnStamina;

	private static int count_ranking = 0;

	public static int rankingBossId = 0;

	public static int rankingStartTime = 0;

	public static int rankingAttackTimeLimit = 0;

	public static int rankingEndTime = 0;

	public static int rankingWinTeam = 0;

	public static RankingDataBase rankingSelfData;

	/// <summary>
	/// Ranking rows keyed by their 1-based position in the reply, not by their rank value.
	/// </summary>
	public static Dictionary<int, RankingDataBase> rankingList;

	public static int teamMemberCount;

	public static List<TeamMemberDataBase> teamMemberList;

	public static List<DorneTroDataBase> recieveClapList;

	public static List<DorneTroDataBase> sendClapList;

	/// <summary>
	/// Scratch values for GetCurrentEnableClapCount, overwritten on every call.
	/// </summary>
	private static int timeGap_clap;

	private static int returnClap;

	/// <summary>
	/// Fetches only the current boss id. It parses bossId from the reply as a string and stores it
	/// in currentRaidBossId before running the callback.
	/// </summary>
	public static void DownLoadCurrentBossId(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadCurrentBossId(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/current_boss_id.php";
		string parameters = "{}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		// Read-only calls like this one pass two retries; the calls that change server state
		// (stamina use, repair, booster, result, clap send) pass zero.
		int numRetry = 2;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(res) as Dictionary<string, object>;
			currentRaidBossId = int.Parse((string)dictionary["bossId"]);
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		// Request failures show the server error view, whose retry reruns this method through the
		// closure stored above.
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Loads everything the raid screen needs: the boss id and time limit, team damage and points,
	/// the player's stamina and clap timers, boss and bonus-boss settings, stage tables, and the
	/// win and ranking prizes. Values arrive as strings and are parsed one by one. A missing key or
	/// bad number lands in the catch, which shows the server error view and skips the callback.
	/// </summary>
	public static void DownLoadBossData(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadBossData(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/raid_boss_data.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 2;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			// The stage tables are replaced with new empty dictionaries before parsing starts. A
			// failed parse therefore leaves them empty or half filled rather than holding the
			// previous boss's data.
			stageName = new Dictionary<int, string>();
			stageBackgroundImageName = new Dictionary<int, string>();
			stageBGMFileName = new Dictionary<int, string>();
			subStageSetting = new Dictionary<int, Dictionary<int, SubStageSettingBase>>();
			try
			{
				Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(res) as Dictionary<string, object>;
				currentRaidBossId = int.Parse((string)dictionary["raidBossId"]);
				currentRaidBossAttackTimeLimit = int.Parse((string)dictionary["attackTimeLimit"]);
				damageBoss0 = long.Parse((string)dictionary["damageBoss0"]);
				damageBoss1 = long.Parse((string)dictionary["damageBoss1"]);
				pointBoss0 = long.Parse((string)dictionary["pointBoss0"]);
				pointBoss1 = long.Parse((string)dictionary["pointBoss1"]);
				clearPlayerCount0 = long.Parse((string)dictionary["clearPlayerCount0"]);
				clearPlayerCount1 = long.Parse((string)dictionary["clearPlayerCount1"]);
				staminaRepairTimeCycle = int.Parse((string)dictionary["raid_boss_stamina_repair_time_cycle"]);
				maxclapCount = int.Parse((string)dictionary["dornetroCountMaxCount"]);
				clapCountRepairTimeCycle = int.Parse((string)dictionary["dornetroCountRepairCycleSecond"]);
				Dictionary<string, object> dictionary2 = dictionary["userData"] as Dictionary<string, object>;
				staminaRepairTime = int.Parse((string)dictionary2["raid_boss_stamina_repair_time"]);
				staminaBoosterLevel = int.Parse((string)dictionary2["raid_boss_stamina_booster"]);
				maxStaminaCount = int.Parse((string)dictionary2["raid_boss_stamina_max"]);
				rankingPoint = int.Parse((string)dictionary2["raid_boss_ranking_point"]);
				teamId = int.Parse((string)dictionary2["raid_boss_team_id"]);
				// Stored in UserData together with the boss id as soon as both are known, so it is
				// recorded even if a later field fails to parse.
				UserData.RaidBoss_SetSelfTeamId(currentRaidBossId, teamId);
				clapCountRepairTime = int.Parse((string)dictionary2["raid_boss_clap_count_repair_time"]);
				// Boss ids at or above this value take their settings from RaidBossSetting instead
				// of the reply's raidBossSetting block. In this branch the boss has one meter of
				// one HP, and both team damages are forced to 10. The check below then always sets
				// lastBossIsDead to true, since 10 / 1 = 10, which is at least 1.
				if (currentRaidBossId >= 20160407)
				{
					currentRaidBossHpAt1Meter = 1;
					currentRaidBossHpMeterCount = 1;
					currentRaidBossImage = "enemy_frog";
					currentRaidBossBackground = "BackgroundImage_kazan";
					currentRaidBossBGM = "BGM_Boss";
					currentRaidBossGetPointAtDead = 1;
					currentRaidBossGetPointAt1Meter = 1;
					currentRaidBossGetPrizeAt1Meter = new List<Prize.PrizeSettingBase>();
					damageBoss0 = 10L;
					damageBoss1 = 10L;
					currentBonusBossHpAt1Meter = RaidBossSetting.currentBonusBossHpAt1Meter;
					currentBonusBossImage = RaidBossSetting.currentBonusBossImage;
					currentBonusBossBackground = RaidBossSetting.currentBonusBossBackground;
					currentBonusBossBGM = RaidBossSetting.currentBonusBossBGM;
					currentBonusBossGetPointAt1Meter = RaidBossSetting.currentBonusBossGetPointAt1Meter;
					currentBonusBossGetPrizeAt1Meter = RaidBossSetting.currentBonusBossGetPrizeAt1Meter;
					// These assignments share the RaidBossSetting dictionaries themselves, not
					// copies, so a later change made through either name is seen through both.
					stageName = RaidBossSetting.stageName;
					stageBackgroundImageName = RaidBossSetting.stageBackgroundImageName;
					stageBGMFileName = RaidBossSetting.stageBGMFileName;
					subStageSetting = RaidBossSetting.subStageSetting;
				}
				else
				{
					Dictionary<string, object> dictionary3 = dictionary["raidBossSetting"] as Dictionary<string, object>;
					currentRaidBossHpAt1Meter = int.Parse((string)dictionary3["last_boss_hp_at_1meter"]);
					currentRaidBossHpMeterCount = int.Parse((string)dictionary3["last_boss_hp_meter_count"]);
					currentRaidBossImage = (string)dictionary3["last_boss_image"];
					currentRaidBossBackground = (string)dictionary3["last_boss_background"];
					currentRaidBossBGM = (string)dictionary3["last_boss_bgm"];
					currentRaidBossGetPointAtDead = int.Parse((string)dictionary3["last_boss_get_point_at_dead"]);
					currentRaidBossGetPointAt1Meter = int.Parse((string)dictionary3["last_boss_get_point_at_1meter"]);
					currentRaidBossGetPrizeAt1Meter = new List<Prize.PrizeSettingBase>();
					// Up to five reward slots are read. A slot whose type is empty is skipped, and
					// its value is read only when the type is present.
					for (int j = 1; j <= 5; j++)
					{
						if ((string)dictionary3["last_boss_at_1meter_get" + j + "_type"] != string.Empty)
						{
							List<Prize.PrizeSettingBase> list = currentRaidBossGetPrizeAt1Meter;
							Prize.PrizeSettingBase prizeSettingBase = new Prize.PrizeSettingBase();
							prizeSettingBase.type = (string)dictionary3["last_boss_at_1meter_get" + j + "_type"];
							prizeSettingBase.value = (string)dictionary3["last_boss_at_1meter_get" + j + "_value"];
							list.Add(prizeSettingBase);
						}
					}
					currentBonusBossHpAt1Meter = int.Parse((string)dictionary3["bonus_boss_hp_at_1meter"]);
					currentBonusBossImage = (string)dictionary3["bonus_boss_image"];
					currentBonusBossBackground = (string)dictionary3["bonus_boss_background"];
					currentBonusBossBGM = (string)dictionary3["bonus_boss_bgm"];
					currentBonusBossGetPointAt1Meter = int.Parse((string)dictionary3["bonus_boss_get_point_at_1meter"]);
					currentBonusBossGetPrizeAt1Meter = new List<Prize.PrizeSettingBase>();
					for (int k = 1; k <= 5; k++)
					{
						if ((string)dictionary3["bonus_boss_at_1meter_get" + k + "_type"] != string.Empty)
						{
							List<Prize.PrizeSettingBase> list2 = currentBonusBossGetPrizeAt1Meter;
							Prize.PrizeSettingBase prizeSettingBase2 = new Prize.PrizeSettingBase();
							prizeSettingBase2.type = (string)dictionary3["bonus_boss_at_1meter_get" + k + "_type"];
							prizeSettingBase2.value = (string)dictionary3["bonus_boss_at_1meter_get" + k + "_value"];
							list2.Add(prizeSettingBase2);
						}
					}
					// Stages are numbered 1, 2, 3 in the order the enumerator returns the entries;
					// the JSON keys themselves are not used.
					Dictionary<string, object> dictionary4 = dictionary3["stage_setting"] as Dictionary<string, object>;
					count = 0;
					using (Dictionary<string, object>.Enumerator enumerator = dictionary4.GetEnumerator())
					{
						KeyValuePair<string, object> current;
						while (enumerator.MoveNext())
						{
							current = enumerator.Current;
							count++;
							Dictionary<string, object> dictionary5 = current.Value as Dictionary<string, object>;
							stageName[count] = (string)dictionary5["name"];
							stageBackgroundImageName[count] = (string)dictionary5["background"];
							stageBGMFileName[count] = (string)dictionary5["bgm"];
						}
					}
					Dictionary<string, object> dictionary6 = dictionary3["sub_stage_setting"] as Dictionary<string, object>;
					count = 0;
					using (Dictionary<string, object>.Enumerator enumerator2 = dictionary6.GetEnumerator())
					{
						KeyValuePair<string, object> current2;
						while (enumerator2.MoveNext())
						{
							current2 = enumerator2.Current;
							count++;
							Dictionary<string, object> dictionary7 = current2.Value as Dictionary<string, object>;
							// Each stage gets its own inner dictionary, and count2 restarts at
							// zero so that sub-stages are numbered from 1 within every stage.
							subStageSetting[count] = new Dictionary<int, SubStageSettingBase>();
							count2 = 0;
							using (Dictionary<string, object>.Enumerator enumerator3 = dictionary7.GetEnumerator())
							{
								KeyValuePair<string, object> current3;
								while (enumerator3.MoveNext())
								{
									current3 = enumerator3.Current;
									count2++;
									Dictionary<string, object> dictionary8 = current3.Value as Dictionary<string, object>;
									subStageSetting[count][count2] = new SubStageSettingBase();
									subStageSetting[count][count2].enemyHp = long.Parse((string)dictionary8["enemy_hp"]);
									subStageSetting[count][count2].enemyImage = (string)dictionary8["enemy_image"];
									subStageSetting[count][count2].getItemCount = int.Parse((string)dictionary8["get_item_count"]);
									subStageSetting[count][count2].getPointCount = int.Parse((string)dictionary8["get_point"]);
									subStageSetting[count][count2].getPrize = new List<Prize.PrizeSettingBase>();
									// Same five-slot rule as the boss prizes, read from get1_type
									// through get5_type.
									for (int l = 1; l <= 5; l++)
									{
										if ((string)dictionary8["get" + l + "_type"] != string.Empty)
										{
											List<Prize.PrizeSettingBase> list3 = subStageSetting[count][count2].getPrize;
											Prize.PrizeSettingBase prizeSettingBase3 = new Prize.PrizeSettingBase();
											prizeSettingBase3.type = (string)dictionary8["get" + l + "_type"];
											prizeSettingBase3.value = (string)dictionary8["get" + l + "_value"];
											list3.Add(prizeSettingBase3);
										}
									}
								}
							}
						}
					}
				}
				// Team 0 takes damageBoss0; any other team id takes damageBoss1.
				if (teamId == 0)
				{
					selfTeamBossDamage = damageBoss0;
				}
				else
				{
					selfTeamBossDamage = damageBoss1;
				}
				// The boss counts as dead once the number of whole meters cleared reaches the
				// meter count. Integer division drops the partial meter. With 1000 HP per meter
				// and 5 meters, 5200 damage gives 5200 / 1000 = 5, and 5 <= 5 marks it dead; 4999
				// damage gives 4 and leaves it alive.
				if (currentRaidBossHpMeterCount <= selfTeamBossDamage / currentRaidBossHpAt1Meter)
				{
					lastBossIsDead = true;
				}
				else
				{
					lastBossIsDead = false;
				}
				// win_prize is a JSON array of type/value objects. Every entry is kept, with no
				// filtering of empty types.
				currentWinPrize = new List<Prize.PrizeSettingBase>();
				List<object> list4 = dictionary["win_prize"] as List<object>;
				using (List<object>.Enumerator enumerator4 = list4.GetEnumerator())
				{
					while (enumerator4.MoveNext())
					{
						object current4 = enumerator4.Current;
						Dictionary<string, object> dictionary9 = current4 as Dictionary<string, object>;
						List<Prize.PrizeSettingBase> list5 = currentWinPrize;
						Prize.PrizeSettingBase prizeSettingBase4 = new Prize.PrizeSettingBase();
						prizeSettingBase4.type = (string)dictionary9["type"];
						prizeSettingBase4.value = (string)dictionary9["value"];
						list5.Add(prizeSettingBase4);
					}
				}
				// ranking_prize maps a key string, parsed as an int, to an array of type/value
				// prizes. A key that is not a number throws and ends in the server error view.
				currentRankingPrize = new Dictionary<int, List<Prize.PrizeSettingBase>>();
				Dictionary<string, object> dictionary10 = dictionary["ranking_prize"] as Dictionary<string, object>;
				using (Dictionary<string, object>.Enumerator enumerator5 = dictionary10.GetEnumerator())
				{
					while (enumerator5.MoveNext())
					{
						KeyValuePair<string, object> current5 = enumerator5.Current;
						currentRankingPrize[int.Parse(current5.Key)] = new List<Prize.PrizeSettingBase>();
						List<object> list6 = current5.Value as List<object>;
						using (List<object>.Enumerator enumerator6 = list6.GetEnumerator())
						{
							while (enumerator6.MoveNext())
							{
								object current6 = enumerator6.Current;
								Dictionary<string, object> dictionary11 = current6 as Dictionary<string, object>;
								List<Prize.PrizeSettingBase> list7 = currentRankingPrize[int.Parse(current5.Key)];
								Prize.PrizeSettingBase prizeSettingBase5 = new Prize.PrizeSettingBase();
								prizeSettingBase5.type = (string)dictionary11["type"];
								prizeSettingBase5.value = (string)dictionary11["value"];
								list7.Add(prizeSettingBase5);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			// Reached only when every field parsed, so the callback always sees fully loaded data.
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Derives current stamina from staminaRepairTime alone, without a server call. Each missing
	/// point takes one cycle. With a max of 5, a 600 second cycle and 1300 seconds left until full,
	/// 1300 / 600 = 2, so the result is 5 - 2 - 1 = 2. The extra minus one counts the partly
	/// restored point as missing.
	/// </summary>
	public static int GetCurrentStamina()
	{
		timeGap = staminaRepairTime - com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime();
		returnStamina = 0;
		// A zero repair time, or one already in the past, means full stamina.
		if (staminaRepairTime == 0 || timeGap <= 0)
		{
			returnStamina = maxStaminaCount;
		}
		else
		{
			returnStamina = maxStaminaCount - timeGap / staminaRepairTimeCycle - 1;
		}
		return returnStamina;
	}

	/// <summary>
	/// Returns the seconds until the next point comes back, or 0 when stamina is full. With 1300
	/// seconds left and a 600 second cycle, this is 1300 % 600 = 100.
	/// </summary>
	public static int GetNextStaminaRepairTime()
	{
		int result = 0;
		if (GetCurrentStamina() != maxStaminaCount)
		{
			result = (staminaRepairTime - com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()) % staminaRepairTimeCycle;
		}
		return result;
	}

	/// <summary>
	/// Asks the server to spend one stamina point and stores the returned attack id. It then moves
	/// staminaRepairTime locally, so GetCurrentStamina drops by one without another download.
	/// </summary>
	public static void UseStamina(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			UseStamina(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/stamina_use.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 0;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			try
			{
				attackId = int.Parse(res);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			// From full stamina, the repair time is set to now + cycle - 1. The gap is then cycle
			// - 1, and GetCurrentStamina returns max - 0 - 1: with a 600 second cycle the gap is
			// 599, and 599 / 600 = 0. Otherwise one more cycle is added to the time until full.
			if (GetCurrentStamina() == maxStaminaCount)
			{
				staminaRepairTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() + staminaRepairTimeCycle - 1;
			}
			else
			{
				staminaRepairTime += staminaRepairTimeCycle;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Asks the server to refill stamina. A reply of 0 shows the server error view. Any other reply
	/// resets staminaRepairTime to zero, so GetCurrentStamina reports full; it also takes 100 from
	/// the local stone count, plays two sound effects and runs the callback.
	/// </summary>
	public static void StaminaRepair(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			StaminaRepair(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/stamina_repair.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 0;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			try
			{
				if (res == "0")
				{
					GlobalLayoutController.ViewServerError();
					return;
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			staminaRepairTime = 0;
			MelvaviaStone.currentStoneCount -= 100;
			GlobalLayoutController.HideConnecting();
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_okaiage_fukatu", typeof(AudioClip)) as AudioClip, 1f);
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_okaiage_charlotte", typeof(AudioClip)) as AudioClip, 1f);
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Asks the server to raise the stamina booster; only a reply of exactly 1 counts as success.
	/// On success maxStaminaCount grows by one and staminaBoosterLevel by one, with the level held
	/// at 2 at most.
	/// </summary>
	public static void StaminaBoosterGet(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			StaminaBoosterGet(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/stamina_booster_get.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 0;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			try
			{
				if (res != "1")
				{
					GlobalLayoutController.ViewServerError();
					return;
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			staminaBoosterLevel++;
			maxStaminaCount++;
			if (staminaBoosterLevel > 2)
			{
				staminaBoosterLevel = 2;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Returns false when no boss id is loaded yet or the current time is still before the attack
	/// time limit. Otherwise it starts DownLoadBossData with an empty callback and returns true.
	/// That download replaces serverErrorRetryAction, so a server error view raised afterwards
	/// retries the boss data load.
	/// </summary>
	public static bool IsBassChangeInPlaying()
	{
		if (currentRaidBossId == 0)
		{
			return false;
		}
		if (com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() < currentRaidBossAttackTimeLimit)
		{
			return false;
		}
		DownLoadBossData(delegate
		{
		});
		return true;
	}

	/// <summary>
	/// Reports one attack to the server with the attackId from the last UseStamina call, plus the
	/// damage, points, last stage and sub-stage, and partyAttack values. The reply body is ignored;
	/// any successful response hides the overlay and runs the callback.
	/// </summary>
	public static void SendResult(Action successAction, long damage, int getPoint, int lastPlayStageNumber, int lastPlaySubStageNumber, long partyAttack)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			SendResult(successAction, damage, getPoint, lastPlayStageNumber, lastPlaySubStageNumber, partyAttack);
		};
		GlobalLayoutController.ViewConnecting();
		// Runs before the request is built, and runs again on each retry through the stored
		// closure.
		com.dornetro.unityLibraries.L2.RaidPlayerPrefs.Write();
		string url = "app_api/raidboss/attack_result.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\",\"attack_id\":\"" + attackId + "\",\"damage\":\"" + damage + "\",\"get_point\":\"" + getPoint + "\",\"last_play_stageNumber\":\"" + lastPlayStageNumber + "\",\"last_play_subStageNumber\":\"" + lastPlaySubStageNumber + "\",\"partyAttack\":\"" + partyAttack + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 0;
		float timeOut = 5f;
		Action<string> success = delegate
		{
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Loads one ranking page selected by rankingIndex, always asking for the full list rather than
	/// only the player's own rank. The self row, the ranking period details and the row dictionary
	/// are replaced on every successful parse.
	/// </summary>
	public static void DownLoadRankingList(Action successAction, int rankingIndex)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadRankingList(successAction, rankingIndex);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/ranking_list.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\",\"rankingIndex\":\"" + rankingIndex + "\",\"onlySelfRank\":\"0\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 2;
		float timeOut = 5f;
		Action<string> success = delegate(string res)
		{
			try
			{
				Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(res) as Dictionary<string, object>;
				rankingSelfData = new RankingDataBase();
				rankingList = new Dictionary<int, RankingDataBase>();
				Dictionary<string, object> dictionary2 = dictionary["selfRank"] as Dictionary<string, object>;
				rankingSelfData.rank = int.Parse((string)dictionary2["rank"]);
				rankingSelfData.name = UserData.GetUserName();
				rankingSelfData.point = int.Parse((string)dictionary2["point"]);
				rankingSelfData.nextGap = int.Parse((string)dictionary2["nextGap"]);
				Dictionary<string, object> dictionary3 = dictionary["rankingDetail"] as Dictionary<string, object>;
				// rankingBossId is read from the startDate field of rankingDetail.
				rankingBossId = int.Parse((string)dictionary3["startDate"]);
				rankingStartTime = int.Parse((string)dictionary3["startTime"]);
				rankingAttackTimeLimit = int.Parse((string)dictionary3["attackTimeLimit"]);
				rankingEndTime = int.Parse((string)dictionary3["endTime"]);
				rankingWinTeam = int.Parse((string)dictionary3["winTeam"]);
				Dictionary<string, object> dictionary4 = dictionary["ranking"] as Dictionary<string, object>;
				// A missing or non-object ranking entry leaves rankingList empty instead of
				// failing the call.
				if (dictionary4 != null)
				{
					count_ranking = 0;
					using (Dictionary<string, object>.Enumerator enumerator = dictionary4.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							KeyValuePair<string, object> current = enumerator.Current;
							count_ranking++;
							Dictionary<string, object> dictionary5 = current.Value as Dictionary<string, object>;
							RankingDataBase rankingDataBase = new RankingDataBase();
							rankingDataBase.rank = int.Parse((string)dictionary5["rank"]);
							rankingDataBase.userId = (string)dictionary5["user_id"];
							rankingDataBase.name = (string)dictionary5["name"];
							rankingDataBase.point = int.Parse((string)dictionary5["point"]);
							rankingDataBase.team = int.Parse((string)dictionary5["team"]);
							rankingList[count_ranking] = rankingDataBase;
						}
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Replaces teamMemberList with the members in the reply's list array. teamMemberCount comes
	/// from the separate count field and is not compared with the list length.
	/// </summary>
	public static void DownLoadTeamMemberList(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadTeamMemberList(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/team_member_list.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 2;
		// The team and clap calls use a 2 second timeout instead of the 5 seconds used by the
		// other calls.
		float timeOut = 2f;
		Action<string> success = delegate(string res)
		{
			try
			{
				Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(res) as Dictionary<string, object>;
				teamMemberCount = int.Parse((string)dictionary["count"]);
				teamMemberList = new List<TeamMemberDataBase>();
				List<object> list = dictionary["list"] as List<object>;
				using (List<object>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						Dictionary<string, object> dictionary2 = current as Dictionary<string, object>;
						TeamMemberDataBase teamMemberDataBase = new TeamMemberDataBase();
						teamMemberDataBase.userId = (string)dictionary2["user_id"];
						teamMemberDataBase.name = (string)dictionary2["name"];
						teamMemberDataBase.leaderGirlId = (string)dictionary2["leader_girl_id"];
						teamMemberDataBase.lastAttackTime = int.Parse((string)dictionary2["raid_boss_last_attack_time"]);
						teamMemberDataBase.playingStageNumber = int.Parse((string)dictionary2["raid_boss_playing_stage_number"]);
						teamMemberList.Add(teamMemberDataBase);
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Sends one clap from the player to targetUserId. The reply is not read; success only logs the
	/// target id, hides the overlay and runs the callback.
	/// </summary>
	public static void SendDorneTro(Action successAction, string targetUserId)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			SendDorneTro(successAction, targetUserId);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/send_clap.php";
		string parameters = "{\"from_id\":\"" + UserData.serverUserId + "\",\"to_id\":\"" + targetUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 0;
		float timeOut = 2f;
		Action<string> success = delegate
		{
			try
			{
				UnityEngine.Debug.Log("応援送信完了 " + targetUserId);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Rebuilds recieveClapList from a top-level JSON array, storing each entry's from_user_id as
	/// userId.
	/// </summary>
	public static void DownLoadRecieveClapList(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadRecieveClapList(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/recieve_clap_list.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 2;
		float timeOut = 2f;
		Action<string> success = delegate(string res)
		{
			try
			{
				List<object> list = MiniJSON.Json.Deserialize(res) as List<object>;
				recieveClapList = new List<DorneTroDataBase>();
				using (List<object>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						Dictionary<string, object> dictionary = current as Dictionary<string, object>;
						DorneTroDataBase dorneTroDataBase = new DorneTroDataBase();
						dorneTroDataBase.userId = (string)dictionary["from_user_id"];
						dorneTroDataBase.name = (string)dictionary["name"];
						dorneTroDataBase.leaderGirlId = (string)dictionary["leader_girl_id"];
						dorneTroDataBase.sendTime = int.Parse((string)dictionary["send_time"]);
						recieveClapList.Add(dorneTroDataBase);
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Rebuilds sendClapList the same way, storing each entry's to_user_id as userId.
	/// </summary>
	public static void DownLoadSendClapList(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			DownLoadSendClapList(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		string url = "app_api/raidboss/send_clap_list.php";
		string parameters = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string app_id = "YOUR_APP_ID";
		string app_key = "YOUR_APP_KEY";
		string app_secret = "YOUR_APP_SECRET";
		string app_auth = "YOUR_APP_AUTH";
		int numRetry = 2;
		float timeOut = 2f;
		Action<string> success = delegate(string res)
		{
			try
			{
				List<object> list = MiniJSON.Json.Deserialize(res) as List<object>;
				sendClapList = new List<DorneTroDataBase>();
				using (List<object>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						Dictionary<string, object> dictionary = current as Dictionary<string, object>;
						DorneTroDataBase dorneTroDataBase = new DorneTroDataBase();
						dorneTroDataBase.userId = (string)dictionary["to_user_id"];
						dorneTroDataBase.name = (string)dictionary["name"];
						dorneTroDataBase.leaderGirlId = (string)dictionary["leader_girl_id"];
						dorneTroDataBase.sendTime = int.Parse((string)dictionary["send_time"]);
						sendClapList.Add(dorneTroDataBase);
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		};
		Action error = delegate
		{
			GlobalLayoutController.ViewServerError();
		};
		com.dornetro.unityLibraries.L2.LGS.APIRequestSimpleText(url, parameters, app_id, app_key, app_secret, app_auth, numRetry, timeOut, success, error);
	}

	/// <summary>
	/// Same formula as GetCurrentStamina, applied to the clap timer. With a max of 3, a 3600 second
	/// cycle and 4000 seconds left, 4000 / 3600 = 1, so the result is 3 - 1 - 1 = 1. A zero or past
	/// clapCountRepairTime gives the full maxclapCount.
	/// </summary>
	public static int GetCurrentEnableClapCount()
	{
		timeGap_clap = clapCountRepairTime - com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime();
		returnClap = 0;
		if (clapCountRepairTime == 0 || timeGap_clap <= 0)
		{
			returnClap = maxclapCount;
		}
		else
		{
			returnClap = maxclapCount - timeGap_clap / clapCountRepairTimeCycle - 1;
		}
		return returnClap;
	}
}
