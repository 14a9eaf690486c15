/*
 * Sets up and drives the farm screen: it wires scene objects and static controller references,
 * shows startup popups in a fixed order, lets the player pinch-zoom and drag the farm, and routes
 * button taps to other scenes. Initialize queues ordered setup steps in stepInitialize and binds
 * click handlers. OnActiveLayout starts the server login, and AfterLogin finishes the screen once
 * login and the weekly pass download complete. Loop then runs every frame and handles popups,
 * zoom, scroll bounds and timers. Many collaborators read the static fields set here, so
 * Initialize must run before any static helper such as SetFrontUI.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using System.Collections.Generic;
using Debug = com.dornetro.unityLibraries.L2.Debug;
using SystemInfo = com.dornetro.unityLibraries.L2.SystemInfo;
using Time = com.dornetro.unityLibraries.L2.LGS.Time;
using Input = UnityEngine.Input;

public class Layout_Farm : L2_LayoutController {
	
	/// <summary>
	/// Set in Initialize; SetFrontUI and SetFrontUIActive reach the scene through it, so they must
	/// not be called before Initialize has run.
	/// </summary>
	public static Layout_Farm self;
	public static UIDragScrollView uIDragScrollView;

	public static FarmManager farmManager;

	public static MainShopController mainShopController;

	public static WalkCatManager walkCatManager;

	public static FlyingCoinController flyingCoinController;
	public static FlyingCoinKirakiraController flyingCoinKirakiraController;
	public static FlyingFoodController flyingFoodController;

	public static TrainController trainController;

	public static CoinComboController coinComboController;

	public static ScatterTambourineController scatterTambourineController;
	public static FlyingTambourineController flyingTambourineController;

	public static StreetStallCatController streetStallCatController;

	public static ParadeController paradeController;

	public static FarmSetting.FarmLevelDataBase farmLevelSetting;

	public bool isBalloonCat = false;

	/// <summary>
	/// Loop runs pinch zoom and scroll bound checks only while this is true. It is static, so a
	/// value set from anywhere stays in force for every later frame.
	/// </summary>
	public static bool pinchInOutFlag = true;

	public static Transform scrollTF;
	public static Transform sizerTF;

	private static ImageNumber debugFPS;
	private static ImageNumber debugZoomSize;
	public static ImageNumber debugCatCount;
	public static ImageNumber debugDashCatCount;
	
	/// <summary>
	/// Set to true in AfterLogin once the gacha button has been bound. SetFrontUI reads it to
	/// decide whether the default mode shows that button. Being static, it keeps its value for as
	/// long as the process runs.
	/// </summary>
	private static bool enableGachaBanner = false;

	/// <summary>
	/// Raised in OnActiveLayout when the post-tutorial start count mod 3 is 1. PopupControl shows a
	/// promotion popup only while this is true and the viewed flag below is still false.
	/// </summary>
	public static bool viewExCharaCampaignPopup = false;
	
	/// <summary>
	/// Once PopupControl has shown a promotion popup this stays true, so at most one promotion
	/// popup appears per process.
	/// </summary>
	public static bool viewExCharaCampaignPopupViewed = false;

	/// <summary>
	/// Copied from UserData in OnActiveLayout. PopupControl uses it to choose which promotion popup
	/// to open.
	/// </summary>
	private static int gameStartCount = 0;

	/// <summary>
	/// Anything done directly here runs at once, while the blocks added to stepInitialize run in
	/// the order they were added. Click handlers bound here read static fields such as
	/// paradeController only when tapped, so those fields can be filled by a later step.
	/// </summary>
	public override void Initialize () {
		isFirstLayout = true;
		self = this;

		// Caches the settings for the current farm level at setup time. The cached value does not
		// follow later level changes unless it is assigned again.
		farmLevelSetting = FarmSetting.GetRealFarmLevelData(UserData.Farm_GetFarmLevel());

		uiScrollView = Find("Scroll").GetComponent<UIScrollView>();
		scrollUIPanel = Find("Scroll").GetComponent<UIPanel>();

		dummySprite = FindUISprite("Scroll/Sizer/Ground/ScrollFlic/Dummy");
		uIDragScrollView = dummySprite.GetComponent<UIDragScrollView>();
		sizerTF = FindTransform("Scroll/Sizer");
		scrollTF = FindTransform("Scroll");

		// First step: plants are set up before the walking cats and the other controllers in the
		// next step.
		stepInitialize.Add(delegate () {
			Find("Scroll/Sizer/Plant").GetComponent<PlantAwaker>().Initialize();
		});

		stepInitialize.Add(delegate () {
			Find("Scroll/Sizer/WalkCat/WalkCatBase").GetComponent<WalkCatController>().Initialize();

			// Fixes the flight target shared by all flying coins to the coin-combo position,
			// before the coin controller is initialized.
			FlyingCoinController.globalTargetPosition = FindTransform("FrontUI/CoinCombo").localPosition;

			flyingCoinController = Find("FlyingCoin/CoinBase").GetComponent<FlyingCoinController>();
			// The controller is initialized with 500. Its meaning belongs to FlyingCoinController
			// and is not shown here.
			flyingCoinController.Initialize(500);

			flyingCoinKirakiraController = Find("FlyingCoin/KirakiraBase").GetComponent<FlyingCoinKirakiraController>();
			flyingCoinKirakiraController.Initialize();
			
			mainShopController = Find("Scroll/Sizer/MainShop").GetComponent<MainShopController>();

			trainController = Find("Scroll/Sizer/Train").GetComponent<TrainController>();
			trainController.Initialize();

			farmManager = Find("FarmManager").GetComponent<FarmManager>();
			farmManager.Initialize();

			walkCatManager = Find("Scroll/Sizer/WalkCat").GetComponent<WalkCatManager>();
			walkCatManager.Initialize();

			coinComboController = Find("FrontUI/CoinCombo").GetComponent<CoinComboController>();
			coinComboController.Initialize();

			scatterTambourineController = Find( "Scroll/Sizer/Tambourine/ScatterTambourine/ScatterTambourineBase" ).GetComponent<ScatterTambourineController>();
			scatterTambourineController.Initialize( 50, false );
			
			flyingTambourineController = Find( "FlyingTambourine/FlyingTambourineBase" ).GetComponent<FlyingTambourineController>();
			flyingTambourineController.Initialize();

			paradeController = Find("Scroll/Sizer/Parade").GetComponent<ParadeController>();

			ItemBonusCat.prefabParent = FindTransform("Scroll/Sizer/ItemBonusCatPrefabParent");

			streetStallCatController = Find("Scroll/Sizer/StreetStall/StreetStallCatBase").GetComponent<StreetStallCatController>();

		
			WalkCatFukidashiController.Initialize();
		});
		
		stepInitialize.Add(delegate () {

			// A leftover station image from an earlier setup is removed first, so at most one
			// image sits under ImagePrefab at any time.
			if (FindTransform("Scroll/Sizer/Station/ImagePrefab").childCount != 0) {
				GameObject.Destroy(FindTransform("Scroll/Sizer/Station/ImagePrefab").GetChild(0).gameObject);
			}
			// Station level 0 builds no image and leaves StationController uninitialized, which
			// matches the station tap handler doing nothing at level 0.
			if (UserData.Farm_GetStationLevel() != 0) {
				// The prefab name comes from the level; level 2, for example, loads
				// "Station2Image".
				GameObject immobilityObject = (GameObject)GameObject.Instantiate(Asset.Load("Station" + UserData.Farm_GetStationLevel() + "Image", typeof(GameObject)) as GameObject);
				Transform immobilityTransform = immobilityObject.transform;
				immobilityTransform.parent = FindTransform("Scroll/Sizer/Station/ImagePrefab");
				immobilityTransform.localScale = new Vector3(1, 1, 1);
				// Assigning transform.parent keeps the world position, so the local scale and
				// position are reset afterwards, with the position copied from the prefab asset
				// itself.
				immobilityTransform.localPosition = (Asset.Load("Station" + UserData.Farm_GetStationLevel() + "Image", typeof(GameObject)) as GameObject).transform.localPosition;
				Find("Scroll/Sizer/Station").GetComponent<StationController>().Initialize(immobilityTransform);
			}
		});
		
		stepInitialize.Add(delegate () {

			debugFPS = Find("FrontUI/Debug/FPS").GetComponent<ImageNumber>();
			debugFPS.Initialize(Asset.LoadAllSprite("CommonSprite"));

			debugZoomSize = Find("FrontUI/Debug/ZoomSize").GetComponent<ImageNumber>();
			debugZoomSize.Initialize(Asset.LoadAllSprite("CommonSprite"));

			debugCatCount = Find("FrontUI/Debug/CatCount").GetComponent<ImageNumber>();
			debugCatCount.Initialize(Asset.LoadAllSprite("CommonSprite"));

			debugDashCatCount = Find("FrontUI/Debug/DashCatCount").GetComponent<ImageNumber>();
			debugDashCatCount.Initialize(Asset.LoadAllSprite("CommonSprite"));

			// The debug widgets are always initialized, but the whole debug panel is hidden unless
			// debug mode is on. Their click handlers are bound either way.
			if (!Debug.isEnableDebug) {
				Hide("FrontUI/Debug");
			}

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/Story"), delegate () {
				string id = "test";
				StoryController.SetStoryReady( id, delegate () {});
			}, UIButtonMessage.Trigger.OnClick );

			// Refills the two debug label columns together. Each row of category names lines up
			// with one gold log count in the second label.
			System.Action logReload = delegate () {
				FindUILabel("FrontUI/Debug/GoldLogDetail/White/Label").text =
					"まんぷく食堂   \n"+
					"施設           \n"+
					"通行猫         \n"+
					"農作物         \n"+
					"キノコたけのこ \n"+
					"落ちてる札束   \n"+
					"電車           \n"+
					"食材ボーナス   \n"+
					"牧場LVUP       \n";
				
				// The "{0:#,0}" format adds thousands separators, so a count of 1234567 shows as
				// "1,234,567" and 0 shows as "0".
				FindUILabel("FrontUI/Debug/GoldLogDetail/White/Label2").text =
					string.Format("{0:#,0}", UserData.GetGoldLogCount("MainShop")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("Shop")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("WalkCat")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("Plant")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("BigMushroom")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("WildBill")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("Train")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("foodBonus")) + "\n" + 
					string.Format("{0:#,0}", UserData.GetGoldLogCount("farmLevelUpBonus")) + "\n";
			};
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/GoldLog"), delegate () {
				logReload();
					Find("FrontUI/Debug/GoldLogDetail").SetActive( !Find("FrontUI/Debug/GoldLogDetail").activeSelf );
			}, UIButtonMessage.Trigger.OnClick );
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/GoldLogDetail/Reload"), delegate () {
				logReload();
			}, UIButtonMessage.Trigger.OnClick );

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/ExpGet"), delegate () {
				UserData.Farm_SetFarmLevelExp(UserData.Farm_GetFarmLevelExp() + 30);
				GlobalLayoutController.UpdateFarmLevelData();
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/ExpGet3000"), delegate () {
				UserData.Farm_SetFarmLevelExp(UserData.Farm_GetFarmLevelExp() + 3000);
				GlobalLayoutController.UpdateFarmLevelData();
			}, UIButtonMessage.Trigger.OnClick );

			// From farm level 44 upward the blue experience value is filled to the next level-up
			// amount; below that the normal experience value is. Either way the header is
			// refreshed afterwards.
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/ExpGetMax"), delegate () {
				FarmSetting.FarmLevelDataBase dataBase = FarmSetting.GetRealFarmLevelData(UserData.Farm_GetFarmLevel());
				if (UserData.Farm_GetFarmLevel() >= 44) {
					UserData.Farm_SetFarmLevelExpBlue(dataBase.nextLevelUpExp);
				} else {
					UserData.Farm_SetFarmLevelExp(dataBase.nextLevelUpExp);
				}
				GlobalLayoutController.UpdateFarmLevelData();
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/LevelUpBonus"), delegate () {
				Prize.PrizeSettingBase prize = new Prize.PrizeSettingBase();
					prize.type = "medal";
					prize.value = "50";
				FarmLevelUpBonusSpriteController.SetWindow( prize, delegate () {
					UnityEngine.Debug.Log("うんこ");
				} );
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/LevelUp"), delegate () {
				if (FarmSetting.IsFarmLevelUp()) {
					Popup_FarmLevelUpController.SetPopup();
					L2_LayoutController.GetLayout("Layout_Farm").GetComponent<Layout_Farm>().BuyableCountCheck();
				}
				GlobalLayoutController.UpdateFarmLevelDataAnimation();
			}, UIButtonMessage.Trigger.OnClick );

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/1Turn"), delegate () {
				DebugHelper.Progress1Turn();
				Control.ChangeScene( "FarmScene", string.Empty, true );
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/TestButton"), delegate () {
				Texture2D texture = Resources.Load("Scenes/FarmScene/Image/Ground/FarmBackgroundSprites", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/Ground/FarmBackgroundSprites2", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/Ground/GroundImage", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/BigMashroom/BigMushroomSprite_1", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/UI/FarmUITexture", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/UI/FarmUITexture2", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/UI/FarmUITexture3", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/UI/FarmUITexture4", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
				texture = Resources.Load("Scenes/FarmScene/Image/UI/FarmUITexture5", typeof(Texture2D)) as Texture2D;
				Resources.UnloadAsset(texture);
			}, UIButtonMessage.Trigger.OnClick );

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/Dash"), delegate () {
				List<ItemBonusCat.BonusData> itemList = new List<ItemBonusCat.BonusData>();
				itemList.Add(new ItemBonusCat.BonusData
				{
					itemId = 1,
					bonusNumber = 1
				});
				itemList.Add(new ItemBonusCat.BonusData
				{
					itemId = 2,
					bonusNumber = 1
				});
				itemList.Add(new ItemBonusCat.BonusData
				{
					itemId = 1,
					bonusNumber = 1
				});
				ItemBonusCat.bonusItem = itemList;
				ItemBonusFullScreenController.SetWindow();
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/Parade_0.1"), delegate () {
				ParadeController.paradeSpeed = 0.001f;
			}, UIButtonMessage.Trigger.OnClick );

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/Parade_10"), delegate () {
				ParadeController.paradeSpeed = 10.0f;
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/RotenCatAppear"), delegate () {
				BalloonManager.Finish();
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/RotenCatStart"), delegate () {
				Popup_NewOverseasArea.OpenPopup("Nyamingamu_1");
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/RaidBoss2"), delegate () {
				Control.ChangeScene("RaidBoss2Scene");
			}, UIButtonMessage.Trigger.OnClick );

			ClickEvent.SetOnClickEvent( Find("FrontUI/Debug/Parade"), delegate () {
				Hide("Scroll/Sizer/Ground/Load/Bridge1");
				Hide("Scroll/Sizer/Ground/Load/Bridge1_2");
				Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().StartParade(this,delegate() {
					Show("Scroll/Sizer/Ground/Load/Bridge1");
					Show("Scroll/Sizer/Ground/Load/Bridge1_2");
				});
			}, UIButtonMessage.Trigger.OnClick );

			// maxZoom is the smallest scale the sizer may take; PinchInOut never shrinks below it.
			maxZoom = MachineSpec.GetMaxZoomSize();

			// newScale is static and starts at -1, so the first setup uses maxZoom. A later setup
			// reuses the last pinch scale.
			if (newScale < 0) {
				newScale = maxZoom;
			}
			Find("Scroll/Sizer").transform.localScale = new Vector3(newScale, newScale, newScale);
			// Position and clip offset are negated pairs. At scale 0.5, for example, the scroll
			// sits at (235, -380) and the clip offset at (-235, 380).
			Find("Scroll").transform.localPosition = new Vector3(470 * newScale, -760 * newScale, 0);
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(-470 * newScale, 760 * newScale, 0);

			debugZoomSize.SetNumber((int)(Find("Scroll/Sizer").transform.localScale.x * 100));
		});

		// Runs BuyableCountCheck before the shop badge can be seen. It also loads the comment
		// controller's parent, base object and sprite manager, and binds the balloon buttons that
		// hand control to BalloonManager.
		stepInitialize.Add(delegate () {
			BuyableCountCheck();

			NiconicoCommentController.parentTF = FindTransform("NiconicoComment");
			NiconicoCommentController.baseObject = Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentBase") as GameObject;
			NiconicoCommentController.spriteManager = (Resources.Load("Scenes/FarmScene/Image/NiconicoComment/NiconicoCommentTexture_Prefab") as GameObject).GetComponent<SpriteManager>();

			flyingFoodController = Find("FlyingFood/FoodBase").GetComponent<FlyingFoodController>();
			flyingFoodController.Initialize();
			
			ClickEvent.SetOnClickEvent(Find("FrontUI/BalloonReady"),delegate() {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				BalloonManager.Click();
			},  UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("FrontUI/BalloonFinish"),delegate() {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				BalloonManager.Finish();
			},  UIButtonMessage.Trigger.OnClick);

		});
		
		// These handlers are bound to the tutorial popup layouts from outside this layout, so
		// those layouts must already exist when Initialize runs.
		ClickEvent.SetOnClickEvent(
			L2_LayoutController.GetLayout("Popup_Tutorial").Find("Alpha/Contents/Popup_ButtonClose"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				L2_LayoutController.GetLayout("Popup_Tutorial").GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick
		);

		ClickEvent.SetOnClickEvent(
			L2_LayoutController.GetLayout("Popup_Tutorial2").Find("Alpha/Contents/Popup_ButtonClose"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				L2_LayoutController.GetLayout("Popup_Tutorial2").GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick
		);
		
		// Every scene-changing button follows this pattern: with no parade running it changes
		// scene at once. During a parade it stores the target in
		// GlobalLayoutController.goNextScene and goNextLayout and opens Popup_Parade, whose OK
		// button (bound below) goes there.
		ClickEvent.SetOnClickEvent(
			Find("FrontUI/PresentBox/Animation/PresentBox"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				if (!paradeController.inited) {
					Control.ChangeScene("FarmUIScene","Layout_PresentBox");
				} else {
					GlobalLayoutController.goNextScene = "FarmUIScene";
					GlobalLayoutController.goNextLayout = "Layout_PresentBox";
					L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
				}
			}, UIButtonMessage.Trigger.OnClick
		);
		
		ClickEvent.SetOnClickEvent(
			Find("Scroll/Sizer/Station/ClickTarget"),
			delegate () {
				if (UserData.Farm_GetStationLevel() == 0) {
					return;
				}
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				if (!paradeController.inited) {
					Control.ChangeScene("FarmUIScene","Layout_TrainDetail");
				} else {
					GlobalLayoutController.goNextScene = "FarmUIScene";
					GlobalLayoutController.goNextLayout = "Layout_TrainDetail";
					L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
				}
			}, UIButtonMessage.Trigger.OnClick
		);
		
		ClickEvent.SetOnClickEvent(
			Find("FrontUI/FarmShop/Button_FarmShop"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				if (!paradeController.inited) {
					Control.ChangeScene("ShopScene","Layout_FarmShop");
				} else {
					GlobalLayoutController.goNextScene = "ShopScene";
					GlobalLayoutController.goNextLayout = "Layout_FarmShop";
					L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
				}
			}, UIButtonMessage.Trigger.OnClick
		);

		// The two attendant slots are filled straight away, not in a queued step, so they are set
		// before any queued step runs.
		TrainController.attendantCatController[0] = Find("Scroll/Sizer/Attendant/A").GetComponent<AttendantCatController>();
		TrainController.attendantCatController[1] = Find("Scroll/Sizer/Attendant/B").GetComponent<AttendantCatController>();

		stepInitialize.Add(delegate () {
			KurofuneCheck();
		});

		ClickEvent.SetOnClickEvent(
			Find("FrontUI/Tweet/Tweet_Fukidashi"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				L2_LayoutController.GetLayout("Popup_Tweet").GetComponent<PopupController>().OpenPopup();
			}, UIButtonMessage.Trigger.OnClick
		);

		ClickEvent.SetOnClickEvent(
			L2_LayoutController.GetLayout("Popup_Tweet").Find("Alpha/Contents/TweetPopup_ButtonTweet"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				Find("FrontUI/Tweet").GetComponent<TweetController>().SetTweetText();
				L2_LayoutController.GetLayout("Popup_Tweet").GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick
		);

		ClickEvent.SetOnClickEvent(
			Find("FrontUI/Tweet/ButtonCatDash"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_cat",typeof(AudioClip)) as AudioClip,1.0f);
				// The dash button makes every walking cat dash and then clears the dash status, so
				// the TweetController can switch which bonus button it shows.
				walkCatManager.ForceDashAllCat();
				UserData.SetCatDashStatus(false);
				Find("FrontUI/Tweet").GetComponent<TweetController>().ShowBonusButton();
			}, UIButtonMessage.Trigger.OnClick
		);

		ClickEvent.SetOnClickEvent(
			Find("FrontUI/Tweet/ButtonMedalGet"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_cat",typeof(AudioClip)) as AudioClip,1.0f);
				UserData.UpMedalCount(5);
				UserData.SetMedalStatus(false);
				Find("FrontUI/Tweet").GetComponent<TweetController>().ShowBonusButton();
				NiconicoCommentController.SetNewComment(26);
			}, UIButtonMessage.Trigger.OnClick
		);
		
		// Confirms the leave-during-parade prompt by reading the destination stored by whichever
		// button opened it, then closes the popup.
		ClickEvent.SetOnClickEvent(
			L2_LayoutController.GetLayout("Popup_Parade").Find("Alpha/Contents/ButtonOK"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				GlobalLayoutController.GoNextScene(GlobalLayoutController.goNextScene,GlobalLayoutController.goNextLayout);
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick
		);
		
		ClickEvent.SetOnClickEvent(
			L2_LayoutController.GetLayout("Popup_Parade").Find("Alpha/Contents/ButtonClose"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().ClosePopup();
			}, UIButtonMessage.Trigger.OnClick
		);
		
		ClickEvent.SetOnClickEvent(
			Find("FrontUI/DailyMission/PresentBox"),
			delegate () {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
				if (!L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited) {
					Control.ChangeScene("FarmUIScene","Layout_DailyMission");
				} else {
					GlobalLayoutController.goNextScene = "FarmUIScene";
					GlobalLayoutController.goNextLayout = "Layout_DailyMission";
					L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
				}
			}, UIButtonMessage.Trigger.OnClick
		);
	}

	/// <summary>
	/// Hides the balloon and gacha front UI through SetFrontUI("Hide"), resets the header and
	/// sprite managers, and may start a parade. It ends by starting the login chain that leads to
	/// AfterLogin.
	/// </summary>
	public override void OnActiveLayout () {
		SetFrontUI("Hide");

		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		GlobalLayoutController.antiUpdateHeaderData = false;

		BalloonCatController.spriteManager = (Asset.Load("balloonCatSpritePrefab", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();
		ParadeController.spriteManager2 = (Asset.Load("ParadeTexture1Prefab", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();
		
		// A parade auto-starts only if all of these hold: the first tutorial is done, parades are
		// enabled, this boss's parade has not been watched, the player's team won, and no parade
		// is running. The enable flag is cleared and the watch flag stored before starting, so it
		// plays once.
		if (UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd") && ParadeController.isParadeEnable && !UserData.IsParadeWatchFlag(ParadeController.bossId) && ParadeController.selfTeam == ParadeController.winTeam && !paradeController.inited) {
			ParadeController.isParadeEnable = false;
			UserData.SetParadeWatchFlag(ParadeController.bossId, true);
			Hide("Scroll/Sizer/Ground/Load/Bridge1");
			Hide("Scroll/Sizer/Ground/Load/Bridge1_2");
			// The two bridge pieces stay hidden while the parade runs and come back in the
			// parade's finish callback.
			Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().StartParade(this,delegate() {
				Show("Scroll/Sizer/Ground/Load/Bridge1");
				Show("Scroll/Sizer/Ground/Load/Bridge1_2");
			});
		}

		// Chooses between the parade and farm background music based on whether the parade
		// controller has been initialized.
		if (!paradeController.inited) {
			Sound.PlayBGM_Farm();
		} else {
			Sound.PlayBGM((Asset.Load("Parade_BGM",typeof(AudioClip)) as AudioClip),true,0.5f);
		}
		
		// For start counts 1, 4, 7, 10 and so on, count mod 3 equals 1 and the promotion popup
		// flag is raised. A count of 3 gives 0 and leaves the flag as it was.
		if( UserData.IsBottomMenuOpen() || UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd")) {
			gameStartCount = UserData.GetGameStartAfterTutorialCount();
			if (gameStartCount % 3 == 1) {
				viewExCharaCampaignPopup = true;
			}
		}

		//通信開始
		Show("Scroll/Sizer/BlackOverFlow");
		// The present box stays hidden until AfterLogin knows the present count.
		Show("FrontUI");
		Hide("FrontUI/PresentBox");

		// AfterLogin runs only after both server steps report back: first the login, then the
		// weekly pass rest-day download.
		GlobalAction.ServerLogin(delegate () {
			WeeklyPass.DownLoadRestDayCount(delegate () {
				AfterLogin();
			});
		});
	}

	/// <summary>
	/// Finishes the screen with fresh server data. It sets the present badge, the big mushroom
	/// objects, the shops, the trees, tutorials, the zoom focus, bonus cats, campaign objects, the
	/// gacha button, balloon cats and daily missions.
	/// </summary>
	private void AfterLogin() {
		if (Prize.presentCount != 0) {
			FindUILabel("FrontUI/PresentBox/Animation/PresentBox_NumberBase/Label").text = "" + Prize.presentCount;
			Show("FrontUI/PresentBox");
		} else {
			Hide("FrontUI/PresentBox");
		}

		// The three big mushroom managers are initialized here, before TreeCheck, because
		// TreeCheck reads their isEnable to decide which trees to clear.
		Find("Scroll/Sizer/BigMashroom").GetComponent<BigMashroomManager>().Initialize(1);
		Find("Scroll/Sizer/BigMashroom/Cat").GetComponent<BigMushroomCatController>().Initialize("mushroom");
		Find("Scroll/Sizer/BigBambooShoot").GetComponent<BigMashroomManager>().Initialize(2);
		Find("Scroll/Sizer/BigBambooShoot/Cat").GetComponent<BigMushroomCatController>().Initialize("bamboo");
		Find("Scroll/Sizer/BigSerebuMashroom").GetComponent<BigMashroomManager>().Initialize(3);
		Find("Scroll/Sizer/BigSerebuMashroom/Cat").GetComponent<BigMushroomCatController>().Initialize("vip");

		mainShopController.Absence();
		mainShopController.Reset();
		farmManager.Reset();

		Find("Scroll/Sizer/Shop").GetComponent<ShopAwaker>().Initialize();

		// Must come after the mushroom manager initializations above.
		TreeCheck();

		
		// After the shop finger tutorial has been seen, the finger and spotlight point at the shop
		// until both the Wheat plant and the Pudding shop have been bought. The shop button itself
		// is shown in either case.
		if (UserData.IsTutorialViewed("FrontUI/FarmShop/TutrialFinger View")) {
			//猫草かパンケーキが購入されていない場合
			if (UserData.Farm_GetPlantLevel("Wheat",3) == 0 || UserData.Farm_GetShopLevel("Pudding") == 0) {
				Show("FrontUI/FarmShop/TutrialFinger");
				GlobalLayoutController.SpotLightOn(460,-300);
			}
			
			Show("FrontUI/FarmShop");
		} else {
			if (UserData.IsBottomMenuOpen()) {
				Show("FrontUI/FarmShop");
			} else {
				Hide("FrontUI/FarmShop");
			}
		}
		
		if (UserData.Farm_GetStationLevel() != 0 && !UserData.IsTutorialViewed("Tutorial_StationBuy_Viewed")) {
			TutorialManager.SetTutorialStart("StationBuy");
		}
		
		if (UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 1) || UserData.RaidBoss_IsClearSubStage(RaidBoss2.currentRaidBossId, 1, 1)) {
			if (!UserData.IsTutorialViewed("Tutorial_PropertyBuy_Viewed")) {
				TutorialManager.SetTutorialStart("PropertyBuy");
			}
		}
		
		// This tutorial starts once both the plant and the shop from the finger hint above are
		// owned.
		if (UserData.Farm_GetPlantLevel("Wheat",3) != 0 && UserData.Farm_GetShopLevel("Pudding") != 0 && !UserData.IsTutorialViewed("Tutorial_BuyPlantAfter_Start")) {
			TutorialManager.SetTutorialStart("BuyPlantAfter");
		}
		
		if (UserData.IsClearStage(1) && !UserData.IsTutorialViewed("Tutorial_MainShopTutorial_Start")) {
			TutorialManager.SetTutorialStart("MainShopTutorial");
		}
		
		// Each one-shot focus flag jumps the view to a set spot at the smallest zoom and then
		// clears itself, so the jump happens once. Here the position is (1560, -815) times the
		// zoom, with the clip offset negated.
		if (UserData.IsTutorialViewed("Scroll")) {
			maxZoom = MachineSpec.GetMaxZoomSize();
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer").transform.localScale = new Vector3(maxZoom, maxZoom, maxZoom);
			// Position and clipOffset are set as negated pairs here, as elsewhere. For example,
			// position is (115, -30) times the zoom, while clipOffset is (-115, 30) times the zoom.
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").transform.localPosition = new Vector3(115 * maxZoom, -30 * maxZoom, 0);
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(-115  * maxZoom, 30 * maxZoom, 0);
			UserData.SetTutorialViewed("Scroll", false);
		}
		if (UserData.IsTutorialViewed("MushroomBuy")) {
			maxZoom = MachineSpec.GetMaxZoomSize();
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer").transform.localScale = new Vector3(maxZoom, maxZoom, maxZoom);
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").transform.localPosition = new Vector3(1560 * maxZoom, -815 * maxZoom, 0);
			L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(-1560  * maxZoom, 815 * maxZoom, 0);
			UserData.SetTutorialViewed("MushroomBuy", false);
		}

		UserData.UpdateFarmSceneStayTime();

		Find("Scroll/Sizer/BonusCatObject").SetActive(GlobalLayoutController.IsBottomOpen(5));

		// Bonus items already received are placed back on the farm as item bonus cats, one per
		// stored entry.
		ItemBonusCat.BonusData[] bonusGotData = UserData.GetBonusGotItemList();
        foreach(ItemBonusCat.BonusData data in bonusGotData){
            ItemBonusCat.SetItemBonusCat(data.itemId , data.bonusNumber);
        }

		Find("FrontUI/Tweet").GetComponent<TweetController>().SetTweetButton();

		if (Kurofune.IsInFarm()) {
			NiconicoCommentController.SetNewComment(25);
		}

		// The campaign start time is stored only once, the first time the menu or level 4 tutorial
		// condition holds, and is never overwritten.
		if (UserData.IsBottomMenuOpen() || UserData.IsTutorialViewed("Tutorial_FarmLV4_End")) {
			if (UserData.GetStartDashCampaign2StartTime () == 0) {
				UserData.SetStartDashCampaign2StartTime (Time.GetUnixTime ());
			}
		}

		// The cat stays visible for 259200 seconds, which is three days, after the stored start
		// time, and only while no big balloon is active. A start time of 0 means not started, so
		// the cat is hidden.
		if (UserData.GetStartDashCampaign2StartTime() != 0 && UserData.GetStartDashCampaign2StartTime() + 259200 >= Time.GetUnixTime() && !BigBalloon.IsEnable()) {
			Find("Scroll/Sizer/FukubukuroCat/ClickTarget").GetComponent<ClickTargetController>().onClickAction = delegate () {
				if (!paradeController.inited) {
					Control.ChangeScene("ShopScene", "Layout_SpringCampaign");
				} else {
					GlobalLayoutController.goNextScene = "ShopScene";
					GlobalLayoutController.goNextLayout = "Layout_SpringCampaign";
					L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
				}
			};
			
			Show("Scroll/Sizer/FukubukuroCat");
		} else {
			Hide("Scroll/Sizer/FukubukuroCat");
		}
		
		// The gacha button is bound here and enableGachaBanner is raised, so later SetFrontUI
		// calls in the default mode show the button.
		if (UserData.IsBottomMenuOpen() || UserData.IsTutorialViewed("Tutorial_FarmLV4_End")) {
			ClickEvent.SetOnClickEvent(
				Find("FrontUI/Button_Gacha"),
				delegate () {
					if (!paradeController.inited) {
						Control.ChangeScene("GachaScene","Layout_GachaLineup");
					} else {
						GlobalLayoutController.goNextScene = "GachaScene";
						GlobalLayoutController.goNextLayout = "Layout_GachaLineup";
						L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
					}
				}, UIButtonMessage.Trigger.OnClick
			);
			enableGachaBanner = true;
		}

		// When the app has come back from the background, the resume refresh also runs after
		// login.
		if(GlobalAction.onResumeFlag){
			OnResume();
		} 
		// Balloon cats are set up at most once per layout instance and never while a parade is
		// running.
		if (!paradeController.inited && !isBalloonCat) {	
			isBalloonCat = true;
			BalloonCatController.Initialize(FindTransform("Scroll/Sizer/BalloonCat/BalloonCatParent"));
		}

		walkCatManager.Reset();

		DailyMission.DownLoadMissionSetting(delegate () {
			DailyMissyionIconController.SetIcon();
		});

		Find("Scroll/Sizer/Balloon").GetComponent<BalloonManager>().Initialize();

		Find("Scroll/Sizer/StreetStall").GetComponent<StreetStallManager>().Initialize();
		
		Find("Scroll/Sizer/ShopVer2").GetComponent<ShopVer2Manager>().Initialize();

		Find("Scroll/Sizer/MagicGround").GetComponent<MagicGroundController>().Initialize();
	}

	/// <summary>
	/// Runs every frame: popups first, then zoom and scroll bounds when allowed, then the stay-time
	/// timer and the debug frame-rate display.
	/// </summary>
	public override void Loop () {
		PopupControl();
		if (pinchInOutFlag) {
			PinchInOut();
			ScrollOverflowCheck();
		}
		UpdateFarmSceneStayTimeCheck();
		DebugFPS();
	}

	/// <summary>
	/// Counts down scaled frame time. While OnResume holds timeScale at 0 the countdown stops, and
	/// it saves the stay time about every 5 seconds of running time.
	/// </summary>
	float updateFarmSceneStayTimeWait = 5.0f;
	private void UpdateFarmSceneStayTimeCheck() {
		updateFarmSceneStayTimeWait -= UnityEngine.Time.deltaTime;
		if (updateFarmSceneStayTimeWait > 0) {
			return;
		}
		updateFarmSceneStayTimeWait = 5.0f;
		UserData.UpdateFarmSceneStayTime();
	}

	/// <summary>
	/// Opens at most one layer of startup popups at a time. Each check that finds a popup still
	/// showing returns early, so later popups wait for earlier ones. Flags are cleared when their
	/// popup opens, so each opens once. Nothing runs during a parade.
	/// </summary>
	private void PopupControl() {
		bool paradeInited = L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited;
		if (paradeInited) {
			return;
		}

		// ログインボーナスポップアップ
		if (LoginBonusPopupController.isNeedView && UserData.getLoginBonusNumber != 0) {
			// The login bonus popup is built from a resource under this layout's parent and
			// opened. Clearing isNeedView stops it from being built again on the next frame.
			GameObject loginBonusPopupObject = (GameObject)GameObject.Instantiate(Resources.Load("Scenes/FarmScene/LoginBonus/Popup_LoginBonus", typeof(GameObject)) as GameObject);
			loginBonusPopupObject.transform.parent = transform.parent;
			loginBonusPopupObject.GetComponent<LoginBonusPopupController>().OpenPopup();
			LoginBonusPopupController.isNeedView = false;
		}

		if (LoginBonusPopupController.isViewing) {
			return;
		}

		// A ready story is created and started here. Later frames are then held back by
		// StoryController.isEnable.
		if (StoryController.isReady) {
			GameObject loginBonusPopupObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)) as GameObject);
			loginBonusPopupObject.transform.parent = transform.parent;
			loginBonusPopupObject.GetComponent<StoryController>().StoryStart();
		}
		
		if (StoryController.isEnable) {
			return;
		}

		if (Popup_FarmLevelUpController.isEnable) {
			return;
		}

		if (Popup_RaidBossResult.isEnable) {
			return;
		}

		if (InformationPopupController.isEnable) {
			return;
		}

		// The weekly and monthly pass popups each show the remaining day count and clear their
		// "got" flag after opening. An open popup blocks everything after it.
		PopupController weeklyPopup = L2_LayoutController.GetLayout("Popup_GetWeeklyPassPrize").GetComponent<PopupController>();
		if (WeeklyPass.isWeeklyBonusGot) {
			weeklyPopup.FindUILabel("Alpha/Contents/Label").text = "" + WeeklyPass.weeklyPassRestDayCount;
			
			ClickEvent.SetOnClickEvent(
				weeklyPopup.Find("Alpha/Contents/ButtonOK"),
				delegate () {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
					weeklyPopup.ClosePopup();
				}, UIButtonMessage.Trigger.OnClick
			);
			weeklyPopup.OpenPopup();
			WeeklyPass.isWeeklyBonusGot = false;
		}

		if (weeklyPopup.gameObject.activeSelf) {
			return;
		}

		PopupController monthlyPopup = L2_LayoutController.GetLayout("Popup_GetMonthlyPassPrize").GetComponent<PopupController>();
		if (WeeklyPass.isMonthlyBonusGot) {
			monthlyPopup.FindUILabel("Alpha/Contents/Label").text = "" + WeeklyPass.monthlyPassRestDayCount;
			
			ClickEvent.SetOnClickEvent(
				monthlyPopup.Find("Alpha/Contents/ButtonOK"),
				delegate () {
					Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1.0f);
					monthlyPopup.ClosePopup();
				}, UIButtonMessage.Trigger.OnClick
			);
			monthlyPopup.OpenPopup();
			WeeklyPass.isMonthlyBonusGot = false;
		}

		if (monthlyPopup.gameObject.activeSelf) {
			return;
		}

		if (DailyMission.needDailyMissionChangePopup) {
			DailyMission.needDailyMissionChangePopup = false;
			Popup_DailyMissionChange.OpenPopup();
		}
		
		if (Popup_DailyMissionChange.isEnable) {
			return;
		}

		// The checks below apply only after the first tutorial has been seen.
		if (!UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd")) {
			return;
		}

		// Opens the notice popup when the newest notice id is greater than the last one the user
		// checked.
		if (UserData.GetCheckNoticeId() < Notice.newestNoticeId) {
			InformationPopupController.SetStart(Notice.newestNoticeId);
		}

		// The warning popup opens only for a non-empty warning text, which is then emptied so it
		// opens just once. Its button opens an error report page with the device and user
		// identifiers added as query parameters.
		if (UserWarning.warningText != string.Empty) {
			PopupController warningPopup = L2_LayoutController.GetLayout("Popup_UserWarning").GetComponent<PopupController>();
			warningPopup.Find("Alpha/Contents/Label").GetComponent<UILabel>().text = UserWarning.warningText;
			
			ClickEvent.SetOnClickEvent(
				warningPopup.Find("Alpha/Contents/Button"),
				delegate () {
					string urlBase = "http://app-point.example/narikindentetsu";
					if (Globals.platformMode == PlatformMode.iOS) {
						urlBase = "http://app-point.example/narikindentetsu_ios";
					}
					string urlOption = "?uuid=" + Globals.UUID + "&app_id=" + Globals.GetDornetroAppID() + "&ver=" + dornetroUnityPlugin3.GetAppVersion() + "&user_id=" + UserData.serverUserId + "&user_name=" + UserData.GetEncodedUserName();
					Application.OpenURL(urlBase + "/error_report/index.html" + urlOption);
				}, UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				warningPopup.Find("Alpha/Contents/Close"),
				delegate () {
					warningPopup.ClosePopup();
				}, UIButtonMessage.Trigger.OnClick
			);
			
			warningPopup.OpenPopup();
			
			UserWarning.warningText = string.Empty;
		}

		if (!viewExCharaCampaignPopupViewed && viewExCharaCampaignPopup) {
			// With the flag raised, start counts 1, 4, 7, 10 and 13 show the campaign popup. After
			// that the count mod 6 decides: 19 gives 1 and shows the campaign popup, while 16
			// gives 4 and shows the character popup.
			if (gameStartCount == 1 || gameStartCount == 4 || gameStartCount == 7 || gameStartCount == 10 || gameStartCount == 13) {
				Popup_CampaignPromotionController.SetWindow();

			} else if (gameStartCount % 6 == 1) {
				Popup_CampaignPromotionController.SetWindow();
			} else {
				Popup_ExCharacterPromotionController.SetWindow();
			}
			viewExCharaCampaignPopupViewed = true;
		}
	}

	// レイアウトから直接離れたとき
	public override void OnLeaveLayout () {
		GlobalLayoutController.antiUpdateHeaderData = false;
	}
	
	/// <summary>
	/// Sets timeScale to 0, which stops deltaTime-based timers and animations. Time goes back to 1
	/// only inside the resume callback, after the main shop, Kurofune and the big mushroom managers
	/// have been refreshed.
	/// </summary>
	public void OnResume () {
		//停止
		UnityEngine.Time.timeScale = 0;
		//通信開始
		GlobalAction.GameOnResumeDo(delegate () {
			//以下アプリ復帰時に呼ばれるもの
			mainShopController.OnResume();
			KurofuneCheck();
			Find("Scroll/Sizer/BigMashroom").GetComponent<BigMashroomManager>().Initialize(1);
			Find("Scroll/Sizer/BigBambooShoot").GetComponent<BigMashroomManager>().Initialize(2);
			Find("Scroll/Sizer/BigSerebuMashroom").GetComponent<BigMashroomManager>().Initialize(3);
			UnityEngine.Time.timeScale = 1;
		});
	}

	// 木
	private void TreeCheck () {

		//カニ～
		if (UserData.Farm_GetShopLevel("Crab") != 0 
				|| UserData.Farm_GetShopLevel("Sushi") != 0 
				|| UserData.Farm_GetShopLevel("Fugu") != 0 
				|| UserData.Farm_GetShopLevel("Cake") != 0 
				|| UserData.Farm_GetShopLevel("Cafe") != 0) {
			// Each "Kieru" or numbered object under a tree is hidden once any linked shop or plant
			// is owned, or once a big mushroom is enabled. Nothing here shows them again; they are
			// visible only because the scene starts with them on.
			Hide("Scroll/Sizer/Ground/Tree/1/Kieru");
		}
		//チキン～
		if (UserData.Farm_GetShopLevel("Chicken") != 0 
				|| UserData.Farm_GetShopLevel("Juice") != 0 
				|| UserData.Farm_GetShopLevel("Maid") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/2/Kieru");
		}
		//ステーキ～
		if (UserData.Farm_GetShopLevel("Steak") != 0 
				|| UserData.Farm_GetShopLevel("FryPan") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/7/Kieru");
		}
		//おにぎり～
		if (UserData.Farm_GetShopLevel("Onigiri") != 0 
				|| UserData.Farm_GetShopLevel("Bakery") != 0 
				|| UserData.Farm_GetShopLevel("Mochi") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/8/Kieru");
		}
		//タケノコ
		if (Find("Scroll/Sizer/BigBambooShoot").GetComponent<BigMashroomManager>().isEnable) {
			Hide("Scroll/Sizer/Ground/Tree/6/Kieru");
		}
		
		//エリア２
		if (UserData.Farm_GetShopLevel("KyoukaFruit") != 0 
				|| UserData.Farm_GetShopLevel("SakuraSweets") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/9/Kieru");
		}
		//キノコ
		if (Find("Scroll/Sizer/BigMashroom").GetComponent<BigMashroomManager>().isEnable) {
			Hide("Scroll/Sizer/Ground/Tree/10/Kieru");
		}
		//プリン～
		if (UserData.Farm_GetShopLevel("Pudding") != 0 
				|| UserData.Farm_GetShopLevel("Sweets") != 0
				|| UserData.Farm_GetShopLevel("Milk") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/10/Kieru2");
		}
		//スイカ、ライフチキン
		if(UserData.Farm_GetPlantLevel("Watermelon",1) != 0
				|| UserData.Farm_GetPlantLevel("Corn",1) != 0) {
			Hide("Scroll/Sizer/Ground/Tree/10/Kieru3");
		}

		//セレブ
		if (Find("Scroll/Sizer/BigSerebuMashroom").GetComponent<BigMashroomManager>().isEnable) {
			Hide("Scroll/Sizer/Ground/Tree/14/Kieru");
		}
		
		//エリア３
		if (UserData.Farm_GetShopLevel("DonguriWepon") != 0 
				|| UserData.Farm_GetShopLevel("NewsPaperProtector") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/11/1");
		}
		if (UserData.Farm_GetShopLevel("Sandpit") != 0 
				|| UserData.Farm_GetShopLevel("PigBank") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/11/2");
		}
		if (UserData.Farm_GetShopLevel("Mammoth") != 0 
				|| UserData.Farm_GetShopLevel("SunnySideUp") != 0) {
			Hide("Scroll/Sizer/Ground/Tree/11/3");
		}
	}
	
	/// <summary>
	/// Counts what can be bought with gold and shows that number on the shop badge. This covers the
	/// next train, the next station, the first two big mushrooms, and every shop list entry marked
	/// "gold".
	/// </summary>
	public void BuyableCountCheck () {
		int count = 0;
		
		//buyableType = gold, farmLevelなし

		if (UserData.Farm_GetTrainLevel() < 3 && UserData.Farm_GetStationLevel() != 0
				&& UserData.Farm_GetFarmLevel() >= FarmSetting.trainBuyableFarmLevel[UserData.Farm_GetTrainLevel() + 1]) {
			count++;
		}
		// The level below 3 guard keeps the lookup at index 3 or lower. For example, at station
		// level 1 the farm must reach stationBuyableFarmLevel[2].
		if (UserData.Farm_GetStationLevel() < 3 && UserData.Farm_GetFarmLevel() >= FarmSetting.stationBuyableFarmLevel[UserData.Farm_GetStationLevel() + 1]) {
			count++;
		}
		//キノコがあるか
		if (!UserData.Farm_IsBigMashroomEnable(1) && UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[1]) {
			count++;
		}
		//タケノコがあるか
		if (!UserData.Farm_IsBigMashroomEnable(2) && UserData.Farm_GetFarmLevel() >= BigMashroomSetting.buyableFarmLevel[2]) {
			count++;
		}
		// Each walking cat, plant and shop entry with buyableType "gold" adds one. Entries with
		// other types are skipped.
		WalkCatSetting.RealWalkCatData[] walkCatDataList = WalkCatSetting.GetWalkCatListForShop();
		foreach (WalkCatSetting.RealWalkCatData walkCatData in walkCatDataList) {
			if (walkCatData.buyableType == "gold") {
				count++;
			}
		}
		FarmSetting.RealPlantData[] plantDataList = FarmSetting.GetPlantListForShop();
		foreach (FarmSetting.RealPlantData plantData in plantDataList) {
			if (plantData.buyableType == "gold") {
				count++;
			}
		}
		FarmSetting.RealShopData[] shopDataList = FarmSetting.GetShopListForShop();
		foreach (FarmSetting.RealShopData shopData in shopDataList) {
			if (shopData.buyableType == "gold") {
				count++;
			}
		}
		
		// A count of 0 hides the badge, so it never shows "0".
		if (count == 0) {
			Hide("FrontUI/FarmShop/Button_FarmShop_NumberBase");
		} else {
			Show("FrontUI/FarmShop/Button_FarmShop_NumberBase");
			FindUILabel("FrontUI/FarmShop/Button_FarmShop_NumberBase/Label").text = "" + count;
		}
	}

	/// <summary>
	/// Static, so the zoom survives a new setup of this layout; -1 means no zoom has been chosen
	/// yet.
	/// </summary>
	private static float newScale = -1;

	/// <summary>
	/// State captured when a second finger touches down. It is the reference for every later frame
	/// of the same pinch.
	/// </summary>
	float firstPinchLength = 0;
	float firstSizerScale = 0;
	Vector3 firstPinchCenter = new Vector3();
	Vector3 firstPinchCenterAntiSizer = new Vector3();
	int nowTouchCount = 0;
	
	float maxZoom = 0;

	/// <summary>
	/// Cached in Initialize. PinchInOut switches the scroll view off during a pinch so that
	/// dragging and zooming do not both move the panel.
	/// </summary>
	UIScrollView uiScrollView;
	UIPanel scrollUIPanel;

	Touch touch0;
	Touch touch1;
	float touch0X;
	float touch0Y;
	float touch1X;
	float touch1Y;
	float newCenterX;
	float newCenterY;
	float pinchLength;
	float screenWidthHalf;
	float screenHeightHalf;
	
	/// <summary>
	/// Scales the farm around the first pinch midpoint. The content point under the fingers when
	/// the pinch began stays under that same screen point while the scale changes.
	/// </summary>
	private void PinchInOut () {
		if (StoryController.isEnable) {
			return;
		}
		
		//ピンチインアウト開始
		if (nowTouchCount != Input.touchCount) {
			// Dragging comes back only when every finger is lifted. Going from two fingers to one
			// keeps it off.
			if (nowTouchCount >= 1 && Input.touchCount == 0) {
				uiScrollView.enabled = true;
			}
			// A pinch begins when the touch count rises to two or more from fewer than two.
			// Starting distance, scale and midpoint are recorded once, at that moment.
			if (nowTouchCount < 2 && Input.touchCount >= 2) {
				uiScrollView.enabled = false;
				firstPinchLength = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				firstSizerScale = sizerTF.localScale.x;
				Debug.Log("ピンチインアウト開始 現在の firstSizerScale:" + firstSizerScale);


				touch0 = Input.GetTouch(0);
				touch1 = Input.GetTouch(1);
				touch0X = touch0.position.x;
				touch0Y = touch0.position.y;
				touch1X = touch1.position.x;
				touch1Y = touch1.position.y;
				screenWidthHalf = dornetroUnityPlugin3.getScreenWidth() / 2; 
				screenHeightHalf = dornetroUnityPlugin3.getScreenHeight() / 2;
				
				// The midpoint is divided by the device ratio and then the half screen size is
				// subtracted, giving a position measured from the screen centre.
				float tmp = touch0X + ((touch1X - touch0X) / 2);
				tmp = (tmp / dornetroUnityPlugin3.GetDeviceRatio()) - screenWidthHalf;
				float tmp2 = touch0Y + ((touch1Y - touch0Y) / 2);
				tmp2 = (tmp2 / dornetroUnityPlugin3.GetDeviceRatio()) - screenHeightHalf;
				firstPinchCenterAntiSizer = new Vector3(tmp, tmp2, 0);

				sizerX = sizerTF.localScale.x;
				sizerY = sizerTF.localScale.y;

				scrollX = scrollTF.localPosition.x;
				scrollY = scrollTF.localPosition.y;

				// Subtracting the scroll position and dividing by the scale gives the same point
				// in sizer coordinates. For example, a midpoint at 100 with the scroll at 300 and
				// scale 1 gives -200.
				tmp -= scrollX;
				tmp2 -= scrollY;

				tmp = tmp / sizerX;
				tmp2 = tmp2 / sizerY;

				firstPinchCenter = new Vector3(tmp, tmp2, 0);
			}
			
			nowTouchCount = Input.touchCount;
		}

		// Fingers beyond the first two are ignored.
		if (nowTouchCount >= 2) {

			touch0 = Input.GetTouch(0);
			touch1 = Input.GetTouch(1);

			pinchLength = Vector2.Distance(touch0.position, touch1.position);
			newScale = (pinchLength / firstPinchLength) * firstSizerScale;

			// The scale is clamped between maxZoom and 1.5. For example, at a starting scale of
			// 1.0, spreading the fingers from 200 to 300 pixels gives 1.5, and spreading further
			// stays at 1.5.
			if (newScale >= 1.5f) {
				newScale = 1.5f;
			}
			
			if (newScale <= maxZoom) {
				newScale = maxZoom;
			}

			// If the starting distance and the current distance are both 0, the division gives
			// NaN. NaN fails every comparison above, so it is caught here and replaced by maxZoom.
			if (double.IsNaN(newScale) || double.IsInfinity(newScale)) {
				Debug.Log ("エラーを回避しました");
				newScale = maxZoom;
			} else if (newScale <= maxZoom) {
				newScale = maxZoom;
			}

			sizerTF.localScale = new Vector3(newScale, newScale, 0.45f);
			
			debugZoomSize.SetNumber((int)(newScale * 100));
			
			newCenterX = 0;
			newCenterY = 0;

			// Continuing the example: at newScale 0.5 the scroll moves to 100 - (-200 × 0.5) =
			// 200, and the content point sits at 200 + (-100) = 100, still under the fingers.
			newCenterX = firstPinchCenterAntiSizer.x - (firstPinchCenter.x * newScale);
			newCenterY = firstPinchCenterAntiSizer.y - (firstPinchCenter.y * newScale);

			scrollTF.localPosition = new Vector3(newCenterX, newCenterY, 0);
			// The clip offset is kept as the negation of the scroll position, matching every other
			// place that moves the panel.
			scrollUIPanel.clipOffset = new Vector3(-newCenterX, -newCenterY, 0);
		}
	}

	/// <summary>
	/// Scratch fields reused by ScrollOverflowCheck every frame. sizerX, sizerY, scrollX and
	/// scrollY are also filled when a pinch starts.
	/// </summary>
	UITexture backgroundTexture;
	float checkX;
	float checkY;
	bool outOfRange;
	UISprite dummySprite;
	int dummyWidth;
	int dummyHeight;
	float sizerX;
	float sizerY;
	float scrollX;
	float scrollY;
	float newX;
	float newY;
	float checkX2;
	float checkY2;
	//ドラッグスクロールが範囲外に連れていかれた時に、強制的に内側に戻す
	private void ScrollOverflowCheck() {
		// The dummy sprite's size is treated as the scrollable farm area, scaled by the sizer's
		// current scale.
		dummyWidth = dummySprite.width;
		dummyHeight = dummySprite.height;
		sizerX = sizerTF.localScale.x;
		sizerY = sizerTF.localScale.y;
		scrollX = scrollTF.localPosition.x;
		scrollY = scrollTF.localPosition.y;

		// dummyWidth / 2 is integer division, so an odd width is rounded down before scaling.
		checkX2 = (dummyWidth / 2) * sizerX;
		checkY2 = (dummyHeight / 2) * sizerY;
		//背景の中心から画面の中心をひいた値
		checkX = checkX2 - scrollX;
		checkY = checkY2 - scrollY;

		//内側に戻して調整した新しいスクロールポジションを探る
		outOfRange = false;
		newX = scrollX;
		newY = scrollY;

		// The position is kept so that checkX stays between 560 and the scaled width minus 560.
		// For example, with width 4000 at scale 0.5, checkX2 is 1000. A scroll of 600 gives checkX
		// 400, which is below the limit, so newX becomes 440 and checkX becomes 560. Past the
		// other edge newX becomes -440, giving checkX 1440.
		if (checkX < 560) {
			outOfRange = true;
			newX = checkX2 - 560;
		} else if (checkX > (dummyWidth * sizerX) - 560) {
			outOfRange = true;
			newX = -(checkX2 - 560);
		}

		// Same clamp for the vertical axis, with 360 as the margin.
		if (checkY < 360) {
			outOfRange = true;
			newY = checkY2 - 360;
		} else if (checkY > (dummyHeight * sizerY) - 360) {
			outOfRange = true;
			newY = -(checkY2 - 360);
		}

		//内側に戻して調整。
		if (outOfRange) {
			// The panel is written only when an axis was out of bounds. The clip offset is always
			// set to the negated position.
			scrollTF.localPosition = new Vector3(newX, newY, 1);
			scrollUIPanel.clipOffset = new Vector2(-newX, -newY);
		}
	}
	
	/// <summary>
	/// Animates the view to a target clip offset over moveTime. Any move already running is
	/// cancelled first, so only one is active at a time. The target is given as a clip offset; for
	/// example, (500, -200) ends with the position at (-500, 200) and the clip offset at (500,
	/// -200).
	/// </summary>
	public void ScrollMove(Vector2 targetPosition, float moveTime, System.Action finishAction) {
		TaskCancel("ScrollMoveX");
		TaskCancel("ScrollMoveY");
		TaskCancel("ScrollMoveX2");
		TaskCancel("ScrollMoveY2");
		Vector3 nowLocalPosition = Find("Scroll").transform.localPosition;

		// The position is tweened as its negation, so it and the clip offset run between the same
		// from and to values and stay negated pairs.
		float from = -nowLocalPosition.x;
		float to = targetPosition.x;
		
		AddAnimationTask("ScrollMoveX", moveTime, 0, 0, from, to, Easing.Linear, null, null, (value) => {
			Find("Scroll").transform.localPosition = new Vector3(-value, Find("Scroll").transform.localPosition.y, 0);
		}, null);

		from = -nowLocalPosition.y;
		to = targetPosition.y;

		AddAnimationTask("ScrollMoveY", moveTime, 0, 0, from, to, Easing.Linear, null, null, (value) => {
			Find("Scroll").transform.localPosition = new Vector3(Find("Scroll").transform.localPosition.x, -value, 0);
		}, null);
		
		from = Find("Scroll").GetComponent<UIPanel>().clipOffset.x;
		to = targetPosition.x;

		AddAnimationTask("ScrollMoveX2", moveTime, 0, 0, from, to, Easing.Linear, null, null, (value) => {
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(value, Find("Scroll").GetComponent<UIPanel>().clipOffset.y, 0);;
		}, null);

		from = Find("Scroll").GetComponent<UIPanel>().clipOffset.y;
		to = targetPosition.y;

		AddAnimationTask("ScrollMoveY2", moveTime, 0, 0, from, to, Easing.Linear, null, null, (value) => {
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(Find("Scroll").GetComponent<UIPanel>().clipOffset.x, value, 0);
		}, () => {
			if (finishAction != null) {
				finishAction();
			}
		});
	}
	
	/// <summary>
	/// Downloads the present list first, then shows the present count badge, or hides it when the
	/// count is 0.
	/// </summary>
	public void PresentCheck () {
		Prize.DownLoadPresentBoxList(delegate () {
			if (Prize.presentCount != 0) {
				FindUILabel("FrontUI/PresentBox/Animation/PresentBox_NumberBase/Label").text = "" + Prize.presentCount;
				Show("FrontUI/PresentBox");
			} else {
				Hide("FrontUI/PresentBox");
			}
		});
	}
	
	/// <summary>
	/// Same badge update as PresentCheck, using the present count already held in Prize without
	/// downloading.
	/// </summary>
	public void PresentCheckWithoutConnection () {
		if (Prize.presentCount != 0) {
			FindUILabel("FrontUI/PresentBox/Animation/PresentBox_NumberBase/Label").text = "" + Prize.presentCount;
			Show("FrontUI/PresentBox");
		} else {
			Hide("FrontUI/PresentBox");
		}
	}

	/// <summary>
	/// Rebuilds the Kurofune objects: it clears the children under the Kurofune node, then creates
	/// the prefab and the shop button only while Kurofune.IsInFarm() reports true.
	/// </summary>
	public void KurofuneCheck() {

		int childCount = FindTransform ("Scroll/Sizer/Kurofune").childCount;
		for (int i = 0; i < childCount; i++) {
			GameObject.Destroy (FindTransform ("Scroll/Sizer/Kurofune").GetChild (0).gameObject);
		}
	
		// The instance is reparented and then given scale 1 and position zero, because setting
		// transform.parent keeps world values.
		if (Kurofune.IsInFarm ()) {
			GameObject kurofuneObject = (GameObject)GameObject.Instantiate (Asset.Load ("KurofunePrefab", typeof(GameObject)) as GameObject);
			Transform kurofuneTransform = kurofuneObject.transform;
			kurofuneTransform.parent = FindTransform ("Scroll/Sizer/Kurofune");
			kurofuneTransform.localScale = new Vector3 (1, 1, 1);
			kurofuneTransform.localPosition = new Vector3 (0, 0, 0);
			
			Show("FrontUI/Button_Kurofune");
			
			ClickEvent.SetOnClickEvent (Find ("FrontUI/Button_Kurofune"), delegate () {
				Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				Control.ChangeScene ("ShopExtraScene", "Layout_KurofuneShop");
			}, UIButtonMessage.Trigger.OnClick);
		} else {
			Hide ("FrontUI/Button_Kurofune");
		}
	}

	/// <summary>
	/// "BalloonReady" and "BalloonFinish" show only their own button and hide gacha; the finish
	/// mode also posts comment 28. Any other string, such as "Hide", hides both balloon buttons and
	/// shows gacha only when enableGachaBanner is set.
	/// </summary>
	public static void SetFrontUI(string mode) {
		if (mode == "BalloonReady") {
			self.Show("FrontUI/BalloonReady");
			self.Hide("FrontUI/BalloonFinish");
			self.Hide("FrontUI/Button_Gacha");
		} else if (mode == "BalloonFinish") {
			self.Hide("FrontUI/BalloonReady");
			self.Show("FrontUI/BalloonFinish");
			self.Hide("FrontUI/Button_Gacha");
			NiconicoCommentController.SetNewComment(28);
		} else {
			if (enableGachaBanner) {
				self.Hide("FrontUI/BalloonReady");
				self.Hide("FrontUI/BalloonFinish");
				self.Show("FrontUI/Button_Gacha");
			} else {
				self.Hide("FrontUI/BalloonReady");
				self.Hide("FrontUI/BalloonFinish");
				self.Hide("FrontUI/Button_Gacha");
			}
		}
	}
	
	/// <summary>
	/// Turns the whole front UI object on or off through self, so Initialize must have run first.
	/// </summary>
	public static void SetFrontUIActive(bool flag) {
		self.Find("FrontUI").gameObject.SetActive(flag);
	}

	//デバッグ時、現在のFPSを表示する
	float DebugViewWait = 1.0f;
	/// <summary>
	/// Does nothing unless debug mode is on, and waits until one second of scaled time has passed
	/// before it shows the frame rate.
	/// </summary>
	private void DebugFPS() {
		if (!Debug.isEnableDebug) {
			return;
		}

		DebugViewWait -= UnityEngine.Time.deltaTime;
		if (DebugViewWait > 0) {
			return;
		}

		debugFPS.SetNumber(SystemInfo.GetFPS());
	}
}
