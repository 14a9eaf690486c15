/*
 * Shows a single champion popup. View loads a prefab, places it under the layout root, picks the
 * Big, Middle or Small frame by which child is active, and fills in the crown sprite and win
 * count. It also wires the close and OK buttons. All state is static, so only one popup exists at
 * a time, and every tween goes through the shared animator that Update advances. Showing runs
 * ViewAnimation, ViewAnimationStep2 and then catsIn, each started from a completion callback.
 * Closing runs HideAnimation, HideAnimation2 and finally Hide, which destroys the instance so View
 * can run again.
 */
using System;
using System.Collections.Generic;

using UnityEngine; 

using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

using Animator = com.dornetro.unityLibraries.L2.Animator;


public class Popup_GetCampion : L2_MonoBehaviour {

	/// <summary>
	/// Set at the end of View and cleared in Hide; while it is true, further View calls return at
	/// once.
	/// </summary>
	private static bool isViewing =false;
	
	private static GameObject GO;
	
	static	private Transform TF;
	
	private static List<SpriteRenderer> alphaSpriteRenderers = new List<SpriteRenderer>();
	
	protected static Animator animator = new Animator();
	
	/// <summary>
	/// Local position of the cat for each frame size, looked up with popupSize once the frame is
	/// chosen.
	/// </summary>
	private static Dictionary<string,Vector3> catPosition=new Dictionary<string, Vector3>(){
		{"Big",new Vector3(-368,304,0)},
		{"Middle",new Vector3(-310,249,0)},
		{"Small",new Vector3(-310,220,0)}
	};
	
	
	/// <summary>
	/// Always one of the three keys of catPosition, since every branch of View assigns one before
	/// the lookup.
	/// </summary>
	private static string popupSize;
	
	
	// ====================================
	// Gets
	// ====================================
	
	protected static UIWidget alphaController;

	
	
	
	// ====================================
	// Events
	// ====================================
	
	void Update () {
		
		// Advances the shared static animator each frame with the current game time; every tween
		// and completion callback of the popup runs through this call.
		animator.Update(Time.time);		
	}
	
	
	// ====================================
	// Method
	// ====================================
	
