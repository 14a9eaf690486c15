/*
 * Pools falling medal sprites for the raid battle. Initialize clones a disabled template into a
 * fixed array, and SetNewStart gives each drop to the first inactive clone or, when all are busy,
 * restarts the one started earliest. Each medal runs chained tweens on its own L2.Animator: a
 * sideways drift, a jump, and a fall that stops at a random floor line and bounces. After that
 * bounce the medal can be collected, and Flic flies it to the counter icon, credits its points and
 * deactivates it for reuse.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class RaidBoss2FallMedalController : MonoBehaviour {
	/// <summary>
	/// Pool size: at most this many medals are on screen, and further drops recycle the oldest.
	/// </summary>
	private static int maxInstanceCount = 50;
	private static RaidBoss2FallMedalController[] instances;

	public static GameObject baseObject;
	private static Transform baseTransform;
	public static Transform parentTransform;

	private static ItemGetCounterController itemGetCounterController {
		get { return Layout_RaidBoss2Battle.medalGetCounterController; }
	}
	private static float iconX;
	private static float iconY;

	/// <summary>
	/// Scratch state for SetNewStart's oldest search; -1 marks that nothing has been recorded yet.
	/// </summary>
	private static float oldestStartTime;
	private static RaidBoss2FallMedalController oldestStartController;

	public GameObject GO;
	public Transform TF;

	private L2.Animator animator = new L2.Animator();
	private float xPositionAnimatinTime = 0.85f;
	private float jumpAnimatinTime = 0.2f;
	private float getAnimationTime = 0.3f;

	private float startTime;
	private bool animatorEnable;
	private bool enableGet;
	private bool getAnimatingFlag;
	private float startX;
	private float startY;
	private float targetX;
	private float targetY;
	private int point;

	private Vector3 getStartPosition;
	private float newX;
	private float newY;
	private float newScale;

	public static void Initialize(){
		Vector3 iconPosition = itemGetCounterController.transform.localPosition;
		iconX = iconPosition.x;
		iconY = itemGetCounterController.transform.localPosition.y;
		// Deactivating the template before cloning makes every clone start inactive, so each
		// counts as free in SetNewStart.
		baseObject.SetActive(false);
		baseTransform = baseObject.transform;

		instances = new RaidBoss2FallMedalController[maxInstanceCount];
		for (int i = 0; i < maxInstanceCount; i++) {
			GameObject newGO = Instantiate(baseObject) as GameObject;
			newGO.transform.parent = parentTransform;
			newGO.transform.localScale = baseTransform.localScale;
			newGO.GetComponent<RaidBoss2FallMedalController>().InstanceInitialize();
			instances[i] = newGO.GetComponent<RaidBoss2FallMedalController>();
		}
	}
	
	public static void SetNewStart(int getPoint, Vector3 setPosition){
		oldestStartController = null;
		oldestStartTime = -1.0f;
		foreach (RaidBoss2FallMedalController instance in instances) {
			//一番古い開始起動時間を記録
			if (oldestStartTime == -1.0f || oldestStartTime > instance.startTime) {
				oldestStartTime = instance.startTime;
				oldestStartController = instance;
			}

			//Active状態のインスタンスは無視
			if (instance.GO.activeSelf) {
				continue;
			}

			//Activeじゃないときに処理
			instance.SetStart(getPoint, setPosition);
			return;
		}

		//最大数以上だったら古い起動制御を停止させて再利用
		itemGetCounterController.CountUp(1);
		oldestStartController.SetStart(getPoint, setPosition);
	}

	public static RaidBoss2FallMedalController[] GetInstances(){
		return instances;
	}

	void Update(){
		if(animatorEnable){
			animator.Update(Time.time);
		}
	}

	public void InstanceInitialize(){
		GO = this.gameObject;
		TF = this.transform;
	}
	public void SetStart(int getPoint, Vector3 setPosition){
		point = getPoint;
		enableGet = false;
		getAnimatingFlag = false;
		startTime = Time.time;
		animator.AllClear();
		TF.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// Integer Random.Range excludes its max, so targetX falls in -500..499; targetY is the
		// floor line where Fall stops.
		targetX = Random.Range(-500, 500);
		targetY = Random.Range(-270, -280);
		startX = setPosition.x;
		startY = setPosition.y;
		TF.localPosition = new Vector3(setPosition.x, setPosition.y, -400.0f + (targetY));

		//Y軸がz軸代わりなのでジャンプ
		Jump();

		// The drift lasts longer for higher drops: startY 300 gives 0.85 + 0.2 = 1.05 s.
		animator.Add("AnimationX",
		             xPositionAnimatinTime + (startY / 1500.0f),
		             0.0f,
		             startX,
		             targetX,
		             L2.Animator.Animation.Linear,
		             () => {
						
					}, () => {
						
					}, (float r) => {
						TF.localPosition = new Vector3(r, TF.localPosition.y, TF.localPosition.z);
					}, () => {
						
					});
		animatorEnable = true;
		GO.SetActive(true);
	}

	private void Jump(){
		// The last callback chains into Fall on the same "AnimationY" key.
		animator.Add("AnimationY",
		             jumpAnimatinTime,
		             0.0f,
		             startY,
		             startY + 70.0f,
		             L2.Animator.Animation.QuarticOut,
		             () => {
						
					}, () => {
						
					}, (float r) => {
						TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
					}, () => {
						Fall();
					});
	}

	private void Fall(){
		float a = startY + 70.0f;
		// The tween aims 1000 units below the drop point, but the update stops at the first value
		// under targetY and pins the medal there.
		animator.Add("AnimationY",
		             0.7f,
		             0.0f,
		             a,
		             startY - 1000.0f,
		             L2.Animator.Animation.QuadraticIn,
		             () => {
						
					}, () => {
						
					}, (float r) => {
						TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
						if(r < targetY){
							TF.localPosition = new Vector3(TF.localPosition.x, targetY, TF.localPosition.z);
							Bounce();
						}
					}, () => {
						
					});
	}

	/// <summary>
	/// Cancels the fall, opens the medal for collection and plays a 10-unit hop, then stops the
	/// animator so the medal rests until flicked.
	/// </summary>
	private void Bounce(){
		animator.Cancel("AnimationY");
		enableGet = true;

		animator.Add("AnimationY",
		             0.15f,
		             0.0f,
		             targetY,
		             targetY + 10.0f,
		             L2.Animator.Animation.QuinticJump,
		             () => {
						
					}, () => {
						
					}, (float r) => {
						TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
					}, () => {
						animatorEnable = false;
					});
	}

	public void Flic(bool force = false){
		// force skips the landed check. getAnimatingFlag blocks a second flick while the fly-in
		// runs, since the swipe handler calls this every frame.
		if(!enableGet && !force){ return; }
		if(getAnimatingFlag){ return; }

		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;
		animatorEnable = true;
		animator.Add("AnimationY",
		             getAnimationTime,
		             0.0f,
		             0.0f,
		             1.0f,
		             L2.Animator.Animation.Linear,
		             () => {
						
					}, () => {
						
					}, (float r) => {
						// r runs from 0 to 1: with start x 100 and iconX -300, r 0.5 gives newX
						// -100 at scale 0.6, ending at scale 0.2 on the icon.
						newX = getStartPosition.x + (iconX - getStartPosition.x) * r;
						newY = getStartPosition.y + (iconY - getStartPosition.y) * r;
						TF.localPosition = new Vector3(newX, newY, getStartPosition.z);
						
						newScale = 1.0f - r * 0.8f;
						TF.localScale = new Vector3(newScale, newScale, newScale);
					}, () => {
						// Deactivating the medal frees its slot for SetNewStart.
						itemGetCounterController.CountUp(point);
						DailyMission.UpResultIfNeed("RaidBossMedalCount", string.Empty, 1);
						animatorEnable = false;
						GO.SetActive(false);
					});
	}
}
