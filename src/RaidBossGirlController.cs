/*
 * Drives one party member on the raid boss battle. Reset loads the member's data and picks one of
 * two paths: version 2 characters go to Girl2MotionController, while version 1 characters load
 * SpriteStudio animations and step cached sprites. Each frame the timer in AttackWait plays
 * attack01, and 0.25 seconds later SetAttack works out the damage. AttackChain then splits that
 * damage over attackCount hits, chaining itself through "AttackChain" wait tasks. SetAttackEnd
 * plays attack03 and returns to wait. TapAttack enters SetAttack directly, and the attacking flag
 * keeps timed attacks from overlapping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using Input = com.dornetro.unityLibraries.L2.Input;

/// <summary>
/// One party member on the raid boss battle: the stage battle's GirlController attacking the raid
/// boss, on its own timer or on tap. Version 1 characters animate with SpriteStudio or the
/// GirlController sprite cache, version 2 with Girl2MotionController.
/// </summary>
public class RaidBossGirlController : L2_MonoBehaviour {
	/// <summary>
	/// Scratch holder for the clone made in MakeNewGirl.
	/// </summary>
	static GameObject newObject;
	public static GameObject baseObject;
	public static Transform parentTransform;

	private static RaidBossEnemyController enemyController {
		get { return Layout_RaidBossBattle.enemyController; }
	}

	private GameObject GO;
	public Transform TF;
	private GirlSetting.RealGirlData realGirlData;

	public bool enabeleBattleAction;

	private SpriteRenderer girlImageSprite;
	private GameObject girlImageSpriteGO;
	private SsSprite SSSprite;
	private GameObject SSSpriteGO;
	private Dictionary<string, SsAnimation> SSCache;
	/// <summary>
	/// Seconds per animation frame, for both the sprite steps and the chain waits.
	/// </summary>
	private static float animatingFrameCycle = 0.033f;
	/// <summary>
	/// Frames per action; Reset overwrites this instance's attack02_f6 entry with the character's
	/// own loop length.
	/// </summary>
	private Dictionary<string, int> animationFrameCount = new Dictionary<string, int>(){
		{"wait", 32},
		{"attack01", 8},
		{"attack02_f6", 5},
		{"attack03", 8},
	};
	private string animationAction = "wait";
	private float animatingFrameWait;
	private int animatingFrameCount;
	/// <summary>
	/// True while SpriteStudio shows the current action; FrameAnimation steps sprites only when it
	/// is false.
	/// </summary>
	private bool SSMode;
	/// <summary>
	/// Turned off during chain hits, where AttackChain steps the sprites itself.
	/// </summary>
	private bool enableFrameAnimation;

	private Girl2MotionController girl2MotionController;

	/// <summary>
	/// Seconds until the next timed attack; first set by AttackCycleAdjust.
	/// </summary>
	private float attackWait;
	/// <summary>
	/// Set from SetAttack until attack03 finishes; timed attacks wait on it, taps do not.
	/// </summary>
	private bool attacking;
	/// <summary>
	/// Real damage of the whole attack; viewDamage and viewDamageMagnification are what the damage
	/// text shows.
	/// </summary>
	private long damage;
	private long viewDamage;
	private int viewDamageMagnification;
	private long attackCount;
	private int attackChainCount;
	private Vector3 mousePosition;

	public static RaidBossGirlController MakeNewGirl(){
		// The returned component stays unset until Reset is called.
		newObject = Instantiate(baseObject) as GameObject;
		newObject.transform.parent = parentTransform;
		newObject.transform.localScale = baseObject.transform.localScale;
		return newObject.GetComponent<RaidBossGirlController>();
	}

	public GirlSetting.RealGirlData GetRealGirlData(){
		return realGirlData;
	}

	public long attackPerSecond {
		get { return realGirlData.attackPerSecond; }
	}

	public bool isExCharacter {
		get { return realGirlData.isExCharacter; }
	}

	/// <summary>
	/// Sets up the party member at battle position setSelfNumber (1 is the leader) from the saved
	/// party, or an Ex character at its own level.
	/// </summary>
	public void Reset(int setSelfNumber, string girlId, bool isExCharacter = false){
		if(isExCharacter){
			// An Ex character's level comes from its own record, not from a party slot.
			realGirlData = GirlSetting.GetRealExGirlData(girlId, UserData.GetExCharacterLevel(girlId));
		}else{
			int girlListIndex = UserData.GetBattleMemberGirlListIndex(setSelfNumber);
			// The party slot maps to the owned girl list index; only slot 1 is flagged as leader.
			realGirlData = GirlSetting.GetRealGirlData(girlId, UserData.GetGirlLimitOverLevel(girlListIndex), UserData.GetGirlLevel(girlListIndex), true, setSelfNumber == 1);
		}
		GO = gameObject;
		TF = transform;

		// Version 2 hides both version 1 images and skips the caches, so girlImageSprite stays
		// null and FrameAnimation returns at once.
		if(realGirlData.characterVersion == 2){
			TF.Find("SSImage").gameObject.SetActive(false);
			TF.Find("GirlImage").gameObject.SetActive(false);
			girl2MotionController = TF.Find("SRImage").GetComponent<Girl2MotionController>();
			girl2MotionController.Reset(realGirlData);
			GO.SetActive(true);
			return;
		}

		girlImageSprite = TF.Find("GirlImage").GetComponent<SpriteRenderer>();
		girlImageSpriteGO = girlImageSprite.gameObject;
		SSSprite = TF.Find("SSImage").GetComponent<SsSprite>();
		SSSpriteGO = SSSprite.gameObject;

		SSCache = new Dictionary<string, SsAnimation>();
		// The attack02_f6 SpriteStudio animation is loaded only on iOS, because elsewhere that
		// loop plays from the sprite cache.
		try{
			SSCache["wait"] = (Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SSCache["attack01"] = (Asset.Load(realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SSCache["attack03"] = (Asset.Load(realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			if(Globals.platformMode == PlatformMode.iOS){
				SSCache["attack02_f6"] = (Asset.Load(realGirlData.imageFileName + "_attack02_f6_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			}
		}catch(Exception){
			//アセット落ちてない場合はダイアログ出してタイトルに戻す
			GlobalLayoutController.OpenDownLoadError();
			return;
		}

		// Sets the loop length before the first animation starts.
		animationFrameCount["attack02_f6"] = realGirlData.attackAnimationFrameCount;
		enableFrameAnimation = true;
		SetNewAnimation("wait");
		GO.SetActive(true);
	}

	void Update(){
		if(!SSMode && enableFrameAnimation){
			FrameAnimation();
		}
		if(!enabeleBattleAction){ return; }
		// A paused battle stops the attack timer but not the frame animation.
		if(!RaidBossBattleManager.enableBattleProgress){ return; }
		AttackWait();
	}

	private void AttackWait(){
		if(realGirlData == null){ return; }
		attackWait -= Time.deltaTime;
		if(attackWait > 0){ return; }
		// The timer refills even while attacking, so a cycle that ends mid-attack is skipped
		// rather than queued.
		attackWait = realGirlData.attackCycleSecond;
		if(attacking){ return; }

		TaskCancel("Attack");
		SetNewAnimation("attack01");
		AddWaitTask("Attack", 0.25f, null, () => { SetAttack(); });
	}

	/// <summary>
	/// A tap hits once at the pointer: an Ex character with its own attack, the others with the
	/// party total without Ex characters, times the tap level magnification.
	/// </summary>
	private void SetAttack(bool tapAttack = false){
		attacking = true;
		// Drops a pending windup or chain, so a tap during an attack restarts the chain from its
		// first hit.
		TaskAllClear();
		if(tapAttack){
			// For example, a party total of 5000 at tap magnification 3 deals 15000 in a single
			// hit, while the text shows 5000 with its magnification.
			viewDamage = isExCharacter ? realGirlData.attackPerSecond : GirlManager.GetPartyTotalAttackWithoutExCharacter();
			viewDamageMagnification = GirlController.tapAttackMagnification;
			damage = viewDamage * viewDamageMagnification;
			attackCount = 1;
			mousePosition = Input.GetMousePosition();
		}else{
			// Per-second attack times the cycle, truncated: 1200 × 1.5 s gives 1800, which is 600
			// a hit at attackCount 3.
			damage = (long)((decimal)realGirlData.attackPerSecond * (decimal)realGirlData.attackCycleSecond);
			viewDamage = damage;
			viewDamageMagnification = 1;
			attackCount = realGirlData.attackCount;
			// Random point in the box x 250–450, y -100–150; both tap and timed points then get up
			// to ±50 of jitter.
			mousePosition = new Vector3(UnityEngine.Random.Range(250f, 450f), UnityEngine.Random.Range(-100f, 150f), 0f);
		}
		mousePosition = new Vector3(mousePosition.x + UnityEngine.Random.Range(-50f, 50f), mousePosition.y + UnityEngine.Random.Range(-50f, 50f), 0f);
		attackChainCount = 0;
		AttackChain();
	}

	private void AttackChain(){
		// A paused battle or a dead boss cuts the chain short but still plays the end animation.
		if(!RaidBossBattleManager.enableBattleProgress || !enemyController.IsAlive){
			SetAttackEnd();
			return;
		}

		enableFrameAnimation = false;
		// Integer division drops the remainder: 1000 over 3 hits deals 333 each, 999 in all.
		DamageTextController.SetNewStart(viewDamage / attackCount, mousePosition, viewDamageMagnification);
		enemyController.Damage(damage / attackCount, mousePosition, realGirlData.dropItemTable);
		enemyController.DamageAction();
		AttackEffectController.SetNewStart(realGirlData.attackEffectName, mousePosition);

		// Shows loop frame 0 at once; the tasks below show frames 1 to count − 1.
		if(realGirlData.characterVersion == 1 && Globals.platformMode != PlatformMode.iOS){
			girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", 0)];
		}
		SetNewAnimation("attack02_f6");

		// Counts the finished hit, then either ends the attack or starts the next hit.
		Action nextAction = () => {
			attackChainCount++;
			if(attackChainCount >= attackCount){
				SetAttackEnd();
			}else{
				AttackChain();
			}
		};
		// Version 2 waits out the whole loop time in one task.
		if(realGirlData.characterVersion == 2){
			AddWaitTask("AttackChain", animatingFrameCycle * realGirlData.attackAnimationFrameCount, null, nextAction);
			return;
		}
		// One step per frame of the attack loop, then the next hit.
		for(int i = 1; i < realGirlData.attackAnimationFrameCount; i++){
			// Copy, since the for variable is shared by every closure made in the loop.
			int i_copy = i;
			AddWaitTask("AttackChain", animatingFrameCycle, null, () => {
				if(Globals.platformMode != PlatformMode.iOS){
					girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", i_copy)];
				}
			});
		}
		AddWaitTask("AttackChain", animatingFrameCycle, null, nextAction);
	}

	private void SetAttackEnd(){
		enableFrameAnimation = true;
		SetNewAnimation("attack03");
		// Clears any chain tasks still pending before queueing the return to wait.
		TaskAllClear();
		// attack03 shows for 0.2 seconds, then wait resumes and timed attacks are allowed again.
		AddWaitTask("Attack", 0.2f, null, () => {
			SetNewAnimation("wait");
			attacking = false;
		});
	}

	public void TapAttack(){
		SetAttack(true);
	}

	private void FrameAnimation(){
		if(girlImageSprite == null){ return; }
		animatingFrameWait -= Time.deltaTime;
		if(animatingFrameWait > 0){ return; }
		animatingFrameWait = animatingFrameCycle;

		animatingFrameCount++;
		// The counter wraps once it passes the action's count, so wait runs frames 0 to 32.
		if(animationFrameCount[animationAction] < animatingFrameCount){ animatingFrameCount = 0; }
		// The wait loop changes the image on even frames only.
		if(animationAction == "wait" && (animatingFrameCount == 32 || animatingFrameCount % 2 != 0)){ return; }
		// Key is the image name, the action and a four-digit frame, such as "_wait0004".
		girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];
	}

	private void SetNewAnimation(string setAction){
		if(realGirlData.characterVersion == 2){
			if(setAction == "attack01"){
				girl2MotionController.SetAttackInMotion();
			}else if(setAction == "attack02_f6"){
				girl2MotionController.SetAttackLoopMotion();
			}else if(setAction == "attack03"){
				girl2MotionController.SetAttackOutMotion();
			}else{
				girl2MotionController.SetWaitMotion();
			}
			return;
		}

		animationAction = setAction;
		// Restarts at frame 0 with a full cycle before the next step.
		animatingFrameWait = animatingFrameCycle;
		animatingFrameCount = 0;
		SSSprite.PlayCount = (setAction == "attack01") ? 1 : 0;

		// Sprite frames are used for the attack loop off iOS, and for a share of the waits set by
		// GirlManager.useSSPercentage; everything else plays on SpriteStudio.
		bool spriteMode = (setAction == "attack02_f6" && Globals.platformMode != PlatformMode.iOS)
			|| (setAction == "wait" && Globals.platformMode != PlatformMode.iOS && UnityEngine.Random.Range(0f, 1f) > GirlManager.useSSPercentage);
		if(spriteMode){
			girlImageSprite.sprite = GirlController.spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];
		}else{
			SSSprite.Animation = SSCache[animationAction];
			SSSprite.AnimFrame = 0f;
		}
		// Decides whether FrameAnimation steps the sprites for this action.
		SSMode = !spriteMode;
		girlImageSpriteGO.SetActive(spriteMode);
		SSSpriteGO.SetActive(!spriteMode);
	}

	public void PositionAdjust(){
		if(realGirlData.characterVersion == 2){
			TF.Find("SRImage").localPosition = realGirlData.positionAdjust;
			return;
		}
		// The SpriteStudio image keeps z 60; only x and y follow the adjustment.
		SSSpriteGO.transform.localPosition = new Vector3(realGirlData.positionAdjust.x, realGirlData.positionAdjust.y, 60f);
		girlImageSpriteGO.transform.localPosition = realGirlData.positionAdjust;
	}

	/// <summary>
	/// Multiplies the stored cycle; the random first wait staggers the party's first attacks.
	/// </summary>
	public void AttackCycleAdjust(float setAdjust){
		realGirlData.attackCycleSecond *= setAdjust;
		// First wait is random in [0, cycle): with a 2-second cycle, each member first attacks
		// somewhere within 2 seconds.
		attackWait = UnityEngine.Random.Range(0f, realGirlData.attackCycleSecond);
	}
}
