using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Pooled falling food of the stage battle, and the base of the raid boss versions. An item jumps
/// out, falls to a random ground line and bounces; once landed it can be swiped to the item
/// counter. When the pool is full, the oldest item goes into an item box instead of being lost.
/// </summary>
public class FallItemController : MonoBehaviour {
	/// <summary>
	/// Food sprites, keyed both "Food_" + item id and by the item's imageFileName.
	/// </summary>
	public static Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();

	protected static int maxInstanceCount = 200;
	private static FallItemController[] instances;
	public static GameObject baseObject;
	protected static Transform baseTransform;
	public static Transform parentTransform;

	protected static float iconX;
	protected static float iconY;

	protected static float oldestStartTime;
	private static FallItemController oldestStartController;

	public GameObject GO;
	public Transform TF;
	private SpriteRenderer itemImage;

	protected Animator animator = new Animator();
	protected bool animatorEnable;
	protected bool enableGet;
	protected bool getAnimatingFlag;
	protected float getAnimationTime = 0.3f;
	protected float startTime;
	protected int selfItemId;
	float xPositionAnimatinTime = 0.85f;
	float jumpAnimatinTime = 0.2f;
	float startX;
	float startY;
	float targetX;
	float targetY;

	protected Vector3 getStartPosition;
	protected float newX;
	protected float newY;
	protected float newScale;

	public static void MakeSpriteCache(){
		spriteCache = new Dictionary<string, Sprite>();
		for(int i = 1; i <= ItemSetting.MaxItemCount; i++){
			string imageFileName = ItemSetting.GetRealItemData(i).imageFileName;
			Sprite sprite = Asset.Load(imageFileName, typeof(Sprite)) as Sprite;
			spriteCache["Food_" + i] = sprite;
			spriteCache[imageFileName] = sprite;
		}
	}

	//**************************************************最初の処理*************************************************//
	public static void Initialize(){
		instances = MakeInstances<FallItemController>(Layout_Battle.itemGetCounterController);
	}

	/// <summary>
	/// Builds a pool of maxInstanceCount copies of baseObject under parentTransform; the items fly
	/// to the given counter's icon.
	/// </summary>
	protected static T[] MakeInstances<T>(ItemGetCounterController counter) where T : FallItemController {
		iconX = counter.transform.localPosition.x;
		iconY = counter.transform.localPosition.y;

		baseObject.SetActive(false);
		baseTransform = baseObject.transform;

		T[] pool = new T[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject tmp = Instantiate(baseObject) as GameObject;
			tmp.transform.parent = parentTransform;
			tmp.transform.localScale = baseTransform.localScale;
			pool[i] = tmp.GetComponent<T>();
			pool[i].InstanceInitialize();
		}
		return pool;
	}

	//**************************************************以下使われる処理*************************************************//
	public static void SetNewStart(int setItemId, Vector3 setPosition, bool directLandingFlag = false){
		StartInPool(instances, setItemId, setPosition, directLandingFlag);
	}

	/// <summary>
	/// Starts the first inactive item of the pool; when all are active, the one started earliest
	/// goes into a box and is restarted.
	/// </summary>
	protected static void StartInPool<T>(T[] pool, int setItemId, Vector3 setPosition, bool directLandingFlag) where T : FallItemController {
		oldestStartController = null;
		oldestStartTime = -1;
		foreach(T controller in pool){
			if(oldestStartTime == -1 || oldestStartTime > controller.startTime){
				oldestStartTime = controller.startTime;
				oldestStartController = controller;
			}
			if(!controller.GO.activeSelf){
				controller.SetStart(setItemId, setPosition, directLandingFlag);
				return;
			}
		}

		oldestStartController.ToItemBox();
		oldestStartController.SetStart(setItemId, setPosition, directLandingFlag);
	}

	public static FallItemController[] GetInstances(){
		return instances;
	}

	void Update(){
		if(animatorEnable){
			animator.Update(Time.time);
		}
	}

	public void InstanceInitialize(){
		GO = gameObject;
		TF = transform;
		itemImage = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// With directLandingFlag the item lies on its ground line at once, ready to swipe (food
	/// harvested while away); otherwise it jumps out of setPosition and falls.
	/// </summary>
	protected void SetStart(int setItemId, Vector3 setPosition, bool directLandingFlag){
		selfItemId = setItemId;
		enableGet = false;
		getAnimatingFlag = false;
		startTime = Time.time;
		animator.AllClear();
		itemImage.sprite = spriteCache["Food_" + setItemId];
		TF.localScale = new Vector3(1f, 1f, 1f);

		targetX = Random.Range(-500, 500);
		targetY = Random.Range(-270, -280);

		if(directLandingFlag){
			TF.localPosition = new Vector3(targetX, targetY, -400 + targetY);
			enableGet = true;
			animatorEnable = false;
			GO.SetActive(true);
			return;
		}

		startX = setPosition.x;
		startY = setPosition.y;
		TF.localPosition = new Vector3(startX, startY, -400 + targetY);

		Jump();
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

	/// <summary>
	/// Flies the landed item to the counter icon (any item with force), then counts it with Got.
	/// </summary>
	public void Flic(bool force = false){
		if(!enableGet && !force){
			return;
		}
		if(getAnimatingFlag){
			return;
		}

		Sound.PlaySE_ItemSwipe();

		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;

		animatorEnable = true;
		animator.Add(
			"AnimationY", getAnimationTime, 0f, 0f, 1f,
			Animator.Animation.Linear,
			null, null,
			r => {
				newX = getStartPosition.x + (iconX - getStartPosition.x) * r;
				newY = getStartPosition.y + (iconY - getStartPosition.y) * r;
				TF.localPosition = new Vector3(newX, newY, getStartPosition.z);

				newScale = 1 - r * 0.8f;
				TF.localScale = new Vector3(newScale, newScale, newScale);
			},
			() => {
				Got();
				animatorEnable = false;
				GO.SetActive(false);
			}
		);
	}

	/// <summary>
	/// The stage battle hands the food over from the harvest waiting list.
	/// </summary>
	protected virtual void Got(){
		BattleManager.RemoveWaitHarvestItem(selfItemId, 1);
		Layout_Battle.itemGetCounterController.CountUp(1);
	}

	protected virtual void ToItemBox(){
		FallItemBoxController.SetItemToBox(selfItemId);
		GO.SetActive(false);
	}
}
