/*
 * Runs the title screen: wires its buttons and popups, resets per-visit state in OnActiveLayout,
 * and starts the boot sequence when the sky is tapped. GameStart may first run a 30-frame speed
 * check through Loop. LoadAsset then downloads the listed bundles one after another. A callback
 * chain follows (server status, time sync, two further steps, then login), and each step calls the
 * next only on success. A coroutine runs four late-initialize stages alongside that chain. Each
 * stage sets a static flag, and Loop sums those flags plus the finished downloads every frame,
 * draws the progress bar, and changes to the farm scene once the sum reaches the total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_Title : L2_LayoutController {

	/// <summary>
	/// Loop counts eleven static flags: time sync, server status, login, the two retry flags,
	/// specTest, the four late-initialize flags and diet20160523.
	/// </summary>
	private const int totalInitCount_Base = 11; // FirstBootLoad 11 + AssetBundles data.count

	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
	/// <summary>
	/// These step flags are static, so they survive scene changes; OnActiveLayout clears these five
	/// on every title visit, while specTest, the late-initialize flags and diet20160523 stay as
	/// set.
	/// </summary>
	private static bool Inited_TimeSync = false;
	private static bool Inited_ServerStatus = false;
	private static bool Inited_Login = false;
	private static bool BuyOverseasPropertyRetry = false;
	private static bool LeaveStreetStallCatRetry = false;

	/// <summary>
	/// Set once the machine speed check has finished or was found already done; Loop counts it as
	/// one step.
	/// </summary>
	private static bool specTest = false;
	private static bool LateInitialize_Initialize_1 = false;
	private static bool LateInitialize_Initialize_2 = false;
	private static bool LateInitialize_Initialize_3 = false;
	private static bool LateInitialize_Initialize_4 = false;

	/// <summary>
	/// While true, Loop calls SpechCheck every frame until 30 frames have been measured.
	/// </summary>
	private static bool specChecking = false;

	/// <summary>
	/// Set when a transfer lock is found; OnLeaveLayout then quits the application.
	/// </summary>
	private bool applicatoinQuitFlag;
	/// <summary>
	/// Static, so only the first title visit in a run plays the full opening animation; later
	/// visits force it to its end.
	/// </summary>
	private static bool firstAnimation;

	/// <summary>
	/// Holds the start count read from player prefs in GameStart, before the increment. It is zero
	/// on the first boot, so the AnyScene bundles are added only from the second boot on, and Loop
	/// starts the background download only on the first.
	/// </summary>
	private static int gameStartCount = 0;

	/// <summary>
	/// Starts at the base so the bar has a denominator before GameStart adds the bundle count.
	/// </summary>
	private int totalInitCount = totalInitCount_Base;
	private int initCount = 0;
	/// <summary>
	/// Set once the count reaches the total, so the scene change in Loop fires only once; cleared
	/// in OnActiveLayout.
	/// </summary>
	private bool antiMoreLoop = false;

	private static bool diet20160523 = false; // 階層丸ごと消えて修正が面倒なので最初のシーンで無理やり初期化してみる

	/// <summary>
	/// The Layout_Init view whose label and bar Loop rewrites every frame.
	/// </summary>
	private L2_LayoutController initPopup;

	/// <summary>
	/// Bundle names to download in order; assetLoadStep is both the index of the next bundle and
	/// the number of finished downloads.
	/// </summary>
	private List<string> assetList;
	private int assetLoadStep;

	/// <summary>
	/// Frame count and summed frame time for the speed check; nothing here resets them, so the
	/// check measures once per instance.
	/// </summary>
	private int spechCheckFrameCount;
	private float spechCheckTotalDeltaTime;

	/// <summary>
	/// Registers click handlers for the title, its popups and Layout_Init, and hides the
	/// cache-clear and reset buttons unless the library's debug mode is on.
	/// </summary>
	public override void Initialize()
	{
		isFirstLayout = true;

		// 空をクリックしたら
		ClickEvent.SetOnClickEvent(Find("Sky"), delegate() {
			Hide("PaperStorm");
			Find("TitleAnimationController").GetComponent<TitleAnimationController>().Click();
			// Every tap on the sky calls GameStart, after the title animation has been told about
			// the click.
			GameStart();
		});

		// ダウンロードしたアセットの削除
		ClickEvent.SetOnClickEvent(Find("Button_CacheClear"), delegate() {
			Caching.CleanCache();
			UnityEngine.Debug.Log("AssetBundleのキャッシュを削除しました");
		});

		// チートデバイスのでフレームを終了するボタン
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_CeatDevice").GetComponent<PopupController>().Find("Alpha/Contents/Button_Close"), delegate() {
			// The cheat-device, maintenance and bundle-error popups offer only quitting, so the
			// boot cannot continue past them.
			Application.Quit();
		});

		// メンテナンス中のポップアップのフレームを終了するボタン
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_Maintenance").GetComponent<PopupController>().Find("Alpha/Contents/Button_Close"), delegate() {
			Application.Quit();
		});

		// ゲームアップデート促すポップアップのフレームを終了するボタン
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_NeedUpdate").GetComponent<PopupController>().Find("Alpha/Contents/Button_Close"), delegate() {
			// The update popup's button opens the store page from Globals instead of closing the
			// popup.
			Application.OpenURL(Globals.GetStoreURL());
		});

		// 牧場にこいポップアップ（バン時）をゲーム内から
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_YouAreBan").GetComponent<PopupController>().Find("Alpha/Contents/Button"), delegate() {
			string url = "http://support.example/game";
			if (Globals.platformMode == com.dornetro.unityLibraries.L2.PlatformMode.iOS) {
				url = "http://support.example/game_ios";
			}
			// The query string sends the device UUID, app ID, app version, server user ID and
			// encoded user name; the iOS check changes only the base address.
			string param = "?uuid=" + Globals.UUID +
						   "&app_id=" + Globals.GetDornetroAppID() +
						   "&ver=" + dornetroUnityPlugin3.GetAppVersion() +
						   "&user_id=" + UserData.serverUserId +
						   "&user_name=" + UserData.GetEncodedUserName();
			Application.OpenURL(url + "/error_report/index.html" + param);
		});
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_YouAreBan").GetComponent<PopupController>().Find("Alpha/Contents/Quit"), delegate() {
			Application.Quit();
		});

		// Kept in a field because Loop writes to it every frame.
		initPopup = L2_LayoutController.GetLayout("Layout_Init");

		// 引き継ぎポップアップ表示
		ClickEvent.SetOnClickEvent(Find("Button_terminalChange"), delegate() {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			// Tells the transfer scene to come back to TitleScene.
			Layout_TerminalChange.backScene = "TitleScene";
			Control.ChangeScene("TerminalChangeScene");
		});

		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Layout_Init").Find("Button_Title"), delegate() {
			// The Init layout's title button calls ReInitialize, the same action GameStart
			// installs as the server-error retry.
			ReInitialize();
		});

		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_AssetBundleError").Find("Alpha/Contents/Button_Close"), delegate() {
			Application.Quit();
		});

		// デバッグ要素
		if (!com.dornetro.unityLibraries.L2.Debug.isEnableDebug) {
			Hide("Button_CacheClear");
			Hide("Reset");
			Hide("TerminalChangePopup/Reset");
		} else {
			ClickEvent.SetOnClickEvent(Find("TerminalChangePopup/Reset"), delegate() {
				UserData.AllDataReset();
			});

			ClickEvent.SetOnClickEvent(Find("Reset"), delegate() {
				UserData.AllDataReset();
			});
		}

		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Finished/Label_Android"));
		MonoPlatFormObject(PlatformMode.Android, L2_LayoutController.GetLayout("Popup_NeedUpdate").Find("Alpha/Contents/Image_Android"));
		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Waiting/Image_4_Android"));
		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Waiting/Image_3"));
		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Waiting/Image_4"));
		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Waiting/Code"));
		MonoPlatFormObject(PlatformMode.Android, Find("TerminalChangePopup/Waiting/Limit"));

		MonoPlatFormObject(PlatformMode.iOS, Find("TerminalChangePopup/Finished/Label_iOS"));
		MonoPlatFormObject(PlatformMode.iOS, L2_LayoutController.GetLayout("Popup_NeedUpdate").Find("Alpha/Contents/Image_iOS"));
		MonoPlatFormObject(PlatformMode.iOS, Find("TerminalChangePopup/Waiting/Image_4_iOS"));
		MonoPlatFormObject(PlatformMode.iOS, Find("TerminalChangePopup/Waiting/Image_iOS_1"));
		MonoPlatFormObject(PlatformMode.iOS, Find("TerminalChangePopup/Waiting/Image_iOS_2"));
	}

	/// <summary>
	/// Runs on each entry to the title. It resets per-visit flags and static state of other
	/// screens, starts the opening, resumes an interrupted tutorial, schedules reminders and sets
	/// up the transfer popup.
	/// </summary>
	public override void OnActiveLayout()
	{
		// ヘッダー／ボトムボタンの表示設定
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		// 全てのサウンド停止
		Sound.AllSoundStop();

		// バージョン表示
		FindUILabel("Version").text = "Ver. " + dornetroUnityPlugin3.GetAppVersion();

		// 起動時初期化

		// 繰り返し防止フラグ
		antiMoreLoop = false;

		// Cleared so that Loop cannot reach the total until these steps have run again during this
		// visit.
		Inited_TimeSync = false;
		Inited_ServerStatus = false;
		Inited_Login = false;
		BuyOverseasPropertyRetry = false;
		LeaveStreetStallCatRetry = false;

		RaidBoss2.isDownLoadedRaidBoss2Setting = false;

		{ // ゲーム規約違反を簡単にできないように初期化
			Layout_Farm.viewExCharaCampaignPopup = false;
			Layout_Farm.viewExCharaCampaignPopupViewed = false;

			Layout_RaidBoss2Top.firstVisited = false;

			DailyMission.isFromTitle = true;
		}
		
		// 紙芝居の状態で次の処理をすると不具合が発生するので
		if(UserData.GetTutorialStep("OpeningKamishibai") == 0){ //▼デバイスをまたいでしまうとおかしな表現が出てしまうので
			// 紙芝居を表示
			KamishibaiController.SetKamishibai(1, delegate() {
				// While the step is 0, the BGM and opening animation wait until the kamishibai
				// closes; setting the step to 1 lets later visits go straight to
				// SetOpeningAnimation.
				UserData.SetTutorialStep("OpeningKamishibai", 1);			
				SetOpeningAnimation();
			});
		}else {
			SetOpeningAnimation();
		}

		StoryController.isEnable = false;
		Popup_FarmLevelUpController.isEnable = false;

		// メイン時の不具合を一時的に回避する
		if (
			UserData.IsTutorialViewed("Tutorial_PropertyBuy_Start") &&
			!UserData.IsTutorialViewed("Tutorial_PropertyBuy_End")
		) {
			// The pairs are checked in this order, and only the first pair whose Start is viewed
			// but whose End is not gets restarted. The AddCharacter case is keyed on
			// Tutorial_FarmLV_3_Start.
			TutorialManager.SetTutorialStart("PropertyBuy");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_StationBuy_Start") &&
			!UserData.IsTutorialViewed("Tutorial_StationBuy_End")
		) {
			TutorialManager.SetTutorialStart("StationBuy");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_FarmLV5_Start") &&
			!UserData.IsTutorialViewed("Tutorial_FarmLV5_End")
		) {
			TutorialManager.SetTutorialStart("FarmLV5");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_FarmLV4_Start") &&
			!UserData.IsTutorialViewed("Tutorial_FarmLV4_End")
		) {
			TutorialManager.SetTutorialStart("FarmLV4");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_FarmLV_3_Start") &&
			!UserData.IsTutorialViewed("Tutorial_AddCharacter_End")
		) {
			TutorialManager.SetTutorialStart("AddCharacter");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_MainShopTutorial_Start") &&
			!UserData.IsTutorialViewed("Tutorial_MainShopTutorial_End")
		) {
			TutorialManager.SetTutorialStart("MainShopTutorial");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_BuyPlantAfter_Start") &&
			!UserData.IsTutorialViewed("Tutorial_BuyPlantAfter_End")
		) {
			TutorialManager.SetTutorialStart("BuyPlantAfter");
		}
		else if (
			UserData.IsTutorialViewed("Tutorial_MainTutorial_Start") &&
			!UserData.IsTutorialViewed("Tutorial_MainTutorial_End")
		) {
			TutorialManager.SetTutorialStart("MainTutorial");
		}

		// Delays are in seconds: 86400 is 24 hours, 172800 is 48, 259200 is 72 and 604800 is 168,
		// matching each key.
		FelloController.SetLocalNotification("24hour", 86400, "猫さん達がお腹を空かせて待ってます♪");
		FelloController.SetLocalNotification("48hour", 172800, "札束が牧場に大量にポイ捨てされています！");
		FelloController.SetLocalNotification("72hour", 259200, "札束のポイ捨てが止まりませんー");
		FelloController.SetLocalNotification("168hour", 604800, "札束が大量に捨てられています♪");
		RaidPlayerPrefs.SetErrorActionEnableFlag(true);

		if (UserData.IsTutorialViewed("FirstTutorialEnd") || UserData.Farm_GetFarmLevel() >= 8) {
			// The marker is set once the first tutorial has ended or the farm level is at least 8.
			// From then on, the after-tutorial start count grows by one on every title visit,
			// including this one.
			UserData.SetTutorialViewed("TitleAfterFirstTutorialEnd", true);
		}
		
		if (UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd")) {
			UserData.CountUpGameStartAfterTutorialCount();
		}
		
		// Its lock branch shows a blocking popup and marks the app to quit when the layout is
		// left.
		SetTerminalChangePopup();

		GirlController.ClearSpriteCache();

		AttackEffectController.ClearSpriteCache();

		Fabric.Runtime.Fabric.Initialize();
		Fabric.Answers.Answers.LogSignUp(null);
	}

	/// <summary>
	/// Quits only when SetTerminalChangePopup found a transfer lock.
	/// </summary>
	public override void OnLeaveLayout()
	{
		if (applicatoinQuitFlag) {
			Application.Quit();
		}
	}

	/// <summary>
	/// Picks one of three states. A lock must be completed and then quits; with no issued code the
	/// popup is hidden; with an issued code, the status is fetched asynchronously before the
	/// Finished or Waiting panel is shown.
	/// </summary>
	private void SetTerminalChangePopup()
	{
		// ロックアウトがかかってるとき
		if (TerminalChange.terminalChangeUnfinishLock) {
			applicatoinQuitFlag = true;
			ClickEvent.SetOnClickEvent(Find("TerminalChangeLockPopup/Button_OK"), delegate() {
				// ローディング開始
				GlobalLayoutController.ViewConnecting();
				// Completes the locked transfer with the stored lock code. The connecting overlay
				// stays up for 1.5 seconds after the callback before the end popup appears.
				TerminalChange.Step2(TerminalChange.terminalChangeUnfinishLockCode, delegate() {
					// 常にバリアが持続させたい
					AddWaitTask("wait", 1.5f, delegate() {}, delegate() {
						// ローディング終了
						GlobalLayoutController.HideConnecting();
						Hide("TerminalChangeLockPopup");
						Show("TerminalChangeLockEndPopup");
					});
				}, true);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("TerminalChangeLockEndPopup/Button_OK"), delegate() {
					Application.Quit();
			}, UIButtonMessage.Trigger.OnClick);
			Show("TerminalChangeLockPopup");
			return;
		}
		
		// 引継ぎコードを発行していない場合は以降の処理は行わない
		if (TerminalChange.terminalChangeCode == string.Empty) {
			// Without an issued code nothing below runs, so the Finished, Waiting and DisableCode
			// handlers stay unregistered.
			Hide("TerminalChangePopup");
			return;
		}
		
		// 引継ぎが完了している場合の処理

		// ポップアップにする
		ClickEvent.SetOnClickEvent(Find("TerminalChangePopup/Finished/Button_OK"), delegate() {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			Application.Quit();
		}, UIButtonMessage.Trigger.OnClick);

		// 部分的に引き継ぎ不可能になる処理
		ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_DisableCode").Find("Alpha/Contents/Button_OK"), delegate() {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1.0f);
			L2_LayoutController.GetLayout("Popup_DisableCode").GetComponent<PopupController>().ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);

		Show("TerminalChangePopup");
		Hide("PaperStorm");
		// Both panels stay hidden until IsFinishedCode answers, so neither shows a state before
		// the server does.
		Hide("TerminalChangePopup/Waiting");
		Hide("TerminalChangePopup/Finished");

		TerminalChange.IsFinishedCode(delegate() {
			// 引継ぎが終了している
			if (TerminalChange.isFinished) {
				Show("TerminalChangePopup/Finished");
				return;
			}
			
			// 引き継ぎ不可能になるストーリーかどうか
			TerminalChange.IsEnableCode(delegate() {
			
				// 引継ぎが不可能になる
				if (!TerminalChange.isEnable) {
					// The disable warning opens on top, but the Waiting panel below it is still
					// filled and shown.
					L2_LayoutController.GetLayout("Popup_DisableCode").GetComponent<PopupController>().OpenPopup();
				}
				
				// 引継ぎ時
				FindUILabel("TerminalChangePopup/Waiting/Code").text = TerminalChange.terminalChangeCode;
				// The limit is the code time plus one day, added to a 1970 start built with a
				// 9-hour offset; for example, a code time of 0 shows 1970/01/02 09:00.
				System.DateTime dt = new System.DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc);
				dt = dt.AddSeconds(TerminalChange.terminalChangeCodeTime + (24 * 60 * 60));
				FindUILabel("TerminalChangePopup/Waiting/Limit").text = dt.ToString("yyyy/MM/dd HH:mm");
				ClickEvent.SetOnClickEvent(Find("TerminalChangePopup/Waiting/Button_Cancel"), delegate() {
					Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)), 1.0f);
					// Cancel checks the status again first, because the transfer may have finished
					// while the panel was open. Only an unfinished transfer is cancelled, after
					// which the layout changes to Layout_Title again.
					TerminalChange.IsFinishedCode(delegate() {
						if (TerminalChange.isFinished) {
							Show("TerminalChangePopup/Finished");
							Hide("TerminalChangePopup/Waiting");
						} else {
							TerminalChange.CancelTerminalChange(delegate() {
								// 再度タイトルへ
								Control.ChangeLayout("Layout_Title");
							});
						}
					});
				}, UIButtonMessage.Trigger.OnClick);
				Show("TerminalChangePopup/Waiting");
			});
		});
	}

	/// <summary>
	/// Runs every frame. It advances the animator and drives the speed check; until antiMoreLoop is
	/// set, it also rebuilds the init count and leaves for the farm once the count reaches
	/// totalInitCount.
	/// </summary>
	public override void Loop()
	{
		// アニメーション更新
		animator.Update(Time.time);

		if (specChecking) {
			SpechCheck();
		}

		// 以降は起動初期化

		// ここに入ったら終了
		if (antiMoreLoop) {
			return;
		}

		// Rebuilt from zero each frame as finished downloads plus one per set flag. For example,
		// with 4 bundles the total is 15; after all 4 downloads and 9 flags, the label reads 13 /
		// 15 and the bar's x scale is 13/15, about 0.87.
		initCount = 0;

		initCount += assetLoadStep;
		if (Inited_TimeSync) {
			++initCount;
		}

		if (Inited_ServerStatus) {
			++initCount;
		}

		if (Inited_Login) {
			++initCount;
		}

		if (BuyOverseasPropertyRetry) {
			++initCount;
		}

		if (LeaveStreetStallCatRetry) {
			++initCount;
		}

		if (specTest) {
			++initCount;
		}

		if (LateInitialize_Initialize_1) {
			++initCount;
		}

		if (LateInitialize_Initialize_2) {
			++initCount;
		}

		if (LateInitialize_Initialize_3) {
			++initCount;
		}

		if (LateInitialize_Initialize_4) {
			++initCount;
		}

		if (diet20160523) {
			++initCount;
		}

		initPopup.FindUILabel("Percentage").text = ""+initCount+" / "+totalInitCount;
		initPopup.FindTransform("Init_Bar").localScale = new Vector3((float)initCount / (float)totalInitCount, 1.0f, 1.0f);

		if (initCount < totalInitCount) {
			return;
		}

		// Set before the scene change so later frames return early.
		antiMoreLoop = true;

		// Only the first boot, when GameStart read a zero start count, starts the background
		// bundle download.
		if (gameStartCount == 0) {
			BackgroundAssetBundleDownLoadController.StartDownLoad();
		}
		// 牧場へ
		Control.ChangeScene("FarmScene");
	}

	/// <summary>
	/// Starts the boot. It blocks cheat devices, builds the bundle list and total, and shows
	/// Layout_Init. It then either starts the speed check, which SpechCheck later continues from
	/// Loop, or goes straight to GameStartStep0_2.
	/// </summary>
	private void GameStart()
	{
		// チートデバイスの可能性が大の場合はペナルティを与える
		if (dornetroUnityPlugin3.IsCheatDevice()) {
			L2_LayoutController.GetLayout("Popup_CeatDevice").GetComponent<PopupController>().OpenPopup();
			return;
		}

		// Until a later step installs its own action, a server-error retry runs ReInitialize.
		GlobalLayoutController.serverErrorRetryAction = delegate() {
			ReInitialize();
		};

		// 毎起動ダウンロードするアセット
		assetList = new List<string>();
		// Every boot downloads the FirstBoot bundles; the AnyScene bundles are added only when the
		// stored start count is above zero.
		foreach (var assetName in Asset.GetUseAssetBundleScene("FirstBoot")) {
			assetList.Add(assetName);
		}

		// 2回目以降起動ダウンロードするアセット
		gameStartCount = RaidPlayerPrefs.GetInt("Title_gameStartCount");
		if (gameStartCount > 0) {
			foreach (var assetName in Asset.GetUseAssetBundleScene("AnyScene")) {
				assetList.Add(assetName);
			}
		}

		// 起動回数cont
		RaidPlayerPrefs.SetInt("Title_gameStartCount", gameStartCount + 1);

		// 初期化のパーセンテージの分母を算出
		totalInitCount = totalInitCount_Base + assetList.Count;
		// Reset so that Loop's count and LoadAsset's index both start from the first bundle of
		// this list.
		assetLoadStep = 0;

		L2_LayoutController.GetLayout("Layout_Init").SetEnable();
		
		// マシンスペックのチェックをする
		if (!MachineSpec.isSpecChecked) {
			specChecking = true;
			com.dornetro.unityLibraries.L2.Debug.Log("マシンスペックチェック開始");
		} else {
			// A stored spec result counts the spec step as done without measuring again.
			specTest = true;
			GameStartStep0_2();
		}
	}

	/// <summary>
	/// Runs a user-data cleanup and marks diet20160523 as a counted step before the downloads
	/// begin.
	/// </summary>
	private void GameStartStep0_2()
	{
		UserData.DataDiet20170313();
		diet20160523 = true;

		GameStartStep1();
	}

	private void GameStartStep1()
	{
		LoadAsset();
	}

	//▼たまに処理が止まることがあるのでリトライ式にしてみる
	private void LoadAsset()
	{
		// Downloads one bundle at a time. The success callback advances assetLoadStep and calls
		// LoadAsset again, so bundles load in list order and GameStartStep1_2 runs only after the
		// last one. A failure opens the bundle-error popup, whose only button quits.
		string assetName = assetList[assetLoadStep];
		Asset.DownloadAssetBundle(
			assetName,
			delegate() {},
			delegate() {
				++assetLoadStep;
				if (assetLoadStep >= assetList.Count) {
					GameStartStep1_2();
				} else {
					LoadAsset();
				}
			},
			delegate() {
				L2_LayoutController.GetLayout("Popup_AssetBundleError").GetComponent<PopupController>().OpenPopup();
			},
			retryCountMax : 1
		);
	}

	/// <summary>
	/// Starts the four late-initialize stages in a coroutine alongside the server requests, then
	/// asks for server status with 2 retries and a 2-second timeout.
	/// </summary>
	private void GameStartStep1_2()
	{
		StartCoroutine(StartLateInitialize());

		// サーバーステータス取得
		string path = "base_api/server_status.php";
		string uuid = string.Empty;
		string password1 = "PASSWORD_1";
		string password2 = "PASSWORD_2";
		string password3 = "PASSWORD_3";
		string password4 = "PASSWORD_4";
		int retry = 2;
		float timeout = 2.0f;
		LGS.APIRequestStringDictionary(path, uuid, password1, password2, password3, password4, retry, timeout,
		   delegate(Dictionary<string, string> dic) {
				   // Maintenance stops the chain here and shows the server's message.
				   if (dic["maintenanceFlag"] == "1") {
					   MaintenanceNow(dic["maintenanceBody"]);
					   return;
				   }

				   // If either parse fails, the game goes on and does not force an update. The
				   // versions are compared part by part, so "1.10" is newer than "1.9".
				   bool needUpdate = false;
				   try {
					   // A server version equal to or above the app version opens the update
					   // popup. For example, server "1.2" against app "1.2.0" compares as 0 and
					   // needs an update, while "1.1" against "1.2" gives -1 and the boot
					   // continues.
					   needUpdate = CompareVersion(dic["needUpdateVersionAndroid"], dornetroUnityPlugin3.GetAppVersion()) >= 0;
				   } catch (System.Exception) {
				   }

				   if (needUpdate) {
					   GlobalLayoutController.HideConnecting();
					   L2_LayoutController.GetLayout("Popup_NeedUpdate").GetComponent<PopupController>().OpenPopup();
					   return;
				   }

				   // The backup setting changes only when the server sends the key; otherwise the
				   // current value stays.
				   if (dic.ContainsKey("enableUserDataBackUp")) {
					   UserDataBackUp.enbaleUserDataBackUp = (dic["enableUserDataBackUp"] == "1") ? true : false;
				   }

				   Inited_ServerStatus = true;
				   GameStartStep2();
		   }
		   ,
		   delegate() {
			   // サーバー側のエラーなのでリトライさせずエラーダイアログを表示させる
			   GlobalLayoutController.ViewServerError();
		   }
		);
	}

	// 同期リクエスト
	private void GameStartStep2()
	{
		// Each later step makes the server-error retry rerun itself, so a retry resumes at the
		// failing step instead of restarting the boot.
		GlobalLayoutController.serverErrorRetryAction = delegate() {
				GlobalLayoutController.HideServerError();
				GameStartStep2();
		};
		
		LGS.Time.CheckServerTimeAsync(
			delegate() {
				// OK
				Inited_TimeSync = true;
				GameStartStep3();
			},
			delegate() {				
				// NG
				GlobalLayoutController.ViewServerError();
			}
		);
	}

	private void GameStartStep3()
	{
		GlobalLayoutController.serverErrorRetryAction = delegate() {
				GlobalLayoutController.HideServerError();
				GameStartStep3();
		};
		// The counted flag is set only in the success callback, which then moves on to
		// GameStartStep4.
		PropertySetting.SendBuyOverseasProperty(delegate() {
			BuyOverseasPropertyRetry = true;
			GameStartStep4();
		});
	}

	private void GameStartStep4()
	{
		GlobalLayoutController.serverErrorRetryAction = delegate() {
				GlobalLayoutController.HideServerError();
				GameStartStep4();
			};
		// Once this last step succeeds, AllGreen runs the login.
		StreetStall.LeaveStreetStallCat(delegate(int[] result) {
			LeaveStreetStallCatRetry = true;
			AllGreen();
		});
	}

	/// <summary>
	/// Runs the four LateInitialize stages 0.3 seconds apart and sets each stage's counted flag
	/// right after the stage returns, so Loop's bar advances as they finish.
	/// </summary>
	public IEnumerator StartLateInitialize()
	{
		LateInitialize.Initialize_1();

		LateInitialize_Initialize_1 = true;

		yield return new WaitForSeconds(0.3f);

		LateInitialize.Initialize_2();

		LateInitialize_Initialize_2 = true;

		yield return new WaitForSeconds(0.3f);

		LateInitialize.Initialize_3();

		LateInitialize_Initialize_3 = true;

		yield return new WaitForSeconds(0.3f);

		LateInitialize.Initialize_4();

		LateInitialize_Initialize_4 = true;

		yield return null;
	}
	
	private void AllGreen()
	{
		// Random.Range with int bounds excludes the upper one, so rand runs from 1 to 100; 20 or
		// less, a 20-in-100 chance, turns balloon-cat shopping off.
		int rand = UnityEngine.Random.Range(1, 100 + 1);

		int ymd = LGS.Time.Ymd;

		// Draws once per LGS.Time.Ymd value: a stored date of 0, or one different from today,
		// redraws and stores today's value.
		if (UserData.GetBalloonCatLotteryDate() == 0 || UserData.GetBalloonCatLotteryDate() != ymd) {
			if (rand <= 20) {
				UserData.Farm_SetBalloonCatShopping(false);
			} else {
				UserData.Farm_SetBalloonCatShopping(true);
			}
			UserData.SetBalloonCatLotteryDate(ymd);
		}

		// サーバーログイン
		UserData.ServerLogin(delegate() {
			// A banned user gets the ban popup and Inited_Login stays false, so Loop never reaches
			// the total and the farm scene is not opened.
			if (UserData.banFlag) {
				L2_LayoutController.GetLayout("Popup_YouAreBan").GetComponent<PopupController>().OpenPopup();
				return;
			}
			Inited_Login = true;				
			
			Analysis.SendDeviceModel();
			
			// When BigBalloon.endTime is nonzero, each stored balloon food amount is subtracted
			// from the matching food item count, and the store is then reset.
			Dictionary<int, int> balloonFoood = UserData.GetBalloonFood();
			if (BigBalloon.endTime != 0 && balloonFoood.Count != 0) {
				foreach(KeyValuePair<int,int> itemId_Count in balloonFoood){
					UserData.UpFoodItemCount(itemId_Count.Key, -itemId_Count.Value);
				}
				UserData.ResetBalloonFood();
			}
		}, delegate () {
			GlobalLayoutController.ViewServerError();
		});
	}

	/// <summary>
	/// Hides the connecting overlay and shows the server's maintenance text in a popup whose only
	/// button quits.
	/// </summary>
	private void MaintenanceNow(string maintenanceBody)
	{
		GlobalLayoutController.HideConnecting();
		L2_LayoutController.GetLayout("Popup_Maintenance").FindUILabel("Alpha/Contents/Label").text = maintenanceBody;
		L2_LayoutController.GetLayout("Popup_Maintenance").GetComponent<PopupController>().OpenPopup();
	}

	/// <summary>
	/// Compares dot-separated numeric versions part by part, with missing parts counted as 0, and
	/// returns the first nonzero comparison as negative, zero or positive. For example, "2.0.1"
	/// against "2.0" compares 1 with 0 and returns 1. A non-numeric part makes int.Parse throw, and
	/// the server-status callback catches that.
	/// </summary>
	public static int CompareVersion(string a, string b)
	{
		string[] pa = a.Split('.');
		string[] pb = b.Split('.');
		int count = Mathf.Max(pa.Length, pb.Length);
		for (int i = 0; i < count; i++) {
			int va = i < pa.Length ? int.Parse(pa[i]) : 0;
			int vb = i < pb.Length ? int.Parse(pb[i]) : 0;
			if (va != vb) {
				return va.CompareTo(vb);
			}
		}
		return 0;
	}

	/// <summary>
	/// Loop calls this every frame while specChecking is true, and SpecTest is shown on the second
	/// call. After 30 calls, the summed frame time in seconds becomes MachineSpec.performanceRank
	/// (about 0.5 at a steady 60 frames per second), and then the boot continues.
	/// </summary>
	private void SpechCheck () {
		if (spechCheckFrameCount == 1) {
			Show("SpecTest");
		}

		spechCheckFrameCount += 1;
		spechCheckTotalDeltaTime += Time.deltaTime;

		if (spechCheckFrameCount < 30) {
			return;
		}

		Hide("SpecTest");
		MachineSpec.performanceRank = spechCheckTotalDeltaTime;
		specTest = true;
		specChecking = false;
		com.dornetro.unityLibraries.L2.Debug.Log("マシンスペックチェック完了 30フレームにかかった時間:" + spechCheckTotalDeltaTime);

		GameStartStep0_2();
	}

	/// <summary>
	/// Starts the title BGM, hands the scene's sprites and transforms to TitleAnimationController's
	/// static fields, then either plays or finishes the opening.
	/// </summary>
	private void SetOpeningAnimation()
	{
		Sound.PlayBGM("Common/Sound/BGM/BGM_Title",true,0.4f);

		TitleAnimationController.CatsTF = FindTransform("Cats");
		TitleAnimationController.Girls = FindUISprite("Girls");
		TitleAnimationController.GirlsTF = FindTransform("Girls");
		TitleAnimationController.Text = FindUISprite("Text");
		TitleAnimationController.Title = FindUISprite("Title");
		TitleAnimationController.TitleTF = FindTransform("Title");
		TitleAnimationController.Rainbow = FindUISprite("Rainbow");
		TitleAnimationController.Sky_tenten_Top = FindUISprite("Sky_tenten_Top");
		TitleAnimationController.Sky_tenten_Botom = FindUISprite("Sky_tenten_Botom");
		// Eleven stars are looked up, named Star_1 to Star_11.
		TitleAnimationController.Star = new UISprite[11];
		for (int i = 0; i <= 10; i++) {
			TitleAnimationController.Star[i] = FindUISprite("Star/Star_" + (i + 1));
		}
		// One slot for each child of Kirakira, filled with that child's TitleKirakiraController.
		TitleAnimationController.kirakira = new TitleKirakiraController[FindTransform("Kirakira").childCount];
		for (int i = 0;i < FindTransform("Kirakira").childCount;++i) {
			TitleAnimationController.kirakira[i] = FindTransform("Kirakira").GetChild(i).GetComponent<TitleKirakiraController>();
		}

		if (!firstAnimation) {
			Find("TitleAnimationController").GetComponent<TitleAnimationController>().Step0();
		} else {
			Find("TitleAnimationController").GetComponent<TitleAnimationController>().ForceFinish();
		}

		firstAnimation = true;
	}
}
