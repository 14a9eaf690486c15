/*
 * Runs the magic ground on the farm, which holds gold bars that magicians drop over time and pays
 * them out as gold when tapped. Initialize builds everything and fills the static fields, and the
 * static entry points (FirstAppearance, ReloadWitch, DropGoldFromWitch) rely on them. Drops raise
 * the stored bar count and either fade the next bar sprite in (SetGoldImage) or rebuild the whole
 * display from the count (ResetGoldImage). Click pays out and clears the bars. Three endless
 * coroutines run alongside: magician appearance checks, the guard cat head loop and hiding
 * off-screen visuals.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The static fields are shared so that the static methods can reach the single initialized
/// instance through self.
/// </summary>
public class MagicGroundController : L3_MonoBehaviour {

	static Transform TF;

	SpriteManager spriteManager;

	static GameObject imageParentGO;
	
	static GameObject imageGO;
	
	static Transform imageTF;

	static MagicGroundSetting.RealGroundData realGroundData;

	static GameObject effectGO;

	static Transform effectTF;

	static Dictionary<string, GoldBarMagicianController> magicianController;

	static GameObject goldBarGO;

	static Dictionary<int, SpriteRenderer> goldBarImage;

	static MagicGroundController self;

	/// <summary>
	/// Set once per second by WaitWitch and passed to each magician's appearance check.
	/// </summary>
	int nowUnixTime;

	/// <summary>
	/// Each flag stays true while its fade animation runs and blocks a second fade of the same kind
	/// from starting.
	/// </summary>
	bool GoldBarFadeIning;

	bool GoldBarFadeOuting;
	
	/// <summary>
	/// Number of gold bar sprites, keyed 1 to 10 in goldBarImage.
	/// </summary>
	const int maxGoldImageStep = 10;

	/// <summary>
	/// Fill level from 0 to 20; only 1–7, 10, 15 and 20 select a bar sprite (see SetGoldImage and
	/// ResetGoldImage).
	/// </summary>
	static int goldImageStep = 0;

	static WaitForSeconds positionActiveWait = new WaitForSeconds(0.2f);
	
	public void Initialize () {

		// At farm level 44 or below the object is hidden and none of the static fields are set, so
		// the static methods must not be called before this check passes.
		if(UserData.Farm_GetFarmLevel() <= 44){
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);

		self = this;

		TF = transform;

		TF.localPosition = new Vector3(-929,1778,340);

		imageGO = Instantiate(Asset.Load("MagicGroundPrefab", typeof(GameObject)) as GameObject) as GameObject;

		imageTF = imageGO.transform;
		imageTF.parent = TF.Find("Image");
		imageTF.localScale = new Vector3(1,1,1);
		imageTF.localPosition = new Vector3(0,0,0);
		
		imageParentGO = TF.Find("Image").gameObject;

		TF.parent.Find("Ground/Tree/5/Kieru").gameObject.SetActive(false);

		TF.parent.Find("Ground/Tree/7/Kieru").gameObject.SetActive(false);

		TF.parent.Find("Ground/Tree/7/Kieru2").gameObject.SetActive(false);


		effectGO = Instantiate(Asset.Load("Witch_Plaza", typeof(GameObject)) as GameObject) as GameObject;

		effectTF = effectGO.transform;
		effectTF.parent = TF.Find("Image");
		effectTF.localPosition = new Vector3(76f, -75f, 0f);
		effectTF.localScale = new Vector3(1f, 1f, 1f);

		spriteManager = (Asset.Load("MagicGroundTexturePrefab", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();

		ReloadRealData();

		ClickEvent.SetOnClickEvent(TF.Find("ClickTarget"), ()=>{
			Click();
		});

		TF.Find("FlyingGold").GetComponent<FlyingGoldManager>().Initialize();
		
		magicianController = new Dictionary<string, GoldBarMagicianController>();
		
		GameObject baseGO = TF.Find("MagicianBase").gameObject;
		Transform parentTF = TF.Find("MagicianParent");
		
		// One clone of the MagicianBase template per id, stored by id so that FirstAppearance and
		// ReloadWitch can look up a magician.
		foreach(string prefabId in MagicGroundSetting.magicianIds){
			
			GameObject newGO = Instantiate(baseGO) as GameObject;

			newGO.name = prefabId;

			newGO.transform.parent = parentTF;
			newGO.transform.localScale = new Vector3(1f, 1f, 0.1f);
			newGO.transform.localPosition = new Vector3(0f, 0f, 0f);
			magicianController[prefabId] = newGO.GetComponent<GoldBarMagicianController>();

			magicianController[prefabId].Initialize(prefabId);
		}
		
		goldBarImage = new Dictionary<int, SpriteRenderer>();
		
		goldBarGO = TF.Find("GoldBar").gameObject;
		
		// Binds child GoldBar/1 to GoldBar/10 to the dictionary and loads the matching GoldBar_1
		// to GoldBar_10 sprite into each.
		for(int i=1; i<=maxGoldImageStep ;i++){
			goldBarImage[i] = TF.Find("GoldBar/" + i).GetComponent<SpriteRenderer>();

			goldBarImage[i].sprite = Asset.Load("GoldBar_"+i ,typeof(Sprite)) as Sprite;
		}
		
		// Shows the bar sprite that matches the stored count as soon as the renderers exist.
		ResetGoldImage();
		
		// The template is hidden only after every clone has been made from it, so the clones start
		// active.
		baseGO.SetActive(false);

		StartCoroutine(WaitWitch());

		StartCoroutine(GuardCatAnimation());

		StartCoroutine(PositionActive());
	}

	public static void FirstAppearance(string witchId){
		magicianController[witchId].FirstAppearance();
	}


	public static void ReloadRealData(){
		realGroundData = MagicGroundSetting.GetRealGroundData();
	}

	public static void ReloadWitch(){

		foreach(KeyValuePair<string, GoldBarMagicianController> KV in magicianController){
			KV.Value.Reload();
		}
	}

	/// <summary>
	/// Pays out all stored bars: it clears the count and fill level, credits barCount × goldParBar
	/// gold, plays the harvest effect using the highest visible bar sprite, and spawns flying coins
	/// after 0.8 s.
	/// </summary>
	void Click(){
		// The box sound plays even when there is nothing to collect.
		Sound.PlaySEAutoChannel(Asset.Load("SE_farm_box", typeof(AudioClip)) as AudioClip ,1f);

		int barCount = UserData.GetMagicGroundBarCount();
		
		if(barCount == 0){
			return;
		}
		
		// Stops any fade in progress. The flags are then cleared directly, so later fades are not
		// blocked whether or not the cancelled tasks ran their completion callbacks.
		TaskCancel("GoldBarFadeIn");
		TaskCancel("GoldBarFadeOut");
		
		GoldBarFadeIning = false;
		GoldBarFadeOuting = false;
		
		UserData.SetMagicGroundBarCount(0);
		goldImageStep = 0;
		
		// The fill level was just set to 0, so this always hides the magic circle.
		effectTF.Find("MagicCircle_Effect").gameObject.SetActive(!(goldImageStep == 0));
		
		long getGold_temp = barCount * realGroundData.goldParBar;
		// Set before UpGoldCount so that the header gold display is not updated straight away,
		// while the flying coins are still travelling.
		GlobalLayoutController.antiUpdateHeaderData = true;
		UserData.UpGoldCount(getGold_temp);
		
		

		// Scans from bar 10 down so the effect uses the largest visible bar. This has to run
		// before the loop below hides all of them.
		for(int i = maxGoldImageStep;i >= 1; i--){
			if(goldBarImage[i].gameObject.activeSelf){
				effectTF.Find("Animator/GoldBar_Stock").GetComponent<SpriteRenderer>().sprite = goldBarImage[i].gameObject.GetComponent<SpriteRenderer>().sprite;

				effectTF.Find("Animator/GoldBar_Stock_Late").GetComponent<SpriteRenderer>().sprite = goldBarImage[i].gameObject.GetComponent<SpriteRenderer>().sprite;

				break;//上から最初に表示されている者を取得。そのスプライトを使用する
			}
		}

		AddWaitTask("wait" ,0.8f ,()=>{},()=>{
			
			Sound.PlaySEAutoChannel(Asset.Load("SE_Harvest_2", typeof(AudioClip)) as AudioClip ,1f);
			
			// Coins start at the ground's local position shifted 100 units down, converted to
			// screen space.
			Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(barCount ,getGold_temp ,FarmManager.GetScreenPosition(TF.localPosition.x ,TF.localPosition.y - 100), false, "goldIngod");
		});
		
		for(int i = 1; i <= maxGoldImageStep; i++){
			goldBarImage[i].gameObject.SetActive(false);
		}
		
		effectTF.Find("Animator").gameObject.SetActive(true);
		
		AddWaitTask("AnimatorDisableWait" ,2 ,()=>{},()=>{
			effectTF.Find("Animator").gameObject.SetActive(false);
		});
	}
	
	/// <summary>
	/// Adds dropCount bars, capped at maxGoldBarCount, after a 1 s delay (0.01 s when absense is
	/// true). For example, 195 stored + 10 dropped with a cap of 200 stores 200. A normal drop
	/// advances one fade step. With absense, the display is rebuilt from the new count instead, and
	/// ResetGoldImage then overwrites the goldImageStep increment.
	/// </summary>
	public static void DropGoldFromWitch(int dropCount ,bool absense = false ){
		
		self.AddWaitTask("DropGoldFromWitch", (absense ? 0.01f : 1f ) ,()=>{},()=>{
			int goldNum = UserData.GetMagicGroundBarCount() + dropCount;
			
			if(goldNum > realGroundData.maxGoldBarCount){
				goldNum = realGroundData.maxGoldBarCount;
			}
			
			UserData.SetMagicGroundBarCount(goldNum);
			
			if(!absense){
				self.SetGoldImage();
			}else{
				goldImageStep++;
				self.ResetGoldImage();
			}
		});
	}
	
	//===============================================================

	IEnumerator WaitWitch(){
		WaitForSeconds waitCycle = new WaitForSeconds(1);

		// Once per second, passes the current Unix time to every magician's appearance check.
		while(true){

			yield return waitCycle;

			nowUnixTime = LGS.Time.GetUnixTime();
			
			foreach(KeyValuePair<string, GoldBarMagicianController> KV in magicianController){
				KV.Value.AppearanceCheck(nowUnixTime);
			}
			
		}
	}

	//==========================

	IEnumerator GuardCatAnimation(){

		SpriteRenderer guardCat1 = imageTF.Find("GuardCat1/Head").GetComponent<SpriteRenderer>();
		SpriteRenderer guardCat2 = imageTF.Find("GuardCat2/Head").GetComponent<SpriteRenderer>();

		// Cycle of about 11.4 s: 7 s idle, then both heads go 2 → 3 (held 4 s) → 2 → 1, with 0.2 s
		// between frames.
		while(true){

			yield return new WaitForSeconds(7f);

			//animation
			guardCat1.sprite = spriteManager.GetSprite("GuardCat_Head_2");
			guardCat2.sprite = spriteManager.GetSprite("GuardCat_Head_2");

			yield return new WaitForSeconds(0.2f);
			
			guardCat1.sprite = spriteManager.GetSprite("GuardCat_Head_3");
			guardCat2.sprite = spriteManager.GetSprite("GuardCat_Head_3");

			yield return new WaitForSeconds(4f);

			guardCat1.sprite = spriteManager.GetSprite("GuardCat_Head_2");
			guardCat2.sprite = spriteManager.GetSprite("GuardCat_Head_2");

			yield return new WaitForSeconds(0.2f);
			
			guardCat1.sprite = spriteManager.GetSprite("GuardCat_Head_1");
			guardCat2.sprite = spriteManager.GetSprite("GuardCat_Head_1");
		}
	}

	/// <summary>
	/// Advances the fill level by one and cross-fades between bar sprites. For example, level 10
	/// fades bar 7 out and bar 8 in. Levels without a case (8, 9, 11–14, 16–19) leave both numbers
	/// at 0. No key 0 exists, so both fade calls return and only the magic circle is refreshed. The
	/// level stops at 20.
	/// </summary>
	void SetGoldImage(){

		goldImageStep++;

		if(goldImageStep > 20){
			goldImageStep = 20;
			return;
		}

		if(goldBarImage == null){
			return;
		}

		int fadeOutStep = 0;
		int fadeInStep = 0;
		
		switch(goldImageStep){
		case 1:
			fadeOutStep = 0;
			fadeInStep = 1;
			break;
		case 2:
			fadeOutStep = 1;
			fadeInStep = 2;
			break;
		case 3:
			fadeOutStep = 2;
			fadeInStep = 3;
			break;
		case 4:
			fadeOutStep = 3;
			fadeInStep = 4;
			break;
		case 5:
			fadeOutStep = 4;
			fadeInStep = 5;
			break;
		case 6:
			fadeOutStep = 5;
			fadeInStep = 6;
			break;
		case 7:
			fadeOutStep = 6;
			fadeInStep = 7;
			break;
		case 10:
			fadeOutStep = 7;
			fadeInStep = 8;
			break;
		case 15:
			fadeOutStep = 8;
			fadeInStep = 9;
			break;
		case 20:
			fadeOutStep = 9;
			fadeInStep = 10;

			break;
		}

		GoldBarFadeIn(fadeInStep);
		GoldBarFadeOut(fadeOutStep);

		effectTF.Find("MagicCircle_Effect").gameObject.SetActive(!(goldImageStep == 0));
	}

	void GoldBarFadeIn(int goldNumber){
		
		if(GoldBarFadeIning){
			return;
		}
		
		// Rejects bar number 0, which SetGoldImage uses to mean that nothing should fade.
		if(!goldBarImage.ContainsKey(goldNumber)){
			return;
		}
		
		TaskCancel("GoldBarFadeIn");
		
		// Alpha is set to 0 before activating, so the bar does not flash at full opacity for a
		// frame.
		goldBarImage[goldNumber].color = new Color(1f, 1f, 1f, 0f);
		goldBarImage[goldNumber].gameObject.SetActive(true);

		GoldBarFadeIning = true;

		// Animates alpha from 0 to 1 linearly over 1 s. The completion callback releases the flag.
		AddAnimationTask("GoldBarFadeIn", 1.0f , 0f, 0f, 0f ,1f , L3_Easing.Linear, null, null, (float r)=>{

			goldBarImage[goldNumber].color = new Color(1f, 1f, 1f, r);
		} ,()=>{

			GoldBarFadeIning = false;
		});
	}
	
	void GoldBarFadeOut(int goldNumber){
		
		if(GoldBarFadeOuting){
			return;
		}
		
		if(!goldBarImage.ContainsKey(goldNumber)){ 
			return;
		}
		
		TaskCancel("GoldBarFadeOut");

		GoldBarFadeOuting = true;
		
		// Animates alpha from 1 to 0 over 1 s, then deactivates the bar and releases the flag.
		AddAnimationTask("GoldBarFadeOut", 1.0f , 0f, 0f, 1f ,0f , L3_Easing.Linear, null, null, (float r)=>{
			
			goldBarImage[goldNumber].color = new Color(1f, 1f, 1f, r);
		} ,()=>{

			goldBarImage[goldNumber].gameObject.SetActive(false);
			GoldBarFadeOuting = false;
		});
	}

	/// <summary>
	/// Rebuilds the display from the stored count instead of animating. It maps the count to a fill
	/// level and shows only that level's bar, with no fade. For example, 45 bars is above 40 and
	/// not above 60, so the level is 6 and bar 6 is shown. A count of 0 or 1 gives level 0 and no
	/// bar.
	/// </summary>
	void ResetGoldImage(){

		int barCount = UserData.GetMagicGroundBarCount();
		
		if(barCount > 200){
			goldImageStep = 20;
			
		}else if(barCount > 120){
			goldImageStep = 15;
			
		}else if(barCount > 80){
			goldImageStep = 10;
			
		}else if(barCount > 60){
			goldImageStep = 7;

		}else if(barCount > 40){
			goldImageStep = 6;
			
		}else if(barCount > 30){
			goldImageStep = 5;
			
		}else if(barCount > 20){
			goldImageStep = 4;

		}else if(barCount > 15){
			goldImageStep = 3;

		}else if(barCount > 10){
			goldImageStep = 2;
			
		}else if(barCount > 1){
			goldImageStep = 1;

		}else{
			goldImageStep = 0;

		}
		
		// Any running fade would fight the direct activation below, so fades are cancelled and
		// their flags cleared first.
		TaskCancel("GoldBarFadeIn");
		TaskCancel("GoldBarFadeOut");
		
		GoldBarFadeIning = false;
		GoldBarFadeOuting = false;
		
		for(int i = 1; i <= maxGoldImageStep; i++){
			goldBarImage[i].gameObject.SetActive(false);
		}
		
		
		if(goldImageStep >= 20){
			goldBarImage[10].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 15){
			goldBarImage[9].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 10){
			goldBarImage[8].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 7){
			goldBarImage[7].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 6){
			goldBarImage[6].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 5){
			goldBarImage[5].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 4){
			goldBarImage[4].gameObject.SetActive(true);

		}else if(goldImageStep >= 3){
			goldBarImage[3].gameObject.SetActive(true);

		}else if(goldImageStep >= 2){
			goldBarImage[2].gameObject.SetActive(true);
			
		}else if(goldImageStep >= 1){
			goldBarImage[1].gameObject.SetActive(true);
		}

		effectTF.Find("MagicCircle_Effect").gameObject.SetActive(!(goldImageStep == 0));
	}

	IEnumerator PositionActive(){

		while(true){


			// The farm camera's position in ground units is the negated scroll offset divided by
			// the zoom scale. For example, a scroll x of −4000 at scale 2 gives 2000.
			Vector2 cameraPosition = new Vector2(
				- Layout_Farm.scrollTF.localPosition.x / Layout_Farm.sizerTF.localScale.x,
				- Layout_Farm.scrollTF.localPosition.y / Layout_Farm.sizerTF.localScale.y);
			
			
			// The image and gold bars are hidden when the view is more than 1800 units to the
			// right of the ground or more than 500 units below it. The check runs every 0.2 s.
			if(((TF.position.x + 1800) < cameraPosition.x || TF.position.y - 500 > cameraPosition.y)){
				imageParentGO.SetActive(false);
				goldBarGO.SetActive(false);
				
			}else{
				imageParentGO.SetActive(true);
				goldBarGO.SetActive(true);
				
			}
			
			yield return positionActiveWait;
		}
	}

}
