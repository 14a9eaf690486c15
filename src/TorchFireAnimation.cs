/*
 * Cycles a torch sprite through five frames, one every 0.2 seconds, using sprites looked up in
 * Start and kept in a cache shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TorchFireAnimation : MonoBehaviour {
	private const float cycle = 0.2f;
	private SpriteRenderer fireSprite;
	/// <summary>
	/// Static, so every torch rewrites the same five keys in Start; Array.Find stores null for a
	/// name it does not find.
	/// </summary>
	private static Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();
	private int step;
	private float wait;

	private void Start() {
		fireSprite = GetComponent<SpriteRenderer>();
		var sprites = Resources.LoadAll<Sprite>("Scenes/FarmScene/Image/Ground/FarmBackgroundSprites");
		spriteCache["TorchFire_1"] = Array.Find(sprites, sprite => sprite.name.Equals("TorchFire_1"));
		spriteCache["TorchFire_2"] = Array.Find(sprites, sprite => sprite.name.Equals("TorchFire_2"));
		spriteCache["TorchFire_3"] = Array.Find(sprites, sprite => sprite.name.Equals("TorchFire_3"));
		spriteCache["TorchFire_4"] = Array.Find(sprites, sprite => sprite.name.Equals("TorchFire_4"));
		spriteCache["TorchFire_5"] = Array.Find(sprites, sprite => sprite.name.Equals("TorchFire_5"));
		step = 1;
		wait = cycle;
	}

	private void Update() {
		wait -= Time.deltaTime;
		// Resets to the full cycle instead of carrying the overshoot, so a long frame stretches
		// the cycle, and at most one step is taken per frame.
		if(wait > 0f) { return; }
		wait = cycle;
		step++;
		// Steps run 2, 3, 4, 5, 1, so the first change, after 0.2 seconds, shows frame 2.
		if(step > 5) { step = 1; }
		fireSprite.sprite = spriteCache["TorchFire_" + step];
	}
}
