/// <summary>
/// メイン戦闘画面 Layout Controller
/// </summary>
using System;
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Runs the main battle screen. Initialize binds scene objects into static fields of many
/// controllers through ordered setup steps, then registers the tap, swipe, navigation and debug
/// buttons. OnActiveLayout resets per-visit state and logs in to the server; only the login
/// callback, AfterLogin, loads the level-based long-tap values and starts the battle. Each frame,
/// Loop drains or refills the long-tap reserve and an optional ad-boost reserve, scales their meter
/// bars, and opens a reply popup once the battle has run long enough without the tap state
/// changing. The long-tap handler reads the same reserve to stop repeated attacks when it runs out.
/// </summary>
public class Layout_Battle : L2_LayoutController
{
    /// <summary>
    /// 連打攻撃中フラグ
    /// </summary>
    private static bool longTapAttacking;

    /// <summary>
    /// 連打貯蓄の時間
    /// </summary>
    float longTapAttackTimeBase = 5f;

    /// <summary>
    /// 連打貯蓄の時間の回復時間
    /// </summary>
    float longTapAttackRepairTimeBase;

    /// <summary>
    /// 現在の貯蓄時間
    /// </summary>
    float longTapAttackTimeRest;

    /// <summary>
    /// 連打貯蓄の時間
    /// </summary>
    float boostLongTapAttackTimeBase;

    /// <summary>
    /// 現在の貯蓄時間
    /// </summary>
    float boostLongTapAttackTimeRest;

    #region External Class

    /// <summary>ガールマネージャ</summary>
    public static GirlManager girlManager;

    /// <summary>エネミーのコントローラ</summary>
    public static EnemyController enemyController;

    /// <summary>バトルの全体管理</summary>
    public static BattleManager battleManager;

    /// <summary>取得カウンタ</summary>
    public static ItemGetCounterController itemGetCounterController;

    /// <summary>収穫するスワイプエリア</summary>
    static ItemSwipeController itemSwipeController;

    /// <summary>種カウンタ</summary>
    public static ItemGetCounterController seedGetCounterController;

    /// <summary>課金ガチャの管理クラス</summary>
    public static SummonExManager summonExManager;

    /// <summary>デバッグ用底フレーム数</summary>
    static ImageNumber debugFPS;

    /// <summary>デバッグ用タップ数</summary>
    int debugTapAttackCount;

    /// <summary>デバッグ用タップ数表示</summary>
    static ImageNumber debugTapCount;

    /// <summary>デバッグ用エネミーHP表示</summary>
    public static ImageNumber debugEnemyHp;

    /// <summary>必殺技ゲージのコントローラ</summary>
    public static SpecialAttackMeterManager specialAttackMeterManager;

    /// <summary>必殺技のマネージャ</summary>
    public static SpecialAttackManager specialAttackManager;

    #endregion

