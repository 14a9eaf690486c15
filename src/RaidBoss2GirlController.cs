/*
 * Drives one party member in the raid battle: her sprite animation and her timed attacks on the
 * shared enemy. Reset loads her stats, then hands drawing to a Girl2MotionController for version
 * 2, or caches SpriteStudio clips for version 1 and switches between them and frame-by-frame
 * sprites. While battle progress is enabled, Update counts down her attack cycle. An attack plays
 * attack01, splits its damage over a chain of hits queued as wait tasks on the base class, then
 * plays attack03 and returns to wait. Tap attacks and special motions reuse the same animation and
 * task steps.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using System.Collections.Generic;
using System;
using L2 = com.dornetro.unityLibraries.L2;

public class RaidBoss2GirlController : L2_MonoBehaviour {
	/// <summary>
	/// Holds only the most recent clone; callers keep the returned controller.
	/// </summary>
	static GameObject newObject;
	public static GameObject baseObject;
	public static Transform parentTransform;
    public static int tapAttackMagnification;

	private static RaidBoss2EnemyController enemyController {
		get { return RaidBoss2BattleManager.enemyController; }
	}

	private bool isLeader = false;
	public bool isExCharacter = false;

	private GameObject GO;
	public Transform TF;
	private GirlSetting.RealGirlData _realGirlData;

	private SpriteRenderer girlImageSprite;
	private GameObject girlImageSpriteGO;

	private SsSprite SSSprite;
	private GameObject SSSpriteGO;
	/// <summary>
	/// Seconds per drawn frame, used both for sprite stepping and for chain timing.
	/// </summary>
	private static float animatingFrameCycle = 0.033f; //定数
	private Dictionary<string, SsAnimation> SSCache;
	/// <summary>
	/// Highest frame index per action; FrameAnimation wraps to 0 once the count goes past it.
	/// </summary>
	private Dictionary<string, int> animationFrameCount = new Dictionary<string, int>(){
		{"wait", 32},
		{"attack01", 8},
		{"attack02_f6", 5},
		{"attack03", 8},
	};
	private string animationAction;
	private float animatingFrameWait;
	private int animatingFrameCount;
	private bool SSMode;
	private bool enableFrameAnimation = false;

	private float attackWait;

	protected Girl2MotionController girl2MotionController;

	public static RaidBoss2GirlController MakeNewGirl(){
		newObject = Instantiate(baseObject) as GameObject;
		newObject.transform.parent = parentTransform;
		newObject.transform.localScale = baseObject.transform.localScale;
		return newObject.GetComponent<RaidBoss2GirlController>();
	}

	public GirlSetting.RealGirlData realGirlData{
		get{ return _realGirlData; }
	}

	public GirlSetting.RealGirlData GetRealGirlData(){
		return realGirlData;
	}

	public void Reset(string girlId, int limitOverLevel, int level, bool setIsLeader = false, bool setIsExCharacter = false){
		isLeader = setIsLeader;
		isExCharacter = setIsExCharacter;
        if (!isExCharacter)
        {
            _realGirlData = GirlSetting.GetRealGirlData(girlId, limitOverLevel, level, true, isLeader);
        }
        else
        {
            _realGirlData = GirlSetting.GetRealExGirlData(girlId, level);
        }
		GO = this.gameObject;
		TF = this.transform;

		// Version 2 characters skip all of the SpriteStudio and sprite setup below.
		if(realGirlData.characterVersion == 2){
			Ver2Reset();
			return;
		}

		//女の子パーツセットアップ
		girlImageSprite = TF.Find("GirlImage").GetComponent<SpriteRenderer>();
		girlImageSpriteGO = girlImageSprite.gameObject;
		SSSprite = TF.Find("SSImage").GetComponent<SsSprite>();
		SSSpriteGO = SSSprite.gameObject;

		//リソースをprefabってからキャッシュ
		SSCache = new Dictionary<string, SsAnimation>();
		// A failed load leaves Reset early, before the wait animation starts and the object is
		// activated.
		try{
		SSCache["wait"] = (L2.Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SSCache["attack01"] = (L2.Asset.Load(realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SSCache["attack03"] = (L2.Asset.Load(realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

			// attack02_f6 is cached as a clip only on iOS; other platforms draw that action from
			// GirlController.spriteCache frames.
			if(L2.Globals.platformMode == com.dornetro.unityLibraries.L2.PlatformMode.iOS){
				SSCache["attack02_f6"] = (L2.Asset.Load(realGirlData.imageFileName + "_attack02_f6_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			}
		}catch(Exception){
			//落ちるのでリトライしてもらう
			GlobalLayoutController.OpenDownLoadError();
			return;
		}

		SetNewAnimation("wait");
		enableFrameAnimation = true;
		GO.SetActive(true);
	}

	private void Ver2Reset(){
		TF.Find("SSImage").gameObject.SetActive(false);
		TF.Find("GirlImage").gameObject.SetActive(false);
		girl2MotionController = TF.Find("SRImage").GetComponent<Girl2MotionController>();
		girl2MotionController.Reset(realGirlData);
		GO.SetActive(true);
	}

	void Update(){
		// Sprite frames are stepped only while no SpriteStudio clip is shown and no attack chain
		// is setting frames itself.
		if(SSMode == false && enableFrameAnimation == true){
			FrameAnimation();
		}

		if(!RaidBoss2BattleManager.enableBattleProgress){ return; }
		AttackWait();
	}

	private void AttackWait(){
		if(realGirlData == null){ return; }
		if(RaidBoss2BattleManager.specialAttacking){ return; }

		attackWait -= Time.deltaTime;
		if(attackWait > 0){ return; }

		// The timer is reset on expiry even while an attack is still running, so that cycle is
		// skipped rather than queued.
		attackWait = realGirlData.attackCycleSecond;

		if(attacking){ return; }

		SetAttackStart();
	}
	
	private void SetAttackStart(){
		// Cancelling first keeps only one delayed SetAttack pending; attack01 plays once, and the
		// hits begin after 0.25 s.
		TaskCancel("SetAttackStart");
		SetNewAnimation("attack01", false);
		Action action = () => {
			SetAttack();
		};
		AddWaitTask("SetAttackStart", 0.25f, null, action);
	}

	private bool attacking = false;
	private long damage;
	private long viewDamage;
	private int viewDamageMagnification;
	private int attackCount;
	private Vector3 mousePosition;
	private void SetAttack(bool tapAttack = false){
		attacking = true;

		// Clears every pending task, so a tap during an auto-attack chain replaces that chain.
		TaskAllClear();
		// Ex characters use their own attackPerSecond and others use the party total without ex
		// characters, both multiplied: a base of 5000 at x3 deals 15000 while the text shows 5000
		// with x3.
		if(tapAttack) {
            if (isExCharacter)
            {
                viewDamage = realGirlData.attackPerSecond;
                viewDamageMagnification = tapAttackMagnification;
                damage = viewDamage * tapAttackMagnification;
            }
            else
            {
                viewDamage = RaidBoss2GirlManager.partyTotalAttackWithoutExCharacter;
                viewDamageMagnification = tapAttackMagnification;
                damage = viewDamage * tapAttackMagnification;
            }
		}else{
			// Auto damage is one cycle's worth, computed in decimal and truncated: 1200 per second
			// over 1.5 s gives 1800.
			damage = (long)((decimal)realGirlData.attackPerSecond * (decimal)realGirlData.attackCycleSecond);
			viewDamage = damage;
			viewDamageMagnification = 1;
		}
		enableFrameAnimation = false;
		if(realGirlData.characterVersion == 1 && L2.Globals.platformMode != com.dornetro.unityLibraries.L2.PlatformMode.iOS){
			girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", 0)];
		}
		SetNewAnimation("attack02_f6");

		// Auto attacks aim at a random point in a fixed box and run realGirlData.attackCount hits;
		// taps hit once at the pointer. Both targets get up to 50 units of jitter.
		if(!tapAttack){
			attackCount = realGirlData.attackCount;
			mousePosition = new Vector3(UnityEngine.Random.Range(250.0f, 450.0f), UnityEngine.Random.Range(-100.0f, 150.0f), 0.0f);
		}else{
			attackCount = 1;
			mousePosition = L2.Input.GetMousePosition();
		}
		mousePosition = new Vector3(mousePosition.x + UnityEngine.Random.Range(-50.0f, 50.0f), mousePosition.y + UnityEngine.Random.Range(-50.0f, 50.0f), 0.0f);

		attackChainCount = 0;
		AttackChain(attackCount, tapAttack);
	}

	private int attackChainCount = 0;
	private void AttackChain(int chainCount, bool tapAttack = false){
		// Any of these checks ends the chain early and plays the end animation.
		if(!RaidBoss2BattleManager.enableBattleProgress){ SetAttackEnd(); return; }
		if(!enemyController.IsAlive){ SetAttackEnd(); return; }
		if(RaidBoss2BattleManager.specialAttacking){ SetAttackEnd(); return; }

		AttackEffectController.SetNewStart(realGirlData.attackEffectName, mousePosition);
		// Each hit deals an equal share with long division truncating, so 1800 over 4 hits is 450
		// each, and 1000 over 3 is 333 each.
		DamageTextController.SetNewStart(viewDamage / chainCount, mousePosition, viewDamageMagnification);
		enemyController.Damage(damage / chainCount);
		enemyController.DamageAction();

		// Version 2 waits one whole attack animation per hit; version 1 queues a task per
		// remaining frame, then one that advances the chain.
		if(realGirlData.characterVersion == 2){
			Action action = () => {
				attackChainCount++;
				if(attackChainCount >= chainCount){
					SetAttackEnd();
				}else{
					AttackChain(chainCount, tapAttack);
				}
			};
			AddWaitTask("AttackChain", animatingFrameCycle * realGirlData.attackAnimationFrameCount, null, action);
		}else{
			for (int i = 1; i < realGirlData.attackAnimationFrameCount; i++) {
				// Copies the loop variable so each closure keeps its own frame index instead of
				// the shared final value.
				int i_copy = i;
				Action action = () => {
					if(realGirlData.characterVersion == 1 && L2.Globals.platformMode != com.dornetro.unityLibraries.L2.PlatformMode.iOS){
						girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", i_copy)];
					}else if(i_copy == 1){
						SetNewAnimation("attack02_f6");
					}
				};
				AddWaitTask("AttackChain", animatingFrameCycle, null, action);
			}

			Action action2 = () => {
				attackChainCount++;
				if(attackChainCount >= chainCount){
					SetAttackEnd();
				}else{
					AttackChain(chainCount, tapAttack);
				}
			};
			AddWaitTask("AttackChain", animatingFrameCycle, null, action2);
		}
	}	

	private void SetAttackEnd(){
		// attacking stays true until the 0.2 s task runs, so AttackWait cannot start another
		// attack during attack03.
		enableFrameAnimation = true;
		SetNewAnimation("attack03");
		TaskAllClear();
		Action action = () => {
			SetNewAnimation("wait");
			attacking = false;
		};
		AddWaitTask("SetAttackEnd", 0.2f, null, action);
	}

	public void TapAttack(){
		SetAttack(true);
	}

	/// <summary>
	/// Plays only the attack motions with no damage, since AttackChain aborts while a special
	/// attack runs.
	/// </summary>
	public void SpecialAttackMotion(){
		TaskAllClear();
		SetNewAnimation("attack01");
		Action action2 = () => {
			SetNewAnimation("attack02_f6");
		};
		AddWaitTask("SpecialAttackMotion", UnityEngine.Random.Range(0.0f, 0.2f), null, action2);

		Action action = () => {
			SetNewAnimation("attack02_f6");
		};
		AddWaitTask("SpecialAttackMotion", 0.25f, null, action);
		
		action = () => {
			SetNewAnimation("attack03");
		};
		AddWaitTask("SpecialAttackMotion", 1.5f, null, action);
		
		action = () => {
			SetNewAnimation("wait");
		};
		AddWaitTask("SpecialAttackMotion", 0.2f, null, action);
	}

	private void FrameAnimation(){
		if(girlImageSprite == null){ return; }

		animatingFrameWait -= Time.deltaTime;
		if(animatingFrameWait > 0){ return; }
		animatingFrameWait = animatingFrameCycle;

		// For wait (max 32), counts run 1..32 and 33 wraps to 0. Odd counts and 32 are skipped, so
		// only even frames 0..30 are drawn, each held for two cycles.
		animatingFrameCount++;
		if(animationFrameCount[animationAction] < animatingFrameCount){ animatingFrameCount = 0; }

		if(animationAction == "wait"){
			if(animatingFrameCount == 32 || animatingFrameCount % 2 != 0){ return; }
			girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_"  + animationAction + string.Format("{0:D4}", animatingFrameCount)];
		}else{
			girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_"  + animationAction + string.Format("{0:D4}", animatingFrameCount)];
		}
	}

	private void SetNewAnimation(string setAction, bool loop = true){
		if(realGirlData.characterVersion == 2){
			SetNewAnimationForVer2(setAction);
			return;
		}

		animationAction = setAction;
		animatingFrameWait = animatingFrameCycle;
		animatingFrameCount = 0;
		// Looping maps to PlayCount 0 and a single play to 1.
		if(loop){
			SSSprite.PlayCount = 0;
		}else{
			SSSprite.PlayCount = 1;
		}

		if(setAction == "wait"){
			// Idle always uses the SpriteStudio clip on iOS, and elsewhere with chance
			// GirlManager.useSSPercentage. Otherwise it shows sprite frame 0000 and lets
			// FrameAnimation step it.
			if(L2.Globals.platformMode == com.dornetro.unityLibraries.L2.PlatformMode.iOS || UnityEngine.Random.Range(0.0f, 1.0f) <= GirlManager.useSSPercentage){
				SSSprite.Animation = SSCache[animationAction];
				SSMode = true;
				girlImageSpriteGO.SetActive(false);
				SSSpriteGO.SetActive(true);
			}else{
				girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_"  + animationAction + string.Format("{0:D4}", animatingFrameCount)];
				SSMode = false;
				girlImageSpriteGO.SetActive(true);
				SSSpriteGO.SetActive(false);
			}
		}else if(setAction == "attack02_f6"){
			if(L2.Globals.platformMode == com.dornetro.unityLibraries.L2.PlatformMode.iOS){
				SSSprite.Animation = SSCache[animationAction];
				SSSprite.AnimFrame = 0.0f;
				SSMode = true;
				girlImageSpriteGO.SetActive(false);
				SSSpriteGO.SetActive(true);
			}else{
				// This branch only switches to the sprite renderer; SetAttack and AttackChain set
				// its frames directly.
				girlImageSpriteGO.SetActive(true);
				SSSpriteGO.SetActive(false);
			}
		}else{
			SSSprite.Animation = SSCache[animationAction];
			SSMode = true;
			girlImageSpriteGO.SetActive(false);
			SSSpriteGO.SetActive(true);
		}
	}

	protected void SetNewAnimationForVer2(string setAction){
		if(setAction == "attack01"){
			girl2MotionController.SetAttackInMotion();
		}else if(setAction == "attack02_f6"){
			girl2MotionController.SetAttackLoopMotion();
		}else if(setAction == "attack03"){
			girl2MotionController.SetAttackOutMotion();
		}else{
			girl2MotionController.SetWaitMotion();
		}
	}

	public void PositionAdjust(){
		if(realGirlData.characterVersion == 2){
			TF.Find("SRImage").localPosition = realGirlData.positionAdjust;
			return;
		}

		// Version 1 places the clip at a fixed z of 60 while taking x and y from positionAdjust.
		SSSpriteGO.transform.localPosition = new Vector3(
			realGirlData.positionAdjust.x,
			realGirlData.positionAdjust.y,
			60.0f
			);
		girlImageSpriteGO.transform.localPosition = realGirlData.positionAdjust;
	}

	public void AttackCycleAdjust(float setAdjust){
		// Scales the cycle and starts the timer at a random point within it: 2.0 s by 0.5 gives
		// 1.0 s, so the first attack comes after 0 to 1 s.
		realGirlData.attackCycleSecond *= setAdjust;
		attackWait = UnityEngine.Random.Range(0, realGirlData.attackCycleSecond);
	}
}
