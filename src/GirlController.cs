/*
 * Drives one party character on screen: it loads the character's data, chooses how the character
 * is drawn and runs its automatic and tapped attacks against the current enemy. Static members
 * instantiate copies of baseObject under parentTransform and fill spriteCache with frames for
 * version-1 characters, which FrameAnimation and the attack frames read. Each instance draws from
 * that cache, from SpriteStudio animations in SSCache, or, for version 2, through
 * Girl2MotionController. Update counts down attackWait, and an attack then runs as named wait
 * tasks: SetAttackStart, SetAttack after 0.25 s, one AttackChain call per hit, and finally
 * SetAttackEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class GirlController : L2_MonoBehaviour
{
	/// <summary>
	/// Keys are imageFileName + "_" + action + a four-digit frame number, so file "g01", action
	/// "wait" and frame 4 give "g01_wait0004". A name with no matching sprite is stored as null,
	/// because Array.Find returns null when nothing matches.
	/// </summary>
	static public Dictionary<string,Sprite> spriteCache = new Dictionary<string, Sprite>();

	static public GameObject baseObject;
	static public Transform parentTransform;

	/// <summary>
	/// Multiplier that SetAttack applies to tap damage; it is shared by every instance.
	/// </summary>
	static public int tapAttackMagnification;

	static GameObject newObject;

	/// <summary>
	/// Reassigning the parent keeps the world scale and changes localScale, so the template's
	/// localScale is copied back afterwards. The returned component draws nothing until Reset is
	/// called on it.
	/// </summary>
	static public GirlController MakeNewGirl()
	{
		newObject = Instantiate(baseObject) as GameObject;
		newObject.transform.parent = parentTransform;
		newObject.transform.localScale = baseObject.transform.localScale;
		return newObject.GetComponent<GirlController>();
	}

	//スプライトキャッシュを作成する
	static Dictionary<string,int> animationFrameCountStatic = new Dictionary<string, int>{
		{"wait",32},
		{"attack01",8},
		{"attack02_f6",5},
		{"attack03",8}
	};
	static string girlId_temp;
	static GirlSetting.RealGirlData realGirlData_temp;
	/// <summary>
	/// Rebuilds the cache from scratch. On iOS it returns with the cache empty. Otherwise it loads
	/// each battle slot's character, skipping empty slots and version-2 characters, and then loads
	/// every ex character without checking the version.
	/// </summary>
	static public void MakeSpriteCache()
	{
		//スプライトキャッシュ
		spriteCache = new Dictionary<string, Sprite>();

		int setAnimationFrameCount = 0;
		//iosAfter版の場合はスプライトキャッシュをしない
		if (L2.Globals.platformMode == L2.PlatformMode.iOS) {
			return;
		}

		for (int girlListIndex = 1; girlListIndex <= GirlSetting.MaxBattleMemberCountWithOutExCharacter ; girlListIndex++) {
			girlId_temp = UserData.GetBattleMemberId (girlListIndex);
				if (girlId_temp == string.Empty  || girlId_temp == null) {
					continue;
				}
			realGirlData_temp = GirlSetting.GetRealGirlData(girlId_temp, 0 ,1 , true);

			//v2の場合はキャッシュしない
			if (realGirlData_temp.characterVersion == 2) {
				continue;
			}

			// The texture's sprites are loaded once and then searched by name for every frame.
			var sprites = L2.Asset.LoadAllSprite (realGirlData_temp.imageTextureName);
			foreach (var KV2 in animationFrameCountStatic) {
				if (KV2.Key != "attack02_f6" ) {
					setAnimationFrameCount = KV2.Value;
				}else{
					// A character with attackAnimationFrameCount 0 falls back to 5, so frames 0000
					// to 0005 are cached.
					setAnimationFrameCount = (realGirlData_temp.attackAnimationFrameCount == 0)?5:realGirlData_temp.attackAnimationFrameCount;
				}
				// The bound is inclusive: "wait" caches 33 sprites, 0000 to 0032.
				for (int k = 0; k <= setAnimationFrameCount; k++) {

								// Array.Find runs at once inside the loop, so the lambda reads the
								// current k.
								spriteCache [realGirlData_temp.imageFileName + "_" + KV2.Key + string.Format ("{0:D4}", k)] = Array.Find (sprites, sprite => {
										return sprite.name.Equals (realGirlData_temp.imageFileName + "_" + KV2.Key + string.Format ("{0:D4}", k));
								});
						
				}
			}
		}

		// Ex characters are cached whatever their battle slots are.
		string[] exGirlIdList = GirlSetting.GetExCharacterIdList ();
		foreach (string exGirlId in exGirlIdList) {
			realGirlData_temp = GirlSetting.GetRealExGirlData (exGirlId, 0);
			Sprite[] sprites = L2.Asset.LoadAllSprite (realGirlData_temp.imageTextureName);
			foreach (var KV2 in animationFrameCountStatic) {
				if (KV2.Key != "attack02_f6" ) {
					setAnimationFrameCount = KV2.Value;
				}else{
					setAnimationFrameCount = (realGirlData_temp.attackAnimationFrameCount == 0)?5:realGirlData_temp.attackAnimationFrameCount;
				}
				for (int k = 0; k <= setAnimationFrameCount; k++) {

								spriteCache [realGirlData_temp.imageFileName + "_" + KV2.Key + string.Format ("{0:D4}", k)] = Array.Find (sprites, sprite => {
										return sprite.name.Equals (realGirlData_temp.imageFileName + "_" + KV2.Key + string.Format ("{0:D4}", k));
								});
						
				}
			}
		}
	}

	/// <summary>
	/// After this call, version-1 lookups on platforms other than iOS throw KeyNotFoundException
	/// until MakeSpriteCache runs again.
	/// </summary>
	static public void ClearSpriteCache()
	{
		spriteCache = new Dictionary<string, Sprite>();
	}

	/////////////////////////////////
	//ローカル変数
	/////////////////////////////////
	int selfNumber;

	int girlListIndex;

	//キャラのRealデータ
	protected GirlSetting.RealGirlData realGirlData;

	//自分の機能で使用するキャラデータ群
	GameObject GO;
	public Transform TF;
	protected SpriteRenderer girlImageSprite;
	Sprite[] sprites;
	//SpriteRendererImageName
	string animationAction = "wait";
	//AnimationFrameCount
	Dictionary<string,int> animationFrameCount = new Dictionary<string, int>{
		{"wait",32},
		{"attack01",8},
		{"attack02_f6",5},
		{"attack03",8}
	};
	/// <summary>
	/// Index of the frame on screen, advanced by FrameAnimation and reset to 0 by SetNewAnimation.
	/// </summary>
	int animatingFrameCount;
	float animatingFrameWait;
	/// <summary>
	/// A frame every 0.033 s is about 30 frames per second; the value is shared by all characters.
	/// </summary>
	protected static float animatingFrameCycle = 0.033f;
	protected bool animationLoopEnable = true;

	//エンカウント情報
	//NextAttackWait
	protected float attackWait;
	//Attackingであるか否か
	protected bool attacking;
	//攻撃力
	protected long damage;
	//攻撃X座標
	protected Vector3 mousePosition;

	/// <summary>
	/// Damage number shown on screen and its multiplier, which can differ from the damage dealt:
	/// tap damage shows the base amount with its multiplier.
	/// </summary>
	protected long viewDamage;
	protected int viewDamageMagnification;
	//攻撃回数
	protected long attackCount;
	//連続攻撃回数（カウンター）
	protected int attackChainCount;
	/// <summary>
	/// Hits since the last item drop; Absence reuses the field for its item count.
	/// </summary>
	protected int attackCountForItemDrop;

	//アニメフラグ
	public bool enabeleBattleAction;

	//SpriteStudio
	private SsSprite SSSprite;
	private Dictionary<string,SsAnimation> SSCache;
	private GameObject SSSpriteGO;
	private GameObject girlImageSpriteGO;
	/// <summary>
	/// When true, Update skips FrameAnimation so that the SsSprite animation is what shows.
	/// </summary>
	bool SSMode = false;
	bool isBattleScene = false;

	protected bool enableFrameAnimation;
	

	/// <summary>
	/// Frame animation runs even when battle actions are off; only the attack timer depends on
	/// enabeleBattleAction and BattleManager.enableBattleProgress.
	/// </summary>
	void Update ()
	{
		//SS
		if (!SSMode) {
			FrameAnimation ();
		}
		
		if (enabeleBattleAction == false) { return; }
		if (BattleManager.enableBattleProgress == false) { return; }
		

		//AttackWait（攻撃待機して攻撃をトリガーする部分）
		AttackWait();

	}

	//Taskにしようかと思ったけどシンプルになるのでこちらのを採用
	void AttackWait()
	{
		if (realGirlData == null) { return; }
		attackWait -= Time.deltaTime;
		if (attackWait > 0) { return; }
		// The wait is reset before checking attacking, so a character still busy at expiry skips
		// that cycle. With attackCycleSecond 2, the next check comes 2 s later rather than as soon
		// as the attack ends.
		attackWait = realGirlData.attackCycleSecond;
		if (attacking == true)
		{
			return;
		}else{
			SetAttackStart();	
		}

	}

	void SetAttackStart()
	{
		// Turning looping off makes attack01 hold its last frame during the 0.25 s wind-up.
		animationLoopEnable = false;
		// Drops a pending "Attack" task, such as the return to "wait" queued by SetAttackEnd, so
		// it cannot override the new wind-up.
		TaskCancel("Attack");
		SetNewAnimation("attack01");
		Action setAttackAction = delegate() {
			SetAttack();
		};
		
		AddWaitTask("Attack" , 0.25f , tasc: null , act: setAttackAction);
	}
	
	void SetAttack(bool tapAttack = false)
	{
		attacking = true;
		// Clears every pending task, so a tap attack cuts off a running chain or wind-up.
		TaskAllClear();
		animationLoopEnable = !realGirlData.antiAttackAnimationLoop;
		//damage
		if (tapAttack) {
			if(isExCharacter){
				viewDamage = realGirlData.attackPerSecond;
				viewDamageMagnification = tapAttackMagnification;
				damage = viewDamage * tapAttackMagnification;

			}else{
				viewDamage = GirlManager.GetPartyTotalAttackWithoutExCharacter();
				viewDamageMagnification = tapAttackMagnification;
				damage = viewDamage * tapAttackMagnification;
				
			}
		}else{
			// The product is computed in decimal and truncated by the cast: 150 per second with a
			// 1.5 s cycle deals 225.
			damage = (long)((decimal)realGirlData.attackPerSecond * (decimal)realGirlData.attackCycleSecond);
			viewDamage = damage;
			viewDamageMagnification = 1;
		}

		//attackCount
		if (!tapAttack) {
			attackCount = realGirlData.attackCount;
			mousePosition = new Vector3(UnityEngine.Random.Range(250f, 450f), UnityEngine.Random.Range(-100f, 150f), 0f);
		} else {
			attackCount = 1;
			mousePosition = L2.Input.GetMousePosition ();
		}
		mousePosition = new Vector3(mousePosition.x + UnityEngine.Random.Range(-50f, 50f),mousePosition.y + UnityEngine.Random.Range(-50f, 50f) , 0f);
		attackChainCount = 0;
		AttackChain(tapAttack);
	}

	static EnemyController enemyController{
		get{ return Layout_Battle.enemyController; }
	}

	/// <summary>
	/// Each call deals one hit of damage / attackCount using integer division, so 225 over 4 hits
	/// is 56 per hit, 224 in all. The chain ends early if battle progress stops, the enemy dies or
	/// a special attack is running.
	/// </summary>
	void AttackChain(bool tapAttack = false)
	{
		if (BattleManager.enableBattleProgress == false) {
			SetAttackEnd();
			return;
		}
		if (enemyController.IsAlive == false) {
			SetAttackEnd();
			return;
		}
		if (BattleManager.IsSpecialAttacking) {
			SetAttackEnd ();
			return;
		}


		// Stops FrameAnimation from overwriting the attack frames that the tasks below set one by
		// one.
		enableFrameAnimation = false;

		DamageTextController.SetNewStart(viewDamage / attackCount , mousePosition , viewDamageMagnification );

		enemyController.Damage(damage / attackCount, mousePosition, realGirlData.dropItemTable);

		enemyController.DamageAction();


		//攻撃エフェクト表示
		AttackEffectController.SetNewStart(realGirlData.attackEffectName , mousePosition);

		// The counter carries across attacks: with dropItemCycleCount 3, items fall on the 3rd,
		// 6th and 9th hits in total.
		attackCountForItemDrop++;
		
		//FallItem発生
		if (attackCountForItemDrop >= realGirlData.dropItemCycleCount) {

			fallItemId = GirlSetting.DropItemLot();
			
			BattleManager.AddWaitHarvestItem(fallItemId , 1);
			FallItemController.SetNewStart (fallItemId, mousePosition);
			attackCountForItemDrop = 0;
			
			//ステージログカウント
			UserData.UpFoodLogCount(BattleManager.playingStageNumber+"_Girl" , 1);
			
		}

		//初期フレーム調整
		if (realGirlData.characterVersion == 1 && L2.Globals.platformMode != L2.PlatformMode.iOS) {
			// Shows frame 0 at once, before the first frame task runs.
			girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_attack02_f6" + string.Format ("{0:D4}", 0)];
		}
		
		//アニメーションセット
		SetNewAnimation("attack02_f6");
		
		Action setAct;
		if (realGirlData.characterVersion == 2) {
			
			setAct = delegate() {
				
				attackChainCount ++;
				if (attackChainCount >= attackCount) {
					SetAttackEnd ();
				} else {
					AttackChain ();
				}
			};
			
			// Version 2 waits for the whole swing in one task: 6 frames give 6 × 0.033 = 0.198 s.
			AddWaitTask ("AttackChain", animatingFrameCycle * realGirlData.attackAnimationFrameCount, null, setAct);
			
		}else{
			// Version 1 adds one 0.033 s task per frame from 1 to count − 1, then the task that
			// moves to the next hit; a count of 6 gives five frame tasks plus that one.
			for (int i = 1; i < realGirlData.attackAnimationFrameCount; i++) {
				
				// A for-loop variable is shared by every iteration, so without this copy each
				// delegate would read the final value of i.
				int i_copy = i;
				
				setAct = delegate() {
					if (realGirlData.characterVersion == 1 && L2.Globals.platformMode != L2.PlatformMode.iOS) {
						girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_attack02_f6" + string.Format ("{0:D4}", i_copy)];
					} else {
						// Without cached frames, only the first task restarts the SpriteStudio
						// swing, which then plays by itself.
						if( i_copy == 1){
							SetNewAnimation("attack02_f6");
						}
					}
				};
				AddWaitTask ("AttackChain", animatingFrameCycle, null, setAct);
			}
			
			setAct = delegate() {
				// With attackCount 3, hits run at chain counts 0, 1 and 2, and the third increment
				// ends the attack.
				attackChainCount ++;
				if (attackChainCount >= attackCount) {
					SetAttackEnd ();
				} else {
					AttackChain ();
				}
			};
			
			AddWaitTask ("AttackChain", animatingFrameCycle , null , setAct);
		}
		
		
	}

	/// <summary>
	/// Restores frame animation and looping, plays attack03, and after 0.2 s returns to "wait" and
	/// clears attacking so that AttackWait can start the next attack. The task is named "Attack" so
	/// that SetAttackStart can cancel it.
	/// </summary>
	void SetAttackEnd()
	{
		enableFrameAnimation = true;
		animationLoopEnable = true;
		SetNewAnimation("attack03");
		TaskAllClear ();
		Action setAct = delegate() {
			SetNewAnimation("wait");
			attacking = false;
		};
		AddWaitTask ("Attack", 0.2f, null, setAct);
	}
	
	//復活の兆し用　ポーズ
	public void GutsPose(float waitTime = 0f,int poseCount = 1)
	{
		// Queues a pose sequence: the raised pose after waitTime, lowered 0.5 s later, then
		// poseCount − 1 more raise and lower pairs 0.5 s apart, and finally a return to "wait" 0.1
		// s later. A version-1 pose holds frame 0 of attack02_f6, or pauses the matching
		// SpriteStudio animation on iOS.
		enableFrameAnimation = false;
		TaskAllClear ();

		Action setAct = delegate ()
		{
			if (realGirlData.characterVersion == 2) {
				girl2MotionController.SetGutPoseUp();
			}else{
				if (L2.Globals.platformMode != L2.PlatformMode.iOS) {
					girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_attack02_f6" + string.Format ("{0:D4}", 0)];
					girlImageSpriteGO.SetActive (true);
					SSSpriteGO.SetActive (false);
				} else {
					SSSprite.Animation = SSCache ["attack02_f6"];
					SSSprite.Pause ();
				}
			}
		};
		AddWaitTask ("GutsPose", waitTime, null, setAct);

		setAct = delegate() {
			if (realGirlData.characterVersion == 2) {
				girl2MotionController.SetGutPoseDown();
			}else{
				if (L2.Globals.platformMode != L2.PlatformMode.iOS) {
					girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_wait0000"];
				} else {
					SSSprite.Animation = SSCache ["wait"];
					SSSprite.Pause ();
				}
			}
		};
		AddWaitTask ("GutsPose", 0.5f, null, setAct);

		// Starts at 2 because the first pair is queued above; a poseCount of 1 or less adds no
		// extra pairs.
		for (int i = 2; i <= poseCount; i++) {
			setAct = delegate() {
				if (realGirlData.characterVersion == 2) {
					girl2MotionController.SetGutPoseUp();
				}else{
					if (L2.Globals.platformMode != L2.PlatformMode.iOS) {
						girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_attack02_f6" + string.Format ("{0:D4}", 0)];
						girlImageSpriteGO.SetActive (true);
						SSSpriteGO.SetActive (false);
					} else {
						SSSprite.Animation = SSCache ["attack02_f6"];
						SSSprite.Pause ();
					}
				}
			};
			AddWaitTask ("GutsPose", 0.5f, null, setAct);
			
			setAct = delegate() {
				if (realGirlData.characterVersion == 2) {
					girl2MotionController.SetGutPoseDown();
				}else{
					if (L2.Globals.platformMode != L2.PlatformMode.iOS) {
						girlImageSprite.sprite = spriteCache [realGirlData.imageFileName + "_wait0000"];
					} else {
						SSSprite.Animation = SSCache ["wait"];
						SSSprite.Pause ();
					}
				}
			};
			AddWaitTask ("GutsPose", 0.5f, null, setAct);
		}

		setAct = delegate() {
			if (realGirlData.characterVersion == 2) {
				girl2MotionController.SetWaitMotion();
			}else{
				SetNewAnimation ("wait");
				enableFrameAnimation = true;
				attacking = false;
				// Resumes the SpriteStudio animation paused by the pose steps.
				SSSprite.Play ();
			}
		};
		AddWaitTask("GutsPose", 0.1f, null, setAct);

	}


	//タップアタックが行われた時の処理
	public void TapAttack()
	{
		// Skips the wind-up and the attack timer; the hit lands once, at the tap position, with
		// party or ex damage times tapAttackMagnification.
		SetAttack (true);
	}

	//必殺技演出用モーション
	public void SpecialAttackMotion()
	{
		TaskAllClear ();
		SetNewAnimation ("attack01");

		Action setAct = delegate() {
			SetNewAnimation ("attack02_f6");
		};
		// The random 0 to 0.2 s delay staggers the swing between characters that start together.
		AddWaitTask ("SpecialAttackMotion", UnityEngine.Random.Range(0f, 0.2f), null, setAct);

		setAct = delegate() {
			SetNewAnimation ("attack02_f6");
		};
		AddWaitTask ("SpecialAttackMotion", 0.25f, null, setAct);

		setAct = delegate() {
			SetNewAnimation ("attack03");
		};
		AddWaitTask ("SpecialAttackMotion", 1.5f, null, setAct);

		setAct = delegate() {
			SetNewAnimation ("wait");
		};
		AddWaitTask ("SpecialAttackMotion", 0.2f, null, setAct);
	}


	/// <summary>
	/// Advances one frame every 0.033 s. Past the last index it wraps to 0 when looping, or steps
	/// back to the last frame otherwise: with attack01's last index 8, frame 9 becomes 0 or 8.
	/// </summary>
	protected void FrameAnimation()
	{
		//フレームアニメーションを行うか
		if (enableFrameAnimation == false) { return; }
		if (girlImageSprite == null) { return; }
		animatingFrameWait -= Time.deltaTime;
		if (animatingFrameWait > 0) { return; }
		animatingFrameWait = animatingFrameCycle;
		animatingFrameCount ++;
		//アニメーションのMaxフレームを超えていたらMaxに補正
		if (animationFrameCount[animationAction] < animatingFrameCount)
		{
			//ループさせる
			if (animationLoopEnable == true)
			{
				animatingFrameCount = 0;
				
			}else{
				//ループさせない
				animatingFrameCount --;
			}
		}
		//キャッシュしてあるリソースパスを検索して画像情報を入れる
		if (animationAction == "wait") {
			// "wait" shows only even frames 0 to 30, so it runs at half rate; on frame 5, frame 4
			// stays on screen.
			if (animatingFrameCount == 32 || animatingFrameCount % 2 != 0) {
				return;
			}
			girlImageSprite.sprite = spriteCache[realGirlData.imageFileName+"_"+animationAction+string.Format("{0:D4}" , animatingFrameCount)];
		}else{
			girlImageSprite.sprite = spriteCache[realGirlData.imageFileName+"_"+animationAction+string.Format("{0:D4}" , animatingFrameCount)];
		}

	}

	//アニメをセットしなおした時の初期化処理
	protected void SetNewAnimation(string setAction)
	{
		// Version-2 characters have no frames or SpriteStudio objects, so every call is passed to
		// the motion controller.
		if (realGirlData.characterVersion == 2) {
			SetNewAnimationForVer2(setAction);
			return;
		}
		animationAction = setAction;
		animatingFrameWait = animatingFrameCycle;
		animatingFrameCount = 0;
		
		//SS
		if (isBattleScene) {
			if (animationLoopEnable == true)
			{
				SSSprite.PlayCount = 0;
				
			}else{
				SSSprite.PlayCount = 1;
			}
		}

		// attack02_f6 uses SpriteStudio on iOS and cached frames elsewhere, matching what Reset
		// loads into SSCache for each platform.
		if (setAction == "attack02_f6" || SSSprite == null)
		{
			//SS
			if (L2.Globals.platformMode == L2.PlatformMode.iOS) {
				SSSprite.Animation = SSCache [animationAction];
				SSSprite.AnimFrame = 0f;
				SSMode = true;
				girlImageSpriteGO.SetActive (false);
				SSSpriteGO.SetActive (true);
			} else {
				girlImageSprite.sprite = spriteCache[realGirlData.imageFileName+"_"+animationAction+string.Format("{0:D4}" , animatingFrameCount)];
				SSMode = false;
				girlImageSpriteGO.SetActive (true);
				if (SSSprite != null) {
					SSSpriteGO.SetActive (false);
				}
			}
		}
		else if (setAction == "wait")
		{
			if (isBattleScene == false) {
				//SS
				SSSprite.Animation = SSCache [animationAction];
				SSMode = true;
				girlImageSpriteGO.SetActive (false);
				SSSpriteGO.SetActive (true);
			} else {
				// Random.Range over floats can return 1, so a useSSPercentage of 0.3 sends about
				// 30% of battle "wait" starts to SpriteStudio and the rest to cached frames.
				if(UnityEngine.Random.Range(0f , 1f) <= GirlManager.useSSPercentage){
					//SS
					SSSprite.Animation = SSCache [animationAction];
					SSMode = true;
					girlImageSpriteGO.SetActive (false);
					SSSpriteGO.SetActive (true);
				}else{
					girlImageSprite.sprite = spriteCache[realGirlData.imageFileName+"_"+animationAction+string.Format("{0:D4}" , animatingFrameCount)];
					SSMode = false;
					girlImageSpriteGO.SetActive (true);
					SSSpriteGO.SetActive (false);
				}
			}
		}
		else
		{
			//SS
			SSSprite.Animation = SSCache [animationAction];
			SSMode = true;
			girlImageSpriteGO.SetActive (false);
			SSSpriteGO.SetActive (true);
		}
		
	}

	/// <summary>
	/// Any action other than the three attack names maps to the wait motion.
	/// </summary>
	protected void SetNewAnimationForVer2(string setAction)
	{
		if (setAction == "attack01") {
			girl2MotionController.SetAttackInMotion();
		}else if(setAction == "attack02_f6"){
			girl2MotionController.SetAttackLoopMotion();
		}else if(setAction == "attack03"){
			girl2MotionController.SetAttackOutMotion();
		}else{
			girl2MotionController.SetWaitMotion();
		}
	}

	#region Absence
	int absenceAttackCount;
	int absenceTargetTime;
	//不在処理
	public void Absence(int battleSceneStayTimeGap)
	{
		
		//不在経過時間
		absenceTargetTime = battleSceneStayTimeGap;
		
		// Offline attacks count only up to absenceTimeSecond: a 7200 s gap capped at 3600 with
		// attackCycleSecondBase 2 gives 1800 absence hits, each attackPerSecond × 2.
		if (absenceTargetTime > realGirlData.absenceTimeSecond) {
			absenceTargetTime = realGirlData.absenceTimeSecond;
		}
		
		absenceAttackCount = (int)(absenceTargetTime / realGirlData.attackCycleSecondBase);
		for (int j = 1; j <= absenceAttackCount; j++) {
			
			enemyController.SetAbsenceDamage((long)(realGirlData.attackPerSecond * realGirlData.attackCycleSecondBase) , realGirlData.dropItemTable);
			
		}
		
		// Items use the full uncapped gap: 7200 s at 0.5 items per minute gives 60, then capped at
		// absenceItemMax.
		attackCountForItemDrop = (int)(battleSceneStayTimeGap / 60f * realGirlData.absenceItemAt1Minutes);
		if (attackCountForItemDrop > realGirlData.absenceItemMax) {
			attackCountForItemDrop = (int)realGirlData.absenceItemMax;
		}
		
		for (int j = 1; j <= attackCountForItemDrop; j++) {
			
			fallItemId = GirlSetting.DropItemLot();
			BattleManager.AddWaitHarvestItem(fallItemId , 1);
			FallItemController.SetNewStart (fallItemId, new Vector3(0,0,0) , true);
			
			//ステージログカウント
			UserData.UpFoodLogCount(BattleManager.playingStageNumber+"_Girl_Absence" , 1);
			
		}
		
	}
	#endregion

	public void PositionAdjust()
	{
		
		if (realGirlData.characterVersion == 2) {
			TF.Find("SRImage").localPosition = realGirlData.positionAdjust;
		} else {
			// The SpriteStudio image takes the same x and y but is placed at z 60.
			SSSpriteGO.transform.localPosition = new Vector3(realGirlData.positionAdjust.x,realGirlData.positionAdjust.y,60);
			girlImageSpriteGO.transform.localPosition = realGirlData.positionAdjust;
		}
	}

	public void AttackCycleAdjust(float setAdjust)
	{
		// Scales the stored cycle in place, so calls compound: 2 s adjusted by 0.5 twice becomes
		// 0.5 s. The first wait is then randomized within the new cycle.
		realGirlData.attackCycleSecond *= setAdjust;
		attackWait = UnityEngine.Random.Range(0f, realGirlData.attackCycleSecond);
	}

	public GirlSetting.RealGirlData GetRealGirlData()
	{
		return realGirlData;
	}

	public long attackPerSecond{
		get{
			return realGirlData.attackPerSecond; 
		}
	}

	/// <summary>
	/// Must run before the character acts, because AttackWait, FrameAnimation and SetNewAnimation
	/// all read realGirlData and the renderers set up here.
	/// </summary>
	public void Reset(int setSelfNumber , string girlId , bool isExCharacter = false)
	{
		this.selfNumber = setSelfNumber;

		if (isExCharacter) {
			realGirlData = GirlSetting.GetRealExGirlData (girlId , UserData.GetExCharacterLevel(girlId));
		} else {
			girlListIndex = UserData.GetBattleMemberGirlListIndex (selfNumber);
			// The last argument is true only for the character in slot 1.
			realGirlData = GirlSetting.GetRealGirlData (girlId, UserData.GetGirlLimitOverLevel (girlListIndex), UserData.GetGirlLevel (girlListIndex) , true ,selfNumber == 1);
		}

		GO = gameObject;
		TF = transform;

		//バージョン２の場合はモーション準拠
		if (realGirlData.characterVersion == 2) {
			// Version 2 returns here, so attackWait keeps its current value and isBattleScene is
			// not set.
			Ver2Reset();
			return;
		}
		girlImageSprite = TF.Find ("GirlImage").GetComponent<SpriteRenderer> ();
		girlImageSpriteGO = girlImageSprite.gameObject;
		
		// The SSImage child is optional; without it SSSprite stays null and only cached frames can
		// be shown.
		if (TF.Find("SSImage") != null) {
			SSSprite = TF.Find ("SSImage").GetComponent<SsSprite> ();
			SSSpriteGO = SSSprite.gameObject;
			
			SSCache = new Dictionary<string, SsAnimation> ();
			try {
				SSCache ["wait"] = (L2.Asset.Load (realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;
				SSCache ["attack01"] = (L2.Asset.Load (realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;
				SSCache ["attack03"] = (L2.Asset.Load (realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;
				if (L2.Globals.platformMode == L2.PlatformMode.iOS) {
					SSCache ["attack02_f6"] = (L2.Asset.Load (realGirlData.imageFileName + "_attack02_f6_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;
				}
			} catch (Exception) {
				//アセット落ちてない場合はどうしようもないのでダイアログ出してタイトルに戻す
				GlobalLayoutController.OpenDownLoadError();
				BattleManager.battleStopByError = true;
				
				return;
			}
		}
		
		// A random first wait between 0 and one cycle staggers the first attacks of party members.
		attackWait = UnityEngine.Random.Range(0f, realGirlData.attackCycleSecond);
		enableFrameAnimation = true;
		SetNewAnimation ("wait");
		attackCountForItemDrop = 0;
		
		// Set per instance so that FrameAnimation wraps attack02_f6 at this character's own frame
		// count.
		animationFrameCount ["attack02_f6"] = realGirlData.attackAnimationFrameCount;

		// This is set after the "wait" call above, so that call sees the value from any earlier
		// Reset, which is false on the first.
		if (Application.loadedLevelName == "BattleScene" || Application.loadedLevelName == "RaidBossBattleScene") {
			isBattleScene = true;
		} else {
			isBattleScene = false;
		}
		GO.SetActive (true);
	}

	//GirlVer2用リセット
	void Ver2Reset()
	{
		// Hides both version-1 images, since the SRImage child draws version-2 characters.
		TF.Find ("SSImage").gameObject.SetActive(false);
		TF.Find ("GirlImage").gameObject.SetActive(false);
		girl2MotionController = TF.Find ("SRImage").GetComponent<Girl2MotionController> ();
		girl2MotionController.Reset (realGirlData);
		GO.SetActive (true);
	}

	protected Girl2MotionController girl2MotionController;

	/// <summary>
	/// Shared scratch value for the latest drop, written by AttackChain and Absence before each
	/// use.
	/// </summary>
	protected static int fallItemId;
	public bool isExCharacter{
		get{ return realGirlData.isExCharacter;}
	}
}