    public override void Initialize()
    {
        isFirstLayout = true;

        movieAdPopup = GetLayout("PopupMovieAd").GetComponent<PopupController>();

        //制限時間の数字を表示する
        movieAdPopup.FindUISprite("Alpha/Contents/Number_1").spriteName = "ExSummonPopup_Number_" + (int)(SummonExManager.timeLimitSetting % 10);
        // Together with the line above, this splits the time limit into two digit sprites: for 25,
        // 25 % 10 gives 5 for Number_1 and (int)(25 / 10f) gives 2 for Number_10.
        movieAdPopup.FindUISprite("Alpha/Contents/Number_10").spriteName = "ExSummonPopup_Number_" + (int)(SummonExManager.timeLimitSetting / 10f);

        // Setup blocks are added to stepInitialize in order. The sprite caches in the second block
        // depend on the base objects and parent transforms assigned in this first one.
        stepInitialize.Add(() =>
        {
            //取得カウンタコントローラーの生成
            itemGetCounterController = Find("UI/ItemGetCount").GetComponent<ItemGetCounterController>();
            itemGetCounterController.Initialize();

            //取得カウンタコントローラーの生成
            seedGetCounterController = Find("UI/SeedGetCount").GetComponent<ItemGetCounterController>();
            seedGetCounterController.Initialize();

            //ガール基本情報のセット
            GirlController.baseObject = Find("Girls/GirlBase");
            GirlController.parentTransform = FindTransform("Girls/GirlParent");
            // The template is stored before it is hidden, so the controller keeps its reference
            // while the template itself stays off screen.
            Hide("Girls/GirlBase");

            //攻撃エフェクト基本情報のセット
            AttackEffectController.baseObject = Find("AttackEffects/AttackEffectBase");
            AttackEffectController.parentTransform = FindTransform("AttackEffects/AttackEffectParent");
            // Initialize is called only after baseObject and parentTransform are set. The same
            // order is followed for every controller in the next blocks.
            AttackEffectController.Initialize();
        });

        stepInitialize.Add(() =>
        {
            //モンスターキャラクターとかのテクスチャの切り出し
            GirlController.MakeSpriteCache();
            // These caches are released again in OnLeaveLayout.
            AttackEffectController.MakeSpriteCache();
        });

        stepInitialize.Add(() =>
        {
            //ダメージテキスト基本情報のセット
            DamageTextController.baseObject = Find("DamageText/DamageTextBase");
            DamageTextController.parentTransform = FindTransform("DamageText/DamageTextParent");
            DamageTextController.Initialize();

            //収穫アイテム飛び出し基本情報のセット
            FallItemController.baseObject = Find("FallItems/FallItemBase");
            FallItemController.parentTransform = FindTransform("FallItems/FallItemParent");
            FallItemController.Initialize();

            //収穫アイテム飛び出し宝箱基本情報のセット
            FallItemBoxController.baseObject = Find("FallItems/FallItemBoxBase");
            FallItemBoxController.parentTransform = FindTransform("FallItems/FallItemBoxParent");
            FallItemBoxController.Initialize();

            //収穫タネ飛び出し基本情報のセット
            FallSeedController.baseObject = Find("FallItems/FallSeedBase");
            FallSeedController.parentTransform = FindTransform("FallItems/FallSeedParent");
            FallSeedController.Initialize();

            //EnemyのHPMタートランスフォーム保存
            EnemyController.hpMeterTF = FindTransform("UI/EnemyHPMeter/Sizer");
            // The same Effects transform is handed to both EnemyController and BattleManager.
            EnemyController.effectRoot = FindTransform("Effects");

            // BattleManagerのカウントテキストの登録と背景の登録
            BattleManager.backgroundImage = Find("BackgroundImage").GetComponent<UITexture>();
            BattleManager.effectRoot = FindTransform("Effects");
            BattleManager.nowStageNumber = Find("UI/StageCount/Count").GetComponent<ImageNumber2>();
            BattleManager.restEnemyToBossCount = Find("UI/EnemyCount/Count").GetComponent<ImageNumber>();
            BattleManager.restEnemyToBossObject = Find("UI/EnemyCount");
            BattleManager.allStageClearObject = Find("UI/AllStageClear");
            BattleManager.clearBonusIconParentGO = Find("UI/ClearBonusIcon");
            BattleManager.nextStoryParentGO = Find("UI/NextStory");
        });

        stepInitialize.Add(() =>
        {

            // Objectの登録
            girlManager = Find("Girls").GetComponent<GirlManager>();
            enemyController = Find("Enemy").GetComponent<EnemyController>();
            battleManager = Find("BattleManager").GetComponent<BattleManager>();
            itemSwipeController = Find("ItemSwipeArea").GetComponent<ItemSwipeController>();

            // ロード中に出るコメント
            NiconicoCommentController.parentTF = FindTransform("NiconicoComment");
            NiconicoCommentController.baseObject = Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentBase") as GameObject;
            NiconicoCommentController.spriteManager = (Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentTexture_Prefab") as GameObject).GetComponent<SpriteManager>();

            // ボーナスアイコンの登録
            BattleManager.clearBonusIcon["girl"] = Find("UI/ClearBonusIcon/girl");
            BattleManager.clearBonusIcon["gold"] = Find("UI/ClearBonusIcon/gold");
            BattleManager.clearBonusIcon["itemEnable"] = Find("UI/ClearBonusIcon/itemEnable");

            // 課金ガチャのコントローラを登録
            summonExManager = Find("SummonEx").GetComponent<SummonExManager>();
            SummonExManager.BonusChanceGO = Find("UI/Button_MovieAd");
            SummonExManager.MiniBannerGO = Find("UI/MiniBanner/MiniBanner");

            Find("UI/ClearBonus").GetComponent<ClearBonusController>().Initialize();

            //特殊必殺技メーターのコントローラ
            specialAttackMeterManager = Find("SpecialAttackMeter").GetComponent<SpecialAttackMeterManager>();
            specialAttackManager = Find("SpecialAttack").GetComponent<SpecialAttackManager>();
        });


        stepInitialize.Add(() =>
        {
            //連打エリアタップ処理
            System.Action<int> onRelease = (id) =>
            {
                // Clearing the flag on release makes Loop switch from draining the reserve to
                // refilling it.
                longTapAttacking = false;
            };

            GameObject tapAttackGameObject = Find("TapAttackArea");

            // 連打攻撃
            System.Action tapAttack = () =>
            {
                // Any single tap restarts the idle timer that Loop compares against maxReplyTime.
                checkReplyTime = 0;

                // The debug tap counter only counts taps made while the enemy is alive.
                if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug && enemyController.IsAlive)
                {
                    debugTapAttackCount++;
                    debugTapCount.SetNumber(debugTapAttackCount);
                }

                girlManager.TapAttack();
            };

            //上記はtapハンドリングだが、ここはlongtapのハンドリングになる
            Dictionary<int, float> longTapIntervalDic = new Dictionary<int, float>() 
            { 
                { 1, 0.2f }, 
                { 5, 0.1f }, 
                { 15, 0.05f }
            };

            // The repeat callback receives an id, count, time and delta; only the id is used, to
            // end this long tap.
            SetLongTapEvent(tapAttackGameObject, tapAttack, longTapIntervalDic, (id, count, time, deltaTime) =>
            {
                // Once battle progress is disabled, the long tap is ended and the flag cleared, so
                // the reserve refills rather than drains.
                if (!BattleManager.enableBattleProgress)
                {
                    //バトルが終了していたら連打を強制終了する
                    LongTapForceFinish(id);
                    longTapAttacking = false;
                    return;
                }

                // The flag is set on every repeat, and Loop drains longTapAttackTimeRest for as
                // long as it stays true.
                longTapAttacking = true;

                if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug && enemyController.IsAlive)
                {
                    debugTapAttackCount++;
                    debugTapCount.SetNumber(debugTapAttackCount);
                }

                girlManager.TapAttack();

                // Loop clamps the reserve at 0, so this test catches the exact zero and ends the
                // hold. The next press starts again from whatever has refilled.
                if (longTapAttackTimeRest <= 0)
                {
                    LongTapForceFinish(id);
                }
            }, onRelease);

            //アイテムスワイプエリア当たり判定登録
            ClickEvent.SetOnPressEvent(Find("ItemSwipeArea"), () =>
            {
                // Swiping is enabled only between press and release on the area.
                itemSwipeController.enableSwipe = true;
            });

            ClickEvent.SetOnReleaseEvent(Find("ItemSwipeArea"), () =>
            {
                itemSwipeController.enableSwipe = false;
            });

            //農場画面にもどるボタン登録処理
            ClickEvent.SetOnClickEvent(Find("UI/Button_Back"), () =>
            {
                (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip).PlaySEAutoChannel();
                Control.ChangeScene("FarmScene", string.Empty, false);
            });

            ClickEvent.SetOnClickEvent(Find("UI/Button_AddCharacter"), () =>
            {
                (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip).PlaySEAutoChannel();
                Control.ChangeScene("PowerUpScene", "Layout_AddCharacter", false);
            });

            ClickEvent.SetOnClickEvent(Find("UI/Button_PowerUp"), () =>
            {
                (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip).PlaySEAutoChannel();
                Control.ChangeScene("PowerUpScene", string.Empty, false);
            });

            ClickEvent.SetOnClickEvent(GetLayout("Popup_Reply").Find("Alpha/Contents/ButtonOK"), () =>
            {
                (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip).PlaySEAutoChannel();
                // Resets the flag that Loop cleared when it opened this popup, and restarts the
                // idle timer so the popup does not reopen at once.
                battleManager.SetPleaseReplyFlag(setFlag: true);
                checkReplyTime = 0f;
                GetLayout("Popup_Reply").GetComponent<PopupController>().ClosePopup();
            });

            //ブースト表示を隠す
            Hide("UI/LongTapMater/BonusEnable");

            //ブーストゲージを隠す
            Hide("UI/LongTapMater/Sizer2");
        });

