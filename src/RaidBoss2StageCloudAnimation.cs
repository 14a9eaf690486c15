/*
 * Drifts a cloud sprite left to right across the stage repeatedly. SetStart clears pending tasks
 * and starts the first pass at a random x with no wait. Each finished pass restarts from x -850 at
 * a random height, after a random wait of 0 to 5 seconds.
 */
using UnityEngine;

using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class RaidBoss2StageCloudAnimation : L2_MonoBehaviour {
	private Transform TF;
	private UISprite US;
	
	public void SetStart() {
		TaskAllClear();
		TF = transform;
		US = GetComponent<UISprite>();
		US.alpha = 0;

		SetAnimation(true);
	}
	
	private void SetAnimation(bool firstFlag = false) {
		US.alpha = 1;
		
		
		float startX = -850;
		float startY = Random.Range(300, -300);
		float waitTime = Random.Range(0f, 5f);
		float speed = Random.Range(30f, 50f);
		if (firstFlag) {
			startX = Random.Range(-850f, 800f);
			waitTime = 0;
		}
		AddWaitTask("animation", waitTime, () => {}, () => {
			TF.localPosition = new Vector3(startX, startY, 0);
		});

		float startMoveX = startX;
		float endMoveX = 850;
		AddAnimationTask("animation", speed, 0f, 0f, startMoveX, endMoveX, Easing.Linear, () => {}, () => {},
			(r) => {
				TF.localPosition = new Vector3(r, startY, 0);
			},() => {
				SetAnimation();
		});
	}
	
}
