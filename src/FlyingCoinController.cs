/*
 * Runs a pool of flying coin sprites that move from a start point to a shared target. The object
 * holding the script is a template: Initialize hides it and clones it into a fixed pool, and each
 * clone caches its own object, transform and child "Image" renderer. Callers ask the template for
 * a coin, and SetNewStart hands the flight to an inactive clone, or else restarts the clone with
 * the earliest startTime. In each clone, Update first runs a random start delay through the
 * library animator, then moves the coin along an eased path with a sideways swing while cycling
 * sprite frames. When the flight time runs out, the clone plays a sound, invokes its finish action
 * and deactivates, which frees it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class FlyingCoinController : MonoBehaviour {

	/// <summary>
	/// Frame sprites keyed from 1: coins use keys 1 to 6 and gold bars use keys 1 to 8. Both
	/// dictionaries are static, so every pool shares them, and they are filled only by the first
	/// Initialize; a name with no matching sprite stores null.
	/// </summary>
	static Dictionary<int, Sprite> spriteCache;
	static Dictionary<int, Sprite> spriteCacheGoldBar;
	
	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

	/// <summary>
	/// Assigned before the initialized check, so a second Initialize changes this value but does
	/// not resize the existing pool.
	/// </summary>
	private int maxInstanceCount;
	private Transform baseTransform; //これがコピーされる
	private GameObject baseObject;
	private Transform parentTransform;
	private FlyingCoinController[] instances;
	private bool initialized;

	/// <summary>
	/// Scratch state for SetNewStart's scan, reset at the start of each call.
	/// </summary>
	private float oldestStartTime;
	private FlyingCoinController oldestStartController;
	
	/// <summary>
	/// Static, so every pool flies to one point; it is read when a flight starts, so it must be set
	/// before any SetNew* call.
	/// </summary>
	public static Vector3 globalTargetPosition; //このイメージが飛んでいくポジション

	/// <summary>
	/// Static counter; each SetNewCoins* call takes the next value, so group ids are not reused by
	/// any controller.
	/// </summary>
	static int coinGroupIdAutoIncrement = 0;
	

	public void Initialize(int maxCoinCount) {
		maxInstanceCount = maxCoinCount;

		if( initialized ) return; //２回動かした時に未定義になっていてnull errorでる対策（nullは条件に一応含まないと）
		
		if(spriteCache == null) {
			spriteCache = new Dictionary<int, Sprite>();
			spriteCacheGoldBar = new Dictionary<int, Sprite>();
			Sprite[] sprites = Asset.LoadAllSprite("CommonSprite");
			spriteCache[1] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_1"));
			spriteCache[2] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_2"));
			spriteCache[3] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_3"));
			spriteCache[4] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_4"));
			spriteCache[5] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_5"));
			spriteCache[6] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingCoin_6"));

			spriteCacheGoldBar[1] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_1"));
			spriteCacheGoldBar[2] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_2"));
			spriteCacheGoldBar[3] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_3"));
			spriteCacheGoldBar[4] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_4"));
			spriteCacheGoldBar[5] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_5"));
			spriteCacheGoldBar[6] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_6"));
			spriteCacheGoldBar[7] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_7"));
			spriteCacheGoldBar[8] = System.Array.Find(sprites, sprite => sprite.name.Equals("fryingGoldBar_8"));
		}
		
		//初期化
		baseTransform = transform;
		baseObject = baseTransform.gameObject;
		// The template's parent needs a child named "CoinParent"; the clones are placed under it.
		parentTransform = transform.parent.Find("CoinParent");
		
		//先に隠す
		baseObject.SetActive(false);

		// ここからだ
		instances = new FlyingCoinController[maxInstanceCount];
		// Clones are made after the template is hidden, so they start inactive, and being inactive
		// is what marks a clone as free.
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject coinObject = Instantiate(baseObject) as GameObject;
			coinObject.transform.parent = parentTransform;
			coinObject.transform.localScale = baseTransform.localScale; //なぜだかおかしくなるので対策
			// The clone only caches its own references; its pool fields stay empty, so SetNew*
			// calls must go to the template, not to a clone.
			coinObject.GetComponent<FlyingCoinController>().InstanceInitialize();
			instances[i] = coinObject.GetComponent<FlyingCoinController>();
		}

		initialized = true;
	}
	



	//こっからは初期化と使うだけのやつ
	//	ここからは各インスタンスごとの処理だなぁ


	
	public GameObject GO; //キャッシュ用
	Transform TF;//キャッシュ用
	SpriteRenderer imageSprite;
	/// <summary>
	/// Time.time of this clone's last SetStart, or 0 if it has never flown; the template compares
	/// these to find the oldest flight.
	/// </summary>
	float startTime;

	/// <summary>
	/// Same as SetNewStart, except the coin skips the random start delay.
	/// </summary>
	public void SetNewStartAntiFirstWait(Vector3 setStartPosition, System.Action finishAction) {
		SetNewStart(globalTargetPosition, setStartPosition, false, true, 0, finishAction);
	}

	public void SetNewStart(Vector3 setStartPosition, System.Action finishAction = null) {
		SetNewStart(globalTargetPosition, setStartPosition, false, false, 0, finishAction);
	}


	/// <summary>
	/// Scans the pool in order and starts the first inactive clone. The oldest clone is tracked
	/// only up to the first free one, so it matters only when every clone is busy. In that case the
	/// clone with the smallest startTime wins, and ties go to the earlier index: with startTimes
	/// 3.0, 1.5 and 2.0, index 1 is restarted. The restarted coin's pending finishAction is
	/// replaced without being called.
	/// </summary>
	void SetNewStart(Vector3 setTargetPosition, Vector3 setStartPosition, bool rotateFlag = false, bool antiFirstWait = false, int coinGroupId = 0, System.Action setFinishAction = null, string goldCase = "coin") {
		oldestStartController = null;
		oldestStartTime = -1;
		for(int i = 0; i < instances.Length; i++) {
			if(oldestStartTime == -1 || oldestStartTime > instances[i].startTime) {
				oldestStartTime = instances[i].startTime;
				oldestStartController = instances[i];
			}
			
			if(instances[i].GO.activeSelf) continue;
			instances[i].SetStart(setTargetPosition, setStartPosition, rotateFlag, antiFirstWait, coinGroupId, setFinishAction, goldCase);
			return;
		}

		//もし足りなかったら
		//一番古いやつ を 強制で 動いていたとしても 動かしてしまおう
		oldestStartController.SetStart(setTargetPosition, setStartPosition, rotateFlag, antiFirstWait, coinGroupId, setFinishAction);
	}


	/// <summary>
	/// Registers one coin group worth getGold and then launches coinCount coins. Each coin reports
	/// its arrival for that group when it lands. With a coinCount of zero or less, the group is
	/// still registered but no coin flies.
	/// </summary>
	public void SetNewCoinsWithCoinGroupId(int coinCount, long getGold, Vector3 setStartPosition, bool antiFirstWait = false, string goldCase = "coin") {
		GlobalLayoutController.antiUpdateHeaderData = true; //get gold したのと同じタイミングでheaderに表示するコインなどが変わってほしい
		
		coinGroupIdAutoIncrement++;
		CoinComboController.AddCoinGroup(coinGroupIdAutoIncrement, getGold);
		// The lambdas capture this local instead of the static field, so each one keeps this
		// call's id even after later calls increment the counter.
		int coinGroupIdAutoIncrement_copy = coinGroupIdAutoIncrement;

		for (int i = 1; i <= coinCount; i++) {

			System.Action finishAction = () => {
				Layout_Farm.coinComboController.ArrivalFlyingCoin(coinGroupIdAutoIncrement_copy);
			};
			// Only "goldIngod" coins are scattered around the start point, with integer offsets of
			// x from -70 to 69 and y from -40 to 39.
			SetNewStart(globalTargetPosition,
				setStartPosition + (goldCase == "goldIngod" 
					? new Vector3((float) Random.Range(-70, 70), (float) Random.Range(-40, 40), 0) 
					: new Vector3(0f, 0f, 0f)), 
				false,
				antiFirstWait,
				coinGroupIdAutoIncrement_copy,
				finishAction,
				goldCase
			);
		}
	}

	/// <summary>
	/// Uses one group id for the whole call and launches flyCount coins from each active scatter
	/// pile, then hides that pile. AddCoinGroup runs once per active pile with the same id and
	/// getGold. If no pile is active, the id is used up but no group is registered.
	/// </summary>
	public void SetNewCoinsForScatterCoin(long getGold, ScatterCoinController[] scatterCoins, Vector3 parentTFPosition, int flyCount = 1) {
		coinGroupIdAutoIncrement++;
		int coinGroupIdAutoIncrement_copy = coinGroupIdAutoIncrement;

		foreach(ScatterCoinController controller in scatterCoins) {
			if(!controller.GO.activeSelf) continue;
			
			// The header waits for a group only when a coin of it flies: a pile that shows no coin
			// (the main shop's other waiters) sends none to arrive.
			GlobalLayoutController.antiUpdateHeaderData = true; //get gold したのと同じタイミングでheaderに表示するコインなどが変わってほしい
			CoinComboController.AddCoinGroup(coinGroupIdAutoIncrement_copy, getGold);
			
			controller.HarvestReady();
			for(int i=1; i<=flyCount; i++) {
				void finishAction () {
					Layout_Farm.coinComboController.ArrivalFlyingCoin(coinGroupIdAutoIncrement_copy);
				}

				// The start point is the pile's local position plus the parent offset, converted
				// to screen space. These coins get the random start delay and the default "coin"
				// sprites.
				SetNewStart(globalTargetPosition,
					FarmManager.GetScreenPosition (
						controller.TF.localPosition.x + parentTFPosition.x,
						controller.TF.localPosition.y + parentTFPosition.y
					),
					false,
					false,
					coinGroupIdAutoIncrement_copy,
					finishAction
				);
			}
			
			controller.GO.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Requires a child named "Image" that holds a SpriteRenderer.
	/// </summary>
	public void InstanceInitialize() {
		GO = gameObject;
		TF = transform;
		imageSprite = TF.Find("Image").GetComponent<SpriteRenderer>();
	}

	
	
	Vector3 targetPosition;
	Vector3 startPosition;
	bool enableAnimation;
	/// <summary>
	/// Sideways swing amplitude in local units; gapTime is the moment the swing peaks.
	/// </summary>
	float gapX;

	float gapTime;
	int easingType;
	System.Action finishAction = null;
	bool rotateFlag = false;
	float startWait;

	string releaseGoldCase;

	/// <summary>
	/// Resets all per-flight state so a clone can be reused mid-flight. The coin is placed at the
	/// start point, fully transparent, with a random easing, duration and swing. It stays hidden
	/// and motionless until the "wait" task completes.
	/// </summary>
	public void SetStart(Vector3 setTargetPosition, Vector3 setStartPosition, bool setRotateFlag, bool antiFirstWait, int setCoinGroupId = 0, System.Action setFinishAction = null, string goldCase = "coin") {
		// Replaced with a no-op so FlyAnimation can call it without a null check.
		if(setFinishAction == null) setFinishAction = () => { };
		finishAction = setFinishAction;
		releaseGoldCase = goldCase;

		startTime = Time.time;
		
		// Removes any pending "wait" task from a previous flight, so that old task cannot enable a
		// restarted coin early.
		animator.AllClear();
		
		targetPosition = setTargetPosition;
		startPosition = setStartPosition;
		TF.localPosition = startPosition;
		
		rotateFlag = setRotateFlag;
		
		coinAnimationFrame = 1;
		imageSprite.sprite = spriteCache[coinAnimationFrame];
		imageSprite.color = new Color (1f, 1f, 1f, 0f);

		// The integer overload excludes its maximum, so this picks 0 (quartic path) or 1
		// (quadratic path).
		easingType = UnityEngine.Random.Range(0, 2);

		if (goldCase == "goldIngod") {
			totalAnimationTimeSetting = UnityEngine.Random.Range(1.4f, 1.6f);
		}else{
			totalAnimationTimeSetting = UnityEngine.Random.Range(1.2f, 1.4f);
		}
		totalAnimationTime = totalAnimationTimeSetting;
		
		TF.localScale = new Vector3(1f, 1f, 1f);
		// Integer overload: the swing is a whole number from -150 to 149.
		gapX = UnityEngine.Random.Range(-150, 150);
		gapYSetting = 50f;

		frameAnimationWaitSetting = 0.1f;
		frameAnimationWait = frameAnimationWaitSetting;

		coinAnimationDirection = 1;

		// The swing peaks 20% to 40% of the way through the flight: a duration of 1.3 with a
		// factor of 0.3 gives a gapTime of 0.39.
		gapTime = totalAnimationTimeSetting * UnityEngine.Random.Range(0.2f, 0.4f);
		enableAnimation = false;
		// Activating the clone marks it busy for SetNewStart's scan.
		GO.SetActive(true);

		if (antiFirstWait) {
			startWait = 0;
		}else{
			startWait = UnityEngine.Random.Range(0f, 0.4f);
		}
		animator.Add(
			"wait",
			startWait,
			0.0f,
			0f,
			1f,
			Animator.Animation.Linear,
			() => { },
			() => { },
			(r) => { },
			() => {
				// After startWait seconds, the coin becomes opaque and Update starts moving it.
				imageSprite.color = new Color (1f, 1f, 1f, 1f);
				enableAnimation = true;
			}
		);



		//もしゴールドバーだったら画像を入れ替える
		if (goldCase == "goldIngod") {
			imageSprite.sprite = spriteCacheGoldBar[coinAnimationFrame];
		}

		

	}

	float totalAnimationTimeSetting;
	float totalAnimationTime;
	float passTime;


	float x;
	float y;
	float gap;
	float gapY;
	float gapYSetting;
	float frameAnimationWait;
	float frameAnimationWaitSetting;
	int coinAnimationFrame;
	int coinAnimationDirection;


	/// <summary>
	/// The library animator is ticked even while motion is disabled, because its "wait" task is
	/// what enables motion.
	/// </summary>
	void Update() {
		animator.Update(Time.time);

		if(!enableAnimation) return;

		FlyAnimation();
		FrameAnimation(releaseGoldCase);
	}

	void OnDisable() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Computes the position from the elapsed time, so a frame's length only changes the sampling.
	/// The remaining time is clamped at zero, so the elapsed time never passes the duration. The
	/// easing calls take elapsed time, start, change and duration. The swing rises by QuadraticOut
	/// to gapX over gapTime, then eases by -gapX back to zero; the 50-unit lift rises linearly and
	/// falls the same way. For example, with gapX 100 and gapTime 0.4, the coin sits 100 units
	/// sideways and 50 units up at 0.4 s. rotateFlag swaps which axis gets each offset.
	/// </summary>
	void FlyAnimation () {
		totalAnimationTime -= Time.deltaTime;
		if(totalAnimationTime < 0) totalAnimationTime = 0;
		float passTime = totalAnimationTimeSetting - totalAnimationTime;
		
		x = 0;
		y = 0;
		if(easingType == 0) {
			x = Animator.Animation.QuarticIn (passTime, startPosition.x, targetPosition.x - startPosition.x, totalAnimationTimeSetting);
			y = Animator.Animation.QuarticIn (passTime, startPosition.y, targetPosition.y - startPosition.y, totalAnimationTimeSetting);
		} else {
			x = Animator.Animation.QuadraticIn (passTime, startPosition.x, targetPosition.x - startPosition.x, totalAnimationTimeSetting);
			y = Animator.Animation.QuadraticIn (passTime, startPosition.y, targetPosition.y - startPosition.y, totalAnimationTimeSetting);
		}

		gap = 0;
		if(passTime < gapTime) {
			gap = Animator.Animation.QuadraticOut (passTime, 0, gapX, gapTime);
		} else {
			gap = Animator.Animation.QuarticIn (passTime - gapTime, gapX, (-gapX), totalAnimationTimeSetting - gapTime);
		}
		if(!rotateFlag) {
			x += gap;
		} else {
			y += gap;
		}

		gapY = 0f;
		if(passTime < gapTime) {
			gapY = Animator.Animation.Linear (passTime, 0, gapYSetting, gapTime);
		} else {
			gapY = Animator.Animation.QuarticIn (passTime - gapTime, gapYSetting, 0-gapYSetting, totalAnimationTimeSetting - gapTime);
		}
		if(!rotateFlag) {
			y += gapY;
		} else {
			x += gapY;
		}
		

		transform.localPosition = new UnityEngine.Vector3(x, y, 0f);
		
		// The finish action runs before the clone deactivates, and deactivating returns the clone
		// to the pool.
		if(totalAnimationTime <= 0f) {
			Sound.PlaySE_Coin();

			finishAction();
			gameObject.SetActive(false);
		}
	}

	int maxFrame = 6;

	/// <summary>
	/// Advances one frame every 0.1 s and wraps around, so a gold bar goes 8 → 9 → 1. Only "coin"
	/// reads the coin sheet; any other case reads the gold bar sheet, and only "goldIngod" gets 8
	/// frames. The wrap to maxFrame handles a negative direction.
	/// </summary>
	void FrameAnimation (string goldCase= "coin") {
		frameAnimationWait -= Time.deltaTime;
		if(frameAnimationWait > 0f) return;
		
		frameAnimationWait = frameAnimationWaitSetting;

		coinAnimationFrame += coinAnimationDirection;

		// gold in godが来たらフレーム画像数が多いので切り替える
		if (goldCase == "goldIngod") {
			maxFrame = 8;
		}else{
			maxFrame = 6;
		}
		
		if(coinAnimationFrame > maxFrame) {
			coinAnimationFrame = 1;
		}

		if(coinAnimationFrame < 1) {
			coinAnimationFrame = maxFrame;
		}

		if (goldCase == "coin") {
			imageSprite.sprite = spriteCache[coinAnimationFrame];
		}else{
			imageSprite.sprite = spriteCacheGoldBar[coinAnimationFrame];
		}
	}
}
