/*
 * Drives one balloon cat on the farm. Initialize loads a hidden template, clones it under the
 * given parent and registers the clone under a rising id, then InstanceInitialize wires up the
 * clone's children and its first course corners. Each frame, Update passes that frame's time to
 * Move, which does one of three things: walks the cat between corners from
 * FarmRoadBalloonCourseSetting, hands control to the GoingMainShop step machine, or hands it to
 * UpBalloon for the rise. The shop visit buys through MainShopController, using waits on the
 * L2.Animator, and then returns the cat to its course. OnClick grants gold and spawns flying
 * coins.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class BalloonCatController : L2_MonoBehaviour
{
    /// <summary>
    /// Runs the timed waits of the shop visit. Update advances it only while animatorEnable is
    /// true; each wait sets that flag and its completion callback clears it.
    /// </summary>
    private L2.Animator animator = new L2.Animator();

    public const int balloonCatPercent = 20;
    public static SpriteManager spriteManager;

	// 初期化時
	private static GameObject baseObject;		// 親オブジェクト
	private static Transform baseTransform;		// 親オブジェクトの位置情報
	private static Transform parentTransform;		// 自分の親オブジェクト
	private static Vector3 startPos;			// スタート時の位置補正
	/// <summary>
	/// Incremented before each clone is registered, so the first cat gets id 1 and ids keep rising
	/// across Initialize calls.
	/// </summary>
	private static int catNumberIncrement = 0;	// 次の猫ID

	// 個別情報
	public int catId;							// 自分の猫ID
	public GameObject GO;						// 自分自身の情報
	public Transform TF;						// 自分への参照
	public GameObject catImageObject;			// 自分の画像オブジェクトへの参照
	private SpriteRenderer catImageSprite;		// 自分の画像オブジェクトの情報
	public GameObject shadowObject;				// 影オブジェクトへの参照
	private WalkCatFukidashiController fukidashiController;
	/// <summary>
	/// Holds the clones, keyed by catId; Initialize fills it.
	/// </summary>
	public static Dictionary<int, BalloonCatController> balloonCatController = new Dictionary<int, BalloonCatController>();

	// その他、個別パラメータ
	public BalloonCatSetting.RealBalloonCatData realBalloonCatData;	// 猫の種類
	private float walkSpeed;										// 基本の移動スピード
	/// <summary>
	/// Takes values 1 to 4. Directions 2 and 3 move right and 1 and 4 move left; 1 and 2 move up
	/// and 3 and 4 move down. The value also picks the sprite set in SetAnimation.
	/// </summary>
	private int walkDirection;										// フレームあたりの移動方向
	/// <summary>
	/// Change in Y per unit of X movement; for example, 0.5 turns a 30-unit step in X into a
	/// 15-unit rise or fall.
	/// </summary>
	private float moveYRatio;										// Y方向の移動量
	private FarmRoadBalloonCourseSetting.CornerSettingBase fromCorner;	// 移動の起点となる周回点
	private FarmRoadBalloonCourseSetting.CornerSettingBase toCorner;		// 移動の終点となる周回点
	private float selfDeltaTime;										// 内部でカウントする自分用の時間
	public Vector3 positionSave;
	private bool animatorEnable;
	private bool isInScreen;	// 画面内にいるかどうか

	// プレイ中、処理が終わるまで、領域外に出ないように占有しておく変数群
	private bool isArrival;
	private float goingMainShopXGap;
	private float goingMainShopStartX;
	private int goingMainShopTotalBuyCount;
	private float goingMainShopTotalBuyCycle;
	private int goingMainShopWaiterNumber;
	/// <summary>
	/// Set when the shop visit starts and cleared only by InstanceInitialize, so each cat starts
	/// the shop visit at most once.
	/// </summary>
	private bool goMainShopCheckFlag = false;
	public bool goingMainShopFlag = false;
	private float goingMainShopMoveYRatio;
	/// <summary>
	/// Set once the cat is back from the shop. While it is true, legs that start from a corner with
	/// id 0 are positioned through GetRealBalloonFlyingPosition.
	/// </summary>
	public bool balloonCatIsArrive;
	/// <summary>
	/// Step of GoingMainShop: 0 approach, 1 buy, 2 and 99 wait on the animator, 3 count purchases,
	/// 4 return, 5 done.
	/// </summary>
	private int goingMainShopStep;
	private float beforX;
	private float beforY;

	// 気球猫領域
	private int buyCount;
	private int nowCount;

	// 上昇して戻る
	private bool upBalloonFlag = false;

	private long getGold_temp;

    private Transform catImage;
	private Transform shadow;
	private Vector3 screenPosition;
	private float startCatPos;
	private float nowCatPos;
	private float endCatPos;
	private float startCatSize;
	private float nowCatSize;
	private float endCatSize;
	private float startShadowSize;
	private float nowShadowSize;
	private float endShadowSize;
	private float moveParcent;

	private float moveX;
	private float newX;
	private float newY;

	private int animationCount;

	// 静的な初期化
	public static void Initialize(Transform balloonCatParent)
	{
		// チュートリアル終了までは出さない
		if (!UserData.IsTutorialViewed("TitleAfterFirstTutorialEnd")) return;

		// 気球猫ゲームを一度でもやった人には出さない
		if (UserData.Farm_GetBalloonCatShopping()) return;

		// ベース情報の取得。(最初の一回だけ)
		baseObject = Instantiate(L2.Asset.Load("BalloonCatBase", typeof(GameObject)) as GameObject) as GameObject;
		baseTransform = baseObject.transform;

		// 初期化時の情報セット
		parentTransform = balloonCatParent;
		startPos = new Vector3(230f, 210f, -10f);

		// ベース画像は、画面には出さない
		baseObject.SetActive(false);
        
        // ScrollViewのゲームオブジェクトへの参照
		baseObject.AddComponent<UIDragScrollView>().scrollView = Layout_Farm.uIDragScrollView.scrollView;

		// コピーを作成
		GameObject newObject = Instantiate(baseObject) as GameObject;
		// The template was deactivated, so the clone also starts inactive until InstanceInitialize
		// activates it. The UIDragScrollView was added to the template before cloning, so the
		// clone carries it too.
		newObject.transform.parent = parentTransform;
		newObject.transform.localScale = baseTransform.localScale;
		newObject.transform.localPosition = startPos;

		// 個別情報を個々のコントローラの領域に入れておく。
		catNumberIncrement++;
		// Assumes the loaded asset carries a BalloonCatController; the registry entry is
		// initialized with the same id it is stored under.
		balloonCatController[catNumberIncrement] = newObject.GetComponent<BalloonCatController>();
		balloonCatController[catNumberIncrement].InstanceInitialize(catNumberIncrement);

	// コピー完了
	}


	// 個別情報の初期化
	public void InstanceInitialize(int setCatId)
	{
		// 変数など
		catId = setCatId;
		GO = this.gameObject;
		TF = this.transform;
		// The clone needs children named CatImage and Shadow; without them Find returns null and
		// the .gameObject access throws.
		catImageObject = TF.Find("CatImage").gameObject;
		catImageSprite = TF.Find("CatImage").GetComponent<SpriteRenderer>();
		shadowObject = TF.Find("Shadow").gameObject;
		realBalloonCatData = BalloonCatSetting.GetRealBalloonCatData("balloonCat");

		goMainShopCheckFlag = false;
		balloonCatIsArrive = false;	

		// ルート設定
		fromCorner = FarmRoadBalloonCourseSetting.GetFirstPosition();
		// The first leg runs from the course's first position toward the next corner chosen for
		// this catId; the slope and direction come from the target corner.
		toCorner = FarmRoadBalloonCourseSetting.GetNextCorner(fromCorner, catId);
		moveYRatio = toCorner.realNextCornerPositionRatio;
		walkDirection = toCorner.realNextCornerDirection;

		// ふきだしがあったら取得
		if (TF.Find("Fukidashi") != null)
		{
			fukidashiController = TF.Find("Fukidashi").GetComponent<WalkCatFukidashiController>();
			fukidashiController.Reset();
		}

		// 自分を可視状態にする。
		this.gameObject.SetActive(true);
		// Starts the walk sprite loop for the first direction.
		ResetAnimation();



	}
	
	// Update is called once per frame
	private void Update()
	{
		// 自分がなかったらreturn
		if (TF == null) return;

		// The animator keeps running while farm time is paused, so shop waits still finish and
		// only movement stops. selfDeltaTime is zeroed after each Move, so paused frames add no
		// catch-up distance.
		if (animatorEnable) animator.Update(Time.time);

		// 移動していい状態かどうかの判定され
		if (!Layout_Farm.farmManager.enableTimeProgress) return;

		// 移動量
		selfDeltaTime += Time.deltaTime;

		// 猫の移動ルーチン
		Move();

		// 次の移動に備えてリセット
		selfDeltaTime = 0f;

	}	// END OF : Update

	// 猫をクリックしたときの処理
	public void OnClick()
	{
		// ゴールドの加算
		screenPosition = FarmManager.GetScreenPosition(TF.localPosition.x, TF.localPosition.y + 60);
		// Reward is the farm level's tap base times this cat's multiplier, truncated to long; for
		// example, base 100 × 1.5 gives 150. The coins start 60 units above the cat.
		getGold_temp = (long)(Layout_Farm.farmLevelSetting.walkCatTapGoldBase * realBalloonCatData.getGoldMagnification);
		
		// ゴールドを正式に加算
		UserData.UpGoldCount(getGold_temp);
		UserData.UpGoldLogCount("BalloonCat", getGold_temp);
		
		// コインの表示
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realBalloonCatData.flyingCoinCount, getGold_temp, screenPosition, false);

	}	// END OF : OnClick

	// 移動処理
	void Move()
	{

		// 主屋さんへ向かっている場合
		if (goingMainShopFlag)
		{
			GoingMainShop();
			return;
		}

		// 上昇している場合
		if (upBalloonFlag)
		{
			UpBalloon();
			return;			
		}

		// 移動量
		walkSpeed = 60f;
		// At 60 units per second, a 0.5 s frame gives moveX 30, and Y changes by moveX ×
		// moveYRatio.
		moveX = walkSpeed * selfDeltaTime;
		
		// 進行方向から、右や左を判定
		if (walkDirection == 2 || walkDirection == 3)
		{
			// 右へ
			newX = this.transform.localPosition.x + moveX;
		}
		else
		{
			// 左へ
			newX = this.transform.localPosition.x - moveX;
		}

		// 進行方向から、上や下を判定
		if (walkDirection == 1 || walkDirection == 2)
		{
			// 上へ
			newY = this.transform.localPosition.y + (moveX) * moveYRatio;
		}
		else
		{
			// 下へ
			newY = this.transform.localPosition.y - (moveX) * moveYRatio;
		}


		// 次へ行くべき周回点を超えていたら
		isArrival = false;
		// Arrival is judged on X alone, by passing the corner centre in the direction of travel.
		// The position then snaps to the corner, so any overshoot is dropped.
		if ((walkDirection == 2 || walkDirection == 3) && newX >= toCorner.conerCenter.x ||
		    (walkDirection == 1 || walkDirection == 4) && newX <= toCorner.conerCenter.x)
		{
			
			// 取得用の座標をセット
			newX = toCorner.conerCenter.x;
			newY = toCorner.conerCenter.y;
			
			// 通過する周回点が「消えます」だったら、削除
			if (toCorner.isOut)
			{
				// A corner flagged isOut ends the cat: the whole clone is destroyed.
				Destroy(GO);
				return;
			}
			
			// 周回点を進める
			fromCorner = toCorner;
			// Advances one leg, taking the slope from the new target corner.
			toCorner = FarmRoadBalloonCourseSetting.GetNextCorner(fromCorner, catId);
			moveYRatio = toCorner.realNextCornerPositionRatio;

			// 到着次の移動が上昇だったら
			if (toCorner.id == 4) upBalloonFlag = true;

			// 進む方向を設定
			walkDirection = toCorner.realNextCornerDirection;

			// アニメーションをリセット
			ResetAnimation();

			// 主屋さんへ行くのを確認できたらここに入る。
			goingMainShopWaiterNumber = MainShopController.LotWaiterCat();
			// Each new leg draws a new shop waiter slot and an X offset from -140 to 79 (integer
			// Range excludes the upper bound). Together they set where along the road the shop
			// visit triggers.
			goingMainShopXGap = UnityEngine.Random.Range(-140, 80);

			// 到着を通知
			isArrival = true;
		}
		
		// 位置情報の更新
		if (balloonCatIsArrive && fromCorner.id == 0)
		{
			// 領域外に来た時は、特別対応
			TF.localPosition = FarmManager.GetRealBalloonFlyingPosition(newX, newY);
		}
		else
		{
			// 普通はこっち
			TF.localPosition = FarmManager.GetRealBalloonPosition(newX, newY);
		}

		// 到着してなかったらチェックを行う。
		if (!isArrival)
		{
			// 回遊路についていて主屋さんへ行くかのチェックをしたいターンで、
			if (toCorner.realWalkRoadId == 0 && !goMainShopCheckFlag)
			{
				// 主屋さんの受付位置＋補正の位置まで来たら
				if ((walkDirection == 2 || walkDirection == 3) && newX >= (MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber) + goingMainShopXGap)
			    	|| (walkDirection == 1 || walkDirection == 4) && newX <= (MainShopController.GetWaiterEntransPositionX(goingMainShopWaiterNumber) + goingMainShopXGap))
				{
					// 主屋さん行を開始する。
					SetGoToMainShopFlag();
				}
	        }
			// 飛んでる猫の処理
			if (toCorner.realWalkRoadId == 0 || 
			    toCorner.realWalkRoadId == 4 || 
			    toCorner.realWalkRoadId == 5 ||
			    toCorner.realWalkRoadId == 6)
			{
				// Legs on road ids 0, 4, 5 and 6 use layer 18 and all others use layer 19. This
				// runs on every frame that is not an arrival frame.
				ChangeLayer(TF, 18);
			}
			else
			{
				ChangeLayer(TF, 19);
			}
		}	// END OF : Arrival
	}	// END OF : Move

	/// <summary>
	/// Sets the layer on the target and its descendants down to four levels below it; objects
	/// nested deeper keep their layer.
	/// </summary>
	private void ChangeLayer(Transform targetTF, int layerNumber)
	{
        //レイヤー番号を移動する
		targetTF.gameObject.layer = layerNumber;
        int childCount = targetTF.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = targetTF.GetChild(i);
            child.gameObject.layer = layerNumber;

            int childChildCount = child.childCount;
            for (int j = 0; j < childChildCount; j++)
            {
                Transform childChild = child.GetChild(j);
                childChild.gameObject.layer = layerNumber;


                int childChildchildCount = childChild.childCount;
                for (int k = 0; k < childChildchildCount; k++)
                {
                    Transform childChildchild = childChild.GetChild(k);
                    childChildchild.gameObject.layer = layerNumber;

                    int childChildchildchildCount = childChildchild.childCount;
                    for (int l = 0; l < childChildchildchildCount; l++)
                    {
                        Transform ChildChildchildchild = childChildchild.GetChild(l);
                        ChildChildchildchild.gameObject.layer = layerNumber;
                    }
                }
            }
        }
	}

	// 主屋さんへ行くフラグをセット
	private void SetGoToMainShopFlag()
	{
		// 状態フラグをON
		goMainShopCheckFlag = true;
		
		// 画像のBoxColliderをOff
		TF.FindChild("CatImage").gameObject.GetComponent<BoxCollider>().enabled = false;
		
		//移動用フラグをセット
		goingMainShopFlag = true;
		
		// ステップの初期化
		goingMainShopStep = 0;
		
		// 進行方向を左にする
		walkDirection = 1;
		
		// 行き方向の傾きを調整
		goingMainShopMoveYRatio = 0.5f;

		// 行く前の座標を保存しておく
		goingMainShopStartX = TF.localPosition.x;
		
		// 傾きはプラスで来るので、マイナス方向に行くなら回転して逆方向へ向かわせる。
		if (goingMainShopMoveYRatio < 0)
		{
			goingMainShopMoveYRatio *= -1;
		}
		
		// 購入回数の取得
		goingMainShopTotalBuyCount = realBalloonCatData.buyItemTotalCountMax;
		// The visit repeats its buy step buyItemTotalCountMax times, waiting buyItemCycle seconds
		// between buys (see case 3).
		goingMainShopTotalBuyCycle = realBalloonCatData.buyItemCycle;
		
		// アニメーションを回転に変更。
		ResetAnimation();
	}

	// 主屋さんへ移動
	private void GoingMainShop()
	{
		switch(goingMainShopStep)
		{

		// Approach: the cat moves left and up at slope 0.5 until X is 150 left of where the visit
		// began, then snaps there. Starting at X 400, for example, it stops at 250, about 75
		// higher.
		case 0:
			// 移動量
			moveX = walkSpeed * selfDeltaTime;
			beforX = TF.localPosition.x;
			beforY = TF.localPosition.y;

			newX = beforX - moveX;	// 左方向固定へ進める。
			newY = beforY + moveX * goingMainShopMoveYRatio;

			// X座標が150px先位置まで来たら
			if (newX <= goingMainShopStartX - 150f)
			{
				newX = goingMainShopStartX - 150f;
				goingMainShopStep++;
			}
			// 位置情報の更新
			TF.localPosition = FarmManager.GetRealBalloonPosition(newX, newY);
			break;

		// 購入開始
		case 1:

			animatorEnable = true;
			// When SetBuyer fails, the cat shows sold-out after 1 s, keeps it up for 2 s, then
			// moves to step 4; step 2 idles in the meantime.
			if (!MainShopController.SetBuyer())
			{
				animator.Add("NoItem", 1f, 0f, 0f, 0f, L2.Animator.Animation.Empty, null, null, null, ()=>{
					// sold outを表示
					fukidashiController.FukidashiSoldOut();
					
					// 2秒間ふきだしを表示して、消えたたら帰る開始
					animator.Add("NoItemFukidashi", 2f, 0f, 0f, 0f, L2.Animator.Animation.Empty, null, null, null, ()=>{
						
						// 方向修正
						walkDirection = 3;
						ResetAnimation();
						
						// 帰る開始
						goingMainShopStep = 4;
						animatorEnable = false;

						// ふきだしを消す。
						fukidashiController.FukidashiOff();
					});
				});

				// 買えなかったのを通知
				goingMainShopStep = 2;
			}
			else
			{
				// アイテム用のWork初期化
				nowCount = MainShopController.GetShelfItemCount();
				// Buys the smaller of the shelf count and buyItemCountMax: 7 on the shelf with a
				// max of 5 buys 5, and 3 on the shelf buys 3.
				if (nowCount >= realBalloonCatData.buyItemCountMax) buyCount = realBalloonCatData.buyItemCountMax;
				else buyCount = nowCount;

				// 買う瞬間もウエイト
				animator.Add("GoingMainShopStep1", 2f, 0f, 0f, 0f, L2.Animator.Animation.Empty, null, ()=> {
						
						// ふきだしをオンする
						fukidashiController.SpeakBuyCount(buyCount, TF.localPosition.z + TF.localPosition.x/10);
					
						// ふきだしを元気に戻す
						animator.Add("fukidashiController", 0.7f, 0f, 0f, 0f, L2.Animator.Animation.Empty, null, null, null, ()=> {
							fukidashiController.FukidashiOff();
						});
					}, null, ()=>{
						MainShopController.BuyMultipleItem(buyCount, goingMainShopWaiterNumber);
						
						// 猫さん帰還
						MainShopController.BuyerLeave(goingMainShopWaiterNumber);
						
						ResetAnimation();
						goingMainShopStep++;
						animatorEnable = false;
					});
				// Moves to step 2 at once, so this case runs only once per buy. The wait's
				// completion callback then makes the purchase and advances to step 3.
				goingMainShopStep++;
			}


			break;
			
		// 店員さん・猫さんのコメント表示(SKIP)
		case 2:
			break;
			
		// 待機
		case 3:

			// ふきだしを消す。
			fukidashiController.FukidashiOff();
			
			// With buyItemTotalCountMax 3, the counter reaches 2, then 1, then 0 after the third
			// purchase, so the cat leaves after three buys. A max of 0 or less still allows one
			// buy.
			goingMainShopTotalBuyCount--;
			if (goingMainShopTotalBuyCount <= 0)
			{
				
				// 主屋さんから帰る。
				walkDirection = 3;
				ResetAnimation();
				goingMainShopStep++;
			}
			else
			{
				// Step 99 idles while the animator waits.
				goingMainShopStep = 99;
				animatorEnable = true;
				// Waits buyItemCycle seconds, then keeps goingMainShopFlag set with step set to 1, so
				// the cat buys again.
				animator.Add("GoingMainShopStep3",goingMainShopTotalBuyCycle,0f,0f,0f,L2.Animator.Animation.Empty,null,delegate(){},null
				             ,()=>{
					goingMainShopStep = 1;
					animatorEnable = false;
				} );
				// ウエイトタイム
			}
			break;
			
		// 主屋さんから帰る
		case 4:
			// 移動量
			moveX = walkSpeed * selfDeltaTime;
			
			// The return mirrors the approach: right and down at the same slope until X is back at
			// the start, so Y ends near the starting height.
			newX = TF.localPosition.x + moveX;	// 右方向固定へ進める。
			newY = TF.localPosition.y - (moveX) * goingMainShopMoveYRatio;
			
			// 位置情報の更新
			if (newX >= goingMainShopStartX)
			{
				// 周回点を進める
				fromCorner = toCorner;
				// Advances one corner from the target that was held when the visit began.
				toCorner = FarmRoadBalloonCourseSetting.GetNextCorner(fromCorner, catId);
				moveYRatio = toCorner.realNextCornerPositionRatio;
				walkDirection = toCorner.realNextCornerDirection;
				ResetAnimation();

				// 画像のBoxColliderをOn
				TF.FindChild("CatImage").gameObject.GetComponent<BoxCollider>().enabled = true;
				
				//移動用フラグをセット
				goingMainShopFlag = false;
				
				// Step 5 matches no case, and goingMainShopFlag is now false, so Move goes back to
				// normal walking next frame.
				goingMainShopStep++;
				
				balloonCatIsArrive = true;
			}
			
			TF.localPosition = FarmManager.GetRealBalloonPosition(newX, newY);
			break;


		case 99:
			break;
			
		}	// End of Switch・ステップ別処理
		
		
		
	}
	
	// 上昇している場合
	private void UpBalloon()
	{
		// Moves only the CatImage child, upward from local Y 220 toward 500 at walkSpeed, and
		// scales the cat image and the shadow to match its progress. The root transform stays
		// where it is.
		ChangeLayer(TF, 19);

		// 移動量
		moveX = walkSpeed * selfDeltaTime;

        // オブジェクトの取得
		catImage = TF.FindChild("CatImage");
		shadow = TF.FindChild("Shadow");

		// 各パラメータ
		startCatPos = 220f;
		endCatPos = 500f;
		startCatSize = 100f;
		endCatSize = 140f;

		startShadowSize = 100f;
		endShadowSize = 0f;

		nowCatPos = catImage.localPosition.y;
		// Progress is linear in Y: at Y 360, moveParcent is 0.5, which gives cat scale 120 and
		// shadow scale 50. Scales use the position from before this frame's step.
		moveParcent = (nowCatPos - startCatPos) / (endCatPos - startCatPos);
		nowCatSize = startCatSize + (endCatSize - startCatSize) * moveParcent;
		nowShadowSize = startShadowSize + (endShadowSize - startShadowSize) * moveParcent;
		
		// 猫の位置更新
		newX = 0f;
		newY = nowCatPos + moveX;
		
		// 画面内の動作位置を逸脱していたら
		if ( newY >= endCatPos)
		{
			// Once the next step would reach 500, the rise ends without a final move, and Move
			// resumes walking toward the current corner next frame.
			upBalloonFlag = false;
			return;
		}
		
		// 位置情報の更新
			catImage.localPosition = FarmManager.GetRealBalloonPosition(newX, newY);
		shadow.localScale = new Vector3(nowShadowSize, nowShadowSize, nowShadowSize);
		catImage.localScale = new Vector3(nowCatSize, nowCatSize, nowCatSize);
		
	}	// END OF : UpBalloon


	// アニメーションをリセット
	private void ResetAnimation()
	{
		
		// Cancels the running loop before starting a new one, so a direction change restarts the
		// frames from the first one.
		TaskCancel("walkAnimation");
		animationCount = 0;
		
		SetAnimation();
	}

	private void SetAnimation()
	{
		AddWaitTask("walkAnimation", 0.2f
		            , () =>
			{
					animationCount++;
					// Every 0.2 s the counter moves on. Values 1 to 6 show
					// balloon_{direction}_{n}, while the seventh tick resets the counter to 0
					// without changing the sprite, so frame 6 stays up for two ticks. The second
					// callback registers the next tick.
					if(animationCount <= 6)	catImageSprite.sprite = spriteManager.GetSprite("balloon_" + walkDirection + "_" + animationCount);
					else animationCount = 0;
			}
		            , () =>
			{
					SetAnimation();
			});
	}
}
