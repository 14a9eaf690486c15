/*
 * Loading screen that waits at least half a second and then asks the library to leave the loading
 * scene, while swapping the Captain sprite between two frames. OnActiveLayout resets the
 * countdown, and Loop subtracts each frame's deltaTime from it.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class LoadingLayout : L2_LayoutController {
	private L2.Animator animator = new L2.Animator();
	
	//最低限のローディング時間
	private static float forceMinimumWait = 0.5f;
	private static float forceWaiting;

	public override void Initialize()
	{
		//初回のみ JustAwake および JustStart が呼ばれます
		isFirstLayout = true;
	}
	
	//アクティブになった時に呼ばれるメッソド
	public override void OnActiveLayout()
	{
		forceWaiting = forceMinimumWait;
		SetCaptainWarking();
	}

	//アクティブなLayout上で常に呼ばれる
	public override void Loop()
	{
		animator.Update (Time.time);
		
		forceWaiting -= Time.deltaTime;
		if (forceWaiting > 0.0f) return;

		// Pushing the timer to 100 keeps Loop from calling the scene change again on the following
		// frames.
		forceWaiting = 100;
		L2.Control.ChangeSceneFromLoadingScene();
	}

	private void SetCaptainWarking()
	{
		FindUISprite("Captain").spriteName = "Captain_1";
		animator.Add(
			"SetCaptainWarking",
			0.5f,
			0.0f,
			0.0f,
			0.0f,
			L2.Animator.Animation.Empty,
			null,
			null,
			null,
			delegate()
			{
				FindUISprite("Captain").spriteName = "Captain_2";
			}
		);
		
		// This entry's end callback calls the method again, which resets Captain_1 and repeats the
		// two-frame cycle.
		animator.Add(
			"SetCaptainWarking",
			0.5f,
			0.0f,
			0.0f,
			0.0f,
			L2.Animator.Animation.Empty,
			null,
			null,
			null,
			delegate()
			{
				SetCaptainWarking();
			}
		);
	}
}
