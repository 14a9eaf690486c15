/*
 * Runs one raid battle against a chain of enemies, either along numbered march stages or on a
 * field time table, as chosen by fieldMode. Initialize wires the layout components. BattleStart
 * then picks the starting position from saved clear counts, builds the first enemy through
 * GetEnemyData and hands off to BattleReStart, whose start animation turns on the timer and battle
 * flags. Update counts the time limit down, while kills arrive through EnemyDead or the
 * special-attack path; both advance the shared static counters and ask GetEnemyData for the next
 * enemy. Rewards gathered by ItemGet, FlagGet and MedalGet are paid out only after
 * SendBattleResult's server call succeeds, and BattleEnd then changes scene.
 */
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using c = com.dornetro.unityLibraries.L2.Control;
using Debug = com.dornetro.unityLibraries.L2.Debug;
using UnityEngine;

public class RaidBoss2BattleManager : L2_MonoBehaviour
{
	/// <summary>
	/// Delay in seconds, keyed by whether the next enemy is a boss, before NextEnemy restarts the
	/// time limit: 1.5 for a boss, 0.06 otherwise.
	/// </summary>
	private static Dictionary<bool, float> enemyAppearanceWait = new Dictionary<bool, float>
	{
		{false, 0.06f},
		{true, 1.5f},
	};

	//コンポーネント
	public static L2_LayoutController layout = null;
	public static RaidBoss2GirlManager girlManager = null;
	public static RaidBoss2EnemyController enemyController = null;

	//行軍か、ステージか？
	public static string fieldMode = "March";//1～7でステージをクリア（マーチステージ）して、ステージ（フィールド）に流れる

	//マーチステージモード時
	public static int playingMarchStageNumber = 0;//進行中のマーチステージ
	public static int playingMarchClearEnemyCount = 0;//同・撃破数カウンター

	//ステージモード時
	public static int playingTimeTableNumber = 0;//1～4
	public static int playingFieldClearEnemyCount = 0;//進行中のフィールドでの撃破数カウンター
	/// <summary>
	/// Shows the last-boss level, and is displayed in place of the stage name while nowLastBoss is
	/// set.
	/// </summary>
	private static ImageNumber2 lastBossLevelImageNumber = null;
	/// <summary>
	/// Set by GetEnemyData when a last boss is built and cleared only in Initialize, so once set,
	/// every later enemy in the session skips the death and appearance animations in EnemyDead and
	/// NextEnemy.
	/// </summary>
	private static bool nowLastBoss = false;
	/// <summary>
	/// Percentage added to last-boss HP for each level above 1, compounded; 1 means +1% per level.
	/// </summary>
	private static float lastBossHpUpParcentage = 1f;
	private static int nowLastLevel = 0;

	//共通
	public static RaidBoss2.BattleFieldSetting battleFieldSetting = null;
	/// <summary>
	/// Backing flag for enableBattleProgress; turned on by the start animation and by NextEnemy,
	/// and off on a kill, at time-up and on a full clear.
	/// </summary>
	static private bool _enableBattleProgress = false;
	/// <summary>
	/// Gates the countdown in Update and whether a special attack may fire.
	/// </summary>
	static private bool _enableTimeProgress = false;
	/// <summary>
	/// Set while a special attack is being resolved so that a second one cannot start; it is
	/// cleared from the effect callbacks.
	/// </summary>
	private static bool _specialAttacking = false;
	private static ImageNumber2 timeLimitImage = null;
	/// <summary>
	/// Seconds per attempt; copied into restTimeLimit by Initialize and BattleReStart.
	/// </summary>
	private static float timeLimitSetting = 10f;
	private static float restTimeLimit = 0f;
	/// <summary>
	/// Once set, Update stops, enableBattleProgress reads false and pending special-attack damage
	/// callbacks return early; only BattleReStart resets it.
	/// </summary>
	private static bool timeUpFlag = false;
	/// <summary>
	/// Rewards picked up during the current attempt, mapping item id to count; BattleReStart
	/// recreates it, so ItemGet needs BattleReStart to have run first.
	/// </summary>
	private static Dictionary<int, int> totalGetItem;
	private static int totalGetFlag = 0;
	private static int totalGetMedal = 0;
	/// <summary>
	/// The stage name, background and BGM last applied. GetEnemyData compares against these so the
	/// texture is reloaded and the music restarted only when they change; BattleStart clears them
	/// to force a refresh.
	/// </summary>
	private static string viewingStageName;
	private static string viewingBackgroundImage;
	private static string playingBGM;
	/// <summary>
	/// False until the first kill of this battle; while it is false, GetEnemyData reuses the enemy
	/// image saved at time-up so the same enemy reappears.
	/// </summary>
	private static bool isFirstEnemyDead = false;

	/// <summary>
	/// Time-up overrides the backing flag, so battle actions stay off after the clock runs out
	/// until BattleReStart clears timeUpFlag.
	/// </summary>
	public static bool enableBattleProgress
	{
		get
		{
			if (timeUpFlag == true) return false;
			else return _enableBattleProgress;
		}
	}
	public static bool specialAttacking
	{
		get{ return _specialAttacking; }
	}

