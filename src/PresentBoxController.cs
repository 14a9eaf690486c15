using System;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// The present box that stands in for a newly bought plant or shop until it is tapped open.
/// ViewPresentBox shows it bouncing; OpenPresentBox plays the opening, calls the opened action
/// when the lid pops (the owner shows its contents then) and hides the box afterwards.
/// </summary>
public class PresentBoxController : MonoBehaviour {

	private Animator animator = new Animator();
	private bool opening;

	public void Update() {
		animator.Update(Time.time);
	}

	public void ViewPresentBox() {
		animator.AllClear();
		opening = false;
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.Find("FlashMini").gameObject.SetActive(false);
		gameObject.SetActive(true);
		SetBoundAnimation();
	}

	/// <summary>
	/// flashFlag also plays the FlashMini light behind the box while it opens.
	/// </summary>
	public void OpenPresentBox(Action openedAction, bool flashFlag = false) {
		if (opening) return;
		opening = true;
		animator.AllClear();
		gameObject.SetActive(true);
		GameObject flashGO = transform.Find("FlashMini").gameObject;
		flashGO.SetActive(flashFlag);
		Sound.PlaySEAutoChannel(Asset.Load("SE_farm_box", typeof(AudioClip)) as AudioClip, 1f);
		// Swells for 0.3 s, then the contents appear and the box shrinks away in 0.2 s.
		animator.Add("Open", 0.3f, 0f, 1f, 1.5f, Animator.Animation.QuadraticOut, null, null, (r) => {
			transform.localScale = new Vector3(r, r, 1f);
		}, () => {
			if (openedAction != null) openedAction();
		});
		animator.Add("Open", 0.2f, 0f, 1.5f, 0f, Animator.Animation.Linear, null, null, (r) => {
			transform.localScale = new Vector3(r, r, 1f);
		}, () => {
			flashGO.SetActive(false);
			opening = false;
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// A small hop every 2 seconds until the box is opened.
	/// </summary>
	private void SetBoundAnimation() {
		animator.Add("Bound", 0.4f, 0f, 1f, 0.8f, Animator.Animation.QuinticJump, null, null, (r) => {
			transform.localScale = new Vector3(1f + (1f - r) / 2f, r, 1f);
		}, null);
		animator.Add("Bound", 2f, 0f, 0f, 0f, Animator.Animation.Empty, null, null, null, () => SetBoundAnimation());
	}
}
