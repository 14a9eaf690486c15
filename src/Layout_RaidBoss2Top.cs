/*
 * Builds and refreshes a two-team raid top screen: Initialize wires every button and popup once,
 * and OnActiveLayout runs on each activation. OnActiveLayout chains resume handling, server login
 * and a situation download, then either offers a boss-change reload or continues in AfterLogin.
 * AfterLogin makes sure a user name exists, downloads settings and situation, and only reaches
 * SetImage when no boss change is pending. SetImage fills the labels, the team meter and the
 * character positions, then starts self-restarting animations on the shared _animator. Loop
 * advances those animations each frame.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using System;
using L2 = com.dornetro.unityLibraries.L2;

public class Layout_RaidBoss2Top : L2_LayoutController {
	/// <summary>
	/// Static, so it survives re-creation of this layout and Control.ReInitialize; it stays false
	/// until AfterLogin first runs, so the boss-change popup can never appear on the first visit.
	/// </summary>
	public static bool firstVisited = false;

	/// <summary>
	/// One animator holds every looping animation on this screen; nothing moves unless Loop feeds
	/// it the time.
	/// </summary>
	private L2.Animator _animator = new L2.Animator();

	public override void Initialize () {
		// Every button handler below plays the same tap sound before acting; the cancel and OK
		// buttons of the inner popups do not.
		isFirstLayout = true;

		// 戻る
		GameObject backButton = Find ("Header/Button_Back");
		ClickEvent.SetOnClickEvent (backButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene("FarmScene");
		});

		// ラストフラッグショップ
		GameObject shopButton = Find ("Bottom/Button_RaidbossShop");
		ClickEvent.SetOnClickEvent (shopButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeScene("ShopScene", "Layout_RaidBossShop");
		});
		
		// ルール確認
		GameObject ruleButton = Find ("Bottom/Button_Rule");
		ClickEvent.SetOnClickEvent (ruleButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			GetLayout("Popup_Rule").GetComponent<PopupController>().OpenPopup();
		});
		
		// 賞品一覧
		GameObject prizeButton = Find ("Bottom/Button_Prize");
		ClickEvent.SetOnClickEvent (prizeButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_RaidBoss2RankingPrize");
		});
		
		// ランキング
		GameObject rankingButton = Find ("Bottom/Button_Ranking");
		ClickEvent.SetOnClickEvent (rankingButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// The static fields are set before the layout change so the ranking screen returns
			// here and opens on the boss ranking.
			Layout_RaidBoss2Ranking.backLayout = "Layout_RaidBoss2Top";
			Layout_RaidBoss2Ranking.viewRankingIndex = (int)RaidBoss2Ranking.Rank.boss;

			Control.ChangeLayout("Layout_RaidBoss2Ranking");
		});

		// レイドバトルへ
		GameObject raidBossButton = Find ("Bottom/Button_RaidBoss");
		ClickEvent.SetOnClickEvent (raidBossButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Sections are numbered 1 through Count inclusive. The first section whose cleared
			// count is still below its enemy total sends the player to the march layout and
			// returns; if every section is cleared, the loop ends and the field layout opens.
			for( int sectionNo = 1; sectionNo <= RaidBoss2.marchStageTotalEnemyCount.Count ; sectionNo++) {
				if( UserData.RaidBoss2_GetClearMarchStageCount(RaidBoss2.currentRaidBossId, sectionNo) < RaidBoss2.marchStageTotalEnemyCount[sectionNo] ) {
					Control.ChangeLayout("Layout_RaidBoss2March");
					return;
				}
			}
			
			Control.ChangeLayout("Layout_RaidBoss2Field");
		});

		// ボスが変わったのでリロードするボタン
		GameObject _bossChangeButton = GetLayout ("Popup_BossChange").Find("Alpha/Contents/PopupName_ButtonOK");
		ClickEvent.SetOnClickEvent (_bossChangeButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Rebuilds the layouts so the newly downloaded boss is shown; firstVisited keeps its
			// value across this.
			L2.Control.ReInitialize();
		});

		// トータル中です
		GameObject _totalButton = GetLayout ("Popup_NowTotaling").Find("Alpha/Contents/PopupName_ButtonOK");
		ClickEvent.SetOnClickEvent (_totalButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Changing to this same layout makes the top screen active again, which re-runs
			// OnActiveLayout and its downloads.
			Control.ChangeLayout("Layout_RaidBoss2Top");
		});

		// 無双切りボタン
		PopupController musougiriPopup = GetLayout ("Popup_MusouGiriKakunin").GetComponent<PopupController>();
		L2_LayoutController musougiriContent = GetLayout ("Popup_MusouGiriKakunin");
		PopupController oniMusougiriPopup = GetLayout ("Popup_OniMusouGiriKakunin").GetComponent<PopupController>();
		L2_LayoutController oniMusougiriContent = GetLayout ("Popup_OniMusouGiriKakunin");

		// Both confirmation popups show the same tap and dead counts, looked up by the current
		// level when Initialize runs.
		musougiriContent.Find ("Alpha/Contents/TapCount").GetComponent <ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);
		musougiriContent.Find ("Alpha/Contents/DeadCount").GetComponent <ImageNumber2US>().SetNumber(Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]);
		oniMusougiriContent.Find ("Alpha/Contents/TapCount").GetComponent <ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);
		oniMusougiriContent.Find ("Alpha/Contents/DeadCount").GetComponent <ImageNumber2US>().SetNumber(Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]);


		ClickEvent.SetOnClickEvent (musougiriContent.Find ("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"), () => {
			musougiriPopup.ClosePopup();
		});

		ClickEvent.SetOnClickEvent (musougiriContent.Find ("Alpha/Contents/Musougiri_Button"), () => {
			// A stamina of 2 or less opens the stamina repair popup instead of starting. A stamina
			// of 3 or more with the feature unavailable opens the cannot-use popup. Either way the
			// confirmation popup is closed, and the battled field is recorded only on the path
			// that starts.
			if (RaidBoss.GetCurrentStamina() <= 2) {
				GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
				musougiriPopup.ClosePopup();
			} else if(!RaidBoss2Musougiri.IsEnableMusougiri()) {
				GetLayout("Popup_MusouGiriDekinai").GetComponent<PopupController>().OpenPopup();
				musougiriPopup.ClosePopup();
			} else {
				UserData.SetBattledField(DailyMission.missionDate, RaidBoss2BattleManager.playingTimeTableNumber);
				RaidBoss2Musougiri.MusougiriStart();
			}
		});

		ClickEvent.SetOnClickEvent (oniMusougiriContent.Find ("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"), () => {
			oniMusougiriPopup.ClosePopup();
		});
		
		ClickEvent.SetOnClickEvent (oniMusougiriContent.Find ("Alpha/Contents/Musougiri_MusouButton"), () => {
			// Same three-way check as the first confirmation popup; only the popup that gets
			// closed differs.
			if (RaidBoss.GetCurrentStamina() <= 2) {
				GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
				oniMusougiriPopup.ClosePopup();
			} else if(!RaidBoss2Musougiri.IsEnableMusougiri()) {
				GetLayout("Popup_MusouGiriDekinai").GetComponent<PopupController>().OpenPopup();
				oniMusougiriPopup.ClosePopup();
			} else {
				UserData.SetBattledField(DailyMission.missionDate, RaidBoss2BattleManager.playingTimeTableNumber);
				RaidBoss2Musougiri.MusougiriStart();
			}
		});

		// 無双切りできませんポップアップ
		GetLayout ("Popup_MusouGiriDekinai").Find("Alpha/Contents/TapCount").GetComponent <ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);

		GameObject _cancel = GetLayout ("Popup_MusouGiriDekinai").Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel");
		ClickEvent.SetOnClickEvent (_cancel, () => {
			GetLayout ("Popup_MusouGiriDekinai").GetComponent<PopupController>().ClosePopup();
		});

		GameObject _backFromTimeTableEnd = GetLayout ("Popup_TimeTableEnd").Find("Alpha/Contents/EndPopup_ButtonOK");
		ClickEvent.SetOnClickEvent (_backFromTimeTableEnd, () => {
			GetLayout ("Popup_TimeTableEnd").GetComponent<PopupController>().ClosePopup();
		});
	}

	public override void OnActiveLayout(){
		// Hides the global header and bottom buttons while this screen is active.
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);

		Sound.PlayBGM_RaidBossTop ();

		// Each step runs inside the callback of the one before it, so the boss id comparison sees
		// freshly downloaded data.
		GlobalAction.GameOnResumeDo(() => {
			GlobalAction.ServerLogin(() => {
				RaidBoss2.DownLoadSituation(() => {
					// Layout_RaidBossTopに来ているのにボスIDが違う場合はボス交代処理を行う
					if(firstVisited && UserData.RaidBoss2_GetPlayingBossId() != 0 && UserData.RaidBoss2_GetPlayingBossId() != RaidBoss2.currentRaidBossId){
						// Shown only after an earlier visit, when a stored playing boss id exists
						// (nonzero) and differs from the server's current boss. Its OK button
						// reinitializes; AfterLogin is skipped.
						GetLayout("Popup_BossChange").GetComponent<PopupController>().OpenPopup();
					} else {
						AfterLogin();
					}
				});
			});
		});
	}

	private void AfterLogin(){
		// Set before the name check, so a later activation can show the boss-change popup even if
		// this pass stops at name input.
		firstVisited = true;

		// A missing name (empty or null) opens name input and stops here, so no downloads or
		// screen updates happen on this pass.
		if(UserData.GetUserName() == string.Empty || UserData.GetUserName() == null ) {
			GetLayout("Popup_NameInput").GetComponent<Popup_NameInput>().OpenNameInputPopup();
			return;
		}

		// Its completion callback is empty, so nothing below waits for it.
		RaidBoss2.TimeTableEndCheck (() => {});

		RaidBoss2.DownLoadRaidBoss2Setting(() => {
			RaidBoss2.DownLoadSituation(() => {
				if( UserData.RaidBoss2_GetPlayingBossId() != RaidBoss2.currentRaidBossId ) {
					// Reached only when the stored playing boss differs from the current boss. If
					// ChangeBossCheck reports a change, the settings flag is cleared so the next
					// visit downloads them again. Then either the result prefab opens, when there
					// is a prize, or the team effect layout is enabled, and SetImage is not
					// called. Without a change, SetImage runs as usual.
					RaidBoss2.ChangeBossCheck(() => {
						if( RaidBoss.isBoosChange ) {
							RaidBoss2.isDownLoadedRaidBoss2Setting = false;
							if(RaidBoss2.isPrizeByBossChange) {
								GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load ("Common/Popup/RaidBossResultPopup/Popup_RaidBossResultPrefab", typeof(GameObject)) as GameObject);
								// Parented beside this layout, so the popup lives in the same UI
								// hierarchy.
								popup.transform.parent = this.transform.parent;
								popup.GetComponent<Popup_RaidBossResult>().OpenPopup();
								RaidBoss.isBoosChange = false;
							} else {
								GetLayout("Layout_RaidBoss2TeamEffect").SetEnable();
							}
						} else {
							SetImage();
						}
					});
				} else {
					SetImage();
				}
			});
		});
	}
	
	public override void Loop(){
		_animator.Update(Time.time);
	}
	
	private void SetImage(){
		// The tutorial starts only if neither of the two tutorial keys has been viewed.
		if(!UserData.IsTutorialViewed("FirstBattleVisit") && !UserData.IsTutorialViewed("Story_RaidBoss2_2_sub")) {
			TutorialManager.SetTutorialStart("RaidBoss2");
		}
		
		if(platformMode == PlatformMode.Android) {
			// ゲンダイフォルム
			if( RaidBoss2.currentRaidBossId == 20160602 || RaidBoss2.currentRaidBossId == 20160609){
				//初回起動チュートリアルを終了していて
				//「このボスのこのユーザーのポップアップ一回目」がみれていなかったら
				//ポップアップ表示(初回のみ)
				if (UserData.IsTutorialViewed ("TitleAfterFirstTutorialEnd") && !UserData.RaidBoss2_IsViewNewCharaPopup(RaidBoss2.currentRaidBossId)) {
					// Marked as viewed before the popup opens, so it appears once per boss per
					// user.
					UserData.RaidBoss2_SetViewNewCharaPopup(RaidBoss2.currentRaidBossId, true);
					
					// The image sprite name ends with the value of the first entry in the prize
					// list at index 1.
					GetLayout("Popup_NewChara").FindUISprite("Alpha/Contents/Image").spriteName = "NewCharaPopup_Image_"+ RaidBoss2.currentRankingPrize[1][0].value;
					
					GameObject detaiButton = GetLayout("Popup_NewChara").Find("Alpha/Contents/NewCharaPopup_ButtonDetail");
					ClickEvent.SetOnClickEvent(detaiButton, ()=>{
						Control.ChangeLayout("Layout_RaidBoss2RankingPrize");
					});
					
					GetLayout("Popup_NewChara").GetComponent<PopupController>().OpenPopup();
				}
			}
		}
		
		// Checked on every SetImage pass; the result popup component decides for itself whether to
		// open.
		GetLayout("Popup_TimeTableResult").GetComponent<RaidBoss2_TimeTableResult>().CheckAndOpen();
		
		// 期間の表示
		string[] youbi = new string[]{"日","月","火","水","木","金","土"};
		// The epoch is set at 09:00 UTC, so adding Unix seconds gives a time nine hours ahead of
		// UTC. Month, day and weekday come from that shifted time.
		DateTime epoch = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
		DateTime localCurrentRaidBossEndTime = epoch.AddSeconds(RaidBoss2.currentRaidBossEndTime);
		FindUILabel ("Header/Date").text = "出現期間：";
		FindUILabel ("Header/Date").text += localCurrentRaidBossEndTime.Month+"月";
		FindUILabel ("Header/Date").text += localCurrentRaidBossEndTime.Day+"日";
		// DayOfWeek counts from Sunday as 0, which matches the array order; a Saturday (6) picks
		// the last entry. The closing time in the label is fixed text.
		FindUILabel ("Header/Date").text += "（"+youbi[(int)localCurrentRaidBossEndTime.DayOfWeek]+"）23：59まで";
		
		// A status of 0 hides the crown and moves the name left to x -390. Any other status picks
		// the "Crown_" sprite with that number and places the name at -345, beside it.
		if(RaidBoss2.GetChampionCrownStatus(UserData.serverUserId) == 0){
			Hide("Data/Crown");
			FindTransform("Data/UserName").localPosition = new Vector3(-390, 182, 0);
		} else {
			FindUISprite("Data/Crown").spriteName = "Crown_" + RaidBoss2.GetChampionCrownStatus(UserData.serverUserId);
			Show("Data/Crown");
			FindTransform("Data/UserName").localPosition = new Vector3(-345, 182, 0);
		}
		FindUILabel("Data/UserName").text = UserData.GetUserName();
		// "#,0" adds thousands separators: 1234567 shows as "1,234,567" and 0 shows as "0".
		FindUILabel ("Data/SelfPoint").text = string.Format("{0:#,0}", RaidBoss2.selfFlag);

		// Only team ids 0 and 1 show a cat; any other id hides both.
		Find("Data/JigunCat/Cat_0").SetActive( RaidBoss2.selfTeamId == 0);
		Find("Data/JigunCat/Cat_1").SetActive( RaidBoss2.selfTeamId == 1);

		FindUISprite("Header/TeamBase/TeamName").spriteName = "TeamName_" + RaidBoss2.selfTeamId;
		Show("Header/TeamBase");


		FindUILabel ("Data/Point/Point_0").text = string.Format("{0:#,0}", RaidBoss2.globalFlagTeam0);
		FindUILabel ("Data/Point/Point_1").text = string.Format("{0:#,0}", RaidBoss2.globalFlagTeam1);
		// The bar's x scale is team1's share of the total. Example: team0 300 and team1 100 give
		// 100/400 = 0.25. Both totals at zero would divide zero by zero, so that case is set to
		// 0.5 first.
		if(RaidBoss2.globalFlagTeam0 == 0 && RaidBoss2.globalFlagTeam1 == 0) {
			FindTransform("Data/Meter/MeterBar").localScale = new Vector3((float)0.5, 1, 1);
		} else if(RaidBoss2.globalFlagTeam1 == 0) {
			FindTransform("Data/Meter/MeterBar").localScale = new Vector3((float)0, 1, 1);
		} else{
			FindTransform("Data/Meter/MeterBar").localScale = new Vector3((float)RaidBoss2.globalFlagTeam1 / (RaidBoss2.globalFlagTeam0 + RaidBoss2.globalFlagTeam1) , 1, 1);
		}
		
		// On a tie both leading markers are hidden.
		Find("Bottom/Yuusei/Team_0").SetActive(RaidBoss2.globalFlagTeam0 > RaidBoss2.globalFlagTeam1);
		Find("Bottom/Yuusei/Team_1").SetActive(RaidBoss2.globalFlagTeam0 < RaidBoss2.globalFlagTeam1);

		// Both character groups always move together. A zero score on one side pushes them the
		// full 590 toward it. Otherwise the offset is 400 times one minus the ratio of the smaller
		// score to the larger: team0 400 and team1 100 give 400 - 100 = 300, and the mirror case
		// gives -300. A tie stays at 0.
		if(RaidBoss2.globalFlagTeam0 == 0 && RaidBoss2.globalFlagTeam1 == 0) {
			FindTransform("Characters/team0").localPosition = new Vector3(0, 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(0, 0, 0);
		} else if(RaidBoss2.globalFlagTeam0 == 0 && RaidBoss2.globalFlagTeam1 != 0) {
			FindTransform("Characters/team0").localPosition = new Vector3(-590, 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(-590, 0, 0);
		} else if(RaidBoss2.globalFlagTeam0 != 0 && RaidBoss2.globalFlagTeam1 == 0) {
			FindTransform("Characters/team0").localPosition = new Vector3(590, 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(590, 0, 0);
		} else if(RaidBoss2.globalFlagTeam0 > RaidBoss2.globalFlagTeam1) {
			FindTransform("Characters/team0").localPosition = new Vector3(400 - ((float)RaidBoss2.globalFlagTeam1 / ((float)(RaidBoss2.globalFlagTeam0)) * 400), 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(400 - ((float)RaidBoss2.globalFlagTeam1 / ((float)(RaidBoss2.globalFlagTeam0)) * 400), 0, 0);
		} else if(RaidBoss2.globalFlagTeam0 < RaidBoss2.globalFlagTeam1) {
			FindTransform("Characters/team0").localPosition = new Vector3(-400 + ((float)RaidBoss2.globalFlagTeam0 / ((float)RaidBoss2.globalFlagTeam1) * 400), 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(-400 + ((float)RaidBoss2.globalFlagTeam0 / ((float)RaidBoss2.globalFlagTeam1) * 400), 0, 0);
		} else {
			FindTransform("Characters/team0").localPosition = new Vector3(0, 0, 0);
			FindTransform("Characters/team1").localPosition = new Vector3(0, 0, 0);
		}

		// Each of these cancels its own named entries before adding new ones, so calling SetImage
		// again does not stack copies of them.
		SetYuuseiAnimation();
		SetButtonKirariAnimation();
		SetFukidashiAnimation();
		SetVSTogeAnimation();
		Show("Characters");

		// 疲労回復通知
		FelloController.SetLocalNotificationByUnixTime("RaidBossRest7Hour", RaidBoss2.currentRaidBossEndTime - 7 * 60 * 60, "本日東西戦の決着がつきます！！");

		// 優勝数確認
		if (RaidBoss2.championList.ContainsKey(UserData.serverUserId) && UserData.RaidBoss2_GetSelfChampionCount() != RaidBoss2.championList[UserData.serverUserId]) {
			Popup_GetCampion.View();
			UserData.RaidBoss2_SetSelfChampionCount(RaidBoss2.championList[UserData.serverUserId]);
		}
	}

	/// <summary>
	/// The four markers bounce in turn, with delays of 0, 0.2, 0.4 and 0.6 s. Each one takes a
	/// large 0 to 30 step and then a small 0 to 5 step, and the same offset is applied to both
	/// teams' markers.
	/// </summary>
	private void SetYuuseiAnimation() {
		_animator.Cancel("Yuusei1");
		_animator.Cancel("Yuusei2");
		_animator.Cancel("Yuusei3");
		_animator.Cancel("Yuusei4");

		// This 3-second entry's completion calls SetYuuseiAnimation again, which restarts the
		// bounce cycle.
		_animator.Add("SetYuuseiAnimationWait", 3, 0, 0, 0, L2.Animator.Animation.Empty, null, null, null, () => {SetYuuseiAnimation();});

		_animator.Add("Yuusei1", 0.5f, 0, 0, 30, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_1").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_1").localPosition = new Vector3(0,r,0);});
		_animator.Add("Yuusei1", 0.2f, 0, 0, 5, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_1").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_1").localPosition = new Vector3(0,r,0);});

		_animator.Add("Yuusei2", 0.5f, 0.2f, 0, 30, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_2").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_2").localPosition = new Vector3(0,r,0);});
		_animator.Add("Yuusei2", 0.2f, 0, 0, 5, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_2").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_2").localPosition = new Vector3(0,r,0);});

		_animator.Add("Yuusei3", 0.5f, 0.4f, 0, 30, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_3").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_3").localPosition = new Vector3(0,r,0);});
		_animator.Add("Yuusei3", 0.2f, 0, 0, 5, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_3").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_3").localPosition = new Vector3(0,r,0);});

		_animator.Add("Yuusei4", 0.5f, 0.6f, 0, 30, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_4").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_4").localPosition = new Vector3(0,r,0);});
		_animator.Add("Yuusei4", 0.2f, 0, 0, 5, L2.Animator.Animation.QuinticJump, null, null, (r)=>{FindTransform("Bottom/Yuusei/Team_0/Yuusei0_4").localPosition = new Vector3(0,r,0);FindTransform("Bottom/Yuusei/Team_1/Yuusei1_4").localPosition = new Vector3(0,r,0);});
	}

	/// <summary>
	/// Frame 0 holds for a random 3 to 5 s, then frames 1 to 5 play at 0.02 s each. With a 1-in-2
	/// chance a second pass runs frames 0 to 5. The final entry's completion restarts the whole
	/// sequence with a new random wait.
	/// </summary>
	private void SetButtonKirariAnimation() {
		_animator.Cancel("ButtonKirariAnimation");

		FindUISprite("Button_Kirari").spriteName = "Button_RaidBoss_Kirari_0";
		_animator.Add("ButtonKirariAnimation", UnityEngine.Random.Range(3.0f, 5.0f), 0, 0, 1, L2.Animator.Animation.Empty, null, null, null, () => {FindUISprite("Button_Kirari").spriteName = "Button_RaidBoss_Kirari_1";});
		for(int i = 2; i <= 5; i++) {
			// The copy is needed because a C# for-loop variable is shared across iterations.
			// Without it, every lambda would read the value the loop ended on (6) when it runs
			// later.
			int i_copy = i;
			_animator.Add("ButtonKirariAnimation", 0.02f, 0, 0, 1, L2.Animator.Animation.Empty, null, null, null, () => {FindUISprite("Button_Kirari").spriteName = "Button_RaidBoss_Kirari_"+i_copy;});
		}
		if(UnityEngine.Random.Range(0, 2) == 0) {
			for(int i = 0; i <= 5; i++) {
				int i_copy = i;
				_animator.Add("ButtonKirariAnimation", 0.02f, 0, 0, 1, L2.Animator.Animation.Empty, null, null, null, () => {FindUISprite("Button_Kirari").spriteName = "Button_RaidBoss_Kirari_"+i_copy;});
			}
		}
		_animator.Add("ButtonKirariAnimation", 0.02f, 0, 0, 1, L2.Animator.Animation.Empty, null, null, null, () => {SetButtonKirariAnimation();});
	}

	private void SetFukidashiAnimation() {
		_animator.Cancel("FukidashiAnimation");
		
		// The speech bubble rises from 0 to 15 over 1.5 s, falls back from 15 to 0, and the second
		// entry's completion starts the cycle again.
		_animator.Add("FukidashiAnimation", 1.5f, 0, 0, 15, L2.Animator.Animation.Linear, null, null, (r)=>{
			FindTransform("Data/JigunCat/Cat_0/Cat_JigunFukidashi").localPosition = new Vector3(0,r,0); 
			FindTransform("Data/JigunCat/Cat_1/Cat_JigunFukidashi").localPosition = new Vector3(0,r,0);},() => {});
		_animator.Add("FukidashiAnimation", 1.5f, 0, 15, 0, L2.Animator.Animation.Linear, null, null, (r)=>{
			FindTransform("Data/JigunCat/Cat_0/Cat_JigunFukidashi").localPosition = new Vector3(0,r,0); 
			FindTransform("Data/JigunCat/Cat_1/Cat_JigunFukidashi").localPosition = new Vector3(0,r,0);}, () => {SetFukidashiAnimation();});
	}

	private void SetTitleAnimation() {
		_animator.Add ("TitleAnimation", 1.5f, 0, 0, 1, L2.Animator.Animation.QuarticIn, null, null, (r) => {FindUISprite("Header/Title").alpha = r; FindTransform("Header/Title").localScale = new Vector3(10-r*9, 10-r*9, 10-r*9);});
	}

	private void SetVSTogeAnimation() {
		_animator.Cancel("VSTogeAnimation");
		
		// The spike scales from 1 up to 1.3 and back down to 1, one second each, repeating through
		// the last completion callback.
		_animator.Add("VSTogeAnimation", 1, 0, 1, 1.3f, L2.Animator.Animation.Linear, null, null, (r)=>{
			FindTransform("Data/VS/VS_Toge").localScale = new Vector3(r,r,r);}, () => {});
		_animator.Add("VSTogeAnimation", 1, 0, 1.3f, 1, L2.Animator.Animation.Linear, null, null, (r)=>{
			FindTransform("Data/VS/VS_Toge").localScale = new Vector3(r,r,r);}, () => {SetVSTogeAnimation();});
	}
}
