/*
 * Runs the battle screen's stage and enemy progression. It tracks which stage and enemy slot is
 * being fought, when the player may act, and what happens when an enemy, the boss or a stage
 * falls. All progress sits in static fields that Reset loads from UserData and that the kill
 * handlers write back. playingEnemyNumber counts normal enemies from 1 to stageData.enemyCount,
 * and 0 means the boss. OnResumeStep2 shows the call order: Absence handles elapsed time first,
 * and flags it leaves make BattleStart open the boss warning or boss death instead of enabling
 * play. Warnings, stage changes and special-attack kill chains are chained animator entries and
 * wait tasks whose end callbacks set _enableBattleProgress true again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// バトルマネージャー 管理するもの
/// ・奥にある背景画像の差し替え
/// ・敵の出現予約、倒された予約
/// </summary>
public class BattleManager : L2_MonoBehaviour
{
    //BattleLayoutの方とリンク
    public static int playingStageNumber;
    /// <summary>
    /// Zero means the boss is current, and 1 to stageData.enemyCount are the normal enemies in
    /// order. The remaining-count display shows enemyCount - playingEnemyNumber + 1, so with 10
    /// enemies slot 1 shows 10 and slot 10 shows 1.
    /// </summary>
    private static int playingEnemyNumber;
    /// <summary>
    /// Reset and NextStage reload this. BossDead only advances playingStageNumber, so until
    /// NextStage runs it still describes the cleared stage.
    /// </summary>
    private static StageSetting.RealStageData stageData;
    public static UITexture backgroundImage;
    /// <summary>
    /// Driven from Update with Time.time; BossWarning, NextStage and BossWarningEnd call AllClear
    /// on it before their own work.
    /// </summary>
    private Animator animator = new Animator();
    public static Transform effectRoot;

    //StageClear時に画面に変えなければいけない表示物
    private static Transform sideBlackOutTF;

    //BossWarning時に表示する表示物
    private static SpriteRenderer bossWarningBackgroundSR;
    private static Transform bossWarningTextTF;
    private static SpriteRenderer bossWarningTextSR;
    private static Transform bossTopBarTF;
    private static Transform bossBottomBarTF;
    private static SpriteRenderer bossWarningTopRedSR;
    private static SpriteRenderer bossWarningBottomRedSR;
    /// <summary>
    /// Child sprites of both the top and bottom bars, collected in Reset so their alpha can be
    /// faded as one group.
    /// </summary>
    private static List<SpriteRenderer> bossBarWarningSprites;
    /// <summary>
    /// Both controllers are read through Layout_Battle on every access, so they always follow what
    /// Layout_Battle currently holds.
    /// </summary>
    private static GirlManager girlManager { get { return Layout_Battle.girlManager; } }
    private static EnemyController enemyController { get { return Layout_Battle.enemyController; } }

    public static GameObject clearBonusIconParentGO;
    public static GameObject nextStoryParentGO;
    public static ImageNumber2 nowStageNumber;
    public static ImageNumber restEnemyToBossCount;
    public static GameObject restEnemyToBossObject;
    public static GameObject allStageClearObject;
    /// <summary>
    /// Gates player action: SpecialAttackFire returns while it is false, and kills, warnings and
    /// transitions clear it until their last callback sets it again.
    /// </summary>
    private static bool _enableBattleProgress = false;
    public static bool enableBattleProgress { get { return _enableBattleProgress; } }
    /// <summary>
    /// Set when the stage background fails to load; BattleStart and Absence return at once while it
    /// is true, and only Reset clears it.
    /// </summary>
    public static bool battleStopByError = false;

    /// <summary>
    /// Item id to pending harvest count; every Add or Remove writes the whole dictionary to
    /// UserData, and Absence replaces it with the saved copy.
    /// </summary>
    private static Dictionary<int, int> waitHarvestItem = new Dictionary<int, int>();
    private static Dictionary<string, int> waitHarvestSeed = new Dictionary<string, int>();

    /// <summary>
    /// Keyed by the bonus type strings "girl", "gold" and "itemEnable"; SetClearBonusIcon indexes
    /// all three, so each must be registered before Reset runs.
    /// </summary>
    public static Dictionary<string, GameObject> clearBonusIcon = new Dictionary<string, GameObject>();

    /// <summary>
    /// Set when a special attack starts and cleared by that attack's callbacks; for a boss kill it
    /// is cleared at the end of the NextStage slide.
    /// </summary>
    private static bool _isSpecialAttacking = false;
    public static bool IsSpecialAttacking { get { return _isSpecialAttacking; } }

    /// <summary>
    /// Rebuilds battle state from UserData for the saved stage and slot, resets the girl and enemy
    /// controllers, loads the background, then finds every boss-warning and stage-clear object
    /// under effectRoot and hides it.
    /// </summary>
    public void Reset()
    {
        battleStopByError = false;
        animator.AllClear();
        _enableBattleProgress = false;
        _isSpecialAttacking = false;

        playingStageNumber = UserData.GetPlayingStageNumber();
        playingEnemyNumber = UserData.GetPlayingEnemyNumber();

        stageData = StageSetting.GetRealStageData(playingStageNumber);

        SetClearBonusIcon();

        restEnemyToBossCount.Initialize(Asset.LoadAllSprite("CommonSprite"));
        SetStageNumberImage();

        // Slot 0 is the boss, so the remaining-enemies counter is hidden; otherwise, with 8
        // enemies and slot 3, it shows 8 - 3 + 1 = 6.
        if (playingEnemyNumber == 0)
        {
            restEnemyToBossObject.SetActive(false);
        }
        else
        {
            restEnemyToBossCount.SetNumber(stageData.enemyCount - playingEnemyNumber + 1);
            restEnemyToBossObject.SetActive(true);
        }

        girlManager.Reset();
        enemyController.Reset(playingStageNumber, playingEnemyNumber);

        var backgroundTexture = Asset.Load(stageData.backgroundImageName, typeof(Texture2D)) as Texture2D;
        // A missing background stops setup before the effect objects are looked up;
        // battleStopByError then makes BattleStart and Absence return immediately.
        if (backgroundTexture == null)
        {
            GlobalLayoutController.OpenDownLoadError();
            battleStopByError = true;
            return;
        }
        backgroundImage.mainTexture = backgroundTexture;

        sideBlackOutTF = effectRoot.Find("StageClear/SideBlackOut");
        sideBlackOutTF.gameObject.SetActive(false);

        bossWarningBackgroundSR = effectRoot.Find("BossWarning/Background").GetComponent<SpriteRenderer>();
        bossWarningTextTF = effectRoot.Find("BossWarning/WarningText");
        bossWarningTextSR = bossWarningTextTF.GetComponent<SpriteRenderer>();
        bossTopBarTF = effectRoot.Find("BossWarning/TopBar");
        bossBottomBarTF = effectRoot.Find("BossWarning/BottomBar");
        bossWarningTopRedSR = effectRoot.Find("BossWarning/TopRed").GetComponent<SpriteRenderer>();
        bossWarningBottomRedSR = effectRoot.Find("BossWarning/BottomRed").GetComponent<SpriteRenderer>();
        bossWarningBackgroundSR.gameObject.SetActive(false);
        bossWarningTextTF.gameObject.SetActive(false);
        bossTopBarTF.gameObject.SetActive(false);
        bossBottomBarTF.gameObject.SetActive(false);
        bossWarningTopRedSR.gameObject.SetActive(false);
        bossWarningBottomRedSR.gameObject.SetActive(false);

        // A fresh list is built on each Reset so renderers gathered by an earlier call are
        // replaced rather than added to.
        bossBarWarningSprites = new List<SpriteRenderer>();

        for (int i = 0; i < bossTopBarTF.childCount; i++)
        {
            bossBarWarningSprites.Add(bossTopBarTF.GetChild(i).GetComponent<SpriteRenderer>());
        }

        for (int i = 0; i < bossBottomBarTF.childCount; i++)
        {
            bossBarWarningSprites.Add(bossBottomBarTF.GetChild(i).GetComponent<SpriteRenderer>());
        }
    }

    /// <summary>
    /// Starts play after Reset and any Absence call. Flags left by Absence choose one of three
    /// outcomes: the boss warning, the boss death with the drops gathered while away, or plain
    /// progress.
    /// </summary>
    public void BattleStart()
    {
        if (battleStopByError)
        {
            return;
        }
        PlayBGM();

        // The boss is due, so the current enemy's sprite object is switched off and the warning
        // plays; BossWarningStep4 later brings the boss in and enables progress.
        if (enableAbsenceBossComming)
        {
            _enableBattleProgress = false;
            enemyController.ssObjectFalse();
            BossWarning();
        }
        else if (enableAbsenceBossDead)
        {
            _enableBattleProgress = false;
            enemyController.BossDeadAnimationByAbsence(absenceBossKillGirlDropItemTable);
        }
        else
        {
            _enableBattleProgress = true;
        }
    }

    void Update()
    {
        // Every animator entry advances from Time.time, which does not move while OnResume holds
        // Time.timeScale at 0.
        animator.Update(Time.time);

        if (!enableBattleProgress)
        {
            return;
        }
    }

    private static void PlayBGM()
    {
        // Slot 0 gets the stage's boss track and any other slot the normal track, both at volume
        // 0.4.
        if (playingEnemyNumber == 0)
        {
            Sound.PlayBGM(stageData.bossBGM, 0.4f);
        }
        else
        {
            Sound.PlayBGM(stageData.normalBGM, 0.4f);
        }
    }

    private static int lastBattleSceneStayTime;
    private static int battleSceneStayTimeGap;
    /// <summary>
    /// True when the absence began on the boss; AbsenceEnemyDead then treats the first kill as the
    /// boss death instead of advancing slots.
    /// </summary>
    private static bool isAbsenceStartEnemyBoss;
    /// <summary>
    /// This flag and the next are outcomes read by BattleStart; Absence clears both on entry.
    /// </summary>
    private static bool enableAbsenceBossComming;
    private static bool enableAbsenceBossDead;
    /// <summary>
    /// Set true at the start of Absence and cleared once a boss warning or boss death has been
    /// queued by AbsenceEnemyDead.
    /// </summary>
    public static bool isEnableMoreAbsenceDamage;
    private static GirlSetting.DropItemSettingBase[] absenceBossKillGirlDropItemTable;
    /// <summary>
    /// Handles the time since the battle scene was last recorded. It resets the absence counters,
    /// spawns pending harvest items, passes the elapsed time to girlManager.Absence and stores the
    /// current time. With onResumeFlag true it skips the item spawn and starts the current enemy
    /// from zero damage.
    /// </summary>
    public static void Absence(bool onResumeFlag = false)
    {
        if (battleStopByError)
        {
            return;
        }

        enableAbsenceBossComming = false;
        enableAbsenceBossDead = false;
        isEnableMoreAbsenceDamage = true;
        EnemyController.totalAbsenceDamage = 0;
        EnemyController.totalAbsenceDeadEnemy = 0;

        isAbsenceStartEnemyBoss = playingEnemyNumber == 0;

        // On the first visit no elapsed time is handled. The slot is set to the boss, the visit
        // and current time are recorded, and BattleStart will open the boss warning. The slot
        // change is not saved to UserData here.
        if (!UserData.IsFirstVisitedBattleScene())
        {
            //最初にバトル画面にノータッチだった場合
            playingEnemyNumber = 0;
            UserData.SetFirstVisitedBattleScene();
            UserData.UpdateBattleSceneStayTime();
            enableAbsenceBossComming = true;
            return;
        }

        lastBattleSceneStayTime = UserData.GetBattleSceneStayTime();

        //lastBattleSceneStayTimeが0のときは処理しない
        if (lastBattleSceneStayTime == 0)
        {
            // A stored time of zero means none was recorded yet, so only the current time is saved
            // and nothing else runs.
            UserData.UpdateBattleSceneStayTime();
            return;
        }

        //経過時間計算
        battleSceneStayTimeGap = LGS.Time.GetUnixTime() - lastBattleSceneStayTime;

        // On resume the enemy starts with no earlier damage; otherwise the damage saved in
        // UserData for the current enemy is restored first.
        if (onResumeFlag)
        {
            enemyController.SetAbsenceFirstDamage(0);
        }
        else
        {
            enemyController.SetAbsenceFirstDamage(UserData.GetCurrentEnemyDamage());
        }

        //波口処理
        waitHarvestItem = UserData.GetWaitHarvestItem();

        //波口のプレゼント演出はバックグラウンドから復帰した時は行わない
        if (!onResumeFlag)
        {
            //波口の数が200を超えないかチェック
            List<int> countCheckList = new List<int>();
            float totalHaveFoodCount = 0;
            bool isFallItemAllRemove = false;

            //現在持っている食料の合計
            foreach (var wH in waitHarvestItem)
            {
                totalHaveFoodCount += wH.Value;
                if (!countCheckList.Contains(wH.Key))
                {
                    countCheckList.Add(wH.Key);
                }
            }

            //200を超える時は、フォールアイテムのプールを削除する
            if (totalHaveFoodCount >= 200)
            {
                isFallItemAllRemove = true;
            }

            float fourCycleFoodCountBorder = 0;
            float cycleMagnification = 0;
            Dictionary<int, int> fallItemCount = new Dictionary<int, int>();
            Dictionary<int, int> boxItemCount = new Dictionary<int, int>();

            //最大の周回数
            cycleMagnification = totalHaveFoodCount / 200f;

            //すぐにフォールアイテムを削除しない場合
            if (!isFallItemAllRemove)
            {
                // Below 200, every pending item is spawned as a falling item at the origin.
                foreach (var wH in waitHarvestItem)
                {
                    for (int i = 1; i <= wH.Value; i++)
                    {
                        FallItemController.SetNewStart(wH.Key, new Vector3(0, 0, 0), true);
                    }
                }
            }
            //すぐにフォールアイテムを削除する場合
            else
            {
                //待ち受け食料ごとにフォールアイテムとボックスに入る分を算出
                foreach (var wH in waitHarvestItem)
                {
                    // Each id keeps its share of falling items. At magnification 2.5, an id
                    // holding 130 gets (int)(130 / 2.5) = 52 falling and 78 boxed. Truncation can
                    // leave the falling total below 200.
                    fourCycleFoodCountBorder = (float)wH.Value / cycleMagnification;
                    fallItemCount[wH.Key] = (int)fourCycleFoodCountBorder;
                    boxItemCount[wH.Key] = wH.Value - fallItemCount[wH.Key];
                }

                //ボックスに入る分をボックスに置く
                foreach (var bC in boxItemCount)
                {
                    for (int i = 1; i <= bC.Value; i++)
                    {
                        FallItemBoxController.SetItemToBox(bC.Key);
                    }
                }

                //フォールアイテムを置く
                foreach (var fC in fallItemCount)
                {
                    for (int i = 1; i <= fC.Value; i++)
                    {
                        FallItemController.SetNewStart(fC.Key, new Vector3(0, 0, 0), true);
                    }
                }
            }
        }

        // The elapsed time goes to the girl manager, and the current time is stored afterwards so
        // the next absence measures from here.
        girlManager.Absence(battleSceneStayTimeGap);

        UserData.UpdateBattleSceneStayTime();

        L2.Debug.Log("BattleManager.Absence()\n対象時間："
            + battleSceneStayTimeGap
            + "\n総ダメージ：" + EnemyController.totalAbsenceDamage
            + "\n倒した敵の数：" + EnemyController.totalAbsenceDeadEnemy
            + "\nisAbsenceStartEnemyBoss：" + isAbsenceStartEnemyBoss);
    }

    /// <summary>
    /// Records one enemy killed during absence handling. If the absence began on the boss, this
    /// kill is the boss death: further absence damage stops and the drop table is kept for
    /// BattleStart. Otherwise the slot advances; passing enemyCount sets slot 0, hides the counter
    /// and queues the boss warning. Either way the new slot is saved and the enemy controller reset
    /// to it.
    /// </summary>
    public static void AbsenceEnemyDead(GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        if (isAbsenceStartEnemyBoss)
        {
            isEnableMoreAbsenceDamage = false;
            enableAbsenceBossDead = true;
            absenceBossKillGirlDropItemTable = dropItemTable;
            return;
        }
        else
        {
            playingEnemyNumber++;
            // With 10 enemies, a kill on slot 10 makes 11, which turns into the boss slot 0.
            if (playingEnemyNumber > stageData.enemyCount)
            {
                isEnableMoreAbsenceDamage = false;
                enableAbsenceBossComming = true;
                playingEnemyNumber = 0;
                restEnemyToBossObject.SetActive(false);
            }
            else
            {
                restEnemyToBossCount.SetNumber(stageData.enemyCount - playingEnemyNumber + 1);
            }

            UserData.SetPlayingEnemyNumber(playingEnemyNumber);
            enemyController.Reset(playingStageNumber, playingEnemyNumber);
        }
    }

    /// <summary>
    /// Freezes the battle when the app resumes. Current progress is remembered and switched off,
    /// Time.timeScale is set to 0, and OnResumeStep2 runs through GlobalAction.GameOnResumeDo.
    /// </summary>
    public static void OnResume()
    {
        _enableBattleProgressForOnResume = _enableBattleProgress;
        _enableBattleProgress = false;
        Time.timeScale = 0;
        GlobalAction.GameOnResumeDo(() =>
        {
            OnResumeStep2();
        });
    }

    private static bool _enableBattleProgressForOnResume;
    /// <summary>
    /// Restores the time scale. If play was not allowed before the pause, progress stays off and no
    /// absence is handled. Otherwise elapsed time is handled without item spawning, and BattleStart
    /// sets progress again.
    /// </summary>
    private static void OnResumeStep2()
    {
        Time.timeScale = 1f;

        if (!_enableBattleProgressForOnResume)
        {
            //倒して次の敵が出現中の場合
            return;
        }

        Absence(true);
        Layout_Battle.battleManager.BattleStart();
    }

    /// <summary>
    /// Adds to an item's pending count, starting unknown ids at 0, and saves the whole dictionary;
    /// SpecialAttackResult uses it for drops from special-attack kills.
    /// </summary>
    public static void AddWaitHarvestItem(int itemId, int addCount = 1)
    {
        if (!waitHarvestItem.ContainsKey(itemId))
        {
            waitHarvestItem[itemId] = 0;
        }
        waitHarvestItem[itemId] += addCount;

        UserData.SetWaitHarvestItem(waitHarvestItem);
    }

    /// <summary>
    /// Takes items from pending. The food count in UserData and the BattleFoodCount mission receive
    /// the full removeCount. The pending entry is then floored at 0 before saving, so 2 pending
    /// minus 3 leaves 0 while 3 is reported.
    /// </summary>
    public static void RemoveWaitHarvestItem(int itemId, int removeCount = 1)
    {
        if (!waitHarvestItem.ContainsKey(itemId))
        {
            waitHarvestItem[itemId] = 0;
        }
        waitHarvestItem[itemId] -= removeCount;

        //所持している食料を消費
        UserData.UpFoodItemCount(itemId, removeCount);
        DailyMission.UpResultIfNeed("BattleFoodCount", string.Empty, removeCount);

        if (waitHarvestItem[itemId] < 0)
        {
            waitHarvestItem[itemId] = 0;
        }

        UserData.SetWaitHarvestItem(waitHarvestItem);
    }

    /// <summary>
    /// Same pending bookkeeping for seeds keyed by string id.
    /// </summary>
    public static void AddWaitHarvestSeed(string seedId, int addCount)
    {
        if (!waitHarvestSeed.ContainsKey(seedId))
        {
            waitHarvestSeed[seedId] = 0;
        }
        waitHarvestSeed[seedId] += addCount;

        UserData.SetWaitHarvestSeed(waitHarvestSeed);
    }

    /// <summary>
    /// Like RemoveWaitHarvestItem but for seeds: the seed count gets the full removeCount, the
    /// entry is floored at 0, and there is no mission update.
    /// </summary>
    public static void RemoveWaitHarvestSeed(string seedId, int removeCount = 1)
    {
        if (!waitHarvestSeed.ContainsKey(seedId))
        {
            waitHarvestSeed[seedId] = 0;
        }
        waitHarvestSeed[seedId] -= removeCount;

        //所持しているシードを消費
        UserData.UpSeedCount(seedId, removeCount);

        if (waitHarvestSeed[seedId] < 0)
        {
            waitHarvestSeed[seedId] = 0;
        }

        UserData.SetWaitHarvestSeed(waitHarvestSeed);
    }

    /// <summary>
    /// Blocks player action as soon as an enemy dies. Only normal slots count toward
    /// BattleEnemyCount; the boss is counted as BattleBossCount in BossDead.
    /// </summary>
    public void EnemyDead()
    {
        //敵を倒したらバトル進行不能
        _enableBattleProgress = false;

        if (playingEnemyNumber != 0)
        {
            DailyMission.UpResultIfNeed("BattleEnemyCount", string.Empty);
        }
    }

    /// <summary>
    /// Moves to the next fight after a kill. Slot 0 goes to NextStage with the current
    /// playingStageNumber. A normal slot is incremented, turns into 0 past enemyCount, and is
    /// saved. The boss then gets the warning sequence, and a normal enemy gets its appearance
    /// followed by BGM and progress.
    /// </summary>
    public void NextEnemyReady()
    {
        if (playingEnemyNumber == 0)
        {
            //ボスだった場合
            NextStage();
        }
        else
        {
            playingEnemyNumber++;

            // With 10 enemies, slot 10 becomes 11 and is replaced by the boss slot 0.
            if (playingEnemyNumber > stageData.enemyCount)
            {
                playingEnemyNumber = 0;
            }

            UserData.SetPlayingEnemyNumber(playingEnemyNumber);

            if (playingEnemyNumber == 0)
            {
                restEnemyToBossObject.SetActive(false);
                BossWarning();
            }
            else
            {
                restEnemyToBossCount.SetNumber(stageData.enemyCount - playingEnemyNumber + 1);
                restEnemyToBossObject.SetActive(true);

                //炎演出→OK演出→進行可能になる
                enemyController.Appearance(playingStageNumber, playingEnemyNumber, () =>
                {
                    PlayBGM();
                    _enableBattleProgress = true;
                });
            }
        }
    }

    /// <summary>
    /// Settles a boss kill. The bonus is granted only on the first clear, so the clear check must
    /// come before SetClearStage. The stage then advances, staying on the last stage once no
    /// further stage exists, and the loop count is reset. Slot 1 is saved, and stageData is left
    /// for NextStage to reload.
    /// </summary>
    public void BossDead()
    {
        if (!UserData.IsClearStage(playingStageNumber))
        {
            ClearBonusGet();
        }
        UserData.SetClearStage(playingStageNumber);

        if (!StageSetting.IsAfterAllStageClearLooping(playingStageNumber))
        {
            // Party attack analytics are sent only outside the all-stage-clear loop.
            Analysis.SentPartyTotalAttack(playingStageNumber, GirlManager.GetAllPartyMemberTotalAttack());
        }

        //次のステージに進む
        playingStageNumber += 1;

        //全ステージクリア後のループの場合は、ステージ数を据え置く
        if (!StageSetting.IsExistStage(playingStageNumber))
        {
            // With 30 stages, clearing stage 30 gives 31, which does not exist, so 30 is played
            // again.
            playingStageNumber = StageSetting.GetTotalStageCount();
        }

        //全ステージクリアループ回数リセット
        UserData.SetPlaingStageNumberAfterAllStageClear(0);

        playingEnemyNumber = 1;
        UserData.SetPlayingStageNumber(playingStageNumber);
        UserData.SetPlayingEnemyNumber(playingEnemyNumber);

        DailyMission.UpResultIfNeed("BattleBossCount", string.Empty);
    }

    public void NextEnemyReadyByBossDead()
    {
        // Uses whatever stage and slot are current, which after BossDead are the next stage and
        // slot 1.
        NextStage();
    }

    /// <summary>
    /// Switches the screen to the current playingStageNumber. Stage data and bonus icons are
    /// reloaded, and the black side panel slides from x = 1500 to 0. The background and stage
    /// number are swapped while it covers the view, then it slides on to -1500. Halfway through
    /// that slide the counter is shown and the enemy appears, with progress returning when the
    /// appearance finishes.
    /// </summary>
    private void NextStage()
    {
        stageData = StageSetting.GetRealStageData(playingStageNumber);

        SetClearBonusIcon();

        animator.AllClear();

        sideBlackOutTF.localPosition = new Vector3(1500, 0, 0);
        sideBlackOutTF.gameObject.SetActive(true);

        animator.Add("NextStage", 0.2f, 1f, 1500, 0, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                sideBlackOutTF.localPosition = new Vector3(r, 0, 0);
            },
            onEnd: () =>
            {
                backgroundImage.mainTexture = Asset.Load(stageData.backgroundImageName, typeof(Texture2D)) as Texture2D;
                SetStageNumberImage();
            }
        );
        animator.Add("NextStage", 0.2f, 0f, 0, -1500, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                sideBlackOutTF.localPosition = new Vector3(r, 0, 0);
            },
            onHalf: () =>
            {
                // With 10 enemies and slot 1 after BossDead, the counter shows 10.
                restEnemyToBossCount.SetNumber(stageData.enemyCount - playingEnemyNumber + 1);
                restEnemyToBossObject.SetActive(true);
                enemyController.Appearance(playingStageNumber, playingEnemyNumber, () =>
                {
                    PlayBGM();
                    _enableBattleProgress = true;
                });
            },
            onEnd: () =>
            {
                // A boss killed by a special attack leaves _isSpecialAttacking set, and this is
                // where it is cleared.
                _isSpecialAttacking = false;
                sideBlackOutTF.gameObject.SetActive(false);
            }
        );
    }

    public static void NextStageText()
    {
        // Stage numbers are not shown during the all-stage-clear loop, so no effect plays there.
        if (StageSetting.IsAfterAllStageClearLooping(playingStageNumber))
        {
            return;
        }
        StageNumberEffectController.EffectStart(playingStageNumber);
    }

    private void SetStageNumberImage()
    {
        // In the loop the bonus icons and stage number are hidden and the all-clear marker shown;
        // outside it the reverse. The story parent is hidden in both cases.
        if (StageSetting.IsAfterAllStageClearLooping(playingStageNumber))
        {
            clearBonusIconParentGO.SetActive(false);
            nextStoryParentGO.SetActive(false);
            nowStageNumber.transform.parent.gameObject.SetActive(false);

            allStageClearObject.SetActive(true);
        }
        else
        {
            clearBonusIconParentGO.SetActive(true);
            nextStoryParentGO.SetActive(false);
            nowStageNumber.SetNumber(playingStageNumber);
            nowStageNumber.transform.parent.gameObject.SetActive(true);

            allStageClearObject.SetActive(false);
        }
    }

    //bossWarning
    public void BossWarning()
    {
        // Plays the boss warning and brings the boss in. The clear bonus display is disabled,
        // earlier animations cleared, and the BGM replaced by the warning sound. Each warning part
        // is then reset to transparent at its start position. The stages chain through end
        // callbacks: fade-in, text zoom, short wait, boss appearance with text spin-out, then
        // BossWarningEnd.
        ClearBonusController.ForceDisable();
        animator.AllClear();

        Sound.StopBGM();
        Sound.BossWarning(0.7f);

        //BossWarningに必要なパーツを初期化
        bossWarningTextSR.color = new Color(1, 1, 1, 0);
        bossWarningTextTF.eulerAngles = new Vector3(0, 0, 0);
        bossWarningTextTF.gameObject.SetActive(true);
        foreach (var bossBarSprite in bossBarWarningSprites)
        {
            bossBarSprite.color = new Color(1, 1, 1, 0);
        }
        bossTopBarTF.localPosition = new Vector3(520, 337, 0);
        bossBottomBarTF.localPosition = new Vector3(-520, -337, 0);
        bossTopBarTF.gameObject.SetActive(true);
        bossBottomBarTF.gameObject.SetActive(true);
        bossWarningTopRedSR.color = new Color(1, 1, 1, 0);
        bossWarningBottomRedSR.color = new Color(1, 1, 1, 0);
        bossWarningTopRedSR.gameObject.SetActive(true);
        bossWarningBottomRedSR.gameObject.SetActive(true);
        // Starts the red line pulse, which keeps re-adding itself until the animator is cleared.
        BossWarningObiRed();
        bossWarningBackgroundSR.color = new Color(1, 1, 1, 0);
        bossWarningBackgroundSR.gameObject.SetActive(true);

        //アニメーション準備
        animator.Add("FirstAlpha", 0.5f, 0, 0, 1, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningBackgroundSR.color = new Color(1, 1, 1, r);
                foreach (var bossBarSprite in bossBarWarningSprites)
                {
                    bossBarSprite.color = new Color(1, 1, 1, r);
                }
            }, onEnd: () =>
            {
                BossWarningStep2();
            });

        // The top bar runs from x = 520 to -520 while the bottom bar mirrors it through r * -1 at
        // y = -337.
        animator.Add("Obi", 10, 0, 520, -520, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossTopBarTF.localPosition = new Vector3(r, 337, 0);
                bossBottomBarTF.localPosition = new Vector3(r * -1, -337, 0);
            }, onEnd: () => { });
    }

    //Obiの赤ライン
    private void BossWarningObiRed()
    {
        // Pulses the red lines from alpha 0 to 1 and back. The second entry's end calls this
        // method again, so the pulse repeats until the animator is cleared.
        animator.Add("ObiRed", 0.5f, 0, 0, 1, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningTopRedSR.color = new Color(1, 1, 1, r);
                bossWarningBottomRedSR.color = new Color(1, 1, 1, r);
            }, onEnd: () => { });

        animator.Add("ObiRed", 0.5f, 0, 1, 0, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningTopRedSR.color = new Color(1, 1, 1, r);
                bossWarningBottomRedSR.color = new Color(1, 1, 1, r);
            }, onEnd: () =>
            {
                BossWarningObiRed();
            });
    }

    /// <summary>
    /// Fades the warning text in while its scale drops from 300 to 100 with QuinticIn, then
    /// animates it from 100 to 115. The end of that second scale entry calls BossWarningStep3.
    /// </summary>
    private void BossWarningStep2()
    {
        animator.Add("textImageAlpha", 0.7f, 0, 0, 1, Animator.Animation.QuinticIn,
            onUpdate: (float r) =>
            {
                bossWarningTextSR.color = new Color(1, 1, 1, r);
            }, onEnd: () => { });


        // One scale setter shared by both size entries keeps x, y and z equal.
        Action<float> scaleAnimator = (float r) =>
        {
            bossWarningTextTF.localScale = new Vector3(r, r, r);
        };

        animator.Add("textImageSize", 0.7f, 0, 300, 100, Animator.Animation.QuinticIn,
            onHalf: () =>
            {
                bossWarningTextTF.localScale = new Vector3(300, 300, 300);
            }, onUpdate: scaleAnimator, onEnd: () => { });

        animator.Add("textImageSize", 0.3f, 0, 100, 115, Animator.Animation.QuinticJump,
            onHalf: () => { }, onUpdate: scaleAnimator, onEnd: () =>
            {
                BossWarningStep3();
            });
    }

    private void BossWarningStep3()
    {
        // An Empty entry with no value updates, used only as a pause before BossWarningStep4.
        animator.Add("wait", 0.2f, 0, 0, 0, Animator.Animation.Empty,
            onHalf: null, onUpdate: null, onEnd: () =>
            {
                BossWarningStep4();
            });
    }

    /// <summary>
    /// Starts the boss appearance and meanwhile spins the text through 720 degrees, enlarges it
    /// from 100 to 2000 and fades it out. The background and bars fade to 0, and that fade's end
    /// runs BossWarningEnd.
    /// </summary>
    private void BossWarningStep4()
    {
        enemyController.Appearance(playingStageNumber, playingEnemyNumber, () =>
        {
            // Every caller of BossWarning has slot 0 set, so PlayBGM picks the boss track here.
            PlayBGM();
            //最初にクリアされていないステージ(ステージクリアボーナス解放)にストーリーがあれば、表示する
            if (!StageSetting.IsAfterAllStageClearLooping(playingStageNumber) &&
                StoryController.storyData.ContainsKey("BattleBossStage" + playingStageNumber))
            {
                StoryController.SetStoryReady("BattleBossStage" + playingStageNumber, () =>
                {
                    _enableBattleProgress = true;
                });

                GameObject storyObj = Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)) as GameObject) as GameObject;
                storyObj.transform.parent = this.transform.parent;
                storyObj.GetComponent<StoryController>().StoryStart();
            }
            else
            {
                _enableBattleProgress = true;
            }
        });
        animator.Add("textImageRotatin", 1, 0, 0, 720, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningTextTF.eulerAngles = new Vector3(0, 0, r);
            });

           animator.Add("textImageSize", 1, 0, 100, 2000, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningTextTF.localScale = new Vector3(r, r, r);
            });

        animator.Add("textImageAlpha", 1, 0, 1, 0, Animator.Animation.QuinticOut,
            onUpdate: (float r) =>
            {
                bossWarningTextSR.color = new Color(1, 1, 1, r);
            }, onEnd: () => { });

        animator.Add("End", 0.5f, 0, 1, 0, Animator.Animation.Linear,
            onUpdate: (float r) =>
            {
                bossWarningBackgroundSR.color = new Color(1, 1, 1, r);
                foreach (var bossBarSprite in bossBarWarningSprites)
                {
                    bossBarSprite.color = new Color(1, 1, 1, r);
                }
            }, onEnd: () =>
            {
                BossWarningEnd();
            });
    }

    private void BossWarningEnd()
    {
        // Clears the animator, leaving nothing to re-add the red pulse, and hides every warning
        // part until BossWarning shows them again.
        animator.AllClear();

        bossWarningBackgroundSR.gameObject.SetActive(false);
        bossWarningTextTF.gameObject.SetActive(false);
        bossTopBarTF.gameObject.SetActive(false);
        bossBottomBarTF.gameObject.SetActive(false);
        bossWarningTopRedSR.gameObject.SetActive(false);
        bossWarningBottomRedSR.gameObject.SetActive(false);
    }

    public void GoToBoss()
    {
        // The slot is pushed far past enemyCount, so when NextEnemyReady next increments it the
        // slot exceeds enemyCount and becomes the boss.
        playingEnemyNumber = 99999999;
        enemyController.Damage(999999999999999999L, new Vector3(0, 0, 0));
    }

    public void ForceDead()
    {
        // Lethal damage to the current enemy without changing the slot.
        enemyController.Damage(999999999999999999L, new Vector3(0, 0, 0));
    }

    public void ForceClear()
    {
        // Slot 0 and the isBoss mark make the lethal hit count as a boss kill.
        playingEnemyNumber = 0;
        enemyController.realEnemyData.isBoss = true;
        enemyController.Damage(999999999999999999L, new Vector3(0, 0, 0));
    }

    private void ClearBonusGet()
    {
        // A null or empty bonus type grants nothing and skips ClearBonusController.SetReady.
        if (stageData.clearBonusType == string.Empty
            || stageData.clearBonusType == null)
        {
            return;
        }

        // gold adds the parsed amount and girl adds the girl named by clearBonusValue. A value
        // that fails to parse only skips that grant; any non-empty type, known or not, still
        // reaches SetReady.
        switch (stageData.clearBonusType)
        {
            //ゴールド
            case "gold":
                try
                {
                    //ゴールド加算
                    UserData.UpGoldCount(long.Parse(stageData.clearBonusValue));
                }
                catch (Exception) { }
                break;
            //新しい娘
            case "girl":
                UserData.NewGirlGet(stageData.clearBonusValue);
                break;
            //餌IDを加算しない餌
            case "itemEnable":
                try
                {
                    // The obtainable food level is only raised: level 3 with value "5" becomes 5,
                    // while value "2" leaves 3.
                    if (UserData.GetGetableFoodLevel() < int.Parse(stageData.clearBonusValue))
                    {
                        UserData.SetGetableFoodLevel(int.Parse(stageData.clearBonusValue));
                    }
                }
                catch (Exception) { }
                break;
        }

        ClearBonusController.SetReady(stageData.clearBonusType, stageData.clearBonusValue);
    }

    private void SetClearBonusIcon()
    {
        //未クリアのステージだったら、クリアボーナスアイコンを表示対象のものだけにする
        if (UserData.IsClearStage(playingStageNumber))
        {
            clearBonusIcon["girl"].SetActive(false);
            clearBonusIcon["gold"].SetActive(false);
            clearBonusIcon["itemEnable"].SetActive(false);
        }
        else
        {
            clearBonusIcon["girl"].SetActive(stageData.clearBonusType == "girl");
            clearBonusIcon["gold"].SetActive(stageData.clearBonusType == "gold");
            clearBonusIcon["itemEnable"].SetActive(stageData.clearBonusType == "itemEnable");

            if (stageData.clearBonusType == "itemEnable")
            {
                // The food icon sprite is taken from FallItemController.spriteCache under "Food_"
                // plus the bonus value, so that entry must already be cached.
                clearBonusIcon["itemEnable"].GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + stageData.clearBonusValue];
            }
        }
    }

    public void SetPleaseReplyFlag(bool setFlag)
    {
        // Sets player progress directly, leaving _isSpecialAttacking unchanged.
        _enableBattleProgress = setFlag;
    }

    public void SpecialAttackFire(int battleMenberIndex, SpecialAttackManager specialAttackManager)
    {
        // Only runs while progress is enabled and switches it off at once, so a second attack
        // cannot start before this one resolves. The single member's result goes to the same
        // handler as a team attack.
        if (!_enableBattleProgress)
        {
            return;
        }
        _enableBattleProgress = false;
        _isSpecialAttacking = true;

        SpecialAttack.SpecialAttackResult result = girlManager.SpecialAttackFire(battleMenberIndex);
        L2.Debug.Log(battleMenberIndex + "の必殺技発動 totalDamage:" + result.totalDamage
            + " maxDeadEnemyCount:" + result.maxDeadEnemyCount);
        SpecialAttackResult(new int[] { battleMenberIndex }, specialAttackManager, result);
    }

    public void SpecialAttackFire_AllMember(int[] memberList, SpecialAttackManager specialAttackManager)
    {
        // Same guard as SpecialAttackFire, with one combined result for all listed members.
        if (!_enableBattleProgress)
        {
            return;
        }
        _enableBattleProgress = false;
        _isSpecialAttacking = true;

        SpecialAttack.SpecialAttackResult result = girlManager.SpecialAttackFire_AllMember(memberList);
        L2.Debug.Log("全員の必殺技発動 totalDamage:" + result.totalDamage 
            + " maxDeadEnemyCount:" + result.maxDeadEnemyCount);
        SpecialAttackResult(memberList, specialAttackManager, result);
    }

    /// <summary>
    /// Resolves the attack. No damage returns control at once, and damage below the enemy's HP is
    /// applied in the effect's first callback. A lethal hit on the boss only applies the damage,
    /// while a lethal hit on a normal enemy chains kills through later slots. In each damaging case
    /// the second callback only restores play and the third does nothing.
    /// </summary>
    private void SpecialAttackResult(int[] memberList, SpecialAttackManager specialAttackManager, SpecialAttack.SpecialAttackResult result)
    {
        //ダメージ0の場合処理なし
        if (result.totalDamage == 0)
        {
            _enableBattleProgress = true;
            return;
        }

        // Non-lethal: the damage is applied and shown at (300, 0, 0), member timers reset, and
        // play and the special attack flag restored.
        if (result.totalDamage < enemyController.GetHp())
        {
            specialAttackManager.StartSpecialAttackEffect(() =>
            {
                enemyController.Damage(result.totalDamage, new Vector3(300, 0, 0));
                enemyController.DamageAction();
                DamageTextController.SetNewStart(result.totalDamage, new Vector3(300, 0, 0));
                SetGirlSpecialAttackNextTime(memberList);
                _enableBattleProgress = true;
                _isSpecialAttacking = false;
            }, () =>
            {
                _enableBattleProgress = true;
                _isSpecialAttacking = false;
            },
            () => { });
        }
        else
        {
            // On the boss the damage is applied without restoring play; NextStage later clears
            // _isSpecialAttacking.
            if (playingEnemyNumber == 0)
            {
                //ボスは一体倒せばそれ以上いない
                specialAttackManager.StartSpecialAttackEffect(() =>
                {
                    enemyController.Damage(result.totalDamage, new Vector3(300, 0, 0));
                    DamageTextController.SetNewStart(result.totalDamage, new Vector3(300, 0, 0));
                    SetGirlSpecialAttackNextTime(memberList);
                }, () =>
                {
                    _enableBattleProgress = true;
                }, () => { });
            }
            else
            {
                //敵複数倒せる&&倒しきれなかった場合
                specialAttackManager.StartSpecialAttackEffect(() =>
                {
                    L2.Debug.Log("何匹か倒せました");

                    // Holds damage not yet spent on kills.
                    long totalDamage_temp = result.totalDamage;
                    int realDeadCount = 0;
                    Dictionary<int, int> dropItemTemp = new Dictionary<int, int>();
                    // After a 0.3 s wait the enemy currently shown is played out as killed by the
                    // special attack.
                    AddWaitTask("DeadForSpecialAttack", 0.3f, () =>
                    {
                    }, ()=>
                    {
                        enemyController.DeadForSpecialAttack();
                    });

                    // Each kill pays the current enemy's HP. With 250 damage, 100 HP enemies and
                    // maxDeadEnemyCount 5, two die, 50 is left and the third survives.
                    // ResetForSpecialAttack loads the next slot so GetHp reads its HP on the next
                    // pass.
                    for (int i = 1; i <= result.maxDeadEnemyCount; i++)
                    {
                        if (totalDamage_temp < enemyController.GetHp())
                        {
                            break;
                        }
                        else
                        {
                            realDeadCount += 1;
                            totalDamage_temp -= enemyController.GetHp();
                            playingEnemyNumber++;

                            // The extra dead-enemy animation is added only for the 2nd to 9th
                            // kills.
                            if (i != 1 && i < 10)
                            {
                                //エフェクトが緊張感高まる感じになる
                                specialAttackManager.SetEnemyDeadAnimation(enemyController.realEnemyData.SSFileName);
                            }

                            //倒した分エネミードロップを実装
                            for (int j = 1; j <= enemyController.realEnemyData.deadItemCount; j++)
                            {
                                int dropItemId = GirlSetting.DropItemLot();
                                if (!dropItemTemp.ContainsKey(dropItemId))
                                {
                                    dropItemTemp[dropItemId] = 0;
                                }
                                dropItemTemp[dropItemId]++;
                            }
                            DailyMission.UpResultIfNeed("BattleEnemyCount", string.Empty);

                            //ボス撃破チェック
                            if (playingEnemyNumber > stageData.enemyCount)
                            {
                                playingEnemyNumber = 0;
                                break;
                            }

                            enemyController.ResetForSpecialAttack(playingStageNumber, playingEnemyNumber);
                        }
                    }

                    UserData.SetPlayingEnemyNumber(playingEnemyNumber);
                    SetGirlSpecialAttackNextTime(memberList);

                    specialAttackManager.CrushingEffect(realDeadCount);

                    // When the boss was reached this shows enemyCount + 1, but the counter is
                    // hidden below.
                    restEnemyToBossCount.SetNumber(stageData.enemyCount - playingEnemyNumber + 1);

                    //1.3秒後に一気にアイテムドロップ
                    AddWaitTask("fallItemWait", 1.3f, () =>
                    {
                    },
                    () =>
                    {
                        // Each dropped item is added to pending harvest and spawned falling from y
                        // = 700 at a random x from -300 to 399.
                        foreach (var dI in dropItemTemp)
                        {
                            AddWaitHarvestItem(dI.Key, dI.Value);

                            for (int j = 1; j <= dI.Value; j++)
                            {
                                FallItemController.SetNewStart(dI.Key, new Vector3(UnityEngine.Random.Range(-300, 400), 700, 0));
                            }
                        }
                    });

                    // Reaching the boss keeps progress off; after 2 s the boss warning starts and
                    // the special attack flag is cleared.
                    if (playingEnemyNumber == 0)
                    {
                        //ボスだったら波口で出ない
                        enemyController.DeadForSpecialAttack();

                        _enableBattleProgress = false;

                        restEnemyToBossObject.SetActive(false);

                        AddWaitTask("BossWarningWait", 2.0f, () =>
                        {
                        },
                        () =>
                        {
                            BossWarning();
                            _isSpecialAttacking = false;
                        });
                    }
                    else
                    {
                        // Otherwise the next enemy appears after 1 s. If fewer died than
                        // maxDeadEnemyCount, the leftover damage hits it, as the 50 in the example
                        // does; if every possible kill happened, the leftover is dropped.
                        AddWaitTask("AppearanceWait", 1.0f, () =>
                        {
                        },
                        () =>
                        {
                            //炎演出→OK演出→進行可能になる
                            enemyController.Appearance(playingStageNumber, playingEnemyNumber, () =>
                            {
                                if (realDeadCount != result.maxDeadEnemyCount)
                                {
                                    enemyController.Damage(totalDamage_temp, new Vector3(300, 0, 0));
                                }
                                _enableBattleProgress = true;
                                _isSpecialAttacking = false;
                            });
                        });
                    }

                }, () =>
                {
                    _enableBattleProgress = true;
                    _isSpecialAttacking = false;
                },
                () => { });
            }

        }
    }

    /// <summary>
    /// Restarts the special attack timers of the members who fired and resets the shared special
    /// attack meter.
    /// </summary>
    private void SetGirlSpecialAttackNextTime(int[] memberList)
    {
        Layout_Battle.girlManager.SetGirlSpecialAttackNextTime(memberList);
        Layout_Battle.specialAttackMeterManager.Reset();
    }
}
