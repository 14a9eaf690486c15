/*
 * Runs the raid boss stage list screen: a header with stamina, team, points and medals, a vertical
 * list of stages with their clear progress, the boss sprite and the Musougiri confirmation popups.
 * On activation it either opens the boss-change popup and stops, or downloads the current boss id.
 * It also downloads the boss data when that id differs from the one Layout_RaidBossTop recorded,
 * and then calls SetImage from the callback. SetImage builds each list row through SetListImage,
 * which fills clearPercentage so that each stage can check the stage before it. Loop drives the
 * pulsing button animation and refreshes the stamina display about five times a second.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_RaidBoss : L2_LayoutController
{
	/// <summary>
	/// Advanced with Time.time on every Loop call; ButtonAnimation queues its entries here.
	/// </summary>
	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
	/// <summary>
	/// Clear ratio for each stage, indexed by stage key. Index 0 is fixed at 1 so that the first
	/// stage's previous-stage check passes. The array is rebuilt on each SetImage call.
	/// </summary>
	private float[] clearPercentage;
	/// <summary>
	/// Seconds left before StaminaUpdate refreshes again; it starts at 0, so the first Loop call
	/// refreshes at once.
	/// </summary>
	private float staminaUpdateWait;

	//描かれているスタミナ数
	private int nowStamina;
	//次のスタミナ回復の時間
	private int nextStaminaRepairTime;

	public override void Initialize()
	{
		ClickEvent.SetOnClickEvent(Find("Header/Button_Back"), delegate {
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1.0f);
			Control.ChangeLayout("Layout_RaidBossTop");
		});

		ClickEvent.SetOnClickEvent(Find("Header/StageList_Button_StaminaRepair"), delegate {
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1.0f);
			GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
		});

		ClickEvent.SetOnClickEvent(Find("UI24/StageList_Button_BossBattle"), delegate {
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1.0f);
			GetLayout("Popup_StageKakunin2").gameObject.GetComponent<Popup_StageKakunin>().OpenKakuninPopup(0);
		});

		// Outside debug mode the Debug node is hidden and its button is never wired.
		if(!com.dornetro.unityLibraries.L2.Debug.isEnableDebug)
		{
			Hide("Debug");
		}
		else
		{
			ClickEvent.SetOnClickEvent(Find("Debug/MusouGiri"), delegate
			{
                // Puts fixed test values into the Musougiri counters before calling
                // OniMusougiriLayoutController.SetStart.
                Musougiri.deadCount = 40;
                Musougiri.getFlag = 120;
                Musougiri.getMedal = 230;
                Musougiri.getFood = 340;
                OniMusougiriLayoutController.SetStart();
			});
		}
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		Sound.PlayBGM_RaidBossTop();

		//召喚フェイズが時間中
		if(RaidBoss.IsBassChangeInPlaying())
		{
			GetLayout("Popup_BossChange").GetComponent<PopupController>().OpenPopup();
			// Returning here skips both the boss download and ButtonAnimation while the change
			// popup is open.
			return;
		}
		else
		{
			RaidBoss.DownLoadCurrentBossId(delegate
			{
				// Boss data is downloaded again only when the current id differs from the one
				// Layout_RaidBossTop recorded; otherwise the data already loaded is reused.
				if(GetLayout("Layout_RaidBossTop").GetComponent<Layout_RaidBossTop>().beforBossId != RaidBoss.currentRaidBossId)
				{
					RaidBoss.DownLoadBossData(delegate{
						SetImage();
					});
				}
				else
				{
					SetImage();
				}
			});
		}
		// Runs right away, while SetImage runs later, when the download callback fires.
		ButtonAnimation();
	}

	public override void Loop()
	{
		animator.Update(Time.time);
		StaminaUpdate();
	}

	private void SetImage()
	{
		//スタミナのイメージ背景部分
		for(int j = 3; j <= 5; j++)
		{
			// Shows only the stamina frame whose number matches maxStaminaCount; StaminaUpdate
			// fills the pips in frames 3, 4 and 5.
			Find("Header/Stamina/" + j).SetActive(j == RaidBoss.maxStaminaCount);
		}

		//チーム名
		FindUISprite("Header/TeamName").spriteName = "StageList_HeaderTeamName_" + RaidBoss.teamId;
		//自分のポイント
		FindUILabel("Header/Point").text = string.Format("{0:#,0}", RaidBoss.rankingPoint);

		FindUILabel("Header/Medal").text = string.Format("{0:#,0}", UserData.GetMedalCount());

		//到着人数
		if(RaidBoss.teamId == 0)
		{
			// Team 0 shows clearPlayerCount0, and any other team id shows clearPlayerCount1.
			FindUILabel("Header/TouchakuFukidashi/Label").text = string.Format("{0:#,0}", RaidBoss.clearPlayerCount0) + "人が到着";
		}
		else
		{
			FindUILabel("Header/TouchakuFukidashi/Label").text = string.Format("{0:#,0}", RaidBoss.clearPlayerCount1) + "人が到着";
		}

		//ステージ進行率(一つ前のステージ参照用に、ステージの数より一つ多く配列を作ります。)
		clearPercentage = new float[RaidBoss.stageName.Count + 1]; 
		// Sentinel for "stage before the first", so that stage 1's Go button depends only on its
		// own progress.
		clearPercentage[0] = 1f;


		GameObject baseObject = Find("StageList/ListBase");
		// The template stays inactive. Clones copy that state, so each row is turned on explicitly
		// below.
		baseObject.SetActive(false);

		//リストのオブジェクトを入れる親
		Transform listParent = FindTransform("StageList/ListParent");
		//すでにあるオブジェクトは非表示に
		Control.SetChildrenActive(listParent.gameObject,false);

		//一番上の縦軸の座標を取得しておく
		float beginningPosY = baseObject.transform.localPosition.y;
		//ひとつずつリストを下にずらす間隔。
		float posyInterval = 147;

		//一個ずつずらす
		int i = 0;
		// Rows are spaced 147 units apart from the template's y; the third row, for example, sits
		// at beginningPosY - 294.
		foreach(var data in RaidBoss.stageName)
		{
			i++;
			Transform nowListObject;
			//すでにあったら再利用する
			if(listParent.Find("List_" + i))
			{
				// Rows named List_i that already exist from an earlier call are reused instead of
				// being cloned again.
				nowListObject = listParent.Find("List_" + i);
			}
			else
			{
				nowListObject = (Instantiate(baseObject) as GameObject).transform;
				nowListObject.name = "List_" + i;
				nowListObject.parent = listParent;
				// Scale is reset after reparenting, because assigning Transform.parent keeps the
				// world scale and could leave the row at the wrong local size.
				nowListObject.localScale = new Vector3(1,1,1);
			}

			//今のリストの位置
			float nowPosY = beginningPosY - ((i - 1) * posyInterval);

			nowListObject.localPosition = new Vector3(0,nowPosY,0);
			nowListObject.gameObject.SetActive(true);

			// The stage key becomes the row's stage number, both for indexing clearPercentage and
			// for the Go button.
			SetListImage(nowListObject,data.Key);
		}

		//ボス挑戦開始ボタン
		Find("UI24/StageList_Button_BossBattle").SetActive(clearPercentage[RaidBoss.stageName.Count] >= 1f);

		//ボス画像
		if(RaidBoss.lastBossIsDead)
		{
			// Once the last boss is dead, the bonus boss's wait animation replaces the raid
			// boss's.
			Find("Boss_SS").GetComponent<SsSprite>().Animation = (Asset.Load(RaidBoss.currentBonusBossImage + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		}
		else
		{

			Find("Boss_SS").GetComponent<SsSprite>().Animation = (Asset.Load(RaidBoss.currentRaidBossImage + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		}

		// Boss ids at or above this threshold use a different sprite position.
		if(RaidBoss.currentRaidBossId >= 20160407)
			FindTransform("Boss_SS").localPosition = new Vector3(276f,-69,0f);
		else
			FindTransform("Boss_SS").localPosition = new Vector3(311f,56,0f);

		Show("Boss_SS");

		//ポップアップ
		PopupController popup = GetLayout("Popup_MusouGiriKakunin").GetComponent<PopupController>();
		L2_LayoutController popupL2 = GetLayout("Popup_MusouGiriKakunin");

		PopupController popup2 = GetLayout("Popup_OniMusouGiriKakunin").GetComponent<PopupController>();
		L2_LayoutController popupL22 = GetLayout("Popup_OniMusouGiriKakunin");


		// Both Musougiri popups show the tap and dead counts for the user's current Musougiri
		// level.
		popupL2.Find("Alpha/Contents/TapCount").GetComponent<ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);
		popupL2.Find("Alpha/Contents/DeadCount").GetComponent<ImageNumber2US>().SetNumber(Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]);

		popupL22.Find("Alpha/Contents/TapCount").GetComponent<ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);
		popupL22.Find("Alpha/Contents/DeadCount").GetComponent<ImageNumber2US>().SetNumber(Musougiri.maxDeadCount[UserData.GetMusouGiriLevel()]);


		//キャンセルボタン
		ClickEvent.SetOnClickEvent(popupL2.Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"), delegate{ popup.ClosePopup();  });
		//除霊ボタン
		ClickEvent.SetOnClickEvent(popupL2.Find("Alpha/Contents/Musougiri_Button"), delegate{
            // At stamina 2 or below the repair popup opens instead; at stamina 3, if Musougiri is
            // enabled, it starts.
            if (RaidBoss.GetCurrentStamina() <= 2)
            {
				GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
                popup.ClosePopup();
            }
            else if(!Musougiri.IsEnableMusougiri())
            {
				GetLayout("Popup_MusouGiriDekinai").GetComponent<PopupController>().OpenPopup();
                popup.ClosePopup();
            }
            else
            {
                Musougiri.MusougiriStart();
            }
        });

		//キャンセルボタン
		ClickEvent.SetOnClickEvent(popupL22.Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"), delegate{ popup2.ClosePopup();  });
		//除霊ボタン
		ClickEvent.SetOnClickEvent(popupL22.Find("Alpha/Contents/Musougiri_MusouButton"), delegate{
            // Same gating as the first popup: first stamina, then IsEnableMusougiri, and only then
            // the start.
            if (RaidBoss.GetCurrentStamina() <= 2)
            {
				GetLayout("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
				popup2.ClosePopup();
            }
            else if (!Musougiri.IsEnableMusougiri())
            {
				GetLayout("Popup_MusouGiriDekinai").GetComponent<PopupController>().OpenPopup();
				popup2.ClosePopup();
            }
            else
            {
				Musougiri.MusougiriStart();
            }
        });

        // The "cannot" popup shows the tap count required at the current level.
        GetLayout("Popup_MusouGiriDekinai").Find("Alpha/Contents/TapCount").GetComponent<ImageNumber2US>().SetNumber(Musougiri.tapCount[UserData.GetMusouGiriLevel()]);
		ClickEvent.SetOnClickEvent(GetLayout("Popup_MusouGiriDekinai").Find("Alpha/Contents/StageList_PopupKakunin_ButtonCancel"), delegate{ GetLayout("Popup_MusouGiriDekinai").GetComponent<PopupController>().ClosePopup();  });
	}

	private void SetListImage(Transform listObject,int stageNumber)
	{
		//ステージの名前
		listObject.Find("Name").GetComponent<UILabel>().text = RaidBoss.stageName[stageNumber];
		listObject.Find("Base").GetComponent<UISprite>().spriteName = "StageList_Base5"; 

		//リストの形
		listObject.Find("Percentage").localPosition = new Vector3(-179f,-19,0);
		listObject.Find("Button_Go").localPosition = new Vector3(-44f,0,0);

		// Counts the cleared sub-stages, numbered from 1 to the sub-stage count for this stage.
		int clearNum = 0;
		for(int i = 1; i <= RaidBoss.subStageSetting[stageNumber].Count; i++)
		{
			if(UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId,stageNumber, i))
			{
				clearNum++;
			}
		}
		//クリアしている割合
		clearPercentage[stageNumber] = (float)clearNum / RaidBoss.subStageSetting[stageNumber].Count;

		listObject.Find("Bar").localScale = new Vector3(clearPercentage[stageNumber],1,1);

		//％表示
		listObject.Find("Percentage").GetComponent<UILabel>().text = string.Empty + (int)(clearPercentage[stageNumber] * 100);

		//一つ前のステージのクリア率が100%で、そのステージのクリア率が100%未満の場合は挑戦できる
		if(clearPercentage[stageNumber - 1] >= 1f && clearPercentage[stageNumber] < 1f)
		{
			// The Go button shows only when the previous stage is fully cleared and this one is
			// not; this relies on the earlier stage's entry being filled first.
			listObject.Find("Button_Go").gameObject.SetActive(true);
		}
		else
		{
			listObject.Find("Button_Go").gameObject.SetActive(false);
		}

		//達成画像(クリア率1.0のとき表示)
		listObject.Find("StageList_ClearBase").gameObject.SetActive(clearPercentage[stageNumber] == 1f);

		//GOボタンを押したら確認ポップアップを開く
		ClickEvent.SetOnClickEvent(listObject.Find("Button_Go"), delegate{
			// stageNumber is captured, so each row opens the confirmation popup for its own stage.
			Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1.0f);
			StageKakunin(stageNumber);
		});
	}

	private void StageKakunin(int stageNumber)
	{
		GetLayout("Popup_StageKakunin").gameObject.GetComponent<Popup_StageKakunin>().OpenKakuninPopup(stageNumber);
	}

	private void StaminaUpdate()
	{
		// Throttles the refresh to once every 0.2 seconds, however often Loop runs.
		staminaUpdateWait -= Time.deltaTime;
		if(staminaUpdateWait > 0)
			return;
		staminaUpdateWait = 0.2f;

		nowStamina = RaidBoss.GetCurrentStamina();
		//描いてあるスタミナを現在のスタミナと同じにする
		for(int i = 1; i <= 5; i++)
		{
			// Frame 5 gets pips 1 to 5, frame 4 pips 1 to 4 and frame 3 pips 1 to 3; the continue
			// statements skip the smaller frames once i goes past their size. With stamina 3, for
			// example, pips 1 to 3 are lit in each frame.
			Find("Header/Stamina/5/Stamina_"+i).SetActive(nowStamina >= i);
			if(i > 4) continue;
			Find("Header/Stamina/4/Stamina_"+i).SetActive(nowStamina >= i);
			if(i > 3) continue;
			Find("Header/Stamina/3/Stamina_"+i).SetActive(nowStamina >= i);
		}

		nextStaminaRepairTime = RaidBoss.GetNextStaminaRepairTime();
		// Formats seconds as m:ss; for example, 125 gives "2:05".
		FindUILabel("Header/StaminaRepair").text =  string.Empty +  nextStaminaRepairTime / 60 + ":" + string.Format("{0:00}", nextStaminaRepairTime % 60);
	}

	private void ButtonAnimation()
	{
		// Two entries under the same name scale the battle button between 1.2 and 1.3 and back.
		// The second entry's completion delegate calls ButtonAnimation again, so the pulse
		// repeats.
		animator.Add("ButtonAnimation",0.2f,2f,1.2f,1.3f,com.dornetro.unityLibraries.L2.Animator.Animation.Linear,delegate{},delegate{},delegate(float r){ FindTransform("UI24/StageList_Button_BossBattle").localScale = new Vector3(r,r,r); },delegate{});
		animator.Add("ButtonAnimation",0.2f,0f,1.3f,1.2f,com.dornetro.unityLibraries.L2.Animator.Animation.Linear,delegate{},delegate{},delegate(float r){ FindTransform("UI24/StageList_Button_BossBattle").localScale = new Vector3(r,r,r); },delegate{ButtonAnimation();});
	}
}
