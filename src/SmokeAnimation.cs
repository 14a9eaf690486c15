/*
 * Repeatedly fades a smoke sprite out as it drifts up and to the right and grows, driven each
 * frame by the countdown in animationTime.
 */
using System;
using UnityEngine;

/* 煙モクモク */

public class SmokeAnimation : MonoBehaviour {
	private Transform TF;
	private Vector3 startPosition;
	private SpriteRenderer smokeSprite;

	private float animationTime;
	private float z;
	private float newX;
	private float newY;
	private float scale;

	public void Awake() {
		TF = transform;
		startPosition = TF.localPosition;
		smokeSprite = GetComponent<SpriteRenderer>();
		z = -1000f;
		smokeSprite.sprite = (Resources.Load("Scenes/FarmScene/Image/Common/FarmCommonSprite_Prefab") as GameObject).GetComponent<SpriteManager>().GetSprite("smoke");  // 読み込み時、喫煙時に、モクモク状態にするため。
	}

	public void OnEnable() {
		// A random start phase keeps puffs enabled together out of step.
		animationTime = UnityEngine.Random.Range(0f, 1f);
	}

	// ごりごり処理の中に書くな
	public void Update() {
		// Falls by 0.25 per second, so 1 down to -0.2 takes 4.8 seconds, and the last 0.8 seconds
		// are fully transparent.
		animationTime -= Time.deltaTime / 4f;
		if(animationTime < -0.2f) { animationTime = 1f; }
		if(animationTime < 0f) {
			smokeSprite.color = new Color(1f, 1f, 1f, 0f);
		} else {
			smokeSprite.color = new Color(1f, 1f, 1f, animationTime);
		}
		// At animationTime 0.5 the puff sits 25 right and 100 up from its start, at scale 150.
		newX = startPosition.x + 50f * (1f - animationTime);
		newY = startPosition.y + 200f * (1f - animationTime);
		TF.localPosition = new Vector3(newX, newY, z);
		scale = (2f - animationTime) * 100f;
		TF.localScale = new Vector3(scale, scale, scale);
	}
}
