/*
 * Runs the persistent overlay shared by every scene: a header with level, experience, gold, medals
 * and food, the bottom tab bar, the connecting and server-error popups, the shortage popups, a
 * spotlight and the download and device error screens. Initialize must run first, because it
 * stores this instance and the header widgets in static fields that the static Show, Hide and
 * Update methods use from anywhere. OnActiveLayout hides every child, then re-shows only what the
 * static flags ask for and rebinds all button handlers. Loop advances the one shared animator and,
 * every 0.2 seconds, refreshes the header counters from UserData.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class GlobalLayoutController : L2_LayoutController
{
	public static bool isServerErrorPopup { get; private set; }

	/// <summary>
	/// Countdown in seconds until the next header refresh; DataUpdate subtracts frame time from it
	/// and resets it to 0.2 once it reaches zero.
	/// </summary>
	private float dataUpdateWait = 0.2f;
	/// <summary>
	/// One animator shared by all static animations here; nothing moves unless Loop calls its
	/// Update.
	/// </summary>
	private static Animator animator = new Animator();

	/// <summary>
	/// Set in Initialize so the static methods can reach this layout's children; they need
	/// Initialize to have run first.
	/// </summary>
	public static L2_LayoutController selfLayoutController;

	/// <summary>
	/// Runs when Retry is pressed on the server error popup. The default does nothing, so callers
	/// must assign it before showing that popup.
	/// </summary>
	public static System.Action serverErrorRetryAction = () => { };
	private static ImageNumber levelCountNumber;
	private static ImageNumber goldCountNumber;
	private static ImageNumber medalCountNumber;
	private static ImageNumber meatCountNumber;
	private static GameObject farmLevelMaxObject;
	/// <summary>
	/// When true, DataUpdate still refreshes the food count but stops writing gold, medals and raid
	/// stamina. OnActiveLayout sets it back to false.
	/// </summary>
	public static bool antiUpdateHeaderData = false;
	private static Transform MeatIconTF;

	private static FarmSetting.FarmLevelDataBase farmLevelData;
	private static UILabel expLabel;
	private static Transform expMeterTF;
	private static SpriteRenderer spotLightSR;
	private static UILabel raidBossStaminaUL;
	private static GameObject buyablePropertyCountGO;
	private static UILabel buyablePropertyCountUL;
	public static System.Action noRetryServerErrorBackAction = () => { };

	/// <summary>
	/// Target scene and layout stored by the tab handlers when they open the parade popup instead
	/// of changing scene at once.
	/// </summary>
	public static string goNextScene;
	public static string goNextLayout;
	public static System.Action goNextAction = null;

	/// <summary>
	/// Debug connection state, cycled 0, 1, 2 by the debug button; each value gets its own label
	/// text in SetConnectionStatus.
	/// </summary>
	public static int connectionStatus = 0;

	/// <summary>
	/// These static flags outlive layout activations, so OnActiveLayout uses them to restore the
	/// header and tab bar.
	/// </summary>
	private static bool headerFlag = true;
	private static bool bottomButtonsFlag = true;

	public override void Initialize ()
	{
		headerFlag = true;
		bottomButtonsFlag = true;
		// Cleared here so that OnActiveLayout only reopens the download error when
		// OpenDownLoadError has run since this Initialize.
		OpenDownLoadErrorFlah = false;


		selfLayoutController = this;
		alwaysActive = true;

		// Every header number uses the same sprite set loaded from CommonSprite.
		levelCountNumber = Find("Header/LevelNumber").GetComponent<ImageNumber>();
		levelCountNumber.Initialize(Asset.LoadAllSprite("CommonSprite"));

		goldCountNumber = Find("Header/GoldNumber").GetComponent<ImageNumber>();
		goldCountNumber.Initialize(Asset.LoadAllSprite("CommonSprite"));

		medalCountNumber = Find("Header/MedalNumber").GetComponent<ImageNumber>();
		medalCountNumber.Initialize(Asset.LoadAllSprite("CommonSprite"));

		meatCountNumber = Find("Header/MeatNumber").GetComponent<ImageNumber>();
		meatCountNumber.Initialize(Asset.LoadAllSprite("CommonSprite"));

		MeatIconTF = FindTransform("Header/MeatIcon");
		// Scale 100 is the resting size that MeatIconPoyon's animation returns to.
		MeatIconTF.localScale = new Vector3(100, 100, 100);

		farmLevelMaxObject = Find("Header/FarmLevelMax");

		expLabel = Find("Header/Exp").GetComponent<UILabel>();
		expMeterTF = FindTransform("Header/MeterSizer");

		spotLightSR = Find("SpotLight").GetComponent<SpriteRenderer>();
		// Stays hidden until SpotLightOn activates it.
		spotLightSR.gameObject.SetActive(false);


		// Fills the level, experience label and meter at once, with no animation.
		UpdateFarmLevelData(false);


		raidBossStaminaUL = Find("BottomButtons/BottomButton_4/Bottom_NumberBase/Label").GetComponent<UILabel>();
		buyablePropertyCountGO = Find("BottomButtons/BottomButton_5/Bottom_NumberBase");
		buyablePropertyCountUL = buyablePropertyCountGO.transform.Find("Label").GetComponent<UILabel>();

	}

	/// <summary>
	/// Runs on each activation: clears error state, hides all children, rebinds every button, then
	/// shows only what the flags request.
	/// </summary>
	public override void OnActiveLayout()
	{
		// 強制サーバーエラー節目の消し取り
		isServerErrorPopup = false;

		antiUpdateHeaderData = false;

		TaskAllClear();
		// Hiding all children here is why the header and tab bar have to be re-shown from
		// headerFlag and bottomButtonsFlag further down.
		Control.SetChildrenActive(FindGameObject(), false);


		GameObject buttonRetry = Find("ServerError/ButtonRetry");
		// Retry leaves the popup open; ViewConnecting is the call that hides it again.
		ClickEvent.SetOnClickEvent(buttonRetry, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			serverErrorRetryAction();
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonBack = Find("ServerError/ButtonBack");
		ClickEvent.SetOnClickEvent(buttonBack, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ReInitialize();
		}, UIButtonMessage.Trigger.OnClick);

		GameObject noRetryServerErrorButtonBack = Find("NoRetryServerError/ButtonBack");
		// The popup is hidden before the caller's action runs, so the action can open another
		// popup without it being closed at once.
		ClickEvent.SetOnClickEvent(noRetryServerErrorButtonBack, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			HideNoRetryServerError();
			noRetryServerErrorBackAction();
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab1 = Find("BottomButtons/BottomButton_1");
		ClickEvent.SetOnClickEvent(buttonTab1, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// Tab 1 does nothing while FarmScene is already loaded; from any other scene it loads
			// FarmScene.
			if(Application.loadedLevelName == "FarmScene") return;
			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				Control.ChangeScene("FarmScene", string.Empty, false);
			}
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab2 = Find("BottomButtons/BottomButton_2");
		ClickEvent.SetOnClickEvent(buttonTab2, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			// The scene changes at once unless we are in FarmScene with the parade set up; then
			// the target is stored in goNextScene and goNextLayout and the parade popup opens
			// instead. Tabs 3 to 7 repeat this pattern.
			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				Control.ChangeScene("PowerUpScene", string.Empty, false);
			}else{
				goNextScene = "PowerUpScene";
				goNextLayout = string.Empty;
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}

		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab3 = Find("BottomButtons/BottomButton_3");
		ClickEvent.SetOnClickEvent(buttonTab3, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			
			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				Control.ChangeScene("BattleScene", string.Empty, false);
			}else{
				goNextScene = "BattleScene";
				goNextLayout = string.Empty;
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
				
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab4 = Find("BottomButtons/BottomButton_4");
		ClickEvent.SetOnClickEvent(buttonTab4, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			
			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				
				// The raid scene is picked by comparing LGS.Time.Ymd with a fixed number: at or
				// above it RaidBoss2Scene is used, below it RaidBossScene.
				if( LGS.Time.Ymd >= 20160428 ){
					Control.ChangeScene("RaidBoss2Scene", string.Empty, false);	
				}else{
					Control.ChangeScene("RaidBossScene", string.Empty, false);	
				}
			}else{				
				
				if( LGS.Time.Ymd >= 20160428 ){
					goNextScene = "RaidBoss2Scene";
					goNextLayout = string.Empty;
				}else{
					goNextScene = "RaidBossScene";
					goNextLayout = string.Empty;
				}
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
				
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab5 = Find("BottomButtons/BottomButton_5");
		ClickEvent.SetOnClickEvent(buttonTab5, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				// Tab 5 opens RaidBossScene straight into its property shop layout rather than its
				// default layout.
				Control.ChangeScene("RaidBossScene", "Layout_PropertyShop", false);
			}else{
				goNextScene = "RaidBossScene";
				goNextLayout = "Layout_PropertyShop";
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
				
		}, UIButtonMessage.Trigger.OnClick);


		GameObject buttonTab6 = Find("BottomButtons/BottomButton_6");
		ClickEvent.SetOnClickEvent(buttonTab6, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				Control.ChangeScene("ShopScene", string.Empty, false);
			}else{
				goNextScene = "ShopScene";
				goNextLayout = string.Empty;
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
				
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonTab7 = Find("BottomButtons/BottomButton_7");
		ClickEvent.SetOnClickEvent(buttonTab7, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			if( Application.loadedLevelName != "FarmScene" ||	L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited == false ){
				Control.ChangeScene("MenuScene", string.Empty, false);
			}else{
				goNextScene = "MenuScene";
				goNextLayout = string.Empty;
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
				
		}, UIButtonMessage.Trigger.OnClick);


		if( headerFlag ){
			selfLayoutController.Show("Header");
		}else{
			selfLayoutController.Hide("Header");
		}

		if( bottomButtonsFlag ){
			selfLayoutController.Show("BottomButtons");
		}else{
			selfLayoutController.Hide("BottomButtons");
		}
		
		// Shows the download error again if it was raised after Initialize but before this
		// activation.
		if( OpenDownLoadErrorFlah )
		{
			OpenDownLoadError();
		}
		
		// デバッグの通信接続切断コントローラ
		if( Debug.isEnableDebug )
		{
			SetConnectionStatus();
			Show("Debug");
			ClickEvent.SetOnClickEvent(Find("Debug/Connect"),()=>{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

				// Wraps after 2, so the button cycles through the three states 0, 1, 2 and back to
				// 0.
				connectionStatus ++;
				if( connectionStatus > 2 ){ connectionStatus = 0; }
				SetConnectionStatus();
			},UIButtonMessage.Trigger.OnClick);
		}
	}

	/// <summary>
	/// Writes one of three fixed label texts: 0 for the first state, 1 for the second, and any
	/// other value for the third.
	/// </summary>
	private void SetConnectionStatus()
	{
		if( connectionStatus == 0 )
		{
			Find("Debug/Connect/Label").GetComponent<UILabel>().text = "通信\n正常";
		}else if(connectionStatus == 1)
		{
			Find("Debug/Connect/Label").GetComponent<UILabel>().text = "通信\n↑×";
		}else
		{
			Find("Debug/Connect/Label").GetComponent<UILabel>().text = "通信\n↓×";
		}

	}

	public override void Loop()
	{
		// The time passed in is absolute, not a frame delta, so every animation added below
		// advances from this one call per frame.
		animator.Update(Time.time);

		if( headerFlag ){
			// With the header hidden, its counters stop refreshing.
			DataUpdate();
		}
	}

	private void DataUpdate()
	{
		// Throttles the refresh: at 60 frames per second about 12 frames pass between updates.
		dataUpdateWait -= Time.deltaTime;

		if(dataUpdateWait > 0)
		{
			return;
		}
		
		dataUpdateWait = 0.2f;
		// Clamped for display, so a food count of 1,234,567 shows as 999999.
		meatCountNumber.SetNumber(UserData.foodCount <= 999999 ? UserData.foodCount : 999999);

		if( antiUpdateHeaderData )
		{
			return;
		}

		// The gold and medal counts are cast to int for display.
		goldCountNumber.SetNumber((int)UserData.GetGoldCount());
		medalCountNumber.SetNumber((int)UserData.GetMedalCount());

		UpdateRaidBossStamina();
	}

	/// <summary>
	/// The flag is stored as well as applied, so a later OnActiveLayout keeps the same state.
	/// </summary>
	public static void SetHeaderActive(bool flag){
		headerFlag = flag;
		if( flag ){
			selfLayoutController.Show("Header");
		}else{
			selfLayoutController.Hide("Header");
		}
	}


	public static void SetBottomButtonActive(bool flag){
		bottomButtonsFlag = flag;
		// For each of tabs 2 to 7 exactly one of the pair is active: the real button when
		// IsBottomOpen says the tab is open, otherwise its Hatena placeholder.
		selfLayoutController.Find("BottomButtons/BottomButton_2_Hatena").SetActive(IsBottomOpen(2) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_2").SetActive(IsBottomOpen(2) == true);

		selfLayoutController.Find("BottomButtons/BottomButton_3_Hatena").SetActive(IsBottomOpen(3) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_3").SetActive(IsBottomOpen(3) == true);

		selfLayoutController.Find("BottomButtons/BottomButton_4_Hatena").SetActive(IsBottomOpen(4) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_4").SetActive(IsBottomOpen(4) == true);

		selfLayoutController.Find("BottomButtons/BottomButton_5_Hatena").SetActive(IsBottomOpen(5) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_5").SetActive(IsBottomOpen(5) == true);

		selfLayoutController.Find("BottomButtons/BottomButton_6_Hatena").SetActive(IsBottomOpen(6) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_6").SetActive(IsBottomOpen(6) == true);

		selfLayoutController.Find("BottomButtons/BottomButton_7_Hatena").SetActive(IsBottomOpen(7) == false);
		selfLayoutController.Find("BottomButtons/BottomButton_7").SetActive(IsBottomOpen(7) == true);

		if( flag ){
			selfLayoutController.Show("BottomButtons");

			// BottomButton_4は体力があるかどうかのチェックが必要だから特別扱い
			UpdateRaidBossStamina();

		}else{
			selfLayoutController.Hide("BottomButtons");
		}

		// Tab 7's badge is shown whenever Notice reports notices not yet viewed, whether or not
		// the bar is shown.
		selfLayoutController.Find("BottomButtons/BottomButton_7/Bottom_NumberBase").SetActive(Notice.IsYetViewNotice());


		// ついでにレイドボスショップ専用なのでここに記述
		UpdatePropertyCount();

	}

	/// <summary>
	/// Tabs 1, 7 and any number not listed are always open. Once the bottom menu flag is set, every
	/// tab is open.
	/// </summary>
	// Raid is bottom tab 4; Banner belongs to no tab, so no tab rule holds it back.
	public enum BottomType { Banner = 0, Raid = 4 }
	/// <summary>
	/// Casts to the tab number: Raid checks tab 4, and Banner maps to 0, which hits no case and is
	/// open.
	/// </summary>
	public static bool IsBottomOpen(BottomType type){ return IsBottomOpen((int)type); }

	public static bool IsBottomOpen(int tabNumber){

		// The global bottom menu flag overrides every per-tab rule below.
		if(UserData.IsBottomMenuOpen()){ return true; }

		int tab = tabNumber;
		switch(tab)
		{
		// Tab 2 opens after the PowerUpOpen tutorial or at farm level 3; for example, level 3 with
		// no tutorial seen gives open.
		case 2:
			if(UserData.IsTutorialViewed("PowerUpOpen") ){ return true; }

			if( UserData.Farm_GetFarmLevel() >= 3 ){ return true; }

			return false;
		case 3:
			return UserData.IsTutorialViewed("BattleOpen");
		// Tabs 4 and 5 both depend on the same trainFingerOut tutorial.
		case 4:
			return UserData.IsTutorialViewed("trainFingerOut");
		case 5:
			return UserData.IsTutorialViewed("trainFingerOut");
		// Tab 6 opens after the ShopOpen tutorial or at farm level 4, so a level 3 farm without
		// that tutorial keeps it closed.
		case 6:
			if(UserData.IsTutorialViewed("ShopOpen") ){ return true; }

			if( UserData.Farm_GetFarmLevel() >= 4 ){ return true; }
			
			return false;
		}
		return true;
	}

	/// <summary>
	/// ファームレベルのデータを更新する。実際にデータを読み込む
	/// </summary>
	public static void UpdateFarmLevelData(bool meterZeroFlag = false)
	{

		// Cached for the animation callbacks, which read nextLevelUpExp and enableLevelUp from it.
		farmLevelData = FarmSetting.GetRealFarmLevelData( UserData.Farm_GetFarmLevel() );

		levelCountNumber.SetNumber(UserData.Farm_GetFarmLevel());

		if(meterZeroFlag)
		{
			// With meterZeroFlag the label shows zero experience however much UserData holds; the
			// animation uses this after a level-up.
			expLabel.text = "0" + " / ";
		}else{
			expLabel.text = "" + string.Format("{0:#,0}", UserData.Farm_GetFarmLevelExp() ) + " / ";
		}

		if( farmLevelData.enableLevelUp )
		{
			expLabel.text += "" + string.Format("{0:#,0}", farmLevelData.nextLevelUpExp);
			
			// The meter's x scale is one minus the filled fraction: 300 of 1,000 experience gives
			// 0.7, and experience past the threshold goes negative and is clamped to 0.
			float expMeterValue =  1 - (float)UserData.Farm_GetFarmLevelExp()  / (float)farmLevelData.nextLevelUpExp;
			// meterZeroFlag forces scale 0, the same value as experience reaching the threshold.
			if( expMeterValue < 0 || meterZeroFlag ) expMeterValue = 0;


			expMeterTF.localScale = new Vector3( expMeterValue, 1.1f , 1 );

			farmLevelMaxObject.SetActive(false);

		}else{
			// levelがMAX以上なら
			expLabel.text = "[ff6363]MAX";
			// At max level the meter sits at 0 and the MAX object replaces the level number.
			expMeterTF.localScale = new Vector3( 0, 1.1f , 1 );

			levelCountNumber.gameObject.SetActive(false);
			farmLevelMaxObject.SetActive(true);
		}

		// Snapshot that UpdateFarmLevelDataAnimation uses as its starting point, so it must match
		// what the header is showing now.
		nowFarmLevel = UserData.Farm_GetFarmLevel();
		
		if(meterZeroFlag)
		{
			nowExp = 0;
		}else{
			nowExp = UserData.Farm_GetFarmLevelExp();
		}
		nowNextLevelExp = farmLevelData.nextLevelUpExp;

	}

	/// <summary>
	/// Level, experience and next-level threshold as last drawn by UpdateFarmLevelData.
	/// </summary>
	private static int nowFarmLevel;
	private static int nowExp;
	private static int nowNextLevelExp;

	/// <summary>
	/// ファームレベルのデータを更新する。アニメーション付き
	/// </summary>
	public static void UpdateFarmLevelDataAnimation()
	{
		// Same level: animates the label and meter from the last drawn experience to the current
		// value, then redraws exactly.
		if( nowFarmLevel == UserData.Farm_GetFarmLevel() )
		{
		
			// Both branches use the same animation name, so each level-up step is registered under
			// that name.
			animator.Add("UpdateFarmLevelDataAnimation_Bar",1,0.1f, nowExp, UserData.Farm_GetFarmLevelExp(), Animator.Animation.Linear,
			             ()=>{
				// start
			},()=>{
				// end
			},
				(r)=>{
				// update
				expLabel.text = "" + string.Format("{0:#,0}", (int)r ) + " / ";
				if( farmLevelData.enableLevelUp )
				{
					expLabel.text += "" + string.Format("{0:#,0}", farmLevelData.nextLevelUpExp);
					float expMeterValue =  1 - (float)r  / (float)farmLevelData.nextLevelUpExp;
					if( expMeterValue < 0  ) expMeterValue = 0;

					expMeterTF.localScale = new Vector3( expMeterValue , 1.1f , 1 );

				}else{
					// levelがMAX以上なら
					expLabel.text = "[ff6363]MAX";
					expMeterTF.localScale = new Vector3( 0, 1.1f , 1 );
				}

			},
			()=>{
				// fin
				UpdateFarmLevelData(false);


			});


		}else{
			
			// Level changed: first fills the old level's bar from nowExp up to nowNextLevelExp.
			// farmLevelData still holds the old level here, because only the fin callback reloads
			// it.
			animator.Add("UpdateFarmLevelDataAnimation_Bar",1,0.1f, nowExp, nowNextLevelExp, Animator.Animation.Linear,
			             ()=>{
				
				// start
			},()=>{
				// end

			},
				(r)=>{
				// update
				expLabel.text = "" + string.Format("{0:#,0}", (int)r ) + " / ";

				expLabel.text += "" + string.Format("{0:#,0}", farmLevelData.nextLevelUpExp);
				
				float expMeterValue =  1 - (float)r  / (float)farmLevelData.nextLevelUpExp;
				if( expMeterValue < 0  ) expMeterValue = 0;
				
				expMeterTF.localScale = new Vector3( expMeterValue , 1.1f , 1 );
				
			},
			()=>{
				// fin

				// 上がったので、最初からやり直し。
				UpdateFarmLevelData(true);

				// UpdateFarmLevelData(true) has moved the snapshot one level up with zero
				// experience, so this call repeats until nowFarmLevel matches UserData. Two levels
				// gained gives two fills, then one final partial bar.
				UpdateFarmLevelDataAnimation();

			});

		}


	}
	
	private static void UpdateRaidBossStamina()
	{
		// Rewritten on each header refresh and whenever the tab bar is shown.
		raidBossStaminaUL.text = "" + RaidBoss.GetCurrentStamina();
	}

	public static void UpdatePropertyCount()
	{
		// Until the overseas property settings exist, the badge is left exactly as it was.
		if( PropertySetting.overseasPropertySetting == null)
		{
			return;
		}

		long activePropertyCount = Property.GetBuyablePropertCount();
		if(activePropertyCount == 0){
			buyablePropertyCountGO.SetActive(false);

		}else{
			// The badge number is capped at 99, so 150 buyable properties shows 99; zero hides the
			// badge entirely.
			buyablePropertyCountUL.text = "" + (activePropertyCount <= 99 ? activePropertyCount : 99);
			buyablePropertyCountGO.SetActive(true);


		}
	}

	/// <summary>
	/// Hiding both error popups first means a retry that starts a new request swaps the error for
	/// the connecting indicator.
	/// </summary>
	public static void ViewConnecting(){
		selfLayoutController.Hide("ServerError");
		selfLayoutController.Hide("NoRetryServerError");
		selfLayoutController.Show("Connecting");
	}

	public static void HideConnecting(){
		selfLayoutController.Hide("Connecting");
	}

	/// <summary>
	/// isServerErrorPopup lets other code know a retryable error popup is open; HideServerError and
	/// OnActiveLayout clear it.
	/// </summary>
	public static void ViewServerError(){
		isServerErrorPopup = true;
		selfLayoutController.Hide("Connecting");
		selfLayoutController.Show("ServerError");
	}

	public static void HideServerError(){
		isServerErrorPopup = false;
		selfLayoutController.Hide("ServerError");
	}

	/// <summary>
	/// This popup leaves isServerErrorPopup unchanged.
	/// </summary>
	public static void ViewNoRetryServerError(){
		selfLayoutController.Hide("Connecting");
		selfLayoutController.Show("NoRetryServerError");
	}

	public static void HideNoRetryServerError(){
		selfLayoutController.Hide("NoRetryServerError");
	}

	/// <summary>
	/// ダイヤ不足のポップアップ表示
	/// </summary>
	public static void ViewDiaTarinaiPopup()
	{
		selfLayoutController.Find("DiaTarinai").SetActive(true);

		// Handlers are bound again on each call, because the popup's buttons get no setup
		// elsewhere.
		GameObject bg = selfLayoutController.Find("DiaTarinai/Alpha/Small/PopUp_Peke");
		ClickEvent.SetOnClickEvent(bg,()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			selfLayoutController.Find("DiaTarinai").SetActive(false);
		},UIButtonMessage.Trigger.OnClick);

		GameObject shopButton = selfLayoutController.Find("DiaTarinai/Alpha/Contents/Button_DiaBuy");
		ClickEvent.SetOnClickEvent(shopButton, ()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// The buy button goes straight to the shop's purchase layout and then closes the
			// popup.
			Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
			selfLayoutController.Find("DiaTarinai").SetActive(false);
		}, UIButtonMessage.Trigger.OnClick);
	}
	public static void ViewMedalTarinaiPopup()
	{
		selfLayoutController.Find("MedalTarinai").SetActive(true);
		
		GameObject bg = selfLayoutController.Find("MedalTarinai/Alpha/Small/PopUp_Peke");
		ClickEvent.SetOnClickEvent(bg,()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			selfLayoutController.Find("MedalTarinai").SetActive(false);
		},UIButtonMessage.Trigger.OnClick);
	}
	public static void ViewGoldTarinaiPopup()
	{
		selfLayoutController.Find("GoldTarinai").SetActive(true);
		
		GameObject bg = selfLayoutController.Find("GoldTarinai/Alpha/Small/PopUp_Peke");
		ClickEvent.SetOnClickEvent(bg,()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			selfLayoutController.Find("GoldTarinai").SetActive(false);
		},UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// Bounces the food icon from scale 150 down to its resting 100, cancelling any bounce already
	/// running so repeated pickups restart it.
	/// </summary>
	public static void MeatIconPoyon(int countUpStart = 0, int countUpEnd = 0)
	{
		animator.Cancel("MeatIconPoyon");
		Sound.PlaySE_GetFood();
		animator.Add("MeatIconPoyon",0.4f,0f,150,100,Animator.Animation.Linear,null,null,(r)=>{MeatIconTF.localScale = new Vector3(r,r,r);}
			, ()=>{});
		// A start of zero skips the count-up. Otherwise the display jumps to start + 1 and counts
		// to the end value; for example 10 to 15 shows 11 through 15.
		if( countUpStart != 0 )
		{
			meatCountNumber.SetNumber(countUpStart + 1);
			
			animator.Add("MeatIconCount", 0.5f, 0, countUpStart +1 , countUpEnd, Animator.Animation.Linear, null, null,(r)=>{meatCountNumber.SetNumber((int)r);}, null);
						
		}

	}


	public static bool OpenDownLoadErrorFlah;
	public static bool OpenCheatDeviceErrorFlah;
	/// <summary>
	/// The flag keeps the screen alive across reactivation: OnActiveLayout calls this again while
	/// it is set, and only Initialize clears it.
	/// </summary>
	public static void OpenDownLoadError(){

		OpenDownLoadErrorFlah = true;

		GameObject downLoadButton = selfLayoutController.Find("DownLoadError/Alpha/Contents/ButtonBack");
		ClickEvent.SetOnClickEvent(downLoadButton, ()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ReInitialize();
		}, UIButtonMessage.Trigger.OnClick);

		selfLayoutController.Show("DownLoadError");

	}
	public static void OpenCheatDeviceError(){

		OpenCheatDeviceErrorFlah = true;
		
		GameObject closeButton = selfLayoutController.Find("CeatDevice/Alpha/Contents/ButtonBack");
		ClickEvent.SetOnClickEvent(closeButton, ()=>{
			// The only way out of this screen is quitting the application.
			Application.Quit();
		}, UIButtonMessage.Trigger.OnClick);
		
		selfLayoutController.Show("CeatDevice");
		
	}

	/// <summary>
	/// ライトを当てる。PositonX,Yはキャラクターの位置でなく、ファイルのポジションを指定する。
	/// </summary>
	public static void SpotLightOn(float positionX, float positionY)
	{
		// The coordinates are used as the local position of the light sprite. It starts fully
		// transparent and fades to alpha 0.5.
		spotLightSR.transform.localPosition = new Vector3(positionX,positionY, 0 );
		spotLightSR.color = new Color(1,1,1,0);
		spotLightSR.gameObject.SetActive(true);

		animator.Add("SpotLight",0.5f,0,0,0.5f,Easing.Linear, null, null, (r)=>{spotLightSR.color = new Color(1,1,1,r);}, null);
	}

	public static void SpotLightOff()
	{
		// Fades from 0.5 to 0 and deactivates the sprite when the fade ends, so it stops drawing.
		animator.Add("SpotLight",0.2f,0,0.5f,0f,Easing.Linear,null, null, 
		             (r)=>{spotLightSR.color = new Color(1,1,1,r);}, ()=>{ spotLightSR.gameObject.SetActive(false); });	
	}

	public static void GoNextScene(string nextScene, string nextLayout)
	{
		// A pending goNextAction wins over the scene arguments and is cleared after it runs, so it
		// fires at most once.
		if( goNextAction != null ){
			goNextAction();
			goNextAction = null;

		}else if( nextLayout == string.Empty ){
			Control.ChangeScene(nextScene, string.Empty, false);
		}else{
			Control.ChangeScene(nextScene, nextLayout, false);
		}
	}
}
