/*
 * Keeps a pool of clones of a coin object and scatters one at a time from its parent, then sends
 * it off when harvested. Initialize runs on the prototype and fills the pool with inactive clones
 * under a first parent. SetNewStart then starts a free clone, or the one started longest ago when
 * all are busy. SetStart throws a clone with queued X and Y animation tasks. Harvest moves the
 * clone under a second parent, hands its screen point and gold amount to the flying coin
 * controller, and hides it so the slot frees up.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.SLTTV3;
using Animation = com.dornetro.unityLibraries.L2.Animator.Animation;

/**
 * @brief
 * 穀物を収穫したオブジェクトから出るコインを管理するクラス
 */
public class ScatterCoinController : L2_MonoBehaviour
{
	/// <summary>
	/// Filled by Initialize on the prototype; SetNewStart and GetInstances read it, so Initialize
	/// must run first.
	/// </summary>
	private ScatterCoinController[] instances;
	private GameObject baseObject;
	private Transform baseTransform;
	private int maxInstanceCount = 50;//瞬間あたり最大出現数
	public Transform parentTransform;
	public Transform parent2Transform;

	/// <summary>
	/// Scratch values for SetNewStart's scan; -1 marks that no instance has been compared yet.
	/// </summary>
	private float oldestStartTime;
	private ScatterCoinController oldestStartController;

	// このオブジェクト個別のパラメータ
	public GameObject GO;
	public Transform TF;
	/// <summary>
	/// Time.time of the last SetStart; SetNewStart restarts the instance with the smallest value
	/// when none is inactive.
	/// </summary>
	private float startTime;
	private float targetX;
	private float targetY;
	/// <summary>
	/// Length in seconds of the whole X move; each Y segment's length is a fraction of it.
	/// </summary>
	static private float totalAnimatinTime = 0.7f;
	private Vector3 screenPosition;

	/**
	 * @brief
	 * プロトタイプのゲームオブジェクトから複数の同じ複製行をインスタンス化して配置する
	 * @param maxCoinCount このコントローラーの管理数
	 */
	public void Initialize(int maxCoinCount = 50)
	{
		maxInstanceCount = maxCoinCount;

		baseObject = this.gameObject;
		baseTransform = this.transform;
		// Both parents are looked up as siblings of the prototype; a missing name yields null.
		parentTransform = baseTransform.parent.Find("ScatterCoinParent");
		parent2Transform = baseTransform.parent.Find("ScatterCoinParent2");

		// Deactivating the prototype before cloning makes every clone start inactive, which
		// SetNewStart treats as a free slot.
		baseObject.SetActive(false);


		instances = new ScatterCoinController[maxInstanceCount];
		for(int i = 0; i<maxInstanceCount; ++i)
		{
			var o = GameObject.Instantiate(baseObject) as GameObject;
			o.transform.parent = parentTransform;
			o.transform.localScale = baseTransform.localScale;
			// Caches the clone's own GameObject and Transform in GO and TF, which SetNewStart,
			// SetStart and Harvest use on the clone.
			o.GetComponent<ScatterCoinController>().InstanceInitialize();
			instances[i] = o.GetComponent<ScatterCoinController>();
			instances[i].parentTransform = parentTransform;
			instances[i].parent2Transform = parent2Transform;
		}
	}

	public void SetNewStart(bool directFieldFlag=false, float widthRange=300)//重複しないスロットを探す
	{
		oldestStartController = null;
		oldestStartTime = -1;

		// Returns right after starting the first inactive instance, so the oldest-start tracking
		// only matters when every instance is active.
		foreach( var instance in instances)
		{
			if( oldestStartTime == -1 || oldestStartTime > instance.startTime)//時間が比較できないか、時間を比較して最古の物を選択する
			{
				oldestStartTime = instance.startTime;
				oldestStartController = instance;
			}

			if(!instance.GO.activeSelf)
			{
				instance.SetStart(directFieldFlag, widthRange);
				return;
			}
		}

		// Every slot is busy, so the earliest start is reused; with start times 1.0, 0.4 and 0.9
		// the second is restarted.
		oldestStartController.SetStart(directFieldFlag, widthRange);
		return;
	}

