/*
 * Runs one farm shop. AwakeByAwaker loads the shop's data for its current level, caches the waiter
 * sprites and registers the controller with FarmManager. Initialize then binds the food item
 * objects. Reset decides whether the shop is hidden, shown, or shown as an unopened present box,
 * and refills its scattered coins from the time since the last harvest. At runtime Update drives
 * the shared animator and fires the waiter's idle sign. SetBuyer and BuyerLeave admit one walking
 * buyer at a time, BuyItem hides an item, plays the bow and adds coins, and OnClick either opens
 * the box or harvests gold; every timed visual is queued on the one animator under string tags.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L3;
using com.dornetro.unityLibraries.L2;
using StringEx = com.dornetro.unityLibraries.L2.StringEx;
using Debug = com.dornetro.unityLibraries.L2.Debug;
using Animator = com.dornetro.unityLibraries.L2.Animator;
using Time = com.dornetro.unityLibraries.L2.LGS.Time;

public class ShopContoller : L3_MonoBehaviour {

	/// <summary>
	/// Source of the waiter frames and the animation-part frames; AwakeByAwaker and
	/// SetAnimationParts look sprites up here by name.
	/// </summary>
	public SpriteManager spriteManager;
	//ウエイターが挨拶で動かす用
	public SpriteManager spriteManager2;

	//ショップID
	string shopId;
	//実際のショップ情報
	public FarmSetting.RealShopData realShopData;
	//表示可能かどうか
	public bool viewEnable;
	//現在プレゼント箱の状態か(プレゼント箱画像が出ているかどうか)
	bool isPresentBox;

	//本体GameObject
	public GameObject GO;
	//本体Transform
	public Transform TF;

	//小ジャンプオブジェクTransform
	Transform smallJumpObjectTF;
	//大ジャンプオブジェクTransform
	Transform bigJumpObjectTF;

	/// <summary>
	/// The buyer currently accepted by SetBuyer; null means the shop can take one, and BuyerLeave
	/// clears it.
	/// </summary>
	WalkCatController comingBuyer;

	/// <summary>
	/// Food objects found in Initialize as Food_1 to Food_itemCount under itemObjectUrl; BuyItem
	/// hides one at random and a timed step shows it again.
	/// </summary>
	GameObject[] itemObject;
	SpriteRenderer waiterImageSprite;

	Transform scatterCoinFolderTF;
	ScatterCoinController scatterCoinController;

	/// <summary>
	/// Coins now scattered in front of the shop: Reset and BuyItem add one per spawned coin, and
	/// OnClick sets it back to 0 after a harvest.
	/// </summary>
	int nowScatterCoinCount;
	int firstScatterCoin;

	//初期化マネージャー
	public Animator animator = new Animator();

	/// <summary>
	/// Keys are "waiterImageName_row_frame" for the waiter (row 1 bow, 2 sign, 3 stock, as
	/// WaiterBow and WaiterSign use them) and "imageName_frame" for animation parts, so frame
	/// changes need no lookup in spriteManager.
	/// </summary>
	Dictionary<string, Sprite> waiterSpriteCache = new Dictionary<string, Sprite>();
	//現在アニメーション中のオブジェクトたち
	Dictionary<string, SpriteRenderer> animationSprite;
	/// <summary>
	/// Seconds until the next waiter sign; it starts at 5, then Update draws a new value from 5 to
	/// 10 after each sign.
	/// </summary>
	float waiterSignWait = 5.0f;
	/// <summary>
	/// Update counts this down every frame and BuyerLeave sets it to buyerComingCycleSecond;
	/// SetBuyer accepts only at 0 or below, so the first buyer after load is accepted at once,
	/// since the field starts at 0.
	/// </summary>
	float buyerComingCycle;

	int buyItemNumber;
	/// <summary>
	/// Being a field, this keeps its value between BuyItem calls; BuyItem assigns it outright only
	/// when no coins are out or when the total falls below 3.
	/// </summary>
	int newScatterCoinCount;

	ScatterCoinController[] harvestTargetCoin;
	long getGold;
	int scatterCoinCount;

	/// <summary>
	/// 初期化
	/// </summary>
	public void AwakeByAwaker (string setShopId) {
		// Must run before Initialize and Reset, which read realShopData, TF and the cached
		// sprites; the data is chosen by both shopId and the player's current shop level.
		shopId = setShopId;
		//ショップレベルから実際のデータを取得
		realShopData = FarmSetting.GetRealShopData (shopId, UserData.Farm_GetShopLevel (setShopId));
		// An undefined id or level leaves only shopId set, so GO, TF and the coin controller stay
		// null.
		if (realShopData == null) {
			Debug.LogError ("shopId:「" + shopId + "」が定義されていません！");
			return;
		}

		//自分のゲームオブジェクト
		GO = gameObject;
		//自分自身のTransform
		TF = transform;

		//小ジャンプオブジェクのTransform
		smallJumpObjectTF = TF.Find ("SmallJumpObecjt");
		//大ジャンプオブジェクTransform
		bigJumpObjectTF = TF.Find ("BigJumpObject");

		//このショッププレハブをマネージャに登録
		FarmManager.SetShopContoller (shopId, this);

		// These three shops get fixed local z depths; every other shop keeps the z from its
		// prefab.
		if (shopId == "Pudding") {
			TF.localPosition = new Vector3 (TF.localPosition.x, TF.localPosition.y, -200);
		} else if (shopId == "Sweets") {
			TF.localPosition = new Vector3 (TF.localPosition.x, TF.localPosition.y, -205);
		} else if (shopId == "Milk") {
			TF.localPosition = new Vector3 (TF.localPosition.x, TF.localPosition.y, -210);
		}

		//ショップの店員SpriteRenderer
		waiterImageSprite = TF.Find ("Waiter").GetComponent <SpriteRenderer> ();
		//スプライトのキャッシュ化
		for (int i = 1; i <= 3; i++) {
			// Frames 1 to 4 of all three rows are cached whatever the row's frame count, so "_3_1"
			// below and "_1_1" in WaiterBow are always present.
			waiterSpriteCache [realShopData.waiterImageName + "_" + i + "_" + 1] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + i + "_" + 1);
			waiterSpriteCache [realShopData.waiterImageName + "_" + i + "_" + 2] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + i + "_" + 2);
			waiterSpriteCache [realShopData.waiterImageName + "_" + i + "_" + 3] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + i + "_" + 3);
			waiterSpriteCache [realShopData.waiterImageName + "_" + i + "_" + 4] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + i + "_" + 4);
		}
		// Frames from 5 up to a row's count are added only when that count exceeds 4; a bow count
		// of 6 adds _1_5 and _1_6.
		for (int i = 5; i <= realShopData.waiterBowFrameCount; i++) {
			waiterSpriteCache [realShopData.waiterImageName + "_" + 1 + "_" + i] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + 1 + "_" + i);
		}
		for (int i = 5; i <= realShopData.waiterSignFrameCount; i++) {
			waiterSpriteCache [realShopData.waiterImageName + "_" + 2 + "_" + i] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + 2 + "_" + i);
		}
		for (int i = 5; i <= realShopData.waiterStockFrameCount; i++) {
			waiterSpriteCache [realShopData.waiterImageName + "_" + 3 + "_" + i] = spriteManager.GetSprite (realShopData.waiterImageName + "_" + 3 + "_" + i);
		}

		//デフォの静止画に設定
		waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_3_1"];

		//スプライトマネージャを取得してシーンで使う画像をキャッシュ
		GameObject res = Resources.Load ("Common/Image/CommonSprite/CommonSprite_Prefab") as GameObject;
		// The coin sprite comes from the common sprite prefab, not from this shop's spriteManager.
		SpriteManager commonSpriteManager = res.GetComponent <SpriteManager> ();
		//コイン
		TF.Find ("ScatterCoin/ScatterCoinBase").GetComponent <SpriteRenderer> ().sprite = commonSpriteManager.GetSprite ("ScatterCoin");

		//散らばるコインのプレハブのコントローラ
		scatterCoinController = TF.Find ("ScatterCoin/ScatterCoinBase").GetComponent <ScatterCoinController> ();
		// Sized by maxScatterCoinCount, the count Reset and BuyItem aim for once maxGoldUpSecond
		// has passed.
		scatterCoinController.Initialize (realShopData.maxScatterCoinCount);

		// Parent of the coins; its local position plus TF's is the start point OnClick gives the
		// flying coins.
		scatterCoinFolderTF = TF.Find ("ScatterCoin");
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void Update () {

		//カウント減らし
		buyerComingCycle -= UnityEngine.Time.deltaTime;

		//初期化タイマー
		animator.Update (UnityEngine.Time.time);

		//アクションしてる場合はベンダーサインしない
		if (animator.IsAnimaiting ("WaiterAction")) {
			// While the bow chain runs, the sign timer is paused rather than run down, since the
			// decrement below is not reached.
			return;
		}

		//ベンダーサインカウントダウン
		waiterSignWait -= UnityEngine.Time.deltaTime;

		//ベンダーサインのカウントが0以下でないと行わない
		if (waiterSignWait > 0) {
			return;
		}

		//次の時間を設定
		waiterSignWait = Random.Range (5.0f, 10.0f);

		//ベンダーサイン
		WaiterSign ();
	}

	/// <summary>
	/// 任意で入る初期化
	/// </summary>
	public void Initialize () {
		//ドラッグ中にタップしたらドラッグ出来るようコンポーネント追加
		gameObject.AddComponent <UIDragScrollView> ().scrollView = Layout_Farm.uIDragScrollView.scrollView;

		//商品オブジェクトの数
		itemObject = new GameObject[realShopData.itemCount];
		//商品オブジェクトの取得
		for (int i = 0; i < realShopData.itemCount; i++) {
			// A missing Food child makes Find return null, and reading .gameObject then throws.
			itemObject [i] = TF.Find (realShopData.itemObjectUrl + "/Food_" + (i + 1)).gameObject;
		}
		//アイテム画像をセットする
		for (int i = 0; i < realShopData.itemCount; i++) {
			// Sprites come from FallItemController.spriteCache, keyed "Food_" plus the itemImage
			// entry, so that cache must already be filled.
			itemObject [i].GetComponent <SpriteRenderer> ().sprite = FallItemController.spriteCache ["Food_" + realShopData.itemImage [i]];
		}

		//ショップ毎に設定されたアクションを実行する
		realShopData.initializeAction (this);

		//レイヤー変更が必要なショップ
		if (realShopData.id == "Pudding"
			|| realShopData.id == "Sweets"
			|| realShopData.id == "Milk"
			|| realShopData.id == "DonguriWepon"
			|| realShopData.id == "NewsPaperProtector"
			|| realShopData.id == "PigBank"
			|| realShopData.id == "Sandpit"
			|| realShopData.id == "Mammoth"
			|| realShopData.id == "WatermelonCrasher"
			|| realShopData.id == "SunnySideUp"
			) {
			//レイヤー変更
			ChangeLayer (TF);
		}
	}

	/// <summary>
	/// レイヤー変更
	/// </summary>
	void ChangeLayer (Transform targetTF) {
		// Sets layer 19 on targetTF and on four levels of descendants below it; anything nested
		// deeper keeps its layer.
		targetTF.gameObject.layer = 19;
		int parentCount = targetTF.childCount;
		for (int i = 0; i < parentCount; i++) {
			Transform parentTF = targetTF.GetChild (i);
			parentTF.gameObject.layer = 19;
			int childCount1 = parentTF.childCount;
			for (int j = 0; j < childCount1; j++) {
				Transform childTF1 = parentTF.GetChild (j);
				childTF1.gameObject.layer = 19;
				int childCount2 = childTF1.childCount;
				for (int k = 0; k < childCount2; k++) {
					Transform childTF2 = childTF1.GetChild (k);
					childTF2.gameObject.layer = 19;
					int childCount3 = childTF2.childCount;
					for (int l = 0; l < childCount3; l++) {
						Transform childTF3 = childTF2.GetChild (l);
						childTF3.gameObject.layer = 19;
					}
				}
			}
		}
	}

	/// <summary>
	/// リセット(農場全体リセット時に使う、ショップごとのリセットは存在しない)
	/// </summary>
	public void Reset () {
		//ショップの初期化マネージャーのキャンセルを全部して処理を止める
		animator.AllClear ();

		// AllClear above removed every queued step, including the endless loops ViewShop queues,
		// before they are queued again below. A shop level of 0 hides the shop and marks it not
		// viewable.
		if (UserData.Farm_GetShopLevel (shopId) == 0) {
			viewEnable = false;
			GO.SetActive (false);
		} else {
			viewEnable = true;
			GO.SetActive (true);

			//プレゼント箱の開封状態に応じて処理を変える
			if (UserData.Farm_IsOpenedShopPresentBox (shopId)) {
				// An opened box shows the shop and starts its loops; an unopened one shows the box
				// instead.
				ViewShop();
			} else {
				ViewPresetntBox ();
			}
		}

		//ショップの最終収穫時間から最大コイン数に必要な時間より差があればMAX
		if (Time.GetUnixTime () >= UserData.Farm_GetShopRestartTime (shopId) + realShopData.maxGoldUpSecond) {
			// This runs for hidden shops too. Once maxGoldUpSecond has passed since the restart
			// time the count is the maximum; otherwise it is the elapsed time divided by
			// scatterCoinOneSecond, truncated and raised to minScatterCoinCount. Example: 100 s
			// elapsed at 20 s per coin gives 5, which a minimum of 3 leaves at 5.
			firstScatterCoin = realShopData.maxScatterCoinCount;
		} else {
			//コインの数を算出
			firstScatterCoin = (int)((Time.GetUnixTime () - UserData.Farm_GetShopRestartTime (shopId)) / realShopData.scatterCoinOneSecond);

			//最小数以下になった場合、最低点はキープ
			if (firstScatterCoin < realShopData.minScatterCoinCount) {
				firstScatterCoin = realShopData.minScatterCoinCount;
			}
		}

		//0で初期化する
		nowScatterCoinCount = 0;

		// nowScatterCoinCount ends equal to firstScatterCoin; each coin gets true as SetNewStart's
		// first argument, the value BuyItem passes only while the shop is inactive.
		for (int i = 1; i <= firstScatterCoin; i++) {
			nowScatterCoinCount++;
			scatterCoinController.SetNewStart (true, 300);
		}
	}

	/// <summary>
	/// アニメーションパーツ設定
	/// </summary>
	void SetAnimationParts (FarmSetting.ShopAnimationPartsSetting animationParts) {

		//初期化していない場合
		if (!animationSprite.ContainsKey (animationParts.objectUrl)) {
			//パーツキーオブジェクトを配列に格納する
			animationSprite [animationParts.objectUrl] = TF.Find (animationParts.objectUrl).GetComponent <SpriteRenderer> ();
			//スプライトをキャッシュする
			for (int i = 1; i <= animationParts.time.Length; i++) {
				// animationSprite is null until ViewShop creates it, so this is reached only
				// through ViewShop. The branch runs once per objectUrl after each ViewShop and
				// caches imageName_1 to imageName_N, where N is the length of time.
				waiterSpriteCache [animationParts.imageName + "_" + i] = spriteManager.GetSprite (animationParts.imageName + "_" + i);
			}
		}

		//画像をセットする
		animationSprite [animationParts.objectUrl].sprite = waiterSpriteCache [animationParts.imageName + "_1"];

		// One step is queued per further frame under "AnimationParts " plus objectUrl; the step
		// that ends by showing frame i lasts time[i-2], so with three entries frame 1 stays for
		// time[0], frame 2 for time[1] and frame 3 for time[2].
		for (int i = 2; i <= animationParts.time.Length; i++) {
			// A C# for loop shares one variable across iterations, so without this copy every
			// callback would read N+1, a frame that was never cached.
			int i_copy = i; //クロージャの都合上
			animator.Add (
				"AnimationParts " + animationParts.objectUrl,
				//時間
				animationParts.time [i_copy - 2]
				//X軸のスピード
				, 0
				//Y軸のスピード
				, 0
				//Z軸のスピード
				, 0
				//タイプ
				, Animator.Animation.Empty
				//スタート時に発動するListener
				, null
				//update時に発動するListener
				, null
				//arg処理時に発動するListener
				, null
				//エンド時に発動するEvent
				, delegate() {
					animationSprite [animationParts.objectUrl].sprite = waiterSpriteCache [animationParts.imageName + "_" + i_copy];
				}
				);
		}

		//無限ループ用
		animator.Add (
			"AnimationParts " + animationParts.objectUrl,
			//時間
			animationParts.time [animationParts.time.Length - 1]
			//X軸のスピード
			, 0
			//Y軸のスピード
			, 0
			//Z軸のスピード
			, 0
			//タイプ
			, Animator.Animation.Empty
			//スタート時に発動するListener
			, null
			//update時に発動するListener
			, null
			//arg処理時に発動するListener
			, null
			//エンド時に発動するEvent
			, delegate () {
				// Calling back in sets frame 1 and queues the chain again, so the parts loop until
				// Reset's AllClear; the ContainsKey check skips the Find on repeats.
				SetAnimationParts(animationParts);
			}
			);
	}

	/// <summary>
	/// ショップでのお客の受け入れ設定
	/// </summary>
	public bool SetBuyer (WalkCatController buyerWalkCatController) {

		// Buyers are refused while the box is shown, until the BuyerLeave cooldown runs out, and
		// while another buyer holds the shop; true means this buyer now has the visit.
		if (isPresentBox) {
			return false;
		}

		//時間経過と共に買いにくるお客さんを出現する
		if (buyerComingCycle > 0) {
			return false;
		}

		if (comingBuyer == null) {
			comingBuyer = buyerWalkCatController;
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 商品買う
	/// </summary>
	public void BuyItem () {

		//商品の一覧から１つを消す
		buyItemNumber = Random.Range (0, realShopData.itemCount);
		//既になくなってたら処理をやらない
		try {
			// Integer Random.Range excludes its upper bound, so the index runs from 0 to
			// itemCount-1. The catch returns before anything is queued when the lookup throws, for
			// example before Initialize built itemObject, or when itemCount is 0 and index 0 is
			// out of range.
			itemObject [buyItemNumber].SetActive (false);
		} catch (System.Exception) {
			return;
		}

		//的確なタイミングで復活
		animator.Add (
			"BuyItemWait" + buyItemNumber,
			realShopData.itemEnableWait,
			0,
			0,
			0,
			Animator.Animation.Empty,
			null,
			null,
			null,
			delegate() {
				// Shows the item again after itemEnableWait seconds; the tag carries the index, so
				// each item's restore has its own tag.
				itemObject [buyItemNumber].SetActive (true);
			}
		);

		//給仕の挨拶アニメーション
		WaiterBow ();

		//最低でも３つは出す
		if (nowScatterCoinCount == 0) {
			// Otherwise the value left from the previous call carries into the sums below.
			newScatterCoinCount = realShopData.minScatterCoinCount;
		}

		//ショップの最終収穫時間から最大コイン数に必要な時間より差があればMAX
		if (Time.GetUnixTime () >= UserData.Farm_GetShopRestartTime (shopId) + realShopData.maxGoldUpSecond) {
			// Past maxGoldUpSecond the sum tops the coins up to the maximum; otherwise it adds the
			// elapsed-time count minus the coins already out. Example: none out, minimum 3, 100 s
			// at 20 s per coin gives 3 + 5 - 0 = 8.
			newScatterCoinCount += realShopData.maxScatterCoinCount - nowScatterCoinCount;
		} else {
			//コインの数を算出
			newScatterCoinCount += (int)((Time.GetUnixTime () - UserData.Farm_GetShopRestartTime (shopId)) / realShopData.scatterCoinOneSecond);
			newScatterCoinCount -= nowScatterCoinCount;
		}

		//コイン発生台数設定
		if (newScatterCoinCount < 3) {
			// Every purchase spawns at least three coins.
			newScatterCoinCount = 3;
		}

		//最大数以下だったら、初期化中に生成されたなら、散らばるコイン作成
		for (int i = 1; i <= newScatterCoinCount; i++) {
			nowScatterCoinCount++;
			// The first argument is true only while the shop GameObject is inactive.
			scatterCoinController.SetNewStart (!GO.activeSelf, 300);
		}

	}

	/// <summary>
	/// バイヤー去る
	/// </summary>
	public void BuyerLeave () {
		comingBuyer = null;
		// Starts the cooldown that Update counts down and SetBuyer checks.
		buyerComingCycle = realShopData.buyerComingCycleSecond;
	}

	/// <summary>
	/// クリックが発生したことを受け取る
	/// </summary>
	public void OnClick () {
		//プレゼント箱ならここで判定を終わらせる
		if (isPresentBox) {
			//開封済情報更新
			UserData.Farm_SetOpenedShopPresentBox (shopId, true);
			//プレゼント箱開封演出
			TF.Find ("PresentBox").GetComponent <PresentBoxController>().OpenPresentBox (delegate() {
				// Passing true makes ViewShop leave the PresentBox object active while the opening
				// plays.
				ViewShop (true);
			}, true);
			// Opening the box earns no gold; the opened state is saved before the animation
			// starts.
			return;
		}

		//固有アクション
		realShopData.onClickAction (this);

		//現在プレイ中の飛ぶアニメーションを消す
		animator.Cancel("SmallJump");
		animator.Cancel("BigJump");

		//小ジャンプオブジェクト
		if (smallJumpObjectTF != null) {
			// Each jump is two steps on one tag: 0.3 s with 12 then 0.15 s with 2 in the last
			// speed slot (0.4 s and 18 for the big jump). The arg listener writes its value r to
			// local y, sets x to 0 and keeps z.
			animator.Add (
				"SmallJump",
				0.3f,
				0,
				0,
				12,
				Animator.Animation.QuinticJump,
				delegate() {}
				, delegate() {}
				, delegate (float r) {
					smallJumpObjectTF.localPosition = new Vector3 (0, r, smallJumpObjectTF.localPosition.z);
				}
				, delegate() {}
				);
			animator.Add (
				"SmallJump",
				0.15f,
				0,
				0,
				2,
				Animator.Animation.QuinticJump,
				delegate() {}
				, delegate() {}
				, delegate (float r) {
					smallJumpObjectTF.localPosition = new Vector3 (0, r, smallJumpObjectTF.localPosition.z);
				}
				, delegate() {}
				);
		}

		//大ジャンプオブジェクト
		if (bigJumpObjectTF != null) {
			animator.Add (
				"BigJump",
				0.4f,
				0,
				0,
				18,
				Animator.Animation.QuinticJump,
				delegate() {}
			, delegate() {}
			, delegate (float r) {
					bigJumpObjectTF.localPosition = new Vector3 (0, r, bigJumpObjectTF.localPosition.z);
				}
				, delegate() {}
			);
			animator.Add (
				"BigJump",
				0.15f,
				0,
				0,
				2,
				Animator.Animation.QuinticJump,
				delegate() {}
			, delegate() {}
			, delegate (float r) {
					bigJumpObjectTF.localPosition = new Vector3 (0, r, bigJumpObjectTF.localPosition.z);
				}
				, delegate() {}
			);
		}

		//最後しまった時間から最小確定金額計算
		getGold = (long)System.Math.Ceiling ((Time.GetUnixTime () - UserData.Farm_GetShopRestartTime (shopId)) * realShopData.goldPerSecondMagnification * Layout_Farm.farmLevelSetting.plantGoldBase);

		//最大金額以上に達していたら修正
		if (getGold > realShopData.maxGoldMagnification * Layout_Farm.farmLevelSetting.plantGoldBase) {
			// Gold is elapsed seconds × goldPerSecondMagnification × plantGoldBase, rounded up and
			// capped at maxGoldMagnification × plantGoldBase; for example 60 × 0.5 × 10 = 300 is
			// cut to 200 when the max magnification is 20. Saving the restart time below makes the
			// next gold and coin counts start from this harvest.
			getGold = (long)(realShopData.maxGoldMagnification * Layout_Farm.farmLevelSetting.plantGoldBase);
		}

		//コインを増やす
		UserData.UpGoldCount (getGold);
		//獲得コイン記録
		UserData.UpGoldLogCount ("Shop", getGold);

		//収穫時間をリセット
		UserData.Farm_SetShopRestartTime (shopId, Time.GetUnixTime ());

		//飛んでくコインの設定
		Layout_Farm.flyingCoinController.SetNewCoinsForScatterCoin (getGold, scatterCoinController.GetInstances (), scatterCoinFolderTF.localPosition + TF.localPosition, 5);

		//収穫音の再生
		Sound.PlaySE_ShopHarvest (realShopData.harvestSEFileName);

		//コインの数をリセット
		nowScatterCoinCount = 0;
	}

	/// <summary>
	/// 給仕お辞儀
	/// </summary>
	void WaiterBow () {

		//現在アニメーション中だったらキャンセル
		animator.Cancel("WaiterSign");
		// WaiterAction is cancelled so a second purchase restarts the bow, and WaiterSign so sign
		// frames cannot overwrite bow frames.
		animator.Cancel("WaiterAction");

		//【お辞儀】デフォ静止画を設定
		waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 1 + "_" + 1];

		//お辞儀アニメ
		for (int i = 2; i <= realShopData.waiterBowFrameCount; i++) {
			// The chain runs bow frames 2 to waiterBowFrameCount, then stock frames 1 to
			// waiterStockFrameCount, then 1_1, as 0.15 s steps that set their frame in the end
			// slot. For example, 6 bow and 4 stock frames make 5 + 4 + 1 = 10 steps, or 1.5 s; the
			// copy keeps each callback's own frame number.
			int i_copy = i;
			//注文を受け取りに行く
			animator.Add (
				"WaiterAction",
				0.15f,
				0,
				0,
				1,
				Animator.Animation.Empty
				, null
				, null
				, null
				, delegate() {
					waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 1 + "_" + i_copy];
				}
			);
		}

		//ストック出したりアニメ
		for (int i = 1; i <= realShopData.waiterStockFrameCount; i++) {
			int i_copy = i;
			//注文を受け取りに行く
			animator.Add (
				"WaiterAction",
				0.15f,
				0,
				0,
				1,
				Animator.Animation.Empty
				, null
				, null
				, null
				, delegate() {
					waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 3 + "_" + i_copy];
				}
			);
		}

		//手元に戻る
		animator.Add (
			"WaiterAction",
			0.15f,
			0,
			0,
			1,
			Animator.Animation.Empty
			, null
			, null
			, null
			, delegate() {
				// Ends on bow frame 1_1, not on the 3_1 idle frame used by AwakeByAwaker and
				// WaiterSign.
				waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 1 + "_" + 1];
			}
		);
	}

	/// <summary>
	/// 給仕サイン
	/// </summary>
	void WaiterSign () {

		//現在アニメーション中だったらキャンセル
		if (animator.IsAnimaiting ("WaiterAction")) {
			return;
		}

		//サインアニメ
		for (int i = 1; i <= 2; i ++) {
			// The sign frames play twice, two passes of waiterSignFrameCount steps of 0.2 s each;
			// every step sets its frame from the update-listener slot while it runs, not at its
			// end as WaiterBow does.
			for (int j = 1; j <= realShopData.waiterSignFrameCount; j++) {
				int j_copy = j;
				//注文を受け取りに行く
				animator.Add (
					"WaiterSign",
					0.2f,
					0,
					0,
					1,
					Animator.Animation.Empty
					, null
					, delegate() {
						waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 2 + "_" + j_copy];
					}
					, null
					, null
					);
			}
		}

		//【お辞儀】デフォ静止画を設定
		animator.Add (
			"WaiterSign",
			0.2f,
			0,
			0,
			1,
			Animator.Animation.Empty
			, null
			, delegate() {
				// Returns to the idle frame 3_1 after the sign.
				waiterImageSprite.sprite = waiterSpriteCache [realShopData.waiterImageName + "_" + 3 + "_" + 1];
			}
			, null
			, null
		);
	}

	void ViewShop(bool openingPresentBoxFlag = false) {
		// Clearing isPresentBox lets SetBuyer accept buyers and lets OnClick harvest.
		isPresentBox = false;

		Control.SetChildrenActive (GO, true);
		if (!openingPresentBoxFlag) {
			TF.Find ("PresentBox").gameObject.SetActive (false);
		}

		//初期化オブジェクトを初期化
		animationSprite = new Dictionary<string, SpriteRenderer>();

		//初期化マネージャーの登録
		foreach (FarmSetting.ShopAnimationPartsSetting animationParts in realShopData.animationParts) {
			// animationSprite was just replaced, so SetAnimationParts finds each renderer again
			// and caches its frames once more.
			SetAnimationParts (animationParts);
		}

		//ショップ固有のアニメーションをセットする
		int count = 0;
		foreach (System.Action<string, ShopContoller> Value in realShopData.animationActionSetting) {
			count++;
			// Tags are tag1, tag2 and so on by list position, so each shop-specific action loops
			// on its own tag.
			SetAnimation ("tag" + count, Value);
		}
	}

	/// <summary>
	/// The action gets the tag and this controller; a zero-length step queued after it calls
	/// SetAnimation again, so the action repeats until Reset's AllClear.
	/// </summary>
	void SetAnimation (string tag, System.Action<string, ShopContoller> Value) {

		//彼固有のモーションをループ
		Value (tag, this);
		//無限ループ
		animator.Add (
			tag,
			0
			, 0
			, 0
			, 0
			, Animator.Animation.Empty
			, null
			, null
			, null
			, delegate () {
				SetAnimation (tag, Value);
			}
		);
	}

	void ViewPresetntBox () {
		// GO's children are deactivated; the PresentBox child then gets its sprites and is shown
		// by its controller.
		Control.SetChildrenActive (GO, false);
		//画像セット
		TF.Find ("PresentBox").GetComponent <SpriteRenderer> ().sprite = (Resources.Load ("Scenes/FarmScene/Image/Common/FarmCommonSprite_Prefab") as GameObject).GetComponent <SpriteManager> ().GetSprite ("presentBox");
		//Flashマップセット
		TF.Find ("PresentBox/FlashMini").GetComponent <SpriteRenderer> ().sprite = (Resources.Load ("Scenes/FarmScene/Image/Common/FarmCommonSprite_Prefab") as GameObject).GetComponent <SpriteManager> ().GetSprite ("FlashMini");

		// While set, SetBuyer refuses buyers and OnClick opens the box instead of harvesting.
		isPresentBox = true;
		TF.Find ("PresentBox").GetComponent <PresentBoxController>().ViewPresentBox ();
	}
}
