/**
 * Layout_RaidBoss2March
 *
 *  共闘レイド第二回　出陣ステージレイアウト
 *
 **************************************/
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Stage-select screen for the current raid boss's three march stages. Initialize wires the header
/// and help buttons once. OnActiveLayout sets the art and music, then either opens the boss-change
/// popup or builds the boards through SetImage. Loop refreshes the stamina header.
/// </summary>
public class Layout_RaidBoss2March : L2_LayoutController {
	/// <summary>
	/// Countdown in seconds until StaminaUpdate next reads stamina. It starts at zero, so the first
	/// Loop call refreshes at once; after each refresh it is reset to 0.2.
	/// </summary>
	float staminaUpdateWait;
	int nowStamina; // スタミナ表示データ
	int nextStaminaRepairTime;


	public Layout_RaidBoss2March(){}
	public override void Initialize(){
		// 戻る
		ClickEvent.SetOnClickEvent(Find("Header/Button_Farm"),delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			Control.ChangeScene("FarmScene");
		},UIButtonMessage.Trigger.OnClick);

		// 戻る
		ClickEvent.SetOnClickEvent(Find("Header/Button_Back"),delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			Control.ChangeLayout("Layout_RaidBoss2Top");
		},UIButtonMessage.Trigger.OnClick);

		// スタミナ確認ボタン
		ClickEvent.SetOnClickEvent(Find("Header/StageList_Button_StaminaRepair"),delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
		},UIButtonMessage.Trigger.OnClick);

		// ボタンヘルプ
		ClickEvent.SetOnClickEvent(Find("March_Captain/March_Captain_Button"),delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			// The help screen reads this static category, so it has to be set before the scene
			// change below.
			Layout_HelpCategory.viewCategory = 9;
			Control.ChangeScene("MenuScene","Layout_HelpCategory");
		},UIButtonMessage.Trigger.OnClick);

	}

	public override void OnActiveLayout (){
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		if(RaidBoss2.IsSeaStage()){
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load("MarchBackground_2",typeof(Texture2D)) as Texture2D;
			Sound.PlayBGM(Asset.Load("BGM_RaidBoss_Sea1",typeof(AudioClip)) as AudioClip);
		}
		else if(RaidBoss2.IsDouwaStage()){
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load("MarchBackground_3",typeof(Texture2D)) as Texture2D;
			Sound.PlayBGM(Asset.Load("BGM_RaidBoss_DouwaField",typeof(AudioClip)) as AudioClip);
		}
		// Shared static state read by the battle manager. TimeTableEndCheck gets an empty
		// callback, so nothing here waits on it.
		RaidBoss2BattleManager.fieldMode = "March";
		RaidBoss2.TimeTableEndCheck(delegate{});
		GlobalAction.GameOnResumeDo(delegate{
			RaidBoss2.DownLoadSituation(delegate{
				// After the situation download, a mismatch between the boss the user is playing
				// and currentRaidBossId skips board setup entirely and opens the boss-change popup
				// instead.
				if(UserData.RaidBoss2_GetPlayingBossId() != RaidBoss2.currentRaidBossId){
					GetLayout("Popup_BossChange").GetComponent<PopupController>().OpenPopup();
				}
				else{
					SetImage();
				}
			});
		});
	}

	public override void Loop (){
		StaminaUpdate();
	}

	public override void OnLeaveLayout (){
	}

	void SetImage(){
		// イメージの並び替え
		if(Control.platformMode == PlatformMode.iOS){
			// On iOS the three boards are placed in a row 350 units apart at height 140. Other
			// platforms keep the positions set in the scene.
			FindTransform("Stage1").localPosition = new Vector3(-350,140,0);
			FindTransform("Stage2").localPosition = new Vector3(0,140,0);
			FindTransform("Stage3").localPosition = new Vector3(350,140,0);
		}
		// The first raid story plays only once FirstBattleVisit has been seen. Its own flag is set
		// unconditionally afterwards, so it is marked viewed even on visits where the condition
		// failed.
		if(UserData.IsTutorialViewed("FirstBattleVisit") && !UserData.IsTutorialViewed("Story_RaidBoss2_1")){
			StoryController.SetStoryReady("RaidBoss2_1",delegate{});
			GameObject obj = Instantiate(Resources.Load("Common/Story/Story",typeof(GameObject))as GameObject)as GameObject;
			obj.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
			obj.GetComponent<StoryController>().StoryStart();
		}
		UserData.SetTutorialViewed("Story_RaidBoss2_1",true);

		UserData.SetBottomMenuOpen(true);
		// Runs before SetAnimation adds its wait tasks again at the end of this method.
		TaskAllClear();

		// スタミナ数
		for(int i = 3 ; i <= 5 ; i++){
			// Only the stamina group whose number equals maxStaminaCount stays visible. A maximum
			// outside 3 to 5 leaves all three groups hidden.
			Find("Header/Stamina/"+i).SetActive(i == RaidBoss.maxStaminaCount);
		}
		FindUILabel("Header/Point").text = string.Format("{0:#,0}",RaidBoss2.selfFlag);
		FindUILabel("Header/Medal").text = string.Format("{0:#,0}",UserData.GetMedalCount());

		// クリア状態確認用　一つ上のステージがクリアされているかどうかが深い
		Dictionary<int,bool> clearFlagList = new Dictionary<int, bool>();
		clearFlagList[0] = true;
		for(int i = 1 ; i <= 3 ; i++){
			clearFlagList[i] = false;
			FindUILabel("Stage"+i+"/Name").text = RaidBoss2.marchStageName[i];
			if(UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId,i) == 0){
				FindUILabel("Stage"+i+"/Parcentage").text = "達成率　0%";
				Hide("Stage"+i+"/MeterOrange");
				Hide("Stage"+i+"/MeterRed");
			}
			else if(UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId,i) >= RaidBoss2.marchStageTotalEnemyCount[i]){
				FindUILabel("Stage"+i+"/Parcentage").text = "達成率　100%";
				Hide("Stage"+i+"/MeterOrange");
				Show("Stage"+i+"/MeterRed");
				clearFlagList[i] = true;
			}
			else{
				// The percentage is truncated rather than rounded. For example, 7 of 20 enemies
				// gives 0.35, which shows as "35%" and scales the orange meter to 0.35. A count at
				// or above the total is handled in the branch above as cleared.
				FindUILabel("Stage"+i+"/Parcentage").text = "達成率　"+(int)((float)UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId,i)/(float)RaidBoss2.marchStageTotalEnemyCount[i]*100)+"%";
				Show("Stage"+i+"/MeterOrange");
				Hide("Stage"+i+"/MeterRed");
				FindTransform("Stage"+i+"/MeterOrange").localScale = new Vector3((float)UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId,i)/(float)RaidBoss2.marchStageTotalEnemyCount[i],1,1);
			}
		}
		for(int i = 1 ; i <= 3 ; i++){
			Find("Stage"+i+"/BoardShadow").SetActive(!clearFlagList[i-1]);
			Find("Stage"+i+"/BoardClear").SetActive(clearFlagList[i]);
			Find("Stage"+i+"/Flash").SetActive(clearFlagList[i]);
			Find("Stage"+i+"/BoardKirakira").SetActive(clearFlagList[i]);

			// The button is hidden when the stage is already cleared or still locked, but the
			// click handler is attached either way.
			if(clearFlagList[i] || !clearFlagList[i-1]){
				Hide("Stage"+i+"/BoardButton");
			}
			// Each handler needs its own copy of the index. A captured for-loop variable is
			// shared, so every handler would read 4 once the loop finishes.
			int i_copy = i;
			ClickEvent.SetOnClickEvent(Find("Stage"+i+"/BoardButton"),delegate{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
				GetLayout("Popup_StageKakunin").FindUILabel("Alpha/Contents/Name").text = RaidBoss2.marchStageName[i_copy];
				GetLayout("Popup_StageKakunin").gameObject.GetComponent<RaidBoss2_KakuninPopup>().OpenPopup();
			},UIButtonMessage.Trigger.OnClick);
		}


		SetAnimation();
	}
	void StaminaUpdate(){

		// No.34　スタミナ回復時間の更新
		staminaUpdateWait -= Time.deltaTime;
		if(staminaUpdateWait > 0){
			return;
		} else{
			staminaUpdateWait = 0.2f;
		}
		nowStamina = RaidBoss.GetCurrentStamina();
		
		// Stamina groups 5, 4 and 3 hold that many icons each, and the continue statements stop at
		// each group's size. Icon n lights in every group that has it while current stamina is at
		// least n.
		for(var staminaNumber = 1; staminaNumber <= 5; staminaNumber++){
			Find("Header/Stamina" + "/5" + "/Stamina_"+ staminaNumber).SetActive( nowStamina >= staminaNumber);
			if(staminaNumber > 4){
				continue;
			}
			Find("Header/Stamina" + "/4" + "/Stamina_"+ staminaNumber).SetActive( nowStamina >= staminaNumber);
			if(staminaNumber > 3){
				continue;
			}
			Find("Header/Stamina" + "/3" + "/Stamina_"+ staminaNumber).SetActive( nowStamina >= staminaNumber);
		}
		// スタミナ回復時間
		nextStaminaRepairTime = RaidBoss.GetNextStaminaRepairTime();
		// Shows the remaining seconds as minutes:seconds, with only the seconds zero-padded. For
		// example, 125 becomes "2:05".
		FindUILabel("Header/StaminaRepair").text = string.Empty + (nextStaminaRepairTime / 60) + ":" + string.Format("{0:00}",(nextStaminaRepairTime % 60));
		
	}

	void SetAnimation(){
		SetClearFlashAnimation();
	}

	/// <summary>
	/// Sets all three flash sprites to frame 0, then adds tasks under one name for frames 1, 2 and
	/// 3 and a final call back to itself. Frame 1 gets a random delay of 0.2 to 4 seconds, and each
	/// later step gets 0.05 seconds.
	/// </summary>
	void SetClearFlashAnimation(){
		for(int i = 1 ; i <= 3 ; i++){
			FindUISprite("Stage"+i+"/Flash").spriteName = "BoardClearFlash_0";
		}
		System.Action aimationB = delegate{
			for(int i = 1 ; i <= 3 ; i++){
				FindUISprite("Stage"+i+"/Flash").spriteName = "BoardClearFlash_1";
			}
		};
		// aimationB is reassigned after each AddWaitTask call. Each call receives the delegate
		// held at that moment, so each task keeps its own frame.
		AddWaitTask("SetClearFlashAnimation",Random.Range(0.2f,4f),null,aimationB);
		aimationB = delegate{
			for(int i = 1 ; i <= 3 ; i++){
				FindUISprite("Stage"+i+"/Flash").spriteName = "BoardClearFlash_2";
			}
		};
		AddWaitTask("SetClearFlashAnimation",0.05f,null,aimationB);
		aimationB = delegate{
			for(int i = 1 ; i <= 3 ; i++){
				FindUISprite("Stage"+i+"/Flash").spriteName = "BoardClearFlash_3";
			}
		};
		AddWaitTask("SetClearFlashAnimation",0.05f,null,aimationB);
		aimationB = delegate{
			SetClearFlashAnimation();
		};
		AddWaitTask("SetClearFlashAnimation",0.05f,null,aimationB);
	}
}
