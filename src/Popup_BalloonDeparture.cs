/*
 * Shows a confirmation popup before the balloon departs, built from the Popup_BalloonDeparture
 * prefab under the layout root and driven through the static OpenPopup and ClosePopup methods.
 * OpenPopup stores the new instance in static fields, starts the fade and scale intro and then
 * fills in images, labels and button handlers. The intro chains a backdrop fade, a panel fade and
 * scale, and a cat sequence through AddAnimationTask completion delegates. Confirming calls
 * BigBalloon.Departure, and its callback closes both popups, launches the balloon, scrolls the
 * farm view and, the first time only, starts a follow-up tutorial story.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L0;
using com.dornetro.unityLibraries.L1;
using com.dornetro.unityLibraries.L2;
using L3;

public class Popup_BalloonDeparture : L3_MonoBehaviour {

	/// <summary>
	/// These statics are shared by the static open and close methods, so only one popup is tracked
	/// at a time. A second OpenPopup overwrites them.
	/// </summary>
	static GameObject GO;
	static Transform TF;
	static Popup_BalloonDeparture self;
	/// <summary>
	/// Set only when this confirmation is the one that first marks the tutorial as viewed. The
	/// departure callback reads it later to decide whether to run the story steps.
	/// </summary>
	bool storyFlag = false;
    /// <summary>
    /// Cached in ViewAnimation. HideAnimation2 fades through it, so the popup must have been opened
    /// before it is closed.
    /// </summary>
    UIWidget alphaController;

    public static void OpenPopup() {
		GO = (GameObject)GameObject.Instantiate( com.dornetro.unityLibraries.L2.Asset.Load("Popup_BalloonDeparture", typeof(GameObject) ) as GameObject );
		TF = GO.transform;
		// Unity keeps the world transform when the parent changes, so the local scale is reset to
		// 1 afterwards to undo any scaling by the new parent.
		TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localScale = new Vector3(1, 1, 1);
		self = GO.GetComponent<Popup_BalloonDeparture>();
		GO.SetActive(true);
		// ViewAnimation hides the cat and zeroes the alphas before SetImage wires the content, so
		// the popup starts hidden.
		self.ViewAnimation();
		self.SetImage();
	}

	/// <summary>
	/// Requires OpenPopup to have run, because this calls through self. The GameObject is destroyed
	/// only when the hide sequence finishes.
	/// </summary>
	public static void ClosePopup() {
		self.HideAnimation();
	}
	
	//==================================================================
	// 画像関連
	//==================================================================
	private void SetImage(){
		// One atlas is loaded and assigned to every sprite below.
		UIAtlas atlas1 = ( Resources.Load("Common/Image/CommonUI/CommonNguiPrefab", typeof(GameObject) ) as GameObject).GetComponent<UIAtlas>();
		((UITexture)Find("Alpha/Middle/Texture").GetComponent<UITexture>()).mainTexture = Resources.Load("Common/Image/CommonTexture/PopUpBase_Middle", typeof(Texture2D)) as Texture2D;
		((UISprite)Find("Alpha/Middle/PopUp_Peke").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/CatFace").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/LeftHand").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/RightHand").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Contents/TutrialFinger1").GetComponent<UISprite>()).atlas = atlas1;
		
		// With zero food the fixed Label1 is shown. Otherwise Label2 gets text containing the
		// count, and only one label is ever active.
		if(BalloonDepartureUIController.nowFoodCount == 0){
			Find("Alpha/Contents/Label1").SetActive(true);
			Find("Alpha/Contents/Label2").SetActive(false);
		}
		else{
			// The count sits between NGUI colour tags, so a count of 3 appears as "3個" in the
			// second colour.
			Find("Alpha/Contents/Label2").GetComponent<UILabel>().text = "[692e15]食材を[ff1e00]" + BalloonDepartureUIController.nowFoodCount + "個[692e15]持って冒険に出かけます";
			Find("Alpha/Contents/Label1").SetActive(false);
			Find("Alpha/Contents/Label2").SetActive(true);
		}
		
		// The close mark and Cancel both run the hide animation. OK runs Departure instead.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent( Find("Alpha/Middle/PopUp_Peke"), () => { ClosePopup(); }, UIButtonMessage.Trigger.OnClick );
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent( Find("Alpha/Contents/DeparturePopup_ButtonCancel"), () => { ClosePopup(); }, UIButtonMessage.Trigger.OnClick );
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent( Find("Alpha/Contents/DeparturePopup_ButtonOK"), () => { Departure(); }, UIButtonMessage.Trigger.OnClick );
		// The finger hint shows until Departure marks this tutorial key as viewed.
		if(!UserData.IsTutorialViewed("BalloonDepartureUIViewd")){
			Find("Alpha/Contents/TutrialFinger1").gameObject.SetActive(true);
		}
	}
	
	private void Departure(){
		// The key is marked viewed before BigBalloon.Departure reports back, so only the first
		// confirmation sets storyFlag.
		if(!UserData.IsTutorialViewed("BalloonDepartureUIViewd")){
			UserData.SetTutorialViewed("BalloonDepartureUIViewd", true);
			storyFlag = true;
		}
		// The food count is read again here, at confirmation time. Every later step runs inside
		// the callback, in this order.
		BigBalloon.Departure(BalloonDepartureUIController.nowFoodCount, delegate(){
			ClosePopup();
			BalloonDepartureUIController.ClosePopup();
			BalloonManager.FlyBalloon();
			BalloonManager.Reload();
			// The clip offset mirrors the local position, so (-925, 414) is paired with (925,
			// -414) and the visible region stays consistent.
			Layout_Farm.self.Find("Scroll").transform.localPosition = new Vector3(-925f, 414f, 0f);
			Layout_Farm.self.Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector2(925f, -414f);
			
			if(storyFlag){
				Layout_Farm.self.Find("Scroll/Sizer/StreetStall").GetComponent<StreetStallManager>().Initialize();
				Layout_Farm.self.Hide("Scroll/Sizer/FukubukuroCat");
				Layout_Farm.self.Find("Scroll/Sizer/TutorialFinger/ReceptionCat").SetActive(true);
				// The first delegate is empty. The second registers the BalloonTutorial2 story,
				// whose callback moves the scroll again.
				Layout_Farm.self.AddWaitTask("BalloonTutorial2_wait", 5f, delegate(){
				}, delegate(){
					StoryController.SetStoryReady("BalloonTutorial2", delegate(){
						// Uses the same mirrored pair: position (73, -465) with clip offset (-73,
						// 465).
						Layout_Farm.self.Find("Scroll").transform.localPosition = new Vector3(73f, -465f, 0f);
						Layout_Farm.self.Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector2(-73f, 465f);
					});
				});
			}
		});
	}
	
	/// <summary>
	/// Every lookup helper searches under TF. Unity's Transform.Find returns null for a missing
	/// path, so any path that is not in the prefab throws here.
	/// </summary>
	UnityEngine.GameObject Find(string target){
		return FindTransform(target).gameObject;
	}
	UnityEngine.Transform FindTransform(string target) {
		return TF.Find(target);
	}
	UISprite FindUISprite(string target) {
		return TF.Find(target).GetComponent<UISprite>();
	}
	void Show(string target) {
		TF.Find(target).gameObject.SetActive(true);
	}
	void Hide(string target) {
		TF.Find(target).gameObject.SetActive(false);
	}
	
	//==================================================================
	// アニメーション処理
	//==================================================================
	private void ViewAnimation(){	
		// This must run before any task that fades alphaController.
		alphaController = Find("Alpha").GetComponent<UIWidget>();
		Hide("Alpha/Cat");
		alphaController.alpha = 0;
		// AlphaGray is looked up from the root, not under Alpha, so it keeps its own fade separate
		// from the panel.
		FindUISprite("AlphaGray").alpha = 0;
		// The update delegate writes r into the backdrop alpha. The completion delegate starts
		// step two.
		AddAnimationTask("ViewAnimation", 0.1f, 0, 0, 0f, 0.5f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindUISprite("AlphaGray").alpha = r;
		}, delegate(){
			ViewAnimationStep2();
		});
	}
	private void ViewAnimationStep2(){		
		// Three tasks are registered together. The panel alpha and scale are driven through their
		// update delegates, and catsIn is started from the completion delegate of the last scale
		// task.
		AddAnimationTask("ViewAnimation", 0.1f, 0, 0, 0f, 1f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			alphaController.alpha = r;
		}, delegate(){
		});
		AddAnimationTask("ViewAnimation2", 0.2f, 0, 0, 0.9f, 1.05f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, delegate(){
		});
		AddAnimationTask("ViewAnimation2", 0.1f, 0, 0, 1.05f, 1f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, delegate(){
			catsIn();
		});
	}
	
	/// <summary>
	/// Resets the cat sprites and positions, shows the cat with the right hand hidden, then queues
	/// tasks under the name cat1. Their updates move the left hand and face, and their completions
	/// raise the left hand's depth and switch sprites.
	/// </summary>
	void catsIn(){
		FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace1";
		FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand1";
		
		FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0f, -84f, 0);
		FindUISprite("Alpha/Cat/LeftHand").depth = 6;
		FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, -9f, 0);
		Show("Alpha/Cat");
		Hide("Alpha/Cat/RightHand");
		
		// Completes the first hand move by lifting the left hand from depth 6 to 15.
		System.Action action = delegate(){
			FindUISprite("Alpha/Cat/LeftHand").depth = 15;
		};
		AddAnimationTask("cat1", 0.2f, 0.2f, 0, -9f, 9f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, r, 0);
		}, action);
		// The first task already received the earlier delegate object, so this reassignment only
		// affects the task registered next.
		action = delegate(){
		};
		AddAnimationTask("cat1", 0.1f, 0, 0, 9f, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, delegate(){
		}, 
		delegate(float r){
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, r, 0);
		}, action);
		AddAnimationTask("cat1", 0.3f, 0.2f, 0, -84f, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.QuadraticOut, null, null,
		delegate(float r){
			FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0f, r, 0);
		}, null);
		
		// These Empty tasks have no-op updates, so their effect comes only from their completions:
		// showing the right hand and then swapping sprites twice.
		AddAnimationTask("cat1", 0.5f, 0, 0, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null,
		delegate(float r){
		}, delegate(){
			Show("Alpha/Cat/RightHand");
		});
		AddAnimationTask("cat1", 0.05f, 0, 0, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null,
		delegate(float r){
		}, delegate(){
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand2";
		});
		AddAnimationTask("cat1", 0.05f, 0, 0, 0, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null,
		delegate(float r){
		}, delegate(){
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand3";
			FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace2";
		});
	}
	
	/// <summary>
	/// The close sequence scales the panel through its update delegate and chains HideAnimation2
	/// from its completion delegate.
	/// </summary>
	protected void HideAnimation(){
		AddAnimationTask("HideAnimation", 0.1f, 0, 0, 1f, 1.05f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, delegate(){
			HideAnimation2();
		});
	}
	protected void HideAnimation2(){
		AddAnimationTask("HideAnimation", 0.2f, 0, 0, 1f, 0.9f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, 
		delegate(float r){
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, delegate(){
			
		});
		
		// The backdrop gets half the panel alpha: r = 1 gives 0.5 and r = 0 gives 0.
		AddAnimationTask("HideAnimation2", 0.2f, 0, 0, 1f, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, 
		delegate(float r){
			alphaController.alpha = r;
			FindUISprite("AlphaGray").alpha = r / 2;
		}, delegate(){
			// The popup is destroyed from this completion delegate, and GO is cleared afterwards.
			GameObject.Destroy( GO ); GO = null;
		});
	}
}
