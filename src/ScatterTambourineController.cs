/*
 * Keeps a pool of tambourine clones that are scattered from a parent and later flown away on
 * harvest. Initialize on the prototype creates the inactive clones and gives each its parent
 * references and street stall mode. SetNewStart picks a free or oldest clone. SetStart shows the
 * Red or Blue child, mirrors it at random, and queues Y and X motion on the clone's own Animator.
 * Update ticks that Animator while it is enabled. HarvestAll calls Harvest on every active clone;
 * each one computes its screen point, starts a flying tambourine there and hides itself.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.SLTTV3;
using Animator = com.dornetro.unityLibraries.L2.Animator;
using Animation = com.dornetro.unityLibraries.L2.Animator.Animation;

public class ScatterTambourineController : MonoBehaviour
{
	private ScatterTambourineController[] instances;
	private GameObject baseObject;
	private Transform baseTransform;
	private int maxInstanceCount = 50;//瞬間あたり最大出現数
	public Transform parentTransform;
	public Transform parent2Transform;
	/// <summary>
	/// Set only in street stall mode; these are the prototype's parent and grandparent, whose local
	/// positions Harvest adds up.
	/// </summary>
	public Transform parentParentTransform;
	public Transform parentParentParentTransform;

	private float oldestStartTime;
	private ScatterTambourineController oldestStartController;

	public bool streetStallMode;

	// このオブジェクト個別のパラメータ
	public GameObject GO;
	public Transform TF;
	private float startTime;
	/// <summary>
	/// Each clone owns its animator; Update drives it only while animatorEnable is true, which
	/// SetStart sets and the X task's end callback clears.
	/// </summary>
	private Animator animator = new Animator();
	private bool animatorEnable;
	private float targetX;
	private float targetY;

	/// <summary>
	/// Length in seconds of the X move; each Y segment's length is a fraction of it.
	/// </summary>
	static private float totalAnimatinTime = 0.7f;
	private Vector3 screenPosition;

	/**
	 * @brief
	 * プロトタイプのゲームオブジェクトから複数の同じ複製行をインスタンス化して配置する
	 * @param instanceCount このコントローラーの管理数
	 */
	public void Initialize(int instanceCount = 50, bool setStreetStallMode = false)
	{
		maxInstanceCount = instanceCount;

		baseObject = this.gameObject;
		baseTransform = this.transform;
		parentTransform = baseTransform.parent.Find("ScatterTambourineParent");
		parent2Transform = baseTransform.parent.Find("ScatterTambourineParent2");

		// Deactivating the prototype first makes every clone start inactive, which SetNewStart
		// reads as a free slot.
		baseObject.SetActive(false);

		instances = new ScatterTambourineController[maxInstanceCount];
		for(int i = 0; i<maxInstanceCount; ++i)
		{
			var o = GameObject.Instantiate(baseObject) as GameObject;
			o.transform.parent = parentTransform;
			o.transform.localScale = baseTransform.localScale;
			o.GetComponent<ScatterTambourineController>().InstanceInitialize();
			instances[i] = o.GetComponent<ScatterTambourineController>();
			// Each clone gets its own copy of the mode and the parent references because Harvest
			// runs on the clone, not the prototype.
			instances[i].streetStallMode = setStreetStallMode;
			instances[i].parentTransform = parentTransform;
			instances[i].parent2Transform = parent2Transform;
			if (setStreetStallMode)
			{
				instances[i].parentParentTransform = baseTransform.parent;
				instances[i].parentParentParentTransform = baseTransform.parent.parent;
			}
		}
	}

	public void SetNewStart(bool directFieldFlag=false,float widthRange=300)//重複しないスロットを探す
	{
		oldestStartController = null;
		oldestStartTime = -1;

		foreach( var instance in instances)
		{
			// Tracks the earliest startTime; -1 means nothing has been compared yet.
			if( oldestStartTime == -1 || oldestStartTime > instance.startTime)//時間が比較できないか、時間を比較して最古の物を選択する
			{
				oldestStartTime = instance.startTime;
				oldestStartController = instance;
			}

			// The first inactive instance is started and the scan ends there.
			if(!instance.GO.activeSelf)
			{
				instance.SetStart(directFieldFlag,widthRange);
				return;
			}
		}

		// All instances are active, so the one started longest ago is reused; start times 2.0, 1.1
		// and 1.5 pick the second.
		oldestStartController.SetStart(directFieldFlag,widthRange);
		return;
	}
	/**
	 * @brief
	 * ハーベストできる場合、飛んでくる動き
	 * @param getTambourine 取得したタンバリンの数
	 */
	public void HarvestAll(int getTambourine)
	{
		foreach( var instance in instances)
		{
			// Only visible tambourines fly off, and each receives the same getTambourine value.
			if(instance.GO.activeSelf)
			{
				instance.Harvest(getTambourine);
			}
		}
	}

	/**
	 * @brief
	 * 必要なパラメータを制御できるようにする
	 */
	public void InstanceInitialize()
	{
		GO = gameObject;
		TF = transform;
	}

	void Update()
	{
		if(animatorEnable)
		{
			// The animator receives the absolute Time.time each frame, not a frame delta.
			animator.Update(Time.time);
		}
	}

	/**
	 * @brief
	 * 演出の実行を開始する
	 * @param directFieldFlag trueの場合は初期形態にリセットするのみ
	 * @param widthRange xの値の数値範囲
	 */
	public void SetStart(bool directFieldFlag, float widthRange = 300)
	{
		// Farm level 44 and above shows the Blue child and lower levels show the Red one; Find
		// returns null if either child is missing.
		if (UserData.Farm_GetFarmLevel() >= 44)
		{
			TF.Find("Red").gameObject.SetActive(false);
			TF.Find("Blue").gameObject.SetActive(true);
		}
		else
		{
			TF.Find("Red").gameObject.SetActive(true);
			TF.Find("Blue").gameObject.SetActive(false);
		}
		TF.parent = parentTransform;
		TF.localPosition = new Vector3(0,0,0);
		// The int Random.Range(0, 2) gives 0 or 1, so the tambourine faces 0 or 180 degrees about
		// Y, a random mirror.
		TF.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 2) * 180, 0);
		// With the default widthRange of 300, targetX lies between -150 and 150; targetY uses the
		// int overload bounded by -80 and -100.
		float targetX = UnityEngine.Random.Range(-widthRange / 2.0f, widthRange / 2.0f);
		float targetY = UnityEngine.Random.Range(-80, -100);

		startTime = Time.time;

		if (directFieldFlag == true)
		{
			TF.localPosition = new Vector3(targetX, targetY, 0);
			GO.SetActive(true);
		}
		else
		{
			//空アニメーション
			animator.AllClear();
			// Enabled before queuing so Update starts ticking the new tasks on the next frame.
			animatorEnable = true;


			string animationName = "AnimationY";
			// Same Y segments as the coin: 0.3 s up to 50, two 0.05 s linear steps, then 0.2 s
			// from targetY to targetY+30.
			float totalTime = totalAnimatinTime/7.0f*3.0f;
			float startWaitTimer = 0;
			float beforeValue = 0;
			float afterValue = 50;
			Func<float, float, float, float, float> function = Animation.QuinticJump;
			Action firstFunk = ()=>{};
			Action lastFunk = ()=>{};
			Action<float> eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};
			Action endFunk = ()=>{};

			animator.Add(animationName,totalTime,startWaitTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationY";
			totalTime = totalAnimatinTime/70.0f*5.0f;
			startWaitTimer = 0;
			beforeValue = 0;
			afterValue = targetY*0.3f;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			animator.Add(animationName,totalTime,startWaitTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationY";
			totalTime = totalAnimatinTime/70.0f*5.0f;
			startWaitTimer = 0;
			beforeValue = -70;
			afterValue = targetY*0.7f;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			animator.Add(animationName,totalTime,startWaitTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			float floaterY = targetY;
			animationName = "AnimationY";
			totalTime = totalAnimatinTime/7.0f*2.0f;
			startWaitTimer = 0;
			beforeValue = floaterY;
			afterValue = targetY+30;
			function = Animation.QuinticJump;
			eachFunk = (value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			animator.Add(animationName,totalTime,startWaitTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationX";
			// The X move spans the full 0.7 s, longer than any Y segment.
			totalTime = totalAnimatinTime;
			startWaitTimer = 0;
			beforeValue = 0;
			afterValue = targetX;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(value, TF.localPosition.y, 0);
			};
			// Passed as the end callback of the X task, the longest task, so Update stops ticking
			// once the throw is over.
			var finalFunc = new Action(()=>{ animatorEnable = false; });

			animator.Add(animationName,totalTime,startWaitTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,finalFunc);

			// Activated only after every task is queued.
			GO.SetActive(true);
		}
	}

	/**
	 * @brief
	 * ハーベストできる場合、飛んでくる動き
	 * @param getTambourine 取得したタンバリンの数
	 */
	public void Harvest(long getTambourine = 0)
	{
		animator.AllClear();

		TF.parent = parent2Transform;
		// Outside street stall mode, the point is parent2Transform's local position plus the
		// tambourine's, which the reparenting has made relative to parent2Transform.
		if (!streetStallMode)
		{
			screenPosition = FarmManager.GetScreenPosition(
				parent2Transform.localPosition.x + TF.localPosition.x,
				parent2Transform.localPosition.y + TF.localPosition.y
			);
		}
		else
		{
			// In street stall mode, the local positions of the prototype's grandparent and parent
			// are added instead.
			screenPosition = FarmManager.GetScreenPosition(
				parentParentParentTransform.localPosition.x + parentParentTransform.localPosition.x + TF.localPosition.x,
				parentParentParentTransform.localPosition.y + parentParentTransform.localPosition.y + TF.localPosition.y
			);
		}

		// Hands the point to the shared flying tambourine controller, then hides this slot so
		// SetNewStart can reuse it.
		Layout_Farm.flyingTambourineController.SetNewStart(screenPosition);

		GO.SetActive(false);
	}

}
