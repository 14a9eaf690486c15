/*
 * Pools falling drops, each clone bound to one counter and daily mission name. A drop is started
 * by SetNewStart, which takes a free pool entry or recycles the oldest. SetStart then chains Jump,
 * Fall and Bounce on the Animator, with the X slide running alongside. Flic, called by the swipe,
 * flies the landed drop to its counter, counts its points when it arrives and hides it. Update
 * advances the Animator only while animatorEnable is set.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Pooled falling flag of the raid boss battle (the points are added when it drops): jumps, falls
/// to a random ground line, bounces, then flies to the flag counter when swiped. Also the base of
/// the medal and gold drops, which differ only in pool, counter and daily mission.
/// </summary>
public class RaidBossFallFlagController : MonoBehaviour {
	/// <summary>
	/// Pool of 100 made by Initialize; each subclass hides it with its own pool.
	/// </summary>
	private static RaidBossFallFlagController[] instances;
	public static GameObject baseObject;
	public static Transform parentTransform;

	/// <summary>
	/// Scratch state for StartInPool, reset at the start of each call.
	/// </summary>
	private static float oldestStartTime;
	private static RaidBossFallFlagController oldestStartController;

	public GameObject GO;
	public Transform TF;

	/// <summary>
	/// Counter the drop flies to and counts on; null for a drop that no counter shows, which flies
	/// off the top of the screen.
	/// </summary>
	private ItemGetCounterController counter;
	private string missionName;

	private Animator animator = new Animator();
	private float startTime;
	/// <summary>
	/// Base time of the X slide; SetStart adds startY / 1500, so a drop starting at y 300 slides
	/// for 1.05 seconds.
	/// </summary>
	float xPositionAnimatinTime = 0.85f;
	float jumpAnimatinTime = 0.2f;
	float getAnimationTime = 0.3f;
	/// <summary>
	/// Update advances the Animator only while this is true; it is cleared after the bounce and
	/// after the get.
	/// </summary>
	private bool animatorEnable;
	/// <summary>
	/// Set on landing; before that, Flic ignores swipes unless forced.
	/// </summary>
	private bool enableGet;
	/// <summary>
	/// Blocks a second Flic from restarting the flight to the counter.
	/// </summary>
	private bool getAnimatingFlag;
	float startX;
	float startY;
	float targetX;
	float targetY;

	int point;
	Vector3 getStartPosition;

	//**************************************************最初の処理*************************************************//
	public static void Initialize(){
		// Reads baseObject and parentTransform, so they are set before this call.
		instances = MakeInstances<RaidBossFallFlagController>(baseObject, parentTransform, 100, Layout_RaidBossBattle.flagGetCounterController, "RaidBossFlagCount");
	}

	protected static T[] MakeInstances<T>(GameObject setBaseObject, Transform setParentTransform, int count, ItemGetCounterController setCounter, string setMissionName) where T : RaidBossFallFlagController {
		// Hides the base so every clone starts inactive, which StartInPool reads as free.
		setBaseObject.SetActive(false);

		T[] pool = new T[count];
		for(int i = 0; i < count; i++){
			GameObject tmp = Instantiate(setBaseObject) as GameObject;
			tmp.transform.parent = setParentTransform;
			// Copies the base's local scale onto the clone after it is parented.
			tmp.transform.localScale = setBaseObject.transform.localScale;
			pool[i] = tmp.GetComponent<T>();
			pool[i].GO = tmp;
			pool[i].TF = tmp.transform;
			pool[i].counter = setCounter;
			pool[i].missionName = setMissionName;
		}
		return pool;
	}

	//**************************************************以下使われる処理*************************************************//
	public static void SetNewStart(int getPoint, Vector3 setPosition){
		StartInPool(instances, getPoint, setPosition);
	}

	/// <summary>
	/// Starts the first inactive drop; when all are active, the one started earliest counts 1 and
	/// is restarted.
	/// </summary>
	protected static void StartInPool<T>(T[] pool, int getPoint, Vector3 setPosition) where T : RaidBossFallFlagController {
		oldestStartController = null;
		oldestStartTime = -1;
		foreach(T controller in pool){
			// Keeps the smallest startTime seen so far; -1 means nothing has been seen yet.
			if(oldestStartTime == -1 || oldestStartTime > controller.startTime){
				oldestStartTime = controller.startTime;
				oldestStartController = controller;
			}
			// The first inactive drop is taken at once, so the oldest drop is used only when every
			// drop is active.
			if(!controller.GO.activeSelf){
				controller.SetStart(getPoint, setPosition);
				return;
			}
		}

		// The recycled drop counts 1 on its counter rather than its point, and its daily mission
		// is not raised.
		if(oldestStartController.counter != null){
			oldestStartController.counter.CountUp(1);
		}
		oldestStartController.SetStart(getPoint, setPosition);
	}

	public static RaidBossFallFlagController[] GetInstances(){
		return instances;
	}

	void Update(){
		if(animatorEnable){
			animator.Update(Time.time);
		}
	}

	void SetStart(int getPoint, Vector3 setPosition){
		point = getPoint;
		enableGet = false;
		getAnimatingFlag = false;
		// Start stamp that StartInPool uses to pick the oldest drop.
		startTime = Time.time;
		// Clears any flight or bounce still running on a recycled drop.
		animator.AllClear();
		// Undoes the shrink to 0.2 left by an earlier Flic.
		TF.localScale = new Vector3(1f, 1f, 1f);

		targetX = Random.Range(-500, 500);
		targetY = Random.Range(-270, -280);
		startX = setPosition.x;
		startY = setPosition.y;
		// Depth follows the ground line: targetY -275 gives z -675.
		TF.localPosition = new Vector3(setPosition.x, setPosition.y, -400 + targetY);

		Jump();
		// Runs alongside the Y chain; a drop starting higher slides longer.
		animator.Add(
			"AnimationX", xPositionAnimatinTime + startY / 1500f, 0f, startX, targetX,
			Animator.Animation.Linear,
			null, null,
			r => {
				TF.localPosition = new Vector3(r, TF.localPosition.y, TF.localPosition.z);
			},
			null
		);
		animatorEnable = true;
		GO.SetActive(true);
	}

	//飛び出し
	void Jump(){
		// Rises 70 units in 0.2 seconds, then hands over to Fall.
		animator.Add(
			"AnimationY", jumpAnimatinTime, 0f, startY, startY + 70f,
			Animator.Animation.QuarticOut,
			null, null,
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
			},
			() => {
				Fall();
			}
		);
	}

	//落下
	void Fall(){
		animator.Add(
			"AnimationY", 0.7f, 0f, startY + 70f, startY - 1000f,
			Animator.Animation.QuadraticIn,
			null, null,
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
				// Once the fall passes the ground line, it is clamped there and Bounce takes over.
				if(r < targetY){
					TF.localPosition = new Vector3(TF.localPosition.x, targetY, TF.localPosition.z);
					Bounce();
				}
			},
			null
		);
	}

	//着地
	void Bounce(){
		// Stops the fall still running under the same key before the bounce replaces it.
		animator.Cancel("AnimationY");
		enableGet = true;
		animator.Add(
			"AnimationY", 0.15f, 0f, targetY, targetY + 10f,
			Animator.Animation.QuinticJump,
			null, null,
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
			},
			() => {
				animatorEnable = false;
			}
		);
	}

	public void Flic(bool force = false){
		if(!enableGet && !force){
			return;
		}
		if(getAnimatingFlag){
			return;
		}

		getAnimatingFlag = true;
		// Drops whatever is left of the X slide or the bounce.
		animator.AllClear();
		getStartPosition = TF.localPosition;
		// With no counter, the drop flies straight up to y 500.
		Vector3 icon = (counter != null) ? counter.transform.localPosition : new Vector3(getStartPosition.x, 500f, 0f);

		animatorEnable = true;
		animator.Add(
			"AnimationY", getAnimationTime, 0f, 0f, 1f,
			Animator.Animation.Linear,
			null, null,
			r => {
				// Moves in a straight line to the icon (r 0.5 is halfway) while shrinking from 1
				// to 0.2.
				TF.localPosition = new Vector3(getStartPosition.x + (icon.x - getStartPosition.x) * r, getStartPosition.y + (icon.y - getStartPosition.y) * r, getStartPosition.z);
				float newScale = 1 - r * 0.8f;
				TF.localScale = new Vector3(newScale, newScale, newScale);
			},
			() => {
				// Only drops with a counter add points and raise the mission; the gold drop just
				// disappears.
				if(counter != null){
					counter.CountUp(point);
					DailyMission.UpResultIfNeed(missionName, string.Empty, 1L);
				}
				animatorEnable = false;
				GO.SetActive(false);
			}
		);
	}
}
