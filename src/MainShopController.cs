/*
 * Runs the farm's main shop: it builds the shop image from the selected design, places up to three
 * waiter stations by shop level, sells shelf items to walking buyers or in bulk for the time the
 * player was away, and holds the earned gold and experience until the shop is tapped. Awake must
 * run before Reset, because Reset finds food objects under the shop image that Awake creates.
 * Absence and OnResume then work on the table arrays that Reset fills. Most state is static, so
 * sale methods called from buyer code share the stocks, table arrays, waiter sprites and the one
 * key-based animator that Update advances every frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Runnable;
using L2 = com.dornetro.unityLibraries.L2;

public class MainShopController : L2_MonoBehaviour {
    const int maxBuyerCount = 3; // 最大購入希望者数
    /// <summary>
    /// Static and shared with every static sale method; Awake calls AllClear on it so queued steps
    /// from an earlier load are dropped. Steps are grouped by string keys such as "WaiterAction0"
    /// and "BuyItemWait7", which Cancel and IsAnimaiting take.
    /// </summary>
    static L2.Animator animator = new L2.Animator();  // メインショップ内のアニメーション専用クラス
	/// <summary>
	/// Read from UserData in Awake. Its value picks the row in the three position tables, the
	/// number of waiters and the size of the table arrays, so only the levels 1, 2 and 3 present as
	/// keys work.
	/// </summary>
	static int mainShopLevel;
    /// <summary>
    /// Data for the selected shop design. It supplies the prefab name, the waiter sprite sheet and
    /// file name, and the selectedEffective value that turns on the experience bonus.
    /// </summary>
    static MainShopSetting.SettingBase realMainShopData;

    /// <summary>
    /// Set to this component's transform in Awake. Static methods read it too, so it points at the
    /// most recently awakened instance.
    /// </summary>
    static Transform TF;                // 遊び用　なんちゃら
    public static float entrancePositionX = -103;                // ウェイターが出入りするときの横座標
    public static Vector2 tablePosition = new Vector2( -320, 889 );              // ウェイターの立ち位置
    /// <summary>
    /// Keyed by shop level. Each array holds one x value per waiter, so its length equals the
    /// level, and GetWaiterEntransPositionX indexes it by waiter number from 0.
    /// </summary>
    static Dictionary<int,float[]> waiterEntransPositionX = new Dictionary<int, float[]>() {
        { 1, new float[] { -118 } },
        { 2, new float[] { -145, 206 } },
        { 3, new float[] { -190, 206, 540 } },
    };
    /// <summary>
    /// Keyed by shop level like waiterEntransPositionX, with one table position per waiter.
    /// </summary>
    static Dictionary<int,Vector2[]> waiterTablePosition = new Dictionary<int, Vector2[]>() {
        { 1, new Vector2[] { new Vector2( -312, 896 ) } },                   // シングル
        { 2, new Vector2[] { new Vector2( -297, 865 ), new Vector2( 33, 1018 ) } }, // ダブル
        { 3, new Vector2[] { new Vector2( -312, 835 ), new Vector2( 45, 1021 ), new Vector2( 371, 1191 ) } }, // トリプル
    };
    /// <summary>
    /// Always three entries per level, one for each ScatterCoin folder. Awake moves all three
    /// folders, and the zero vectors belong to folders whose waiter does not exist at that level.
    /// </summary>
    static Dictionary<int,Vector2[]> scatterCoinPosition = new Dictionary<int,Vector2[]>() {
        {
            1, // レベル1
            new Vector2[] {
                new Vector2( -381, 981 ), // 1人だけのキャラの位置
                new Vector2(    0, 0 ),
                new Vector2(    0, 0 ) 
            }         
        },
        {
            2, // レベル2
            new Vector2[] {
                new Vector2( -367, 950 ), // 1人だけのキャラの位置
                new Vector2(  -25, 1118 ), // 2人のキャラのうち右の人
                new Vector2(    0, 0 ),
                
            }
        },
        {
            3, // レベル3
            new Vector2[] {
                new Vector2( -371, 931 ), // 1人だけのキャラの位置
                new Vector2(  -11, 1121 ), // 3人のキャラのうち左の人
                new Vector2(  308, 1287 ), // 3人のキャラのうち右の人                
            }        
        },  
    };

    /// <summary>
    /// Filled in Awake with keys of the form fileName_row_col, where row and col each run 1 to 4.
    /// WaiterBow and WaiterSign read it with fixed suffixes such as "_2_1".
    /// </summary>
    static Dictionary<string, Sprite> waiterSpriteCache = new Dictionary<string, Sprite>();
	/// <summary>
	/// One renderer per waiter slot. Only the first mainShopLevel entries are filled, so a
	/// waiterNumber at or above the level finds null here.
	/// </summary>
	static SpriteRenderer[] waiterImageSprite = new SpriteRenderer[3];
	/// <summary>
	/// Key is the waiter number 0 to 2. Each value is a three-slot queue where slot 0 is the buyer
	/// at the front. ResetBuyerLine rebuilds it and BuyerLeave shifts it forward.
	/// </summary>
	static Dictionary<int,WalkCatController[]> comingBuyer;       // お客さんの順番
    

    GameObject shopImageGO;                  // Unityプロジェクト上にあらかじめ用意された、ショップの画像プレハブ
    /// <summary>
    /// Cached so that the repeated Find calls in Awake, Reset and OnResume do not have to go
    /// through shopImageGO.
    /// </summary>
    Transform shopImageTF;                   // 比較的重い演算なので保持しておく
    Transform smallJumpObjectTF;             // 小ジャンプさせたいやつのTransform
    Transform bigJumpObjectTF;               // 大ジャンプさせたいやつのTransform

    /// <summary>
    /// Index i holds the folder "ScatterCoin(i+1)". ClickMainShop adds its local position to TF's
    /// to find where the harvested coins start flying from.
    /// </summary>
    static Transform[] scatterCoinFolderTF = new Transform[3];
    /// <summary>
    /// One coin spawner per waiter. Each sale calls SetNewStart on the selling waiter's entry, and
    /// Absence spreads coins over the first mainShopLevel entries.
    /// </summary>
    static ScatterCoinController[] scatterCoinController = new ScatterCoinController[3];

    static List<ItemSetting.ItemSettingBase> itemStockData;

    /// <summary>
    /// Equals 6 × mainShopLevel, so each waiter owns a block of six slots: waiter 0 has slots 1 to
    /// 6, waiter 1 has 7 to 12, waiter 2 has 13 to 18.
    /// </summary>
    static int itemOnTableCount;
    /// <summary>
    /// The three table arrays are sized itemOnTableCount+1 and indexed from 1. Slot 0 is never
    /// filled, which lets BuyableItemLot use 0 to mean nothing is for sale.
    /// </summary>
    static GameObject[] itemOnTableObject;
    static SpriteRenderer[] itemOnTableSprite;
    /// <summary>
    /// A null slot means nothing can be sold there. BuyItem and BuyMultipleItem set a slot to null
    /// when its shelf sells out, and SetBuyer and BuyableItemLot skip null slots.
    /// </summary>
    static ItemSetting.ItemSettingBase[] itemOnTableRealData;

    /// <summary>
    /// Gold earned but not yet collected. It grows with sales and Absence, is written to UserData,
    /// and drops back to 0 only when ClickMainShop pays it out.
    /// </summary>
    static long getGoldStock = 0;
    /// <summary>
    /// Experience earned but not yet collected. It follows the same cycle as getGoldStock and is
    /// scattered on screen as tambourines.
    /// </summary>
    static int getTambourineStock = 0;
    RestCountCatController restCountCatController;
    /// <summary>
    /// Keyed 1 to 6, one sold-out marker per shelf. Static so the marker objects and
    /// soldOutPopStatus survive a scene reload, after which Awake looks the objects up again.
    /// </summary>
    static Dictionary<int, GameObject> soldOutPopGO;

    /// <summary>
    /// Source of truth for each sold-out marker. It is kept even while the matching GameObject
    /// cannot be reached, so Awake can apply it again.
    /// </summary>
    static Dictionary<int, bool> soldOutPopStatus;

    List<ItemSetting.ItemSettingBase> itemStockData_temp;

    /// <summary>
    /// Makes Absence run only once per resume. OnResume clears it just before it queues Absence
    /// again.
    /// </summary>
    bool absencedFlag;
    int lastFarmSceneStayTime;
    int farmSceneStayTimeGap;

    List<ScatterCoinController> harvestTargetCoin;
    ScatterCoinController[] scatterCoinController_temp;

    /// <summary>
    /// Random.Range with int bounds leaves out the upper bound, so this returns a waiter number
    /// from 0 to mainShopLevel−1. For level 2 that is 0 or 1.
    /// </summary>
    public static int LotWaiterCat() {
        return UnityEngine.Random.Range( 0, mainShopLevel );
    }

    /// <summary>
    /// waiterNumber must be below mainShopLevel. A higher number runs past the end of the level's
    /// array.
    /// </summary>
    public static float GetWaiterEntransPositionX( int waiterNumber ) {
        return waiterEntransPositionX[mainShopLevel][waiterNumber];
    }
    public static Vector2 GetWaiterTablePosition( int waiterNumber ) {
        return waiterTablePosition[mainShopLevel][waiterNumber];
    }

    /// <summary>
    /// Records the status before touching the object, so the stored flag changes even when the
    /// marker lookup or SetActive throws.
    /// </summary>
    public static void ChangeSoldOutPopStatus( int popNumber, bool status ) {
        soldOutPopStatus[popNumber] = status;
        try {
            soldOutPopGO[popNumber].SetActive( soldOutPopStatus[popNumber] );
        } catch ( Exception e ) { }
    }

	/// <summary>
	/// Builds the shop scene objects. It clears the shared animator, creates the design's shop
	/// image under the ImagePrefab placeholder, wires the click handler, places the coin folders
	/// for the current level, fills the waiter sprite cache and attaches or restores the six
	/// sold-out markers.
	/// </summary>
	public void Awake() {
        animator.AllClear();
        mainShopLevel = UserData.Farm_GetMainShopLevel();
        TF = transform;

        // Hidden at startup. ClickMainShop shows this speech bubble for a second while a parade is
        // running.
        TF.Find( "fukidashi" ).gameObject.SetActive( false );       // シーンファイルを改変してしまうとプレハブからのリンクが外れるので改むなき

		// Removes a shop image left from an earlier load, so only one design stays under the
		// placeholder.
		if( TF.Find( "ImagePrefab" ).childCount != 0 ) {
		    GameObject.Destroy( TF.Find( "ImagePrefab" ).GetChild(0).gameObject );
		}

        realMainShopData = MainShopSetting.GetRealMainShopData( UserData.GetSelectedMainShopDesign() );
        // The prefab is loaded by the name stored for the selected design, so changing the design
        // changes which shop image appears here.
        var prefab = L2.Asset.Load( realMainShopData.PrefabName, typeof(GameObject) ) as GameObject;    // プレハブを読む
        shopImageGO = (GameObject)GameObject.Instantiate( prefab );    // プレハブを元に生成
        shopImageTF = shopImageGO.transform;    // いちいち呼び出すの重いので

        shopImageTF.parent = TF.Find( "ImagePrefab" );          // 親を未生成であらかじめ設置したダミーに設定
        shopImageTF.localScale = new Vector3( 1,1,1 );
        // Keeps the prefab's own x and y but forces z to 100. The Food, Waiter and ClickTarget
        // children found later all live under this object.
        shopImageTF.localPosition = new Vector3( prefab.transform.localPosition.x, prefab.transform.localPosition.y, 100 );      // 座標も一応設定

        // ジャンプさせたいやつ
        smallJumpObjectTF = shopImageTF.Find( "SmallJumpObecjt" );
        // Both lookups may return null when a design lacks these children. ClickMainShop checks
        // for null before it queues any jump.
        bigJumpObjectTF = shopImageTF.Find( "BigJumpObject" );

        // A tap on the shop image ends in ClickMainShop, which either collects the stock or opens
        // item selection.
        shopImageTF.Find( "ClickTarget" ).GetComponent<ClickTargetController>().onClickAction = () => ClickMainShop();

        for( int i=0; i<3; ++i ) {
            scatterCoinController[i] = TF.Find( "ScatterCoin" + (i+1) + "/ScatterCoinBase" ).GetComponent<ScatterCoinController>();
            // Passes 50 to each coin spawner; 50 is also the per-waiter cap that Absence uses when
            // it scatters coins.
            scatterCoinController[i].Initialize( 50 );
            scatterCoinFolderTF[i] = TF.Find( "ScatterCoin" + (i+1) );
            scatterCoinFolderTF[i].localPosition = new Vector3( scatterCoinPosition[mainShopLevel][i].x, scatterCoinPosition[mainShopLevel][i].y, scatterCoinFolderTF[i].localPosition.z );    // 念のため
        }

		waiterImageSprite = new SpriteRenderer[3];
        // Only waiters that exist at this level get a renderer, since the prefab is expected to
        // contain Waiter1 up to Waiter{level}.
        for( int i=0; i<mainShopLevel; ++i ) {
            waiterImageSprite[i] = shopImageTF.Find( "Waiter" + (i+1) ).GetComponent<SpriteRenderer>();
        }

		// Every sprite in the design's waiter sheet. The loop below picks them out by exact name,
		// and Array.Find stores null for any name that is missing.
		Sprite[] sprites = L2.Asset.LoadAllSprite( realMainShopData.waiterImageSpriteURL );

		// Builds all 12 names for rows 1 to 3, columns 1 to 4. Row 4 is never built here.
		for( int i=1; i<=3; ++i ) {
			waiterSpriteCache[realMainShopData.waiterImageFileName + "_" + i + "_" + 1] = System.Array.Find<Sprite>( sprites, sprite => sprite.name.Equals( realMainShopData.waiterImageFileName + "_" + i + "_" + 1 ) );
			waiterSpriteCache[realMainShopData.waiterImageFileName + "_" + i + "_" + 2] = System.Array.Find<Sprite>( sprites, sprite => sprite.name.Equals( realMainShopData.waiterImageFileName + "_" + i + "_" + 2 ) );
			waiterSpriteCache[realMainShopData.waiterImageFileName + "_" + i + "_" + 3] = System.Array.Find<Sprite>( sprites, sprite => sprite.name.Equals( realMainShopData.waiterImageFileName + "_" + i + "_" + 3 ) );
			waiterSpriteCache[realMainShopData.waiterImageFileName + "_" + i + "_" + 4] = System.Array.Find<Sprite>( sprites, sprite => sprite.name.Equals( realMainShopData.waiterImageFileName + "_" + i + "_" + 4 ) );
		}


        // On the first load the markers are created hidden and their status starts false. On later
        // loads the statics already exist, so only the fresh scene objects are looked up and the
        // saved status is applied to them.
        if( soldOutPopGO == null ) {
            soldOutPopGO = new Dictionary<int, GameObject>();
            soldOutPopStatus = new Dictionary<int, bool>();

            for( int i=1; i<=6; ++i ) {
                soldOutPopGO[i] = smallJumpObjectTF.Find( "SoldOutPop/Pop_" + i ).gameObject;
                soldOutPopGO[i].SetActive( false );
                soldOutPopStatus[i] = false;
            }
        }else {
            for( int i=1; i<=6; ++i ) {
                soldOutPopGO[i] = smallJumpObjectTF.Find( "SoldOutPop/Pop_" + i ).gameObject;
                soldOutPopGO[i].SetActive( soldOutPopStatus[i] );
            }

        }

	}

    /// <summary>
    /// Prepares a new shop session. It empties the buyer queues, sizes the table arrays for the
    /// current level, shows the food of each stocked shelf and attaches the drag-scroll and
    /// rest-count components.
    /// </summary>
    public void Reset() {
        ResetBuyerLine();

        itemOnTableCount = 6 * mainShopLevel;
        // All of Food_1 to Food_{itemOnTableCount} must exist under SmallJumpObecjt/Food, or the
        // Find call below throws.
        itemOnTableObject = new GameObject[itemOnTableCount+1];
        itemOnTableSprite = new SpriteRenderer[itemOnTableCount+1];
        itemOnTableRealData = new ItemSetting.ItemSettingBase[itemOnTableCount+1];

        for( int i=1; i<=itemOnTableCount; ++i ) {
            itemOnTableObject[i] = shopImageTF.Find( "SmallJumpObecjt/Food/Food_" + i ).gameObject;
            itemOnTableSprite[i] = itemOnTableObject[i].GetComponent<SpriteRenderer>();
        }

        // Only shelves 1 to 6 are read from save data here, so slots 7 and up keep null data and
        // their food objects keep whatever active state the prefab gives them.
        for( int i=1; i<=6; ++i ) {
            int itemId = UserData.Farm_GetMainShopShelfItem(i);
            // An empty shelf (item id 0) and a shelf with no stock are handled the same way: the
            // food is hidden and the data slot stays null, so buyers cannot pick it.
            if( itemId == 0 ) {
                itemOnTableObject[i].SetActive(false);
                continue;
            }else if( UserData.Farm_GetMainShopShelfStockCount(i) <= 0 ) {
                itemOnTableObject[i].SetActive(false);
                continue;
            }else {
                itemOnTableRealData[i] = ItemSetting.GetRealItemData(itemId);
                // The sprite comes from FallItemController's cache, keyed by the item's image file
                // name, so that cache must already hold every stocked item before Reset runs.
                itemOnTableSprite[i].sprite = FallItemController.spriteCache[itemOnTableRealData[i].imageFileName];
                itemOnTableObject[i].SetActive( true );
            }
            
        }


        // UIScrollViewをドラッグで拡大操作
        shopImageTF.Find("ClickTarget").gameObject.AddComponent<UIDragScrollView>().scrollView = Layout_Farm.uIDragScrollView.scrollView;

        // Looked up and initialised on every Reset.
        restCountCatController = TF.Find( "RestCountCat" ).GetComponent<RestCountCatController>();
        restCountCatController.Initialize();

    }

	public void Update() {
		// Runs every animation queued on the shared animator with the current time. Without this
		// call no waiter bows, food refill or shop jump would play.
		animator.Update(Time.time);

        WaiterSignWait();

	}

    /// <summary>
    /// Settles sales for the time the player was away. It turns the stored stay time into a number
    /// of items sold, takes them from the shelves, adds gold and experience, saves both stocks and
    /// scatters coins and tambourines to show the result.
    /// </summary>
    public void Absence() {

        if( absencedFlag ) return;
        absencedFlag = true;

        // Starts from the saved stocks so earlier sales that have not been collected yet are kept.
        getGoldStock = UserData.Farm_GetMainShopGoldStock();
        getTambourineStock = UserData.Farm_GetMainShopTambourineStock();

		lastFarmSceneStayTime = UserData.GetFarmSceneStayTime();    // Awakeで取った時間取ってくる

        // With no stored time nothing can be measured, so only a fresh time is recorded and no
        // sales happen.
        if( lastFarmSceneStayTime == 0 ) {          // もし記録がなければ
            UserData.UpdateFarmSceneStayTime();     // 記録起こして
            return;                                 // 終了
        }

        // 勝手に売れる速度はメインショップのレベルによって変わる　よってこんな記述に
		farmSceneStayTimeGap = LGS.Time.GetUnixTime() - lastFarmSceneStayTime;

        // Seconds away ÷ 60 × the per-minute rate, cut to an int. Example: 600 s away at 2 per
        // minute gives 10 × 2 = 20 items.
        int absenceSellCount_temp = (int)(((float)farmSceneStayTimeGap/60f) * Layout_Farm.farmLevelSetting.absenceSellCountAtOneMinute);     // 1分ごとに売れる個数（absenceSellCountAtOneMinute） × 経過時間（farmSceneStayTimeGap）の個数売れたことにする
		// Counts items sold, not experience. It feeds the log line and the bonus in the sell-all
		// branch.
		int getTambourineStock_temp = 0;     // 個数を取得
        int totalShelfItemCount = 0;

        // Holds only shelves that have both an item and stock, keyed by shelf number 1 to 6.
        var shelfItemData = new Dictionary<int, ItemSetting.ItemSettingBase>();
        int id;

        for( int i=1; i<=6; ++i ) {
            id = UserData.Farm_GetMainShopShelfItem(i);
            if( id == 0 ) {
                continue;
            }else if( UserData.Farm_GetMainShopShelfStockCount(i) <= 0 ) {
                continue;
            }else {
                shelfItemData[i] = ItemSetting.GetRealItemData(id);
                totalShelfItemCount += UserData.Farm_GetMainShopShelfStockCount(i);
            }
        }

        // 計算シミュレーションのために値をコピー
        int copy_absenceSellCount = absenceSellCount_temp;

        // If every shelf is empty no sale happens, but saving, the sold-out check and the coin
        // scatter below still run.
        if( totalShelfItemCount != 0 ) {
            L2.Debug.Log( "MainShopAbsence totalShelfItemCount:" + totalShelfItemCount + " absenceSellCount_temp:" + absenceSellCount_temp );

            // Example: 15 items on the shelves and 20 allowed sales means every shelf is emptied
            // here and the 5 extra sales are lost.
            if( totalShelfItemCount <= absenceSellCount_temp ) {
                // 全部売り切れる時間なら全部売る
                getTambourineStock_temp = totalShelfItemCount;
                // Experience is added per shelf as getTambourineCount × its whole stock. This has
                // to run before the loop below takes the stock to zero.
                foreach( var item in shelfItemData ) {
                    getTambourineStock += item.Value.getTambourineCount * UserData.Farm_GetMainShopShelfStockCount(item.Key);
                }
                //ショップレベルが5になったら効果アップ
                if( realMainShopData.selectedEffective == MainShopSetting.SelectedEffective.ExpUpMini ) {
                    // The bonus here is one tenth of the number of items sold, in integer
                    // division: 15 items add 1.
                    getTambourineStock += getTambourineStock_temp / 10;
                }
            
                foreach( var item in shelfItemData ) {
                    int stockCount = UserData.Farm_GetMainShopShelfStockCount(item.Key);
                    
                    // Gold for a shelf = mainShopGoldBase × priceMagnification × stock, cut to a
                    // long.
                    getGoldStock += (long)(Layout_Farm.farmLevelSetting.mainShopGoldBase * item.Value.priceMagnification * stockCount);
                    UserData.UpFoodItemCount( item.Value.id, 0 - stockCount );      // 使えないのは判ってるのだがなんかこえー

                    UserData.Farm_MinusMainShopShelfStockCount( item.Key, stockCount );

                    UserData.UpFoodTotalSellCount( item.Value.id, stockCount );
                    // Clearing the shelf item also stops a later GetShelfItemCount from counting
                    // this shelf.
                    UserData.Farm_SetMainShopShelfItem( item.Key, 0 );    // 棚を空に
                    // ItemBonus.GetBonus はコルーチンを使うのでここでは使えない
                    ChangeSoldOutPopStatus( item.Key, true );
                }
            }else {
                // Sales go to one shelf at a time, round-robin, in chunks. The chunk grows with
                // the total to keep the loop short: above 1000 it sells 10 at a time, above 10000
                // it sells 100, above 100000 it sells 1000. Example: 25000 sales → chunks of 100.
                int onceSaleCount = 1;
                if( absenceSellCount_temp > 100000 ) {
                    onceSaleCount = 1000;
                }else if( absenceSellCount_temp > 10000 ) {
                    onceSaleCount = 100;
                }else if( absenceSellCount_temp > 1000 ) {
                    onceSaleCount = 10;
                }
                L2.Debug.Log( "MainShopAbsence onceSaleCount:" + onceSaleCount );
                // Each full pass over the shelves counts once. After 1001 passes the loop stops
                // even if sales remain, which covers shelves running dry before the total is used
                // up.
                int loopCount = 0;          // 無限ループから逃げる
                // Weighted experience from this branch only. The bonus at the end is taken from
                // it.
                int lastTambourineStock = 0;

                // 一個ずつ売る
                while( absenceSellCount_temp > 0 ) {
                    foreach( var item in shelfItemData ) {
                        if( absenceSellCount_temp <= 0 ) break;     // 最大売り上げ分を１巡目の数回で終わったときはﾊｲ

                        // The save data is read again on each pass, since an earlier chunk may
                        // have emptied this shelf.
                        if( UserData.Farm_GetMainShopShelfItem(item.Key) != 0 && UserData.Farm_GetMainShopShelfStockCount(item.Key) > 0 ) {
                            int realSalesStock = UserData.Farm_GetMainShopShelfStockCount(item.Key);

                            // The chunk is cut to the shelf's stock. Example: a chunk of 10 on a
                            // shelf holding 4 sells 4 and takes only 4 from the remaining total.
                            int realSalesStockTemp = onceSaleCount;
                            if( realSalesStockTemp > realSalesStock ) {     // 在庫より多く売ることは通常できないので
                                realSalesStockTemp = realSalesStock;
                            }

                            getTambourineStock_temp += realSalesStockTemp;
                            // As in the sell-everything branch, experience here is weighted by
                            // each item's getTambourineCount.
                            getTambourineStock += item.Value.getTambourineCount * realSalesStockTemp;
                            lastTambourineStock += item.Value.getTambourineCount * realSalesStockTemp;

                            absenceSellCount_temp -= realSalesStockTemp;

                            getGoldStock += (long)(Layout_Farm.farmLevelSetting.mainShopGoldBase * item.Value.priceMagnification * realSalesStockTemp);
                            UserData.UpFoodItemCount( item.Value.id, 0 - realSalesStockTemp );      // 使えないのは判ってるのだがなんかこえー
                            UserData.Farm_MinusMainShopShelfStockCount( item.Key, realSalesStockTemp );

                            UserData.UpFoodTotalSellCount( item.Value.id, realSalesStockTemp );
                            // The sold-out work happens only once a shelf hits zero, so partly
                            // sold shelves keep their item.
                            if( UserData.Farm_GetMainShopShelfStockCount(item.Key) <= 0 ) {
                                UserData.Farm_SetMainShopShelfItem( item.Key, 0 );    // 棚を空に
                                // ItemBonus.GetBonus はコルーチンを使うのでここでは使えない
                                ChangeSoldOutPopStatus( item.Key, true );
                            }    
                        }
                    }
                    ++loopCount;
                    if( loopCount > 1000 ) break;
                }
                // One tenth of the weighted experience from this branch, in integer division: 37
                // adds 3.
                if( realMainShopData.selectedEffective == MainShopSetting.SelectedEffective.ExpUpMini ) {
                    getTambourineStock += lastTambourineStock / 10;
                }

            }
        }

        // Every shelf that was stocked at the start is checked, including those just emptied,
        // because sales totals may now pass a bonus threshold.
        foreach( var item in shelfItemData ) {
            ItemBonusCheck( item.Value );        // 仕様上いくらでも売りさばける
        }
        L2.Debug.Log( "MainShopController.Absence()\n対象時間：" + farmSceneStayTimeGap + "\n売れた個数：" + getTambourineStock_temp );

        CheckSoldOut();

        // Both stocks are saved before the early return below, so they are kept even when no gold
        // was earned.
        UserData.Farm_SetMainShopGoldStock( getGoldStock );
        UserData.Farm_SetMainShopTambourineStock( getTambourineStock );



        // 終了！
        if( getGoldStock == 0 ) return;

        // One coin per 5 gold, capped at 50 per waiter. Example: 1000 gold gives 200 coins; at
        // level 2 the cap is 100, so each of the two waiters scatters 50.
        int popScatterCoin_temp = (int)(getGoldStock / 5);
        int maxScatterCoin = 50;
        if( popScatterCoin_temp > maxScatterCoin * mainShopLevel ) {
            popScatterCoin_temp = maxScatterCoin * mainShopLevel;
        }

        // Coins are split evenly by integer division, so a remainder smaller than mainShopLevel is
        // dropped.
        for( int i=0; i<mainShopLevel; ++i ) {
            for( int j=1; j<=popScatterCoin_temp/mainShopLevel; ++j ) {
                scatterCoinController[i].SetNewStart(true, 500);
            }
        }

        // One tambourine per experience point, capped at 50 in total.
        int popScatterTambourine_temp = getTambourineStock;
        int maxScatterTambourine = 50;
        if( popScatterTambourine_temp > maxScatterTambourine ) {
            popScatterTambourine_temp = maxScatterTambourine;
        }
        for( int j=1; j<=popScatterTambourine_temp; ++j ) {
            Layout_Farm.scatterTambourineController.SetNewStart(true, 500);
        }

    }

    /// <summary>
    /// Handles a return to the app. It clears absencedFlag and queues work through GlobalAction
    /// that settles the time away and rebuilds the table arrays from the new shelf state.
    /// </summary>
    public void OnResume() {
        absencedFlag = false;
		GlobalAction.GameOnResumeDo(()=>{
            Absence();

            // New arrays drop the old data slots, which may still point at items that Absence sold
            // out. They are rebuilt the same way as in Reset.
            itemOnTableObject = new GameObject[itemOnTableCount+1];
            itemOnTableSprite = new SpriteRenderer[itemOnTableCount+1];
            itemOnTableRealData = new ItemSetting.ItemSettingBase[itemOnTableCount+1];

            for( int i=1; i<=itemOnTableCount; ++i ) {
                itemOnTableObject[i] = shopImageTF.Find( "SmallJumpObecjt/Food/Food_" + i ).gameObject;
                itemOnTableSprite[i] = itemOnTableObject[i].GetComponent<SpriteRenderer>();
            }

            for( int i=1; i<=6; ++i ) {
                int itemId = UserData.Farm_GetMainShopShelfItem(i);
                if( itemId == 0 ) {
                    itemOnTableObject[i].SetActive(false);
                    continue;
                }else if( UserData.Farm_GetMainShopShelfStockCount(i) <= 0 ) {
                    itemOnTableObject[i].SetActive(false);
                    continue;
                }else {
                    itemOnTableRealData[i] = ItemSetting.GetRealItemData(itemId);
                    itemOnTableSprite[i].sprite = FallItemController.spriteCache[itemOnTableRealData[i].imageFileName];
                    itemOnTableObject[i].SetActive( true );
                }
            }
            
		});
    }

    /// <summary>
    /// Each waiter 0 to 2 gets an empty three-slot queue, whatever the shop level is.
    /// </summary>
    public static void ResetBuyerLine() {
		comingBuyer = new Dictionary<int, WalkCatController[]>() {
			{ 0, new WalkCatController[3] },
			{ 1, new WalkCatController[3] },
			{ 2, new WalkCatController[3] },
		};
    }


    // すべてウェイターが失敗したらアウト
    public static bool SetBuyer() {
        // True when any table slot still holds sellable data. Slot 0 is always null, so it never
        // counts.
        foreach( var item in itemOnTableRealData ) {
            if( item != null ) return true;
        }
        return false;
    }

    static List<int> BuyableItemLot_temp;
    /// <summary>
    /// Picks a random stocked slot among the six owned by the given waiter and returns its table
    /// index. Example: waiter 1 checks slots 7 to 12. Returns 0 when none is stocked.
    /// </summary>
    static int BuyableItemLot( int waiterNumber )
    {
        // まずは売ることのできる商品の商品番号を探索し配列に格納しておいて
        BuyableItemLot_temp = new List<int>();

        for( int i=1; i<=6; ++i ) {
            if( itemOnTableRealData[i + (waiterNumber*6)] == null ) continue;
            BuyableItemLot_temp.Add( i + (waiterNumber*6) );
        }

        // 0だったら売れるものがありません = 販売失敗ということにしてあるから
        if( BuyableItemLot_temp.Count == 0 ) return 0;

        // 売れる商品リストからランダムに選び番号を返す
        return BuyableItemLot_temp[UnityEngine.Random.Range(0, BuyableItemLot_temp.Count)];
    }


    /// <summary>
    /// Sells up to buyCount of one random item from the waiter's block of slots. It updates stocks
    /// and save data, hides the food and refills it after 1.7 s if stock remains, marks a sold-out
    /// shelf, plays the waiter's bow and scatters five coins plus one tambourine per base
    /// experience point.
    /// </summary>
    public static void BuyItem( int buyCount, int waiterNumber ) {

        // 購入商品配列番号と在庫数が欲しい
        int buyItemNumber = BuyableItemLot(waiterNumber);

        // 0 is the "nothing to sell" result of BuyableItemLot, so nothing is sold or animated.
        if( buyItemNumber == 0 ) return;

        // 在庫以上のストック要求が来てたら在庫数に変更
        if( itemOnTableRealData[buyItemNumber].stock < buyCount ) {
            // Caps the purchase at the stock held in this slot's data. Example: a request for 5
            // with 3 left sells 3.
            buyCount = itemOnTableRealData[buyItemNumber].stock;
        }

        // タンバリン関係
        int getTambourineStock_temp = itemOnTableRealData[buyItemNumber].getTambourineCount * buyCount;
        // The base experience, before the bonus, is also the number of tambourines scattered
        // below.
        getTambourineStock += getTambourineStock_temp;
        //ショップレベルが5になったら効果アップ
        if( realMainShopData.selectedEffective == MainShopSetting.SelectedEffective.ExpUpMini ) {
            // With the ExpUpMini effect, each unit sold has a 1 in 10 chance (Range(0,10) returns
            // 0 to 9) of adding one more experience point.
            for( int i=1; i<=buyCount; ++i ) {
                if( UnityEngine.Random.Range( 0, 10 ) == 0 ) {
                    getTambourineStock += 1;
                }
            }
        }
        // Saved at once, so the stock kept in UserData always matches the static field.
        UserData.Farm_SetMainShopTambourineStock( getTambourineStock );

        // ゴールド
        getGoldStock += (long)(Layout_Farm.farmLevelSetting.mainShopGoldBase * itemOnTableRealData[buyItemNumber].priceMagnification * buyCount);


        // あとはゲームデータの中身を書き換えるだけ
        UserData.Farm_SetMainShopGoldStock( getGoldStock );
        UserData.UpFoodItemCount( itemOnTableRealData[buyItemNumber].id, 0 - buyCount );      // 使えないのは判ってるのだがなんかこえー
        itemOnTableRealData[buyItemNumber].stock -= buyCount;

        // The shelf number here is the table index, so the save data for shelves 1 to 6 only
        // matches sales from waiter 0's slots.
        UserData.Farm_MinusMainShopShelfStockCount( buyItemNumber, buyCount );        

        UserData.UpFoodTotalSellCount( itemOnTableRealData[buyItemNumber].id, buyCount );


        itemOnTableObject[buyItemNumber].SetActive( false );    // とりあえず店の商品モデルを非表示

        // Checked before the slot is reloaded, using the item data as it was at the moment of the
        // sale.
        ItemBonusCheck(itemOnTableRealData[buyItemNumber]);
        
        // Reloads the item's data, since a bonus or the sale itself may have changed its stored
        // settings.
        itemOnTableRealData[buyItemNumber] = ItemSetting.GetRealItemData(itemOnTableRealData[buyItemNumber].id);

        // ここではじめて売り切れ時の処理を行う
        if( UserData.Farm_GetMainShopShelfStockCount(buyItemNumber) <= 0 ) {
            UserData.Farm_SetMainShopShelfItem( buyItemNumber, 0 );    // 棚を空に
            // Setting null keeps BuyableItemLot and SetBuyer from picking this slot until it is
            // loaded again.
            itemOnTableRealData[buyItemNumber] = null;    // ボーナス発見できない条件に一致させておく
            // ItemBonus.GetBonus はコルーチンを使うのでここでは使えない
            ChangeSoldOutPopStatus( buyItemNumber, true );
        }
    
        // Drops any refill still pending from an earlier sale of this slot, so only the newest 1.7
        // s delay applies.
        animator.Cancel( "BuyItemWait" + buyItemNumber );
        if( itemOnTableRealData[buyItemNumber] != null ) {

            // A step with Animation.Empty only waits; its last callback shows the food again once
            // the delay ends.
            animator.Add( "BuyItemWait" + buyItemNumber, 1.7f, 0, 0, 0, L2.Animator.Animation.Empty, null, null, null, () => {
                itemOnTableObject[buyItemNumber].SetActive( true );   // 在庫がある場合は補充を待つ
            });
        }


		WaiterBow(waiterNumber);
        // Five coins per sale, whatever the amount sold.
        scatterCoinController[waiterNumber].SetNewStart( false, 500 );
        scatterCoinController[waiterNumber].SetNewStart( false, 500 );
        scatterCoinController[waiterNumber].SetNewStart( false, 500 );
        scatterCoinController[waiterNumber].SetNewStart( false, 500 );
        scatterCoinController[waiterNumber].SetNewStart( false, 500 );
        for( int i=1; i<=getTambourineStock_temp; ++i ) {
            Layout_Farm.scatterTambourineController.SetNewStart(false, 500);
        }

        // May start the sold-out tutorial or a story event, now that the shelf counts have
        // changed.
        CheckSoldOut();

    }

    /// <summary>
    /// Spreads buyCount units over shelves 1 to 6 in order. Each stocked shelf gives up to its full
    /// stock until the count is used up, and each shelf sold from gets the same stock, animation
    /// and sold-out steps as BuyItem. The balloon-cat shopping flag is set before any sale.
    /// </summary>
    public static void BuyMultipleItem( int buyCount, int waiterNumber ) {

        UserData.Farm_SetBalloonCatShopping(true);

        List<int> salesStock = new List<int>();
        int lineCount = 0;
        // Only the fixed slots 1 to 6 are scanned here; waiterNumber picks the waiter that bows
        // and the coin spawner.
        for( int i=1; i<=6; ++i ) {
            // Stops the whole method once the count is used up.
            if( buyCount <= 0 ) return;

            if( itemOnTableRealData[i] == null ) continue;

            lineCount++;

            // Example: buyCount 7 with shelves holding 3 and 10 sells 3 from the first shelf, then
            // 4 from the second.
            if( itemOnTableRealData[i].stock <= buyCount ) {
                buyCount -= itemOnTableRealData[i].stock;
                salesStock.Add( itemOnTableRealData[i].stock );
            }else {
                salesStock.Add( buyCount );
                buyCount = 0;
            }

            // 計算と
            int getTambourineStock_temp = itemOnTableRealData[i].getTambourineCount * salesStock[lineCount-1];
            getTambourineStock += getTambourineStock_temp;
            //ショップレベルが5になったら効果アップ
            if( realMainShopData.selectedEffective == MainShopSetting.SelectedEffective.ExpUpMini ) {
                for( int j=1; j<=salesStock[lineCount-1]; ++j ) {
                    if( UnityEngine.Random.Range( 0, 10 ) == 0 ) {
                        getTambourineStock += 1;
                    }
                }
            }
            UserData.Farm_SetMainShopTambourineStock( getTambourineStock );
            // 実データ反映といこうか
            getGoldStock += (long)(Layout_Farm.farmLevelSetting.mainShopGoldBase * itemOnTableRealData[i].priceMagnification * salesStock[lineCount-1]);
            UserData.Farm_SetMainShopGoldStock( getGoldStock );
            UserData.UpFoodItemCount( itemOnTableRealData[i].id, 0 - salesStock[lineCount-1] );      // 使えないのは判ってるのだがなんかこえー
            itemOnTableRealData[i].stock -= salesStock[lineCount-1];

            UserData.Farm_MinusMainShopShelfStockCount( i, salesStock[lineCount-1] );        

            UserData.UpFoodTotalSellCount( itemOnTableRealData[i].id, salesStock[lineCount-1] );


            itemOnTableObject[i].SetActive( false );    // とりあえず店の商品モデルを非表示

            ItemBonusCheck(itemOnTableRealData[i]);

            itemOnTableRealData[i] = ItemSetting.GetRealItemData(itemOnTableRealData[i].id);

            // ここではじめて売り切れ時の処理を行う
            if( UserData.Farm_GetMainShopShelfStockCount(i) <= 0 ) {
                UserData.Farm_SetMainShopShelfItem( i, 0 );    // 棚を空に
                itemOnTableRealData[i] = null;    // ボーナス発見できない条件に一致させておく
                // ItemBonus.GetBonus はコルーチンを使うのでここでは使えない
                ChangeSoldOutPopStatus( i, true );
            }
        
            
            animator.Cancel( "BuyItemWait" + i );

            if( itemOnTableRealData[i] != null ) {
                // The lambda needs its own copy, because a C# for-loop has one shared variable and
                // would read i after the loop had moved on.
                int i_copy = i;
                animator.Add( "BuyItemWait" + i, 1.7f, 0, 0, 0, L2.Animator.Animation.Empty, null, null, null, () => {
                    itemOnTableObject[i_copy].SetActive( true );   // 在庫がある場合は補充を待つ
                });
            }

            WaiterBow(waiterNumber);
            scatterCoinController[waiterNumber].SetNewStart( false, 500 );
            scatterCoinController[waiterNumber].SetNewStart( false, 500 );
            scatterCoinController[waiterNumber].SetNewStart( false, 500 );
            scatterCoinController[waiterNumber].SetNewStart( false, 500 );
            scatterCoinController[waiterNumber].SetNewStart( false, 500 );
            for( int j=1; j<=getTambourineStock_temp; ++j ) {
                Layout_Farm.scatterTambourineController.SetNewStart(false, 500);
            }
            CheckSoldOut();
        }


    }

    /// <summary>
    /// Returns the buyer's place in the waiter's queue, with 0 at the front. A buyer not found also
    /// gives 0.
    /// </summary>
    public static int GetLineNumber( WalkCatController buyerWalkCatController, int waiterNumber ) {
        for( int i=0; i<3; ++i ) {
            if( comingBuyer[waiterNumber][i] == buyerWalkCatController ) return i;
        }
        return 0;
    }

    // 購入しないで店を後にする先頭キャラ
    public static void BuyerLeave( int waiterNumber ) {
        // Moves the buyers in slots 1 and 2 forward by one and frees the last slot.
        for( int i=0; i<2; ++i ) {
            comingBuyer[waiterNumber][i] = comingBuyer[waiterNumber][i+1];
        }
        comingBuyer[waiterNumber][2] = null;
    }

    /// <summary>
    /// Handles a tap on the shop image. While a parade runs it only shows a speech bubble. With
    /// gold in stock it pays out gold and experience, checks for a level-up and makes the shop
    /// jump. Otherwise it opens the bonus window or leads to the item selection screen.
    /// </summary>
    void ClickMainShop() {
        // The tap does nothing until stage 1 is cleared or the bottom menu is open.
        if( !UserData.IsClearStage(1) && !UserData.IsBottomMenuOpen() ) return;

        // パレードNow!!
        if( L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/Parade" ).GetComponent<ParadeController>().inited ) {
            TF.Find( "fukidashi" ).gameObject.SetActive( true );
            // Shows the bubble, then hides it again after a 1 second wait task.
            this.AddWaitTask( "fukidashi_wait", 1, () => {} ,() => {
                TF.Find( "fukidashi" ).gameObject.SetActive( false );
            });
            return;
        }

        // Collecting depends on gold only: experience waiting with zero gold stays stored.
        if( getGoldStock > 0 ) {

            UserData.UpGoldCount(getGoldStock);          // 意味わかんないことにならないように上限超える分は切り捨てたのがUserData.UpGoldCountなので
            UserData.UpGoldLogCount( "MainShop", getGoldStock );

            // Only the first spawner carries the gold amount. The other two pass 0 and add just
            // their coin instances and starting points to the flying coins.
            Layout_Farm.flyingCoinController.SetNewCoinsForScatterCoin( getGoldStock, scatterCoinController[0].GetInstances(), scatterCoinFolderTF[0].localPosition + TF.localPosition, 1 );
            Layout_Farm.flyingCoinController.SetNewCoinsForScatterCoin( 0, scatterCoinController[1].GetInstances(), scatterCoinFolderTF[1].localPosition + TF.localPosition, 1 );
            Layout_Farm.flyingCoinController.SetNewCoinsForScatterCoin( 0, scatterCoinController[2].GetInstances(), scatterCoinFolderTF[2].localPosition + TF.localPosition, 1 );

            // Cleared and saved right after the payout, so a second tap cannot pay the same gold
            // twice.
            getGoldStock = 0;
            UserData.Farm_SetMainShopGoldStock( getGoldStock );

            // Up to farm level 43 the experience goes to the normal counter; above that it goes to
            // the blue counter.
            if( UserData.Farm_GetFarmLevel() <= 43 ) {
                UserData.Farm_SetFarmLevelExp( UserData.Farm_GetFarmLevelExp() + getTambourineStock );
            }else {
                UserData.Farm_SetFarmLevelExpBlue( UserData.Farm_GetFarmLevelExp() + getTambourineStock );
            }

            // Its value is read here and by DailyMission, so it is cleared only after both have
            // used it.
            Layout_Farm.scatterTambourineController.HarvestAll( getTambourineStock );
            DailyMission.UpResultIfNeed( "FarmExpCount", string.Empty, getTambourineStock );
            getTambourineStock = 0;
            UserData.Farm_SetMainShopTambourineStock( getTambourineStock );
            
            // Checked after the experience is added, so a level-up opens its popup and reruns
            // Layout_Farm's buyable count check.
            if( FarmSetting.IsFarmLevelUp() ) {

                Popup_FarmLevelUpController.SetPopup();

                L2_LayoutController.GetLayout("Layout_Farm").GetComponent<Layout_Farm>().BuyableCountCheck();
            }
            GlobalLayoutController.UpdateFarmLevelDataAnimation();

            // Jumps from earlier taps are cancelled so a fast tap starts fresh ones.
            animator.Cancel( "SmallJump" );
            animator.Cancel( "BigJump" );

            if( smallJumpObjectTF != null ) {
                // Two steps run one after the other under the same key: a main jump (height 12 for
                // 0.3 s for the small object, 18 for 0.4 s for the big one) and then a small
                // bounce of height 2.
                animator.Add( "SmallJump", 0.3f, 0, 0, 12, L2.Animator.Animation.QuinticJump, () => {}, () => {}, (r) => {
                    smallJumpObjectTF.localPosition = new Vector3( 0, r, 0 );
                }, () => {} );
                animator.Add( "SmallJump", 0.15f, 0, 0, 2, L2.Animator.Animation.QuinticJump, () => {}, () => {}, (r) => {
                    smallJumpObjectTF.localPosition = new Vector3( 0, r, 0 );
                }, () => {} );
            }
            if( bigJumpObjectTF != null ) {
                animator.Add( "BigJump", 0.4f, 0, 0, 18, L2.Animator.Animation.QuinticJump, () => {}, () => {}, (r) => {
                    bigJumpObjectTF.localPosition = new Vector3( 0, r, 0 );
                }, () => {} );
                animator.Add( "BigJump", 0.15f, 0, 0, 2, L2.Animator.Animation.QuinticJump, () => {}, () => {}, (r) => {
                    bigJumpObjectTF.localPosition = new Vector3( 0, r, 0 );
                }, () => {} );
            }

            Sound.PlaySE_ShopHarvest("SE_0007_");

        }else {

            // With the bonus cat showing, the tap opens the bonus window and hides the cat.
            if( ItemBonusCat.isCatEnable ) {
                ItemBonusCat.GO.SetActive( false );
                ItemBonusFullScreenController.SetWindow();
            }else {
                // クリック解禁関係
                if( !UserData.IsTutorialViewed( "Layout_ItemSelect_visitCount_1" ) ) {
                    // Each tap that reaches here marks the next of the three visit-count flags as
                    // viewed, so after three visits all three are set.
                    UserData.SetTutorialViewed( "Layout_ItemSelect_visitCount_1", true );
                }else if( !UserData.IsTutorialViewed( "Layout_ItemSelect_visitCount_2" ) ) {
                    UserData.SetTutorialViewed( "Layout_ItemSelect_visitCount_2", true );
                }else if( !UserData.IsTutorialViewed( "Layout_ItemSelect_visitCount_3" ) ) {
                    UserData.SetTutorialViewed( "Layout_ItemSelect_visitCount_3", true );
                }

                L2_LayoutController.GetLayout("Layout_Farm").Hide("Scroll/Sizer/TutorialFinger/MainShop");
                // Set before the scene changes, for Layout_ItemSelect to read.
                Layout_ItemSelect.firstFoodCount = -1;  // 仕様わかんなくなる
                // The parade state is read again here. When a parade is running, the target scene
                // and layout are stored so the change happens after the parade popup.
                if( !L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/Parade" ).GetComponent<ParadeController>().inited ) {
                    L2.Control.ChangeScene("FarmUIScene","Layout_ItemSelect",false);
                }else {
                    // 文字通りパレード終了後に自動でLayout_ItemSelectに遷移するようにする
                    GlobalLayoutController.goNextScene = "FarmUIScene";
                    GlobalLayoutController.goNextLayout = "Layout_ItemSelect";
                    L2_LayoutController.GetLayout( "Popup_Parade" ).GetComponent<PopupController>().OpenPopup();
                }
            }
        }


    }



    /// <summary>
    /// Plays the bow for one waiter. It stops that waiter's idle sign and any running bow, then
    /// queues five 0.15 s steps under "WaiterAction"+number, each setting one sprite at its start
    /// and another at its end, and ends on frame _3_1.
    /// </summary>
    static void WaiterBow( int waiterNumber ) {    // ちゃんとどの店員かも言わなきゃだめ
		
		// Cancelling the sign first keeps its queued frames from overwriting the bow sprites.
		animator.Cancel( "WaiterSign" + waiterNumber );
		animator.Cancel( "WaiterAction" + waiterNumber );

		// Set at once, so the bow shows even before the first queued step starts.
		waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_2_1"];
		animator.Add( "WaiterAction" + waiterNumber, 0.15f, 0.15f, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_1_2"];
		}, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_1_3"];
		});
		animator.Add( "WaiterAction" + waiterNumber, 0.3f, 0.15f, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_1_4"];
		}, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_1_3"];
		});
		animator.Add( "WaiterAction" + waiterNumber, 0.15f, 0.15f, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_1_2"];
		}, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_1"];
		});
		animator.Add( "WaiterAction" + waiterNumber, 0.15f, 0.15f, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_2"];
		}, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_3"];
		});
		animator.Add( "WaiterAction" + waiterNumber, 0.15f, 0.15f, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_4"];
		}, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_1"];
		});

    }

    /// <summary>
    /// Per-waiter countdown in seconds. The starting values 5, 6 and 7 spread out the waiters'
    /// first signs.
    /// </summary>
    float[] waiterSignWait = new float[] { 5, 6, 7 };   // 三人分の時間をカウント

    /// <summary>
    /// Run every frame from Update, only for the waiters that exist at this level.
    /// </summary>
    void WaiterSignWait() {
        for( int i=0; i<mainShopLevel; ++i ) {
            WaiterSignWait(i);
        }
    }

    void WaiterSignWait( int waiterNumber ) {
        // Takes away this frame's time, so the countdown follows real seconds, not frame count.
        waiterSignWait[waiterNumber] = waiterSignWait[waiterNumber] - Time.deltaTime;      // カウントしてしかる

        if( waiterSignWait[waiterNumber] <= 0 ) {           // しかるのちにチェック
            // The float overload of Random.Range gives the next wait anywhere from 5 to 10
            // seconds.
            waiterSignWait[waiterNumber] = UnityEngine.Random.Range( 5f, 10f );       // リセット
            WaiterSign(waiterNumber);
        }

    }

    /// <summary>
    /// Queues the idle sign: eight 0.2 s frames walking row 2 from column 1 to 4 twice, then a
    /// final 0.2 s step back to _3_1, for 1.8 s in all.
    /// </summary>
    void WaiterSign( int waiterNumber ) {    // 5秒〜10秒おきに１回
        // Skipped while a bow is playing; the countdown has already been reset, so the next try
        // comes 5 to 10 seconds later.
        if( animator.IsAnimaiting( "WaiterAction" + waiterNumber ) ) return;        // 動作中は待たなあかんで
        // 葉と演出
        for( int k=1; k<=2; ++k ) {
            for( int i=1; i<=4; ++i ) {
                // Copied so each queued lambda keeps its own column, not the value left at the end
                // of the loop.
                int i_copy = i;
                animator.Add( "WaiterSign" + waiterNumber, 0.2f, 0, 0, 1, L2.Animator.Animation.Empty, null, () => {
                    waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_2_" + i_copy];
                }, null, null );
            }
        }
		animator.Add( "WaiterSign" + waiterNumber, 0.2f, 0, 0, 1, L2.Animator.Animation.Empty, null, () => {
			waiterImageSprite[waiterNumber].sprite = waiterSpriteCache[realMainShopData.waiterImageFileName + "_3_1"];
		}, null, null );
    }


    // 商品ボーナス
    public static void ItemBonusCheck( ItemSetting.ItemSettingBase realItemData ) {

        // Items whose next bonus number is 0 have no further bonus to check.
        if( realItemData.nextBonusNumber == 0 ) return;     // 次のボーナスへのカウントが0のアイテムは無視しちゃいます

        // A bonus is due once the item's total sales reach nextBonusSellCount.
        if( UserData.GetFoodTotalSellCount(realItemData.id) >= realItemData.nextBonusSellCount ) {
            ItemBonus.GetBonus( realItemData, () => {
                UnityEngine.Debug.Log( realItemData.name + "がボーナス発生" );
                // Once a bonus is granted, fresh item data is loaded and checked again, so one
                // large sale that passes several thresholds earns each bonus in turn.
                ItemSetting.ItemSettingBase newItemData = ItemSetting.GetRealItemData( realItemData.id );
                ItemBonusCheck(newItemData);
            });
        }

    }

    /// <summary>
    /// Sums the stock of every shelf that holds an item. Absence, BuyItem and BuyMultipleItem all
    /// leave an empty shelf's item at 0, so it does not count.
    /// </summary>
    public static int GetShelfItemCount() {
        int count = 0;
        for( int i=1; i<=6; ++i ) {
            int itemId = UserData.Farm_GetMainShopShelfItem(i);
            if( itemId == 0 ) continue;
            count += UserData.Farm_GetMainShopShelfStockCount(i);
        }
        return count;
    }

    /// <summary>
    /// Runs after each sale. It fires the one-time "SalesBonus" story when item 3 has sold 30 in
    /// total and no story or spotlight is showing, then, once the shelves are fully empty, moves
    /// the sold-out tutorial along by one step.
    /// </summary>
    static void CheckSoldOut() {

        if( !UserData.IsTutorialViewed( "omusubi30" ) && UserData.GetFoodTotalSellCount(3) >= 30 && !StoryController.isEnable && !L2_LayoutController.GetLayout( "GlobalLayout" ).Find( "SpotLight" ).activeSelf ) {
            StoryController.SetStoryReady( "SalesBonus", () => {} );
            UserData.SetTutorialViewed("omusubi30", true);
        }

        // The sold-out steps apply only when every shelf is empty.
        if( GetShelfItemCount() != 0 ) return;

        // チュートリアルが０だったら終わり
        if( !UserData.IsTutorialViewed( "ItemSellStart" ) ) return;

        // Goes through steps 1 to 5 and acts on the first one not yet viewed, then stops. The loop
        // also ends if no food is left.
        for( int i=1; i<=5; ++i ) {
            if( UserData.foodCount == 0 ) return;

            if( UserData.IsTutorialViewed( "MainShopSoldOut_" + i ) ) continue;

            // Step 1 marks ItemSellStart and starts the SoldOut tutorial.
            if( i == 1 ) {
                UserData.SetTutorialViewed( "ItemSellStart", true );
                TutorialManager.SetTutorialStart( "SoldOut" );
            }else {
                // Steps 2 to 5 are each marked viewed and post a comment through
                // NiconicoCommentController.
                UserData.SetTutorialViewed( "MainShopSoldOut_" + i, true );
                NiconicoCommentController.SetNewComment( 22 );
            }
            break;
        }
    }

}
