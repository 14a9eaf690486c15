/*
 * Drives the raid-boss field screen: header buttons, a stamina readout, team score meters, up to
 * twelve stage boards with countdowns, and a scrolling daily-ranking ticker. Activation sets the
 * background and music, then downloads the field situation and the top-player list before SetImage
 * fills the screen once. Loop then keeps three timers going: stamina every 0.2 s, board countdowns
 * every frame, and a full ResetImage of the boards every 3 s. The static endTime map is shared
 * state: ResetImage rebuilds it with the boards it shows, and UpdateRestTime prunes and labels
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using DefineOld;
using L2 = com.dornetro.unityLibraries.L2.LGS;


public class Layout_RaidBoss2Field : L2_LayoutController
{
	/// <summary>
	/// Seconds left until Loop calls ResetImage again; it is reset to 3 after each refresh.
	/// </summary>
	public float startCheckWait = 3f;

	/// <summary>
	/// One-shot flag read by SetImage: when true and no story is due, the campaign popup opens and
	/// the flag is cleared.
	/// </summary>
	public static bool viewExCharaCampaignPopup;

	/// <summary>
	/// Set once the totaling popup has opened; it stops Loop's periodic board refresh but not the
	/// stamina or countdown updates.
	/// </summary>
	private bool endPopupFlag;

	/// <summary>
	/// Maps board slot (1..12) to that board's end Unix time; it stays null until the first
	/// ResetImage, which makes UpdateRestTime return early.
	/// </summary>
	private static Dictionary<int,int> endTime;

	/// <summary>
	/// Number of StageBoardN objects in the scroll; ResetImage hides slots 1 through this value
	/// before showing the active ones.
	/// </summary>
	private static int TotalStageBoardCount = 12;

	/// <summary>
	/// Static accumulator for a 6-second cycle: above 3 s the board labels show the end date,
	/// otherwise the time remaining.
	/// </summary>
	private static float kirikaeTime;

	private float staminaUpdateWait;

	private int nowStamina;

	private int nextStaminaRepairTime;

	/// <summary>
	/// Wires the header and bottom buttons; each plays the tap sound and then switches scene,
	/// layout or popup.
	/// </summary>
	public override void Initialize ()
	{
		GameObject _Field_ButtonFarm = Find( "Header/Button_Farm" );
		ClickEvent.SetOnClickEvent( _Field_ButtonFarm , () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
			Control.ChangeScene("FarmScene" , string.Empty , false);
		} , UIButtonMessage.Trigger.OnClick );

		GameObject _Field_ButtonReturn = Find( "Header/Button_Back" );
		ClickEvent.SetOnClickEvent( _Field_ButtonReturn , () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
			Control.ChangeLayout("Layout_RaidBoss2Top");
		} , UIButtonMessage.Trigger.OnClick );

		// スタミナ回復
		GameObject _Home_ButtonStaminaRepair = Find( "Header/StageList_Button_StaminaRepair" );
		ClickEvent.SetOnClickEvent( _Home_ButtonStaminaRepair , () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
			Popup_StaminaRepair popup = L2_LayoutController.GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>();
			popup.OpenPopup();
		} , UIButtonMessage.Trigger.OnClick );
		
		// ランキング（トピックス）
		GameObject _Layout_RaidBoss2Field_ButtonRanking = Find( "Bottom/Field_ButtonRanking" );
		ClickEvent.SetOnClickEvent( _Layout_RaidBoss2Field_ButtonRanking , delegate() {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
			Control.ChangeLayout("Layout_RaidBoss2StageRankingTop");
		} , UIButtonMessage.Trigger.OnClick );

		// ランキング（総合）
		GameObject _Layout_RaidBoss2Field_ButtonTotalRanking = Find( "Bottom/Field_ButtonTotalRanking" );
		// Sets the ranking screen's return layout and tab index before switching, so that screen
		// opens on index 0 and comes back here.
		ClickEvent.SetOnClickEvent( _Layout_RaidBoss2Field_ButtonTotalRanking , delegate() {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
			Layout_RaidBoss2Ranking.backLayout = "Layout_RaidBoss2Field";
			Layout_RaidBoss2Ranking.viewRankingIndex = 0;
			Control.ChangeLayout("Layout_RaidBoss2Ranking");
		} , UIButtonMessage.Trigger.OnClick );

	}

	public override void OnActiveLayout ()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		// The sea and fairy-tale branches place the twelve boards and their pointer sprites
		// identically; they differ in background texture, the fairy-tale prefab's visibility and
		// the BGM. Any other field only hides the clouds and leaves the boards where they are.
		if(RaidBoss2.IsSeaStage())
		{
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load( "FieldBackground_2" , typeof(Texture2D) ) as Texture2D;
			FindTransform("Scroll/Stages/StageBoard1").localPosition = new Vector3(-376.0f , 95.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard2").localPosition = new Vector3(-403.0f , 85.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard3").localPosition = new Vector3(-13.0f , 76.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard4").localPosition = new Vector3(-39.0f , 73.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard5").localPosition = new Vector3(346.0f , 71.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard6").localPosition = new Vector3(302.0f , 3.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard7").localPosition = new Vector3(-409.0f , -215.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard8").localPosition = new Vector3(-392.0f , -156.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard9").localPosition = new Vector3(-37.0f , -243.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard10").localPosition = new Vector3(-53.0f , -138.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard11").localPosition = new Vector3(366.0f , -227.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard12").localPosition = new Vector3(291.0f , -240.0f ,  0.0f );
			FindUISprite("Scroll/Stages/StageBoard1/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard2/Board/BoardPoint").spriteName = "BoardPoint_Right";
			FindUISprite("Scroll/Stages/StageBoard3/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard4/Board/BoardPoint").spriteName = "BoardPoint_TopLeft";
			FindUISprite("Scroll/Stages/StageBoard5/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard6/Board/BoardPoint").spriteName = "BoardPoint_TopLeft";
			FindUISprite("Scroll/Stages/StageBoard7/Board/BoardPoint").spriteName = "BoardPoint_TopRight";
			FindUISprite("Scroll/Stages/StageBoard8/Board/BoardPoint").spriteName = "BoardPoint_TopRight3";
			FindUISprite("Scroll/Stages/StageBoard9/Board/BoardPoint").spriteName = "BoardPoint_Top";
			FindUISprite("Scroll/Stages/StageBoard10/Board/BoardPoint").spriteName = "BoardPoint_BottomLeft";
			FindUISprite("Scroll/Stages/StageBoard11/Board/BoardPoint").spriteName = "BoardPoint_TopLeft2";
			FindUISprite("Scroll/Stages/StageBoard12/Board/BoardPoint").spriteName = "BoardPoint_TopRight";
			for(int i = 1; i <= 3; i++)
			{
				Find( "Cloud/cloud" + i ).GetComponent<RaidBoss2StageCloudAnimation>().SetStart();
			}
			Find("ForestOfFairyTale_Prefab").gameObject.SetActive(false);

			// BGM
			Sound.PlayBGM(Asset.Load( "BGM_RaidBoss_Sea1" , typeof(AudioClip) ) as AudioClip , true , 1.0f );

		}
		else if(RaidBoss2.IsDouwaStage())
		{
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load( "FieldBackground_3" , typeof(Texture2D) ) as Texture2D;
			FindTransform("Scroll/Stages/StageBoard1").localPosition = new Vector3(-376.0f , 95.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard2").localPosition = new Vector3(-403.0f , 85.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard3").localPosition = new Vector3(-13.0f , 76.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard4").localPosition = new Vector3(-39.0f , 73.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard5").localPosition = new Vector3(346.0f , 71.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard6").localPosition = new Vector3(302.0f , 3.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard7").localPosition = new Vector3(-409.0f , -215.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard8").localPosition = new Vector3(-392.0f , -156.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard9").localPosition = new Vector3(-37.0f , -243.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard10").localPosition = new Vector3(-53.0f , -138.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard11").localPosition = new Vector3(366.0f , -227.0f ,  0.0f );
			FindTransform("Scroll/Stages/StageBoard12").localPosition = new Vector3(291.0f , -240.0f ,  0.0f );
			FindUISprite("Scroll/Stages/StageBoard1/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard2/Board/BoardPoint").spriteName = "BoardPoint_Right";
			FindUISprite("Scroll/Stages/StageBoard3/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard4/Board/BoardPoint").spriteName = "BoardPoint_TopLeft";
			FindUISprite("Scroll/Stages/StageBoard5/Board/BoardPoint").spriteName = "BoardPoint_Bottom";
			FindUISprite("Scroll/Stages/StageBoard6/Board/BoardPoint").spriteName = "BoardPoint_TopLeft";
			FindUISprite("Scroll/Stages/StageBoard7/Board/BoardPoint").spriteName = "BoardPoint_TopRight";
			FindUISprite("Scroll/Stages/StageBoard8/Board/BoardPoint").spriteName = "BoardPoint_TopRight3";
			FindUISprite("Scroll/Stages/StageBoard9/Board/BoardPoint").spriteName = "BoardPoint_Top";
			FindUISprite("Scroll/Stages/StageBoard10/Board/BoardPoint").spriteName = "BoardPoint_BottomLeft";
			FindUISprite("Scroll/Stages/StageBoard11/Board/BoardPoint").spriteName = "BoardPoint_TopLeft2";
			FindUISprite("Scroll/Stages/StageBoard12/Board/BoardPoint").spriteName = "BoardPoint_TopRight";
			for(int i = 1; i <= 3; i++)
			{
				Find( "Cloud/cloud" + i ).GetComponent<RaidBoss2StageCloudAnimation>().SetStart();
			}
			Find("ForestOfFairyTale_Prefab").gameObject.SetActive(true);

			// BGM
			Sound.PlayBGM(Asset.Load( "BGM_RaidBoss_DouwaField" , typeof(AudioClip) ) as AudioClip , true , 1.0f );
		}
		else
		{
			Hide("Cloud");
		}
		// Cleared on each activation so Loop's 3-second refresh resumes after an earlier totaling
		// popup.
		endPopupFlag = false;


		// Nested callbacks run in order: field situation, then a boss check, then the top-player
		// list, and only then SetImage. If the playing boss id no longer matches the current boss,
		// the boss-change popup opens and the screen is never filled.
		GlobalAction.GameOnResumeDo(delegate() {
			// フィールド情報取得
			RaidBoss2.DownLoadSituation(delegate() {
				if(UserData.RaidBoss2_GetPlayingBossId() != RaidBoss2.currentRaidBossId)
				{
					// ボス変わった
					L2_LayoutController.GetLayout("Popup_BossChange").GetComponent<PopupController>().OpenPopup();
					return;
				}

				// チーム上位取得
				RaidBoss2.DownLoadTop1List(delegate() {
					SetImage();
				});
			});
		});
	}

	/// <summary>
	/// StaminaUpdate and UpdateRestTime run every frame even after the end popup; only the 3-second
	/// ResetImage is gated by endPopupFlag.
	/// </summary>
	public override void Loop ()
	{
		StaminaUpdate();
		UpdateRestTime();
		if(endPopupFlag)
		{
			return;
		}
		startCheckWait -= Time.deltaTime;
		if(startCheckWait < 0.0f)
		{
			startCheckWait = 3.0f;
			ResetImage();
		}
	}

	/// <summary>
	/// Runs once per activation after the downloads. It first picks at most one of three events:
	/// the tutorial story, the second story, or the campaign popup. It then opens any pending
	/// result popup, clears running tasks, fills the header, draws the boards and restarts the
	/// ticker.
	/// </summary>
	private void SetImage()
	{
		//-----------------------------------------------
		// チュートリアル
		if( ! UserData.IsTutorialViewed("Story_RaidBoss2_2_sub") && TutorialManager.isEnable["RaidBoss2"] && GameObject.Find("TutorialManager_RaidBoss2") != null )
		{
			// The tutorial branch needs the sub-story unseen, the raid tutorial enabled and the
			// manager object present. It plays the first-battle story, skips the manager's step,
			// sets the step to 99999 and destroys the manager.
			UserData.SetTutorialViewed("Tutorial_StationBuy_End" , true);

			// ストーリー再生
			StoryController.SetStoryReady("RaidBossFirstBattle" , () => {});
			{
				GameObject _story = (GameObject)GameObject.Instantiate( Resources.Load("Common/Story/Story" , typeof(GameObject)) as GameObject );
				_story.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
				_story.GetComponent<StoryController>().StoryStart();
			}
			if(GameObject.Find("TutorialManager_RaidBoss2") != null)
			{
				GameObject.Find("TutorialManager_RaidBoss2").GetComponent<TutorialManager>().SkipStep();
				UserData.SetTutorialStep("RaidBoss2" , 99999);
				GameObject.Destroy(GameObject.Find("TutorialManager_RaidBoss2"));
			}
			UserData.SetTutorialViewed("Story_RaidBoss2_2_sub" , true);
		}
		else if( ! UserData.IsTutorialViewed("Story_RaidBoss2_2"))
		{
			// Shown only once, because it is marked as viewed right after the story starts.
			StoryController.SetStoryReady("RaidBoss2_2" , () => {});
			{
				GameObject _story = (GameObject)GameObject.Instantiate( Resources.Load("Common/Story/Story" , typeof(GameObject)) as GameObject );
				_story.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
				_story.GetComponent<StoryController>().StoryStart();
			}
			UserData.SetTutorialViewed("Story_RaidBoss2_2" , true);
		}
		else if(viewExCharaCampaignPopup == true)
		{
			Popup_CampaignPromotionController.SetWindow();
			viewExCharaCampaignPopup = false;

		}

		// ステージ終了したので結果レイアウト表示
		L2_LayoutController.GetLayout("Popup_TimeTableResult").GetComponent<RaidBoss2_TimeTableResult>().CheckAndOpen();
		
		// Called before DialyRankingNews at the end of SetImage, so the ticker's tasks are added
		// to a cleared list.
		TaskAllClear();

		// 体力ゲージ
		for(int i = 3; i <= 5; i++ )
		{
			// The header has 3-, 4- and 5-pip stamina variants; only the one equal to the maximum
			// stamina count stays active.
			Find( "Header/Stamina/" + i).SetActive(i == RaidBoss.maxStaminaCount);
		}

		// スコア
		FindUILabel("Header/Point").text = string.Format("{0:#,0}" , RaidBoss2.selfFlag );
		
		// メダル
		FindUILabel("Header/Medal").text = string.Format("{0:#,0}" , UserData.GetMedalCount() );
		
		// チーム情報など
		ResetImage();
		
		// ご案内
		DialyRankingNews();
	}


	/// <summary>
	/// Redraws the team meter and every stage board from downloaded data; SetImage calls it and
	/// Loop calls it every 3 s.
	/// </summary>
	private void ResetImage()
	{
		// The meter's x scale is team 1's share of the total, e.g. team0 300 and team1 100 give
		// 100/400 = 0.25. Both zero gives an even 0.5, and team1 zero gives 0, which avoids
		// dividing by zero.
		FindUILabel("Bottom/Point/Point_0").text = string.Format("{0:#,0}" , RaidBoss2.globalFlagTeam0 );
		FindUILabel("Bottom/Point/Point_1").text = string.Format("{0:#,0}" , RaidBoss2.globalFlagTeam1 );
		if(RaidBoss2.globalFlagTeam0 == 0 && RaidBoss2.globalFlagTeam1 == 0)
		{
			FindTransform("Bottom/Meter").localScale = new Vector3(0.5f , 1.0f ,  1.0f );
		}
		else if(RaidBoss2.globalFlagTeam1 == 0)
		{
			FindTransform("Bottom/Meter").localScale = new Vector3(0.0f , 1.0f ,  1.0f );
		}
		else
		{
			FindTransform("Bottom/Meter").localScale = new Vector3(RaidBoss2.globalFlagTeam1/((float)RaidBoss2.globalFlagTeam0+(float)RaidBoss2.globalFlagTeam1) , 1.0f ,  1.0f );
		}
		// endTime is rebuilt from scratch, so a board that has dropped out of the active window
		// stops being counted down.
		endTime = new Dictionary<int,int>();
		for(int i=1;i<=TotalStageBoardCount;i++)
		{
			Hide("Scroll/Stages/StageBoard"+i);
		}
		// i is the timetable number passed to settings, clear counts, rankings and the detail
		// screens. timeTablePosition is the board slot (1..12) that is drawn, so the two can
		// differ.
		int _count = RaidBoss2.timeTableFieldNumber.Count;
		for(int i=1;i<=_count;i++)
		{
			RaidBoss2.BattleFieldSetting _setting = RaidBoss2.GetBattleFieldSetting(i);
			int startEndTime = _setting.timeTableStartUnixTime - L2.Time.GetUnixTime();
			int endRestTime = _setting.timeTableEndUnixTime - L2.Time.GetUnixTime();
			// Boards whose period has not started (start still in the future) or has already ended
			// stay hidden.
			if(startEndTime > 0)
			{
				continue;
			}
			if(endRestTime < 0)
			{
				continue;
			}
			Show("Scroll/Stages/StageBoard"+_setting.timeTablePosition);
			FindUILabel("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/Name").text = _setting.fieldStageName;
			endTime[_setting.timeTablePosition] = _setting.timeTableEndUnixTime;

			// Each board shows two meters: the larger flag count gets full width and the smaller
			// is scaled to its ratio. For example, 50 against 200 gives meter0 0.25 and meter1 1.
			// Both zero collapses both meters.
			if(_setting.timeTableFlag0 == 0 && _setting.timeTableFlag1 == 0)
			{
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter0").localScale = new Vector3(0.0f , 1.0f ,  1.0f );
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter1").localScale = new Vector3(0.0f , 1.0f ,  1.0f );
			}
			else if(_setting.timeTableFlag0 >= _setting.timeTableFlag1)
			{
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter0").localScale = new Vector3(1.0f , 1.0f ,  1.0f );
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter1").localScale = new Vector3(_setting.timeTableFlag1/(float)_setting.timeTableFlag0 , 1.0f ,  1.0f );
			}
			else
			{
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter0").localScale = new Vector3(_setting.timeTableFlag0/(float)_setting.timeTableFlag1 , 1.0f ,  1.0f );
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/BoardMeter1").localScale = new Vector3(1.0f , 1.0f ,  1.0f );
			}
			// The status label comes from the user's clear count for this stage. Zero shows the
			// red not-attacked text, a last-boss count shows the boss level, and otherwise it
			// shows the next stage, e.g. count 2 gives ST3.
			int count = UserData.RaidBoss2_GetClearFieldEnemyCount(RaidBoss2.currentRaidBossId , i );
			if(count == 0)
			{
				FindUILabel("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/Status").text = "[e60000]未攻撃";
			}
			else if(RaidBoss2.IsLastBoss(i , count ))
			{
				FindUILabel("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/Status").text = "[1f3aa0]ボスLV" + RaidBoss2.GetLastBossLevel(i , count );
			}
			else
			{
				FindUILabel("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/Status").text = "[460b0b]ST" + (count + 1);
			}
			// With under an hour (3600 s) left, the board's percentage base turns red.
			if(endRestTime < 3600 )
			{
				Find("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/BoardPacentageBase").GetComponent<UISprite>().spriteName = "BoardPacentageBaseRed";
			}
			else
			{
				Find("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/BoardPacentageBase").GetComponent<UISprite>().spriteName = "BoardPacentageBase";
			}
			// A per-iteration copy of i; the for-loop variable is shared by every closure, so
			// without the copy each button would see the final value.
			int p_count = i;
			ClickEvent.SetOnClickEvent( Find("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/BoardButton2") , delegate() {
				Layout_RaidBoss2StageDetail.viewStageNumber = p_count;
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
				Control.ChangeLayout("Layout_RaidBoss2StageDetail");
			} , UIButtonMessage.Trigger.OnClick );



			// The rank-1 panel appears only when the ranking data has an entry for this stage. A
			// crown status of 0 hides the crown; any other value picks the sprite "Crown_" plus
			// that number.
			if(RaidBoss2.timeTableRanking1Data.ContainsKey(i))
			{
				if(RaidBoss2.GetChampionCrownStatus(RaidBoss2.timeTableRanking1Data[i].userId) == 0)
				{
					Hide("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/Crown");
				}
				else
				{
					FindUISprite("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/Crown").spriteName = "Crown_" + RaidBoss2.GetChampionCrownStatus(RaidBoss2.timeTableRanking1Data[i].userId);
					Show("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/Crown");
				}
				FindUILabel("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/UserName").text = RaidBoss2.timeTableRanking1Data[i].name;
				FindUILabel("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/UserName_Shadow").text = RaidBoss2.timeTableRanking1Data[i].name;
				GirlSetting.RealGirlData data;
				// When the rank-1 player is the local user, the portrait uses the user's own
				// battle member 1 instead of the downloaded leader id.
				if(RaidBoss2.timeTableRanking1Data[i].userId != UserData.serverUserId)
				{
					data = GirlSetting.GetRealGirlData(RaidBoss2.timeTableRanking1Data[i].leaderCharacterId , 0 , 1 , false , false );
				}
				else
				{
					data = GirlSetting.GetRealGirlData(UserData.GetBattleMemberId(1) , 0 , 1 , false , false );
				}
				FindUISprite("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/GirlImage").atlas = (Asset.Load("UIGirlTexture_" + data.imageFileName + "_Prefab" , typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
				FindUISprite("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/GirlImage").spriteName = data.imageFileName + "_wait0000";
				FindUISprite("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/GirlImage").MakePixelPerfect();
				// MakePixelPerfect resets the sprite to its native size, so the 0.7 scale is
				// applied after it.
				FindTransform("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1/GirlImage").localScale = new Vector3(0.7f, 0.7f, 0.7f);
				Show("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1");
			}
			else
			{
				Hide("Scroll/Stages/StageBoard" + _setting.timeTablePosition + "/Board/Board_Rank1");
			}

			ClickEvent.SetOnClickEvent( Find("Scroll/Stages/StageBoard"+_setting.timeTablePosition+"/Board/BoardButtonRanking") , delegate() {
				Layout_RaidBoss2StageDetail.viewStageNumber = p_count;
				Layout_RaidBoss2StageRanking.bossIndex = 0;
				Layout_RaidBoss2StageRanking.viewRankingTimeTableId = p_count;
				Layout_RaidBoss2StageRanking.backLayout = "Layout_RaidBoss2Field";
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap" , typeof(AudioClip)) as AudioClip , 1.0f);
				Control.ChangeLayout("Layout_RaidBoss2StageRanking");
			} , UIButtonMessage.Trigger.OnClick );
		}
		// No active boards and less than five minutes (300 s) before the boss ends opens the
		// totaling popup and freezes further refreshes.
		if(endTime.Count == 0 && RaidBoss2.currentRaidBossEndTime - L2.Time.GetUnixTime() < 60 * 5 )
		{
			L2_LayoutController.GetLayout("Popup_NowTotaling").GetComponent<PopupController>().OpenPopup();
			endPopupFlag = true;
		}
		// Called once more here so the new boards get their time labels at once instead of waiting
		// for the next frame.
		UpdateRestTime();
	}

	private void UpdateRestTime()
	{
		if(endTime == null)
		{
			return;
		}
		// kirikaeTime runs from 0 to 6 s and wraps, so each mode shows for about three seconds.
		kirikaeTime += Time.deltaTime;
		if (kirikaeTime > 6.0f)
		{
			kirikaeTime = 0.0f;
		}
		// Expired entries are hidden and dropped into a new map rather than removed during the
		// foreach, since changing a Dictionary while enumerating it throws.
		Dictionary<int,int> endTimeBegin = new Dictionary<int, int>();
		foreach(KeyValuePair<int , int> pair in endTime)
		{
			if(pair.Value <= L2.Time.GetUnixTime())
			{
				Hide("Scroll/Stages/StageBoard"+pair.Key);
				continue;
			}
			endTimeBegin[pair.Key] = pair.Value;
		}
		endTime = endTimeBegin;
		foreach(KeyValuePair<int , int> pair in endTime)
		{
			string s = string.Empty;

			int rest = pair.Value - L2.Time.GetUnixTime();
			if(kirikaeTime > 3.0f)
			{
				string[] youbiList = new string[] { "日" , "月" , "火" , "水" , "木" , "金" , "土"};
				// The epoch is offset by nine hours, so the date shown is in UTC+9. One second is
				// subtracted so an end at exactly 12:00:00 reads 11:59.
				DateTime time = new DateTime(1970, 1, 1 ,9 , 0, 0, DateTimeKind.Utc);
				time = time.AddSeconds(pair.Value - 1 );
				s += time.Month + "月";
				s += time.Day + "日";
				s += "(" + youbiList[(int)time.DayOfWeek] + ")";
				s += time.ToString("HH") + ":" + time.ToString("mm");
				s += "終了";
			}
			else
			{
				s += "残り ";
				// The countdown uses the two largest units. For example, 90061 s gives 1 day 1
				// hour, 3700 s gives 1 hour 1 minute, 125 s gives 2 minutes 5 seconds, and
				// anything under 60 s shows seconds only.
				if(rest >= 60 * 60 * 24)
				{
					s += "" + (int)(rest/(60 * 60 * 24)) +"日" + (int)(rest % (60 * 60 * 24) / (60 * 60)) + "時間";
				}
				else if(rest >= 60 * 60)
				{
					s += "" + (int)(rest/(60 * 60)) +"時間" + (int)(rest % (60 * 60) / 60) + "分";
				}
				else if(rest >= 60)
				{
					s += "" + (int)(rest/60) +"分" + (int)(rest % 60) + "秒";
				}
				else
				{
					s += "" + (int)(rest) +"秒";
				}
			}
			FindUILabel("Scroll/Stages/StageBoard"+pair.Key+"/Board/RestTime").text = s;
		}

	}

	/// <summary>
	/// Throttled to every 0.2 s. It sets pips 1..N active when the current stamina is at least N,
	/// in all three header variants, even though only one variant is visible.
	/// </summary>
	private void StaminaUpdate()
	{
		staminaUpdateWait -= Time.deltaTime;
		if(staminaUpdateWait > 0.0f)
		{
			return;
		}
		staminaUpdateWait = 0.2f;
		nowStamina = RaidBoss.GetCurrentStamina();
		for(int i=1 ; i <= 5 ; i++)
		{
			Find("Header/Stamina/5/Stamina_" + i).SetActive((nowStamina >= i));
			if(i<=4)
			{
				Find("Header/Stamina/4/Stamina_" + i).SetActive((nowStamina >= i));
				if(i<=3)
				{
					Find("Header/Stamina/3/Stamina_" + i).SetActive((nowStamina >= i));
				}
			}
		}
		nextStaminaRepairTime = RaidBoss.GetNextStaminaRepairTime();
		// Seconds until the next stamina point are shown as minutes:seconds with two-digit
		// seconds, e.g. 125 gives "2:05".
		FindUILabel("Header/StaminaRepair").text = "" + (nextStaminaRepairTime / 60) + ":" + string.Format("{0:00}" , (nextStaminaRepairTime % 60));
	}

	/// <summary>
	/// Builds a ticker from at most the first three entries of the daily ranking. A team value
	/// other than 0 is labelled East army and 0 is labelled West army. The label is then animated
	/// with tasks that all share the name "DialyRankingNews".
	/// </summary>
	private void DialyRankingNews()
	{
		string ranking = "[000000]本日の上位ユーザー発表♪　";
		int index = 0;
		foreach(RaidBoss2.RankingDataBase rd in RaidBoss2.dailyRankingList)
		{
			ranking += " [ff0101]" + rd.rank + "位[000000]";
			ranking += " " + (rd.team != 0 ? "東軍" : "西軍");
			ranking += ":" + rd.name;
			ranking += " " + string.Format("{0:#,0}" , rd.point) + "P";
			index++;
			if(index >= 3)
			{
				break;
			}
		}
		FindUILabel("Ranker/TextParent/Label").text = ranking;
		FindUILabel("Ranker/TextParent/Label").MakePixelPerfect();
		// The label starts at x = 623, then waits 0.3 s and slides in to -542 over 0.3 s.
		FindTransform("Ranker/TextParent/Label").localPosition = new Vector3(623 , 0 , 0);

		// Earlier tasks under this name are cancelled first, so each call starts one clean scroll
		// sequence instead of stacking animations.
		TaskCancel("DialyRankingNews");
		// 文字を表示するまで待つ
		AddWaitTask("DialyRankingNews",0.3f,delegate() {
		},delegate() {
		});

		// 左に流れる
		AddAnimationTask(
			"DialyRankingNews",
			0.3f,
			0.0f,
			0.0f,
			623.0f,
			-542.0f,
			Easing.Linear,
			delegate() {
			},
			delegate() {
			},
			delegate(float r) {
				FindTransform("Ranker/TextParent/Label").localPosition = new Vector3(r , 0 , 0);
			},
			delegate() {
			}
		);
		// After a one-second pause at -542, the text scrolls left until it is fully past the edge.
		AddWaitTask("DialyRankingNews",1.0f,delegate() {
		},delegate() {
		});

		float pos = -542.0f;
		// The end point depends on the rendered label width plus a 100-unit gap, e.g. a 900-wide
		// label ends at -542 - 1000 = -1542. For this reason MakePixelPerfect must run before the
		// width is read.
		pos -= FindUILabel("Ranker/TextParent/Label").width + 100;
		AddAnimationTask(
			"DialyRankingNews",
			30.0f,
			0.0f,
			0.0f,
			-542.0f,
			pos,
			Easing.Linear,
			delegate() {
			},
			delegate() {
			},
			delegate(float r) {
				FindTransform("Ranker/TextParent/Label").localPosition = new Vector3(r , 0 , 0);
			},
			delegate() {
				// The finish callback calls the method again, so the ticker loops indefinitely
				// with freshly rebuilt text until its tasks are cancelled or cleared.
				DialyRankingNews();
			}
		);
		
	}

}
