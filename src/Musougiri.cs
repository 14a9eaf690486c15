/*
 * Runs a one-shot auto battle that spends 3 stamina and settles many kills at once.
 * IsEnableMusougiri and MusouGiriAction both call SetDamageAndStage, which computes totalDamage
 * from party attack times the level's tap count and picks the first uncleared substage.
 * MusougiriStart sends the stamina request. On success, MusouGiriAction picks one target (stage
 * enemies, last boss meters or bonus boss meters) and counts kills into the shared static result
 * fields. It then applies medals and food locally, posts the result and opens a layout chosen by
 * level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Musougiri
{
	/// <summary>
	/// Price per level, keyed 0 to 3; IsMaxLevel treats a level as max when the next key is
	/// missing.
	/// </summary>
	static public Dictionary<int, int> price = new Dictionary<int, int>()
	{
		{0 , 0},
		{1 , 400},
		{2 , 800},
		{3 , 1200},
	};

	/// <summary>
	/// Taps per level; SetDamageAndStage multiplies the one-tap damage by the entry for the current
	/// level.
	/// </summary>
	static public Dictionary<int, int> tapCount = new Dictionary<int, int>()
	{
		{0 , 80},
		{1 , 150},
		{2 , 175},
		{3 , 210},
	};

	/// <summary>
	/// Upper bound on kills in one run, per level.
	/// </summary>
	static public Dictionary<int, int> maxDeadCount = new Dictionary<int, int>()
	{
		{0 , 55},
		{1 , 65},
		{2 , 70},
		{3 , 75},
	};

	/// <summary>
	/// Set from the stamina request's response and sent back with the result.
	/// </summary>
	static public string attackId;

	static public bool isTargetMeter = false; //falseならステージ,trueならメーター
	/// <summary>
	/// These counters are zeroed at the start of each MusouGiriAction and filled by whichever
	/// target routine runs.
	/// </summary>
	static public int deadCount = 0;
	static public int getFlag = 0;
	static public int getMedal = 0;
	static public int getFood = 0;

	/// <summary>
	/// Only LastBossGiri adds to this; it is posted as the damage value.
	/// </summary>
	static long resultDamage = 0;
	static long oneTapDamge;
	static long totalDamage;

	/// <summary>
	/// Both stay 0 when SetDamageAndStage finds no uncleared substage, which sends the run to the
	/// bosses.
	/// </summary>
	static int playingStageNumber;
	static int playingSubStageNumber;

	/// <summary>
	/// Example: level 3 looks up key 4, which is absent, so it returns true; level 2 finds key 3
	/// and returns false.
	/// </summary>
	static public bool IsMaxLevel(int checkLevel)
	{
		return ! price.ContainsKey(checkLevel + 1);
	}

	/// <summary>
	/// True when totalDamage reaches the HP of at least one enemy of the target MusouGiriAction
	/// would pick, using the same stage-first, last-boss, bonus-boss order.
	/// </summary>
	static public bool IsEnableMusougiri()
	{
		SetDamageAndStage();

		if (playingStageNumber != 0)
		{
			if (totalDamage < RaidBoss.subStageSetting[playingStageNumber][playingSubStageNumber].enemyHp)
			{
				return false;
			}
		}
		else if (! RaidBoss.lastBossIsDead)
		{
			long lastBossMaxHp
				= RaidBossEnemyController.GetMaxHp(
					RaidBoss.currentRaidBossHpAt1Meter,
					UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId)
				);

			if (totalDamage < lastBossMaxHp)
			{
				return false;
			}
		}
		else
		{
			long bonusBossMaxHp
				= RaidBossEnemyController.GetMaxHp(
					RaidBoss.currentBonusBossHpAt1Meter,
					UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId)
				);

			if (totalDamage < bonusBossMaxHp)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Only the request is started here; the field clear count below is read and the daily mission
	/// may advance right away, without waiting for the response.
	/// </summary>
	static public void MusougiriStart()
	{
		SendStaminaRequest(
			() =>
			{
				MusouGiriAction();
			});

		RaidBoss2BattleManager.playingFieldClearEnemyCount = UserData.RaidBoss2_GetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
		if (RaidBoss2BattleManager.playingFieldClearEnemyCount == 0)
		{
			DailyMission.UpResultIfNeed("RaidBossFieldCount", string.Empty, 1);
		}
	}

	static void SendStaminaRequest(System.Action successAction)
	{
		// Below 3 stamina the method returns without a request, so successAction never runs.
		if (RaidBoss.GetCurrentStamina() < 3)
		{
			return;
		}

		// Retry re-enters this method with the same callback, repeating the stamina check.
		GlobalLayoutController.serverErrorRetryAction
			= () =>
			{
				SendStaminaRequest(successAction);
			};

		GlobalLayoutController.ViewConnecting();

		//通信パラメータ
		string api = "app_api/raidboss/stamina_use3.php";
		string param = "{\"user_id\":\"" + UserData.serverUserId + "\"}";
		string pos1 = "POS1_PLACEHOLDER";
		string pos2 = "POS2_PLACEHOLDER";
		string pos3 = "POS3_PLACEHOLDER";
		string pos4 = "POS4_PLACEHOLDER";
		int retryCount = 0;
		float retryWaitTime = 5.0f;

		//セットされるdelegate
		Action<string> apiCompleteAction = delegate(string res)
		{
			try
			{
				attackId = res;
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			// At full stamina the recovery clock starts at now plus three cycles; otherwise three
			// cycles are added to the running deadline.
			if (RaidBoss.GetCurrentStamina() == RaidBoss.maxStaminaCount)
			{
				RaidBoss.staminaRepairTime = L2.LGS.Time.GetUnixTime() + (RaidBoss.staminaRepairTimeCycle * 3);
			}
			else
			{
				RaidBoss.staminaRepairTime += (RaidBoss.staminaRepairTimeCycle * 3);
			}

			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
		};

		Action serverErrorAction = delegate()
		{
			GlobalLayoutController.ViewServerError();
		};

		//リクエスト発行
		L2.LGS.APIRequestSimpleText(
			api,
			param,
			pos1,
			pos2,
			pos3,
			pos4,
			retryCount,
			retryWaitTime,
			apiCompleteAction,
			serverErrorAction);
	}

	static void SendMusouGiriResult(System.Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction
			= () =>
			{
				SendMusouGiriResult(successAction);
			};

		GlobalLayoutController.ViewConnecting();

		//RaidPlayerPrefs更新
		L2.RaidPlayerPrefs.Write();

		//通信パラメータ
		string api = "app_api/raidboss/attack_result.php";
		// The stage numbers sent are the ones StageMusouGiri advanced to, not where the run began.
		string param =
			  "{\"user_id\":\"" + UserData.serverUserId
			+ "\",\"attack_id\":\"" + attackId
			+ "\",\"damage\":\""
				+ resultDamage
				+ "\",\"get_point\":\""
				+ getFlag
				+ "\",\"last_play_stageNumber\":\""
				+ playingStageNumber
				+ "\",\"last_play_subStageNumber\":\""
				+ playingSubStageNumber
				+ "\",\"partyAttack\":\""
				+ RaidBossGirlManager.GetAllPartyMemberTotalAttack()
				+ "\"}";
		string pos1 = "POS1_PLACEHOLDER";
		string pos2 = "POS2_PLACEHOLDER";
		string pos3 = "POS3_PLACEHOLDER";
		string pos4 = "POS4_PLACEHOLDER";
		int retryCount = 0;
		float retryWaitTime = 5.0f;

		//セットされるdelegate
		Action<string> apiCompleteAction = delegate(string res)
		{
			try
			{
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction.Invoke();
		};

		Action serverErrorAction = delegate()
		{
			GlobalLayoutController.ViewServerError();
		};

		//リクエスト発行
		L2.LGS.APIRequestSimpleText(
			api,
			param,
			pos1,
			pos2,
			pos3,
			pos4,
			retryCount,
			retryWaitTime,
			apiCompleteAction,
			serverErrorAction);
	}

	/// <summary>
	/// One-tap damage is the party attack without extra characters plus attackPerSecond of each
	/// extra character whose level is not 0. Example: 1000 one-tap damage at level 1 gives 1000 *
	/// 150 = 150000.
	/// </summary>
	static void SetDamageAndStage()
	{
		//与ダメ計算
		oneTapDamge = GirlManager.GetPartyTotalAttackWithoutExCharacter_ForMusouGiri();
		string[] exCharacterIdList = GirlSetting.GetExCharacterIdList();
		foreach (string exCharacterId in exCharacterIdList)
		{
			if (UserData.GetExCharacterLevel(exCharacterId) == 0)
			{
				continue;
			}

			oneTapDamge += GirlSetting.GetRealExGirlData(exCharacterId, UserData.GetExCharacterLevel(exCharacterId)).attackPerSecond;
		}
		totalDamage = oneTapDamge * tapCount[UserData.GetMusouGiriLevel()];

		L2.Debug.Log("無双斬り totalDamage:" + totalDamage);

		//クリアステージ判定
		playingStageNumber = 0;
		playingSubStageNumber = 0;
		// Scans stages, then substages, from 1 in order and stops at the first uncleared pair, so
		// the keys must run from 1 to Count.
		for (int st = 1; st <= RaidBoss.subStageSetting.Count; st++)
		{
			for (int ss = 1; ss <= RaidBoss.subStageSetting[st].Count; ss++)
			{
				if (! UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, st, ss))
				{
					playingStageNumber = st;
					playingSubStageNumber = ss;

					break;
				}
			}

			if (playingStageNumber != 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Resets the results, recomputes damage and target, then runs exactly one of the three target
	/// routines.
	/// </summary>
	static void MusouGiriAction()
	{
		//クリア情報
		deadCount = 0;
		getFlag = 0;
		getMedal = 0;
		getFood = 0;
		resultDamage = 0;

		//無双斬り実行
		totalDamage = 0;
		SetDamageAndStage();

		if (playingStageNumber != 0)
		{
			isTargetMeter = false;
			StageMusouGiri();
		}
		else if (! RaidBoss.lastBossIsDead)
		{
			isTargetMeter = true;
			LastBossGiri();
		}
		else
		{
			isTargetMeter = true;
			BonusBossGiri();
		}

		L2.Debug.Log("無双斬り 結果 deadCount:" + deadCount + " getFlag:" + getFlag + " getFood:" + getFood + " getMedal:" + getMedal);

		//結果反映
		UserData.UpMedalCount(getMedal);
		// Each food point draws a separate item lot and adds one of it.
		for (int i = 0; i < getFood; i++)
		{
			UserData.UpFoodItemCount(GirlSetting.DropItemLot(), 1);
		}

		// Medals and food are applied before the server call, and the layout opens only after it
		// succeeds.
		SendMusouGiriResult(
			() =>
			{
				if (UserData.GetMusouGiriLevel() == 0)
				{
					MusougiriLayoutController.SetStart();
				}
				else
				{
					OniMusougiriLayoutController.SetStart();
				}
			});
	}

	/// <summary>
	/// Each kill is tested against the full totalDamage, which earlier kills never reduce, so the
	/// loop runs until an enemy's HP exceeds it, the level cap is hit or the last stage is passed.
	/// </summary>
	static void StageMusouGiri()
	{
		//倒した数だけ処理
		for (int i = 1; i <= maxDeadCount[UserData.GetMusouGiriLevel()]; i++)
		{
			//ステージの敵を倒せるか判定
			if (totalDamage < RaidBoss.subStageSetting[playingStageNumber][playingSubStageNumber].enemyHp)
			{
				break;
			}

			//倒した判定
			deadCount++;

			//敵を倒した時の獲得フラッグ
			getFlag += RaidBoss.subStageSetting[playingStageNumber][playingSubStageNumber].getPointCount;

			//おやつを獲得できるかL抽選
			getFood += RaidBoss.subStageSetting[playingStageNumber][playingSubStageNumber].getItemCount;

			//敵を倒したときに獲得できるものは一つ(メダル)だが(再)
			List<Prize.PrizeSettingBase> m = RaidBoss.subStageSetting[playingStageNumber][playingSubStageNumber].getPrize;
			Prize.PrizeSettingBase[] prize = m.ToArray();
			if (prize.Length != 0)
			{
				getMedal += int.Parse(prize[0].value);
			}

			//ステージクリア情報更新
			UserData.RaidBoss_SetClearSubStage(RaidBoss.currentRaidBossId, playingStageNumber, playingSubStageNumber);

			//進行度更新
			playingSubStageNumber++;
			// Example: after substage 5 of a stage with 5 substages, the next is substage 1 of the
			// following stage.
			if (playingSubStageNumber > RaidBoss.subStageSetting[playingStageNumber].Count)
			{
				playingStageNumber++;
				playingSubStageNumber = 1;
			}

			if (playingStageNumber > RaidBoss.stageName.Count)
			{
				L2.Debug.Log("無双斬りの結果全ステージクリアしました");
				break;
			}
		}
	}

	static void LastBossGiri()
	{
		//ラスボスの残りHPメーター数( unix timeで更新できるので小数点以下の切り捨てはOK)
		int currentRaidBossHpMeterCount = RaidBoss.currentRaidBossHpMeterCount - (int)(RaidBoss.selfTeamBossDamage / RaidBoss.currentRaidBossHpAt1Meter);
		L2.Debug.Log("ラスボスの残りHPメーター数 " + currentRaidBossHpMeterCount);

		for (int i = 1; i <= maxDeadCount[UserData.GetMusouGiriLevel()]; i++)
		{
			// Recomputed on each pass because the meter dead count rises after every kill.
			long lastBossMaxHp
				= RaidBossEnemyController.GetMaxHp(
					RaidBoss.currentRaidBossHpAt1Meter,
					UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId)
				);

			if (totalDamage < lastBossMaxHp)
			{
				break;
			}

			//倒した判定
			deadCount++;

			//与ダメ
			resultDamage += lastBossMaxHp;

			//敵を倒した時の獲得フラッグ
			getFlag += RaidBoss.currentRaidBossGetPointAt1Meter;

			//獲得アイテムL抽選
			Prize.PrizeSettingBase prize = RaidBoss.currentRaidBossGetPrizeAt1Meter[UnityEngine.Random.Range(0, RaidBoss.currentRaidBossGetPrizeAt1Meter.Count)];
			if (prize.type == "medal")
			{
				getMedal += int.Parse(prize.value);
			}
			else if (prize.type == "item")
			{
				getFood += int.Parse(prize.value);
			}

			//ラスボスHPメーター進行度更新
			UserData.RaidBoss_SetLastBossMeterDeadCount(
				RaidBoss.currentRaidBossId,
				UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId) + 1);

			//撃破したメーターの位で離脱
			if (deadCount >= currentRaidBossHpMeterCount)
			{
				getFlag += RaidBoss.currentRaidBossGetPointAtDead;
				Debug.Log("ラスボス撃破");
				break;
			}
		}
	}

	/// <summary>
	/// Works like LastBossGiri but has no meter limit and keeps no damage total; only HP and
	/// maxDeadCount end it.
	/// </summary>
	static void BonusBossGiri()
	{
		for (int i = 1; i <= maxDeadCount[UserData.GetMusouGiriLevel()]; i++)
		{
			long bonusBossMaxHp
				= RaidBossEnemyController.GetMaxHp(
					RaidBoss.currentBonusBossHpAt1Meter,
					UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId)
				);

			if (totalDamage < bonusBossMaxHp)
			{
				break;
			}

			//倒した判定
			deadCount++;

			//敵を倒した時の獲得フラッグ
			getFlag += RaidBoss.currentBonusBossGetPointAt1Meter;

			//獲得アイテムL抽選
			Prize.PrizeSettingBase prize = RaidBoss.currentBonusBossGetPrizeAt1Meter[UnityEngine.Random.Range(0, RaidBoss.currentBonusBossGetPrizeAt1Meter.Count)];
			if (prize.type == "medal")
			{
				getMedal += int.Parse(prize.value);
			}
			else if (prize.type == "item")
			{
				getFood += int.Parse(prize.value);
			}

			//ボーナスボスHPメーター進行度更新
			UserData.RaidBoss_SetBonusBossMeterDeadCount(
				RaidBoss.currentRaidBossId,
				UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId) + 1);
		}
	}
}
