/*
 * Drives the raid boss battle screen: it wires scene objects into the static fields of the girl,
 * enemy, effect, drop and battle-manager controllers, routes tap, long-tap and swipe input to
 * them, and runs the per-frame long-tap meter. Setup happens in Initialize, partly in lambdas
 * queued on stepInitialize, so the controllers' static references exist before input handlers
 * fire. Each time the layout becomes active, OnActiveLayout logs in to the server and fetches boss
 * data if none is loaded. It then calls AfterLogin, which reads the user's upgrade levels and
 * starts the battle. Loop drains and refills the long-tap meter and refreshes stamina icons while
 * battle progress is off.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using NendUnityPlugin.AD;
using L2 = com.dornetro.unityLibraries.L2;

public class Layout_RaidBossBattle : L2_LayoutController
{
    public static RaidBossGirlManager girlManager;
    public static RaidBossEnemyController enemyController;
    public static RaidBossBattleManager battleManager;
    public static ItemGetCounterController itemGetCounterController;
    public static ItemGetCounterController flagGetCounterController;
    public static ItemGetCounterController medalGetCounterController;

    /// <summary>
    /// Seconds of long-tap attack available when the meter is full; AfterLogin replaces this with
    /// the table value for the user's long-tap level.
    /// </summary>
    private float longTapAttackTimeBase = 5.0f;

    private static bool longTapAttacking = false;
    /// <summary>
    /// Seconds of long-tap attack left; Loop keeps it between 0 and longTapAttackTimeBase.
    /// </summary>
    private float longTapAttackTimeRest = 0.0f;
    /// <summary>
    /// Seconds the meter takes to refill from empty to full; Loop divides by it to get the refill
    /// rate.
    /// </summary>
    private float longTapAttackRepairTimeBase = 0.0f;

    private static RaidBossItemSwipeController itemSwipeController;

    private static ImageNumber debugFPS;
    /// <summary>
    /// Seconds before DebugFPS starts writing the frame rate.
    /// </summary>
    private float DebugViewWait = 1.0f;

    private int debugTapAttackCount;
    private static ImageNumber debugTapCount;
    public static ImageNumber debugEnemyHp;

    public override void Initialize()
    {
        //最初の1回だけ
        this.isFirstLayout = true;


        //ステップ１
        stepInitialize.Add(() => 
        {
            //ガール画像キャッシュを作る
            GirlController.MakeSpriteCache();
            AttackEffectController.MakeSpriteCache();


            //UI
            itemGetCounterController = Find("UI/ItemGetCount").GetComponent<ItemGetCounterController>();
            itemGetCounterController.Initialize();
            flagGetCounterController = Find("UI/PointGetCount").GetComponent<ItemGetCounterController>();
            flagGetCounterController.Initialize();
            medalGetCounterController = Find("UI/MedalGetCount").GetComponent<ItemGetCounterController>();
            medalGetCounterController.Initialize();

            //ガール
            RaidBossGirlController.baseObject = Find("Girls/GirlBase");
            RaidBossGirlController.parentTransform = FindTransform("Girls/GirlParent");
            Hide("Girls/GirlBase");

            //エフェクト
            AttackEffectController.baseObject = Find("AttackEffects/AttackEffectBase");
            AttackEffectController.parentTransform = FindTransform("AttackEffects/AttackEffectParent");
            AttackEffectController.Initialize();
        });

        //ステップ２
        stepInitialize.Add(() => 
        {
            DamageTextController.baseObject = Find("DamageText/DamageTextBase");
            DamageTextController.parentTransform = FindTransform("DamageText/DamageTextParent");
            DamageTextController.Initialize();

            FallItemController.baseObject = Find("FallItems/FallItemBase");
            FallItemController.parentTransform = FindTransform("FallItems/FallItemParent");
            RaidBossFallItemController.Initialize();

            FallItemBoxController.baseObject = Find("FallItems/FallItemBoxBase");
            FallItemBoxController.parentTransform = FindTransform("FallItems/FallItemBoxParent");
            RaidBossFallItemBoxController.Initialize();

            RaidBossFallFlagController.baseObject = Find("FallItems/FallFlagBase");
            RaidBossFallFlagController.parentTransform = FindTransform("FallItems/FallFlagParent");
            RaidBossFallFlagController.Initialize();

            RaidBossFallMedalController.baseObject = Find("FallItems/FallMedalBase");
            RaidBossFallMedalController.parentTransform = FindTransform("FallItems/FallMedalParent");
            RaidBossFallMedalController.Initialize();

            RaidBossFallGoldController.baseObject = Find("FallItems/FallGoldBase");
            RaidBossFallGoldController.parentTransform = FindTransform("FallItems/FallGoldParent");
            RaidBossFallGoldController.Initialize();

            RaidBossEnemyController.hpMeterTF = FindTransform("UI/EnemyHPMeter/Sizer");
            RaidBossBattleManager.backgroundImage = Find("BackgroundImage").GetComponent<UITexture>();
            RaidBossBattleManager.stageName = FindUILabel("UI/StageName");
            RaidBossBattleManager.timeLimitImage = Find("UI/TimeLimit/Count").GetComponent<ImageNumber>();
            RaidBossBattleManager.timeUpUIObject = Find("UI/TimeUp");

            RaidBossBattleManager.hpMeterCountObject = Find("UI/HPMeterCount");
            RaidBossBattleManager.hpMeterCountImage = Find("UI/HPMeterCount/Count").GetComponent<ImageNumber>();

            RaidBossBattleManager.enemyLevelObject = Find("UI/EnemyLevel");
            RaidBossBattleManager.enemyLevelImage = Find("UI/EnemyLevel/Count").GetComponent<ImageNumber2>();

            RaidBossBattleManager.battleStartObject = Find("UI/BattleStart");
            RaidBossBattleManager.gekihaObject = Find("UI/Gekiha");
            RaidBossBattleManager.allStageClerObject = Find("UI/AllStageClear");
        }
        );

        //ステップ３
        stepInitialize.Add(() => 
        {
            //残りコントローラ
            girlManager = Find("Girls").GetComponent<RaidBossGirlManager>();
            enemyController = Find("Enemy").GetComponent<RaidBossEnemyController>();
            battleManager = Find("RaidBossBattleManager").GetComponent<RaidBossBattleManager>();


            //入力絡みはここに集中させます
            itemSwipeController =  Find("ItemSwipeArea").GetComponent<RaidBossItemSwipeController>();
        });


        //ステップ４

        stepInitialize.Add(() =>
        {
            //ロングタップエリア
            this.SetLongTapEvent(
                Find("TapAttackArea"),
                () =>
                {
                    // The tap count only grows while the enemy still has HP, so hits on a dead
                    // enemy are not counted.
                    if (L2.Debug.isEnableDebug == true && enemyController.IsAlive == true)
                    {
                        debugTapAttackCount++;
                        debugTapCount.SetNumber(debugTapAttackCount);
                    }

                    girlManager.TapAttack();
                },
                new Dictionary<int, float>()
                {
                    {1, 0.2f},
                    {5, 0.1f},
                    {15, 0.05f},
                },
                (int id, int count, float time, float deltaTime) =>
                {
                    // While the battle is paused, the hold does nothing and the flag is cleared so
                    // Loop refills the meter instead of draining it.
                    if (RaidBossBattleManager.enableBattleProgress == false)
                    {
                        longTapAttacking = false;
                        return;
                    }

                    // Tells Loop to drain the meter for as long as the hold keeps repeating.
                    longTapAttacking = true;

                    if (L2.Debug.isEnableDebug == true && enemyController.IsAlive == true)
                    {
                        debugTapAttackCount++;
                        debugTapCount.SetNumber(debugTapAttackCount);
                    }

                    girlManager.TapAttack();

                    // Once Loop has drained the meter to zero, the hold is ended even though the
                    // finger is still down.
                    if (longTapAttackTimeRest <= 0)
                    {
                        LongTapForceFinish(id);
                    }
                },
                () =>
                {
                    // Runs when the hold ends; clearing the flag lets Loop start refilling the
                    // meter.
                    longTapAttacking = false;
                }
            );

            // The swipe area accepts swipes only between press and release.
            L2.ClickEvent.SetOnPressEvent(Find("ItemSwipeArea"), () =>
            {
                itemSwipeController.enableSwipe = true;
            });

            L2.ClickEvent.SetOnReleaseEvent(Find("ItemSwipeArea"), () =>
            {
                itemSwipeController.enableSwipe = false;
            });

            //ニコ動コメント
            NiconicoCommentController.parentTF = this.FindTransform("NiconicoComment");
            NiconicoCommentController.baseObject = Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentBase") as GameObject;
            NiconicoCommentController.spriteManager = (Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentTexture_Prefab") as GameObject).GetComponent<SpriteManager>();
        });



        //ボタン系
        L2.ClickEvent.SetOnPressEvent(Find("UI/TimeUp/ButtonMoreBattle"), () =>
        {
            // With no stamina left, the stamina popup opens instead of a new battle.
            if (RaidBoss.GetCurrentStamina() <= 0)
            {
                L2_LayoutController.GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
                return;
            }

            // The TimeUp panel is hidden and the battle restarts only inside the UseStamina
            // callback, so a rematch needs the stamina to be spent first.
            RaidBoss.UseStamina(() =>
            {
                Hide("UI/TimeUp");
                battleManager.BattleStart(true);
            });
        });


        L2.ClickEvent.SetOnPressEvent(Find("UI/TimeUp/ButtonBack"), () =>
        {
            RaidBossBattleManager.BattleEnd();
        });


        L2.ClickEvent.SetOnPressEvent(Find("UI/TimeUp/DummyForBanner"), () =>
        {
            // The battle ends first, and the banner's click runs from the BattleEnd callback.
            RaidBossBattleManager.BattleEnd(() =>
            {
                Find("UI/TimeUp/Banner").GetComponent<BannerController>().OnClick();
            });
        });


        L2.ClickEvent.SetOnPressEvent(Find("UI/AllStageClear/ClickTaget"), () =>
        {
            RaidBossBattleManager.BattleEnd();
        });


        //激破時
        L2.ClickEvent.SetOnPressEvent(Find("UI/Gekiha/ClickTaget"), () =>
        {
            RaidBossBattleManager.BattleEnd();
        });

        //デバッグ
        debugFPS = Find("Debug/FPS").GetComponent<ImageNumber>();
        // All three debug counters are initialized even when debug is off, because OnActiveLayout
        // always writes to debugTapCount.
        debugFPS.Initialize(L2.Asset.LoadAllSprite("CommonSprite"));
        debugTapCount = Find("Debug/TapCount").GetComponent<ImageNumber>();
        debugTapCount.Initialize(L2.Asset.LoadAllSprite("CommonSprite"));
        debugEnemyHp = Find("Debug/EnemyHp").GetComponent<ImageNumber>();
        debugEnemyHp.Initialize(L2.Asset.LoadAllSprite("CommonSprite"));

        // Debug mode only hides the panel; the counters stay usable.
        if(L2.Debug.isEnableDebug == false)
        {
            Hide("Debug");
        }

        L2.ClickEvent.SetOnClickEvent(Find("Debug/TapCountClear"), () =>
        {
            debugTapAttackCount = 0;
            debugTapCount.SetNumber(debugTapAttackCount);
        });

        // On iOS the Nend banner on the time-up panel is hidden.
        if(L2.Globals.platformMode == L2.PlatformMode.iOS)
        {
            Find("UI/TimeUp/NendBanner").GetComponent<NendAdBanner>().Hide();
        }
    }

    /// <summary>
    /// Runs each time the layout becomes active: it hides the global header and bottom buttons,
    /// applies the effect setting, stops sound, and starts the login chain that ends in AfterLogin.
    /// </summary>
    public override void OnActiveLayout()
    {
        GlobalLayoutController.SetHeaderActive(false);
        GlobalLayoutController.SetBottomButtonActive(false);

        // Effects and damage text follow the same user setting, which is re-read on every
        // activation.
        AttackEffectController.enableEffect = UserData.Setting_IsEffectEnable();
        DamageTextController.enableEffect = UserData.Setting_IsEffectEnable();

        Sound.AllSoundStop();

        //ログイン
        //マスタデータをセットする
        GlobalAction.ServerLogin(() =>
        {
            //ユーザーの有効データ
            if (RaidBoss.currentRaidBossId == 0)
            {
                // When no boss id is loaded yet, boss data is downloaded before AfterLogin, so
                // AfterLogin can read the RaidBoss fields.
                RaidBoss.DownLoadBossData(() =>
                {
                    AfterLogin();
                });
            }
            else
            {
                AfterLogin();
            }
        });

        // These resets run right after ServerLogin is called, not from its callback; Loop later
        // clamps the meter to whatever base AfterLogin sets.
        longTapAttacking = false;
        longTapAttackTimeRest = longTapAttackTimeBase;

        debugTapAttackCount = 0;
        debugTapCount.SetNumber(debugTapAttackCount);
    }

    /// <summary>
    /// Applies the user's upgrade levels and starts the first battle; it runs only once login and
    /// boss data are ready.
    /// </summary>
    private void AfterLogin()
    {
        //スタミナ補充数ボタン表示業
        for (int i = 3; i <= 5; i++)
        {
            // Only the rematch button variant that matches the maximum stamina is shown. For
            // example, maxStaminaCount 4 shows child "4" and hides "3" and "5".
            Find("UI/TimeUp/ButtonMoreBattle/" + i).SetActive(i == RaidBoss.maxStaminaCount);
        }

        // The long-tap duration, refill time and tap multiplier are looked up by upgrade level, so
        // the level must be a valid index into each BattleSetting table.
        longTapAttackTimeBase = BattleSetting.longTapSecond[UserData.GetLongTapLevel()];
        longTapAttackRepairTimeBase = BattleSetting.longTapRepairSecond[UserData.GetLongTapLevel()];
        GirlController.tapAttackMagnification = BattleSetting.tapAttackMagnification[UserData.GetTapAttackLevel()];

        // Reset comes before BattleStart(false), so the first battle starts from a fresh manager
        // state.
        battleManager.Reset();
        battleManager.BattleStart(false);

    }
    /// <summary>
    /// Runs every frame: it updates the long-tap meter, refreshes stamina icons while the battle is
    /// not progressing, and updates the debug frame rate.
    /// </summary>
    public override void Loop()
    {
        //長押し時間を減らす
        if (longTapAttacking == true)
        {
            // Draining goes at one second per second, floored at zero.
            longTapAttackTimeRest -= Time.deltaTime;
            if (longTapAttackTimeRest < 0)
            {
                longTapAttackTimeRest = 0;
            }
        }
        else
        {
            // Refilling goes at base / repair per second, so from empty it takes repair seconds to
            // fill. For example, base 5 and repair 10 refill 0.5 per second and reach 5 after 10
            // seconds.
            longTapAttackTimeRest += ((longTapAttackTimeBase / longTapAttackRepairTimeBase) * Time.deltaTime);
            if (longTapAttackTimeRest > longTapAttackTimeBase)
            {
                longTapAttackTimeRest = longTapAttackTimeBase;
            }
        }

        // The meter's width is the fraction left; 2.5 of 5 seconds gives an x scale of 0.5.
        FindTransform("UI/LongTapMater/Sizer").localScale = new Vector3(longTapAttackTimeRest / longTapAttackTimeBase, 1, 1);


        // The stamina icons only matter on the time-up panel, so they are refreshed only while
        // battle progress is off.
        if(RaidBossBattleManager.enableBattleProgress == false)
        {
            this.StaminaUpdate();
        }

        DebugFPS();
    }

    /// <summary>
    /// Counts down to the next stamina refresh. It starts at 0, so the first call refreshes at
    /// once.
    /// </summary>
    private float staminaUpdateWait = 0.0f;
    private int nowStamina;
    private int nextStaminaRepairTime = 0;
    /// <summary>
    /// Reads the current stamina at most every 0.2 seconds and lights that many icons on every
    /// rematch button variant.
    /// </summary>
    private void StaminaUpdate()
    {
        this.staminaUpdateWait -= Time.deltaTime;
        if(this.staminaUpdateWait > 0)
        {
            return;
        }
        this.staminaUpdateWait = 0.2f;

        this.nowStamina = RaidBoss.GetCurrentStamina();


        // Each variant has as many icons as its name (5, 4 or 3), so i is capped per variant. With
        // stamina 2, icons 1 and 2 are lit in all three.
        for(int i = 1; i <= 5; i++)
        {
            Find("UI/TimeUp/ButtonMoreBattle/5/Stamina_" + i).SetActive(this.nowStamina >= i);
            if(i <= 4)
            {
                Find("UI/TimeUp/ButtonMoreBattle/4/Stamina_" + i).SetActive(this.nowStamina >= i);
            }
            if(i <= 3)
            {
                Find("UI/TimeUp/ButtonMoreBattle/3/Stamina_" + i).SetActive(this.nowStamina >= i);
            }
        }
    }


    /// <summary>
    /// Writes the frame rate only in debug mode and only after the DebugViewWait delay has counted
    /// down to zero.
    /// </summary>
    private void DebugFPS()
    {
        if(L2.Debug.isEnableDebug == false)
        {
            return;
        }
        DebugViewWait -= Time.deltaTime;
        if (DebugViewWait > 0)
        {
            return;
        }

        debugFPS.SetNumber(L2.SystemInfo.GetFPS());
    }
}