	/// <summary>
	/// Wires the layout children to the girl and enemy controllers once per instance. The static
	/// layout must be assigned before this runs, and the guard makes later calls return without
	/// doing anything.
	/// </summary>
	public void Initialize()
	{
		if(isInitialized == true) return;

		RaidBoss2GirlController.baseObject = layout.Find("Girls/GirlBase");
		RaidBoss2GirlController.parentTransform = layout.FindTransform("Girls/GirlParent");
		// The template is hidden after it is registered as the base object for spawned girls.
		layout.Hide("Girls/GirlBase");

		girlManager = layout.Find("Girls").GetComponent<RaidBoss2GirlManager>();
		girlManager.Initialize();

		enemyController = layout.Find("Enemy").GetComponent<RaidBoss2EnemyController>();
		enemyController.Reset();
		RaidBoss2EnemyController.hpMeterTF = layout.FindTransform("UI/EnemyHPMeter/Sizer");
		
		timeLimitImage = layout.Find("UI/TimeLimit/Count").GetComponent<ImageNumber2>();
		restTimeLimit = timeLimitSetting;
		// Shows the full limit, for example 10 with the default setting.
		timeLimitImage.SetNumber((long)restTimeLimit);
		
		lastBossLevelImageNumber = layout.Find("UI/EnemyLevel/Count").GetComponent<ImageNumber2>();
		nowLastBoss = false;
		isInitialized = true;
	}

	//=================================================================
	//更新
	//=================================================================
	private void Update()
	{
		// Nothing ticks after time-up or while the timer is paused, such as during the start
		// animation or between enemies.
		if (timeUpFlag == true) return;
		if (_enableTimeProgress == false) return;
		
		UpdateTimeLimit();

		if (enableBattleProgress == false) return;
	}