        System.Action tutorialCloseFunction = () =>
        {
            (Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip).PlaySEAutoChannel();
            GetLayout("Popup_Tutorial").GetComponent<PopupController>().ClosePopup();
        };

        //閉じるボタンの登録
        ClickEvent.SetOnClickEvent(GetLayout("Popup_Tutorial").Find("Alpha/Contents/Popup_ButtonClose"), tutorialCloseFunction, UIButtonMessage.Trigger.OnClick);

        // FPSの登録
        debugFPS = Find("Debug/FPS").GetComponent<ImageNumber>();
        // All three debug number displays are initialized from the same CommonSprite sprite set.
        debugFPS.Initialize(Asset.LoadAllSprite("CommonSprite"));

        // デバッグタップ数の登録
        debugTapCount = Find("Debug/TapCount").GetComponent<ImageNumber>();
        debugTapCount.Initialize(Asset.LoadAllSprite("CommonSprite"));

        // EnemyのHP表示登録
        debugEnemyHp = Find("Debug/EnemyHp").GetComponent<ImageNumber>();
        debugEnemyHp.Initialize(Asset.LoadAllSprite("CommonSprite"));

        //デバッグルームに飛ぶボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/DebugRoom"), () =>
        {
            Control.ChangeScene("MenuScene", "Layout_DebugRoom", false);
        },UIButtonMessage.Trigger.OnClick);

        //デバッグタップ数をクリアするボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/TapCountClear"), () =>
        {
            debugTapAttackCount = 0;
            debugTapCount.SetNumber(debugTapAttackCount);
        });

        //デバッグ用課金ガチャ起動ボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/Summon"), () =>
        {
            summonExManager.SummonStart();
        });

        //デバッグ用ステージ移動ボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/StageChange"), () =>
        {
            StageNumberEffectController.EffectStart(4);
        });

        //デバッグ用ボスステージへボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/GoToBoss"), () =>
        {
            battleManager.GoToBoss();
        });

        //デバッグ用必殺技1ボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/SpecialAttack_1"), () =>
        {
        });

        //デバッグ用必殺技2ボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/SpecialAttack_2"), () =>
        {
            // The SpecialAttackManager is looked up again here rather than read from the cached
            // static field.
            battleManager.SpecialAttackFire(1, Find("SpecialAttack").GetComponent<SpecialAttackManager>());
        });

        //デバッグ用必殺技3ボタンの登録
        ClickEvent.SetOnClickEvent(Find("Debug/SpecialAttack_3"), () =>
        {
            battleManager.SpecialAttackFire(2, Find("SpecialAttack").GetComponent<SpecialAttackManager>());
        });

        //即死ボタン登録
        ClickEvent.SetOnClickEvent(Find("Debug/ForceDead"), () =>
        {
            battleManager.ForceDead();
        });

        //アイテム200個ドロップ
        ClickEvent.SetOnClickEvent(Find("Debug/Food200"), () =>
        {
            // Runs 200 times. Each pass draws one item id, registers one unit of it as waiting for
            // harvest, and launches a falling item at x = 300.
            for (int i = 1; i <= 200; i++)
            {
                var itemId = GirlSetting.DropItemLot();

                BattleManager.AddWaitHarvestItem(itemId, 1);

                //アイテムをフリック
                FallItemController.SetNewStart(itemId, new Vector3(300f, default(float), default(float)), false);
            }
        });

        //強制クリアボタン
        ClickEvent.SetOnClickEvent(Find("Debug/ForceClear"), () =>
        {
            battleManager.ForceClear();
        });


        // Declared before assignment so the ItemLog and Reload handlers below share one delegate.
        Action logReload = null;
        logReload = () =>
        {
            FindUILabel("Debug/ItemLogDetail/White/Label").text = string.Empty;
        };

        ClickEvent.SetOnClickEvent(Find("Debug/ItemLog"), () =>
        {
            logReload();
            // Each click flips the detail panel between shown and hidden.
            Find("Debug/ItemLogDetail").SetActive(!Find("Debug/ItemLogDetail").activeSelf);
        });

        ClickEvent.SetOnClickEvent(Find("Debug/ItemLogDetail/Reload"), () =>
        {
            logReload();
        });

        // Outside debug mode the whole Debug tree is hidden, though its click handlers stay
        // registered.
        if (!com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Hide("Debug");
        }
    }


    /// <summary>
    /// Unity calls this with true on pause and false on resume. The boost switch is refreshed both
    /// times, and the resume hook is registered only on resume.
    /// </summary>
    public void OnApplicationPause(bool flag)
    {
        if (UserData.IsMovieAdBoostReady())
        {
            Show("UI/MoviewBoostSwitch");
        }
        else
        {
            Hide("UI/MoviewBoostSwitch");
        }

        if (!flag)
        {
            //アプリ復帰時の処理を登録する
            Action action = () =>
            {
                GlobalAction.GameOnResume();
            };

            Control.SetOnApplicationResumeEvent(action);
        }
    }

    public override void OnActiveLayout()
    {
        // The boost switch is shown only while the ad boost is ready, matching the check made on
        // pause and resume.
        if (UserData.IsMovieAdBoostReady())
        {
            Show("UI/MoviewBoostSwitch");
        }
        else
        {
            Hide("UI/MoviewBoostSwitch");
        }

        //ヘッダーを隠す
        GlobalLayoutController.SetHeaderActive(false);

        //下にあるバーを隠す
        GlobalLayoutController.SetBottomButtonActive(false);

        //ボタンの矢印チュートリアルが見られたか
        if (!UserData.IsTutorialViewed("Button_BackOpen"))
        {
            GetLayout("Layout_Battle").Hide("UI/Button_Back/Finger");
        }

        //エフェクトのON/OFF
        AttackEffectController.enableEffect = UserData.Setting_IsEffectEnable();
        DamageTextController.enableEffect = UserData.Setting_IsEffectEnable();

        // The battle does not start until the login callback runs AfterLogin.
        GlobalAction.ServerLogin(() =>
        {
            AfterLogin();
        });

        longTapAttacking = false;
        // At this point longTapAttackTimeBase still holds 5 on first activation, or the previous
        // visit's value. The level-based value replaces it only after login.
        longTapAttackTimeRest = longTapAttackTimeBase;
        itemGetCounterController.SetNumber(0);
        debugTapAttackCount = 0;
        debugTapCount.SetNumber(debugTapAttackCount);
    }

    private void AfterLogin()
    {
        //SSMonster表示用のサムネイル削除
        Hide("Enemy/SSImage");

        //レベルに応じた長押し貯蓄量の取得
        longTapAttackTimeBase = BattleSetting.longTapSecond[(int)UserData.GetLongTapLevel()];

        //再生成時間
        longTapAttackRepairTimeBase = BattleSetting.longTapRepairSecond[(int)UserData.GetLongTapLevel()];

        //レベルに応じた攻撃力倍率の取得
        GirlController.tapAttackMagnification = BattleSetting.tapAttackMagnification[(int)UserData.GetTapAttackLevel()];

        //Battleマネージャーのリセット
        battleManager.Reset();

        // 放置ボーナス初期化
        BattleManager.Absence(onResumeFlag: false);

        //バトルの開始
        battleManager.BattleStart();

        // Starts the repeating swap between the clear-bonus icon and the next-story label.
        SetIconChangeAnimation();

        //モンスター一覧提示の登録
        if (GlobalLayoutController.IsBottomOpen(6))
        {
            Show("UI/Button_AddCharacter");
            Show("UI/MiniBanner");
            Hide("UI/Button_AddCharacter_Hatena");
        }
        else
        {
            Hide("UI/Button_AddCharacter");
            Hide("UI/MiniBanner");
            Show("UI/Button_AddCharacter_Hatena");
        }

        //パワーアップ提示の登録
        if (GlobalLayoutController.IsBottomOpen(2))
        {
            Show("UI/Button_PowerUp");
            Hide("UI/Button_PowerUp_Hatena");
        }
        else
        {
            Hide("UI/Button_PowerUp");
            Show("UI/Button_PowerUp_Hatena");
        }

        // The idle timer is restarted once the battle begins, and the resume work runs only when
        // the global resume flag is set.
        checkReplyTime = 0;
        if (GlobalAction.onResumeFlag)
        {
            BattleManager.OnResume();
        }
    }


    public override void Loop()
    {
        // Idle time is only counted while the battle is progressing.
        if (BattleManager.enableBattleProgress)
        {
            //タップしているかが前回チェック時と違っていたら途切れたフラグを折る
            if (beforTapFlag != longTapAttacking)
            {
                beforTapFlag = longTapAttacking;
                checkReplyTime = 0;
            }

            // With maxReplyTime at 300, the popup opens after 300 s without activity. The timer
            // stops growing, so this branch repeats every frame until a tap or the OK button
            // resets it.
            if (checkReplyTime >= maxReplyTime)
            {
                //返信を促すポップアップ表示
                battleManager.SetPleaseReplyFlag(setFlag: false);
                GetLayout("Popup_Reply").GetComponent<PopupController>().OpenPopup();
            }
            else
            {
                checkReplyTime += Time.deltaTime;
            }
        }

        // Drain order: without a boost only the main reserve falls. With a boost, the boost
        // reserve falls first, and the main reserve only once the boost reserve is at or below 0.
        // The boost reserve is not clamped, so it can dip just below zero.
        if (longTapAttacking)
        {
            if (!isMovieBoosting)
            {
                //連打タイムを減らす
                longTapAttackTimeRest -= Time.deltaTime;
                if (longTapAttackTimeRest < 0)
                {
                    longTapAttackTimeRest = 0;
                }
            }
            else if (boostLongTapAttackTimeRest > 0)
            {
                //ブーストタイムを減らす
                boostLongTapAttackTimeRest -= Time.deltaTime;
            }
            else
            {
                //連打タイムを減らす
                longTapAttackTimeRest -= Time.deltaTime;
                if (longTapAttackTimeRest < 0)
                {
                    longTapAttackTimeRest = 0;
                }
            }
        }
        else
        {
            //連打貯蓄
            longTapAttackTimeRest += (longTapAttackTimeBase / longTapAttackRepairTimeBase) * Time.deltaTime;
            // The refill rate is base / repair seconds per second: with base 5 and repair 10 it
            // gains 0.5 per second, filling from empty in 10 s, capped at the base.
            if (longTapAttackTimeRest > longTapAttackTimeBase)
            {
                longTapAttackTimeRest = longTapAttackTimeBase;
            }

            // The boost reserve refills only after the main reserve is full, at the same rate, and
            // is capped at its own base.
            if (isMovieBoosting && longTapAttackTimeRest >= longTapAttackTimeBase)
            {
                boostLongTapAttackTimeRest += (longTapAttackTimeBase / longTapAttackRepairTimeBase) * Time.deltaTime;

                if (boostLongTapAttackTimeRest > boostLongTapAttackTimeBase)
                {
                    boostLongTapAttackTimeRest = boostLongTapAttackTimeBase;
                }
            }
        }

        if (isMovieBoosting)
        {
            // The boost bar's width is the share of boost reserve left.
            FindTransform("UI/LongTapMater/Sizer2").localScale = new Vector3(boostLongTapAttackTimeRest / boostLongTapAttackTimeBase, 1, 1);
            // The boost lifetime counts down every frame whether or not the player is tapping.
            // When it goes below 0, the boost UI is hidden and the boost ends.
            movieBoostRestTime -= Time.deltaTime;
            if (movieBoostRestTime < 0)
            {
                Hide("UI/LongTapMater/BonusEnable");
                Hide("UI/LongTapMater/Sizer2");
                isMovieBoosting = false;
            }
        }

        // The main bar's width is reserve / base: 2.5 of 5 draws it at half width.
        FindTransform("UI/LongTapMater/Sizer").localScale = new Vector3(longTapAttackTimeRest / longTapAttackTimeBase, 1, 1);

        UpdateBattleSceneStayTimeCheck();

        DebugFPS();
    }

    /// <summary>
    /// The ad boost lasts 60 s from the moment MovieAdBoost starts it.
    /// </summary>
    static float movieBoostRestTimeSetting = 60;
    static float movieBoostRestTime;
    bool isMovieBoosting;

    float updateBattleSceneStayTimeWait = 5;

    /// <summary>
    ///  動画広告が見られるタイミングかチェックする
    /// </summary>
    private void UpdateBattleSceneStayTimeCheck()
    {
        // Throttles the stay-time update to roughly once per 5 s of frame time.
        updateBattleSceneStayTimeWait -= Time.deltaTime;

        if (updateBattleSceneStayTimeWait > 0)
        {
            return;
        }
        updateBattleSceneStayTimeWait = 5;

        UserData.UpdateBattleSceneStayTime();
    }

    /// <summary>
    /// 動画広告でブーストをかける
    /// </summary>
    private void MovieAdBoost()
    {
        // The boost reserve starts full at the current main base, so the player gets that much
        // extra long-tap time on top of the main reserve.
        isMovieBoosting = true;
        movieBoostRestTime = movieBoostRestTimeSetting;
        boostLongTapAttackTimeBase = longTapAttackTimeBase;
        boostLongTapAttackTimeRest = boostLongTapAttackTimeBase;
        Hide("UI/MoviewBoostSwitch");
        Show("UI/LongTapMater/BonusEnable");
        Show("UI/LongTapMater/Sizer2");
        // Clearing the ready flag keeps the boost switch hidden when OnActiveLayout or
        // OnApplicationPause next check it.
        UserData.SetMovieAdBoostReady(flag: false);
    }

    /// <summary>
    /// アイコンの切り替えをする
    /// </summary>
    private void SetIconChangeAnimation()
    {
        //変更があったら、一旦終了
        TaskCancel("BottomIconChange");

        // After any pending BottomIconChange tasks are cancelled, the cycle always restarts with
        // the bonus icon visible.
        Show("UI/ClearBonusIcon");
        Hide("UI/NextStory");

        Action endAction = () =>
        {
            // The next story stage is looked up only when the playing stage has changed since the
            // last check.
            if (beforCheckStoryStage != BattleManager.playingStageNumber)
            {
                beforCheckStoryStage = BattleManager.playingStageNumber;
                nextStoryStage = StoryController.GetNextStoryStage(BattleManager.playingStageNumber);
            }

            // A result of 0, or the stage currently being played, leaves the bonus icon showing.
            if (nextStoryStage != 0 && nextStoryStage != BattleManager.playingStageNumber)
            {
                FindUILabel("UI/NextStory/Label").text = string.Empty + nextStoryStage;
                Hide("UI/ClearBonusIcon");
                Show("UI/NextStory");
            }
        };
        // Both wait tasks use the same name and a wait of 3. The second one's end action calls
        // this method again, which cancels that name and repeats the cycle.
        AddWaitTask("BottomIconChange", 3, null, endAction);

        // The first task already holds the earlier delegate, so reassigning the variable affects
        // only the second task.
        endAction = SetIconChangeAnimation;

        AddWaitTask("BottomIconChange", 3, null, endAction);
    }

    /// <summary>
    /// Because these fields are static, the idle timer and last tap state are shared with the tap
    /// handlers and persist across activations.
    /// </summary>
    static bool beforTapFlag;
    static float checkReplyTime;
    static float maxReplyTime = 300;

    /// <summary>
    /// Starting at -1 makes the first comparison differ from any stage number other than -1, which
    /// forces the first lookup.
    /// </summary>
    int beforCheckStoryStage = -1;
    int nextStoryStage;

    PopupController movieAdPopup;

    /// <summary>
    /// Releases the sprite caches built in the second initialization step.
    /// </summary>
    public override void OnLeaveLayout()
    {
        //テクスチャキャッシュ削除
        GirlController.ClearSpriteCache();
        AttackEffectController.ClearSpriteCache();
    }

    float DebugViewWait = 1;

    /// <summary>
    /// Outside debug mode this returns at once. Otherwise the FPS display is refreshed about once
    /// per second.
    /// </summary>
    private void DebugFPS()
    {
        // デバッグじゃなければ以下を通さない
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug != true)
        {
            return;
        }
        DebugViewWait -= Time.deltaTime;

        if (DebugViewWait > 0)
        {
            return;
        }
        DebugViewWait = 1;

        debugFPS.SetNumber(com.dornetro.unityLibraries.L2.SystemInfo.GetFPS());
    }
}
