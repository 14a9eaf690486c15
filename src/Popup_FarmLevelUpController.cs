/*
 * Shows the farm level-up popup: SetPopup builds it from a prefab and calls OpenPopup, which reads
 * the current farm level and clones one item tile per thing that level unlocks into newItemList.
 * The unlocks covered are the balloon, trains, stations, the big mushroom and bamboo shoot items,
 * shop icons, seeds, cats, facilities and witches. OpenPopup then lays out the tiles, wires the OK
 * button, plays the fanfare and queues the reveal animation, and Update drives the animator, the
 * popup and the spinning flash every frame. The OK button restores the farm music and closes the
 * popup. OnDisable then shows any level-up bonus window, starts the level's story and tutorial
 * follow-ups, and destroys the object.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Popup_FarmLevelUpController : L2_MonoBehaviour{

	/// <summary>
	/// Set to true in OpenPopup and back to false in OnDisable, so other code can tell whether this
	/// popup is showing.
	/// </summary>
	public static bool isEnable = false;
	Transform popupTF;
	PopupController popup;
	Transform titleImageTF;
	UISprite titleImage;
	Transform FlashTF;
	/// <summary>
	/// Every unlock tile cloned in OpenPopup, kept in creation order; the layout switch and the
	/// reveal steps in SetViewAnimation both walk it.
	/// </summary>
	List<Transform> newItemList;
	/// <summary>
	/// Set when at least one cat tile is added; it decides whether Label2 appears in the last
	/// reveal step.
	/// </summary>
	bool catFlag = false;
	/// <summary>
	/// Each holds 1 to 4, picked anew by every CatJump; the frame animations read it each time they
	/// build a sprite name.
	/// </summary>
	int cat1ImageNumber;
	int cat2ImageNumber;
	Transform cat1TF;
	Transform cat2TF;
	UISprite cat1Sprite;
	UISprite cat2Sprite;

	private L2.Animator animator = new L2.Animator();

	public static void SetPopup(){
		// Assigning transform.parent keeps the world transform, so scale and local position are
		// reset to identity right after parenting.
		GameObject obj = Instantiate(Resources.Load("Scenes/FarmScene/Prefab/Popup_FarmLevelUp/Popup_FarmLevelUp", typeof(GameObject))) as GameObject;
		obj.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		obj.transform.localScale = new Vector3(1f,1f,1f);
		obj.transform.localPosition = new Vector3(0f,0f,0f);
		// Start and Initialize are called by hand because Unity would otherwise run Start only
		// before the first Update, and OpenPopup uses the controller straight away.
		obj.GetComponent<PopupController>().Start();
		obj.GetComponent<PopupController>().Initialize();
		obj.GetComponent<Popup_FarmLevelUpController>().OpenPopup();
	}

	public void OpenPopup(){
		catFlag = false;
		// At farm level 7 the login bonus is enabled on the server; the empty callback ignores the
		// result.
		if(UserData.Farm_GetFarmLevel() == 7){
			Prize.EnableLoginBonusToServer(()=>{});
		}
		isEnable = true;
		popup = GetComponent<PopupController>();
		popupTF = transform.Find("Alpha/Contents");
		titleImageTF = popupTF.Find("Popup_FarmLevelUp_Title");
		titleImage = titleImageTF.GetComponent<UISprite>();
		// The template tile and its balloon child are hidden before cloning, so every clone starts
		// with the balloon off and stays inactive until it is switched on.
		popupTF.Find("NewItemBase/balloon").gameObject.SetActive(false);
		GameObject baseObject = popupTF.Find("NewItemBase").gameObject;
		baseObject.SetActive(false);
		newItemList = new List<Transform>();
		FlashTF = popupTF.Find("Flash");
		//風船解放
		if( FarmSetting.balloonBuyableFarmLevel == UserData.Farm_GetFarmLevel()){
			GameObject obj = Instantiate(baseObject) as GameObject;
			Transform objTF = obj.transform;
			objTF.parent = popupTF.Find("NewItemParent");
			objTF.localScale = new Vector3(1f,1f,1f);
			objTF.Find("Label").gameObject.SetActive(false);
			objTF.Find("Icon").gameObject.SetActive(false);
			objTF.Find("balloon").gameObject.SetActive(true);
			objTF.Find("WalkCatBase").gameObject.SetActive(false);
			objTF.gameObject.SetActive(true);
			newItemList.Add(objTF);
		}
		//乗り物解禁
		if( FarmSetting.trainBuyableFarmLevel.ContainsValue( UserData.Farm_GetFarmLevel() ) == true ){
			foreach(KeyValuePair<int,int> item in FarmSetting.trainBuyableFarmLevel){
				if(item.Key ==1 ){
				}else{
					if(item.Value == UserData.Farm_GetFarmLevel()){
						GameObject obj = Instantiate(baseObject) as GameObject;
						Transform objTF = obj.transform;
						objTF.parent = popupTF.Find("NewItemParent");
						objTF.localScale = new Vector3(1f,1f,1f);
						objTF.Find("Label").gameObject.SetActive(false);
						objTF.Find("Icon").GetComponent<UISprite>().spriteName = "Train" + item.Key.ToString();
						objTF.Find("WalkCatBase").gameObject.SetActive(false);
						objTF.gameObject.SetActive(true);
						newItemList.Add(objTF);
						break;
					}
				}
			}
		}
		//駅舎解禁
		if(FarmSetting.stationBuyableFarmLevel.ContainsValue(UserData.Farm_GetFarmLevel()) == true){
			foreach(KeyValuePair<int,int> item in FarmSetting.stationBuyableFarmLevel){
				if(item.Key ==1){
				}else{
					if(item.Value == UserData.Farm_GetFarmLevel()){
						GameObject obj = Instantiate(baseObject) as GameObject;
						Transform objTF = obj.transform;
						objTF.parent = popupTF.Find("NewItemParent");
						objTF.localScale = new Vector3(1f,1f,1f);
						objTF.Find("Label").gameObject.SetActive(false);
						objTF.Find("Icon").GetComponent<UISprite>().spriteName = "Station" + item.Key.ToString();
						objTF.Find("WalkCatBase").gameObject.SetActive(false);
						objTF.gameObject.SetActive(true);
						newItemList.Add(objTF);
						break;
					}
				}
			}
		}
		//朝市解禁
		if(BigMashroomSetting.buyableFarmLevel.ContainsValue(UserData.Farm_GetFarmLevel()) == true){
			// No break here, so every key whose level matches adds a tile; key 1 shows
			// BigMushroom, key 2 BigBambooShoot, and any other key keeps the template's icon.
			foreach(KeyValuePair<int,int> item in BigMashroomSetting.buyableFarmLevel){
				if(item.Value == UserData.Farm_GetFarmLevel()){
					GameObject obj = Instantiate(baseObject) as GameObject;
					Transform objTF = obj.transform;
					objTF.parent = popupTF.Find("NewItemParent");
					objTF.localScale = new Vector3(1f,1f,1f);
					objTF.Find("Label").gameObject.SetActive(false);
					if(item.Key == 1){
						objTF.Find("Icon").GetComponent<UISprite>().spriteName = "BigMushroom";
					}else if(item.Key == 2){
						objTF.Find("Icon").GetComponent<UISprite>().spriteName = "BigBambooShoot";
					}
					objTF.Find("WalkCatBase").gameObject.SetActive(false);
					objTF.gameObject.SetActive(true);
					newItemList.Add(objTF);
				}
			}
		}
		//CM解禁
		string[] shopResults = FarmSetting.GetNewShopAtFarmLevel(UserData.Farm_GetFarmLevel());
		foreach(string item in shopResults){
			GameObject obj = Instantiate(baseObject) as GameObject;
			Transform objTF = obj.transform;
			objTF.parent = popupTF.Find("NewItemParent");
			objTF.localScale = new Vector3(1f,1f,1f);
			objTF.Find("Label").gameObject.SetActive(false);
			objTF.Find("Icon").GetComponent<UISprite>().spriteName = item;
			objTF.Find("WalkCatBase").gameObject.SetActive(false);
			objTF.gameObject.SetActive(true);
			newItemList.Add(objTF);
		}
		//種解禁
		Dictionary<string, int> plantResult = FarmSetting.GetNewPlantAtFarmLevel(UserData.Farm_GetFarmLevel());
		foreach(KeyValuePair<string, int> item in plantResult){
			GameObject obj = Instantiate(baseObject) as GameObject;
			Transform objTF = obj.transform;
			objTF.parent = popupTF.Find("NewItemParent");
			objTF.localScale = new Vector3(1f,1f,1f);
			objTF.Find("Label").GetComponent<UILabel>().text = "×" + item.Value.ToString();
			objTF.Find("Icon").GetComponent<UISprite>().spriteName = item.Key;
			objTF.Find("WalkCatBase").gameObject.SetActive(false);
			objTF.gameObject.SetActive(true);
			newItemList.Add(objTF);
		}
		//ネコさん解禁
		string[] catResults = WalkCatSetting.GetNewCatAtFarmLevel_ByFarmLevel(UserData.Farm_GetFarmLevel());
		// Cat tiles hide the icon and show WalkCatBase in shop mode instead; each cat also
		// overwrites the main label text and sets catFlag.
		foreach(string catName in catResults){
			popupTF.Find("Label").GetComponent<UILabel>().text = "新しいねこさんが村にやってきました。";
			GameObject obj = Instantiate(baseObject) as GameObject;
			Transform objTF = obj.transform;
			objTF.parent = popupTF.Find("NewItemParent");
			objTF.localScale = new Vector3(1f,1f,1f);
			objTF.Find("Label").gameObject.SetActive(false);
			objTF.Find("Icon").gameObject.SetActive(false);
			objTF.Find("WalkCatBase").GetComponent<WalkCatController>().ShopMode(WalkCatSetting.GetRealWalkCatData(catName));
			objTF.Find("WalkCatBase").gameObject.SetActive(true);
			objTF.gameObject.SetActive(true);
			newItemList.Add(objTF);
			catFlag = true;
		}
		//施設解禁
		Dictionary<string, ShopVer2Setting.ShopVer2SettingBase> settingList = ShopVer2Setting.GetSettingList();
		foreach(KeyValuePair<string, ShopVer2Setting.ShopVer2SettingBase> item in settingList){
			// Each facility setting lists levels per entry key; an entry keyed 2 under setting key
			// K that matches the level gives the sprite name K_2.
			foreach(KeyValuePair<int,int> item2 in item.Value.buyableFarmLevel){
				if(item2.Value == UserData.Farm_GetFarmLevel()){
					GameObject obj = Instantiate(baseObject) as GameObject;
					Transform objTF = obj.transform;
					objTF.parent = popupTF.Find("NewItemParent");
					objTF.localScale = new Vector3(1f,1f,1f);
					objTF.Find("Label").gameObject.SetActive(false);
					objTF.Find("Icon").GetComponent<UISprite>().spriteName = item.Key + "_" + item2.Key;
					objTF.Find("WalkCatBase").gameObject.SetActive(false);
					objTF.gameObject.SetActive(true);
					newItemList.Add(objTF);
				}
			}
		}
		{
			int level = UserData.Farm_GetFarmLevel();
			// Levels 45 to 48 each add one witch tile; level 45 gets a different headline text
			// from 46 to 48.
			if(level == 45 || level == 46 || level == 47 || level == 48){
				GameObject obj = Instantiate(baseObject) as GameObject;
				Transform objTF = obj.transform;
				objTF.parent = popupTF.Find("NewItemParent");
				objTF.localScale = new Vector3(1f,1f,1f);
				objTF.Find("Label").gameObject.SetActive(false);
				if(level == 45){
					popupTF.Find("Label").GetComponent<UILabel>().text = "施設と魔女が解放されました！";
				} else {
					popupTF.Find("Label").GetComponent<UILabel>().text = "魔女が解放されました！";
				}
				if(level == 45){
					objTF.Find("Icon").GetComponent<UISprite>().spriteName = "WitchFukatsu";
				}else if(level == 46){
					objTF.Find("Icon").GetComponent<UISprite>().spriteName = "WitchSakura";
				}else if(level == 47){
					objTF.Find("Icon").GetComponent<UISprite>().spriteName = "WitchFukatsu2";
				}else{
					objTF.Find("Icon").GetComponent<UISprite>().spriteName = "WitchSakura2";
				}
				objTF.Find("WalkCatBase").gameObject.SetActive(false);
				objTF.gameObject.SetActive(true);
				newItemList.Add(objTF);
			}

			// These fixed positions are applied on every open, whatever the number of tiles.
			popupTF.Find("Popup_FarmLevelUp_Title").localPosition = new Vector3(0f, 207f, 0f);
			popupTF.Find("Popup_FarmLevelUp_ButtonOK").localPosition = new Vector3(-10f, 46f, 0f);
			popupTF.Find("Popup_FarmLevelUp_Image1").localPosition = new Vector3(0f, -42f, 0f);
			popupTF.Find("Label").localPosition = new Vector3(0f, 127f, 0f);
			popupTF.Find("Label2").localPosition = new Vector3(0f, -220f, 0f);
			
			// One tile is centred at x 0 and two are placed at x -120 and 120, both at y -20; any
			// other count leaves the positions the clones got when they were instantiated.
			switch (newItemList.Count) {
			case 1:
				newItemList[0].localPosition = new Vector3(0f, -20f, 0f);
				break;
			case 2:
				newItemList[0].localPosition = new Vector3(-120f, -20f, 0f);
				newItemList[1].localPosition = new Vector3( 120f, -20f, 0f);
				break;
			}
			
			L2.ClickEvent.SetOnClickEvent(popupTF.Find("Popup_FarmLevelUp_ButtonOK"),()=>{
				L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);						
				ClosePopup();
			});
			
			// The farm music is stopped for the fanfare and only started again in ClosePopup.
			L2.Sound.StopBGM();
			L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_Fanfare", typeof(AudioClip)) as AudioClip, 1f);
			
			SetViewAnimation();
			
			popup.OpenPopup();
			
			WalkCatSetting.WalkCatListUp();
		}
	}

	/// <summary>
	/// Update reads popup and FlashTF, which only OpenPopup assigns; SetPopup calls OpenPopup in
	/// the same call as Instantiate, before any Update runs.
	/// </summary>
	public void Update () {
		animator.Update(Time.time);
		popup.Loop();
		// Spins the flash 30 degrees per second clockwise; scaling by deltaTime keeps the speed
		// independent of frame rate.
		FlashTF.Rotate(0f, 0f, -30f * Time.deltaTime);
	}

	//ポップアップを閉じる
	public void ClosePopup(){
		Sound.PlayBGM_Farm();
		popup.ClosePopup();
	}

	/// <summary>
	/// Runs when the popup object is switched off and ends by destroying it, so the post-level-up
	/// work below happens once per popup.
	/// </summary>
	public void OnDisable(){
		isEnable = false;

		// At levels 47 and 48 the magic ground data and witches are reloaded to match the newly
		// unlocked witch.
		if(UserData.Farm_GetFarmLevel() == 47 || UserData.Farm_GetFarmLevel() == 48){
			MagicGroundController.ReloadRealData();
			MagicGroundController.ReloadWitch();
		}

		// Levels 4 and 5 start their tutorials at once; if a story exists for the key "FarmLV_"
		// plus the level, its ready callback then starts the follow-up for that level, such as a
		// tutorial, a picture show at level 8, the balloon finger at 43 or the magic ground at 45
		// and 46.
		System.Action storySet = ()=>{
			if(UserData.Farm_GetFarmLevel() == 4){
				TutorialManager.SetTutorialStart("FarmLV4");
			}
			if(UserData.Farm_GetFarmLevel() == 5){
				TutorialManager.SetTutorialStart("FarmLV5");
			}
			if(StoryController.storyData.ContainsKey("FarmLV_" + UserData.Farm_GetFarmLevel())){
				StoryController.SetStoryReady("FarmLV_" + UserData.Farm_GetFarmLevel(),()=>{
					//チュートリアルセット
					if(UserData.Farm_GetFarmLevel() == 2){
						TutorialManager.SetTutorialStart("PowerUpOpen");
					}else if(UserData.Farm_GetFarmLevel() == 3){
						TutorialManager.SetTutorialStart("AddCharacter");
					}else if(UserData.Farm_GetFarmLevel() == 4){
						TutorialManager.SetTutorialStart("FarmLV4");
					}else if(UserData.Farm_GetFarmLevel() == 5){
						TutorialManager.SetTutorialStart("FarmLV5");
					}else if(UserData.Farm_GetFarmLevel() == 6){
						TutorialManager.SetTutorialStart("FarmLV6");
					}else if(UserData.Farm_GetFarmLevel() == 7){
						TutorialManager.SetTutorialStart("FarmLV7");
					}else if(UserData.Farm_GetFarmLevel() == 8){
						int storyKey = 3;
						KamishibaiController.SetKamishibai(storyKey, ()=>{});
					}else if(UserData.Farm_GetFarmLevel() == 43){
						Layout_Farm.self.Find("Scroll/Sizer/Balloon").GetComponent<BalloonManager>().Initialize();
						Layout_Farm.self.Find("FrontUI/BalloonReady/TutrialFinger").SetActive(true);
						Layout_Farm.SetFrontUI("BalloonReady");
					}else if(UserData.Farm_GetFarmLevel() == 44){
						Popup_OverLV44.View();
					}else if(UserData.Farm_GetFarmLevel() == 45){
						Layout_Farm.self.Find("Scroll/Sizer/MagicGround").GetComponent<MagicGroundController>().Initialize();
						MagicGroundController.FirstAppearance ("Kyouka");
						// The clip offset is the exact negative of the panel position, (388, -839)
						// against (-388, 839), which keeps the clip area in place while the farm
						// content moves to show the magic ground.
						Layout_Farm.self.Find ("Scroll").transform.localPosition = new Vector3 (388f, -839f, 0f);
						Layout_Farm.self.Find ("Scroll").GetComponent<UIPanel> ().clipOffset = new Vector2 (-388f, 839f);
					}else if(UserData.Farm_GetFarmLevel() == 46){
						MagicGroundController.ReloadRealData ();
						MagicGroundController.ReloadWitch ();
						MagicGroundController.FirstAppearance("Sakura");
						Layout_Farm.self.Find ("Scroll").transform.localPosition = new Vector3 (388f, -839f, 0f);
						Layout_Farm.self.Find ("Scroll").GetComponent<UIPanel> ().clipOffset = new Vector2 (-388f, 839f);
					}
				} );
			}
		};
		//storyチェック
		FarmSetting.FarmLevelDataBase farmLevelData = FarmSetting.GetRealFarmLevelData(UserData.Farm_GetFarmLevel());
		// A level without a bonus runs the story step at once; otherwise it runs only after the
		// bonus window's callback.
		if(farmLevelData.levelUpBonus == null) {
			storySet();
		} else {
			FarmLevelUpBonusSpriteController.SetWindow(farmLevelData.levelUpBonus,()=>{
				storySet();
			});
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Hides everything but the title, then queues the reveal steps under one key: the title zoom,
	/// the main label, a pause, each tile in list order at 0.1 seconds apiece, and finally the
	/// flash, sparkles, OK button, the optional Label2 and the cats.
	/// </summary>
	void SetViewAnimation(){
		popupTF.Find("Kirakira").gameObject.SetActive(false);
		popupTF.Find("Popup_FarmLevelUp_ButtonOK").gameObject.SetActive(false);
		popupTF.Find("Popup_FarmLevelUp_Image1").gameObject.SetActive(false);
		popupTF.Find("Label").gameObject.SetActive(false);
		popupTF.Find("Label2").gameObject.SetActive(false);
		FlashTF.gameObject.SetActive(false);
		foreach(Transform item in newItemList){
			item.gameObject.SetActive(false);
		}

		titleImageTF.localScale = new Vector3(10f, 10f, 10f);
		titleImage.alpha = 0f;
		animator.Add("SetViewAnimation", 1f, 0f, 0f, 1f, L2.Animator.Animation.QuarticIn, ()=>{}, ()=>{}, (float r)=>{
			// At r = 0 the title is ten times its size and transparent; at r = 1 it is 10 - 8.5 =
			// 1.5 and fully opaque.
			titleImageTF.localScale = new Vector3(10f-r*8.5f, 10f-r*8.5f, 10f-r*8.5f);
			titleImage.alpha = r;
		},()=>{});
		
		animator.Add("SetViewAnimation", 0.5f, 0f, 0f, 1f, L2.Animator.Animation.QuarticIn, ()=>{}, ()=>{}, (float r)=>{
		},()=>{
			popupTF.Find("Label").gameObject.SetActive(true);
		});
		
		// This step changes nothing on screen and only adds a half-second pause before the tiles
		// appear.
		animator.Add("SetViewAnimation", 0.5f, 0f, 0f, 1f, L2.Animator.Animation.QuarticIn, ()=>{}, ()=>{}, (float r)=>{
		},()=>{
		});
		
		foreach(Transform item in newItemList){
			// The loop variable is copied so each completion callback switches on its own tile.
			Transform itemTF = item;
			animator.Add("SetViewAnimation", 0.1f, 0f, 0f, 1f, L2.Animator.Animation.QuarticIn, ()=>{}, ()=>{}, (float r)=>{},()=>{
				itemTF.gameObject.SetActive(true);
			});
		}

		animator.Add("SetViewAnimation", 0.5f, 0f, 0f, 1f, L2.Animator.Animation.QuarticIn, ()=>{}, ()=>{}, (float r)=>{
		},()=>{
			FlashTF.gameObject.SetActive(true);
			popupTF.Find("Kirakira").gameObject.SetActive(true);
			popupTF.Find("Popup_FarmLevelUp_ButtonOK").gameObject.SetActive(true);
			if(catFlag == true){
				popupTF.Find("Label2").gameObject.SetActive(true);
			}
			CatJump();
			Cat1FrameAnimation();
			Cat2FrameAnimation();
		});
	}
	
	/// <summary>
	/// Random.Range with integers excludes the maximum, so image numbers are 1 to 4 and each facing
	/// is 0 or 180 degrees; the jump's completion calls CatJump again, so every three-second jump
	/// picks new images, facings and drift directions.
	/// </summary>
	void CatJump(){
		cat1ImageNumber = UnityEngine.Random.Range(1,5);
		cat2ImageNumber = UnityEngine.Random.Range(1,5);
		cat1TF = popupTF.Find("Cat/Cat1");
		cat2TF = popupTF.Find("Cat/Cat2");
		cat1Sprite = popupTF.Find("Cat/Cat1").GetComponent<UISprite>();
		cat2Sprite = popupTF.Find("Cat/Cat2").GetComponent<UISprite>();
		cat1Sprite.spriteName = "Cat" + cat1ImageNumber + "_1";
		cat2Sprite.spriteName = "Cat" + cat2ImageNumber + "_1";
		cat1Sprite.MakePixelPerfect();
		cat2Sprite.MakePixelPerfect();
		cat1TF.eulerAngles = new Vector3(0,UnityEngine.Random.Range(0,2)*180,0);
		cat2TF.eulerAngles = new Vector3(0,UnityEngine.Random.Range(0,2)*180,0);
		// The values -500 and -60 are passed for the vertical motion, and both cats share the same
		// height each frame.
		animator.Add("Animation1", 3f, 0, -500, -60, L2.Animator.Animation.QuinticJump, ()=>{}, ()=>{}, (float r)=>{
			cat1TF.localPosition = new Vector3(cat1TF.localPosition.x, r, 0f);
			cat2TF.localPosition = new Vector3(cat2TF.localPosition.x, r, 0f);
		},()=>{
			CatJump();
		});
		
		// Cat 1 drifts between x -300 and -200 and cat 2 between 200 and 300, each in a direction
		// chosen by a coin flip.
		if (UnityEngine.Random.Range(0, 2) == 0) {
			animator.Add("Animation1_x1", 3f, 0, -300, -200, L2.Animator.Animation.Linear, null, null, (float r)=>{
				cat1TF.localPosition = new Vector3(r, cat1TF.localPosition.y, 0f);
			},null);
		}else{
			animator.Add("Animation1_x1", 3f, 0, -200, -300, L2.Animator.Animation.Linear, null, null, (float r)=>{
				cat1TF.localPosition = new Vector3(r, cat1TF.localPosition.y, 0f);
			},null);
		}
		if(UnityEngine.Random.Range(0, 2)==0){
			animator.Add("Animation1_x2", 3f, 0, 300, 200, L2.Animator.Animation.Linear, null, null, (float r)=>{
				cat2TF.localPosition = new Vector3(r, cat1TF.localPosition.y, 0f);
			},null);
		}else{
			animator.Add("Animation1_x2", 3f, 0, 200, 300, L2.Animator.Animation.Linear, null, null, (float r)=>{
				cat2TF.localPosition = new Vector3(r, cat1TF.localPosition.y, 0f);
			},null);
		}
	}
	
	/// <summary>
	/// Shows frame 1, then queues frames 2, 3, an extra 3 unless the image is 3 or 4, then 2, and
	/// finally a restart; for image 2 that is 1, 2, 3, 3, 2 at 0.2 seconds each, while image 4
	/// steps every 0.1 seconds.
	/// </summary>
	void Cat1FrameAnimation(){
		cat1Sprite.spriteName = "Cat" + cat1ImageNumber + "_1";
		float waitTime = 0.2f;
		if(cat1ImageNumber == 4){
			waitTime = 0.1f;
		}
		for(int i=2;i<=3;i++){
			// The loop index is copied so each queued action shows its own frame number rather
			// than the final value of i.
			int i_copy = i;
			Action event1 = ()=>{
				cat1Sprite.spriteName = "Cat" + cat1ImageNumber + "_" + i_copy;
			};
			AddWaitTask("Cat1FrameAnimation", waitTime, null, event1);
		}
		if(cat1ImageNumber != 4 && cat1ImageNumber != 3){
			Action event1 = ()=>{
				cat1Sprite.spriteName = "Cat" + cat1ImageNumber + "_3";
			};
			AddWaitTask("Cat1FrameAnimation", waitTime, null, event1);
		}
		Action event2 = ()=>{
			cat1Sprite.spriteName = "Cat" + cat1ImageNumber + "_2";
		};
		AddWaitTask("Cat1FrameAnimation", waitTime, null, event2);
		Action event3 = ()=>{
			Cat1FrameAnimation();
		};
		AddWaitTask("Cat1FrameAnimation", waitTime, null, event3);
	}
	
	/// <summary>
	/// Mirrors Cat1FrameAnimation for the second cat, reading cat2ImageNumber each time so a new
	/// jump's image is picked up on the next frame change.
	/// </summary>
	void Cat2FrameAnimation(){
		cat2Sprite.spriteName = "Cat" + cat2ImageNumber + "_1";
		float waitTime = 0.2f;
		if(cat2ImageNumber == 4){
			waitTime = 0.1f;
		}
		for(int i=2;i<=3;i++){
			int i_copy = i;
			Action event1 = ()=>{
				cat2Sprite.spriteName = "Cat" + cat2ImageNumber + "_" + i_copy;
			};
			AddWaitTask("Cat2FrameAnimation", waitTime, null, event1);
		}
		if(cat2ImageNumber != 4 && cat2ImageNumber != 3){
			Action event1 = ()=>{
				cat2Sprite.spriteName = "Cat" + cat2ImageNumber + "_3";
			};
			AddWaitTask("Cat2FrameAnimation", waitTime, null, event1);
		}
		Action event2 = ()=>{
			cat2Sprite.spriteName = "Cat" + cat2ImageNumber + "_2";
		};
		AddWaitTask("Cat2FrameAnimation", waitTime, null, event2);
		Action event3 = ()=>{
			Cat2FrameAnimation();
		};
		AddWaitTask("Cat2FrameAnimation", waitTime, null, event3);
	}
}