	//=================================================================
	//バトル開始
	//=================================================================
	public void BattleStart()
	{
		// Clearing these makes the first GetEnemyData call load the background and start the BGM.
		viewingStageName = string.Empty;
		viewingBackgroundImage = string.Empty;
		playingBGM = string.Empty;
		isFirstEnemyDead = false;

		if (fieldMode == "March")
		{
			layout.Hide("UI/EnemyLevel");
			// March battles use time table 0, which also keys the saved damage stock for march.
			playingTimeTableNumber = 0;

			playingMarchStageNumber = 0;
			playingMarchClearEnemyCount = 0;
			// Picks the first stage, counting from 1, whose saved clear count is below its enemy
			// total, and resumes its counter there. Example: totals {1:10, 2:20} with saved counts
			// 10 and 3 resume at stage 2 with 3 cleared. If every stage is full, the stage number
			// stays 0.
			for (int stage = 1; stage <= RaidBoss2.marchStageTotalEnemyCount.Count; stage++)
			{
				int rest = RaidBoss2.marchStageTotalEnemyCount[stage] - UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId, stage);
				if (rest <= 0) continue;
				playingMarchStageNumber = stage;
				playingMarchClearEnemyCount = UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId, stage);
				break;
			}
		}
		else if (fieldMode == "Field")
		{
			//特定コーションごとにキャンペーンポップアップを起動（プレイ回数が）
			UserData.SetExCharaPopupCount("20160429Layout_RaidBoss2", UserData.GetExCharaPopupCount("20160429Layout_RaidBoss2") + 1);
			int cnt = UserData.GetExCharaPopupCount("20160429Layout_RaidBoss2");
			// Sets the campaign popup flag on the 1st, 5th and 10th field battle, then on every
			// tenth one up to the 50th.
			switch(cnt)
			{
				case 1:
				case 5:
				case 10:
				case 20:
				case 30:
				case 40:
				case 50:
					Layout_RaidBoss2Field.viewExCharaCampaignPopup = true;
				break;
			}
			
			// Field mode needs playingTimeTableNumber to be set before BattleStart; it selects
			// both the field setting and the saved clear count.
			battleFieldSetting = RaidBoss2.GetTimeTableDetail(playingTimeTableNumber);

			playingFieldClearEnemyCount = UserData.RaidBoss2_GetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, playingTimeTableNumber);
			UserData.SetBattledField(DailyMission.missionDate, playingTimeTableNumber);
		}
		
		// Leftover damage saved for this boss and time table is applied to the first enemy, so a
		// partly damaged enemy resumes where it was left.
		enemyController.SetEnemy(GetEnemyData(), UserData.RaidBoss2_GetDamageStock(RaidBoss2.currentRaidBossId, playingTimeTableNumber));
		enemyController.DirectAppearance();
		DailyMission.UpResultIfNeed("RaidBossBattleCount", string.Empty, 1);
		
		// Shared tail with a continue: it resets the clock and the reward list and plays the start
		// animation.
		BattleReStart();
	}

	//=================================================================
	//コンテニューした場合は、リトライで再度呼ばれる
	//=================================================================
	public void BattleReStart()
	{
		//時間切れの表示を非表示に
		layout.Hide("UI/TimeUp");

		//時間
		restTimeLimit = timeLimitSetting;
		// Clearing this lets Update and enableBattleProgress work again after a time-up.
		timeUpFlag = false;

		//報酬リストを初期化
		totalGetItem = new Dictionary<int, int>();
		totalGetFlag = 0;
		totalGetMedal = 0;

		//必殺技ゲージを空に
		Layout_RaidBoss2Battle.specialAttackMeterManager.UnLockRaibBoss2SpecialAttack();
		Layout_RaidBoss2Battle.specialAttackMeterManager.ForceMeterMax();

		// The battle and timer flags come on only when this animation ends, so the attempt stays
		// idle until then.
		BattleStartAnimation();

		_specialAttacking = false;

		if (Debug.isEnableDebug == true)
		{
			// Debug builds show the kill counter for the current mode.
			Layout_RaidBoss2Battle.debugDeadCount.text = ((fieldMode == "March") ? playingMarchClearEnemyCount : playingFieldClearEnemyCount) + "体撃破";
		}

	}

	/// <summary>
	/// Called from Update each frame while the timer runs, counting down by the frame time.
	/// </summary>
	public void UpdateTimeLimit()
	{
		restTimeLimit -= Time.deltaTime;
		
		// Locks special attacks once the remaining time reaches the lock threshold; checking the
		// lock flag first makes this happen once per attempt.
		if(SpecialAttackMeterManager.isRaibBoss2SpecialAttackLock == false && restTimeLimit <= SpecialAttackMeterManager.raibBoss2SpecialAttackLockTime)
		{
			Layout_RaidBoss2Battle.specialAttackMeterManager.LockRaibBoss2SpecialAttack();
		}

		// Time-up stops both progress flags, sets timeUpFlag and flicks away the remaining drops.
		// After 0.9 s it sends the result, and only on success is the time-up panel shown and the
		// current enemy's image saved, so the next battle opens on the same enemy.
		if(restTimeLimit <= 0f)
		{
			timeLimitImage.SetNumber(0);
			_enableTimeProgress = false;
			_enableBattleProgress = false;
			timeUpFlag = true;
			
			AutoSwipe();
			
			AddWaitTask("UpdateTimeLimit_wait", 0.9f, null, ()=>
			{
				SendBattleResult(()=>
				{
					layout.Show("UI/TimeUp");

					//敵の画像を取っておきます
					UserData.RaidBoss2_SetBattlingEnemyImage(RaidBoss2.currentRaidBossId, playingTimeTableNumber, enemyImageFileName);
				});
			});
		}
		else
		{
			// Rounds up for display: 9.2 s left shows 10 and 0.3 s shows 1, so 0 appears only at
			// time-up.
			timeLimitImage.SetNumber((long)(restTimeLimit + 1));
		}
	}

	private bool isInitialized = false;

	/// <summary>
	/// Image of the enemy most recently built by GetEnemyData, saved at time-up.
	/// </summary>
	private static string enemyImageFileName;

	//=================================================================
	//敵のデータをゲットする
	//=================================================================
	public static RaidBoss2.EnemySettingBase GetEnemyData(bool musougiriMode = false)
	{
		// Builds the enemy at the current counter position and, unless musougiriMode is set,
		// updates the stage label, background and BGM. Each call also advances the saved
		// fractional reward stock, so two calls for one enemy advance it twice; the special-attack
		// loop restores the stock when it discards a generated enemy.
		RaidBoss2.EnemySettingBase enemyData = new RaidBoss2.EnemySettingBase();

		if (fieldMode == "March")
		{
			//現在進行中のマーチステージの進行回数カウントからどの敵を撃破中なのかを取得する
			int count = playingMarchClearEnemyCount;
			int list = 0;
			int step = 0;
			// Walks the stage's per-group enemy counts to find the group (list) holding the
			// current enemy and its position within that group (step). Example: counts {3,5} with
			// 4 cleared: after subtracting 3, 1 remains, so list becomes 1; subtracting 5 goes
			// negative with step 1, making this the second enemy of group 1.
			foreach (int i in RaidBoss2.marchStageEnemyCount[playingMarchStageNumber])
			{
				step = count;
				count = count - i;
				if (count < 0) break;
				list++;
			}

			enemyData.isBoss = RaidBoss2.marchStageIsBoss[playingMarchStageNumber][list];

			// Before the first kill of this battle, the image saved at time-up under key 0 is
			// reused.
			if(isFirstEnemyDead == false)
			{
				enemyData.imageFileName = UserData.RaidBoss2_GetBattlingEnemyImage(RaidBoss2.currentRaidBossId, 0);
			}
			else
			{
				enemyData.imageFileName = string.Empty;
			}

			if (enemyData.imageFileName == string.Empty || enemyData.imageFileName == null)
			{
				// Otherwise a random image is taken from the group's list.
				enemyData.imageFileName = 
					RaidBoss2.marchStageEnemyImageFileName[playingMarchStageNumber][list]
					[Random.Range(0, RaidBoss2.marchStageEnemyImageFileName[playingMarchStageNumber][list].Count)];
			}

			enemyData.hp = RaidBoss2.marchStageBaseHp	[playingMarchStageNumber][list];
			// HP grows linearly within a group as base plus up times step; for example, base 100
			// and up 20 give the third enemy (step 2) 140.
			enemyData.hp += RaidBoss2.marchStageUpHp	[playingMarchStageNumber][list] * step;

			//settingFlag,settingItem,settingMedalの成分が1つの敵にまるっと含まれるように調整する（設定値は敵１体あたりの値で設定している）
			float flag = RaidBoss2.marchStageTotalFlag[playingMarchStageNumber][list] / RaidBoss2.marchStageEnemyCount[playingMarchStageNumber][list];
			float item = RaidBoss2.marchStageTotalItem[playingMarchStageNumber][list] / RaidBoss2.marchStageEnemyCount[playingMarchStageNumber][list];
			float medal = RaidBoss2.marchStageTotalMedal[playingMarchStageNumber][list] / RaidBoss2.marchStageEnemyCount[playingMarchStageNumber][list];

			// Fractions carry over between enemies through a saved stock: the integer part is
			// awarded and the remainder is stored. Example: a share of 0.4 on a stock of 0.8 gives
			// 1.2, so this enemy drops 1 and 0.2 is kept.
			float flagStock = UserData.RaidBoss2_GetFlagFloatStock(0) + flag;
			float itemStock = UserData.RaidBoss2_GetItemFloatStock(0) + item;
			float medalStock = UserData.RaidBoss2_GetMedalFloatStock(0) + medal;

			enemyData.getFlagCount		= (int)flagStock;
			enemyData.getItemCount		= (int)itemStock;
			enemyData.getMedalCount		= (int)medalStock;

			UserData.RaidBoss2_SetFlagFloatStock(flagStock % 1f, 0);
			UserData.RaidBoss2_SetItemFloatStock(itemStock % 1f, 0);
			UserData.RaidBoss2_SetMedalFloatStock(medalStock % 1f, 0);

			// The special-attack loop passes true so that generated enemies leave the screen
			// unchanged.
			if (musougiriMode == false)
			{
				viewingStageName = RaidBoss2.marchStageName[playingMarchStageNumber];
				// The ST number is the 1-based position within the stage.
				layout.FindUILabel("UI/StageName").text = viewingStageName + " ST" + (playingMarchClearEnemyCount + 1);
				
				if (viewingBackgroundImage != RaidBoss2.marchStageBackGroundImage[playingMarchStageNumber])
				{
					viewingBackgroundImage = RaidBoss2.marchStageBackGroundImage[playingMarchStageNumber];
					layout.Find("BackgroundImage").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load(viewingBackgroundImage, typeof(Texture2D)) as Texture2D;
				}
				
				if (playingBGM != RaidBoss2.marchStageBGM[playingMarchStageNumber])
				{
					playingBGM = RaidBoss2.marchStageBGM[playingMarchStageNumber];
					Sound.PlayBGM(playingBGM, 0.4f);
				}
			}
		}
		else if (fieldMode == "Field")
		{
			//現在進行中のフィールドの撃破数カウントからどの敵を撃破中なのかを取得する
			int count = playingFieldClearEnemyCount;
			// Same walk as in march, but list starts at -1 and is incremented before the break
			// test, which gives the same result for counts in range. Past the last group the loop
			// ends without breaking, leaving list on the last group and step as the leftover
			// count, so HP keeps rising there. Example: counts {3,5} with 10 cleared give list 1
			// and step 7.
			int list = -1;
			int step = 0;
			foreach (int i in battleFieldSetting.fieldStageEnemyCount)
			{
				step = count;
				count = count - i;
				list++;
				if (count < 0) break;
			}

			enemyData.isBoss = battleFieldSetting.fieldStageIsBoss[list];

			// Last-boss status comes from the time table and counter, not from the group.
			enemyData.isLastBoss = RaidBoss2.IsLastBoss(playingTimeTableNumber, playingFieldClearEnemyCount);

			if(isFirstEnemyDead == false)
			{
				enemyData.imageFileName = UserData.RaidBoss2_GetBattlingEnemyImage(RaidBoss2.currentRaidBossId, playingTimeTableNumber);
			}
			else
			{
				enemyData.imageFileName = string.Empty;
			}
			

			if (enemyData.imageFileName == string.Empty || enemyData.imageFileName == null)
			{
				if (enemyData.isLastBoss == true)
				{
					enemyData.imageFileName = battleFieldSetting.fieldLastBossImageFileName;
				}
				else if (enemyData.isBoss == true)
				{
					enemyData.imageFileName = 
							battleFieldSetting.fieldStageBossImageFileName[Random.Range(0, battleFieldSetting.fieldStageBossImageFileName.Count)];
				}
				else
				{
					enemyData.imageFileName = 
							battleFieldSetting.fieldStageEnemyImageFileName[Random.Range(0, battleFieldSetting.fieldStageEnemyImageFileName.Count)];
				}
			}

			enemyData.hp = battleFieldSetting.fieldStageBaseHp[list];
			// Last bosses skip the per-step increase; their HP compounds by level instead.
			if(enemyData.isLastBoss == false)
			{
				enemyData.hp += battleFieldSetting.fieldStageUpHp[list] * step;
			}
			else
			{
				nowLastBoss = true;
				nowLastLevel = RaidBoss2.GetLastBossLevel(playingTimeTableNumber, playingFieldClearEnemyCount);
				// Applies lastBossHpUpParcentage once for each level above 1, truncating each
				// time: base 1000 at level 3 becomes 1010, then 1020. HP is capped at
				// 999999999999999999, and the loop stops there.
				for (int i = 1; i < nowLastLevel; i++)
				{
					enemyData.hp += (long)((double)enemyData.hp * (double)(lastBossHpUpParcentage / 100f));
					if (enemyData.hp > 999999999999999999L)
					{
						enemyData.hp = 999999999999999999L;
						break;
					}
				}
			}

			//settingFlag,settingItem,settingMedalの成分が1つの敵にまるっと含まれるように調整する（設定値は敵１体あたりの値で設定している）
			float flag =	battleFieldSetting.fieldStageTotalFlag[list] / battleFieldSetting.fieldStageEnemyCount[list];
			float item =	battleFieldSetting.fieldStageTotalItem[list] / battleFieldSetting.fieldStageEnemyCount[list];
			float medal =	battleFieldSetting.fieldStageTotalMedal[list] / battleFieldSetting.fieldStageEnemyCount[list];

			float flagStock = UserData.RaidBoss2_GetFlagFloatStock(playingTimeTableNumber) + flag;
			float itemStock = UserData.RaidBoss2_GetItemFloatStock(playingTimeTableNumber) + item;
			float medalStock = UserData.RaidBoss2_GetMedalFloatStock(playingTimeTableNumber) + medal;

			enemyData.getFlagCount		= (int)flagStock;
			enemyData.getItemCount		= (int)itemStock;
			enemyData.getMedalCount		= (int)medalStock;

			UserData.RaidBoss2_SetFlagFloatStock(flagStock % 1f, playingTimeTableNumber);
			UserData.RaidBoss2_SetItemFloatStock(itemStock % 1f, playingTimeTableNumber);
			UserData.RaidBoss2_SetMedalFloatStock(medalStock % 1f, playingTimeTableNumber);

			if (musougiriMode == false)
			{
				viewingStageName = battleFieldSetting.fieldStageName;
				layout.FindUILabel("UI/StageName").text = viewingStageName + " ST" + (playingFieldClearEnemyCount + 1);
				
				if (viewingBackgroundImage != battleFieldSetting.fieldStageBackGroundImage)
				{
					viewingBackgroundImage = battleFieldSetting.fieldStageBackGroundImage;
					layout.Find("BackgroundImage").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load(viewingBackgroundImage, typeof(Texture2D)) as Texture2D;
				}
				
				if (playingBGM != battleFieldSetting.fieldStageBGM)
				{
					playingBGM = battleFieldSetting.fieldStageBGM;
					Sound.PlayBGM(playingBGM, 0.4f);
				}

				// The level panel replaces the stage name while a last boss is active.
				if(nowLastBoss == false)
				{
					layout.Hide("UI/EnemyLevel");
					layout.Show("UI/StageName");
				}
				else
				{
					lastBossLevelImageNumber.SetNumber(nowLastLevel);
					layout.Show("UI/EnemyLevel");
					layout.Hide("UI/StageName");
				}
			}
		}

		// Remembered so that time-up can save the current enemy's image.
		enemyImageFileName = enemyData.imageFileName;
		return enemyData;
	}

	//=================================================================
	//アイテムを手に入れ、報酬リストに追加する
	//（報酬リストは勝利時、または敗北決定時に手に入れたという過程の上でユーザーに配布されます）
	//=================================================================
	public static void ItemGet(int itemId, int getCount = 1)
	{
		// totalGetItem must have been created by BattleReStart; amounts add up per item id.
		if(totalGetItem.ContainsKey(itemId) == false)
		{
			totalGetItem[itemId] = 0;
		}
		
		totalGetItem[itemId] += getCount;
	}

	//=================================================================
	//フラグを手に入れ、報酬リストに追加する
	//（報酬リストは勝利時、または敗北決定時に手に入れたという過程の上でユーザーに配布されます）
	//=================================================================
	public static void FlagGet(int getCount = 1)
	{
		totalGetFlag += getCount;
	}

	//=================================================================
	//メダルを手に入れ、報酬リストに追加する
	//（報酬リストは勝利時、または敗北決定時に手に入れたという過程の上でユーザーに配布されます）
	//=================================================================
	public static void MedalGet(int getCount = 1)
	{
		totalGetMedal += getCount;
	}

	//=================================================================
	//イベントで敵が死んだ時
	//=================================================================
	public void EnemyDead()
	{
		// Marks the first kill, so later enemies no longer reuse the saved time-up image.
		isFirstEnemyDead = true;
		UserData.RaidBoss_SetClearSubStage(RaidBoss.currentRaidBossId, 1, 1);
		UserData.RaidBoss_SetClearSubStage(RaidBoss2.currentRaidBossId, 1, 1);
		// Both flags stay off until NextEnemy brings in the next enemy.
		_enableBattleProgress = false;
		_enableTimeProgress = false;
		
		// The dead enemy's saved leftover damage is cleared so it is not applied again.
		UserData.RaidBoss2_ResetDamageStock(RaidBoss2.currentRaidBossId, playingTimeTableNumber);
		
		enemyController.PrizeFall();
		// Last bosses skip the death animation and move straight to NextEnemy.
		if(nowLastBoss == false)
		{
			enemyController.DeadAction(()=>
			{
				NextEnemy();
			});
		}
		else
		{
			NextEnemy();
		}
	}

	//=================================================================
	//次の敵
	//=================================================================
	private void NextEnemy()
	{
		// Advances the counter; in march it rolls over to the next stage when the stage total is
		// reached, so with a total of 10 the tenth kill moves on to the next stage with the
		// counter at 0.
		if (fieldMode == "March")
		{
			playingMarchClearEnemyCount++;
			if (playingMarchClearEnemyCount >= RaidBoss2.marchStageTotalEnemyCount[playingMarchStageNumber])
			{
				playingMarchStageNumber++;
				playingMarchClearEnemyCount = 0;
			}
			// Past the last stage, the battle ends as an all-clear: drops are flicked away, and
			// the clear panel shows once the result has been sent.
			if (playingMarchStageNumber > RaidBoss2.marchStageTotalEnemyCount.Count)
			{
				_enableBattleProgress = false;
				AutoSwipe();
				SendBattleResult(()=>
				{
					layout.Show("UI/AllStageClear");
				});
				return;
			}
		}
		else if (fieldMode == "Field")
		{
			playingFieldClearEnemyCount++;
		}
		
		// Read before GetEnemyData, which may set nowLastBoss, so the branch follows the state
		// before the new enemy was built.
		bool isLastBossOld = nowLastBoss;
		RaidBoss2.EnemySettingBase nextEnemyData = GetEnemyData();
		// New enemies start with no stored damage.
		enemyController.SetEnemy(nextEnemyData, 0);
		if(isLastBossOld == false)
		{
			// The timer restarts after the appearance delay, while battle input waits for the
			// appearance animation and stays off if time ran out in the meantime.
			AddWaitTask("EnemyDeadWait", enemyAppearanceWait[nextEnemyData.isBoss], null, ()=>
			{
				_enableTimeProgress = true;
			});
			enemyController.AppearanceAction(()=>
			{
				//タイムアップしてからの4000ダメ演出時は戦闘フラグを返さない
				if(timeUpFlag == false)
				{
					_enableBattleProgress = true;
				}
			});
		}
		else
		{
			// In the last-boss chain both flags come back at once, with no appearance delay.
			_enableTimeProgress = true;
			_enableBattleProgress = true;
		}
		
		if (Debug.isEnableDebug == true)
		{
			Layout_RaidBoss2Battle.debugDeadCount.text = ((fieldMode == "March") ? playingMarchClearEnemyCount : playingFieldClearEnemyCount) + "体撃破";
		}
	}
	
	//=================================================================
	//戦闘終了時、アイテムを飛ばす方向に流す
	//=================================================================
	private void AutoSwipe()
	{
		// Schedules each active item and item box, and every flag and medal instance, to be
		// flicked after a random delay of 0.1 to 0.5; count gives each task a distinct name.
		RaidBoss2FallItemController[] itemArray = RaidBoss2FallItemController.GetInstances();
		int count = 0;
		foreach (RaidBoss2FallItemController fallItem in itemArray)
		{
			if(fallItem.GO.activeSelf == false) continue;
			count++;
			// Per-iteration copy captured by the closure.
			RaidBoss2FallItemController Value_copy = fallItem;
			AddAnimationTask("Animation" + count, Random.Range(0.1f, 0.5f), 0, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, null, ()=>
			{
				Value_copy.Flic(true);
			});
		}

		RaidBoss2FallItemBoxController[] itemBoxArray = RaidBoss2FallItemBoxController.GetInstances();
		foreach (RaidBoss2FallItemBoxController fallItemBox in itemBoxArray)
		{
			if(fallItemBox.GO.activeSelf == false) continue;
			count++;
			RaidBoss2FallItemBoxController Value_copy = fallItemBox;
			AddAnimationTask("Animation" + count, Random.Range(0.1f, 0.5f), 0, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, null, ()=>
			{
				Value_copy.Flic();
			});
		}

		RaidBoss2FallFlagController[] flagArray = RaidBoss2FallFlagController.GetInstances();
		foreach (RaidBoss2FallFlagController fallFlag in flagArray)
		{
			count++;
			RaidBoss2FallFlagController Value_copy = fallFlag;
			AddAnimationTask("Animation" + count, Random.Range(0.1f, 0.5f), 0, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, null, ()=>
			{
				Value_copy.Flic(true);
			});
		}


		RaidBoss2FallMedalController[] medalArray = RaidBoss2FallMedalController.GetInstances();
		foreach (RaidBoss2FallMedalController fallMedal in medalArray)
		{
			count++;
			RaidBoss2FallMedalController Value_copy = fallMedal;
			AddAnimationTask("Animation" + count, Random.Range(0.1f, 0.5f), 0, 0, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, null, ()=>
			{
				Value_copy.Flic(true);
			});
		}
	}

	//=================================================================
	//撃破数をサーバに飛ばし、UserData.RaidBoss2_SetPlayingMarchStageも書き換える
	//=================================================================
	private static void SendBattleResult(System.Action successAction)
	{
		// Sends the kill counter for the current mode, credits flags to selfFlag and logs the
		// count in playLog before the request. Items, medals and saved progress are applied only
		// in the success callback, after which successAction runs.
		int lastStoryNumber;
		int clearEnemyCount;
		if (fieldMode == "March")
		{
			// March stages are offset by 100000 so their playLog entries stay apart from the field
			// time-table numbers.
			lastStoryNumber = playingMarchStageNumber + 100000;
			clearEnemyCount = playingMarchClearEnemyCount;
		}
		else
		{
			lastStoryNumber = playingTimeTableNumber;
			clearEnemyCount = playingFieldClearEnemyCount;
		}

		RaidBoss2.selfFlag += totalGetFlag;
		RaidBoss2.playLog[lastStoryNumber] = clearEnemyCount;
		RaidBoss2.SendResult(lastStoryNumber, totalGetFlag, clearEnemyCount, () =>
		{
			//報酬リストの配布
			foreach (KeyValuePair<int, int> item in totalGetItem)
			{
				UserData.UpFoodItemCount(item.Key, item.Value);
			}
			UserData.UpMedalCount(totalGetMedal);

			//クリアステージ数を更新する
			if (fieldMode == "March")
			{
				UserData.RaidBoss2_SetPlayingMarchStage(RaidBoss2.currentRaidBossId, playingMarchStageNumber, playingMarchClearEnemyCount);
			}
			else if (fieldMode == "Field")
			{
				UserData.RaidBoss2_SetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, playingTimeTableNumber, playingFieldClearEnemyCount);
			}
			// Persists after all the writes and before the caller's action.
			com.dornetro.unityLibraries.L2.RaidPlayerPrefs.Write();
			successAction();
		});
	}
	
	//=================================================================
	//バトル終了
	//=================================================================
	public static void BattleEnd()
	{
		// After a full march clear the stage number exceeds the stage count, so the player moves
		// on to the field; otherwise they return to the march screen.
		if (fieldMode == "March")
		{
			if (playingMarchStageNumber > RaidBoss2.marchStageTotalEnemyCount.Count)
			{
				c.ChangeScene("RaidBoss2Scene", "Layout_RaidBoss2Field", true);
			}
			else
			{
				c.ChangeScene("RaidBoss2Scene", "Layout_RaidBoss2March", true);
			}
		}
		else
		{
			c.ChangeScene("RaidBoss2Scene", "Layout_RaidBoss2Field", true);
		}
	}

	//=================================================================
	//必殺技
	//=================================================================
	public void SpecialAttackFire(int battleMenberIndex, SpecialAttackManager specialAttackManager)
	{
		// Allowed only while the timer runs, before time-up, and when no other special attack is
		// resolving.
		if (_enableTimeProgress == false) return;
		if (timeUpFlag == true) return;
		if (_specialAttacking == true) return;
		_specialAttacking = true;
		SpecialAttack.SpecialAttackResult result = girlManager.SpecialAttackFire(battleMenberIndex);
		Debug.Log(battleMenberIndex + "の必殺技発動 " + "totalDamage:" + result.totalDamage + " maxDeadEnemyCount:" + result.maxDeadEnemyCount);
		SpecialAttackResult(new int[]{battleMenberIndex}, specialAttackManager, result);
	}
	public void SpecialAttackFire_AllMember(int[] memberList, SpecialAttackManager specialAttackManager)
	{
		if (_enableTimeProgress == false) return;
		if (timeUpFlag == true) return;
		if (_specialAttacking == true) return;
		_specialAttacking = true;
		SpecialAttack.SpecialAttackResult result = girlManager.SpecialAttackFire_AllMember(memberList);
		Debug.Log("全員の必殺技発動 " + "totalDamage:" + result.totalDamage + " maxDeadEnemyCount:" + result.maxDeadEnemyCount);
		SpecialAttackResult(memberList, specialAttackManager, result);
	}
	
	/// <summary>
	/// Compares total damage with the enemy's remaining HP: lower damage is applied as a plain hit
	/// when the effect lands, otherwise the kill chain below runs.
	/// </summary>
	private void SpecialAttackResult(int[] memberList, SpecialAttackManager specialAttackManager, SpecialAttack.SpecialAttackResult result)
	{
		if (result.totalDamage < enemyController.GetHp())
		{
			specialAttackManager.StartSpecialAttackEffect(
				()=>
				{
					// A time-up during the effect drops the damage.
					if(timeUpFlag == true) return;
					
					enemyController.Damage(result.totalDamage);
					enemyController.DamageAction();
					
					DamageTextController.SetNewStart(result.totalDamage, new Vector3(300, 0, 0), 0);
					SetGirlSpecialAttackNextTime(memberList);
					_specialAttacking = false;
				}, ()=> {_specialAttacking = false;}, ()=>
				{
				});
		}
		else
		{
			specialAttackManager.StartSpecialAttackEffect(()=>
				{
					if(timeUpFlag == true) return;
					
					Debug.Log("何匹か倒せました");
					long total = result.totalDamage;
					int deadCount = 0;
					
					// Rewards add up as floats over every enemy killed and are cast to int on
					// payout.
					float getFlag = 0;
					float getMedal = 0;
					float getFood = 0;
					bool allClear = false;
					
					// The current enemy's death plays after 0.3 s, while the chain below is
					// computed at once.
					AddWaitTask("DeadForSpecialAttack", 0.3f, 
						()=>{},
						()=>{
							enemyController.DeadForSpecialAttack();
						});
						
					// The first enemy uses its remaining HP. Each later one is generated in
					// musougiri mode; if the loop then breaks because the damage is too low, the
					// reward stock it advanced is put back.
					int stockKey = 0;
					float flagStockBefore = 0f;
					float itemStockBefore = 0f;
					float medalStockBefore = 0f;
					// Trace with maxDeadEnemyCount 3 and damage 500: the current enemy with 200 HP
					// left dies (300 left), a generated 250 HP enemy dies (50 left), and the next
					// with 260 HP survives, so its reward stock is restored and the loop stops
					// with deadCount 2.
					for (int i = 1; i <= result.maxDeadEnemyCount; i++)
					{
						if (i == 1)
						{
							// The first victim is the enemy on screen, using its remaining HP
							// rather than its full HP.
							realEnemyData_temp = enemyController.realEnemyData;
							realEnemyData_temp.hp = enemyController.GetHp();
						}
						else
						{
							// The stock key matches the one GetEnemyData uses: 0 for march, the
							// time table for field.
							stockKey = (fieldMode == "March") ? 0 : playingTimeTableNumber;
							flagStockBefore = UserData.RaidBoss2_GetFlagFloatStock(stockKey);
							itemStockBefore = UserData.RaidBoss2_GetItemFloatStock(stockKey);
							medalStockBefore = UserData.RaidBoss2_GetMedalFloatStock(stockKey);
							// Generated in musougiri mode so the screen is not updated.
							realEnemyData_temp = GetEnemyData(true);
						}
						if (total < realEnemyData_temp.hp)
						{
							if (i != 1)
							{
								UserData.RaidBoss2_SetFlagFloatStock(flagStockBefore, stockKey);
								UserData.RaidBoss2_SetItemFloatStock(itemStockBefore, stockKey);
								UserData.RaidBoss2_SetMedalFloatStock(medalStockBefore, stockKey);
							}
							break;
						}
						deadCount++;
						total -= realEnemyData_temp.hp;
						
						getFlag += realEnemyData_temp.getFlagCount;
						getMedal += realEnemyData_temp.getMedalCount;
						getFood += realEnemyData_temp.getItemCount;
						
						// Counters advance exactly as in NextEnemy, and a full march clear ends
						// the chain early.
						if (fieldMode == "March")
						{
							playingMarchClearEnemyCount++;
							if (playingMarchClearEnemyCount >= RaidBoss2.marchStageTotalEnemyCount[playingMarchStageNumber])
							{
								playingMarchStageNumber++;
								playingMarchClearEnemyCount = 0;
							}
							if (playingMarchStageNumber > RaidBoss2.marchStageTotalEnemyCount.Count)
							{
								allClear = true;
								break;
							}
						}
						else if (fieldMode == "Field")
						{
							playingFieldClearEnemyCount++;
						}
						
						// Death animations are shown only for generated victims 2 through 9.
						if (i != 1 && i < 10)
						{
							specialAttackManager.SetEnemyDeadAnimation(realEnemyData_temp.imageFileName);
						}
					}
					
					SetGirlSpecialAttackNextTime(memberList);

					// On a full clear the drops spawn immediately; otherwise they spawn after a
					// 1.3 s wait.
					if(allClear == true)
					{
						FlagGet((int)getFlag);
						for(int i = 1; i <= (int)getFlag; i++)
						{
							RaidBoss2FallFlagController.SetNewStart(1, new Vector3(Random.Range(-300, 400), 700, 0));
						}
						MedalGet((int)getMedal);
						for(int i = 1; i <= (int)getMedal; i++)
						{
							RaidBoss2FallMedalController.SetNewStart(1, new Vector3(Random.Range(-300, 400), 700, 0));
						}
						for(int i = 1; i <= (int)getFood; i++)
						{
							fallItemId_temp = GirlSetting.DropItemLot();
							ItemGet(fallItemId_temp, 1);
							RaidBoss2FallItemController.SetNewStart(fallItemId_temp, new Vector3(Random.Range(-300, 400), 700, 0), false);
						}
					}
					else
					{
						AddWaitTask("fallItemWait", 1.3f, 
							()=>{},
							()=>{
								FlagGet((int)getFlag);
								for(int i = 1; i <= (int)getFlag; i++)
								{
									RaidBoss2FallFlagController.SetNewStart(1, new Vector3(Random.Range(-300, 400), 700, 0));
								}
								MedalGet((int)getMedal);
								for(int i = 1; i <= (int)getMedal; i++)
								{
									RaidBoss2FallMedalController.SetNewStart(1, new Vector3(Random.Range(-300, 400), 700, 0));
								}
								for(int i = 1; i <= (int)getFood; i++)
								{
									fallItemId_temp = GirlSetting.DropItemLot();
									ItemGet(fallItemId_temp, 1);
									RaidBoss2FallItemController.SetNewStart(fallItemId_temp, new Vector3(Random.Range(-300, 490), 700, 0), false);
								}
							});
					}
					
					specialAttackManager.CrushingEffect(deadCount);

					// A full clear ends the battle like the all-clear path in NextEnemy, and also
					// hides the enemy and zeroes its meter.
					if(allClear == true)
					{
						layout.Hide("Enemy");
						_enableTimeProgress = false;
						_enableBattleProgress = false;
						AutoSwipe();
						enemyController.HPMeterForceZero();
						SendBattleResult(()=>
						{
							layout.Show("UI/AllStageClear");
						});
						_specialAttacking = false;
					}
					else
					{
						// The leftover damage replaces the saved stock and is applied to the next
						// enemy, so the 50 from the trace above lands in both the saved stock and
						// the new enemy.
						UserData.RaidBoss2_ResetDamageStock(RaidBoss2.currentRaidBossId, playingTimeTableNumber);
						UserData.RaidBoss2_AddDamageStock(RaidBoss2.currentRaidBossId, total, playingTimeTableNumber);
						// This GetEnemyData call is not in musougiri mode, so it refreshes the
						// stage UI and advances the reward stock for the enemy about to be fought.
						enemyController.SetEnemy(GetEnemyData(), total);
						AddWaitTask("AppearanceWait", 1f, 
							()=>{},
							()=>{
								// The attack lock lifts after the appearance, unless time ran out.
								enemyController.AppearanceAction(()=>
								{
									if(timeUpFlag == false)
									{
										_specialAttacking = false;
									}
								});
							});
						
						if (Debug.isEnableDebug == true)
						{
							Layout_RaidBoss2Battle.debugDeadCount.text = ((fieldMode == "March") ? playingMarchClearEnemyCount : playingFieldClearEnemyCount) + "体撃破";
						}
					}
					
				}, ()=>{}, ()=>{});
		}
	}
	
	/// <summary>
	/// Scratch fields shared by the kill chain and the drop loops.
	/// </summary>
	RaidBoss2.EnemySettingBase realEnemyData_temp;
	int fallItemId_temp = 0;
	
	/// <summary>
	/// Passes the members who attacked to the girl manager, then resets the meter.
	/// </summary>
	private void SetGirlSpecialAttackNextTime(int[] memberList)
	{
		girlManager.SetGirlSpecialAttackNextTime(memberList);
		Layout_RaidBoss2Battle.specialAttackMeterManager.Reset();
	}

	/// <summary>
	/// Debug helper that moves the counter forward by 49 and then deals the lethal hit from
	/// Debug_Dead1.
	/// </summary>
	public void Debug_Dead10()
	{
		if(enableBattleProgress == false) return;
		if (fieldMode == "March")
		{
			playingMarchClearEnemyCount += 49;
		}
		else if (fieldMode == "Field")
		{
			playingFieldClearEnemyCount += 49;
		}
		Debug_Dead1();
	}

	public void Debug_Dead1()
	{
		if(enableBattleProgress == false) return;
		// Same value as the last-boss HP cap in GetEnemyData.
		enemyController.Damage(999999999999999999L);
	}

	/// <summary>
	/// Debug helper that moves the counter forward by 999, then deals the same lethal hit.
	/// </summary>
	public void Debug_Dead1000()
	{
		if(enableBattleProgress == false) return;
		if (fieldMode == "March")
		{
			playingMarchClearEnemyCount += 999;
		}
		else if (fieldMode == "Field")
		{
			playingFieldClearEnemyCount += 999;
		}
		Debug_Dead1();
	}
	
	private void BattleStartAnimation()
	{
		// Resets the banner to zero height and full opacity before animating it.
		Transform battleStartTextTF = layout.FindTransform("UI/BattleStart/Image");
		SpriteRenderer battleStartText = battleStartTextTF.GetComponent<SpriteRenderer>();
		battleStartTextTF.localScale = new Vector3(100, 0, 100);
		battleStartText.color = new Color(1, 1, 1, 1);

		layout.Show("UI/BattleStart");
		// Pending tasks are cleared before the banner tasks are queued.
		TaskAllClear();
		
		AddAnimationTask("BattleStart", 0.5f, 0.3f, 0, 0, 100, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, (r)=>
		{
			battleStartTextTF.localScale = new Vector3(100, r, 100);
		}, null);
		
		System.Action endAction = ()=>
		{
			layout.Hide("UI/BattleStart");
		};
		
		// endAction is passed as a value here, so this tween keeps the hide action even though the
		// variable is reassigned below.
		AddAnimationTask("BattleStart", 0.5f, 0.6f, 0, 100, 10000, com.dornetro.unityLibraries.L2.Animator.Animation.QuadraticIn, null, null, (r)=>
		{
			battleStartTextTF.localScale = new Vector3(r, r, r);
		}, endAction);
		endAction = ()=>
		{
			_enableBattleProgress = true;
			_enableTimeProgress = true;
		};
		// Only the fade's end action turns on battle and timer; until then input and the clock
		// stay idle.
		AddAnimationTask("BattleStartAlpha", 0.5f, 1.4f, 0, 1, 0, com.dornetro.unityLibraries.L2.Animator.Animation.QuadraticIn, null, null, (r)=>
		{
			battleStartText.color = new Color(1, 1, 1, r);
		}, endAction);
	}
}
