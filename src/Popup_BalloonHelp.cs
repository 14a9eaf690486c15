/*
 * Shows a help popup that has only a close button, built from the Popup_BalloonHelp prefab under
 * the layout root through the static OpenPopup and ClosePopup methods. It uses the same sequence
 * as Popup_BalloonDeparture. The backdrop fades first, then the panel fades and scales, then the
 * cat animation plays. Closing scales and fades the panel through chained AddAnimationTask
 * completion delegates, and the final one destroys the instance.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L0;
using com.dornetro.unityLibraries.L1;
using com.dornetro.unityLibraries.L2;
using L3;

public class Popup_BalloonHelp : L3_MonoBehaviour {

	/// <summary>
	/// Shared by the static entry points, so a new OpenPopup replaces the tracked instance.
	/// </summary>
	static GameObject GO;
	static Transform TF;
	static Popup_BalloonHelp self;
    /// <summary>
    /// Assigned in ViewAnimation and used again when the popup fades out.
    /// </summary>
    UIWidget alphaController;

    /// <summary>
    /// Reparenting keeps the world transform, so the local scale is set back to 1. The intro
    /// animation is started before the images are wired.
    /// </summary>
    public static void OpenPopup() {
		GO = (GameObject)GameObject.Instantiate( com.dornetro.unityLibraries.L2.Asset.Load("Popup_BalloonHelp", typeof(GameObject) ) as GameObject );
		TF = GO.transform;
		TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localScale = new Vector3(1, 1, 1);
		self = GO.GetComponent<Popup_BalloonHelp>();
		GO.SetActive(true);
		self.ViewAnimation();
		self.SetImage();
	}

	/// <summary>
	/// Valid only after OpenPopup, since it calls through self.
	/// </summary>
	public static void ClosePopup() {
		self.HideAnimation();
	}
	
	//==================================================================
	// 画像関連
	//==================================================================
	private void SetImage(){
		// A single shared atlas is given to each sprite below. There are no label or tutorial
		// branches here.
		UIAtlas atlas1 = ( Resources.Load("Common/Image/CommonUI/CommonNguiPrefab", typeof(GameObject) ) as GameObject).GetComponent<UIAtlas>();
		((UITexture)Find("Alpha/Middle/Texture").GetComponent<UITexture>()).mainTexture = Resources.Load("Common/Image/CommonTexture/PopUpBase_Middle", typeof(Texture2D)) as Texture2D;
		((UISprite)Find("Alpha/Middle/PopUp_Peke").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/CatFace").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/LeftHand").GetComponent<UISprite>()).atlas = atlas1;
		((UISprite)Find("Alpha/Cat/RightHand").GetComponent<UISprite>()).atlas = atlas1;
		
		// The close mark is the only wired button.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent( Find("Alpha/Middle/PopUp_Peke"), () => { ClosePopup(); }, UIButtonMessage.Trigger.OnClick );
	}
	
	/// <summary>
	/// Transform.Find returns null for an unknown path, so these helpers throw if a path is absent
	/// from the prefab.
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
		// Hides the cat and zeroes both alphas before any fade task runs.
		alphaController = Find("Alpha").GetComponent<UIWidget>();
		Hide("Alpha/Cat");
		alphaController.alpha = 0;
		FindUISprite("AlphaGray").alpha = 0;
		// The backdrop alpha follows r, and the completion delegate moves on to the panel fade and
		// scale.
		AddAnimationTask("ViewAnimation", 0.1f, 0, 0, 0f, 0.5f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindUISprite("AlphaGray").alpha = r;
		}, delegate(){
			ViewAnimationStep2();
		});
	}
	private void ViewAnimationStep2(){		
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
	/// Puts the cat sprites in their start state, then queues cat1 tasks that move the left hand
	/// and face and switch sprites in their completions.
	/// </summary>
	void catsIn(){
		FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace1";
		FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand1";
		
		FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0f, -84f, 0);
		FindUISprite("Alpha/Cat/LeftHand").depth = 6;
		FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, -9f, 0);
		Show("Alpha/Cat");
		Hide("Alpha/Cat/RightHand");
		
		// Raises the left hand's depth from 6 to 15 once the first hand move completes.
		System.Action action = delegate(){
			FindUISprite("Alpha/Cat/LeftHand").depth = 15;
		};
		AddAnimationTask("cat1", 0.2f, 0.2f, 0, -9f, 9f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null,
		delegate(float r){
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, r, 0);
		}, action);
		// The first cat1 task keeps the delegate it was given, so this new empty delegate applies
		// only to the next call.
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
		
		// These update delegates do nothing, so only the completions matter: showing the right
		// hand and then changing sprites.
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
	/// The update delegate scales the panel, and the completion delegate starts HideAnimation2.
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
		
		// The backdrop alpha is r / 2, so r = 1 gives 0.5 and r = 0 gives 0.
		AddAnimationTask("HideAnimation2", 0.2f, 0, 0, 1f, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, 
		delegate(float r){
			alphaController.alpha = r;
			FindUISprite("AlphaGray").alpha = r / 2;
		}, delegate(){
			// Destroys the instance and then clears GO.
			GameObject.Destroy( GO ); GO = null;
		});
	}
}
