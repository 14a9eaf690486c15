using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Pooled item box of the stage battle, and the base of the raid boss versions. A box takes the
/// food that does not fit in the falling item pool, up to 1000 items, and hands it all over in one
/// swipe.
/// </summary>
public class FallItemBoxController : MonoBehaviour {
	protected static int maxInstanceCount = 10;
	private static FallItemBoxController[] instances;
	public static GameObject baseObject;
	protected static Transform baseTransform;
	public static Transform parentTransform;

	protected static float iconX;
	protected static float iconY;

	/// <summary>
	/// Number of item images that fly out of an opened box.
	/// </summary>
	private const int flyingItemCount = 10;

	public GameObject GO;
	public Transform TF;
	protected GameObject boxImageGO;
	protected GameObject openImageGO;
	protected SpriteRenderer openImageSprite;
	protected Transform[] flyingItemTF;
	protected GameObject[] flyingItemGO;
	protected SpriteRenderer[] flyingItemSprite;

	protected Dictionary<int, int> inBoxItems = new Dictionary<int, int>();
	protected int inBoxItemsCount;

	protected Animator animator = new Animator();
	protected bool getAnimatingFlag;
	protected float getAnimationTime = 0.3f;
	protected Vector3 getStartPosition;
	protected float newX;
	protected float newY;
	protected float newScale;

	//**************************************************最初の処理*************************************************//
	public static void Initialize(){
		instances = MakeInstances<FallItemBoxController>(Layout_Battle.itemGetCounterController);
	}

	/// <summary>
	/// Builds a pool of maxInstanceCount copies of baseObject under parentTransform; the box
	/// contents fly to the given counter's icon.
	/// </summary>
	protected static T[] MakeInstances<T>(ItemGetCounterController counter) where T : FallItemBoxController {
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
	public static void SetItemToBox(int setItemId){
		PutInBox(instances, setItemId);
	}

	/// <summary>
	/// Adds the item to the first shown box with room, or opens a new box; with every box full the
	/// item is dropped.
	/// </summary>
	protected static void PutInBox<T>(T[] pool, int setItemId) where T : FallItemBoxController {
		foreach(T controller in pool){
			if(controller.GO.activeSelf && controller.inBoxItemsCount < 1000){
				controller.AddItem(setItemId);
				return;
			}
			if(!controller.GO.activeSelf){
				controller.SetNewBox(setItemId);
				return;
			}
		}
	}

	public static FallItemBoxController[] GetInstances(){
		return instances;
	}

	void Update(){
		animator.Update(Time.time);
	}

	public void InstanceInitialize(){
		GO = gameObject;
		TF = transform;
		boxImageGO = TF.Find("BoxImage").gameObject;
		openImageGO = TF.Find("OpenImage").gameObject;
		openImageSprite = openImageGO.GetComponent<SpriteRenderer>();

		flyingItemTF = new Transform[flyingItemCount];
		flyingItemGO = new GameObject[flyingItemCount];
		flyingItemSprite = new SpriteRenderer[flyingItemCount];
		for(int i = 0; i < flyingItemCount; i++){
			flyingItemTF[i] = TF.Find("FlyingItem" + (i + 1));
			flyingItemGO[i] = flyingItemTF[i].gameObject;
			flyingItemSprite[i] = flyingItemTF[i].GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Shows a closed box with one item at a random spot on the ground.
	/// </summary>
	protected void SetNewBox(int setItemId){
		inBoxItems = new Dictionary<int, int>();
		inBoxItemsCount = 0;
		AddItem(setItemId);

		getAnimatingFlag = false;
		animator.AllClear();
		boxImageGO.SetActive(true);
		openImageGO.SetActive(false);
		openImageSprite.color = new Color(1, 1, 1, 1);
		foreach(GameObject flyingItem in flyingItemGO){
			flyingItem.SetActive(false);
		}
		TF.localPosition = new Vector3(Random.Range(-500, 500), Random.Range(-270, -280), -400f);
		GO.SetActive(true);
	}

	protected void AddItem(int setItemId){
		if(!inBoxItems.ContainsKey(setItemId)){
			inBoxItems[setItemId] = 0;
		}
		inBoxItems[setItemId]++;
		inBoxItemsCount++;
	}

	/// <summary>
	/// Opens the box: item images drawn from its contents fly to the counter icon while the box
	/// fades, then Got hands the whole contents over.
	/// </summary>
	public void Flic(){
		if(getAnimatingFlag){
			return;
		}

		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;

		List<int> inItemsKeys = new List<int>(inBoxItems.Keys);

		boxImageGO.SetActive(false);
		openImageGO.SetActive(true);

		for(int i = 0; i < flyingItemCount; i++){
			float randX = Random.Range(-10, 10);
			flyingItemSprite[i].sprite = FallItemController.spriteCache["Food_" + inItemsKeys[Random.Range(0, inItemsKeys.Count)]];
			flyingItemGO[i].SetActive(true);
			flyingItemTF[i].localPosition = new Vector3(randX, 80f, getStartPosition.z);

			Transform flyingItemT = flyingItemTF[i];
			animator.Add(
				"AnimationY_" + i, getAnimationTime, i * 0.02f, 0f, 1f,
				Animator.Animation.Linear,
				null, null,
				r => {
					newX = randX + (iconX - getStartPosition.x) * r;
					newY = 80 + (iconY - getStartPosition.y) * r;
					flyingItemT.localPosition = new Vector3(newX, newY, getStartPosition.z);

					newScale = 80 - (r * 80);
					flyingItemT.localScale = new Vector3(newScale, newScale, newScale);
				},
				() => {
					flyingItemT.gameObject.SetActive(false);
				}
			);
		}

		animator.Add(
			"boxAlpha",
			1f, 0f, 1f, 0f,
			Animator.Animation.Linear,
			null, null,
			r => {
				openImageSprite.color = new Color(1, 1, 1, r);
			},
			() => {
				Got();
				getAnimatingFlag = false;
				GO.SetActive(false);
			}
		);
	}

	/// <summary>
	/// The stage battle hands the food over from the harvest waiting list.
	/// </summary>
	protected virtual void Got(){
		foreach(KeyValuePair<int, int> inItems in inBoxItems){
			BattleManager.RemoveWaitHarvestItem(inItems.Key, inItems.Value);
		}
		Layout_Battle.itemGetCounterController.CountUp(inBoxItemsCount);
	}
}
