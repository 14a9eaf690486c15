/*
 * Animates one smoke puff that rises, fades and grows, then destroys its GameObject. SmokeStart
 * must run first; until then TF is null and Update returns at once. Updates are thinned by a frame
 * counter, and the time between them is summed in selfDeltaTime, so the puff keeps its speed.
 */
using UnityEngine;

public class TrainSmokeAnimation : MonoBehaviour {
	private Transform TF;
	private Vector3 startPosition;
	private SpriteRenderer smokeSprite;

	private float animationTime;
	private float z;
	private float selfDeltaTime;
	private int frameSkipCount;
	private int frameSkipCountCycle;
	private float newX;
	private float newY;
	private float scale;
	
	public void SmokeStart() {
		TF = transform;
		startPosition = TF.localPosition;
		smokeSprite = GetComponent<SpriteRenderer>();
		// Keeps the puff's own depth, unlike SmokeAnimation's fixed z.
		z = startPosition.z;
		animationTime = 1f;
		gameObject.SetActive(true);
		smokeSprite.sprite = (Resources.Load("Scenes/FarmScene/Image/Common/FarmCommonSprite_Prefab") as GameObject).GetComponent<SpriteManager>().GetSprite("smoke");  // 読み込み時、喫煙時に、モクモク状態にするため。
	}

	// ごりごり処理の中に書くな
	public void Update() {
		if(TF == null) { return; }
		selfDeltaTime += Time.deltaTime;
		Vector3 v3 = TF.localPosition;
		// With a cycle of 1, count 1 returns and count 2 proceeds, so every second frame updates;
		// with 20, every 21st frame does.
		if(FarmManager.IsInScreen(v3.x, TF.localPosition.y, 0f)) {
			frameSkipCountCycle = 1;
		} else {
			frameSkipCountCycle = 20;
		}

		frameSkipCount++;
		if(frameSkipCount <= frameSkipCountCycle) { return; }
		frameSkipCount = 0;
		animationTime -= selfDeltaTime / 4f;
		// Unity defers Destroy until after this update, so the lines below still run; starting
		// from 1, the puff lasts about 4.8 seconds.
		if(animationTime < -0.2f) { Destroy(gameObject); }
		if(animationTime < 0f) {
			smokeSprite.color = new Color(1f, 1f, 1f, 0f);
		} else {
			smokeSprite.color = new Color(1f, 1f, 1f, animationTime);
		}
		newX = startPosition.x;
		newY = startPosition.y + 300f * (1f - animationTime);
		TF.localPosition = new Vector3(newX, newY, z);
		// The scale grows from 200 at the start to 440 at -0.2.
		scale = (2f - animationTime) * 200f;
		TF.localScale = new Vector3(scale, scale, scale);
		selfDeltaTime = 0f;
	}
}