	/**
	 * @brief
	 * インスタンスを返す
	 */
	public ScatterCoinController[] GetInstances()
	{
		return instances;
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

	/**
	 * @brief
	 * 演出の実行を開始する
	 * @param directFieldFlag trueの場合は初期形態にリセットするのみ
	 * @param widthRange xの値の数値範囲
	 */
	public void SetStart(bool directFieldFlag, float widthRange=300)
	{
		TF.parent = parentTransform;
		TF.localPosition = new Vector3(0,0,0);

		// With the default widthRange of 300 the X target falls between -150 and 150.
		float targetX = UnityEngine.Random.Range(-widthRange/2.0f, widthRange/2.0f);
		// The int overload is used, so targetY is a whole number bounded by -80 and -100.
		float targetY = UnityEngine.Random.Range(-80, -100);

		startTime = Time.time;

		// The direct path skips all animation and places the coin at its resting point at once.
		if (directFieldFlag == true)
		{
			TF.localPosition = new Vector3(targetX, targetY, 0);
			GO.SetActive(true);
		}
		else
		{
			//空アニメーション

			TaskAllClear();
			GO.SetActive(true);


			string animationName = "AnimationY";
			// Y segments: 0.7/7*3 = 0.3 s from 0 to 50, two 0.05 s linear steps, then 0.2 s from
			// targetY to targetY+30; for targetY -90 these run 0 to -27, -70 to -63, and -90 to
			// -60.
			float totalTime = totalAnimatinTime /7.0f*3.0f;
			float startWaitTimer = 0;
			float animationTimer = 0;
			float beforeValue = 0;
			float afterValue = 50;
			Func<float, float, float, float, float> function = Animation.QuinticJump;
			Action firstFunk = ()=>{};
			Action lastFunk = ()=>{};
			// Y tasks write only the y component and the X task only x, so the two axes never
			// overwrite each other.
			Action<float> eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};
			Action endFunk = ()=>{};

			AddAnimationTask(animationName,totalTime,startWaitTimer,animationTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationY";
			totalTime = totalAnimatinTime/70.0f*5.0f;
			startWaitTimer = 0;
			animationTimer = 0;
			beforeValue = 0;
			afterValue = targetY*0.3f;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			AddAnimationTask(animationName,totalTime,startWaitTimer,animationTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationY";
			totalTime = totalAnimatinTime/70.0f*5.0f;
			startWaitTimer = 0;
			animationTimer = 0;
			beforeValue = -70;
			afterValue = targetY*0.7f;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			AddAnimationTask(animationName,totalTime,startWaitTimer,animationTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			float floaterY = targetY;
			animationName = "AnimationY";
			totalTime = totalAnimatinTime/7.0f*2.0f;
			startWaitTimer = 0;
			animationTimer = 0;
			beforeValue = floaterY;
			afterValue = targetY+30;
			function = Animation.QuinticJump;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(TF.localPosition.x, value, 0);
			};

			AddAnimationTask(animationName,totalTime,startWaitTimer,animationTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);

			animationName = "AnimationX";
			// X moves linearly from 0 to targetX over the full 0.7 s.
			totalTime = totalAnimatinTime;
			startWaitTimer = 0;
			animationTimer = 0;
			beforeValue = 0;
			afterValue = targetX;
			function = Animation.Linear;
			eachFunk = (float value)=>{
				TF.localPosition = new Vector3(value, TF.localPosition.y, 0);
			};

			AddAnimationTask(animationName,totalTime,startWaitTimer,animationTimer,beforeValue,afterValue,function,firstFunk,lastFunk,eachFunk,endFunk);
		}
	}

	/**
	 * @brief
	 * ハーベストする
	 */
	public void Harvest(Vector3 parentScreenPosition, long getGold = 0)
	{
		TaskAllClear();

		// The parent setter keeps world position, so localPosition below becomes relative to
		// parent2Transform.
		TF.parent = parent2Transform;

		// The screen point is the caller's parent screen position offset by the coin's local
		// position.
		screenPosition = FarmManager.GetScreenPosition(
			parentScreenPosition.x + TF.localPosition.x,
			parentScreenPosition.y + TF.localPosition.y
		);

		//飛んでくる動き
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(
			1,
			getGold,
			screenPosition,
			true,
			"coin"
		);

		// Hiding the coin frees its slot for SetNewStart.
		GO.SetActive(false);
	}

	/**
	 * @brief
	 * ハーベストする
	 */
	public void HarvestReady()
	{
		// Same detach as Harvest, but the coin stays visible and nothing is sent to the flying
		// coins.
		TaskAllClear();
		TF.parent = parent2Transform;
	}

}
