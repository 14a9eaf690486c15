/*
 * Builds and runs the raid boss battle screen. Initialize queues deferred setup steps on the
 * shared stepInitialize list: sprite caches, item counters, effect and fall-item pools, tap and
 * long-tap input, time-up buttons and the special attack managers. It also wires the swipe, popup
 * and debug buttons directly. OnActiveLayout resets the tap counter and the long-tap meter, then
 * chains resume handling, server login and a settings download before AfterLogin initializes and
 * starts the battle. Loop drains or refills the long-tap meter every frame, and refreshes the
 * stamina icons while battle progress is disabled.
 */
using com.dornetro.unityLibraries.L2;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Layout_RaidBoss2Battle : L2_LayoutController
{
  public static RaidBoss2BattleManager raidBoss2BattleManager = (RaidBoss2BattleManager) null;
  public static ItemGetCounterController itemGetCounterController = (ItemGetCounterController) null;
  public static ItemGetCounterController flagGetCounterController = (ItemGetCounterController) null;
  public static ItemGetCounterController medalGetCounterController = (ItemGetCounterController) null;
  public static SpecialAttackMeterManager specialAttackMeterManager = (SpecialAttackMeterManager) null;
  public static SpecialAttackManager specialAttackManager = (SpecialAttackManager) null;
  /// <summary>
  /// True while a long press is attacking with battle progress enabled. Loop drains the meter only
  /// while this is set and refills it otherwise.
  /// </summary>
  private static bool longTapAttacking = false;
  /// <summary>
  /// Full meter length in seconds. longTapAttackRepairTimeBase is the time needed to refill an
  /// empty meter. longTapAttackTimeRest is what remains, and Loop keeps it between 0 and the full
  /// length.
  /// </summary>
  private float longTapAttackTimeBase = 0;
  private float longTapAttackRepairTimeBase = 0;
  private float longTapAttackTimeRest = 0;
  private static RaidBoss2ItemSwipeController itemSwipeController = (RaidBoss2ItemSwipeController) null;
  public static ImageNumber2 debugEnemyHp = (ImageNumber2) null;
  private int debugTapAttackCount = 0;
  private static ImageNumber2 debugTapCount = (ImageNumber2) null;
  public static UILabel debugDeadCount = (UILabel) null;
  /// <summary>
  /// Countdown that limits StaminaUpdate to one refresh every 0.2 seconds.
  /// </summary>
  private float staminaUpdateWait = 0f;
  private int nowStamina = 0;
  private int nextStaminaRepairTime = 0;
  public Layout_RaidBoss2Battle()
    : base()
  {
  }
  static Layout_RaidBoss2Battle()
  {
    return;
  }
  public override void Initialize()
  {
    this.isFirstLayout = true;
    RaidBoss2BattleManager.layout = this;
    // These lambdas are queued on the shared stepInitialize list, not run here. The direct wiring
    // further down this method happens immediately.
    L2_LayoutController.stepInitialize.Add(new System.Action(() => 
    {
      GirlController.MakeSpriteCache();
      AttackEffectController.MakeSpriteCache();
      Layout_RaidBoss2Battle.itemGetCounterController = Find("UI/ItemGetCount").GetComponent<ItemGetCounterController>();
      Layout_RaidBoss2Battle.itemGetCounterController.Initialize();
      Layout_RaidBoss2Battle.flagGetCounterController = Find("UI/PointGetCount").GetComponent<ItemGetCounterController>();
      Layout_RaidBoss2Battle.flagGetCounterController.Initialize();
      Layout_RaidBoss2Battle.medalGetCounterController = Find("UI/MedalGetCount").GetComponent<ItemGetCounterController>();
      Layout_RaidBoss2Battle.medalGetCounterController.Initialize();
      return;
    }
    ));
    L2_LayoutController.stepInitialize.Add(new System.Action(() => 
    {
      AttackEffectController.baseObject = Find("AttackEffects/AttackEffectBase");
      AttackEffectController.parentTransform = FindTransform("AttackEffects/AttackEffectParent");
      AttackEffectController.Initialize();
      DamageTextController.baseObject = Find("DamageText/DamageTextBase");
      DamageTextController.parentTransform = FindTransform("DamageText/DamageTextParent");
      DamageTextController.Initialize();
      FallItemController.baseObject = Find("FallItems/FallItemBase");
      FallItemController.parentTransform = FindTransform("FallItems/FallItemParent");
      RaidBoss2FallItemController.Initialize();
      FallItemBoxController.baseObject = Find("FallItems/FallItemBoxBase");
      FallItemBoxController.parentTransform = FindTransform("FallItems/FallItemBoxParent");
      RaidBoss2FallItemBoxController.Initialize();
      RaidBoss2FallFlagController.baseObject = Find("FallItems/FallFlagBase");
      RaidBoss2FallFlagController.parentTransform = FindTransform("FallItems/FallFlagParent");
      RaidBoss2FallFlagController.Initialize();
      RaidBoss2FallMedalController.baseObject = Find("FallItems/FallMedalBase");
      RaidBoss2FallMedalController.parentTransform = FindTransform("FallItems/FallMedalParent");
      RaidBoss2FallMedalController.Initialize();
      return;
    }
    ));
    L2_LayoutController.stepInitialize.Add(new System.Action(() => 
    {
      Dictionary<int,float> dictionary = new Dictionary<int,float>();
      dictionary.Add(1, 0.2f);
      dictionary.Add(5, 0.1f);
      dictionary.Add(15, 0.05f);
      // The first callback handles a single tap. It counts debug taps only while debug is on and
      // the enemy is alive, then performs one tap attack.
      this.SetLongTapEvent(Find("TapAttackArea"), (System.Action) (() => 
      {
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug && RaidBoss2BattleManager.enemyController.IsAlive)
        {
          this.debugTapAttackCount++;
          Layout_RaidBoss2Battle.debugTapCount.SetNumber(this.debugTapAttackCount);
        }
        RaidBoss2BattleManager.girlManager.TapAttack();
        return;
      }
      ), dictionary, (System.Action<int,int,float,float>) ((int id, int count, float time, float deltaTime) => 
      {
        // While battle progress is off, the repeat callback clears the long-tap flag and does not
        // attack, so Loop refills the meter instead of draining it.
        if (!RaidBoss2BattleManager.enableBattleProgress)
        {
          Layout_RaidBoss2Battle.longTapAttacking = false;
          return;
        }
        Layout_RaidBoss2Battle.longTapAttacking = true;
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug && RaidBoss2BattleManager.enemyController.IsAlive)
        {
          this.debugTapAttackCount++;
          Layout_RaidBoss2Battle.debugTapCount.SetNumber(this.debugTapAttackCount);
        }
        RaidBoss2BattleManager.girlManager.TapAttack();
        // Once Loop has drained the meter to 0, the press with this id is ended through
        // LongTapForceFinish. The release callback below clears the flag.
        if (this.longTapAttackTimeRest <= 0f)
        {
          this.LongTapForceFinish(id);
        }
        return;
      }
      ), (System.Action) (() => 
      {
        Layout_RaidBoss2Battle.longTapAttacking = false;
        return;
      }
      ));
      return;
    }
    ));
    L2_LayoutController.stepInitialize.Add(new System.Action(() => 
    {
      ClickEvent.SetOnClickEvent(Find("UI/TimeUp/ButtonMoreBattle"), (System.Action) (() => 
      {
        // In "Field" mode, a retry is refused with the time-table-end popup once the current unix
        // time has reached the table's end time.
        if (RaidBoss2BattleManager.fieldMode == "Field")
        {
          RaidBoss2.BattleFieldSetting battleFieldSetting = RaidBoss2.GetBattleFieldSetting(RaidBoss2BattleManager.playingTimeTableNumber);
          if (battleFieldSetting.timeTableEndUnixTime <= com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime())
          {
            L2_LayoutController.GetLayout("Popup_TimeTableEnd").GetComponent<PopupController>().OpenPopup();
            return;
          }
        }
        // With no stamina left, the stamina repair popup opens instead. Otherwise the daily
        // mission count goes up by one, and the time-up panel is hidden and the battle restarted
        // only inside UseStamina's callback.
        if (RaidBoss.GetCurrentStamina() <= 0)
        {
          L2_LayoutController.GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
          return;
        }
        DailyMission.UpResultIfNeed("RaidBossBattleCount", string.Empty, 1);
        RaidBoss.UseStamina((System.Action) (() => 
        {
          this.Hide("UI/TimeUp");
          Layout_RaidBoss2Battle.raidBoss2BattleManager.BattleReStart();
          return;
        }
        ));
        return;
      }
      ), UIButtonMessage.Trigger.OnClick);
      GameObject eventSender = Find("UI/TimeUp/ButtonBack");
      ClickEvent.SetOnClickEvent(eventSender, (System.Action) (() => 
      {
        RaidBoss2BattleManager.BattleEnd();
        return;
      }
      ), UIButtonMessage.Trigger.OnClick);
      // Pressing the dummy object forwards the press to the banner's OnClick.
      ClickEvent.SetOnPressEvent(Find("UI/TimeUp/DummyForBanner"), (System.Action) (() => 
      {
        Find("UI/TimeUp/Banner").GetComponent<BannerController>().OnClick();
        return;
      }
      ));
      Layout_RaidBoss2Battle.specialAttackMeterManager = Find("SpecialAttackMeter").GetComponent<SpecialAttackMeterManager>();
      Layout_RaidBoss2Battle.specialAttackManager = Find("SpecialAttack").GetComponent<SpecialAttackManager>();
      return;
    }
    ));
    // Item swiping is enabled only between a press and a release on ItemSwipeArea.
    Layout_RaidBoss2Battle.itemSwipeController = Find("ItemSwipeArea").GetComponent<RaidBoss2ItemSwipeController>();
    GameObject eventSender2 = Find("ItemSwipeArea");
    ClickEvent.SetOnPressEvent(eventSender2, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.itemSwipeController.enableSwipe = true;
      return;
    }
    ));
    GameObject eventSender3 = Find("ItemSwipeArea");
    ClickEvent.SetOnReleaseEvent(eventSender3, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.itemSwipeController.enableSwipe = false;
      return;
    }
    ));
    GameObject eventSender4 = Find("UI/AllStageClear/ClickTaget");
    ClickEvent.SetOnPressEvent(eventSender4, (System.Action) (() => 
    {
      RaidBoss2BattleManager.BattleEnd();
      return;
    }
    ));
    // Wires the OK button of the separate Popup_TimeTableEnd layout to close that popup.
    GameObject eventSender5 = L2_LayoutController.GetLayout("Popup_TimeTableEnd").Find("Alpha/Contents/EndPopup_ButtonOK");
    ClickEvent.SetOnClickEvent(eventSender5, (System.Action) (() => 
    {
      L2_LayoutController.GetLayout("Popup_TimeTableEnd").GetComponent<PopupController>().ClosePopup();
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    // The comment base object and its sprite manager are loaded from Resources rather than found
    // in this layout.
    NiconicoCommentController.parentTF = FindTransform("NiconicoComment");
    NiconicoCommentController.baseObject = Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentBase") as GameObject;
    NiconicoCommentController.spriteManager = (Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentTexture_Prefab") as GameObject).GetComponent<SpriteManager>();
    // These are assigned before the Debug node may be hidden below. This means debugTapCount is
    // set even when debug is off, which matters because OnActiveLayout calls it unconditionally.
    Layout_RaidBoss2Battle.debugEnemyHp = Find("Debug/EnemyHp").GetComponent<ImageNumber2>();
    Layout_RaidBoss2Battle.debugTapCount = Find("Debug/TapCount").GetComponent<ImageNumber2>();
    Layout_RaidBoss2Battle.debugDeadCount = Find("Debug/DeadCount").GetComponent<UILabel>();
    GameObject eventSender6 = Find("Debug/Dead10");
    ClickEvent.SetOnClickEvent(eventSender6, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.Debug_Dead10();
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    GameObject eventSender7 = Find("Debug/Dead1");
    ClickEvent.SetOnClickEvent(eventSender7, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.Debug_Dead1();
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    GameObject eventSender8 = Find("Debug/Dead1000");
    ClickEvent.SetOnClickEvent(eventSender8, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.Debug_Dead1000();
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    GameObject eventSender9 = Find("Debug/SPAttack");
    ClickEvent.SetOnClickEvent(eventSender9, (System.Action) (() => 
    {
      Layout_RaidBoss2Battle.raidBoss2BattleManager.SpecialAttackFire(1, Layout_RaidBoss2Battle.specialAttackManager);
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    GameObject eventSender10 = Find("Debug/SPAttack2");
    ClickEvent.SetOnClickEvent(eventSender10, (System.Action) (() => 
    {
      // Debug button that fires the all-member special attack with members 1 and 2.
      Layout_RaidBoss2Battle.raidBoss2BattleManager.SpecialAttackFire_AllMember(new int[]
      {
        1,
        2
      }, Layout_RaidBoss2Battle.specialAttackManager);
      return;
    }
    ), UIButtonMessage.Trigger.OnClick);
    if (!com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
    {
      Hide("Debug");
    }
    MonoPlatFormObject(PlatformMode.Android, Find("UI/TimeUp/Banner"));
    MonoPlatFormObject(PlatformMode.Android, Find("UI/TimeUp/DummyForBanner"));
    return;
  }
  public override void OnActiveLayout()
  {
    GlobalLayoutController.SetHeaderActive(false);
    GlobalLayoutController.SetBottomButtonActive(false);
    AttackEffectController.enableEffect = UserData.Setting_IsEffectEnable();
    DamageTextController.enableEffect = UserData.Setting_IsEffectEnable();
    Sound.AllSoundStop();
    this.debugTapAttackCount = 0;
    Layout_RaidBoss2Battle.debugTapCount.SetNumber(this.debugTapAttackCount);
    // The meter length and refill time come from BattleSetting arrays indexed by the user's
    // long-tap level. The meter starts full.
    this.longTapAttackTimeBase = BattleSetting.longTapSecond[UserData.GetLongTapLevel()];
    this.longTapAttackRepairTimeBase = BattleSetting.longTapRepairSecond[UserData.GetLongTapLevel()];
    Layout_RaidBoss2Battle.longTapAttacking = false;
    this.longTapAttackTimeRest = this.longTapAttackTimeBase;
    // AfterLogin runs only at the end of this chain: resume handling, then server login, then the
    // RaidBoss2 settings download.
    GlobalAction.GameOnResumeDo((System.Action) (() => 
    {
      GlobalAction.ServerLogin((System.Action) (() => 
      {
        RaidBoss2.DownLoadRaidBoss2Setting((System.Action) (() => 
        {
          this.AfterLogin();
          return;
        }
        ));
        return;
      }
      ));
      return;
    }
    ));
    return;
  }
  private void AfterLogin()
  {
    // Only the retry button variant whose number matches maxStaminaCount is shown. For example, a
    // maximum of 4 shows ButtonMoreBattle/4 and hides 3 and 5.
    for (int i = 3; i <= 5; i++)
    {
      Find("UI/TimeUp/ButtonMoreBattle/" + i).SetActive(i == RaidBoss.maxStaminaCount);
    }
    // The manager is looked up here, after login, so the static raidBoss2BattleManager stays null
    // until then. The retry and debug buttons depend on it.
    Layout_RaidBoss2Battle.raidBoss2BattleManager = Find("RaidBoss2BattleManager").GetComponent<RaidBoss2BattleManager>();
    Layout_RaidBoss2Battle.raidBoss2BattleManager.Initialize();
    Layout_RaidBoss2Battle.raidBoss2BattleManager.BattleStart();
    return;
  }
  public override void Loop()
  {
    if (Layout_RaidBoss2Battle.longTapAttacking)
    {
      this.longTapAttackTimeRest -= UnityEngine.Time.deltaTime;
      if (this.longTapAttackTimeRest < 0f)
      {
        this.longTapAttackTimeRest = 0f;
      }
    }
    else
    {
      // The refill rate is the full length divided by the repair time, per second, so an empty
      // meter is full after longTapAttackRepairTimeBase seconds. For example, a 3 s meter with a 6
      // s repair time regains 0.5 s per second.
      this.longTapAttackTimeRest += this.longTapAttackTimeBase / this.longTapAttackRepairTimeBase * UnityEngine.Time.deltaTime;
      if (this.longTapAttackTimeRest > this.longTapAttackTimeBase)
      {
        this.longTapAttackTimeRest = this.longTapAttackTimeBase;
      }
    }
    // The bar's x scale is the remaining fraction of the meter. For example, 1.5 s left of 3 s
    // gives a scale of 0.5.
    FindTransform("UI/LongTapMater/Sizer").localScale = new Vector3(this.longTapAttackTimeRest / this.longTapAttackTimeBase, 1f, 1f);
    if (!RaidBoss2BattleManager.enableBattleProgress)
    {
      this.StaminaUpdate();
    }
    return;
  }
  public override void OnLeaveLayout()
  {
    // Releases the sprite caches built in the first initialization step.
    GirlController.ClearSpriteCache();
    AttackEffectController.ClearSpriteCache();
    return;
  }
  private void StaminaUpdate()
  {
    this.staminaUpdateWait -= UnityEngine.Time.deltaTime;
    if (this.staminaUpdateWait > 0f)
    {
      return;
    }
    this.staminaUpdateWait = 0.2f;
    this.nowStamina = RaidBoss.GetCurrentStamina();
    // For each retry button variant, stamina icon i is shown when current stamina is at least i.
    // Variant 5 has icons 1–5, variant 4 has icons 1–4 and variant 3 has icons 1–3, so a stamina
    // of 2 lights icons 1 and 2 on each.
    for (int i = 1; i <= 5; i++)
    {
      Find("UI/TimeUp/ButtonMoreBattle/5/Stamina_" + i).SetActive(this.nowStamina >= i);
      if (i <= 4)
      {
        Find("UI/TimeUp/ButtonMoreBattle/4/Stamina_" + i).SetActive(this.nowStamina >= i);
        if (i <= 3)
        {
          Find("UI/TimeUp/ButtonMoreBattle/3/Stamina_" + i).SetActive(this.nowStamina >= i);
        }
      }
    }
    return;
  }
}
