/*
 * Drives one battle enemy: its hp and the shared hp meter, its three Ss clips, the food items it
 * drops as it is damaged and when it dies, and the boss death sequence. Reset, Appearance and the
 * ForSpecialAttack variants load stats from StageSetting. Damage and SetAbsenceDamage lower hp and
 * drop one item each time the damage dealt crosses another share of maxHp. On a kill, a normal
 * enemy drops its dead items and asks BattleManager for the next enemy. A boss instead runs four
 * chained animator steps that end in NextEnemyReadyByBossDead. The animator advances only in
 * Update, so every timed step needs this component active.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{
    Transform TF;

    /// <summary>
    /// Remaining hp. Damage keeps it at 0 or more, SetAbsenceDamage caps each hit at the hp left,
    /// and SetAbsenceFirstDamage keeps it at 1 or more.
    /// </summary>
    long hp;
    long maxHp;
    /// <summary>
    /// Shared meter whose x scale is hp / maxHp: for example, 250 of 1000 hp gives 0.25.
    /// </summary>
    public static Transform hpMeterTF;

    /// <summary>
    /// Items due over the whole hp bar, and how many have dropped so far. The dropped count is
    /// copied to UserData after every change.
    /// </summary>
    long totalDamageItemFallCount;
    long nowDamageItemFallCount;

    int deadItemCount;

    GameObject ssObject;
    SsSprite ssSprite;

    public StageSetting.RealEnemyData realEnemyData;

    SsAnimation SS_Appeared;
    SsAnimation SS_Damage;
    SsAnimation SS_Wait;

    SpriteRenderer textureSprite;
    GameObject textureSpriteObject;

    public static Transform effectRoot;

    /// <summary>
    /// Scratch id for the item just lotted. It is static, so all enemies share it.
    /// </summary>
    static int fallItemId;
    long totalFallItem_temp;
    float appearanceAnimationTime;

    SpriteRenderer bossDeadWhiteOut;

    /// <summary>
    /// Item ids lotted when a boss dies. Steps 3 and 4 spawn them in two batches.
    /// </summary>
    List<int> bossDropItem;
    int bossDropItem_temp;
    int bossDropItemCount_temp;
    int bossDropItemCount_temp2;

    /// <summary>
    /// Running totals of absence damage and kills, shared by all enemies. Nothing in this class
    /// resets them.
    /// </summary>
    public static long totalAbsenceDamage;
    public static int totalAbsenceDeadEnemy;

    com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

    /// <summary>
    /// Used both as the length of the step-3 fade and as the upper bound for each step-3 item's
    /// drop time.
    /// </summary>
    float BossDeadAnimationStep3_time = 2f;

    static GirlManager girlManager
    {
        get
        {
            return Layout_Battle.girlManager;
        }
    }

    public static BattleManager battleManager
    {
        get { return Layout_Battle.battleManager; }
    }

    public long GetHp()
    {
        return hp;
    }

    public bool IsAlive
    {
        get
        {
            return hp > 0;
        }
    }

    public void ssObjectFalse()
    {
        ssObject.SetActive(false);
    }

    public void Reset(int stageNumber, int enemyNumber)
    {
        // Child objects are looked up only on the first call, while ssSprite is still null.
        if (ssSprite == null)
        {
            ssObject = transform.Find("SSImage").gameObject;
            ssSprite = transform.Find("SSImage").GetComponent<SsSprite>();
            textureSprite = transform.Find("Sprite").GetComponent<SpriteRenderer>();
            textureSpriteObject = textureSprite.gameObject;
        }

        // Enemy stats depend on the party's total attack without ex characters, passed through to
        // StageSetting.
        realEnemyData = StageSetting.GetRealEnemyData(stageNumber, enemyNumber, GirlManager.GetPartyTotalAttackWithoutExCharacter());
        maxHp = realEnemyData.maxHp;
        hp = maxHp;
        hpMeterTF.localScale = new Vector3(1f, 1f, 1f);
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }
        totalDamageItemFallCount = realEnemyData.damageItemCount;
        // Unlike Appearance, the dropped count is restored from UserData, so items that already
        // fell for this enemy do not fall again.
        nowDamageItemFallCount = UserData.GetCurrentEnemyFallItemCount();

        deadItemCount = realEnemyData.deadItemCount;

        // If any clip fails to load, the download error opens and the battle is flagged to stop.
        // The rest of the setup is skipped, so the sprite, the position and the white-out stay as
        // they were.
        try
        {
            SS_Appeared = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_appeared_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
            SS_Damage = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_damages_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
            SS_Wait = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        }
        catch (System.Exception e)
        {
            GlobalLayoutController.OpenDownLoadError();
            BattleManager.battleStopByError = true;
            return;
        }

        ssSprite.Animation = SS_Wait;

        textureSpriteObject.SetActive(false);

        ssObject.SetActive(true);
        TF = transform;
        TF.localPosition = new Vector3(0, 0, 0);

        // The white-out is found under effectRoot on each reset and stays hidden until a boss
        // dies.
        bossDeadWhiteOut = effectRoot.Find("BossDead/WhiteOut").GetComponent<SpriteRenderer>();
        bossDeadWhiteOut.gameObject.SetActive(false);
    }

    public void ResetForSpecialAttack(int stageNumber, int enemyNumber)
    {
        // Refreshes stats and refills hp without touching objects or clips, and zeroes the dropped
        // count both here and in UserData.
        realEnemyData = StageSetting.GetRealEnemyData(stageNumber, enemyNumber, GirlManager.GetPartyTotalAttackWithoutExCharacter());
        maxHp = realEnemyData.maxHp;
        hp = maxHp;
        hpMeterTF.localScale = new Vector3(1f, 1f, 1f);
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }

        totalDamageItemFallCount = realEnemyData.damageItemCount;
        nowDamageItemFallCount = 0;
        UserData.SetCurrentEnemyFallItemCount(nowDamageItemFallCount);
        deadItemCount = realEnemyData.deadItemCount;
    }

    public void Update()
    {
        animator.Update(Time.time);
    }

    public void Damage(long setDamage, Vector3 position, GirlSetting.DropItemSettingBase[] dropItemTable = null)
    {
        // Hits on an enemy at 0 hp are ignored, so its death is handled once.
        if (hp <= 0)
        {
            return;
        }

        hp -= setDamage;

        // The full setDamage is recorded before the clamp below, so overkill is counted.
        UserData.AddCurrentEnemyDamage(setDamage);

        if (hp < 0)
        {
            hp = 0;
        }

        hpMeterTF.localScale = new Vector3((float)hp / (float)maxHp, 1f, 1f);
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }

        // Items due so far are the damage dealt divided by the hp per item, in integer math. For
        // example, maxHp 1000 with 4 items gives 250 hp per item, and at hp 430, 570 / 250 = 2.
        totalFallItem_temp = (maxHp - hp) / (maxHp / totalDamageItemFallCount);

        // Drops only the items between the last count and the new one. Going from 1 to 2 drops one
        // item at the hit position.
        for (long p = nowDamageItemFallCount + 1; p <= totalFallItem_temp; p++)
        {
            fallItemId = GirlSetting.DropItemLot();

            BattleManager.AddWaitHarvestItem(fallItemId, 1);

            FallItemController.SetNewStart(fallItemId, position, false);

            UserData.UpFoodLogCount(BattleManager.playingStageNumber + (realEnemyData.isBoss ? "_Boss" : "_Enemy"), 1);
        }
        nowDamageItemFallCount = totalFallItem_temp;
        UserData.SetCurrentEnemyFallItemCount(nowDamageItemFallCount);

        // Only a hit that brings hp to 0 reaches the death report and the dead animation.
        if (hp > 0)
        {
            return;
        }

        battleManager.EnemyDead();

        DeadAnimation(dropItemTable);
    }

    public void DamageAction()
    {
        if (hp <= 0)//敵が死んでいたらreturn
        {
            return;
        }

        // Plays the damage clip once from frame 0.
        ssSprite.Animation = SS_Damage;
        ssSprite.AnimFrame = 0;
        ssSprite.PlayCount = 1;

        // Cancelling first makes repeated hits restart the 0.3 timer instead of queuing several
        // returns to the wait clip.
        animator.Cancel("DamageAction");
        animator.Add("DamageAction", 0.3f, 0, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty,
          null, null, null,
          () =>
          {
              ssSprite.Animation = SS_Wait;
              ssSprite.PlayCount = 0;
          });
    }

    void DeadAnimation(GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        // Drops a pending DamageAction so its callback cannot switch the dying sprite back to the
        // wait clip.
        animator.Cancel("DamageAction");
        if (!realEnemyData.isBoss)//雑魚敵の場合
        {
            ssObject.SetActive(false);

            // Each dead item is lotted, queued for harvest and spawned at a random spot before the
            // next enemy is requested.
            for (int i = 1; i <= deadItemCount; i++)
            {
                fallItemId = GirlSetting.DropItemLot();

                BattleManager.AddWaitHarvestItem(fallItemId, 1);

                FallItemController.SetNewStart(fallItemId, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0), false);
                UserData.UpFoodLogCount(BattleManager.playingStageNumber + (realEnemyData.isBoss ? "_Boss" : "_Enemy"), 1);
            }

            battleManager.NextEnemyReady();
        }
        else//ボスの場合
        {
            BossDeadAnimation(dropItemTable);
        }
    }

    public void DeadForSpecialAttack()
    {
        ssObject.SetActive(false);
    }

    public void Appearance(int stageNumber, int enemyNumber, System.Action finishAction)
    {
        realEnemyData = StageSetting.GetRealEnemyData(stageNumber, enemyNumber, GirlManager.GetPartyTotalAttackWithoutExCharacter());
        maxHp = realEnemyData.maxHp;
        totalDamageItemFallCount = realEnemyData.damageItemCount;
        nowDamageItemFallCount = 0;
        UserData.SetCurrentEnemyFallItemCount(nowDamageItemFallCount);

        deadItemCount = realEnemyData.deadItemCount;

        SS_Appeared = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_appeared_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        SS_Damage = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_damages_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        SS_Wait = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

        // A boss gets the longer entrance, 2 instead of 0.5.
        if (!realEnemyData.isBoss)
        {
            appearanceAnimationTime = 0.5f;
        }
        else
        {
            appearanceAnimationTime = 2f;
        }

        animator.Add("Appearance", appearanceAnimationTime, 0.2f, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty,
          null,
          () =>
          {
              ssObject.SetActive(true);
              ssSprite.Animation = SS_Appeared;
              ssSprite.AnimFrame = 0;
              ssSprite.PlayCount = 1;
          },
          null,
          () =>
          {
              // hp is refilled only here, at the end. During the entrance hp keeps its old value,
              // 0 after a kill, so Damage ignores hits.
              hp = maxHp;
              hpMeterTF.localScale = new Vector3(1f, 1f, 1f);
              if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
              {
                  Layout_Battle.debugEnemyHp.SetNumber(hp);
              }
              ssSprite.Animation = SS_Wait;
              ssSprite.AnimFrame = 0;
              ssSprite.PlayCount = 0;
              // finishAction runs once the enemy is at full hp and back on its wait clip.
              finishAction();
          });
    }

    public void AppearanceForSpecialAttack()
    {
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }
        // Reloads the clips for the current realEnemyData and restarts the wait clip from frame 0.
        // hp and stats are left as they are.
        SS_Appeared = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_appeared_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        SS_Damage = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_damages_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        SS_Wait = (com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        ssSprite.Animation = SS_Wait;
        ssSprite.AnimFrame = 0;
        ssSprite.PlayCount = 0;
    }

    public void BossDeadAnimationByAbsence(GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        BossDeadAnimation(dropItemTable);
    }

    void BossDeadAnimation(GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        // All items are lotted and queued for harvest at once, but they are spawned only later, in
        // steps 3 and 4.
        bossDropItem = new List<int>();

        for (int i = 1; i <= deadItemCount; i++)
        {
            bossDropItem_temp = GirlSetting.DropItemLot();
            bossDropItem.Add(bossDropItem_temp);

            BattleManager.AddWaitHarvestItem(bossDropItem_temp, 1);

            UserData.UpFoodLogCount(BattleManager.playingStageNumber + (realEnemyData.isBoss ? "_Boss" : "_Enemy"), 1);
        }

        battleManager.BossDead();

        // Swaps the Ss object for a still dead image cut as a 512 by 512 rect from the texture's
        // origin.
        textureSprite.sprite = Sprite.Create(com.dornetro.unityLibraries.L2.Asset.Load(realEnemyData.SSFileName + "_dead", typeof(Texture2D)) as Texture2D, new Rect(0, 0, 512, 512), Vector2.zero);
        textureSprite.color = new Color(1f, 1f, 1f, 1f);
        textureSpriteObject.SetActive(true);
        ssObject.SetActive(false);

        bossDeadWhiteOut.transform.localPosition = new Vector3(0, 0, 10);
        bossDeadWhiteOut.gameObject.SetActive(true);
        bossDeadWhiteOut.color = new Color(1f, 1f, 1f, 1f);

        BossDeadAnimationStep1();
    }

    void BossDeadAnimationStep1()
    {
        Sound.StopBGM();
        Sound.BossDeadFlash();

        // Each step's final callback starts the next one, so steps 1 to 4 run in order on this one
        // animator.
        animator.Add("BossDeadAnimationStep1_WhiteOut", 0.5f, 0, 1, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
          null,
          null,
          (r) =>
          {
              bossDeadWhiteOut.color = new Color(1f, 1f, 1f, r);
          },
          () =>
          {
              BossDeadAnimationStep2();
          });
    }

    void BossDeadAnimationStep2()
    {
        Sound.BossDeadFlash();

        // When this step starts, the white-out jumps to full alpha at z -20 and the dead image
        // turns red, then the white-out fades out.
        animator.Add("BossDeadAnimationStep2_WhiteOut", 0.5f, 0.2f, 1, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
          null,
          () =>
          {
              bossDeadWhiteOut.transform.localPosition = new Vector3(0, 0, -20);
              bossDeadWhiteOut.color = new Color(1f, 1f, 1f, 1f);
              textureSprite.color = new Color(1f, 0f, 0f, 1f);
          },
          (r) =>
          {
              bossDeadWhiteOut.color = new Color(1f, 1f, 1f, r);
          },
          () =>
          {
              BossDeadAnimationStep3();
          });
    }

    void BossDeadAnimationStep3()
    {
        // While the red image fades from 1 to 0.6, it shakes up to 5 units on x. The end callback
        // puts it back at the centre.
        animator.Add("BossDeadAnimationStep3_enemyAlpha", BossDeadAnimationStep3_time, 0.5f, 1, 0.6f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
          null,
          () =>
          {
              Sound.BossDead();
              // The party's clear action fires as this step starts, together with the boss-dead
              // sound.
              girlManager.StageClearAction();
          },
          (r) =>
          {
              TF.localPosition = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0, 0);
              textureSprite.color = new Color(1f, 0f, 0f, r);
          },
          () =>
          {
              TF.localPosition = new Vector3(0, 0, 0);
              BossDeadAnimationStep4();
          });

        // The first batch ends at count - count / 2, inclusive. With 5 items, count / 2 is 2, so
        // indices 0 to 3 drop here and step 4 drops index 4. With 1 item, index 1 fails the check
        // below and step 4 drops none.
        bossDropItemCount_temp = bossDropItem.Count - bossDropItem.Count / 2;
        for (int i = 0; i <= bossDropItemCount_temp; i++)
        {
            int index = i;
            // Each drop fires after a random time from 0.5 up to the step-3 length, which spreads
            // the items over the fade.
            animator.Add("BossDeadAnimationStep3_item" + i, UnityEngine.Random.Range(0.5f, BossDeadAnimationStep3_time), 0, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty,
              null, null, null,
              () =>
              {
                  // Skips the extra index that the inclusive bound adds when the list is short,
                  // including the empty list.
                  if (bossDropItem.Count <= index)
                  {
                      return;
                  }
                  FallItemController.SetNewStart(bossDropItem[index], new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0), false);
              });
        }
    }

    void BossDeadAnimationStep4()
    {
        Sound.StopAllSE();
        Sound.BossDeadFlash();

        // A bonus readied through ClearBonusController.SetReady is shown as the last flash starts.
        if (ClearBonusController.viewClearBonusFlag)
        {
            ClearBonusController.StaticStart();
        }

        animator.Add("BossDeadAnimationStep4_enemyAlpha", 0.2f, 0.1f, 1, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Linear,
          null,
          () =>
          {
              // The second batch starts just past the first batch's last index and runs to the end
              // of the list.
              bossDropItemCount_temp = bossDropItem.Count - bossDropItem.Count / 2 + 1;
              bossDropItemCount_temp2 = bossDropItem.Count - 1;
              for (int i = bossDropItemCount_temp; i <= bossDropItemCount_temp2; i++)
              {
                  FallItemController.SetNewStart(bossDropItem[i], new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0), false);
              }
          },
          (r) =>
          {
              textureSprite.color = new Color(1f, 0f, 0f, r);
              bossDeadWhiteOut.color = new Color(1f, 1f, 1f, r);
          },
          () =>
          {
              bossDeadWhiteOut.gameObject.SetActive(false);
              battleManager.NextEnemyReadyByBossDead();
          });
    }

    public void SetAbsenceFirstDamage(long setDamage)
    {
        // Absence damage applied this way cannot kill, because hp is floored at 1.
        hp -= setDamage;

        if (hp < 1)
        {
            hp = 1;
        }

        hpMeterTF.localScale = new Vector3((float)hp / (float)maxHp, 1f, 1f);
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }
    }

    public void SetAbsenceDamage(long setDamage, GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        // All absence damage is ignored unless BattleManager enables it.
        if (!BattleManager.isEnableMoreAbsenceDamage)
        {
            return;
        }

        // Capping at the remaining hp keeps totalAbsenceDamage to damage actually dealt: 500
        // against 300 hp counts 300.
        if (setDamage > hp)
        {
            setDamage = hp;
        }

        hp -= setDamage;
        totalAbsenceDamage += setDamage;

        UserData.AddCurrentEnemyDamage(setDamage);

        totalFallItem_temp = (maxHp - hp) / (maxHp / totalDamageItemFallCount);

        for (long p = nowDamageItemFallCount + 1; p <= totalFallItem_temp; p++)
        {
            fallItemId = GirlSetting.DropItemLot();

            BattleManager.AddWaitHarvestItem(fallItemId, 1);

            // Absence items spawn at the origin with the flag true. For normal enemies they are
            // logged under _Enemy_Absence.
            FallItemController.SetNewStart(fallItemId, new Vector3(0, 0, 0), true);

            UserData.UpFoodLogCount(BattleManager.playingStageNumber + (realEnemyData.isBoss ? "_Boss" : "_Enemy_Absence"), 1);
        }
        nowDamageItemFallCount = totalFallItem_temp;
        UserData.SetCurrentEnemyFallItemCount(nowDamageItemFallCount);

        if (hp <= 0)
        {
            hp = 0;
            ssObject.SetActive(false);

            totalAbsenceDeadEnemy++;
            BattleManager.AbsenceEnemyDead(dropItemTable);

            // The dropped count is zeroed for the next enemy once this one dies.
            nowDamageItemFallCount = 0;
            UserData.SetCurrentEnemyFallItemCount(nowDamageItemFallCount);

            // A boss gets no dead items here.
            if (!realEnemyData.isBoss)
            {
                // Starting at 1 runs the loop deadItemCount times, the same as the live
                // death path in DeadAnimation.
                for (int i = 1; i <= deadItemCount; i++)
                {
                    fallItemId = GirlSetting.DropItemLot();

                    BattleManager.AddWaitHarvestItem(fallItemId, 1);

                    FallItemController.SetNewStart(fallItemId, new Vector3(0, 0, 0), true);

                    UserData.UpFoodLogCount(BattleManager.playingStageNumber + (realEnemyData.isBoss ? "_Boss" : "_Enemy_Absence"), 1);
                }
            }
        }

        // The meter is updated after the death branch, so a kill shows an empty bar.
        hpMeterTF.localScale = new Vector3((float)hp / (float)maxHp, 1f, 1f);
        if (com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
        {
            Layout_Battle.debugEnemyHp.SetNumber(hp);
        }
    }
}
