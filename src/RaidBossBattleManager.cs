/*
 * Runs one timed raid battle. Reset finds the first uncleared sub-stage, or sets up the final boss
 * (or bonus boss) when every sub-stage is cleared. BattleStart zeroes the totals and plays the
 * intro; when the intro ends, actions and the countdown start. Update drives the animator and the
 * timer; at time-up, floating items are auto-collected and the result is sent after a one-second
 * wait. EnemyDead and NextEnemyReady advance through the stages using the shared static stage
 * numbers. Reset must run before BattleStart, because it looks up the intro transform that the
 * animation uses.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;
using com.dornetro.unityLibraries;

public class RaidBossBattleManager : L2_MonoBehaviour {
	//	配線
	public static UITexture backgroundImage;
	public static UILabel stageName;
	public static ImageNumber timeLimitImage;
	public static GameObject timeUpUIObject;
	public static GameObject hpMeterCountObject;
	public static ImageNumber hpMeterCountImage;
	public static GameObject enemyLevelObject;
	public static ImageNumber2 enemyLevelImage;
	public static GameObject battleStartObject;
	static SpriteRenderer battleStartText;
	static Transform battleStartTextTF;
	public static GameObject gekihaObject;
	static Transform gekihaObjectTF;
	public static GameObject allStageClerObject;

	//	内部処理
	private static int playingStageNumber;		//	プレイ中のステージ番号
	private static int playingSubStageNumber;	//	プレイ中のサブステージ番号
	public static bool isLastBoss;		//	プレイ中のステージが最終ボスか否か
	public static bool isBonusBoss;		//	ボーナスボスをプレイ中か？
	private Animator animator = new Animator();
	private static RaidBossGirlManager girlManager { get { return Layout_RaidBossBattle.girlManager; } }
	private static RaidBossEnemyController enemyController { get { return Layout_RaidBossBattle.enemyController; } }
	private float timeLimit;		//	バトル時間制限
	private float timeLimitSetting = 10.0f;	//	バトル時間制限(初期は10)
	private static long totalDamage;		//	このバトルで累積したプレイヤー盤のダメージ
	private static int totalPoint;		//	このバトルで累積したポイント
	private static int totalHpMeterCount;	//	最終ボスのHPメーター総数
	static int hpMeterCount;
	public static bool timeUpFlag;		//	制限時間が切れたか
	static bool timeProgressing;		//	制限時間カウント中か
	static bool wait1FrameAfterTimeUpFlag;
	static float wait1FrameAfterTimeUpWait;
	static float timeRestartWait = 0.6f;	//	次の相手に対する初回攻撃を待つ

	//	ここからプロパティ
	//	バトル中の味方攻撃が可能か否か
	static bool _enableBattleProgress;
	/// <summary>
	/// True only when both flags are set. They are set separately: the intro's end sets both, an
	/// enemy's appearance sets only _enableBattleProgress, and the restart wait sets only
	/// timeProgressing.
	/// </summary>
	public static bool enableBattleProgress {
		get {
			if (!timeProgressing)	return false;	//	制限時間切れ後は行動ブロック
			return _enableBattleProgress;
		}
	}

	public void Reset () {
		animator.AllClear();
		_enableBattleProgress = false;
		timeUpUIObject.SetActive(false);
		//	iOSの場合はバナー広告を表示
		if (Globals.platformMode == PlatformMode.iOS) {
			timeUpUIObject.transform.Find("NendBanner").GetComponent<NendUnityPlugin.AD.NendAdBanner>().Show();
		}
		playingStageNumber = 0;
		playingSubStageNumber = 0;
		//	最初に未クリアの場所を探す
		for (int i = 1; i <= RaidBoss.subStageSetting.Count; i++) {
			for (int j = 1; j <= RaidBoss.subStageSetting[i].Count; j++) {
				if (UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, i, j) == false) {
					playingStageNumber = i;
					playingSubStageNumber = j;
					break;
				}
			}
			if (playingStageNumber != 0)	break;
		}
		//	未クリアの場所が見つからなければ、最終ボスバトルの初期化を行う
		if (playingStageNumber == 0) {
			isLastBoss = true;
			hpMeterCountImage.Initialize(Asset.LoadAllSprite("CommonSprite"));
			stageName.gameObject.SetActive(false);
			//	ライバル撃破後の最終ボスはこっちの演出
			if (RaidBoss.currentRaidBossId >= 20160407) {
				hpMeterCountObject.SetActive(false);
				enemyLevelObject.SetActive(true);
			} else {
				hpMeterCountObject.SetActive(true);
				enemyLevelObject.SetActive(false);
			}
			if (RaidBoss.lastBossIsDead == true) {
				//	最終ボスを倒済みの場合はボーナスボスになる
				isBonusBoss = true;
				hpMeterCountObject.transform.Find("Infinite").gameObject.SetActive(true);
				hpMeterCountObject.transform.Find("Count").gameObject.SetActive(false);
				backgroundImage.mainTexture = Asset.Load(RaidBoss.currentBonusBossBackground, typeof(Texture2D)) as Texture2D;
			} else {
				isBonusBoss = false;
				hpMeterCountObject.transform.Find("Infinite").gameObject.SetActive(false);
				hpMeterCountObject.transform.Find("Count").gameObject.SetActive(true);
				// BattleStart subtracts the meters already broken by the team from this total.
				totalHpMeterCount = RaidBoss.currentRaidBossHpMeterCount;
				backgroundImage.mainTexture = Asset.Load(RaidBoss.currentRaidBossBackground, typeof(Texture2D)) as Texture2D;
			}
		} else {	//	見つかった場合は、切りの良いところまで戦って終了
			isLastBoss = false;
			stageName.text = RaidBoss.stageName[playingStageNumber] + " ST" + playingSubStageNumber;
			stageName.gameObject.SetActive(true);
			backgroundImage.mainTexture = Asset.Load(RaidBoss.stageBackgroundImageName[playingStageNumber], typeof(Texture2D)) as Texture2D;
			hpMeterCountObject.SetActive(false);
			enemyLevelObject.SetActive(false);
		}
		//	レイドボスに初期行動を設定
		RaidBossBattleManager.girlManager.Reset();
		// For the final boss both stage numbers are 0 here.
		RaidBossBattleManager.enemyController.Reset(playingStageNumber, playingSubStageNumber);
		//	バトル前の予備演出を初期化
		battleStartTextTF = battleStartObject.transform.Find("Image");
		battleStartText = battleStartTextTF.GetComponent<SpriteRenderer>();
		battleStartObject.SetActive(false);
		gekihaObjectTF = gekihaObject.transform.Find("Sizer");
		gekihaObject.SetActive(false);
		allStageClerObject.SetActive(false);
	}

	/// <summary>
	/// When moreBattleFlag is true, the meter count is not recomputed and the value already shown
	/// stays.
	/// </summary>
	public void BattleStart (bool moreBattleFlag = false) {
		//	初期化
		totalDamage = 0;
		totalPoint = 0;
		timeUpFlag = false;
		timeLimit = timeLimitSetting;
		timeLimitImage.Initialize(Asset.LoadAllSprite("CommonSprite"));
		timeLimitImage.SetNumber((int)timeLimit);
		timeProgressing = false;
		wait1FrameAfterTimeUpFlag = false;
		//	最終ボスバトルならヒットポイントメータを計算する
		if (playingStageNumber == 0) {
			if (isBonusBoss == false && moreBattleFlag == false) {
				// Only whole meters count. Example: 50 total meters, team damage 12,500 and 1,000
				// per meter gives 12, so 38 remain.
				hpMeterCount = totalHpMeterCount - (int)(RaidBoss.selfTeamBossDamage / RaidBoss.currentRaidBossHpAt1Meter);
				hpMeterCountImage.SetNumber(hpMeterCount);
			}
		}
		//	ここまで終わったらバトル開始演出へ
		BattleStartAnimation();
	}

	void Update () {
		animator.Update(Time.time);	//	アニメーション駆動。最初に。
		//	制限時間切れ退場後、ちょっと待ってから退場処理へ
		if (wait1FrameAfterTimeUpFlag) {
			wait1FrameAfterTimeUpWait -= Time.deltaTime;
			//	待ち時間の終わり際に接続表示開始
			if (wait1FrameAfterTimeUpWait <= 0.1f) {
				GlobalLayoutController.ViewConnecting();
			}
			if (wait1FrameAfterTimeUpWait <= 0) {
				wait1FrameAfterTimeUpFlag = false;
				SendBattleResult(() => {
					timeUpUIObject.SetActive(true);
					//	iOSの場合はバナー広告を表示
					if (Globals.platformMode == PlatformMode.iOS) {
						timeUpUIObject.transform.Find("NendBanner").GetComponent<NendUnityPlugin.AD.NendAdBanner>().Show();
					}
				});
			}
		}

		//	制限時間カウント中でなければここでおしまい
		if (timeProgressing == false)		return;
		//	制限時間カウント
		TimeLimit();

		//	バトル中の行動阻止中であれば、強制行動は行わない
		if (enableBattleProgress == false)	return;
	}

	//	制限時間カウント
	void TimeLimit () {
		timeLimit -= Time.deltaTime;
		// Example: 9.3 seconds left shows 10 and 0.4 shows 1, so the start frame also shows 10.
		timeLimitImage.SetNumber((int)(timeLimit + 1.0f));	//	1.0fは、表示上のゲーム内時間を1秒後ろにずらして、終了時点で0を残すため

		//	制限時間が切れたら、もう待たない
		if (timeLimit > 0)	return;

		//	制限時間が切れたので、バトルの進行を止める
		timeLimitImage.SetNumber(0);
		_enableBattleProgress = false;
		timeProgressing = false;

		//	ここから1回だけ実行する処理
		//	リトライボタン用のスタミナ表示を更新
		int st = RaidBoss.GetCurrentStamina();
		// Example: with stamina 4, slots 1 to 4 show in the 5 and 4 groups and slots 1 to 3 in the
		// 3 group. Those groups only have 4 and 3 slots.
		for (int i = 1; i <= 5; i++) {
			timeUpUIObject.transform.Find("ButtonMoreBattle/5/Stamina_" + i).gameObject.SetActive(st >= i);
			if (i <= 4) timeUpUIObject.transform.Find("ButtonMoreBattle/4/Stamina_" + i).gameObject.SetActive(st >= i);
			if (i <= 3) timeUpUIObject.transform.Find("ButtonMoreBattle/3/Stamina_" + i).gameObject.SetActive(st >= i);
		}
		// timeProgressing is cleared above, so this part runs once per time-up. The guard keeps a
		// pending wait from being restarted.
		if (wait1FrameAfterTimeUpFlag)		return;
		//	浮いているアイテムを自動取得させる
		AutoSwipe();

		//	少し待ってから結果送信へ
		wait1FrameAfterTimeUpFlag = true;
		wait1FrameAfterTimeUpWait = 1.0f;
	}

	//	ダメージの受け渡し窓口
	public static void AddDamage (long addDamage) {
		// Both totals are reset only in BattleStart, so they keep growing across sub-stages until
		// the result is sent.
		totalDamage += addDamage;
	}

	//	スコアの受け渡し窓口
	public static void AddPoint (int addPoint) {
		totalPoint += addPoint;
	}

	//	敵を破壊した際の処理
	public void EnemyDead () {
		// Stops the timer and actions and marks the sub-stage cleared. It then moves on to the
		// next sub-stage, or to sub-stage 1 of the next stage. Example: clearing ST3 of a
		// 3-sub-stage stage 2 moves to stage 3 ST1. Nothing restarts here; NextEnemyReady brings
		// in the next enemy.
		_enableBattleProgress = false;
		timeProgressing = false;
		//	今回のステージを突破済み印に設定する
		UserData.RaidBoss_SetClearSubStage(RaidBoss.currentRaidBossId, playingStageNumber, playingSubStageNumber);

		//	次のサブステージへ進める
		playingSubStageNumber++;
		if (playingSubStageNumber > RaidBoss.subStageSetting[playingStageNumber].Count) {
			playingStageNumber++;
			playingSubStageNumber = 1;
		}
		//	最後の相手に勝ってしまったら、終了報告投稿へ
		if (playingStageNumber > RaidBoss.stageName.Count) {
			AddWaitTask("autoSwipe", 0.5f, null, () => AutoSwipe());	//	浮いているアイテムをチラつかせて自動取得させる
			AddWaitTask("SendBattleResultWait", 0.5f + 0.2f, null, () => SendBattleResult(() => {
				allStageClerObject.SetActive(true);	//	すべてのステージを攻略した場合
			}));
			return;
		}
	}

	//	最終ボスの討伐処理
	public void LastBossDead () {
		// The timer and player actions stop here, and collection and sending follow
		// after 0.5 seconds.
		_enableBattleProgress = false;
		timeProgressing = false;
		// The result is sent right after AutoSwipe queues the item flicks. The defeat display
		// appears in the send callback, with its scale reset to 1.
		AddWaitTask("autoSwipe", 0.5f, null, () => {
			AutoSwipe();	//	浮いているアイテムをチラつかせて自動取得させる
			SendBattleResult(() => {
				//	撃破演出を表示
				gekihaObjectTF.localScale = new Vector3(1, 1, 1);
				gekihaObject.transform.Find("PaperStorm").gameObject.SetActive(true);
				gekihaObject.transform.Find("ClickTaget").gameObject.SetActive(true);
				gekihaObject.SetActive(true);
			});
		});
	}

	//	次の敵の出現準備
	public void NextEnemyReady () {
		//	最後の相手に勝ったらもう何もしない
		if (playingStageNumber > RaidBoss.stageName.Count) {
			// Setting the stage number back to 0 makes a later BattleStart treat the battle as a
			// final-boss battle.
			playingStageNumber = 0;
			return;
		}
		//	以下、最終ボスでない場合の処理
		stageName.text = RaidBoss.stageName[playingStageNumber] + " ST" + playingSubStageNumber;
		backgroundImage.mainTexture = Asset.Load(RaidBoss.stageBackgroundImageName[playingStageNumber], typeof(Texture2D)) as Texture2D;
		//	新しい敵を出現させる前、
		//	倒してから出現するまでにガードが割れて前衛アイドルが苦戦しないよう、
		//	ちょっとウエイトしてから時間計算を始める
		TaskCancel("timeProgressingWait");
		AddWaitTask("timeProgressingWait", timeRestartWait, () => {
		}, () => {
			timeProgressing = true;
		});
		enemyController.Appearance(playingStageNumber, playingSubStageNumber, () => {
			_enableBattleProgress = true;
		});
	}

	//	ヒットポイントメータを減らす
	public bool HpMeterCountDown () {
		// The bonus boss has infinite meters, so it never counts down. Otherwise the method
		// returns false once the count reaches 0 or below. Example: a count of 1 becomes 0 and
		// returns false.
		if (isBonusBoss)	return true;
		hpMeterCount--;
		hpMeterCountImage.SetNumber(hpMeterCount);
		if (hpMeterCount <= 0)	return false;	//	ラストの一撃だったら
		return true;
	}

	//	制限時間切れもしくは最後の敵を倒した際の浮いているアイテムを自動取得させる
	public void AutoSwipe () {
		// This flag is also set when the final stage is cleared or the last boss dies, not only at
		// time-up.
		timeUpFlag = true;

		// No keeps counting across all five item kinds, so every animator entry name is unique.
		// Each entry gets a random 0.1 to 0.5 timing and calls Flic in its final callback, and the
		// local copy gives each closure its own item.
		int No = 0;
		RaidBossFallItemController[] ary = RaidBossFallItemController.GetInstances();
		foreach (RaidBossFallItemController FIC in ary) {
			if (FIC.GO.activeSelf == false)		continue;
			No++;
			RaidBossFallItemController FIC_copy = FIC;
			animator.Add ("Animation" + No, Random.Range(0.1f, 0.5f), 0.0f, 0.0f, 1.0f, Animator.Animation.Linear, null, null, null, () => { FIC_copy.Flic(true); });
		}
		//	箱も強制開封
		RaidBossFallItemBoxController[] ary2 = RaidBossFallItemBoxController.GetInstances();
		foreach (RaidBossFallItemBoxController FIC in ary2) {
			if (FIC.GO.activeSelf == false)		continue;
			No++;
			RaidBossFallItemBoxController FIC_copy = FIC;
			animator.Add ("Animation" + No, Random.Range(0.1f, 0.5f), 0.0f, 0.0f, 1.0f, Animator.Animation.Linear, null, null, null, () => { FIC_copy.Flic(); });
		}
		// Flags, medals and gold are queued whether they are active or not. Items and boxes are
		// queued only when active.
		RaidBossFallFlagController[] ary3 = RaidBossFallFlagController.GetInstances();
		foreach (RaidBossFallFlagController FIC in ary3) {
			No++;
			RaidBossFallFlagController FIC_copy = FIC;
			animator.Add ("Animation" + No, Random.Range(0.1f, 0.5f), 0.0f, 0.0f, 1.0f, Animator.Animation.Linear, null, null, null, () => { FIC_copy.Flic(true); });
		}
		RaidBossFallMedalController[] ary4 = RaidBossFallMedalController.GetInstances();
		foreach (RaidBossFallMedalController FIC in ary4) {
			No++;
			RaidBossFallMedalController FIC_copy = FIC;
			animator.Add ("Animation" + No, Random.Range(0.1f, 0.5f), 0.0f, 0.0f, 1.0f, Animator.Animation.Linear, null, null, null, () => { FIC_copy.Flic(true); });
		}
		RaidBossFallGoldController[] ary5 = RaidBossFallGoldController.GetInstances();
		foreach (RaidBossFallGoldController FIC in ary5) {
			No++;
			RaidBossFallGoldController FIC_copy = FIC;
			animator.Add ("Animation" + No, Random.Range(0.1f, 0.5f), 0.0f, 0.0f, 1.0f, Animator.Animation.Linear, null, null, null, () => { FIC_copy.Flic(true); });
		}
	}

	public static void BattleEnd (System.Action successAction = null) {
		// When no action is given, it returns to the raid boss scene; otherwise the given action
		// runs instead.
		if (successAction == null) successAction = () => {	Control.ChangeScene("RaidBossScene", "Layout_RaidBoss", false);	};
		successAction();
	}

	static void SendBattleResult (System.Action successAction) {
		// Sends 0 damage once the last boss is dead, otherwise the accumulated damage. It also
		// sends the points, the current stage numbers and the party's total attack.
		RaidBoss.SendResult(() => {
			successAction();
		}, RaidBoss.lastBossIsDead ? 0 : totalDamage, totalPoint, playingStageNumber, playingSubStageNumber, RaidBossGirlManager.GetAllPartyMemberTotalAttack());
	}

	//	レイドボスバトル開始の登場演出
	void BattleStartAnimation () {
		// The text first grows in Y from 0 to 100, then on all axes from 100 to 10000. When that
		// ends, it is hidden, actions and the countdown start, and the boss BGM plays. A separate
		// entry fades the alpha from 1 to 0. AllClear drops any pending animator entries first.
		battleStartTextTF.localScale = new Vector3(100, 0.0f, 100);
		battleStartText = battleStartTextTF.GetComponent<SpriteRenderer>();
		battleStartText.color = new Color(1, 1, 1, 1);
		battleStartObject.SetActive(true);
		animator.AllClear();
		animator.Add("BattleStart", 0.5f, 0.3f, 0.0f, 100, Animator.Animation.Linear,
			null, null, (r) => { battleStartTextTF.localScale = new Vector3(100, r, 100); }, null);
		animator.Add("BattleStart", 0.5f, 0.6f, 100, 10000, Animator.Animation.QuadraticIn,
			null, null, (r) => { battleStartTextTF.localScale = new Vector3(r, r, r); },
			() => {
				battleStartObject.SetActive(false);
				_enableBattleProgress = true;
				timeProgressing = true;
				Sound.PlayBGM("BGM_Boss", 0.4f);
			});
		animator.Add("BattleStartAlpha", 0.5f, 0.6f + 0.8f, 1, 0, Animator.Animation.QuadraticIn,
			null, null, (r) => { battleStartText.color = new Color(1, 1, 1, r); }, null);
	}
}
