/*
 * Drives the detail screen for one raid stage, which is chosen through the static viewStageNumber.
 * Initialize wires the fixed buttons once. Each time the layout is shown, OnActiveLayout picks a
 * background, hands the stage to the battle manager and requests the timetable detail; the
 * download callback SetImage fills in the labels, meters and flag counter and caches the detail in
 * fieldSetting. Loop refreshes the stamina icons every 0.2 seconds and the remaining-time label
 * every frame, and the label stays untouched until fieldSetting is set. The battle and musou-giri
 * buttons read fieldSetting to refuse entry once the timetable's end time has passed.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_RaidBoss2StageDetail : L2_LayoutController {
	//フィールド詳細画面
	public static int viewStageNumber;
	/// <summary>
	/// Static and assigned only in SetImage, so until a new download finishes it still holds the
	/// previously viewed stage's detail, or null on the first visit.
	/// </summary>
	static RaidBoss2.BattleFieldSetting fieldSetting;

	/// <summary>
	/// Seconds left until the next stamina refresh. It starts at 0, so the first Loop call
	/// refreshes at once.
	/// </summary>
	private float staminaUpdateWait;
	private int nowStamina;
	private int nextStaminaRepairTime;

	/// <summary>
	/// Only buttons that need no downloaded data are wired here; the musou-giri buttons are wired
	/// in SetImage.
	/// </summary>
	public override void Initialize () {

		ClickEvent.SetOnClickEvent(Find ("Header/Button_Back"),
			() => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				Control.ChangeLayout("Layout_RaidBoss2Field");
			},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Header/StageList_Button_StaminaRepair"),
			() => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				L2_LayoutController.GetLayout ("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
			},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("StageDetail_ButtonBattle"),
			() => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				// fieldSetting is assigned only in SetImage, after the timetable detail download
				// finishes. A tap before that point does nothing.
				if(fieldSetting == null) return;
				// The end time is checked before stamina, so an expired timetable shows the end
				// popup even when stamina is zero.
				if(fieldSetting.timeTableEndUnixTime <= com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()){//タイムテーブルが終了していた場合
					L2_LayoutController.GetLayout("Popup_TimeTableEnd").GetComponent<PopupController>().OpenPopup();
				}else if(RaidBoss.GetCurrentStamina() <= 0){//スタミナが足りない場合
					L2_LayoutController.GetLayout ("Popup_StaminaRepair").GetComponent<Popup_StaminaRepair>().OpenPopup();
					L2_LayoutController.GetLayout ("Popup_StageKakunin").GetComponent<PopupController>().ClosePopup();
				}else{
			// The scene changes only inside the UseStamina callback, so the battle starts after
			// stamina has been spent.
			RaidBoss.UseStamina( () => {
					Control.ChangeScene("RaidBoss2BattleScene");
				});
				}
			},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find ("StageDetail_ButtonRanking"),
			() => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				// These three static fields must be set before switching, so the ranking screen
				// opens on this stage and its back button returns here.
				Layout_RaidBoss2StageRanking.bossIndex = 0;//ランキング情報TOPから始まるようにする
				Layout_RaidBoss2StageRanking.viewRankingTimeTableId = viewStageNumber;
				Layout_RaidBoss2StageRanking.backLayout = "Layout_RaidBoss2StageDetail";
				Control.ChangeLayout("Layout_RaidBoss2StageRanking");
			},UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find ("Banner"),
			() => {
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				Control.ChangeScene("ShopScene","Layout_RaidBossShop");
			},UIButtonMessage.Trigger.OnClick);
	}
	/// <summary>
	/// Runs on every activation, so the background and battle-manager fields follow the current
	/// viewStageNumber.
	/// </summary>
	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		if (RaidBoss2.IsSeaStage()) {
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load("FieldBackground_2", typeof(Texture2D)) as Texture2D;
		} else {
			Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load("FieldBackground_3", typeof(Texture2D)) as Texture2D;
		}

		// Static battle-manager state: a battle started from this screen runs in field mode for
		// this timetable.
		RaidBoss2BattleManager.fieldMode = "Field";
		RaidBoss2BattleManager.playingTimeTableNumber = viewStageNumber;
		// SetImage runs from the callback, so the stage details only appear after the download
		// completes.
		RaidBoss2.DownLoadTimeTableDetail(viewStageNumber,0,() => {//攻略情報は含めず、取得する
			SetImage();
		});
	}
	public override void Loop(){
		StaminaUpdate ();
		UpdateRestTime ();
	}
	void SetImage(){


		// At most one of the lists 3, 4 and 5 is shown, the one equal to maxStaminaCount; a count
		// outside 3 to 5 shows none.
		for (int i = 3; i<= 5; i++) {
			Find("Header/Stamina/" + i).SetActive(i == RaidBoss.maxStaminaCount);
		}//スタミナリストの三段目から五段目まで表示、表示数と同じリストのみ表示させる
		// "{0:#,0}" adds thousands separators, e.g. 1234567 becomes "1,234,567".
		FindUILabel("Header/Point").text = string.Format("{0:#,0}", RaidBoss2.selfFlag);
		FindUILabel("Header/Medal").text = string.Format("{0:#,0}", UserData.GetMedalCount());

		fieldSetting = RaidBoss2.GetTimeTableDetail(viewStageNumber);

		FindUILabel("Name").text = fieldSetting.fieldStageName;//区画名
		FindUILabel("Body").text = fieldSetting.fieldStageBody;//区画詳細
		FindUILabel("Point_0").text = "" + fieldSetting.timeTableFlag0;//赤ポイント
		FindUILabel("Point_1").text = "" + fieldSetting.timeTableFlag1;//青ポイント

		// The larger side gets full length and the other is scaled against it. For example, red
		// 300 and blue 100 give Meter_0 x = 1 and Meter_1 x = 100/300 ≈ 0.33. The zero case avoids
		// dividing 0 by 0, and equal non-zero values both get 1.
		if(fieldSetting.timeTableFlag0 == 0 && fieldSetting.timeTableFlag1 == 0){//赤、青ともに0の場合
			FindTransform ("Meter_0").localScale = new Vector3 (0, 1, 1);
			FindTransform ("Meter_1").localScale = new Vector3 (0, 1, 1);//長さ0に
		}else if (fieldSetting.timeTableFlag0 >= fieldSetting.timeTableFlag1) {//赤が勝っている場合、大きさは赤を基準とする
			FindTransform ("Meter_0").localScale = new Vector3 (1, 1, 1);
			FindTransform ("Meter_1").localScale = new Vector3 ((float)fieldSetting.timeTableFlag1/(float)fieldSetting.timeTableFlag0, 1, 1);
		} else {//青が勝っている場合、大きさは青を基準とする
			FindTransform ("Meter_0").localScale = new Vector3 ((float)fieldSetting.timeTableFlag0/(float)fieldSetting.timeTableFlag1, 1, 1);
			FindTransform ("Meter_1").localScale = new Vector3 (1, 1, 1);
		}
		long flagCount = fieldSetting.timeTableWinTeamGetFlag;
		Find ("FlagCount").GetComponent<ImageNumber2US>().SetNumber(flagCount);
		// Each branch covers one more digit. For example, 1234567 has seven digits and takes the
		// second branch: the images go to x -30 and 8 and the counter to x 15. Values above
		// 99999999999999 match no branch and keep their current positions.
		if (flagCount <= 999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(0,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(0,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(25,130,0);
		} else if (flagCount <= 9999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-30,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(8,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(15,130,0);
		} else if (flagCount <= 99999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-41,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(25,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(19,130,0);
		} else if (flagCount <= 999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-53,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(45,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(21,130,0);
		} else if (flagCount <= 9999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-77,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(61,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(18,130,0);
		} else if (flagCount <= 99999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-87,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(81,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(23,130,0);
		} else if (flagCount <= 999999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-104,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(98,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(22,130,0);
		} else if (flagCount <= 9999999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-124,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(118,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(23,130,0);
		} else if (flagCount <= 99999999999999) {
			FindTransform("StageDetail_Image4").localPosition = new Vector3(-140,0,0);
			FindTransform("StageDetail_Image5").localPosition = new Vector3(132,0,0);
			FindTransform("FlagCount").localPosition = new Vector3(23,130,0);
		}

		//夢想斬ボタンに対する処理
		if (UserData.GetMusouGiriLevel () == 0) {
			Find ("ButtonMusouGiri").gameObject.SetActive (true);
			Find ("ButtonOniMusouGiri").gameObject.SetActive (false);
		} else {
			Find ("ButtonMusouGiri").gameObject.SetActive (false);
			Find ("ButtonOniMusouGiri").gameObject.SetActive (true);
		}
		// These handlers are registered again on every SetImage call. The end check runs before
		// the tap sound, so a tap on an expired timetable plays no sound.
		ClickEvent.SetOnClickEvent (Find ("ButtonMusouGiri"), () => {
			if(fieldSetting.timeTableEndUnixTime <= com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()){//タイムテーブルが終了していた場合
				L2_LayoutController.GetLayout("Popup_TimeTableEnd").GetComponent<PopupController>().OpenPopup();
			}else{
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				L2_LayoutController.GetLayout ("Popup_MusouGiriKakunin").GetComponent<PopupController> ().OpenPopup ();
			}
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent (Find ("ButtonOniMusouGiri"), () => {
			if(fieldSetting.timeTableEndUnixTime <= com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()){//タイムテーブルが終了していた場合
				L2_LayoutController.GetLayout("Popup_TimeTableEnd").GetComponent<PopupController>().OpenPopup();
			}else{
				Sound.PlaySEAutoChannel(Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				L2_LayoutController.GetLayout ("Popup_OniMusouGiriKakunin").GetComponent<PopupController> ().OpenPopup ();
			}
		}, UIButtonMessage.Trigger.OnClick);
		// tapCount and maxDeadCount are both indexed by the current level, so that level must be a
		// valid index into both arrays.
		Find("AboutMusougiri/Label").GetComponent<UILabel>().text = "行動力を3つ消費して\n" + Musougiri.tapCount [UserData.GetMusouGiriLevel ()] + "タップ以内に倒せる\n敵を" + Musougiri.maxDeadCount [UserData.GetMusouGiriLevel ()] + "匹まで倒します";
	}

	void UpdateRestTime() {
		if (fieldSetting == null)
			return;
		// Seconds until the timetable ends, clamped at 0 once it has passed.
		int restTime = fieldSetting.timeTableEndUnixTime - com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime ();
		if (restTime < 0) {
			restTime = 0;
		}
		string restString = "残り ";
		// Only the two largest units are shown. For example, 90061 seconds gives 90061/86400 = 1
		// day and (90061 % 86400)/3600 = 1 hour, so the label reads "残り 1日1時間", and 3725 seconds
		// gives "1時間2分".
		if (restTime >= 24 * 60 * 60) {
			restString += (restTime / (24 * 60 * 60)) + "日" + (restTime % (24 * 60 * 60)) / (60 * 60) + "時間";
		} else if (restTime >= 60 * 60) {
			restString += (restTime / (60 * 60)) + "時間" + (restTime % (60 * 60)) / (60) + "分";
		} else if (restTime >= 60) {
			restString += (restTime / (60)) + "分" + (restTime % (60)) + "秒";
		} else {
			restString += restTime + "秒";
		}
		FindUILabel ("RestTime").text = restString;
	}
	
	void StaminaUpdate() {
		// Throttles the work below to one run per 0.2 seconds instead of every frame.
		staminaUpdateWait -= Time.deltaTime;
		if (staminaUpdateWait > 0)
			return;
		staminaUpdateWait = 0.2f;
		
		nowStamina = RaidBoss.GetCurrentStamina ();
		
		// All three lists are updated, not only the visible one. List n has icons 1 to n, and icon
		// i is lit when stamina is at least i.
		for (int i = 1; i <= 5; i++) {
			Find ("Header/Stamina/5/Stamina_" + i).SetActive (nowStamina >= i);
			if(i <= 4){
				Find ("Header/Stamina/4/Stamina_" + i).SetActive (nowStamina >= i);
				if(i <= 3){
					Find ("Header/Stamina/3/Stamina_" + i).SetActive (nowStamina >= i);}
			}
		}
		nextStaminaRepairTime = RaidBoss.GetNextStaminaRepairTime ();
		// Minutes and zero-padded seconds, e.g. 125 seconds becomes "2:05".
		FindUILabel ("Header/StaminaRepair").text = "" + nextStaminaRepairTime / 60 + ":" + string.Format ("{0:00}", nextStaminaRepairTime % 60);
	}
	

}
