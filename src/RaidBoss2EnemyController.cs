/*
 * Holds a raid enemy's hit points and drives how it looks on screen through its battle life. Reset
 * caches the child objects and must run before SetEnemy. SetEnemy fixes the starting HP and picks
 * one of two display paths by whether the image file name contains "_Ver2_": an
 * EnemyVer2MotionController, or three SsSprite animations loaded by name. Damage lowers HP, adds
 * the amount to the damage stock, redraws the shared static HP bar and tells the battle manager
 * when HP reaches zero. DamageAction and AppearanceAction play a motion, then schedule a named
 * timed task that returns to the wait motion, while DeadAction swaps in a red dead image that
 * fades out.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Ex;
using Animator = com.dornetro.unityLibraries.L2.Animator;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class RaidBoss2EnemyController : L2_MonoBehaviour {

	private Transform TF;

	private GameObject ssObject;
	private SsSprite ssSprite;
	private SpriteRenderer textureSprite;
	private GameObject textureSpriteObject;

	private SsAnimation SS_Appeared;
	private SsAnimation SS_Damage;
	private SsAnimation SS_Wait;

	private GameObject SRObject;
	private EnemyVer2MotionController enemyVer2MotionController;

	public RaidBoss2.EnemySettingBase realEnemyData;
	private long hp;

	/// <summary>
	/// Static, so every enemy writes the same bar; it must be set before SetEnemy or Damage reach
	/// HPMeter.
	/// </summary>
	public static Transform hpMeterTF;

	public static RaidBoss2BattleManager battleManager{
		get{
			return Layout_RaidBoss2Battle.raidBoss2BattleManager;
		}
	}

	public long GetHp(){
		return hp;
	}
	public bool IsAlive{
		get{
			return hp > 0;
		}
	}

	//*********************************作成初期化*********************************//
	public void Reset(){
		// Children are found by the names "SSImage", "SRImage" and "Sprite"; SetEnemy and every
		// action rely on these cached references.
		TF = transform;

		ssObject = TF.Find("SSImage").gameObject;
		ssSprite = TF.Find("SSImage").GetComponent<SsSprite>();

		SRObject = TF.Find("SRImage").gameObject;
		enemyVer2MotionController = SRObject.GetComponent<EnemyVer2MotionController>();

		textureSprite = TF.Find("Sprite").GetComponent<SpriteRenderer>();
		textureSpriteObject = textureSprite.gameObject;
	}



	//*********************************アニメーション*********************************//

	public void SetEnemy(RaidBoss2.EnemySettingBase setEnemyData, long setFirstDamage){
		realEnemyData = setEnemyData;

		// Starting HP is the maximum minus damage already dealt, kept between 1 and the maximum:
		// max 1000 with 1200 prior damage gives -200, raised to 1, while a prior damage of -50
		// gives 1050, cut to 1000.
		hp = realEnemyData.hp;
		hp -= setFirstDamage;
		if(hp > realEnemyData.hp){
			hp = realEnemyData.hp;
		}
		if(hp <= 0){
			hp = 1;
		}

		if(realEnemyData.imageFileName.Contains("_Ver2_")){
			enemyVer2MotionController.Reset(setEnemyData);
			SRObject.SetActive(true);
			ssObject.SetActive(false);
		}else{
			SS_Appeared = (Asset.Load(realEnemyData.imageFileName + "_appeared_ssa", typeof(UnityEngine.GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SS_Damage = (Asset.Load(realEnemyData.imageFileName + "_damages_ssa", typeof(UnityEngine.GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
			SS_Wait = (Asset.Load(realEnemyData.imageFileName + "_wait_ssa", typeof(UnityEngine.GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

			// Only this path moves the child "Sprite", which DeadAction later fills with the dead
			// image.
			TF.Find("Sprite").localPosition = new Vector3(-51, -308, 0);
			SRObject.SetActive(false);
		}

		HPMeter();
	}

	//ダメージを与える
	public void Damage(long setDamage){
		// Hits are ignored while battle progress is off or once HP is zero, so EnemyDead below
		// fires only on the hit that empties the bar.
		if(!RaidBoss2BattleManager.enableBattleProgress){
			return;
		}
		if(!(hp > 0)){
			return;
		}

		// Clamping to remaining HP means the damage stock gets only what was really removed: HP 30
		// hit for 100 stores 30 and leaves 0.
		if(setDamage > hp){
			setDamage = hp;
		}
		hp -= setDamage;

		//ダメージストックに積み上げる
		UserData.RaidBoss2_AddDamageStock(RaidBoss2.currentRaidBossId, setDamage, RaidBoss2BattleManager.playingTimeTableNumber);


		if(hp < 0){
			hp = 0;
		}

		HPMeter();

		if(hp <= 0){
			battleManager.EnemyDead();
		}
	}

	//ダメージアクション
	public void DamageAction(){
		if(!RaidBoss2BattleManager.enableBattleProgress){
			return;
		}
		if(!(hp > 0)){
			return;
		}

		if(realEnemyData.imageFileName.Contains("_Ver2_")){
			enemyVer2MotionController.SetDamageMotion();
		}else{
			ssSprite.Animation = SS_Damage;
			ssSprite.AnimFrame = 0;
			ssSprite.PlayCount = 1;
		}

		// Cancelling the earlier task first makes rapid hits restart the 0.3 s timer instead of
		// queuing several returns to the wait motion.
		TaskCancel("DamageAction");
		AddWaitTask("DamageAction", 0.3f, null, () => {
			if(realEnemyData.imageFileName.Contains("_Ver2_")){
				enemyVer2MotionController.SetWaitMotion();
			}else{
				ssSprite.Animation = SS_Wait;
				ssSprite.PlayCount = 0;
			}
		});
	}

	//死亡アクション
	public void DeadAction(Action finishAction){
		TaskAllClear();

		// The "_dead" texture is cut as a 512 by 512 rect with its pivot at the bottom-left corner
		// and shown as opaque red.
		textureSprite.sprite = Sprite.Create(Asset.Load(realEnemyData.imageFileName + "_dead", typeof(Texture2D)) as Texture2D, new Rect(0f, 0f, 512f, 512f), Vector2.zero);
		textureSprite.color = new Color(1f, 0f, 0f, 1f);
		textureSpriteObject.SetActive(true);
		ssObject.SetActive(false);
		SRObject.SetActive(false);

		TaskCancel("DamageAction");
		AddAnimationTask("DeadAnimation", 0.2f, 0f, 0f, 1f, 0f, Animator.Animation.Linear,
		                 null, null,
		                 r=>{
							textureSprite.color = new Color(1f, 0f, 0f, r);
						},
		                 ()=>{
							textureSpriteObject.SetActive(false);
						}
		);

		// finishAction runs at once, while the 0.2 s fade is still playing, not after it.
		finishAction();
	}

	public void DeadForSpecialAttack(){
		ssObject.SetActive(false);
	}
	//登場し直しのやつ
	public void DirectAppearance(){
		// Shows the wait motion directly, skipping the appearance; only the non-Ver2 path hides
		// the dead image and turns the SsSprite object back on.
		if(realEnemyData.imageFileName.Contains("_Ver2_")){
			enemyVer2MotionController.SetWaitMotion();
		}else{
			ssSprite.Animation = SS_Wait;

			textureSpriteObject.SetActive(false);
			ssObject.SetActive(true);

		}
	}

	//登場
	public void AppearanceAction(Action finishAction){
		if(realEnemyData.imageFileName.Contains("_Ver2_")){
			enemyVer2MotionController.SetAppearanceMotion();
		}else{
			ssSprite.Animation = SS_Appeared;
			ssSprite.AnimFrame = 0;
			ssSprite.PlayCount = 1;

			ssObject.SetActive(true);
		}

		TaskCancel("Appearance");
		// Bosses hold the appearance for 2 s and other enemies 0.5 s before the wait motion starts
		// and finishAction is called.
		AddWaitTask("Appearance", realEnemyData.isBoss ? 2f : 0.5f, null ,() => {
			if(realEnemyData.imageFileName.Contains("_Ver2_")){
				enemyVer2MotionController.SetWaitMotion();
			}else{
				ssSprite.Animation = SS_Wait;
				ssSprite.AnimFrame = 0;
				ssSprite.PlayCount = 0;
			}

			finishAction();
		});
	}

	//アイテム落下
	private int fallItemId_temp;
	public void PrizeFall(){
		// Each drop is credited to the battle manager as it spawns; the item, flag and medal
		// objects then start at a random spot within the given int ranges.
		for(int i = 1; i <= realEnemyData.getItemCount; i++){
			fallItemId_temp = GirlSetting.DropItemLot();
			RaidBoss2BattleManager.ItemGet(fallItemId_temp, 1);
			RaidBoss2FallItemController.SetNewStart(fallItemId_temp, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0));
		}
		
		for(int i = 1; i <= realEnemyData.getFlagCount; i++){
			RaidBoss2BattleManager.FlagGet(1);
			RaidBoss2FallFlagController.SetNewStart(1, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0));
		}
		
		for(int i = 1; i <= realEnemyData.getMedalCount; i++){
			RaidBoss2BattleManager.MedalGet(1);
			RaidBoss2FallMedalController.SetNewStart(1, new Vector3(UnityEngine.Random.Range(100, 490), UnityEngine.Random.Range(270, -150), 0));
		}
	}



	private void HPMeter(){
		// Bar width is current over maximum HP, so 250 of 1000 gives an x scale of 0.25.
		hpMeterTF.localScale = new Vector3((float)hp / (float)realEnemyData.hp, 1, 1);
		if(Debug.isEnableDebug){
			Layout_RaidBoss2Battle.debugEnemyHp.SetNumber(hp);
		}
	}

	/// <summary>
	/// Empties the bar without touching hp, so IsAlive keeps its value.
	/// </summary>
	public void HPMeterForceZero(){
		hpMeterTF.localScale = new Vector3(0, 1, 1);
	}

}
