/*
 * Runs a pool of walking cats on the farm road and moves each one from corner to corner.
 * Initialize clones the inactive template into a fixed static array, and the static helpers then
 * pick free or active entries from it, so Initialize must run first. Activating a cat loads its
 * sprites into a shared static cache, places it on a road segment and starts the Move and
 * InScreenCheck coroutines. Move steps the position along the current segment and, at set X
 * thresholds, hands control to the step-numbered state machines for the main shop, other shops and
 * street stalls. Tapping a cat awards gold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// 歩く猫
/// </summary>
public class WalkCatController : L3_MonoBehaviour {
	//管理系
	private static int maxInstanceCount;
	/// <summary>
	/// Pool filled once by Initialize and shared by every static method; before Initialize it is
	/// null, so those methods would throw.
	/// </summary>
	private static WalkCatController[] instances;
	/// <summary>
	/// The template object: Initialize deactivates it and clones it into the pool.
	/// </summary>
	private static GameObject baseObject;
	private static Transform baseTransform;
	/// <summary>
	/// Every clone is parented here, to the template parent's child named WalkCatParent.
	/// </summary>
	private static Transform parentTransform;
	//猫あいテム系
	public GameObject GO;
	public Transform TF;
	public GameObject catImageObject;
	private SpriteRenderer catImageSprite;
	public GameObject shadowObject;
	private WalkCatFukidashiController fukidashiController;
	/// <summary>
	/// Chosen in SetStartWidthCatId or copied in SetSavedInMainShopCat; it supplies image names,
	/// tap gold, coin count and buy counts.
	/// </summary>
	public WalkCatSetting.RealWalkCatData realWalkCatData;
	//基本系
	private bool isWalking = true;			//歩いているかどうか
	/// <summary>
	/// While false, FrameAnimation keeps waiting 0.2s without changing the sprite, so the cat holds
	/// its current frame while standing at a counter.
	/// </summary>
	private bool enableFrameAnimation = true;
	/// <summary>
	/// Random base speed per start; read it through walkSpeed, which applies the dash multiplier.
	/// </summary>
	private float _walkSpeed;				//歩く速度
	/// <summary>
	/// Direction 1 to 4: 2 and 3 move toward larger X, 1 and 4 toward smaller X; 1 and 2 raise Y, 3
	/// and 4 lower it. It is also the middle part of every sprite key.
	/// </summary>
	private int walkDirection;
	/// <summary>
	/// Y change per unit of X moved along the current segment, taken from toCorner.
	/// </summary>
	private float moveYRatio;
	private FarmRoadSetting.CornerSettingBase fromCorner;
	private FarmRoadSetting.CornerSettingBase toCorner;
	/// <summary>
	/// Horizontal offset added only when placing the transform, so cats on the same road walk on
	/// spread-out lines. The int Range gives -75 to 59.
	/// </summary>
	private float walkLineDifferenceX;
	/// <summary>
	/// Position on the road line without the offset above. Move advances this point and then adds
	/// walkLineDifferenceX to get the transform position.
	/// </summary>
	private Vector2 antiDifferenceXPosition;
	private bool isPayCat;        		//PayGemCutした猫もしくはキャプテン（画面内に残る猫）、
	private bool _dashFlag;             //強制フラグ ShopModeに入る時に画面外に移動する
	public bool conboBonusDashFlag;     //コンボボーナス取得時にFristWindow光源側に誘導するフラグ
    //タップ系
	private float selfDeltaTime;
	/// <summary>
	/// Another instance's value is copied into TF.localPosition when SetSavedInMainShopCat restores
	/// a cat from it.
	/// </summary>
	public Vector3 positionSave;
	private Vector3 screenPosition;
	private long getGold_temp;
	//私生活
	private float plusX;
	/// <summary>
	/// Besides hiding the sprite, this changes Move's step size and how many frames each Move
	/// iteration waits.
	/// </summary>
	private bool isInScreen = true;				//true通常 false最適化
	private bool isInScreen_Temp;
	/// <summary>
	/// Static, so all cats share one 0.3s wait object.
	/// </summary>
	private static WaitForSeconds InScreenCheckCycle = new WaitForSeconds(0.3f);
	/// <summary>
	/// Static and shared by all cats, keyed by sprite name in the form
	/// imageFileName_direction_frame, for example name_3_1. Later loads overwrite entries with the
	/// same name.
	/// </summary>
	private static Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();	//読み込んだらSpriteをキャッシュしておく
	private WaitForSeconds walkFrameAnimationCycle = new WaitForSeconds(0.2f);
	private WaitForSeconds dashFrameAnimationCycle = new WaitForSeconds(0.08f);
	private float frameAnimationWait;				//フレームアニメーションまでの待ち時間　移動中にはやく，止まっているときにゆっくり(アクセサリーくんの方向制御フレームの方が4周期あるので)
	/// <summary>
	/// Kept so ResetAnimation can stop the previous loop before starting a new one; two loops would
	/// fight over the sprite.
	/// </summary>
	private Coroutine frameAnimationCoroutine;		//止またときに古いフレームが動くのを止める
	/// <summary>
	/// Scratch values shared by Move and the Going methods; each one recomputes them before use.
	/// </summary>
	private float moveX;
	private float newX;
	private float newY;
	/// <summary>
	/// Set on the iteration that snaps to a corner, so that iteration skips the shop, stall and
	/// layer checks.
	/// </summary>
	private bool isArrival;						//角に着いた

	//通り過ぎしな
	private ShopContoller[] visitShopContoller_copy;							//お店
	private Dictionary<int, Vector2> visitStreetStall_copy;					//屋台
	//アンチィするために使用
	private Dictionary<int, Vector2> visitStreetStall = new Dictionary<int, Vector2>();
	private ShopContoller[] shopContollerListOnRoad;
	/// <summary>
	/// Shops on the current road whose entrances are still ahead of the cat; a shop leaves the list
	/// once it is tried.
	/// </summary>
	private List<ShopContoller> visitShopContoller;
	/// <summary>
	/// お店に入る
	/// </summary>
	private float goingMainShopXGap;
	/// <summary>
	/// X at the moment of turning in. Step 0 walks left to 175 plus the line offset short of it,
	/// and step 4 walks back until X reaches it again.
	/// </summary>
	private float goingMainShopStartX;				//ただのStartXだと，隣が動いたときに対応できない
	private int goingMainShopTotalBuyCount;
	/// <summary>
	/// Seconds to wait between repeated purchases when goingMainShopTotalBuyCount is above one.
	/// </summary>
	private float goingMainShopTotalBuyCycle;
	private int goingMainShopWaiterNumber;
	/// <summary>
	/// Once true, the main shop trigger is not checked again until the next corner resets it. This
	/// blocks both a repeat and a retry after a declined roll.
	/// </summary>
	private bool goMainShopCheckFlag;
	public bool goingMainShopFlag;
	private float goingMainShopMoveYRatio;
	/// <summary>
	/// Main shop steps: 0 approach, 1 register and buy, 2 wait for a callback, 3 decide whether to
	/// buy again, 4 walk back, 5 finished, 99 wait for a timer.
	/// </summary>
	private int goingMainShopStep;
	private float beforX;									//計算時に使用する
	private float beforY;									//計算時に使用する
	/// <summary>
	/// Item count per purchase, used both for the speech bubble and for MainShopController.BuyItem.
	/// </summary>
	private int buyCount;					//かったアイテムの数　吹き出しと売り上げの実際
	/// <summary>
	/// お店に入る Main以外の小さなお店も含む
	/// </summary>
	private bool goingShopFlag;
	private float goingShopMoveYRatio;
	private ShopContoller goingShopContoller;
	/// <summary>
	/// Shop steps: 0 walk to the table, 1 schedule the purchase, 2 wait, 3 walk back to the
	/// entrance.
	/// </summary>
	private int goingShopStep;
	/// <summary>
	/// 移動屋台に入る
	/// </summary>
	private bool goingStreetStallFlag;
	private int goingStreetStallNumber;
	/// <summary>
	/// Where the cat left the road; step 3 walks back until X reaches it again.
	/// </summary>
	private Vector2 goingStreetStallFirstPosition;
	private int goingStreetStallStep;
	//世代移動屋台に入る
	private bool dashFlagToStreetStall;
	private int dashToStreetStallNumber;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize() {
		// Called on the template. The template is deactivated before cloning so every clone starts
		// inactive and counts as free. The drag-scroll component is added first so every clone
		// carries it too.
		maxInstanceCount = Layout_Farm.farmLevelSetting.maxWalkCatCount;
		baseObject = gameObject;
		baseTransform = transform;
		parentTransform = baseTransform.parent.Find("WalkCatParent");
		baseObject.SetActive(false);
		baseObject.AddComponent<UIDragScrollView>().scrollView = Layout_Farm.uIDragScrollView.scrollView;
		instances = new WalkCatController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++) {
			GameObject instancObject = (GameObject)Instantiate(baseObject);
			// Random numeric name from 0 to 9999.
			instancObject.name = string.Empty + UnityEngine.Random.Range(0, 10000);
			instancObject.transform.parent = parentTransform;
			instancObject.transform.localScale = baseTransform.localScale;
			instancObject.transform.localPosition = baseTransform.localPosition;
			// Each clone caches its own children before it is stored.
			instancObject.GetComponent<WalkCatController>().InstanceInitialize();
			instances[i] = instancObject.GetComponent<WalkCatController>();
		}
	}

	/// <summary>
	/// 開始
	/// </summary>
	public static void SetNewStart(bool directFieldFlag = false,bool forceCaptain=false,bool forceDashFlag = false,string forceId = ""){
		// Starts the first free instance and returns. It uses forceId when one is given; otherwise
		// it uses a random cat or the Captain.
		foreach(WalkCatController instance in instances) {
			if(instance.GO.activeSelf)continue;
			if(forceId != string.Empty){
				instance.SetStartWidthCatId(forceId,directFieldFlag,forceDashFlag);
			}else{
				instance.SetStart(directFieldFlag,forceCaptain: forceCaptain,forceDashFlag: forceDashFlag);
			}
			return;
		}
		//画面内で足りないやつをメインである
		if( forceCaptain ){
			foreach(WalkCatController instance in instances) {
				//画面外の地点で再起動
				var pos = instance.TF.localPosition;

                if ( FarmManager.IsInScreen(pos.x,instance.TF.localPosition.y,0f) )continue;
				//起動開始
				if( instance.realWalkCatData.id != "Captain"){
					// Stops the recycled cat's Move, InScreenCheck and animation loops before
					// SetStart starts new ones.
					instance.StopAllCoroutines();
					instance.SetStart(false,forceCaptain: true,forceDashFlag : false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// 開始
	/// </summary>
	public static void SetNewSavedInMainShopCat(WalkCatController savedWalkCatController){
		// Copies the saved cat's state into the first free instance; if every instance is active,
		// nothing happens.
		foreach(WalkCatController instance in instances) {
			if(instance.GO.activeSelf)continue;
			instance.SetSavedInMainShopCat(savedWalkCatController);
			break;
		}
	}

	/// <summary>
	/// 
	/// </summary>
	/// <returns>The instances.</returns>
	public static WalkCatController[] GetInstances(){
		return instances;
	}

	/// <summary>
	/// 画面から消えた猫を復活させる
	/// </summary>
	public static void ReStartCoroutine(){
		//表示されていない猫たちを探して表示する
		foreach(WalkCatController instance in instances) {
			// Coroutines stop when a GameObject is deactivated, so every active instance gets new
			// Move and InScreenCheck loops here.
			if(!instance.GO.activeSelf)continue;
			instance.CoroutineStart();
		}
	}
	/// <summary>
	/// ストリートスタールに近い猫を起動する
	/// </summary>
	public static void DashToStreetStallRandomCat(int streetStallNumber){
		//表示中の
		foreach(WalkCatController instance in instances) {
			if(!instance.GO.activeSelf) continue;
			// Only the first active, non-dashing instance in array order accepts the dash, and the
			// loop stops there.
			if(instance.DashToStreetStall(streetStallNumber))break;
		}
	}
	/// <summary>
	/// 画像ファイル名取得
	/// </summary>
	private string imageFileName{
		get{ 
			// Dash sprites use the same keys with Dash appended to the base name.
			if(dashFlag)return realWalkCatData.imageFileName + "Dash";
			else return realWalkCatData.imageFileName; 
		}
	}
	/// <summary>
	/// 通常かDashモードかで速度をかえられないかどうか
	/// </summary>
	/// <value>The speed of the walk.</value>
	private float walkSpeed{
		get{ 
			// Dash speed is five times the base, for example 32 becomes 160 units per second.
			if(dashFlag)return _walkSpeed * 5;
			else return _walkSpeed; 
		}
	}
	public bool dashFlag{
		get{ return _dashFlag; }
		set{ _dashFlag = value; }
	}
	/// <summary>
	/// Needs CatImage and Shadow children; SetStart, FrameAnimation and InScreenCheck use the
	/// cached references.
	/// </summary>
	public void InstanceInitialize() {
		GO = gameObject;
		TF = transform;
		catImageObject = TF.Find("CatImage").gameObject;
		catImageSprite = TF.Find("CatImage").GetComponent<SpriteRenderer>();
		shadowObject = TF.Find("Shadow").gameObject;
	}

	/// <summary>
	/// タップ処理
	/// </summary>
	public void OnClick() {
		// Coins fly from a point 60 units above the cat.
		screenPosition = FarmManager.GetScreenPosition(TF.localPosition.x, TF.localPosition.y + 60);
		// The cast to long truncates, for example a base of 100 times 1.55 gives 155.
		getGold_temp = (long)(Layout_Farm.farmLevelSetting.walkCatTapGoldBase * realWalkCatData.getGoldMagnification);
		UserData.UpGoldCount(getGold_temp);
		UserData.UpGoldLogCount("WalkCat", getGold_temp);
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realWalkCatData.flyingCoinCount, getGold_temp, screenPosition, false, "coin");
		// Both Captain ids count toward one mission key with an empty id; other cats are counted
		// per id.
		if(realWalkCatData.id == "PayCaptain" || realWalkCatData.id == "Captain"){
			DailyMission.UpResultIfNeed("TapWalkCatCaptain",string.Empty,1);
		}else{
			DailyMission.UpResultIfNeed("TapWalkCat",realWalkCatData.id,1);
		}
	}

	/// <summary>
	/// 猫をセットする
	/// </summary>
	public void SetStart(bool directFieldFlag,bool forceCaptain=false,bool forceDashFlag=false){
		string nextId;
		// Forcing a Captain bypasses the random pick from WalkCatSetting.
		if(forceCaptain){
			nextId = "Captain";
		}else{
			nextId = WalkCatSetting.GetWalkCatRandomize().id;
		}
		SetStartWidthCatId(nextId,directFieldFlag,forceDashFlag);
	}
	/// <summary>
	/// Sets up a cat and activates it. Order: data and sprites, speed, flags and line offset, start
	/// corner and segment, placement, main shop precheck, road shop list, then activation and
	/// coroutines.
	/// </summary>
	public void SetStartWidthCatId(string catId,bool directFieldFlag,bool forceDashFlag=false){
		realWalkCatData = WalkCatSetting.GetRealWalkCatData(catId);
		//画像を
		Sprite[] sprites = Asset.LoadAllSprite (realWalkCatData.imageTextureName);
		// If walking the loaded sprites throws, for example on a null array, the download error is
		// shown and the instance stays inactive.
		try{
			foreach (Sprite sprite in sprites) {
				spriteCache[sprite.name] = sprite;
			}
		}catch( System.Exception){
			GlobalLayoutController.OpenDownLoadError();
			return;
		}
		//吹き出しのセット
		if (TF.Find ("Fukidashi") != null) {
			fukidashiController = TF.Find ("Fukidashi").GetComponent<WalkCatFukidashiController> ();
			fukidashiController.Reset ();
		}
		// The float Range includes both ends.
		_walkSpeed = Random.Range (30f, 35f);
		dashFlag = forceDashFlag;
		isPayCat = WalkCatSetting.IsPayCat(realWalkCatData.id);
		GetComponent<BoxCollider>().enabled = true;
		walkLineDifferenceX = Random.Range (-75, 60);
		goMainShopCheckFlag = false;
		//開始地点と終了
		if(directFieldFlag){
			fromCorner = FarmRoadSetting.GetFirstCorner();//最初は右手先
		}else{
			fromCorner = FarmRoadSetting.GetOutCorner();//待機から
		}
		// A running parade overrides the start corner and makes the cat dash.
		if(L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited){//パレードフラグが有効化されていた
			fromCorner = FarmRoadSetting.GetParadeFirstCorner();//パレード開始地点
			dashFlag = true;
		}
		toCorner = FarmRoadSetting.GetNextCorner (fromCorner, false);//次の角に曲がる
		moveYRatio = toCorner.realNextCornerPositionRatio;
		walkDirection = toCorner.realNextCornerDirection;
		if(directFieldFlag){
			// The corner X difference can be negative, so the result is made positive. Example:
			// corners at x 100 and 400, ratio 0.5, direction 3, plusX 120: newX = 220 and newY =
			// start y minus 60.
			plusX = Random.Range(0,toCorner.conerCenter.x - fromCorner.conerCenter.x);
			if(plusX < 0)plusX *= -1;
			if (walkDirection == 2 || walkDirection == 3) {
				newX = fromCorner.conerCenter.x + plusX;
			} else {
				newX = fromCorner.conerCenter.x - plusX;
			}
			if (walkDirection == 1 || walkDirection == 2) {
				newY = fromCorner.conerCenter.y + plusX * moveYRatio;
			} else {
				newY = fromCorner.conerCenter.y - plusX * moveYRatio;
			}
			antiDifferenceXPosition = new Vector2 (newX,newY);
		}else{
			antiDifferenceXPosition = new Vector2 (fromCorner.conerCenter.x , fromCorner.conerCenter.y);
		}
		TF.localPosition = FarmManager.GetRealPosition(antiDifferenceXPosition.x + walkLineDifferenceX,antiDifferenceXPosition.y,0f);
		//ハシゴのすちじょうはを進入可能にする
		if(!Layout_Farm.trainController.isWalkCatCrossing && toCorner.realWalkRoadId == 0 && TF.localPosition.x > 400f)return;
		//ハシゴの右はしにいるとき，その次のコーナーでMainShop
		if(toCorner.realWalkRoadId == 0){
			goingMainShopWaiterNumber = MainShopController.LotWaiterCat();
			if(
				(walkDirection == 2 || walkDirection == 3) && TF.localPosition.x >= MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber)||
				(walkDirection == 1 || walkDirection == 4) && TF.localPosition.x <= MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber)
			){
				goMainShopCheckFlag = true;
			}
		}
		//曲がった時の店チェック
		EventOnRoadLot (toCorner.realWalkRoadId, true);
		isWalking = true;
		enableFrameAnimation = true;
		walkDirection = toCorner.realNextCornerDirection;
		// Activation must come first: ResetAnimation refuses to start on an inactive object, and
		// Unity cannot start coroutines on one.
		GO.SetActive(true);
		ResetAnimation();
		CoroutineStart();
	}

	/// <summary>
	/// 画面から見切れた猫を画面内に戻す
	/// </summary>
	public void CoroutineStart(){
		// Activation comes first because StartCoroutine fails on an inactive GameObject.
		GO.SetActive(true);
		StartCoroutine (Move ());
		StartCoroutine (InScreenCheck ());
	}
	/// <summary>
	/// 開始
	/// </summary>
	public void SetSavedInMainShopCat(WalkCatController savedWalkCatController){
		// Restores another instance's cat mid-walk, including main shop progress. Unlike
		// SetStartWidthCatId, a sprite load failure is not caught here.
		realWalkCatData = savedWalkCatController.realWalkCatData;
		//画像を
		Sprite[] sprites = Asset.LoadAllSprite (realWalkCatData.imageTextureName);
		foreach(Sprite sprite in sprites){
			spriteCache [sprite.name] = sprite;
		}
		//吹き出しのセット
		if (TF.Find ("Fukidashi") != null) {
			fukidashiController = TF.Find ("Fukidashi").GetComponent<WalkCatFukidashiController> ();
			fukidashiController.Reset ();
		}
		_walkSpeed = Random.Range (30f, 35f);
		dashFlag = savedWalkCatController.dashFlag;
		isPayCat = savedWalkCatController.isPayCat;
		GetComponent<BoxCollider>().enabled = true;
		walkLineDifferenceX = savedWalkCatController.walkLineDifferenceX;
		goMainShopCheckFlag = savedWalkCatController.goMainShopCheckFlag;
		fromCorner = savedWalkCatController.fromCorner;
		toCorner = savedWalkCatController.toCorner;
		moveYRatio = savedWalkCatController.moveYRatio;
		walkDirection = savedWalkCatController.walkDirection;
		antiDifferenceXPosition = savedWalkCatController.antiDifferenceXPosition;
		//左側に食い込む場合がある
		TF.localPosition = savedWalkCatController.positionSave;
		isWalking = savedWalkCatController.isWalking;
		enableFrameAnimation = savedWalkCatController.enableFrameAnimation;
		//店
		visitShopContoller = savedWalkCatController.visitShopContoller;
		goingMainShopXGap = savedWalkCatController.goingMainShopXGap;
		goingMainShopStartX = savedWalkCatController.goingMainShopStartX;
		goingMainShopTotalBuyCount = savedWalkCatController.goingMainShopTotalBuyCount;
		goingMainShopTotalBuyCycle = savedWalkCatController.goingMainShopTotalBuyCycle;
		goingMainShopWaiterNumber = savedWalkCatController.goingMainShopWaiterNumber;
		goMainShopCheckFlag = savedWalkCatController.goMainShopCheckFlag;
		goingMainShopFlag = savedWalkCatController.goingMainShopFlag;
		goingMainShopMoveYRatio = savedWalkCatController.goingMainShopMoveYRatio;
		goingMainShopStep = savedWalkCatController.goingMainShopStep;
		GO.SetActive(true);
		//店にはいっていたら続きから始めらないとだめ
		if(goingMainShopStep == 4){//戻ってきているときは関係がない
		}else if(goingMainShopStep >= 2){//お店で買っているときは
			goingMainShopStep = 99;//すぐに店員が決まると買い物が終わっているのでだめ
			System.Action taskRunEnd = () => {
				goingMainShopStep = 1;
			};
			AddWaitTask("GoingMainShopStep3",Random.Range(0f,goingMainShopTotalBuyCycle),null,taskRunEnd);
		}
		beforX = savedWalkCatController.beforX;
		beforY = savedWalkCatController.beforY;
		buyCount = savedWalkCatController.buyCount;
		// Shows the first frame for the restored direction at once instead of waiting for
		// FrameAnimation.
		catImageSprite.sprite = spriteCache [imageFileName + "_" + walkDirection + "_" + 1];
		ResetAnimation();
		CoroutineStart();
	}


	/// <summary>
	/// 画面内になるまで非アクティブにしておく
	/// </summary>
	private IEnumerator InScreenCheck(){
		while( true ){
			// Only the image and shadow are hidden off screen; the GameObject stays active so
			// movement continues.
			isInScreen_Temp = FarmManager.IsInScreen(TF.localPosition.x,TF.localPosition.y,0f);
			if(isInScreen && !isInScreen_Temp){
				isInScreen = false;
				catImageObject.SetActive(false);
				shadowObject.SetActive(false);
			}else if(!isInScreen && isInScreen_Temp){
				isInScreen = true;
				catImageObject.SetActive(true);
				shadowObject.SetActive(true);
			}
			yield return InScreenCheckCycle;
		}
	}
	/// <summary>
	/// 歩行アニメーション
	/// </summary>
	private IEnumerator FrameAnimation(){
		// Plays frames 1 to 6, at 0.2s each or 0.08s when dashing; a missing key among these
		// throws. Walking cats then show optional rest frames 7 and 8 when they exist in the
		// cache.
		while(true){
			//				フレーム送り
			for(int i = 1; i <= 6; i++){
				//休憩フレームアニメは移動するときだけ
				while(!enableFrameAnimation){
					yield return walkFrameAnimationCycle;
				}
				// Key built from the current dash state and direction, so a change takes effect on
				// the next frame.
				catImageSprite.sprite = spriteCache [imageFileName + "_" + walkDirection + "_" + i];
				if(dashFlag){
					yield return dashFrameAnimationCycle;
				}else{
					yield return walkFrameAnimationCycle;
				}
			}
			//						 休憩フレーム
			if(!dashFlag){
				while(!enableFrameAnimation){
					yield return walkFrameAnimationCycle;
				}
				//休憩フレームがなければスルー
				if(!spriteCache.ContainsKey(imageFileName + "_" + walkDirection + "_" + 7)){
					// continue restarts the outer loop at frame 1 without the trailing yield.
					continue;
				}
				catImageSprite.sprite = spriteCache [imageFileName + "_" + walkDirection + "_" + 7];
				yield return walkFrameAnimationCycle;
				if(!spriteCache.ContainsKey(imageFileName + "_" + walkDirection + "_" + 8)){
					continue;
				}
				catImageSprite.sprite = spriteCache [imageFileName + "_" + walkDirection + "_" + 8];
				yield return walkFrameAnimationCycle;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Animationの再起動
	/// </summary>
	private void ResetAnimation(){
		// Stopping the old loop makes the new direction start from frame 1. When the object is
		// inactive, the old handle is kept but nothing new starts.
		if(frameAnimationCoroutine != null){
			StopCoroutine(frameAnimationCoroutine);
		}
		if(!GO.activeSelf){
			return;
		}
		frameAnimationCoroutine = StartCoroutine (FrameAnimation ());
	}
	/// <summary>
	/// 歩行AI
	/// </summary>
	/// <returns>The move.</returns>
	private IEnumerator Move(){
		// One road step per iteration. The iteration waits 2 frames on screen and 9 off screen,
		// and the step size is multiplied by the same 2 or 9, so the average speed stays roughly
		// the same with fewer updates. Example: speed 32 at 60fps gives about 1.07 units every 2
		// frames, or about 4.8 every 9.
		while(true){
			//お店に入っているときは別行動をする
			while(!isWalking){
				yield return null;
			}
			// Each diversion state machine gets one call per frame until its flag clears.
			if(goingMainShopFlag){
				GoingMainShop();
				yield return null;
			}else if(goingShopFlag){
				GoingShop();
				yield return null;
			}else if(goingStreetStallFlag){
				GoingStreetStall();
				yield return null;
			}
			else{
				moveX = walkSpeed * Time.deltaTime * (isInScreen ? 2 : 9);//画面外だったら早く動く
				if (walkDirection == 2 || walkDirection == 3) {
					newX = antiDifferenceXPosition.x + moveX;
				} else {
					newX = antiDifferenceXPosition.x - moveX;
				}
				if (walkDirection == 1 || walkDirection == 2) {
					newY = antiDifferenceXPosition.y + moveX * moveYRatio;
				} else {
					newY = antiDifferenceXPosition.y - moveX * moveYRatio;
				}
				isArrival = false;
				//折返し地点
				if( !Layout_Farm.trainController.isWalkCatCrossing && toCorner.realWalkRoadId == 0 && walkDirection == 2 && newX > 530){
					ChangeLayer(TF, 18);
					walkDirection = 4;
					FarmRoadSetting.CornerSettingBase cornerTemp;
					cornerTemp = toCorner;
					toCorner = fromCorner;
					fromCorner = cornerTemp;
					ResetAnimation();
				}
				//左折の時　曲がる時に曲がり角を初期化する
				else if ((walkDirection == 2 || walkDirection == 3) && newX >= toCorner.conerCenter.x || (walkDirection == 1 || walkDirection == 4) && newX <= toCorner.conerCenter.x) {
					newX = toCorner.conerCenter.x;
					newY = toCorner.conerCenter.y;
					//非アクティブにする
					if(!dashFlag && !isPayCat && toCorner.isOut){
						WalkCatManager.CatOut();
						GO.SetActive(false);
					}

					fromCorner = toCorner;
					// dashFlag is passed on, so dashing cats may get a different next corner.
					toCorner = FarmRoadSetting.GetNextCorner (fromCorner, dashFlag);
					moveYRatio = toCorner.realNextCornerPositionRatio;
					walkDirection = toCorner.realNextCornerDirection;
					ResetAnimation();
					//曲がりかどが画面内だったらランダムでずらさない
					if(!FarmManager.IsInScreen(TF.localPosition.x,TF.localPosition.y,0f)){
						walkLineDifferenceX = Random.Range (-75, 60);
					}
					EventOnRoadLot (toCorner.realWalkRoadId, false);
					goMainShopCheckFlag = false;
					// Each new segment draws a new waiter and a new trigger offset for the main
					// shop.
					goingMainShopWaiterNumber = MainShopController.LotWaiterCat();
					goingMainShopXGap = Random.Range(-140,80);
					isArrival = true;
				}
				antiDifferenceXPosition = new Vector2 (newX,newY);
				//プラットフォーム上にいるのであれば強制的に-230
				if(toCorner.realWalkRoadId == 3 && antiDifferenceXPosition.y <= 578){
					TF.localPosition = new Vector3(antiDifferenceXPosition.x + walkLineDifferenceX, antiDifferenceXPosition.y,-230f);
				}else{
					TF.localPosition = FarmManager.GetRealPosition(antiDifferenceXPosition.x + walkLineDifferenceX, antiDifferenceXPosition.y,0f);
				}
				if(!isArrival){
					//店の前と移動屋台の判定は　道の上でのみ行われる
					if(toCorner.realWalkRoadId == 0 && !goMainShopCheckFlag && !dashFlagToStreetStall){
						if(
							(walkDirection == 2 || walkDirection == 3) && newX + walkLineDifferenceX >= MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber) + goingMainShopXGap ||
							(walkDirection == 1 || walkDirection == 4) && newX + walkLineDifferenceX <= MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber) + goingMainShopXGap
						){
							
							SetGoToMainShopFlag();
							yield return null;
							continue;
						}
					}
					//お店のなかに入っている処理はこの下でおこなわれる
					visitShopContoller_copy = visitShopContoller.ToArray();
					foreach(ShopContoller shopContolerTemp in visitShopContoller_copy){
						//入口を見切れたら
						if((walkDirection == 2 || walkDirection == 3) && newX + walkLineDifferenceX >= shopContolerTemp.realShopData.entrancePositionX ||
							(walkDirection == 1 || walkDirection == 4) && newX + walkLineDifferenceX <= shopContolerTemp.realShopData.entrancePositionX){
							SetGoToShopFlag(shopContolerTemp);
							break;
						}
					}
					visitStreetStall_copy = new Dictionary<int, Vector2>();
					foreach(KeyValuePair<int,Vector2> KV in visitStreetStall){
						visitStreetStall_copy[KV.Key] = KV.Value;
					}
					foreach(KeyValuePair<int,Vector2> KV in visitStreetStall_copy){
						//入口を見切れたら
						if((walkDirection == 2 || walkDirection == 3) && newX + walkLineDifferenceX >= KV.Value.x + 150||
							(walkDirection == 1 || walkDirection == 4) && newX + walkLineDifferenceX <= KV.Value.x + 150){
							SetGoToStreetStallFlag(KV.Key);
						}
					}
					//屋根の下　電柱以下にいるときは必ず通常デプス
					if( toCorner.realWalkRoadId == 0 || toCorner.realWalkRoadId == 4 || toCorner.realWalkRoadId == 5 || toCorner.realWalkRoadId == 6){
						ChangeLayer(TF, 18);
					}else if (antiDifferenceXPosition.y >= 578){
						ChangeLayer(TF, 18);
					}else{
						ChangeLayer(TF, 19);
					}
				}
				yield return null;
				yield return null;
				//画面外のものは高速で移動
				if(!isInScreen){
					yield return null;
					yield return null;
					yield return null;
					yield return null;
					yield return null;
					yield return null;
					yield return null;
				}
			}
		}
	}
	/// <summary>
	/// レイヤー変更
	/// </summary>
	private void ChangeLayer(Transform targetTF,int layerNumber){
		// Sets the layer on the target and on up to four levels of descendants; deeper objects are
		// not changed.
		targetTF.gameObject.layer = layerNumber;
		for(int i = 0,max = targetTF.childCount; i< max; i++){
			Transform childTf = targetTF.GetChild(i);
			childTf.gameObject.layer = layerNumber;
			for(int j = 0, jmax = childTf.childCount; j< jmax; j++){
				Transform child2Tf = childTf.GetChild(j);
				child2Tf.gameObject.layer = layerNumber;
				for(int k = 0, kmax = child2Tf.childCount; k< kmax; k++){
					Transform child3Tf = child2Tf.GetChild(k);
					child3Tf.gameObject.layer = layerNumber;
					for(int l = 0, lmax = child3Tf.childCount; l< lmax; l++){
						Transform child4Tf = child3Tf.GetChild(l);
						child4Tf.gameObject.layer = layerNumber;
					}
				}
			}
		}
	}
	/// <summary>
	/// 道で発生するイベントを判定する
	/// </summary>
	//Twice 角に追加して再起動されると同じ場所に二匹目の猫が出現することがある
	private void EventOnRoadLot(int roadId,bool initializeTime){
		//道に紐ついたShopControllerを持ってです
		shopContollerListOnRoad = FarmManager.GetShopContollerListByRoadId(roadId);
		//道にある店を入れ込むのです
		visitShopContoller = new List<ShopContoller>();
		//移動屋台の訪問先リストを初期化する
		visitStreetStall = new Dictionary<int, Vector2>();
		// Both collections were just emptied, so during a parade the cat visits nothing on this
		// road.
		if(L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited){
			//パレードの時は屋台を追加しない
			return;
		}
		// Hidden shops are skipped, as are shops whose entrance the cat has already passed in its
		// walking direction.
		foreach(ShopContoller shopContollerListOnRoadTemp in shopContollerListOnRoad){
			if(!shopContollerListOnRoadTemp.viewEnable)continue;
			//店入口がその時起動するときは見えない

			if(
				(walkDirection == 2 || walkDirection == 3) && TF.localPosition.x >= shopContollerListOnRoadTemp.realShopData.entrancePositionX ||
				(walkDirection == 1 || walkDirection == 4) && TF.localPosition.x <= shopContollerListOnRoadTemp.realShopData.entrancePositionX
			){
				continue;
			}
			//This is a visit to the store.
			visitShopContoller.Add(shopContollerListOnRoadTemp);
		}
		//移動屋台の施設の位置を更新する
		if(!initializeTime && roadId == 0){
			Dictionary<int,Vector2> nowPosibleStreetStalls = StreetStallManager.GetStreetStallForWalkCat(dashToStreetStallNumber);
			// A cat dashing to a stall keeps only its target stall. If that stall is no longer
			// offered, the dash is cancelled and the cat walks normally.
			if(dashFlagToStreetStall){//飛び立っていく猫
				if(nowPosibleStreetStalls.ContainsKey(dashToStreetStallNumber)){
					visitStreetStall[dashToStreetStallNumber] = nowPosibleStreetStalls[dashToStreetStallNumber];
				}else{//もちろんその屋台いがいいい
					dashFlag = false;
					dashFlagToStreetStall = false;
					dashToStreetStallNumber = 0;
				}
			}else if(!dashFlag){//歩く猫
				foreach(KeyValuePair<int, Vector2> KV in nowPosibleStreetStalls) {
					visitStreetStall[KV.Key] = KV.Value;
				}
			}
		}
	}

	/// <summary>
	/// メインショップへの訪問
	/// </summary>
	private void SetGoToMainShopFlag(){
		// The check flag is set before the roll, so a cat that declines is not asked again on this
		// segment.
		goMainShopCheckFlag = true;
		//ダッシュフラグが立っていたら必ず売りに行く
		//ダッシュフラグではない場合は、30%で売りに行かない
		if(!dashFlag && Random.Range(0,100) > 70){
			return;
		}
		//ここから先はダッシュ猫を含めてお店に向かう猫だけ
		GetComponent<BoxCollider>().enabled = false;
		dashFlag = false;
		goingMainShopFlag = true;
		goingMainShopStep = 0;
		walkDirection = 1;//店は左
		goingMainShopMoveYRatio = 0.5f;
		goingMainShopStartX = TF.localPosition.x;//お店のどのへんにいくのかを決めるといいと思いました
		if (goingMainShopMoveYRatio < 0) {
			goingMainShopMoveYRatio *= -1;
		}
		// The +1 makes the maximum reachable, for example min 1 and max 3 give 1, 2 or 3
		// purchases.
		goingMainShopTotalBuyCount = Random.Range(realWalkCatData.buyItemTotalCountMin,realWalkCatData.buyItemTotalCountMax + 1);//かう回数条件など
		goingMainShopTotalBuyCycle = realWalkCatData.buyItemCycle;//単位は秒
		ResetAnimation();
		WalkCatManager.MainShopCatCountCheck();
	}
	/// <summary>
	/// なかおき
	/// </summary>
	private void GoingMainShop(){
		// Each Move frame runs one step. Steps 2 and 99 do nothing until a scheduled callback
		// moves the step on.
		switch (goingMainShopStep) {
		case 0:
			// Step 0 walks up-left at half a unit of Y per unit of X. Example: start X 600, line
			// offset 20: the cat stops at 405 after climbing 97.5.
			moveX = walkSpeed * Time.deltaTime;
			//店で売る処理
			beforX = TF.localPosition.x;
			beforY = TF.localPosition.y;
			newX = beforX - moveX;
			newY = beforY + (moveX * goingMainShopMoveYRatio);
			if(newX <= goingMainShopStartX - 175 - walkLineDifferenceX){
				newX = goingMainShopStartX - 175 - walkLineDifferenceX;
				goingMainShopStep++;
				enableFrameAnimation = false;
			}
			TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			break;
		case 1:
			//店番の登録に失敗したら
			if(!MainShopController.SetBuyer()){
				if(!L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited){//パレードフラグが無効だった
					System.Action taskRunEnd = () => {
						walkDirection = 3;
						enableFrameAnimation = true;
						ResetAnimation();
						goingMainShopStep = 4;
					};
					AddWaitTask("NoItem",2f,null,taskRunEnd);
				}else{
					WalkCatManager.MainShopCatCountCheck();
				}
				goingMainShopStep = 2;
				break;
			}
			//条件で指定した範囲内からランダム指定 ※アイテムの数を超えると在庫を消し炭に待機している猫
			buyCount = Random.Range(realWalkCatData.buyItemCountMin,realWalkCatData.buyItemCountMax + 1);
			// The start callback shows the buy count and schedules the bubble's removal 0.7s
			// later. The end callback records the purchase, releases the waiter and moves from
			// step 2 to 3.
			AddWaitTask("GoingMainShopStep1", 2f, 
				() => {//スタート時
					fukidashiController.SpeakBuyCount(buyCount,TF.localPosition.z + TF.localPosition.x / 10);
					System.Action taskRunEnd = () => {
						fukidashiController.FukidashiOff();
					};
					AddWaitTask("fukidashiController",0.7f,null,taskRunEnd);
				},
				() => {//終了時
					MainShopController.BuyItem(buyCount,goingMainShopWaiterNumber);
					MainShopController.BuyerLeave(goingMainShopWaiterNumber);
					goingMainShopStep++;
				}
			);
			goingMainShopStep++;
			break;
		case 2:
			break;
		case 3:
			// Step 3 counts down the remaining purchases. During a parade, the count is pinned at
			// 1, so this always takes the branch that schedules another purchase.
			fukidashiController.FukidashiOff();
			if(!L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited){//パレードフラグが無効だった
				goingMainShopTotalBuyCount--;
			}else{
				//パレードだったら
				goingMainShopTotalBuyCount = 1;
			}
			//カウント条件のクリア
			if(goingMainShopTotalBuyCount <= 0){
				walkDirection = 3;//元の場所に
				enableFrameAnimation = true;
				ResetAnimation();
				goingMainShopStep++;
			}else{
				// Parking at 99 stops the timer from being scheduled again on every frame while it
				// runs.
				goingMainShopStep = 99;//多重起動防止
				AddWaitTask("GoingMainShopStep3", goingMainShopTotalBuyCycle, () => {}, () => {
					goingMainShopStep = 1;
				} );
			}
			break;
		case 4:
			// Pending tasks are cancelled so a late callback cannot change the step or direction
			// while the cat walks back.
			TaskCancel("NoItem");
			TaskCancel("GoingMainShopStep1");
			moveX = walkSpeed * Time.deltaTime;
			newX = TF.localPosition.x + moveX;
			newY = TF.localPosition.y - moveX * goingMainShopMoveYRatio;
			// The cat returns down-right at the same slope until X reaches the start again. Then
			// it restores the road direction and collider and ends at step 5.
			if(newX >= goingMainShopStartX){
				walkDirection = toCorner.realNextCornerDirection;
				ResetAnimation();
				GetComponent<BoxCollider>().enabled = true;
				goingMainShopFlag = false;
				goingMainShopStep++;
				WalkCatManager.MainShopCatCountCheck();
			}
			TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			break;
		case 99:
			break;
		}
	}
	/// <summary>
	/// 他の店への訪問
	/// </summary>
	private void SetGoToShopFlag(ShopContoller shopController){
		// Dashing cats skip shops. The shop is removed before SetBuyer, so a refusal is not
		// retried on this road.
		if(dashFlag)return;
		//ひとたびリストから派
		visitShopContoller.Remove(shopController);
		if(!shopController.SetBuyer(this)){//追加できなかった
			return;
		}
		goingShopFlag = true;
		goingShopStep = 0;
		goingShopContoller = shopController;
		//向きを決める
		//四分割して上下左右検出
		if(shopController.realShopData.tablePosition.x < TF.localPosition.x && shopController.realShopData.tablePosition.y > TF.localPosition.y){
			//左上
			walkDirection = 1;
		}else if(shopController.realShopData.tablePosition.x > TF.localPosition.x && shopController.realShopData.tablePosition.y > TF.localPosition.y){
			//右上
			walkDirection = 2;
		}else if(shopController.realShopData.tablePosition.x > TF.localPosition.x && shopController.realShopData.tablePosition.y < TF.localPosition.y){
			//右下
			walkDirection = 3;
		}else{
			walkDirection = 4;
		}
		//むきがやっと決まったところで割合を決める
		goingShopMoveYRatio = (TF.localPosition.y - shopController.realShopData.tablePosition.y) / (TF.localPosition.x - shopController.realShopData.tablePosition.x);
		if(goingShopMoveYRatio < 0){
			goingShopMoveYRatio *= -1;
		}
		//アニメーションリセット
		ResetAnimation();
	}
	/// <summary>
	/// 各属性に向かう
	/// </summary>
	private void GoingShop(){
		// Walks to the table, waits 3s, buys, then walks back to the entrance and resumes the road
		// direction.
		switch (goingShopStep) {
		case 0:
			moveX = walkSpeed * Time.deltaTime;
			//店で売る処理
			if(walkDirection == 2 || walkDirection == 3){
				newX = TF.localPosition.x + moveX;
			}else{
				newX = TF.localPosition.x - moveX;
			}
			if (walkDirection == 1 || walkDirection == 2) {
				newY = TF.localPosition.y + moveX * goingShopMoveYRatio;
			} else {
				newY = TF.localPosition.y - moveX * goingShopMoveYRatio;
			}

			if((walkDirection == 2 || walkDirection == 3) && newX >= goingShopContoller.realShopData.tablePosition.x ||
				(walkDirection == 1 || walkDirection == 4) && newX <= goingShopContoller.realShopData.tablePosition.x){
				//動きをとめて立ち止まる
				newX = goingShopContoller.realShopData.tablePosition.x;
				newY = goingShopContoller.realShopData.tablePosition.y;
				//次のステップに移行
				goingShopStep++;
				enableFrameAnimation = false;
			}
			// These three shop ids place the cat at z -230 instead of the computed depth.
			if(goingShopContoller.realShopData.id == "Pudding" || goingShopContoller.realShopData.id == "Sweets" || goingShopContoller.realShopData.id == "Milk"){
			TF.localPosition = new Vector3(newX, newY,-230f);
			}else{
			TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			}
			break;
		case 1:
			//以前のプロセスが残っていたら解除
			TaskCancel("GoingMainShopStep1");
			TaskCancel("NoItem");
			TaskCancel("fukidashiController");
			AddWaitTask("GoingShopStep1", 3f, () => {}, () => {
				//向きを変える
				if(walkDirection == 1){
					walkDirection = 3;
				}else if(walkDirection == 2){
					walkDirection = 4;
				}else if(walkDirection == 3){
					walkDirection = 1;
				}else if(walkDirection == 4){
					walkDirection = 2;
				}
				goingShopContoller.BuyItem();
				enableFrameAnimation = true;
				ResetAnimation();
				goingShopStep++;
			} );
			goingShopStep++;
			break;
		case 2:
			break;
		case 3:
			moveX = walkSpeed * Time.deltaTime;
			//店で売る処理
			if(walkDirection == 2 || walkDirection == 3){
				newX = TF.localPosition.x + moveX;
			}else{
				newX = TF.localPosition.x - moveX;
			}
			if (walkDirection == 1 || walkDirection == 2) {
				newY = TF.localPosition.y + moveX * goingShopMoveYRatio;
			} else {
				newY = TF.localPosition.y - moveX * goingShopMoveYRatio;
			}
			//入口到達で歩行モードに切り替える
			if((walkDirection == 2 || walkDirection == 3) && newX >= goingShopContoller.realShopData.entrancePositionX ||
				(walkDirection == 1 || walkDirection == 4) && newX <= goingShopContoller.realShopData.entrancePositionX){
				walkDirection = toCorner.realNextCornerDirection;
				ResetAnimation();
				goingShopFlag = false;
				goingShopStep++;
			}
			// Called on every step 3 frame, not only on the frame the cat reaches the entrance.
			goingShopContoller.BuyerLeave();
			if(goingShopContoller.realShopData.id == "Pudding" || goingShopContoller.realShopData.id == "Sweets" || goingShopContoller.realShopData.id == "Milk"){
				TF.localPosition = new Vector3(newX, newY,-230f);
			}else{
				TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			}
			break;
		}
	}
	/// <summary>
	/// 移動店舗 猫がお店に向かう
	/// </summary>
	private void SetGoToStreetStallFlag(int streetStallNumber){
		// Stall 4 is unreachable without a train crossing. It is dropped, any dash ends, and the
		// main shop is marked checked.
		if(streetStallNumber == 4 && Layout_Farm.trainController.isWalkCatCrossing == false){
			visitStreetStall.Remove(streetStallNumber);
			dashFlag = false;
			dashFlagToStreetStall = false;
			goMainShopCheckFlag = true;
			return;
		}
		//ダッシュタイプの猫は素通り 例外は移動屋台にいくように指定したとき
		if(dashFlag && !dashFlagToStreetStall){
			return;
		}
		//移動屋台に複数の猫が来ないように
		if(!StreetStallManager.IsEnableCatComming(streetStallNumber)){
			visitStreetStall.Remove(streetStallNumber);
			return;
		}
		//This is a visit to the store.
		StreetStallManager.WalkCatComming(streetStallNumber);
		dashFlag = false;
		dashFlagToStreetStall = false;
		goingStreetStallFlag = true;
		goingStreetStallStep = 0;
		walkDirection = 1;//店は左
		goMainShopCheckFlag = true;//移動屋台の問い合わせ(その直後にメインショップ行かない)
		goingStreetStallNumber = streetStallNumber;
		goingStreetStallFirstPosition = new Vector2(TF.localPosition.x,TF.localPosition.y);//お店のどのへんにいくのかを決めるといいと思いました
		//向きがやっと決まったところで割合を決める
		goingShopMoveYRatio = (TF.localPosition.y - visitStreetStall[goingStreetStallNumber].y) / (TF.localPosition.x - visitStreetStall[goingStreetStallNumber].x);
		if(goingShopMoveYRatio < 0){
			goingShopMoveYRatio *= -1;
		}
	}
	/// <summary>
	/// 各属性に向かう
	/// </summary>
	private void GoingStreetStall(){
		// Walks up-left to the stall, waits 1s, buys facing direction 3, then walks back
		// down-right to the starting X and releases the stall.
		switch (goingStreetStallStep) {
		case 0:
			moveX = walkSpeed * Time.deltaTime;
			//店で売る処理
			newX = TF.localPosition.x - moveX;
			newY = TF.localPosition.y + moveX * goingShopMoveYRatio;
			if(newX <= visitStreetStall[goingStreetStallNumber].x){
				//動きをとめて立ち止まる
				newX = visitStreetStall[goingStreetStallNumber].x;
				newY = visitStreetStall[goingStreetStallNumber].y;
				//次のステップに移行
				goingStreetStallStep++;
				enableFrameAnimation = false;
			}
			TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			break;
		case 1:
			AddWaitTask("GoingStreetStallStep1", 1f, () => {}, () => {
				//向きを変える
				walkDirection = 3;
				StreetStallManager.BuyByWalkCat(goingStreetStallNumber);
				enableFrameAnimation = true;
				ResetAnimation();
				goingStreetStallStep++;
			} );
			goingStreetStallStep++;
			break;
		case 2:
			break;
		case 3:
			//店で売る処理
			moveX = walkSpeed * Time.deltaTime;
			newX = TF.localPosition.x + moveX;
			newY = TF.localPosition.y - moveX * goingShopMoveYRatio;
			//入口到達で歩行モードに切り替える
			if(newX >= goingStreetStallFirstPosition.x){
				walkDirection = toCorner.realNextCornerDirection;
				ResetAnimation();
				visitStreetStall.Remove(goingStreetStallNumber);
				StreetStallManager.WalkCatLeave(goingStreetStallNumber);
				goingStreetStallFlag = false;
				goingStreetStallStep++;
			}
			TF.localPosition = FarmManager.GetRealPosition(newX, newY,0f);
			break;
		}
	}
	/// <summary>
	/// 屋台に強制突撃
	/// </summary>
	public bool DashToStreetStall(int streetStallNumber){
		// Returns false when the cat is already dashing. Otherwise it only sets flags;
		// EventOnRoadLot picks up the target stall at the next road 0 corner.
		if(dashFlag){
			return false;
		}
		//This is mention of the visit.
		dashFlag = true;
		dashFlagToStreetStall = true;
		dashToStreetStallNumber = streetStallNumber;
		return true;
	}
	/// <summary>
	/// ショップモードに入る時
	/// </summary>
	public void ShopMode(WalkCatSetting.RealWalkCatData realData){
		// Loads the given cat's sprites and shows direction 4, frame 1, without changing this
		// cat's data or starting any coroutine.
		Sprite[] sprites = Asset.LoadAllSprite (realData.imageTextureName);
		foreach(Sprite sprite in sprites){
			spriteCache [sprite.name] = sprite;
		}
		transform.Find("CatImage").GetComponent<SpriteRenderer>().sprite = spriteCache [realData.imageFileName + "_" + 4 + "_" + 1];
	}
}