	public static void View ()
	{
		if(isViewing){
			return;
		}
		// ------------------------------------
		// 初期化
		// ------------------------------------
		var _o=Asset.Load("Popup_GetCampion",typeof(GameObject)) as GameObject;
		GO= UnityEngine.Object.Instantiate(_o) as GameObject;
		TF=GO.transform;
		TF.parent=L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localPosition =new Vector3(0,0,0);
		TF.localScale    =new Vector3(1,1,1);
		
		
		
		
		alphaController =TF.Find("Alpha").GetComponent<UIWidget>();

		
		// The frame is chosen from the prefab's active children in the order Big, Middle, Small;
		// if neither Big nor Middle is active, Small is used without being checked.
		if(TF.Find("Alpha/Big").gameObject.activeSelf){
			
			popupSize="Big";
			TF.Find("Alpha/Big/PopUp_Peke").gameObject.SetActive(true);
			ClickEvent.SetOnClickEvent(TF.Find("Alpha/Big/PopUp_Peke"),()=>{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip,1.0f);
				HideAnimation();
			});
			
			
		}else if(TF.Find("Alpha/Middle").gameObject.activeSelf){
			
			popupSize="Middle";
			TF.Find("Alpha/Middle/PopUp_Peke").gameObject.SetActive(true);
			ClickEvent.SetOnClickEvent(TF.Find("Alpha/Middle/PopUp_Peke"),()=>{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip,1.0f);
				HideAnimation();
			});
			
			
		}else{
			
			popupSize="Small";
			TF.Find("Alpha/Small/PopUp_Peke").gameObject.SetActive(true);
			ClickEvent.SetOnClickEvent(TF.Find("Alpha/Small/PopUp_Peke"),()=>{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip,1.0f);
				HideAnimation();
			});
			
		}
		
		
		TF.Find("Alpha/Cat").localPosition=catPosition[popupSize];
		
		
		// ---
		ViewAnimation();
		
		
		int cnt=RaidBoss2.championList[UserData.serverUserId];

		
		TF.Find("Alpha/Contents/Crown/Crown").GetComponent<UISprite>().spriteName=
			"GetCrown_"+RaidBoss2.GetChampionCrownStatus(UserData.serverUserId);
		
		TF.Find("Alpha/Contents/Count").GetComponent<UILabel>().text=cnt+"回";

		// Counts 1, 2, 3, 5 and 10 keep the crown and hide the Champion node; any other count,
		// such as 4, hides the crown and leaves Champion visible.
		if(cnt!=1 && cnt!=2 && cnt!=3 && cnt!=5 && cnt!=10){
			TF.Find("Alpha/Contents/Crown").gameObject.SetActive(false);
		}else{
			TF.Find("Alpha/Contents/Champion").gameObject.SetActive(false);
		}
			

		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/ButtonOK"),()=>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip))as AudioClip,1.0f);
			HideAnimation();
		});
		
		
		
		// Set only after setup, so later View calls are refused until Hide clears the flag.
		isViewing=true;

	}
	
	
	/// <summary>
	/// Called only from the last completion callback of HideAnimation2, after the fade and any
	/// finish action.
	/// </summary>
	private static void Hide()
	{
		
		UnityEngine.Object.Destroy(GO);
		GO=null;
		isViewing=false;
	}
	
	
	
	
	
	
	private static void ViewAnimation()
	{
		// The cat stays hidden until catsIn, which the final scale tween's completion callback
		// starts.
		TF.Find("Alpha/Cat").gameObject.SetActive(false);
		// Restarts itself from its own completion callback, so the Light keeps turning from 0 to
		// 360 degrees.
		AfterShockAnimation();
		
		// Everything starts transparent so the tweens can fade it in; the gray overlay fades
		// first, and its completion starts ViewAnimationStep2.
		alphaController.alpha=0;
		TF.Find("AlphaGray").GetComponent<UISprite>().alpha=0;
		foreach(var spr in alphaSpriteRenderers){
			spr.color=new Color(1,1,1,0);
		}
		
		
		animator.Add("ViewAnimation" , 0.1f, 0f,0f , 0.5f ,Animator.Animation.Linear,null,null,
		             
			(float r)=>{
				TF.Find("AlphaGray").GetComponent<UISprite>().alpha=r;
			},ViewAnimationStep2
		);

		
	}
	
	
	


	
	private static void ViewAnimationStep2()
	{
		


		animator.Add("ViewAnimation" , 0.1f, 0f, 0f , 1 ,Animator.Animation.Linear,null,null,
			             
			(float r)=>{
				alphaController.alpha=r;
				foreach(var spr in alphaSpriteRenderers){
					spr.color=new Color(1,1,1,r);
				}
			},()=>{}
		);
		
		
		// The scale values 0.9 to 1.05 and then 1.05 back to 1 give a slight overshoot before
		// settling; the second scale entry's completion calls catsIn.
		animator.Add("ViewAnimation2" , 0.2f, 0f, 0.9f , 1.05f ,Animator.Animation.Linear,null,null,
		             
			(float r)=>{

				TF.Find("Alpha").localScale=new Vector3(r,r,r);
			},()=>{}
		);
		
		
		animator.Add("ViewAnimation2" , 0.1f, 0f, 1.05f , 1f ,Animator.Animation.Linear,null,null,
		             
			(float r)=>{
				TF.Find("Alpha").localScale=new Vector3(r,r,r);
			},catsIn
		);
		
		
		
	}
	
	
	private static void catsIn()
	{
		// Sprites, positions and depth are reset every time before the cat is shown.
		TF.Find("Alpha/Cat/RightHand").GetComponent<UISprite>().spriteName="PopUp_RightHand1";
		TF.Find("Alpha/Cat/CatFace").GetComponent<UISprite>().spriteName="PopUp_CatFace1";
		
		TF.Find("Alpha/Cat/CatFace").localPosition=new Vector3(0,-84,0);
		// The left hand starts at depth 6 and is raised to 15 by the first cat1 completion
		// callback.
		TF.Find("Alpha/Cat/LeftHand").GetComponent<UISprite>().depth=6;
		TF.Find("Alpha/Cat/LeftHand").localPosition=new Vector3(0,-9,0);
				
		TF.Find("Alpha/Cat").gameObject.SetActive(true);		
		TF.Find("Alpha/Cat/RightHand").gameObject.SetActive(false);
		
		
		
		
		
		animator.Add("cat1" , 0.2f, 0.2f, -9f , 9 ,Animator.Animation.Linear,null,null,
			
			(float r)=>{
				
				TF.Find("Alpha/Cat/LeftHand").localPosition=new Vector3(0,r,0);
			},

			()=>{
				
				TF.Find("Alpha/Cat/LeftHand").GetComponent<UISprite>().depth=15;
				
			}
		);
		




		animator.Add("cat1" , 0.1f, 0f, 9f , 0 ,Animator.Animation.Linear,null,()=>{},
			
			(float r)=>{

				TF.Find("Alpha/Cat/LeftHand").localPosition=new Vector3(0,r,0);
			},

			()=>{}
		);
		
		
		
		animator.Add("cat1", 0.3f, 0.2f, -84f , 0f , Animator.Animation.QuadraticOut, null, null,
		             
			(float r)=>{
				TF.Find("Alpha/Cat/CatFace").localPosition=new Vector3(0,r,0);
			},
		             	
			
			null
		);


		
						
		// These Empty entries pass no values; they use only their completion callbacks, first to
		// show the right hand and then to swap its sprite and the face sprite.
		animator.Add("cat1"   , 0.5f, 0f,0f , 0 ,Animator.Animation.Empty , null, null, (float r)=>{}
			,()=>{
				TF.Find("Alpha/Cat/RightHand").gameObject.SetActive(true);					
			}
		);
		
		animator.Add("cat1"   , 0.05f, 0f,0f , 0 ,Animator.Animation.Empty , null, null, (float r)=>{}
			,()=>{
				
				TF.Find("Alpha/Cat/RightHand").GetComponent<UISprite>().spriteName="PopUp_RightHand2";
			}
		);
		
		animator.Add("cat1"   , 0.05f, 0f,0f , 0 ,Animator.Animation.Empty , null, null, (float r)=>{}
			,()=>{
				TF.Find("Alpha/Cat/RightHand").GetComponent<UISprite>().spriteName="PopUp_RightHand3";
				TF.Find("Alpha/Cat/CatFace").GetComponent<UISprite>().spriteName="PopUp_CatFace2";
			}
		);
		
		
	}


	
	
	
	/// <summary>
	/// Used by both the frame's close button and the OK button; finishAction is passed on and runs
	/// just before the popup is destroyed.
	/// </summary>
	protected static void HideAnimation(Action finishAction=null)
	{
		
		animator.Add("HideAnimation" , 0.1f, 0f,1f , 1.05f ,Animator.Animation.Linear,null,null,
		             
			(float r)=>{
				
				TF.Find("Alpha").localScale=new Vector3(r,r,r);
		},()=>{
				
			HideAnimation2(finishAction);
			
			
		});
		
		

	}
	
	
	
	
	protected static void HideAnimation2(Action finishAction=null)
	{
	
		animator.Add("HideAnimation" , 0.2f, 0f,1f , 0.9f ,Animator.Animation.Linear,null,null,
		             
			(float r)=>{
				
				TF.Find("Alpha").localScale=new Vector3(r,r,r);
			},()=>{}
		);
		
		
		
		animator.Add("HideAnimation2" , 0.2f, 0f,1f , 0 ,Animator.Animation.Linear,null,null,
		             
			(float r) =>{
				
				alphaController.alpha=r;
				// The gray overlay gets half of r, so during the fade it is always half as opaque
				// as the content.
				TF.Find("AlphaGray").GetComponent<UISprite>().alpha=r/2f;
					
				foreach(var spr in alphaSpriteRenderers){
					spr.color=new Color(1,1,1,r);
				}
				
			},
		             
			()=>{
				// The finish action runs before Hide, so the popup object still exists while it
				// runs.
				if(finishAction!=null){
					finishAction.Invoke();
				}
			
				Hide();
				
			}
		);
		
	}
	
	

		
	private static void AfterShockAnimation()
	{
		

		animator.Add("AfterShock" , 4f, 0f, 0f , 360 ,Animator.Animation.Linear,null,null,
		             
			(float r) =>{

				TF.Find("Alpha/Contents/Light").eulerAngles =new Vector3(0,0,r);

			},()=>{AfterShockAnimation();}
		);
		
	}
	
	
}
