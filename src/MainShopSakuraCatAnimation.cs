/*
 * Plays five independent looping frame animations on sprite renderers found under the
 * BigJumpObject child. OnEnable resolves the renderers by path, calls TaskAllClear, then starts
 * each loop once. Each Set…Animation method shows its first sprite at once and queues one wait
 * task per later frame under a name shared by that loop. Its last task calls the same method
 * again, so the cycle restarts. Sprites are fetched from spriteManager when each task runs, not
 * when it is queued.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;

public class MainShopSakuraCatAnimation : L2_MonoBehaviour {
	#region public parameters
	/// <summary>
	/// Source of every frame; OnEnable calls GetSprite on it directly, so it must be assigned
	/// before this component is enabled.
	/// </summary>
	public SpriteManager spriteManager;
	#endregion

	#region pivate prameters
	/// <summary>
	/// Refilled on every OnEnable; the queued lambdas read these fields rather than holding their
	/// own renderer references.
	/// </summary>
	private SpriteRenderer debuCatSR;
	private SpriteRenderer cat1TailSR;
	private SpriteRenderer cat2HeadSR;
	private SpriteRenderer cat2TailSR;
	private SpriteRenderer cat3TailSR;
	#endregion

	#region unity standard methods
	private void OnEnable() {
		// Find takes a path relative to this transform; if a child is missing it returns null and
		// GetComponent throws, so OnEnable stops before any loop is queued.
		debuCatSR = transform.Find("BigJumpObject/DebuCat").GetComponent<SpriteRenderer>();
		cat1TailSR = transform.Find("BigJumpObject/Cat1_Tail").GetComponent<SpriteRenderer>();
		cat2HeadSR = transform.Find("BigJumpObject/Cat2_Head").GetComponent<SpriteRenderer>();
		cat2TailSR = transform.Find("BigJumpObject/Cat2_Tail").GetComponent<SpriteRenderer>();
		cat3TailSR = transform.Find("BigJumpObject/Cat3_Tail").GetComponent<SpriteRenderer>();

		// Runs before any loop is queued; if it drops tasks left from an earlier enable,
		// re-enabling does not start a second copy of each loop.
		TaskAllClear();

		SetDebuCatAnimation();
		SetCat1Animation();
		SetCat2HeadAnimation();
		SetCat2TailAnimation();
		SetCat3TailAnimation();
	}
	#endregion

	#region animation
	/// <summary>
	/// Eight frame changes, with frame 6 held for 0.8 instead of 0.2 seconds, then a 2 second
	/// pause; the delays add up to 0.2×4 + 0.8 + 0.2×3 + 2 = 4.2 seconds.
	/// </summary>
	private void SetDebuCatAnimation() {
		debuCatSR.sprite = spriteManager.GetSprite("DebuCat_1");
		// One variable is reused for every frame; AddWaitTask receives the delegate value at each
		// call, so reassigning it afterwards does not change tasks already queued.
		Action action;
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_2");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_3");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_4");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_5");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_6");
		AddWaitTask("SetDebuCatAnimation", 0.8f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_7");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_8");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		action = ()=>debuCatSR.sprite = spriteManager.GetSprite("DebuCat_1");
		AddWaitTask("SetDebuCatAnimation", 0.2f, null, action);
		// The restart shows DebuCat_1 at once and queues a fresh set of tasks.
		action = ()=>SetDebuCatAnimation();
		AddWaitTask("SetDebuCatAnimation", 2f, null, action);
	}

	/// <summary>
	/// Six 0.1 second tail frames (0.6 seconds), then a random pause drawn anew each cycle, so the
	/// tail does not swing on a fixed beat.
	/// </summary>
	private void SetCat1Animation() {
		cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_1");
		Action action;
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_2");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_3");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_4");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_5");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_6");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>cat1TailSR.sprite = spriteManager.GetSprite("Cat1_Tail_1");
		AddWaitTask("SetCat1Animation", 0.1f, null, action);
		action = ()=>SetCat1Animation();
		AddWaitTask("SetCat1Animation", UnityEngine.Random.Range(0f, 2f), null, action);
	}

	/// <summary>
	/// Same pattern as the DebuCat loop: frame 6 is held for 0.6 seconds, and the eight delays
	/// total 2.0 seconds before the random pause.
	/// </summary>
	private void SetCat2HeadAnimation() {
		cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_1");
		Action action;
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_2");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_3");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_4");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_5");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_6");
		AddWaitTask("SetCat2HeadAnimation", 0.6f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_7");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_8");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>cat2HeadSR.sprite = spriteManager.GetSprite("Cat2_Head_1");
		AddWaitTask("SetCat2HeadAnimation", 0.2f, null, action);
		action = ()=>SetCat2HeadAnimation();
		// The pause falls between 0 and 5 seconds, so one cycle's delays span 2.0 to 7.0 seconds.
		AddWaitTask("SetCat2HeadAnimation", UnityEngine.Random.Range(0f, 5f), null, action);
	}

	/// <summary>
	/// Runs apart from the head loop with its own random pause, so head and tail drift out of step.
	/// </summary>
	private void SetCat2TailAnimation() {
		cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_1");
		Action action;
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_2");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_3");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_4");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_5");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_6");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>cat2TailSR.sprite = spriteManager.GetSprite("Cat2_Tail_1");
		AddWaitTask("SetCat2TailAnimation", 0.1f, null, action);
		action = ()=>SetCat2TailAnimation();
		AddWaitTask("SetCat2TailAnimation", UnityEngine.Random.Range(0f, 5f), null, action);
	}

	/// <summary>
	/// Same timing as the Cat2 tail, but with a separately drawn pause, so the two tails part after
	/// their first cycle.
	/// </summary>
	private void SetCat3TailAnimation() {
		cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_1");
		Action action;
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_2");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_3");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_4");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_5");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_6");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>cat3TailSR.sprite = spriteManager.GetSprite("Cat3_Tail_1");
		AddWaitTask("SetCat3TailAnimation", 0.1f, null, action);
		action = ()=>SetCat3TailAnimation();
		AddWaitTask("SetCat3TailAnimation", UnityEngine.Random.Range(0f, 5f), null, action);
	}
	#endregion
}
