/*
 * Base class for NGUI popups built around an "Alpha" root that holds one of three panel sizes, a
 * cat figure and the gray backdrop "AlphaGray". OpenPopup finds the active size, wires that
 * panel's close button, places the cat and starts a staged show: the backdrop fades, then the
 * panel fades with a scale pop, then the cat animates. Hiding plays a scale pulse and fade and
 * then deactivates the GameObject. All timing goes through one animator that Loop advances each
 * frame, and subclasses hook in through the three virtual PopUp methods.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class PopupController : L2_LayoutController
{

	/// <summary>
	/// Cat offset under "Alpha" for each panel size; the keys must match the popupSize strings that
	/// OpenPopup sets.
	/// </summary>
	private static Dictionary<string, Vector3> catPosition = new Dictionary<string, Vector3>()
	{
		{ "Big", new Vector3(-368, 304, 0) },
		{ "Middle", new Vector3(-310, 249, 0) },
		{ "Small", new Vector3(-310, 220, 0) },
	};

	private string popupSize;
	protected UIWidget alphaController;
	/// <summary>
	/// Plain SpriteRenderers are faded by hand in every fade, alongside alphaController.
	/// </summary>
	public List<SpriteRenderer> alphaSpriteRenderers = new List<SpriteRenderer>();

	protected com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

	public virtual void PopUpLoop()
	{
	}

	public virtual void PopUpInitialize()
	{
	}

	public virtual void PopUpOnActive()
	{
	}

	public override void Initialize()
	{
		alphaController = Find("Alpha").GetComponent<UIWidget>();
		PopUpInitialize();
	}

	public override void Loop()
	{
		// Animations advance only while Loop is called, and each name registered on animator moves
		// forward here.
		animator.Update(Time.time);
		PopUpLoop();
	}

	public void OpenPopup()
	{
		// Stops any show, cat or hide sequence still running, so reopening during a close does not
		// leave a hide that would later deactivate the popup.
		animator.Cancel("ViewAnimation");
		animator.Cancel("ViewAnimation2");
		animator.Cancel("cat1");
		animator.Cancel("HideAnimation");
		animator.Cancel("HideAnimation2");

		// The size comes from which panel child is active, checked Big first and then Middle;
		// Small is used when neither is active.
		if (Find("Alpha/Big").activeSelf)
		{
			popupSize = "Big";
			ClickEvent.SetOnClickEvent(Find("Alpha/Big/PopUp_Peke"), delegate 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				HideAnimation(null);
			}, UIButtonMessage.Trigger.OnClick);
		}
		else if (Find("Alpha/Middle").activeSelf)
		{
			popupSize = "Middle";
			ClickEvent.SetOnClickEvent(Find("Alpha/Middle/PopUp_Peke"), delegate 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				HideAnimation(null);
			}, UIButtonMessage.Trigger.OnClick);
		}
		else
		{
			popupSize = "Small";
			ClickEvent.SetOnClickEvent(Find("Alpha/Small/PopUp_Peke"), delegate 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
				HideAnimation(null);
			}, UIButtonMessage.Trigger.OnClick);
		}
		
		FindTransform("Alpha/Cat").localPosition = catPosition[popupSize];
		
		ViewAnimation();
		SetEnable();
		PopUpOnActive();
	}

	public void ClosePopup()
	{
		HideAnimation();
	}

	private void ViewAnimation()
	{
		Hide("Alpha/Cat");
		// Everything starts fully transparent so the fades below begin at zero.
		alphaController.alpha = 0;
		FindUISprite("AlphaGray").alpha = 0;
		
		foreach (SpriteRenderer alphaSpriteRenderer in alphaSpriteRenderers)
		{
			alphaSpriteRenderer.color = new Color(1, 1, 1, 0f); 
		}
		// The backdrop rises only to 0.5, and HideAnimation2 fades it as r / 2, which starts at
		// that same 0.5 when r = 1.
		animator.Add("ViewAnimation", 0.1f, 0f, 0, 0.5f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindUISprite("AlphaGray").alpha = r;
		},delegate 
		{
			ViewAnimationStep2();
		});
	}
	private void ViewAnimationStep2()
	{
		animator.Add("ViewAnimation",  0.1f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			alphaController.alpha = r;
			foreach (SpriteRenderer alphaSpriteRenderer in alphaSpriteRenderers)
			{
				alphaSpriteRenderer.color = new Color(1, 1, 1, r);
			}
		},
		delegate { });
		
		// Scale goes from 0.9 up to 1.05 and back to 1 for a pop, and the last stage's completion
		// brings in the cat.
		animator.Add("ViewAnimation2",  0.2f, 0f, 0.9f, 1.05f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		},
		delegate { });
		
		animator.Add("ViewAnimation2",  0.1f, 0f, 1.05f, 1f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		},
		delegate
		{
			catsIn();
		});
	}

	private void catsIn()
	{
		FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace1";
		FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand1";
		FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0, -84, 0);
		// The left hand starts at depth 6 and is set to 15 once its first move ends, which changes
		// its draw order against the other cat sprites.
		FindUISprite("Alpha/Cat/LeftHand").depth = 6;
		FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0, -9, 0);
		Show("Alpha/Cat");
		Hide("Alpha/Cat/RightHand");
		animator.Add("cat1", 0.2f, 0.2f, -9, 9, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0, r, 0);
		}, 
		delegate 
		{
			FindUISprite("Alpha/Cat/LeftHand").depth = 15;
		});
		
		animator.Add("cat1", 0.1f, 0, 9, 0, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, delegate
		{
		}, delegate (float r)
		{
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0, r, 0);
		}, 
		delegate 
		{

		});
		
		animator.Add("cat1", 0.3f, 0.2f, -84, 0, com.dornetro.unityLibraries.L2.Animator.Animation.QuadraticOut, null, null, delegate (float r)
		{
			FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0, r, 0);
		});
		
		// These entries use Animation.Empty with no update body, so their completions only pace
		// the right hand appearing and its sprite and face swaps.
		animator.Add("cat1", 0.5f, 0, 0, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, delegate (float r)
		{
		},
		delegate 
		{
			Show("Alpha/Cat/RightHand");

		});

		animator.Add("cat1", 0.05f, 0, 0, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, delegate (float r)
		{
		},
		delegate 
		{
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand2";
		});
		animator.Add("cat1", 0.05f, 0, 0, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, delegate (float r)
		{
		},
		delegate 
		{
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand3";
			FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace2";
		});
	}

	protected void HideAnimation(System.Action finishAction = null)
	{
		animator.Add("HideAnimation",  0.1f, 0f, 1f, 1.05f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, 
		delegate
		{
			HideAnimation2(finishAction);
		});
	}
	
	protected void HideAnimation2(System.Action finishAction = null)
	{
		animator.Add("HideAnimation",  0.2f, 0f, 1f, 0.9f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		},
		delegate { });
		
		animator.Add("HideAnimation2",  0.2f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Animator.Animation.Linear, null, null, delegate (float r)
		{
			alphaController.alpha = r;
			FindUISprite("AlphaGray").alpha = r / 2;
			foreach (SpriteRenderer alphaSpriteRenderer in alphaSpriteRenderers)
			{
				alphaSpriteRenderer.color = new Color(1, 1, 1, r);
			}
		},
		delegate 
		{
			if (finishAction != null) finishAction();
			// The caller's action runs before the popup deactivates itself.
			gameObject.SetActive(false);
		});
	}
	
}
