/*
 * Loops a ping-pong frame animation on this object's own SpriteRenderer: frames 1 to 5 and back to
 * 1, each change queued as a 0.1 second wait task, then a random pause before SetAnimation queues
 * the next cycle.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;

public class MainShopTopCatAnimation : L2_MonoBehaviour {
	#region pivate prameters
	private SpriteRenderer catSR;
	public SpriteManager spriteManager;
	#endregion

	#region unity standard methods
	private void OnEnable() {
		catSR = GetComponent<SpriteRenderer>();
		// Runs before queuing, so if it removes tasks left from an earlier enable, a re-enable
		// starts only one cycle.
		TaskAllClear();
		SetAnimation();
	}
	#endregion

	#region animation
	private void SetAnimation() {
		catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_1");
		Action setSprite;
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_2");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_3");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_4");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_5");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		// The frames now count back down, 4, 3, 2, 1, so the motion reverses rather than jumping
		// to frame 1.
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_4");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_3");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_2");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => catSR.sprite = spriteManager.GetSprite("MainShop1_Animation1_1");
		AddWaitTask("Animation", 0.1f, null, setSprite);
		setSprite = () => SetAnimation();
		// The eight 0.1 second delays total 0.8 seconds; with this 0 to 2 second pause, a cycle
		// spans 0.8 to 2.8 seconds.
		AddWaitTask("Animation", UnityEngine.Random.Range(0f, 2f), null, setSprite);
	}
	#endregion
}
