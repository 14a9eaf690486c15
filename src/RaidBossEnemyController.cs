/*
 * Runs the single on-screen enemy of a raid boss battle: its HP and HP meter, its animations, and
 * what it drops and records when it dies. Reset loads a boss or sub-stage enemy and subtracts
 * damage stored in UserData, so progress on a boss carries over between sessions. Damage lowers
 * HP, stores the damage and reports kills to RaidBossBattleManager; the battle manager then calls
 * Appearance for the next sub-stage enemy. Last bosses have repeating HP meters whose maximum HP
 * GetMaxHp scales by how many meters have already been cleared. Timed effects go through an
 * L2.Animator driven from Update.
 */
using UnityEngine;

using System;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class RaidBossEnemyController : MonoBehaviour
{
    /// <summary>
    /// Points per falling flag; PrizeFall divides the point count by it, so 3 points drop 3 flags.
    /// </summary>
    private const int flagPointAtOneImage = 1;
    /// <summary>
    /// Medals per falling medal image, used the same way in PrizeFall.
    /// </summary>
    private const int medalCountAtOneImage = 1;

    Transform TF;

    //////////////////////共通/////////////////////
    public static RaidBossBattleManager battleManager { get { return Layout_RaidBossBattle.battleManager; } }

    /// <summary>
    /// Timed effects (damage flash, death fade, appearance) are added to this animator, which
    /// Update advances with Time.time.
    /// </summary>
    private L2.Animator animator = new L2.Animator();
    /// <summary>
    /// Seconds the appearance animation runs before the new enemy gets its HP.
    /// </summary>
    private float appearanceAnimationTime = 2.0f;

    /// <summary>
    /// Current HP; IsAlive and the early returns in Damage and DamageAction depend on it being
    /// above zero.
    /// </summary>
    private long hp;
    private long maxHp;

    public static Transform hpMeterTF;

    //アニメ
    private GameObject ssObject;
    private SsSprite ssSprite;
    private SsAnimation SS_Appeared;
    private SsAnimation SS_Damage;
    private SsAnimation SS_Wait;

    //テクスチャ
    private SpriteRenderer textureSprite;
    private GameObject textureSpriteObject;

    /// <summary>
    /// Base asset name for this enemy; the animation and "_dead" texture names are built by adding
    /// suffixes to it.
    /// </summary>
    private string SSFileName;

    //アイテムフォール用
    private int stageNumber;
    /// <summary>
    /// stageNumber and subStageNumber index RaidBoss.subStageSetting; stageNumber 0 means the boss
    /// fight.
    /// </summary>
    private int subStageNumber;
    private long totalFallItem_temp;
    private int fallItemId;
    private int Value_int;

    //-- RaidBoss 
    public bool IsAlive { get { return this.hp > 0; } }



    /// <summary>
    /// Sets up the enemy for a stage. On the first call it also caches the child sprite objects,
    /// which DamageAction, DeadAnimationSet and Appearance use later.
    /// </summary>
    public void Reset(int setStageNumber, int setSubStageNumber)
    {
        stageNumber = setStageNumber;
        subStageNumber = setSubStageNumber;

        // The child references are looked up only once, on the first Reset.
        if (ssSprite == null)
        {
            this.ssObject = this.transform.Find("SSImage").gameObject;
            this.ssSprite = this.transform.Find("SSImage").GetComponent<SsSprite>();
            this.textureSprite = this.transform.Find("Sprite").GetComponent<SpriteRenderer>();
            this.textureSpriteObject = this.textureSprite.gameObject;
        }


        //強さ取得
        if (stageNumber == 0)
        {
            //ボス戦

            if (RaidBossBattleManager.isBonusBoss == false)
            {
                //通常ボス
                this.maxHp = GetMaxHp(RaidBoss.currentRaidBossHpAt1Meter, UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId));
                // Boss HP resumes from stored damage. For example, maxHp 1000 with 300 stored
                // damage starts at 700.
                this.hp = this.maxHp;
                // The normal and bonus boss each keep their own damage counter, matching where
                // Damage records it.
                this.hp -= UserData.RaidBoss_GetCurrentEnemyDamage();

                SSFileName = RaidBoss.currentRaidBossImage;
            }
            else
            {
                //ボーナスボス
                this.maxHp = GetMaxHp(RaidBoss.currentBonusBossHpAt1Meter, UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId));
                this.hp = this.maxHp;
                this.hp -= UserData.RaidBoss_GetCurrentBonusBossDamage();

                SSFileName = RaidBoss.currentBonusBossImage;
            }
        }
        else
        {
            // Sub-stage enemies use the fixed HP from the table, minus the same stored enemy
            // damage counter.
            this.maxHp = RaidBoss.subStageSetting[stageNumber][subStageNumber].enemyHp;
            this.hp = this.maxHp - UserData.RaidBoss_GetCurrentEnemyDamage();
            SSFileName = RaidBoss.subStageSetting[stageNumber][subStageNumber].enemyImage;
        }

        // Clamps HP into 1..maxHp. Negative stored damage cannot push it above max, and stored
        // damage of 1200 against 1000 HP gives 1, so the enemy always starts alive.
        if (this.hp > this.maxHp)
        {
            this.hp = this.maxHp;
        }

        if (this.hp <= 0)
        {
            this.hp = 1;
        }

        //画像セット
        this.SS_Appeared = (L2.Asset.Load(SSFileName + "_appeared_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        this.SS_Damage = (L2.Asset.Load(SSFileName + "_damages_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        this.SS_Wait = (L2.Asset.Load(SSFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;


        //待機画像
        this.ssSprite.Animation = SS_Wait;


        // The HP meter's width is hp / maxHp; 700 of 1000 gives 0.7.
        hpMeterTF.localScale = new Vector3((float)this.hp / this.maxHp, 1, 1);

        if (L2.Debug.isEnableDebug == true)
        {
            Layout_RaidBossBattle.debugEnemyHp.SetNumber(this.hp);
        }

        // The static dead texture is hidden and the animated sprite shown, undoing any death
        // animation that was left showing.
        this.textureSpriteObject.SetActive(false);
        this.ssObject.SetActive(true);


        //初期位置にセットする
        TF = this.transform;
        TF.localPosition = new Vector3(0, 0, 0);
    }


    /// <summary>
    /// Advances all queued animator effects by the current time.
    /// </summary>
    public void Update()
    {
        this.animator.Update(Time.time);
    }


    /// <summary>
    /// Applies one hit. It stores the damage, updates the meter, and on a kill drops prizes and
    /// tells the battle manager what comes next.
    /// </summary>
    public void Damage(long setDamage, Vector3 position, GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        //死んでたら終了
        if (hp <= 0) { return; }

        //上限を超えない処理
        if (setDamage > hp) { setDamage = hp; }

        // Damage was capped to the remaining HP first, so totals and stored damage never count
        // overkill. For example, a hit of 500 on 200 HP records 200.
        RaidBossBattleManager.AddDamage(setDamage);

        hp -= setDamage;
        // Stored damage goes to the bonus or normal boss counter, which is the one Reset subtracts
        // for that boss type.
        if (RaidBossBattleManager.isBonusBoss == false)
        {
            UserData.RaidBoss_AddCurrentEnemyDamage(setDamage);
        }
        else
        {
            UserData.RaidBoss_AddCurrentBonusBossDamage(setDamage);
        }

        if (hp < 0)
        {
            hp = 0;
        }

        //メーター修正
        hpMeterTF.localScale = new Vector3((float)hp / maxHp, 1, 1);

        if (L2.Debug.isEnableDebug == true)
        {
            Layout_RaidBossBattle.debugEnemyHp.SetNumber(this.hp);
        }

        //HPが無くなってたら死亡処理
        if (hp <= 0)
        {
            //最後のボス
            if (RaidBossBattleManager.isLastBoss == true)
            {
                //通常ラスボス
                if (battleManager.HpMeterCountDown() == true)
                {
                    // When HpMeterCountDown returns true, the last boss survives with a new meter:
                    // meter prizes drop, the meter kill count goes up and maxHp is recomputed one
                    // level higher.
                    if (RaidBossBattleManager.isBonusBoss == false)
                    {
                        // One prize entry is picked at random from the per-meter prize list, so
                        // that list must not be empty.
                        PrizeFall(dropItemTable, 0, RaidBoss.currentRaidBossGetPointAt1Meter, RaidBoss.currentRaidBossGetPrizeAt1Meter[UnityEngine.Random.Range(0, RaidBoss.currentRaidBossGetPrizeAt1Meter.Count)]);

                        UserData.RaidBoss_SetLastBossMeterDeadCount(RaidBoss.currentRaidBossId, UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId) + 1);
                        maxHp = GetMaxHp(RaidBoss.currentRaidBossHpAt1Meter, UserData.RaidBoss_GetLastBossMeterDeadCount(RaidBoss.currentRaidBossId));
                    }
                    else
                    {
                        PrizeFall(dropItemTable, 0, RaidBoss.currentBonusBossGetPointAt1Meter, RaidBoss.currentBonusBossGetPrizeAt1Meter[UnityEngine.Random.Range(0, RaidBoss.currentBonusBossGetPrizeAt1Meter.Count)]);

                        UserData.RaidBoss_SetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId, UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId) + 1);
                        maxHp = GetMaxHp(RaidBoss.currentBonusBossHpAt1Meter, UserData.RaidBoss_GetBonusBossMeterDeadCount(RaidBoss.currentRaidBossId));
                    }

                    // HP is refilled to the new maximum, so the same enemy keeps taking hits.
                    hp = this.maxHp;
                }
                else
                {
                    // When HpMeterCountDown returns false, the final kill drops its prizes and
                    // plays the death fade, and LastBossDead is called without waiting for the
                    // fade.
                    PrizeFall(dropItemTable, 0, RaidBoss.currentBonusBossGetPointAt1Meter + RaidBoss.currentRaidBossGetPointAtDead, RaidBoss.currentBonusBossGetPrizeAt1Meter[UnityEngine.Random.Range(0, RaidBoss.currentBonusBossGetPrizeAt1Meter.Count)]);
                    DeadAnimationSet(() =>
                    {
                    });

                    battleManager.LastBossDead();
                }
            }

            //最後じゃないなら次行く
            else
            {
                // Normal enemies report the kill first; NextEnemyReady runs only after the death
                // animation finishes.
                battleManager.EnemyDead();
                DeadAnimation(dropItemTable);
            }

            // Both damage counters are cleared after any kill, so the next Reset or meter starts
            // from full.
            UserData.RaidBoss_ResetCurrentEnemyDamage();
            UserData.RaidBoss_ResetCurrentBonusBossDamage();
        }
    }

    /// <summary>
    /// Plays the damage animation once and then returns to the idle loop, unless the enemy is
    /// already dead.
    /// </summary>
    public void DamageAction()
    {
        if (this.hp <= 0)
        {
            return;
        }

        this.ssSprite.Animation = SS_Damage;
        this.ssSprite.AnimFrame = 0;
        this.ssSprite.PlayCount = 1;

        // Cancelling the previous timer makes rapid hits restart the 0.3-second window instead of
        // stacking switch-backs.
        this.animator.Cancel("DamageAction");
        this.animator.Add("DamageAction",
            0.3f, 0, 0, 0, L2.Animator.Animation.Empty,
            null, null, null, () =>
            {
                this.ssSprite.Animation = SS_Wait;
                this.ssSprite.PlayCount = 0;
            }
        );

    }

    /// <summary>
    /// Death of a sub-stage enemy: drops the table's items, points and prizes, then hands control
    /// to the battle manager when the fade ends.
    /// </summary>
    private void DeadAnimation(GirlSetting.DropItemSettingBase[] dropItemTable)
    {
        PrizeFall(dropItemTable, RaidBoss.subStageSetting[stageNumber][subStageNumber].getItemCount, RaidBoss.subStageSetting[stageNumber][subStageNumber].getPointCount, RaidBoss.subStageSetting[stageNumber][subStageNumber].getPrize.ToArray());
        DeadAnimationSet(() =>
        {
            //次の動作
            battleManager.NextEnemyReady();
        });
    }

    /// <summary>
    /// Swaps the animated sprite for a red-tinted static "_dead" texture and fades it with the
    /// animator, calling finishAction from the second entry's end callback.
    /// </summary>
    private void DeadAnimationSet(Action finishAction)
    {
        // Cancels any pending damage switch-back so it cannot turn the animated idle sprite back
        // on during the death effect.
        this.animator.Cancel("DamageAction");

        //専用画像セット
        textureSprite.sprite = Sprite.Create((L2.Asset.Load(SSFileName + "_dead", typeof(Texture2D)) as Texture2D), new Rect(0, 0, 512, 512), Vector2.zero);
        // The 512x512 rect assumes the dead texture is at least that size.
        textureSprite.color = new Color(1, 0, 0, 1);

        textureSpriteObject.SetActive(true);
        ssObject.SetActive(false);

        //消えてく演出
        animator.Add("DeadAnimation",
            0.5f, 0.0f, 1.0f, 0,
            L2.Animator.Animation.Linear,
            null, null,
            (float r) =>
            {
                // Only the alpha follows the animator value; the tint stays pure red.
                textureSprite.color = new Color(1, 0, 0, r);
            },
            () =>
            {
                textureSpriteObject.SetActive(false);
            }
        );

        // This second entry under the same key carries only the finish callback.
        animator.Add("DeadAnimation",
            0.5f, 0.0f, 1.0f, 0,
            L2.Animator.Animation.Linear,
            null, null,
            (float r) =>
            {
            },
            () =>
            {
                finishAction();
            }
        );

    }


    /// <summary>
    /// Loads the next sub-stage enemy and plays its entrance. HP is set only at the end, and
    /// finishAction runs then.
    /// </summary>
    public void Appearance(int setStageNumber, int setSubStageNumber, Action finishAction)
    {
        stageNumber = setStageNumber;
        subStageNumber = setSubStageNumber;


        // Unlike Reset, no stored damage is applied here, so the new enemy always gets full HP
        // from the table.
        SSFileName = RaidBoss.subStageSetting[stageNumber][subStageNumber].enemyImage;

        //強さを設定
        maxHp = RaidBoss.subStageSetting[stageNumber][subStageNumber].enemyHp;

        //画像セット
        this.SS_Appeared = (L2.Asset.Load(SSFileName + "_appeared_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        this.SS_Damage = (L2.Asset.Load(SSFileName + "_damages_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
        this.SS_Wait = (L2.Asset.Load(SSFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

        //待機画像
        this.ssSprite.Animation = SS_Wait;


        // While this runs, hp keeps its old value; after a kill that is 0, so Damage and
        // DamageAction return early until the end callback sets the new HP.
        animator.Add("Appearance",
            this.appearanceAnimationTime, 0, 0, 0, L2.Animator.Animation.Empty,
            null,
            () =>
            {
                // The start callback shows the sprite and plays the entrance once; the end
                // callback switches to the looping idle animation (PlayCount 0).
                this.ssObject.SetActive(true);
                this.ssSprite.Animation = SS_Appeared;
                this.ssSprite.AnimFrame = 0;
                this.ssSprite.PlayCount = 1;
            },
            null, () =>
            {
                //HPMAX
                hp = maxHp;
                // The meter goes straight to full because hp was just set to maxHp.
                hpMeterTF.localScale = new Vector3(1, 1, 1);

                if (L2.Debug.isEnableDebug == true)
                {
                    Layout_RaidBossBattle.debugEnemyHp.SetNumber(this.hp);
                }

                this.ssSprite.Animation = SS_Wait;
                this.ssSprite.AnimFrame = 0;
                this.ssSprite.PlayCount = 0;

                finishAction();
            }
        );
    }





    //設定を読み取りアイテム落下
    private void PrizeFall(GirlSetting.DropItemSettingBase[] dropItemTable, int fallItemCount, int fallPointCount, Prize.PrizeSettingBase fallPrize)
    {
        // Wraps a single prize in an array so both overloads share one drop routine.
        PrizeFall(dropItemTable, fallItemCount, fallPointCount, new Prize.PrizeSettingBase[] { fallPrize });
    }
    /// <summary>
    /// Drops random items, one flag per point and the listed prizes at random positions, and
    /// credits points, medals and gold to the battle and user data.
    /// </summary>
    private void PrizeFall(GirlSetting.DropItemSettingBase[] dropItemTable, int fallItemCount, int fallPointCount, Prize.PrizeSettingBase[] fallPrize)
    {
        //アイテムをその数回す
        for (int i = 0; i <= fallItemCount; i++)
        {
            // Item kinds come from GirlSetting.DropItemLot, not from dropItemTable.
            fallItemId = GirlSetting.DropItemLot();
            RaidBossFallItemController.SetNewStart(fallItemId, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150),0));  //アイテム落とし
        }

        // Integer division by flagPointAtOneImage sets the flag count; with the value 1, 5 points
        // drop 5 flags.
        for (int i = 1; i <= fallPointCount / RaidBossEnemyController.flagPointAtOneImage; i++)
        {
            RaidBossFallFlagController.SetNewStart(1, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150)));  //アイテム落とし
        }

        // Points are credited once in total, separately from the flag images, which only show
        // them.
        RaidBossBattleManager.AddPoint(fallPointCount);

        //報酬
        foreach (Prize.PrizeSettingBase tempPrize in fallPrize)
        {
            // Prize values are parsed with int.Parse, which throws on text that is not an integer.
            if (tempPrize.type == "medal")
            {
                // Medals are saved first, then one falling image is shown per
                // medalCountAtOneImage.
                UserData.UpMedalCount(int.Parse(tempPrize.value));

                for (int i = 1; i <= int.Parse(tempPrize.value) / RaidBossEnemyController.medalCountAtOneImage; i++)
                {
                    RaidBossFallMedalController.SetNewStart(1, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150)));  //アイテム落とし
                }

            }
            else if (tempPrize.type == "gold")
            {
                // Gold drops as a single object that carries the whole amount.
                UserData.UpGoldCount(int.Parse(tempPrize.value));
                RaidBossFallGoldController.SetNewStart(int.Parse(tempPrize.value), new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150)));  //アイテム落とし
            }
            else if (tempPrize.type == "item")
            {
                Value_int = int.Parse(tempPrize.value);
                // This loop also uses <, so a value of N drops N items.
                for (int i = 0; i < Value_int; i++)
                {
                    fallItemId = GirlSetting.DropItemLot();
                    RaidBossFallItemController.SetNewStart(fallItemId, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0));  //アイテム落とし
                }
            }
        }
    }



    /// <summary>
    /// Computes a boss meter's maximum HP by compounding bossMeterHpUpPercentage once per meter
    /// already cleared, and shows deadCount + 1 as the enemy level.
    /// </summary>
    public static long GetMaxHp(long firstMaxHp, int deadCount)
    {
        // The level display is updated only if the image is set, so the calculation also works
        // before the layout assigns it.
        if (RaidBossBattleManager.enemyLevelImage != null)
        {
            RaidBossBattleManager.enemyLevelImage.SetNumber(deadCount + 1);
        }

        // Caps the growth loop at 1000 steps.
        if (deadCount > 1000)
        {
            deadCount = 1000;
        }

        double maxHp = firstMaxHp;
        for (int i = 0; i < deadCount; i++)
        {
            // For example, 1000 HP at 10 percent with deadCount 2 gives 1000 * 1.1 * 1.1 = 1210.
            maxHp *= (1.0f + RaidBoss.bossMeterHpUpPercentage / 100.0f);
            // Once the value no longer fits a long and the cast turns negative, it is pinned to a
            // fixed large value and growth stops.
            if (((long)maxHp) < 0)
            {
                maxHp = 9.02780949458046e+18;
                break;
            }
        }

        return (long)maxHp;
    }
}
