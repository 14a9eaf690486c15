/*
 * Keeps a pool of ten seed clones made from a hidden template. Each clone runs its own Animator
 * every frame, and Flic flies it in a straight line to the seed counter while it shrinks, then
 * counts one seed and hides the clone. Initialize must run before GetInstances or Flic, since it
 * reads the counter position and fills the pool.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Pool of seed objects on the stage battle; a swiped seed flies to the seed counter and counts
/// one there.
/// </summary>
public class FallSeedController : MonoBehaviour {
	private static int maxInstanceCount = 10;
	private static FallSeedController[] instances;
	public static GameObject baseObject;
	public static Transform parentTransform;

	private static float iconX;
	private static float iconY;

	public GameObject GO;
	public Transform TF;

	private Animator animator = new Animator();
	private float getAnimationTime = 0.3f;
	private bool getAnimatingFlag;
	private Vector3 getStartPosition;

	//**************************************************最初の処理*************************************************//
	public static void Initialize(){
		// The icon position is read only once here, so the flight target does not follow the
		// counter if it moves later.
		iconX = Layout_Battle.seedGetCounterController.transform.localPosition.x;
		iconY = Layout_Battle.seedGetCounterController.transform.localPosition.y;

		// The template is hidden before it is cloned, so each clone also starts inactive.
		baseObject.SetActive(false);

		instances = new FallSeedController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject tmp = Instantiate(baseObject) as GameObject;
			tmp.transform.parent = parentTransform;
			tmp.transform.localScale = baseObject.transform.localScale;
			instances[i] = tmp.GetComponent<FallSeedController>();
			instances[i].GO = tmp;
			instances[i].TF = tmp.transform;
		}
	}

	public static FallSeedController[] GetInstances(){
		return instances;
	}

	void Update(){
		animator.Update(Time.time);
	}

	public void Flic(){
		if(getAnimatingFlag){
			return;
		}

		Sound.PlaySE_ItemSwipe();

		// Set before the flight starts, so a second swipe during the 0.3 s flight returns early.
		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;
		animator.Add(
			"AnimationY", getAnimationTime, 0f, 0f, 1f,
			Animator.Animation.Linear,
			null, null,
			r => {
				// At r = 0.5 the seed is halfway to the icon at scale 0.6; at r = 1 it sits on the
				// icon at scale 0.2.
				TF.localPosition = new Vector3(getStartPosition.x + (iconX - getStartPosition.x) * r, getStartPosition.y + (iconY - getStartPosition.y) * r, getStartPosition.z);
				float newScale = 1 - r * 0.8f;
				TF.localScale = new Vector3(newScale, newScale, newScale);
			},
			() => {
				Layout_Battle.seedGetCounterController.CountUp(1);
				// Cleared here so that the same clone can be swiped again once it is reused.
				getAnimatingFlag = false;
				GO.SetActive(false);
			}
		);
	}
}
