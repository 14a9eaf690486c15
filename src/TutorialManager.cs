/*
 * Runs scripted, multi-step tutorials as a state machine that is checked every frame. A static
 * table maps each tutorial name to an ordered array of steps. Each step pairs a scene and a layout
 * with a condition delegate and an action delegate. SetTutorialStart creates a persistent
 * GameObject carrying a TutorialManager for one tutorial, and SetStart loads that tutorial's saved
 * step index from UserData. Update then waits until the step's scene and layout are current,
 * initialized and active, evaluates the condition, runs the action and advances. Every advance or
 * rollback is written back to UserData, and the static _isEnable map lets only one manager run per
 * tutorial name until its last step completes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

/// <summary>
/// One instance exists per running tutorial, created by SetTutorialStart. The static members hold
/// the step table and the running flags shared by all instances.
/// </summary>
public class TutorialManager : MonoBehaviour {
	
	/// <summary>
	/// Describes one tutorial step. Update runs it only while the scene named by targetScene is
	/// loaded and the layout named by targetLayout exists, is initialized and is active.
	/// </summary>
	public class TutorialSettingBase{
		/// <summary>
		/// Compared with Application.loadedLevelName. The step stays idle in any other scene, and
		/// its timer does not advance there.
		/// </summary>
		public string targetScene;
		/// <summary>
		/// Passed to L2_LayoutController.GetLayout. A null result, an uninitialized layout or an
		/// inactive layout object all keep the step waiting.
		/// </summary>
		public string targetLayout;
		/// <summary>
		/// Evaluated every frame once the gates pass. It receives the manager so it can read timer
		/// or roll the step back; several conditions have side effects, such as re-posting a
		/// comment or calling ReverseStep.
		/// </summary>
		public Func<TutorialManager, bool> checkAction;
		/// <summary>
		/// Runs once, in the same frame that checkAction first returns true, immediately before
		/// SkipStep advances the index.
		/// </summary>
		public Action<TutorialManager> action;
	}
	
	
	/// <summary>
	/// The array index of each step is the step number persisted by UserData.SetTutorialStep.
	/// Inserting, removing or reordering entries shifts the meaning of progress already saved, and
	/// also changes where ReverseStep and ReverseTwoStep land.
	/// </summary>
	private static Dictionary<string, TutorialSettingBase[]> tutorialSetting = new Dictionary<string,TutorialSettingBase[]>(){
		{
			"MainTutorial" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_Farm").initialized;}, action = (tutorialManager)=>{
					// The condition only waits for Layout_Farm to finish initializing. The viewed
					// flags are recorded before the "OP" story is readied, so they are stored even
					// if the story never runs.
					UserData.SetTutorialViewed("Tutorial_MainTutorial_Start", true);
					UserData.SetTutorialViewed("Story_OPStart", true);
					// The empty lambda is the completion callback. The next step does not use it;
					// it polls StoryController.isEnable instead.
					StoryController.SetStoryReady("OP",()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					
					// Shows the shared Popup_Tutorial with new label text. The following step
					// waits for this popup's GameObject to become inactive.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "村に札束や財宝が捨てられています♪\n拾いに行きましょう！";
					layout.GetComponent<PopupController>().OpenPopup();
				
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// Resets the per-manager timer so that the next step's "timer > 3" measures
					// three seconds from the moment the popup closed.
					tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return tutorialManager.timer > 3;}, action = (tutorialManager)=>{
					// Fires only after more than 3 seconds of timer have accumulated in FarmScene
					// with Layout_Farm active.
					NiconicoCommentController.SetNewComment(23);
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.GetGoldCount() >= 2100;}, action = (tutorialManager)=>{
					
					// Reached once UserData.GetGoldCount() is at least 2100. Below that, the step
					// waits indefinitely.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "村を歩いてる猫さんをタップすると\nゴールドがもらえます♪\n猫さんをタップしまくってみましょう！！";
					layout.GetComponent<PopupController>().OpenPopup();
				
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// This is the same popup-closed then timer-reset pattern as before, here
					// feeding an 8 second wait.
					tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return tutorialManager.timer > 8;}, action = (tutorialManager)=>{

					// Only readies the "2000G" story. The next step waits for
					// StoryController.isEnable to turn false.
					StoryController.SetStoryReady("2000G", ()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// Marks the finger as viewed, then reveals the FarmShop entry and its finger.
					// The spotlight coordinates (460, -300) match those used later by PowerUpOpen
					// and FarmLV5 for the same finger.
					UserData.SetTutorialViewed("FrontUI/FarmShop/TutrialFinger View", true);
					L2_LayoutController.GetLayout("Layout_Farm").Show("FrontUI/FarmShop");
					L2_LayoutController.GetLayout("Layout_Farm").Show("FrontUI/FarmShop/TutrialFinger");
					GlobalLayoutController.SpotLightOn(460f, -300f);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_FarmShop").initialized;}, action = (tutorialManager)=>{
					// The scroll view is disabled so that the list cannot move away from the
					// spotlighted finger at (-360, -160).
					L2_LayoutController.GetLayout("Layout_FarmShop").Show("Scroll/TutorialFinger_1/Finger");
					GlobalLayoutController.SpotLightOn(-360f, -160f);
					L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// If the finger has gone inactive, the step index drops back by one and the
					// condition returns false. On the next frame, the previous step (which waits
					// only for Layout_FarmShop to be initialized) shows the finger again.
					if(!L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll/TutorialFinger_1/Finger").activeSelf){
						tutorialManager.ReverseStep();
						return false;
					} else {
						// Otherwise it advances once the buy confirmation popup's GameObject is
						// active.
						return L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").gameObject.activeSelf;
					}
				}, action = (tutorialManager)=>{
					// Moves the pointer from the list item to the popup's gold button and shifts
					// the spotlight with it.
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/TutorialFinger_1/Finger");
					L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Show("Alpha/Contents/Gold/Finger");
					GlobalLayoutController.SpotLightOn(100f, -130f);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// If Wheat level 3 is still 0 and the popup finger is gone, the index goes
					// back two steps to the one that shows Scroll/TutorialFinger_1/Finger, so the
					// purchase is pointed at again.
					if(UserData.Farm_GetPlantLevel("Wheat", 3) == 0 && !L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Find("Alpha/Contents/Gold/Finger").activeSelf){
						tutorialManager.ReverseTwoStep();
						return false;
					} else {
						// It advances only when Wheat level 3 is nonzero and the confirmation
						// popup has closed, so both the purchase and the popup dismissal are
						// required.
						return UserData.Farm_GetPlantLevel("Wheat", 3) != 0 && !L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").gameObject.activeSelf;
					}
				}, action = (tutorialManager)=>{
					// Points at the second list entry with Finger2. The scroll view is disabled
					// again so the spotlight at (-80, -160) stays on target.
					L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Hide("Alpha/Contents/Gold/Finger");
					L2_LayoutController.GetLayout("Layout_FarmShop").Show("Scroll/TutorialFinger_1/Finger2");
					GlobalLayoutController.SpotLightOn(-80f, -160f);
					L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll").GetComponent<UIScrollView>().enabled = false;

					// When Scroll/ListParent has no child named List_1, the action ends here and
					// the five Hide calls below are skipped. The finger and spotlight changes
					// above have already been applied.
					if (L2_LayoutController.GetLayout("Layout_FarmShop").FindTransform("Scroll/ListParent").Find("List_1") == null)
						return;
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/ListParent/List_1/FarmShop_ListBase");
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/ListParent/List_1/Gold");
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/ListParent/List_1/Icon");
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/ListParent/List_1/Dummy");
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/ListParent/List_1/Image");
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// This mirrors the Finger check earlier: if Finger2 is inactive, the index
					// goes back one so the previous step re-shows it.
					if(!L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll/TutorialFinger_1/Finger2").activeSelf){
						tutorialManager.ReverseStep();
						return false;
					} else {
						// It advances only when the confirmation popup is open and Wheat level 3
						// is nonzero.
						return L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").gameObject.activeSelf && (UserData.Farm_GetPlantLevel("Wheat", 3) != 0);
					}
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/TutorialFinger_1/Finger2");
					L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Show("Alpha/Contents/Gold/Finger");
					GlobalLayoutController.SpotLightOn(100f, -130f);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// A missing popup finger sends the index back two steps, to the step that
					// shows Finger2.
					if(!L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Find("Alpha/Contents/Gold/Finger").activeSelf){
						tutorialManager.ReverseTwoStep();
						return false;
					} else {
						// Completion requires Wheat level 3 or level 4, and a nonzero Pudding shop
						// level. BuyPlantAfter's first step starts from this same condition.
						return (UserData.Farm_GetPlantLevel("Wheat", 3) != 0 || UserData.Farm_GetPlantLevel("Wheat", 4) != 0) && UserData.Farm_GetShopLevel("Pudding") != 0;
					}
				}, action = (tutorialManager)=>{
					// Records the end flag before the UI cleanup below, so it is stored as soon as
					// this final action runs.
					UserData.SetTutorialViewed("Tutorial_MainTutorial_End", true);
					
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_1/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-462f, -300f);
					
					// Hides the whole TutorialFinger_1 container as well as the popup's finger,
					// leaving none of this tutorial's pointers visible in the shop.
					L2_LayoutController.GetLayout("Layout_FarmShop").Hide("Scroll/TutorialFinger_1");
					L2_LayoutController.GetLayout("Popup_FarmShop_BuyConfirm").Hide("Alpha/Contents/Gold/Finger");
					UserData.SetTutorialViewed("Scroll", true);
				}},
			}
		},
		{
			"BuyPlantAfter" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
				// This repeats MainTutorial's final condition, so this tutorial's first step fires
				// on the first FarmScene frame where the purchases already exist.
				return (UserData.Farm_GetPlantLevel("Wheat", 3) != 0 || UserData.Farm_GetPlantLevel("Wheat", 4) != 0) && UserData.Farm_GetShopLevel("Pudding") != 0;}, action = (tutorialManager)=>{

					UserData.SetTutorialViewed("Tutorial_BuyPlantAfter_Start", true);

					// The view is zoomed to the device maximum and centred by mag-scaled offsets.
					// With mag 2 the scroll sits at (230, -60) and the clip offset is (-230, 60).
					var mag = MachineSpec.GetMaxZoomSize();
					// The scale and the two offsets are set together; the existing worked example
					// applies to both. The position and the clip offset always carry opposite
					// signs.
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer").transform.localScale = new Vector3(mag, mag, mag);
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").transform.localPosition = new Vector3(115f*mag, -30f*mag, 0f);
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(-115f*mag, 30f*mag, 0f);
					
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial2");
					layout.GetComponent<PopupController>().OpenPopup();
					// Pinch zoom and scrolling stay locked until the step that checks for an
					// opened present box turns both back on.
					Layout_Farm.pinchInOutFlag = false;
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
					// Logs the scroll view's enabled state right after it has been set to false.
					L2.Debug.Log("scrollFlag "+L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIScrollView>().enabled);
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
				// Adds to the previous condition that Popup_Tutorial2 must be closed. The first
				// step's action opened that popup.
				return (UserData.Farm_GetPlantLevel("Wheat", 3) != 0 || UserData.Farm_GetPlantLevel("Wheat", 4) != 0) && UserData.Farm_GetShopLevel("Pudding") != 0 && !L2_LayoutController.GetLayout("Popup_Tutorial2").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// Points at Wheat3 when that plant exists; it only falls back to Wheat4
					// otherwise. If both are 0 (not reachable under the condition), no finger is
					// shown.
					if(UserData.Farm_GetPlantLevel("Wheat", 3) != 0)
						L2_LayoutController.GetLayout("Layout_Farm").Show("Scroll/Sizer/TutorialFinger/Wheat3");
					else if(UserData.Farm_GetPlantLevel("Wheat", 4) != 0)
						L2_LayoutController.GetLayout("Layout_Farm").Show("Scroll/Sizer/TutorialFinger/Wheat4");
				}},			
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// Waits until the present box of either wheat plant has been opened. The
					// ownership conditions repeated from the previous steps must still hold.
					return (UserData.Farm_GetPlantLevel("Wheat", 3) != 0 || UserData.Farm_GetPlantLevel("Wheat", 4) != 0) && UserData.Farm_GetShopLevel("Pudding") != 0 
						&& (UserData.Farm_IsOpenedPlantPresentBox("Wheat", 3) || UserData.Farm_IsOpenedPlantPresentBox("Wheat", 4));
				}, action = (tutorialManager)=>{
					// Unlocks pinch and scroll again and restarts the timer for the 0.5 second
					// pause that follows.
					tutorialManager.timer = 0;
					Layout_Farm.pinchInOutFlag = true;
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// This is a short half-second delay, measured only while Layout_Farm is active
					// in FarmScene.
					return tutorialManager.timer > 0.5f;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/Wheat3");
					L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/Wheat4");
					L2_LayoutController.GetLayout("Layout_Farm").Show("Scroll/Sizer/TutorialFinger/Pudding");
					GlobalLayoutController.SpotLightOff();

					// Resets the timer for the 8 second wait below. It then starts FingerDelete
					// alongside this tutorial. That tutorial gets its own manager object and its
					// own timer, and it hides the Pudding finger once the Pudding present box is
					// open.
					tutorialManager.timer = 0;
					//強制的にオープン
					SetTutorialStart("FingerDelete");
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// Runs 8 seconds after the Pudding finger appeared. It hides the finger
					// whether or not FingerDelete has already done so.
					return tutorialManager.timer > 8;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/Pudding");
					// Sets the "BattleOpen" viewed flag before readying the story; the same flag
					// is set to true again in BattleScene below.
					UserData.SetTutorialViewed("BattleOpen", true);
					StoryController.SetStoryReady("BattleOpen",()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					// Reveals bottom button 3 with its finger, points the spotlight at it and
					// hides the placeholder "Hatena" button.
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_3");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_3/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-330f, -300f);
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_3_Hatena");
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// The first battle step waits for BattleManager.enableBattleProgress before
					// showing the attack instructions.
					return BattleManager.enableBattleProgress;
				}, action = (tutorialManager)=>{
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "・敵をタップすると攻撃することができます\n・ロングタップ（押しっぱなし）で連続攻撃ができます！！";
					layout.GetComponent<PopupController>().OpenPopup();
					// The timer reset here is overwritten when the popup closes, where it is reset
					// again before the 5 second wait.
					tutorialManager.timer = 0;

				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// Once the popup closes, comment 18 is posted, and comment 19 follows after
					// more than 5 seconds.
					return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					NiconicoCommentController.SetNewComment(18);
					UserData.SetTutorialViewed("BattleOpen", true);
					tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					return tutorialManager.timer > 5;
				}, action = (tutorialManager)=>{
					NiconicoCommentController.SetNewComment(19);
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// Stores the end flag once stage 1 is cleared, but the tutorial continues with
					// further steps after it.
					return UserData.IsClearStage(1);
				}, action = (tutorialManager)=>{
					UserData.SetTutorialViewed("Tutorial_BuyPlantAfter_End", true);
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// The action is empty, so this step only waits for UI/ClearBonus to appear.
					// The next step can then require it to have disappeared again.
					return L2_LayoutController.GetLayout("Layout_Battle").Find("UI/ClearBonus").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// Requires stage 1 to be cleared and the ClearBonus panel to have closed,
					// which means the bonus display has been shown and dismissed.
					return UserData.IsClearStage(1) && !L2_LayoutController.GetLayout("Layout_Battle").Find("UI/ClearBonus").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					UserData.SetTutorialViewed("Story_BattleGreenDragonClearStar", true);
					StoryController.SetStoryReady("BattleGreenDragonClear", ()=>{});
					// Unlike the earlier steps, which only call SetStoryReady, this one also
					// instantiates the Common/Story/Story prefab, parents it under the layout root
					// and calls StoryStart. The same sequence recurs below.
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "食材をスワイプ（画面を指でなぞる）すると食材が回収できます。";
					layout.GetComponent<PopupController>().OpenPopup();
					// "BattleEndPopup" serves as a progress flag. The next condition requires it
					// to be true, and it is cleared again after the item target is reached.
					UserData.SetTutorialViewed("BattleEndPopup", true);
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// Checking the flag as well as the closed popup means the finger appears only
					// after this step's own popup was opened and dismissed.
					return UserData.IsTutorialViewed("BattleEndPopup") && !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_Battle").Show("UI/TutorialFinger/Finger_3");
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// Waits until the item counter reaches 40. For example, nowCount 39 keeps
					// waiting and 40 advances.
					return Layout_Battle.itemGetCounterController.nowCount >= 40;
				}, action = (tutorialManager)=>{
					tutorialManager.timer = 0;
					UserData.SetTutorialViewed("BattleEndPopup", false);
				}},
				new TutorialSettingBase{targetScene = "BattleScene", targetLayout = "Layout_Battle", checkAction = (tutorialManager)=>{
					// One second after the 40th item, the swipe finger is swapped for the back
					// button and its finger.
					return tutorialManager.timer > 1;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_Battle").Hide("UI/TutorialFinger/Finger_3");
					L2_LayoutController.GetLayout("Layout_Battle").Show("UI/Button_Back");
					L2_LayoutController.GetLayout("Layout_Battle").Show("UI/Button_Back/Finger");
					GlobalLayoutController.SpotLightOn(-500f, 280f);
					UserData.SetTutorialViewed("Button_BackOpen", true);
				}},
			}
		},
		{
			"MainShopTutorial" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// The explicit initialized check prevents the stage and food conditions from
					// firing before Layout_Farm is ready. The stage 1 clear and a food count of at
					// least 20 are both required.
					if(!L2_LayoutController.GetLayout("Layout_Farm").initialized) return false;else
					return UserData.IsClearStage(1) && (UserData.foodCount >= 20);}, action = (tutorialManager)=>{
					UserData.SetTutorialViewed("Tutorial_MainShopTutorial_Start", true);
					// Only readies the "Stage1Clear" story. The next step waits for
					// StoryController.isEnable to turn false.
					StoryController.SetStoryReady("Stage1Clear",()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					
					// Locks pinch and scroll so that the MainShop finger at (36, 102) stays under
					// the spotlight; the next step restores pinch.
					L2_LayoutController.GetLayout("Layout_Farm").Show("Scroll/Sizer/TutorialFinger/MainShop");
					GlobalLayoutController.SpotLightOn(36, 102);
					Layout_Farm.pinchInOutFlag = false;
					L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},		
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelect", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// With a condition of plain true, this fires on the first frame in which
					// FarmUIScene is loaded and Layout_ItemSelect is initialized and active.
					L2_LayoutController.GetLayout("Layout_ItemSelect").Show("TutorialFinger");
					GlobalLayoutController.SpotLightOn(-65f, 0f);
					Layout_Farm.pinchInOutFlag = true;
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelectList", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Moves from the item-select finger to the first list slot and freezes the
					// list scroll.
					L2_LayoutController.GetLayout("Layout_ItemSelect").Hide("TutorialFinger");
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Show("Scroll/TutorialFinger/Finger1");
					GlobalLayoutController.SpotLightOn(-385f, 120f);
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelectList", checkAction = (tutorialManager)=>{
					// If shelf slot 1 is still empty and Finger1 has been hidden, the index drops
					// back one; the previous step shows Finger1 again the next time
					// Layout_ItemSelectList is active.
					if(((UserData.Farm_GetMainShopShelfItem(1) == 0 && !L2_LayoutController.GetLayout("Layout_ItemSelectList").Find("Scroll/TutorialFinger/Finger1").activeSelf))){
						tutorialManager.ReverseStep();
						return false;
					} else {
						// Once shelf slot 1 holds any nonzero item, the step advances.
						return !(UserData.Farm_GetMainShopShelfItem(1) == 0);
					}
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Hide("Scroll/TutorialFinger/Finger1");
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Show("Scroll/TutorialFinger/Finger2");
					GlobalLayoutController.SpotLightOn(-180f, 120f);
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelectList", checkAction = (tutorialManager)=>{
					// Waits for shelf slot 2 to become nonzero, with Layout_ItemSelectList as the
					// gated layout.
					return !(UserData.Farm_GetMainShopShelfItem(2) == 0);
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Hide("Scroll/TutorialFinger/Finger2");
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Show("Fukidashi/Finger");
					GlobalLayoutController.SpotLightOn(465f, -300f);
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelect", checkAction = (tutorialManager)=>{
					//2にセットした瞬間
					return !(UserData.Farm_GetMainShopShelfItem(2) == 0);
				}, action = (tutorialManager)=>{
					// The condition matches the previous step, but the gate is now
					// Layout_ItemSelect, so this runs when that layout becomes the active one. It
					// re-enables the list scroll.
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Hide("Fukidashi/Finger");
					L2_LayoutController.GetLayout("Layout_ItemSelect").Show("TutorialFinger2");
					GlobalLayoutController.SpotLightOn(285f, -300f);
					L2_LayoutController.GetLayout("Layout_ItemSelectList").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// Always true, so it completes on the first active Layout_Farm frame after
					// returning to FarmScene. It then marks the end flags and readies the
					// "OpenMainShop" story.
					return true;}, action = (tutorialManager)=>{
						UserData.SetTutorialViewed("Tutorial_MainShopTutorial_End", true);
						UserData.SetTutorialViewed("ItemSellStart", true);
						GlobalLayoutController.SpotLightOff();
						StoryController.SetStoryReady("OpenMainShop",()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// Waits for that story to finish, then opens the final popup. Since it is the
					// last entry, SkipStep destroys the manager in the same frame.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "バトルにでかけて\nおにぎりをたくさんゲットしましょう！";
					layout.GetComponent<PopupController>().OpenPopup();
				
			}},
			
			}
		},
		{
			"PowerUpOpen",new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_Farm").initialized;}, action = (tutorialManager)=>{
					// Points at the FarmShop entry once Layout_Farm is initialized. The shop step
					// below fires when Layout_FarmShop is initialized.
					L2_LayoutController.GetLayout("Layout_Farm").Show("FrontUI/FarmShop/TutrialFinger");
					GlobalLayoutController.SpotLightOn(460f, -300f);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_FarmShop").initialized;}, action = (tutorialManager)=>{
					// This popup is the final step, and nothing waits for it to close.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "おにぎり屋さんが追加されています♪\nゴールドを貯めて購入しましょう。";
					layout.GetComponent<PopupController>().OpenPopup();
				}},
			}
		},
		{
			"AddCharacter" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_Farm").initialized;}, action = (tutorialManager)=>{
					// The start flag comes first. The action then shows bottom button 2 with its
					// finger, removes its placeholder and sets the "PowerUpOpen" flag.
					UserData.SetTutorialViewed("Tutorial_AddCharacter_Start", true);

					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_2");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_2/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-210f, -300f);
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_2_Hatena");
					UserData.SetTutorialViewed("PowerUpOpen", true);
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_PowerUp", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_PowerUp").initialized;}, action = (tutorialManager)=>{
					// Runs once Layout_PowerUp is initialized in PowerUpScene and explains the
					// level-up flow in Popup_Tutorial.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "ゴールドを使って女の子の\nレベルを上げることができます。\nレベルUPさせたい女の子を\nタップしてください。";
					layout.GetComponent<PopupController>().OpenPopup();
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_PowerUp", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// The end flag is written here, one step before the final one, and the timer
					// restarts for the reminder loop below.
					UserData.SetTutorialViewed("Tutorial_AddCharacter_End", true);
					NiconicoCommentController.SetNewComment(20);
					tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_PowerUp", checkAction = (tutorialManager)=>{
					// Completes once either girl 1 or girl 2 is no longer at level 1. Otherwise,
					// every time the timer passes 5 seconds it is reset and comment 20 is posted
					// again. For example, at 5.02 seconds the timer returns to 0 and a reminder
					// appears.
					if(UserData.GetGirlLevel(1) != 1 || UserData.GetGirlLevel(2) != 1) return true;
					if(tutorialManager.timer > 5) {
						tutorialManager.timer = 0;
						NiconicoCommentController.SetNewComment(20);
					}
					// The action is empty; finishing this step only advances past the end of the
					// array, which destroys the manager.
					return false;
				}, action = (tutorialManager)=>{

				}}
			}
		},
		{
			"FarmLV4" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.GetGoldCount() >= 20000;}, action = (tutorialManager)=>{
					
					// Triggered by a gold count of at least 20000 in FarmScene. It readies
					// "FarmLV4_test" and starts the story prefab directly.
					StoryController.SetStoryReady("FarmLV4_test",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// Reveals bottom button 6 with its finger and removes its placeholder. It then
					// clears "Level4Visit" and sets "ShopOpen".
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_6");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_6/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(180f, -300f);
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_6_Hatena");
					UserData.SetTutorialViewed("Level4Visit", false);
					UserData.SetTutorialViewed("ShopOpen", true);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_ShopTop", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Always true, so this runs as soon as Layout_ShopTop is active. It sets the
					// campaign flag and points at the shop's finger.
					UserData.SetTutorialViewed("CampaignPopupOn", true);//キャンペーン
					
					L2_LayoutController.GetLayout("Layout_ShopTop").Show("Finger");
					GlobalLayoutController.SpotLightOn(12f, 83f);
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_AddCharacter", checkAction = (tutorialManager)=>{
					return UserData.GetGoldCount() >= 20000;}, action = (tutorialManager)=>{
					// Scrolls the AddCharacter list to y 920 and sets the clip offset to the
					// opposite value, then locks scrolling so the finger at (-280, -100) stays
					// aligned. This step also requires at least 20000 gold.
					L2_LayoutController.GetLayout("Layout_AddCharacter").Find("Scroll").transform.localPosition = new Vector3(0f, 920f, 0f);
					L2_LayoutController.GetLayout("Layout_AddCharacter").Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0f, -920f, 0f);
					L2_LayoutController.GetLayout("Layout_AddCharacter").Show("Scroll/Finger");
					GlobalLayoutController.SpotLightOn(-280f, -100f);
					L2_LayoutController.GetLayout("Layout_AddCharacter").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
					//OK押すまで選択不可
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_AddCharacter", checkAction = (tutorialManager)=>{
					// Advances once the character purchase confirmation popup's object is active.
					return L2_LayoutController.GetLayout("Popup_CharaBuyConfirm").FindGameObject().activeSelf;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_AddCharacter").Hide("Scroll/Finger");
					L2_LayoutController.GetLayout("Popup_CharaBuyConfirm").Show("Alpha/Contents/Finger");
					GlobalLayoutController.SpotLightOn(150f, -150f);
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_AddCharacter", checkAction = (tutorialManager)=>{
					// Advances when the purchase-done popup is showing. If neither popup is
					// showing, the index goes back two steps, to the step that scrolls the list
					// and shows Scroll/Finger. While only the confirmation popup is open, it keeps
					// waiting.
					bool check = false;
					if(L2_LayoutController.GetLayout("Popup_CharaBuyDone").FindGameObject().activeSelf){
						check = true;
					} else
					if(!L2_LayoutController.GetLayout("Popup_CharaBuyConfirm").FindGameObject().activeSelf){
						tutorialManager.ReverseTwoStep();
					}
					return check;
				}, action = (tutorialManager)=>{
					// Moves the pointer to the done popup and unlocks the list scroll.
					UserData.SetTutorialViewed("FingerFinish", true);
					
					L2_LayoutController.GetLayout("Popup_CharaBuyConfirm").Hide("Alpha/Contents/Finger");
					L2_LayoutController.GetLayout("Popup_CharaBuyDone").Show("Alpha/Contents/Finger");
					GlobalLayoutController.SpotLightOn(20f, -95f);
					L2_LayoutController.GetLayout("Layout_AddCharacter").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
					//OK押したら選択可
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_MemberEdit", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// The popup opens as soon as Layout_MemberEdit is active, because the
					// condition is always true.
					GlobalLayoutController.SpotLightOff();
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "追加したいキャラを\nタップしましょう";
					layout.GetComponent<PopupController>().OpenPopup();
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_MemberEdit", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// Positions the finger by member count, 200 units per slot. Up to 5 members
					// use the row at y 88; more members use the row at y -112, counted from the
					// sixth. For example, 2 members gives finger x -200 and spotlight x -180 at y
					// 88, while 7 members gives the same x values at y -112.
					if(Layout_MemberEdit.battleMemberData.Count <= 5){
						L2_LayoutController.GetLayout("Layout_MemberEdit").Find("Scroll/FingerPanel/Finger").transform.localPosition = new Vector3(-600 + 200*Layout_MemberEdit.battleMemberData.Count, 88f, 0f);
						L2_LayoutController.GetLayout("Layout_MemberEdit").Show("Scroll/FingerPanel/Finger");
						GlobalLayoutController.SpotLightOn(-580 + 200*Layout_MemberEdit.battleMemberData.Count, 88f);
					} else {
						L2_LayoutController.GetLayout("Layout_MemberEdit").Find("Scroll/FingerPanel/Finger").transform.localPosition = new Vector3(-600 + 200*(Layout_MemberEdit.battleMemberData.Count-5), -112f, 0f);
						L2_LayoutController.GetLayout("Layout_MemberEdit").Show("Scroll/FingerPanel/Finger");
						GlobalLayoutController.SpotLightOn(-580 + 200*(Layout_MemberEdit.battleMemberData.Count-5), -112f);
					}
					// Locks the member scroll so the computed finger position stays on the
					// intended slot; the next step unlocks it.
					L2_LayoutController.GetLayout("Layout_MemberEdit").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_MemberEdit", checkAction = (tutorialManager)=>{
					// Waits for Layout_MemberEdit.buttleGirlUp to become true.
					return Layout_MemberEdit.buttleGirlUp;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_MemberEdit").Hide("Scroll/FingerPanel/Finger");
					GlobalLayoutController.SpotLightOff();
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "これでメインメンバーに\nキャラを追加できました！";
					layout.GetComponent<PopupController>().OpenPopup();
					L2_LayoutController.GetLayout("Layout_MemberEdit").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_MemberEdit", checkAction = (tutorialManager)=>{
					return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					// Once the confirmation popup closes, sets "StatusOpen" and points back at
					// bottom button 2.
					UserData.SetTutorialViewed("StatusOpen", true);
					
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_2/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-210f, -300f);
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_PowerUp", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Runs on the first active Layout_PowerUp frame. It hides the bottom-button
					// finger and shows the one inside the PowerUp list.
					GlobalLayoutController.SpotLightOff();
					L2_LayoutController.GetLayout("Layout_PowerUp").Show("Scroll/Finger");
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_2/BottomButton_3_Finger");
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// Completes the tutorial once slot 3 of the battle member list is nonzero,
					// checked back in FarmScene.
					return UserData.GetBattleMemberGirlListIndex(3) != 0;}, action = (tutorialManager)=>{
					UserData.SetTutorialViewed("Tutorial_FarmLV4_End", true);
					StoryController.SetStoryReady("KaraBuyFinish", ()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
			}
		},
		{
			"FarmLV5" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.GetGoldCount() >= 20000;}, action = (tutorialManager)=>{
					// This has the same 20000 gold trigger and story launch pattern as FarmLV4,
					// using the "FarmLV5_test" story.
					StoryController.SetStoryReady("FarmLV5_test",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// Points at the FarmShop entry and clears "Level5Visit".
					L2_LayoutController.GetLayout("Layout_Farm").Show("FrontUI/FarmShop/TutrialFinger");
					GlobalLayoutController.SpotLightOn(460f, -300f);
					UserData.SetTutorialViewed("Level5Visit", false);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{return UserData.GetGoldCount() >= 20000;}, action = (tutorialManager)=>{
					// This step also requires at least 20000 gold. Below that, the shop is shown
					// with no finger.
					L2_LayoutController.GetLayout("Layout_FarmShop").Show("Scroll/FirstTrain/Finger");
					GlobalLayoutController.SpotLightOn(-360f, -160f);
					L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// If no station is owned yet and the FirstTrain finger is inactive, the index
					// goes back one step so it is shown again. Otherwise the step advances once
					// the first-station popup is active.
					if(UserData.Farm_GetStationLevel() == 0 &&!L2_LayoutController.GetLayout("Layout_FarmShop").Find("Scroll/FirstTrain/Finger").activeSelf){
						tutorialManager.ReverseStep();
						return false;
					} else {
						return L2_LayoutController.GetLayout("Popup_FarmShop_FirstStation").gameObject.activeSelf;
					}
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Popup_FarmShop_FirstStation").Show("Alpha/Contents/Finger");
					GlobalLayoutController.SpotLightOn(150f, -130f);
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					// Both the popup closing and a station level of exactly 1 are needed. Closing
					// the popup without buying keeps the step waiting.
					return !L2_LayoutController.GetLayout("Popup_FarmShop_FirstStation").gameObject.activeSelf
						&& UserData.Farm_GetStationLevel() == 1;
				}, action = (tutorialManager)=>{
					// Swaps bottom buttons 4 and 5 for their placeholder versions. StationBuy's
					// first step reverses this swap.
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_4_Hatena");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_5_Hatena");
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_4");
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_5");
					GlobalLayoutController.SpotLightOff();
					// The next step waits for Popup_TutorialTrain's GameObject to close before
					// pointing at bottom button 1.
					var layout = L2_LayoutController.GetLayout("Popup_TutorialTrain");
					layout.GetComponent<PopupController>().OpenPopup();
				}},
				new TutorialSettingBase{targetScene = "ShopScene", targetLayout = "Layout_FarmShop", checkAction = (tutorialManager)=>{
					return !L2_LayoutController.GetLayout("Popup_TutorialTrain").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_1/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-460f, -300f);
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.Farm_GetStationLevel() == 1;}, action = (tutorialManager)=>{
					
					// Triggered back in FarmScene while the station level is 1; it only readies
					// the "StationBuy" story.
					StoryController.SetStoryReady("StationBuy",()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;}, action = (tutorialManager)=>{
						// The same zoom pattern as above, aimed at the station. With mag 1 the
						// scroll sits at (-1700, -1200) and the clip offset is (1700, 1200).
						var mag = MachineSpec.GetMaxZoomSize();
						// Applies the zoom described above and sets the train restart time to 0.
						// The timer restart gives the 2 second wait of the final step.
						L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer").transform.localScale = new Vector3(mag, mag, mag);
						L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").transform.localPosition = new Vector3(-1700f*mag, -1200f*mag, 0f);
						L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(1700f*mag, 1200f*mag, 0f);
						UserData.Farm_SetTrainRestartTime(0);
						tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return tutorialManager.timer > 2;}, action = (tutorialManager)=>{
					// This is the last step; the end flag is set before the "TrainWait" story is
					// readied.
					UserData.SetTutorialViewed("Tutorial_FarmLV5_End", true);
					StoryController.SetStoryReady("TrainWait",()=>{});
				}},
			}
		},
		{
			"StationBuy" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.GetGoldLogCount("Train") >= 10;}, action = (tutorialManager)=>{
					
					// Runs once the "Train" gold log count reaches 10. It hides the train finger
					// and restores bottom buttons 4 and 5 from their placeholders.
					UserData.SetTutorialViewed("Tutorial_StationBuy_Start", true);
					L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/Train");
					
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_4_Hatena");
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_5_Hatena");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_4");
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_5");
					// Both the viewed flag and the "RaidBoss&PropertyOpen" flag are set before the
					// "EastAndWestBattle" story is readied.
					UserData.SetTutorialViewed("Tutorial_StationBuy_Viewed", true);
					UserData.SetTutorialViewed("RaidBoss&PropertyOpen", true);
					StoryController.SetStoryReady("EastAndWestBattle", ()=>{});
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// After the story, it points at bottom button 4.
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_4/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(-75f, -300f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_RaidBossTop").FindUILabel("Data/UserName").text != string.Empty;}, action = (tutorialManager)=>{
					StoryController.SetStoryReady("UserName",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					var layout = L2_LayoutController.GetLayout("Popup_Rule");
					layout.GetComponent<PopupController>().OpenPopup();
					// Sets "Story_UserName_Viewed" after opening the rule popup; the next
					// condition requires this flag along with the popup being closed.
					UserData.SetTutorialViewed("Story_UserName_Viewed", true);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{
					return !L2_LayoutController.GetLayout("Popup_Rule").gameObject.activeSelf && UserData.IsTutorialViewed("Story_UserName_Viewed");
				}, action = (tutorialManager)=>{
					StoryController.SetStoryReady("RuleDescriptionClose",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					// Points at the raid boss button at (420, -255). The next step fires on the
					// first active Layout_RaidBoss frame, because its condition is always true.
					L2_LayoutController.GetLayout("Layout_RaidBossTop").Show("Bottom/Button_RaidBoss/TutrialFinger");
					GlobalLayoutController.SpotLightOn(420f, -255f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBoss", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_RaidBoss").Show("StageList/TutrialFinger");
					GlobalLayoutController.SpotLightOn(-30f, 170f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBoss", checkAction = (tutorialManager)=>{
					// Waits for the stage confirmation popup and then only turns the spotlight
					// off.
					return L2_LayoutController.GetLayout("Popup_StageKakunin").gameObject.activeSelf;
				}, action = (tutorialManager)=>{
					GlobalLayoutController.SpotLightOff();
				}},
				new TutorialSettingBase{targetScene = "RaidBossBattleScene", targetLayout = "Layout_RaidBossBattle", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Runs on entering the battle scene. It posts comment 18, restarts the timer
					// for comment 19 after 5 seconds, and records "FirstBattleVisit".
					GlobalLayoutController.SpotLightOff();
					NiconicoCommentController.SetNewComment(18);
					tutorialManager.timer = 0;
					UserData.SetTutorialViewed("FirstBattleVisit", true);
				}},
				new TutorialSettingBase{targetScene = "RaidBossBattleScene", targetLayout = "Layout_RaidBossBattle", checkAction = (tutorialManager)=>{
					return tutorialManager.timer > 5;
				}, action = (tutorialManager)=>{
					NiconicoCommentController.SetNewComment(19);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBoss", checkAction = (tutorialManager)=>{
					// The flag recorded in battle lets this step fire on the return to
					// Layout_RaidBoss. The end flag is set here, before the last story starts.
					return L2_LayoutController.GetLayout("Layout_RaidBoss").initialized && UserData.IsTutorialViewed("FirstBattleVisit");
				}, action = (tutorialManager)=>{
					UserData.SetTutorialViewed("Tutorial_StationBuy_End", true);
					StoryController.SetStoryReady("RaidBossFirstBattle",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
			}
		},
		{
			"PropertyBuy" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.RaidBoss_IsClearSubStage(RaidBoss.currentRaidBossId, 1, 1);}, action = (tutorialManager)=>{

					// Triggered once sub-stage 1-1 of the current raid boss is cleared. Both
					// PropertyBuy flags are set before the story is started.
					UserData.SetTutorialViewed("Tutorial_PropertyBuy_Start", true);
					UserData.SetTutorialViewed("Tutorial_PropertyBuy_Viewed", true);
					StoryController.SetStoryReady("RaidBossFirstBattleClear",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !StoryController.isEnable;}, action = (tutorialManager)=>{
					// After the story, it points at bottom button 5.
					L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_5/BottomButton_3_Finger");
					GlobalLayoutController.SpotLightOn(55f, -300f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_PropertyShop", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_PropertyShop").initialized;}, action = (tutorialManager)=>{
					// Runs once Layout_PropertyShop is initialized and starts the "PropertyVisit"
					// story.
					StoryController.SetStoryReady("PropertyVisit",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_PropertyShop", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					// Moves the pointer from the bottom button to the map finger at (300, 40).
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_5/BottomButton_3_Finger");
					L2_LayoutController.GetLayout("Layout_PropertyShop").Show("Map/TutrialFinger");
					GlobalLayoutController.SpotLightOn(300f, 40f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_PropertyArea", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_PropertyArea").initialized && Layout_PropertyArea.viewArea == "Hokkaido";}, action = (tutorialManager)=>{
					// Reached only when the area layout is initialized and
					// Layout_PropertyArea.viewArea equals "Hokkaido"; any other area keeps this
					// step waiting. The area scroll is locked here.
					L2_LayoutController.GetLayout("Layout_PropertyShop").Hide("Map/TutrialFinger");
					L2_LayoutController.GetLayout("Layout_PropertyArea").Show("Scroll/TutrialFinger");
					GlobalLayoutController.SpotLightOn(-335f, 50f);
					L2_LayoutController.GetLayout("Layout_PropertyArea").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_PropertyList", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_PropertyList").initialized && Layout_PropertyList.stationName == "猫の里";}, action = (tutorialManager)=>{
					// Requires Layout_PropertyList.stationName to equal the exact string in the
					// condition. It locks the list scroll and releases the area scroll that the
					// previous step locked.
					L2_LayoutController.GetLayout("Layout_PropertyArea").Hide("Scroll/TutrialFinger");
					L2_LayoutController.GetLayout("Layout_PropertyList").Show("Scroll/TutrialFinger");
					GlobalLayoutController.SpotLightOff();
					L2_LayoutController.GetLayout("Layout_PropertyList").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
					L2_LayoutController.GetLayout("Layout_PropertyArea").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_PropertyList", checkAction = (tutorialManager)=>{
					// A separate initialized guard returns false before the property levels are
					// read.
					if(!L2_LayoutController.GetLayout("Layout_PropertyList").initialized) return false;
					// Either property reaching exactly level 1 completes the step; a higher level
					// does not match this condition.
					return UserData.Farm_GetPropertyLevel("Nekono_Sento") == 1||UserData.Farm_GetPropertyLevel("IshikiTakai_Manekineko") == 1;
				}, action = (tutorialManager)=>{
					// Both end flags are stored before the "PropertyBuy" story is launched as the
					// final action.
					L2_LayoutController.GetLayout("Layout_PropertyList").Hide("Scroll/TutrialFinger");
					UserData.SetTutorialViewed("Tutorial_PropertyBuy_End", true);
					UserData.SetTutorialViewed("Story_PropertyBuy_End", true);
					StoryController.SetStoryReady("PropertyBuy",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
			}
		},
		{
			"FarmLV6" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					return L2_LayoutController.GetLayout("Layout_Farm").initialized;}, action = (tutorialManager)=>{
						// Points at bottom button 2 once Layout_Farm is initialized.
						L2_LayoutController.GetLayout("GlobalLayout").Show("BottomButtons/BottomButton_2/BottomButton_3_Finger");
						GlobalLayoutController.SpotLightOn(-210f, -300f);
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_PowerUp", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_PowerUp").initialized;}, action = (tutorialManager)=>{
					// In Layout_PowerUp it moves the pointer to the list header and locks the
					// scroll until Layout_LeaderEdit opens.
					L2_LayoutController.GetLayout("GlobalLayout").Hide("BottomButtons/BottomButton_2/BottomButton_3_Finger");
					L2_LayoutController.GetLayout("Layout_PowerUp").Show("Scroll/Header/TutrialFinger");
					GlobalLayoutController.SpotLightOn(400f, 95f);
					L2_LayoutController.GetLayout("Layout_PowerUp").Find("Scroll").GetComponent<UIScrollView>().enabled = false;
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_LeaderEdit", checkAction = (tutorialManager)=>{
					// The "&& true" leaves the condition equal to the initialized check alone.
					return L2_LayoutController.GetLayout("Layout_LeaderEdit").initialized && true;
				}, action = (tutorialManager)=>{
					GlobalLayoutController.SpotLightOff();
					L2_LayoutController.GetLayout("Layout_PowerUp").Hide("Scroll/Header/TutrialFinger");
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "リーダーにしたいキャラを\nタップしてみましょう！";
					layout.GetComponent<PopupController>().OpenPopup();
					L2_LayoutController.GetLayout("Layout_PowerUp").Find("Scroll").GetComponent<UIScrollView>().enabled = true;
				}},
				new TutorialSettingBase{targetScene = "PowerUpScene", targetLayout = "Layout_LeaderEdit", checkAction = (tutorialManager)=>{
					// Advances once the leader ID returned by UserData.GetLeaderGirlId() differs
					// from "PrKyouka".
					return L2_LayoutController.GetLayout("Layout_LeaderEdit").initialized && UserData.GetLeaderGirlId() != "PrKyouka";
				}, action = (tutorialManager)=>{
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "リーダーを変更しました！\nまたリーダーを別のキャラに変更したいときはいつでもここから変更できます。";
					layout.GetComponent<PopupController>().OpenPopup();
				}}
			}
		},
		{
			"FarmLV7" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_Farm").initialized;}, action = (tutorialManager)=>{
					
					// Sets the login bonus number to 1 and raises
					// LoginBonusPopupController.isNeedView. The next two steps wait for isViewing
					// to turn true and then false.
					UserData.getLoginBonusNumber = 1;
					LoginBonusPopupController.isNeedView = true;
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return LoginBonusPopupController.isViewing;}, action = (tutorialManager)=>{
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return !LoginBonusPopupController.isViewing;}, action = (tutorialManager)=>{
					// After the bonus display ends, "FirstTutorialEnd" is stored. The story
					// callback then changes to TitleScene with an empty second argument and false.
					UserData.SetTutorialViewed("FirstTutorialEnd", true);
					StoryController.SetStoryReady("LoginBonusGet",()=>{L2.Control.ChangeScene("TitleScene", string.Empty, false);});
				}},
			}
		},
		{
			"SoldOut" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelect", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_ItemSelect").initialized;}, action = (tutorialManager)=>{
					
					// Opens Popup_Tutorial3 once Layout_ItemSelect is initialized. The next step
					// waits for that popup to close.
					GlobalLayoutController.SpotLightOff();
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial3");
					layout.GetComponent<PopupController>().OpenPopup();
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelect", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial3").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// Sets "ItemSellStart" and reveals the ItemSelect_ButtonOmakase button with
					// its finger.
					UserData.SetTutorialViewed("ItemSellStart", true);
					L2_LayoutController.GetLayout("Layout_ItemSelect").Show("ItemSelect_ButtonOmakase");
					L2_LayoutController.GetLayout("Layout_ItemSelect").Show("TutorialFinger3");
					GlobalLayoutController.SpotLightOn(-275f, -300f);
				}},
				new TutorialSettingBase{targetScene = "FarmUIScene", targetLayout = "Layout_ItemSelect", checkAction = (tutorialManager)=>{
					// Once shelf slot 1 is nonzero, the pointer moves to TutorialFinger2.
					return !(UserData.Farm_GetMainShopShelfItem(1) == 0);
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_ItemSelect").Hide("TutorialFinger3");
					L2_LayoutController.GetLayout("Layout_ItemSelect").Show("TutorialFinger2");
					GlobalLayoutController.SpotLightOn(285f, -300f);
				}},
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Always true, so the spotlight is cleared on the first active Layout_Farm
					// frame after leaving FarmUIScene, and that ends SoldOut.
					GlobalLayoutController.SpotLightOff();
				}},
			}
		},
		{
			"OnigiriBonus" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					
					// This single step fires on the first eligible FarmScene frame and launches
					// the "SalesBonus" story.
					StoryController.SetStoryReady("SalesBonus",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}}
			}
		},
		{
			"FingerDelete" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{return UserData.Farm_GetShopLevel("Pudding") != 0 && UserData.Farm_IsOpenedShopPresentBox("Pudding");}, action = (tutorialManager)=>{
					// BuyPlantAfter starts this tutorial. It removes the Pudding finger once the
					// Pudding shop exists and its present box has been opened.
					L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/Pudding");
				}}
			}
		},
		{
			"TrainFinger" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "FarmScene", targetLayout = "Layout_Farm", checkAction = (tutorialManager)=>{
					// Shows the train finger once the train's moveStatus is Stay. StationBuy's
					// first step hides it again.
					return Layout_Farm.trainController.moveStatus == TrainController.MoveStatus.Stay;}, action = (tutorialManager)=>{
						L2_LayoutController.GetLayout("Layout_Farm").Show("Scroll/Sizer/TutorialFinger/Train");
				}}
			}
		},
		{
			"Ranking" , new TutorialSettingBase[]{
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
					// Always true, so it runs on the first active Layout_RaidBossTop frame and
					// starts the "RankingCheck" story.
					StoryController.SetStoryReady("RankingCheck",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossTop", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_RaidBossTop").Show("Bottom/Button_Ranking/TutrialFinger");
					GlobalLayoutController.SpotLightOn(-380f, -250f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossRanking", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_RaidBossRanking").initialized;}, action = (tutorialManager)=>{
					// Moves the spotlight into the ranking screen and restarts the timer for a 2
					// second pause before the explanation popup.
					L2_LayoutController.GetLayout("Layout_RaidBossTop").Hide("Bottom/Button_Ranking/TutrialFinger");
					GlobalLayoutController.SpotLightOn(-220f, 100f);
					tutorialManager.timer = 0;
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossRanking", checkAction = (tutorialManager)=>{return tutorialManager.timer > 2;}, action = (tutorialManager)=>{
				
					GlobalLayoutController.SpotLightOff();
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "ここで自分の順位を確認できます。";
					layout.GetComponent<PopupController>().OpenPopup();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossRanking", checkAction = (tutorialManager)=>{return !L2_LayoutController.GetLayout("Popup_Tutorial").gameObject.activeSelf;}, action = (tutorialManager)=>{
					// After the ranking popup closes, the "RankingReward" story starts. The prize
					// button finger appears once that story ends.
					StoryController.SetStoryReady("RankingReward",()=>{});
					GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
					storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
					storyObject.GetComponent<StoryController>().StoryStart();
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossRanking", checkAction = (tutorialManager)=>{
					return !StoryController.isEnable;
				}, action = (tutorialManager)=>{
					L2_LayoutController.GetLayout("Layout_RaidBossRanking").Show("Scroll/Ranking_ButtonPrize/TutrialFinger");
					GlobalLayoutController.SpotLightOn(-435f, 140f);
				}},
				new TutorialSettingBase{targetScene = "RaidBossScene", targetLayout = "Layout_RaidBossRankingPrize", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_RaidBossRankingPrize").initialized;}, action = (tutorialManager)=>{
					// This is the last Ranking step. It explains the prize screen, then removes
					// the prize finger and the spotlight.
					var layout = L2_LayoutController.GetLayout("Popup_Tutorial");
					layout.FindUILabel("Alpha/Contents/Label").text = "ここでランキングの報酬と東西戦での勝利報酬が確認できます。";
					layout.GetComponent<PopupController>().OpenPopup();
					L2_LayoutController.GetLayout("Layout_RaidBossRanking").Hide("Scroll/Ranking_ButtonPrize/TutrialFinger");
					GlobalLayoutController.SpotLightOff();
				}},
			}
		},
		{"RaidBoss2"  , new TutorialSettingBase[]{
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2Top", checkAction = (tutorialManager)=>{return L2_LayoutController.GetLayout("Layout_RaidBoss2Top").initialized;}, action = (tutorialManager)=>{
				// This follows the StationBuy raid boss sequence step for step, using the
				// RaidBoss2 scenes and layouts in its place.
				StoryController.SetStoryReady("UserName",()=>{});
				GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
				storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
				storyObject.GetComponent<StoryController>().StoryStart();
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2Top", checkAction = (tutorialManager)=>{
				return !StoryController.isEnable;
			}, action = (tutorialManager)=>{
				var layout = L2_LayoutController.GetLayout("Popup_Rule");
				layout.GetComponent<PopupController>().OpenPopup();
				// The same "Story_UserName_Viewed" flag as StationBuy is reused here and required
				// by the next condition.
				UserData.SetTutorialViewed("Story_UserName_Viewed", true);
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2Top", checkAction = (tutorialManager)=>{
				return !L2_LayoutController.GetLayout("Popup_Rule").gameObject.activeSelf && UserData.IsTutorialViewed("Story_UserName_Viewed");
			}, action = (tutorialManager)=>{
				StoryController.SetStoryReady("RuleDescriptionClose",()=>{});
				
				GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
				storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
				storyObject.GetComponent<StoryController>().StoryStart();
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2Top", checkAction = (tutorialManager)=>{
				return !StoryController.isEnable;
			}, action = (tutorialManager)=>{
				L2_LayoutController.GetLayout("Layout_RaidBoss2Top").Show("Bottom/Button_RaidBoss/TutrialFinger");
				GlobalLayoutController.SpotLightOn(420f, -255f);
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2March", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
				L2_LayoutController.GetLayout("Layout_RaidBoss2March").Show("Stage1/TutrialFinger");
				// Uses a different spotlight y for the stage finger depending on
				// L2.Globals.platformMode: -117 on Android and 24 otherwise.
				if(L2.Globals.platformMode == L2.PlatformMode.Android){
					GlobalLayoutController.SpotLightOn(-333f, -117f);
				} else {
					GlobalLayoutController.SpotLightOn(-333f, 24f);
				}
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2March", checkAction = (tutorialManager)=>{
				return L2_LayoutController.GetLayout("Popup_StageKakunin").gameObject.activeSelf;
			}, action = (tutorialManager)=>{
				GlobalLayoutController.SpotLightOff();
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2BattleScene", targetLayout = "Layout_RaidBoss2Battle", checkAction = (tutorialManager)=>{return true;}, action = (tutorialManager)=>{
				// As in StationBuy, it records "FirstBattleVisit" on entering battle, and the
				// final step keys on that flag back in Layout_RaidBoss2March.
				GlobalLayoutController.SpotLightOff();
				NiconicoCommentController.SetNewComment(18);
				tutorialManager.timer = 0;
				UserData.SetTutorialViewed("FirstBattleVisit", true);
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2BattleScene", targetLayout = "Layout_RaidBoss2Battle", checkAction = (tutorialManager)=>{
				return tutorialManager.timer > 5;
			}, action = (tutorialManager)=>{
				NiconicoCommentController.SetNewComment(19);
			}},
			new TutorialSettingBase{targetScene = "RaidBoss2Scene", targetLayout = "Layout_RaidBoss2March", checkAction = (tutorialManager)=>{
				// Sets the same "Tutorial_StationBuy_End" flag and readies the same
				// "RaidBossFirstBattle" story as the StationBuy tutorial.
				return L2_LayoutController.GetLayout("Layout_RaidBoss2March").initialized && UserData.IsTutorialViewed("FirstBattleVisit");
			}, action = (tutorialManager)=>{
				UserData.SetTutorialViewed("Tutorial_StationBuy_End", true);
				StoryController.SetStoryReady("RaidBossFirstBattle",()=>{});
				GameObject storyObject = (GameObject)GameObject.Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)));
				storyObject.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
				storyObject.GetComponent<StoryController>().StoryStart();
			}},
		}},
	};

	/// <summary>
	/// Marks which tutorials currently have a manager. The keys must match tutorialSetting, because
	/// SetTutorialStart reads this dictionary with the indexer, which throws KeyNotFoundException
	/// for a missing name.
	/// </summary>
	private static Dictionary<string, bool> _isEnable = new Dictionary<string, bool>(){
		{"MainTutorial", false},
		{"BuyPlantAfter", false},
		{"MainShopTutorial", false},
		{"PowerUpOpen", false},
		{"AddCharacter", false},
		{"FarmLV4", false},
		{"FarmLV5", false},
		{"StationBuy", false},
		{"PropertyBuy", false},
		{"FarmLV6", false},
		{"FarmLV7", false},
		{"SoldOut", false},
		{"OnigiriBonus", false},
		{"FingerDelete", false},
		{"TrainFinger", false},
		{"Ranking", false},
		{"RaidBoss2", false},
	};

	/// <summary>
	/// Returns the live dictionary rather than a copy, so outside writes change what
	/// SetTutorialStart treats as already running.
	/// </summary>
	public static Dictionary<string, bool> isEnable{
		get{return _isEnable;}
	}
	
	/// <summary>
	/// Starts one tutorial by name. A tutorial already flagged as running is ignored, so repeated
	/// calls do not create duplicate managers.
	/// </summary>
	public static void SetTutorialStart(string tutorialName){
		// The flag is raised before the object is created. It is cleared only by SetStart or
		// SkipStep once the index passes the end of the table.
		if(_isEnable[tutorialName]) return;
		_isEnable[tutorialName] = true;
		// The object name is prefixed with "TutorialManager_" and includes the tutorial name, so
		// concurrent tutorials have distinct objects.
		GO =new GameObject("TutorialManager_"+tutorialName);
		// Keeps the manager alive across scene loads, which the tutorial needs because its steps
		// span several scenes.
		DontDestroyOnLoad(GO);
		TutorialManager tutorialManager = GO.AddComponent<TutorialManager>();
		// SetStart must run before the first Update for isReady to become true; AddComponent does
		// not call it.
		tutorialManager.SetStart(tutorialName);
	}

	/// <summary>
	/// Holds only the most recently created manager object; each SetTutorialStart call overwrites
	/// it.
	/// </summary>
	private static GameObject GO;
	
	/// <summary>
	/// Seconds accumulated from Time.deltaTime, but only on frames where the step's scene and
	/// layout gates pass. Actions reset it to 0 to time the next step's delay.
	/// </summary>
	float timer;
	/// <summary>
	/// Set only by SetStart after a valid step is loaded. While it is false, Update does nothing.
	/// </summary>
	bool isReady;
	/// <summary>
	/// Key into tutorialSetting and into the UserData step store.
	/// </summary>
	string tutorialName;
	/// <summary>
	/// Index into tutorialData. It is persisted after every change, so a restarted tutorial resumes
	/// at the same step.
	/// </summary>
	public int step;
	/// <summary>
	/// The step array for tutorialName, taken from the shared static table.
	/// </summary>
	TutorialSettingBase[] tutorialData;

	/// <summary>
	/// Loads saved progress. If the tutorials are switched off, it returns before loading anything,
	/// leaving isReady false and the running flag still set.
	/// </summary>
	public void SetStart(string setTutorialName){
		if(UserData.IsTutorialOff()) return;
		tutorialName = setTutorialName;
		// Resumes from the persisted index rather than from zero.
		step = UserData.GetTutorialStep(tutorialName);
		// An unknown name throws KeyNotFoundException here, because the dictionary indexer is
		// used.
		tutorialData = tutorialSetting[tutorialName];
		
		// A saved step at or past the array length means the tutorial has already finished. For
		// example, step 3 with a 3-entry table clears the flag and destroys the object without
		// running anything.
		if(step >= tutorialData.Length){
			_isEnable[tutorialName] = false;
			Destroy(gameObject);
			return;
		}
		// Only now can Update start evaluating steps.
		isReady = true;
	}

	/// <summary>
	/// Runs once per frame. It evaluates the current step only after the scene, layout and
	/// tutorial-off gates pass, and at most one step advances per frame.
	/// </summary>
	public void Update(){
		if(!isReady) return;
		// Uses the name of the last loaded level; any other scene pauses both the step and its
		// timer.
		if(Application.loadedLevelName != tutorialData[step].targetScene) return;
		
		// The layout is looked up fresh every frame, so a layout created later is picked up once
		// it exists.
		var layout = L2_LayoutController.GetLayout(tutorialData[step].targetLayout);
		if(layout==null) return;
		if(!layout.initialized) return;
		// The step also waits while the layout's GameObject is inactive, which lets one scene host
		// steps gated on different layouts.
		if(!layout.FindGameObject().activeSelf) return;
				
		// When tutorials are turned off mid-run, progress is pushed past any table length and the
		// manager is torn down.
		if(UserData.IsTutorialOff()){
			// SkipStep then raises this to 100001, saves it, and finds it past the end of every
			// table, so the flag clears and the object is destroyed.
			step = 100000;
			SkipStep();
			return;
		}

		// Accumulated before the condition runs, so timer-based conditions see this frame's time.
		timer += Time.deltaTime;
		
		// The condition may itself call ReverseStep or ReverseTwoStep and return false. The next
		// frame then evaluates the earlier step instead.
		if(!tutorialData[step].checkAction.Invoke(this)) return;
		// Runs the action and advance in the same frame, so each action runs once for each time
		// its step is reached.
		tutorialData[step].action.Invoke(this);
		
		// Advances and persists; if that was the final step, the manager is destroyed.
		SkipStep();
	}
	
	/// <summary>
	/// Increments and saves the step even when tutorialData is null, as it is if SetStart never
	/// completed.
	/// </summary>
	public void SkipStep(){
		step ++;
		// The new index is persisted before the end-of-table check, so a finished tutorial is
		// stored with an index at or past the table length.
		UserData.SetTutorialStep(tutorialName, step);
		if(tutorialData==null) return;
		// Past the last entry, the running flag is cleared so the tutorial can be started again.
		// The saved index makes SetStart finish immediately on any later start.
		if(step >= tutorialData.Length){
			_isEnable[tutorialName] = false;
			Destroy(gameObject);
			return;
		}
	}
	
	/// <summary>
	/// Called only from conditions, which then return false, so Update does not advance and the
	/// previous step runs again next frame.
	/// </summary>
	private void ReverseStep(){
		step --;
		UserData.SetTutorialStep(tutorialName, step);
	}
	/// <summary>
	/// Each call site sits at least two entries into its table, so the index stays non-negative.
	/// </summary>
	private void ReverseTwoStep(){
		step-=2;
		UserData.SetTutorialStep(tutorialName, step);
	}
}
