/*
 * Runs one street-stall vendor cat whose stock sells off over real time. Initialize must run
 * first: it reads the stall data into a stock count and a bonus-adjusted sale total, builds the
 * name balloon and crown, and spawns the coloured cat model under a generated "YureObject"
 * transform. Appearnce flies the cat in, while Exist places an already-present cat directly. Sales
 * are derived from Unix time, one item per itemSellCycleSecond since startTime and capped at the
 * stock. A tap pays gold for the cycles since the stored last-click time and advances that time;
 * once everything is sold it records the sales, flies the cat away and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.dornetro.quadQuestDefense;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L3;
using Time = com.dornetro.unityLibraries.L2.LGS.Time;
using Animator = UnityEngine.Animator;

public class StreetStallCatController : L3_MonoBehaviour {
	
	public bool isEnableSell = false;
	/// <summary>
	/// Seconds per item sold; GetSellCount and IsSoldOut both divide elapsed time by it, so with 10
	/// a stock of 6 items sells out after 60 seconds.
	/// </summary>
	private static int itemSellCycleSecond = 10;
	
	public SpriteManager spriteManager;
	
	private Transform masterTF;
	private Transform TF;
	private float appearnceScale = 1.0f;
	private int selfNumber;
	
	private StreetStall.StreetStallCatData streetStallCatData;
	private int[] foodList;
	private int totalFoodCount;
	private long totalSellGold;

	private string catColor;
	
	private GameObject yureObject;
	private Transform yureObjectTF;
	private GameObject streetStallCat;
	private Transform streetStallCatTF;
	
	private Transform shadowTF;
	private SpriteRenderer itemSR;
	/// <summary>
	/// Reads itemSR, which Initialize assigns, so it must not be queried before Initialize.
	/// </summary>
	public bool IsItemOn {
		get {
			return itemSR.gameObject.activeSelf;
		}
	}
	private GameObject soldOutObject;
	
	private Transform scatterCoinFolderTF;
	private ScatterCoinController scatterCoinController;
	private int nowScatterCoinCount;
	
	/// <summary>
	/// Gold paid by the most recent harvest; GetExpAndGold writes it and Click then reads it for
	/// the flying-coin effect.
	/// </summary>
	private long getGold;
	/// <summary>
	/// Stays false until Exist or GoodsOut sets it, and Click clears it, so each tap that pays must
	/// be re-armed by one of those two.
	/// </summary>
	private bool isEnableHarvest;
	[HideInInspector]
	public	bool isEnableLeave =false;

	private GameObject nameBalloonGO;
	private TextMesh nameTM;
	private TextMesh[] nameOutLineTM;
	#region クラウン表示
	private	bool crownFlag = false;
	#endregion クラウン表示
	private float Xposition;
		
	#region // Initialize
	public void Initialize (Vector3 startPosition, string setcolor, int setNumber, StreetStall.StreetStallCatData catData) {
		isEnableLeave = false;
		masterTF = transform;
		selfNumber = setNumber;
		streetStallCatData = catData;
		
		itemSR = masterTF.Find("Item").GetComponent<SpriteRenderer>();
		
		soldOutObject = masterTF.Find("SoldOutPop").gameObject;
		soldOutObject.SetActive(false);
		
		shadowTF = masterTF.Find("Shadow");
		
		#region // FoodList
		// The item ids from itemData, kept only so SetFood can pick a random food sprite.
		foodList = new List<int>(streetStallCatData.itemData.Keys).ToArray();
		#endregion
		
		#region // NameBalloon
		nameBalloonGO = masterTF.Find("NameBalloon").gameObject;
		nameTM = masterTF.Find("NameBalloon/Text").GetComponent<TextMesh>();
		nameOutLineTM = new TextMesh[] {
			masterTF.Find("NameBalloon/Text/Border1").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border2").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border3").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border4").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border5").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border6").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border7").GetComponent<TextMesh>(),
			masterTF.Find("NameBalloon/Text/Border8").GetComponent<TextMesh>(),
		};
		nameBalloonGO.SetActive(false);
		nameTM.text = streetStallCatData.userName;
		// Eight iterations, matching the eight border TextMeshes built just above.
		for (int i = 0; i < 8; i++) {
			nameOutLineTM[i].text = streetStallCatData.userName;
		}
		#endregion
		
		#region クラウン表示
		Transform clownTF = masterTF.Find("Crown");
		clownTF.gameObject.SetActive(false);
		// A non-zero crown status picks the sprite "Crown_" plus that status; the crown stays
		// hidden here and Appearnce shows it at the end when crownFlag is set.
		if(RaidBoss2.GetChampionCrownStatus(string.Empty + streetStallCatData.userId) == 0){
			crownFlag = false;
		} else {
			clownTF.GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("Crown_" + RaidBoss2.GetChampionCrownStatus(string.Empty + streetStallCatData.userId));
			crownFlag = true;
			#region // ネーム位置をずらす
			// Shifts the crown left by 12 for each character of the name, starting from -43; a
			// 5-character name gives x = -43 - 60 = -103.
			clownTF.localPosition = new Vector3(-43 + (streetStallCatData.userName.Length * -12), clownTF.localPosition.y, clownTF.localPosition.z);
			#endregion
		}
		#endregion クラウン表示
		// Stock is the sum of the quantities, and the sale total adds priceMagnification times
		// quantity for each entry, truncated to long entry by entry.
		totalFoodCount = 0;
		foreach(KeyValuePair<int, int> kud in streetStallCatData.itemData) {
			totalFoodCount += kud.Value;
			ItemSetting.ItemSettingBase itemData = ItemSetting.GetRealItemData(kud.Key);
			totalSellGold += (long)(itemData.priceMagnification * kud.Value);
		}
		// Adds the "farmSaleUp" bonus as a percentage and truncates the result: a total of 1000
		// with a bonus of 20 becomes 1000 + 200 = 1200.
		totalSellGold += (long)(totalSellGold * UserData.GetBonusValue("farmSaleUp") / 100f);
		
		SetFood();
		
		// The cat model is parented under this object, so Bound and FlyMove bounce it through
		// yureObject's y while the appear and leave tweens move the model's own localPosition.
		yureObject = new GameObject();
		yureObject.transform.parent = gameObject.transform;
		yureObject.name = "YureObject";
		yureObject.transform.localPosition = new Vector3(0, 0, 0);
		yureObject.transform.localScale = new Vector3(1, 1, 0);
		yureObjectTF = yureObject.transform;
		
		catColor = setcolor;
		streetStallCat = Instantiate(Asset.Load("StreetStallCat"+catColor, typeof(GameObject)) as GameObject) as GameObject;
		streetStallCatTF = streetStallCat.transform;
		// Finds the object created just above by its name.
		TF = this.gameObject.transform.Find("YureObject");
		streetStallCat.transform.parent = TF;
		streetStallCat.transform.localScale = new Vector3(appearnceScale, appearnceScale, appearnceScale);
		streetStallCat.transform.localPosition = startPosition;
		
		scatterCoinController = masterTF.Find("ScatterCoin/ScatterCoinBase").GetComponent<ScatterCoinController>();
		scatterCoinController.Initialize(10);
		scatterCoinFolderTF = masterTF.Find("ScatterCoin");
		
		// Routes taps on the ClickTarget child to Click.
		ClickEvent.SetOnClickEvent(masterTF.Find("ClickTarget"), () => {
			Click();
		});
	}
	
	private void SetFood () {
		// Takes a random id from foodList and looks up its sprite under the key "Food_" + id.
		itemSR.sprite = FallItemController.spriteCache["Food_" + foodList[UnityEngine.Random.Range(0, foodList.Length)]];
		itemSR.gameObject.SetActive(true);
	}
	#endregion
	
	#region // Click
	public void Click () {
		// The bounce plays on every tap, including taps that pay nothing because harvesting is
		// disabled.
		Bound();
		if (!isEnableHarvest) return;
		// Clearing the flag and the collider stops a second tap from paying again before GoodsOut
		// re-arms both.
		isEnableHarvest = false;
		masterTF.Find("ClickTarget").GetComponent<BoxCollider>().enabled = false;
		// 収穫を行う（金額ゲットなど）
		GetExpAndGold();
		Layout_Farm.flyingCoinController.SetNewCoinsForScatterCoin(getGold, scatterCoinController.GetInstances(), scatterCoinFolderTF.localPosition + masterTF.localPosition, 1);
		// GetExpAndGold has already started Leave when the stock is gone; this flag only exposes
		// that state to other code.
		if (IsSoldOut()) {
			isEnableLeave = true;   
		}
	}
	#region // アニメーション制御
	private void Bound () {
		// Cancelling the running "Bound" tasks first makes rapid taps restart the bounce instead
		// of stacking it.
		TaskCancel("Bound");
		Transform itemTF = itemSR.transform;
		// Yure調整
		AddAnimationTask("Bound", 0.5f, 0.0f, 0.0f, 0.0f, 10.0f, L3_Easing.QuinticJump, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		}, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		}, (float number) => {
			yureObjectTF.localPosition = new Vector3(0, number, 0);
			// The food sprite follows the bounce at a fixed offset of (16, -115) from it.
			itemTF.localPosition = new Vector3(16, -115 + number, -1);
		}, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		});
		// Yure調整
		AddAnimationTask("Bound", 0.1f, 0.0f, 0.0f, 0.0f, 2.0f, L3_Easing.QuinticJump, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		}, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		}, (float number) => {
			yureObjectTF.localPosition = new Vector3(0, number, 0);
			itemTF.localPosition = new Vector3(16, -115 + number, -1);
		}, () => {
			// ここには何も入れない！ Clickが瞬間に2回起こるとループしてしまうため
		});
	}
	#endregion
	#region // 経験値とゴールドを収穫
	private void GetExpAndGold () {
		int sellCount = GetSellCount();
		// The tap time is saved after GetSellCount has read the previous one. It moves on only by
		// the cycles just paid, so a partly finished cycle carries over to the next tap.
		int lastClickTime = Math.Max(UserData.GetStreetStallLastClickTime(selfNumber), streetStallCatData.startTime);
		UserData.SetStreetStallLastClickTime(selfNumber, lastClickTime + sellCount * itemSellCycleSecond);
		// The per-item price is divided out first in integer arithmetic. With 1200 gold over 12
		// items, each item pays 100 and 3 cycles pay 300. With 1000 over 12, each item pays 83, so
		// the full stock pays 996.
		getGold = totalSellGold / totalFoodCount * sellCount;
		UserData.UpGoldCount(getGold);
		UserData.UpGoldLogCount("StreetStall", getGold);
		GlobalLayoutController.UpdateFarmLevelDataAnimation();
		// When sold out, every entry's full quantity is added to the sell counts and its item
		// bonus is checked. The item is then hidden and the cat leaves toward (1900, 3000).
		if (IsSoldOut()) {
			//露店で売られた食材の売却数をカウントする
			foreach(KeyValuePair<int, int> kud in streetStallCatData.itemData) {
				UserData.UpFoodTotalSellCount(kud.Key, kud.Value);
				//食材が売却された時の該当Recipeが全て解除済みかどうかの確認
				ItemSetting.ItemSettingBase itemData = ItemSetting.GetRealItemData(kud.Key);
				MainShopController.ItemBonusCheck(itemData);
			}
			
			isEnableSell = false;
			itemSR.gameObject.SetActive(false);
			Leave(new Vector3(1900, 3000, this.transform.localPosition.z));
		}
	}
	
	/// <summary>
	/// Returns how many items sold since the last tap. It is capped by the number sold since the
	/// vendor arrived less those already paid, which is capped at the whole stock, so repeated taps never pay beyond
	/// totalFoodCount.
	/// </summary>
	private int GetSellCount () {
		// Example: startTime 0, now 65, stock 5 and a saved click at 30. Cycles sold is 6, capped
		// to 5. Since the last click, 35 s gives 3 cycles. Unpaid is 5 - 30/10 = 2, so the result
		// is 2.
		int nowTime = Time.GetUnixTime();
		int passSecond = nowTime - streetStallCatData.startTime;
		int remainder = passSecond / itemSellCycleSecond;
		if (remainder > totalFoodCount) {
			remainder = totalFoodCount;
		}
		int saveClickTime = UserData.GetStreetStallLastClickTime(selfNumber);
		if (saveClickTime < streetStallCatData.startTime) {
			saveClickTime = streetStallCatData.startTime;
		}
		int savePassSecond = nowTime - saveClickTime;
		int saveRemainder = savePassSecond / itemSellCycleSecond;
		// Cycles sold less the cycles the saved click time already covers, floored at 0, so time
		// after the stock ran out pays nothing.
		int unpaid = Math.Max(0, remainder - (saveClickTime - streetStallCatData.startTime) / itemSellCycleSecond);
		if (saveRemainder > unpaid) {
			saveRemainder = unpaid;
		}
		return saveRemainder;
	}
	#endregion
	
	public bool IsSoldOut () {
		int nowTime = Time.GetUnixTime();
		int passSecond = nowTime - streetStallCatData.startTime;
		int remainder = passSecond / itemSellCycleSecond;
		// Uses >= so the stall is sold out once the elapsed cycles reach the stock; a stock of 0
		// counts as sold out at once.
		if (remainder >= totalFoodCount) {
			return true;
		}
		return false;
		
	}
	#endregion
	
	#region // 猫の出現
	public void Appearnce () {
		// Puts yureObject at z = -500 during the entrance; the final wait task sets it back to 0.
		yureObjectTF.localPosition = new Vector3(yureObjectTF.localPosition.x, yureObjectTF.localPosition.y, -500f);
		gameObject.SetActive(true);
		itemSR.gameObject.SetActive(false);
		Floating();
		// The shadow starts at zero scale and grows to 60 by 80 once the cat has landed.
		shadowTF.localScale = new Vector3(0, 0, 0);
		
		// Cat_MoveX
		AddAnimationTask("Cat_MoveX", 4.0f, 0.2f, 0.0f, -352, 0.0f, L3_Easing.QuadraticOut, null, null, (float number) => {
			// Cat_MoveX only stores the x value, and the Cat_MoveY update writes both coordinates,
			// so the two tweens move the cat together from (-352, 850) to (0, 0).
			Xposition = number;
		}, null);
		
		// Cat_MoveY
		AddAnimationTask("Cat_MoveY", 4.0f, 0.2f, 0.0f, 850.0f, 0.0f, L3_Easing.QuarticOut, null, null, (float number) => {
			streetStallCatTF.localPosition = new Vector3(Xposition, number, streetStallCatTF.localPosition.z);
		}, () => {
			AddWaitTask("catLanding_wait", 0.3f, ()=> {
			}, () => {
				Landing();
			});
			AddAnimationTask("AppearnceShadow", 0.2f, 0.6f, 0.0f, 0, 1.0f, L3_Easing.Linear, null, null, (float number) => {
				shadowTF.localScale = new Vector3(60 * number, 80 * number, 1 * number);
			}, null);
			
			// After 2.9 s the stall opens: selling is enabled and the item, name balloon and crown
			// appear; harvesting still waits for GoodsOut.
			AddWaitTask("wait", 2.9f, ()=> {
			}, () => {
				yureObjectTF.localPosition = new Vector3(yureObjectTF.localPosition.x, yureObjectTF.localPosition.y, 0f);
				isEnableSell = true;
				itemSR.gameObject.SetActive(true);
				nameBalloonGO.SetActive(true);
				if(crownFlag) masterTF.Find("Crown").gameObject.SetActive(true);
			});
		});
	}
	#endregion
	
	#region // 猫の去り際
	private void Leave ( Vector3 goalposition ) {
		TaskCancel("Bound");
		// Waits a random 0 to 2 s before the leave sequence begins.
		AddWaitTask("Leave", UnityEngine.Random.Range(0f, 2.0f), null, () => {
			Leave_Step0_2(goalposition);
		});
	}
	private void Leave_Step0_2 ( Vector3 goalposition ) {
		TaskCancel("Bound");
		// Moves yureObject back to z = -500 and hides the balloon, crown and sold-out sign before
		// the take-off animation.
		yureObjectTF.localPosition = new Vector3(yureObjectTF.localPosition.x, yureObjectTF.localPosition.y, -500f);
		nameBalloonGO.SetActive(false);
		masterTF.Find("Crown").gameObject.SetActive(false);
		soldOutObject.SetActive(false);
		TakeOff();
		AddWaitTask("Leave_Step0_2", 0.4f, null, () => {
			Leave_Step1_2(goalposition);
		});
	}
	private void Leave_Step1_2 ( Vector3 goalposition ) {
		AddWaitTask("Leave", 1.5f, null, () => {
			Floating2();
		});
		// Raises the cat 230 above its current height while the shadow shrinks to nothing; when
		// the rise ends, Leave_Step2 begins.
		float nowCtY = streetStallCatTF.localPosition.y;
		AddAnimationTask("Cat_Move", 2.2f, 1.3f, 0.0f, nowCtY, streetStallCatTF.localPosition.y + 230.0f, L3_Easing.Linear, null, null, (float number) => {
			streetStallCatTF.localPosition = new Vector3(streetStallCatTF.localPosition.x, number, streetStallCatTF.localPosition.z);
		}, () => {
			Leave_Step2(goalposition);
		});
		AddAnimationTask("ShadowAlpha", 2.0f, 1.3f, 0.0f, 1.0f, 0.0f, L3_Easing.Linear, null, null, (float number) => {
			shadowTF.localScale = new Vector3(60 * number, 80 * number, 1 * number);
		}, null);
	}
	private void Leave_Step2 ( Vector3 goalposition ) {
		// Starts the endless bobbing coroutine, then queues step 3 with a zero wait.
		StartCoroutine(FlyMove());
		AddWaitTask("Leave_Step3", 0f, null, () => {
			Leave_Step3(goalposition);
		});
	}
	private void Leave_Step3 ( Vector3 goalposition ) {
		float nowCtX = streetStallCatTF.localPosition.x;
		// Tweens the model to the goal point, sharing Xposition again as the entrance does;
		// finishing the Y tween destroys the whole object, which also ends the FlyMove coroutine.
		AddAnimationTask("Cat_MoveX", 8.0f, 1.8f, 0.0f, nowCtX, goalposition.x, L3_Easing.QuadraticIn, null, null, (float number) => {
			Xposition = number;
		}, null);
		float nowCtY = streetStallCatTF.localPosition.y;
		AddAnimationTask("Cat_MoveY", 8.0f, 1.8f, 0.0f, nowCtY, goalposition.y, L3_Easing.QuadraticIn, null, null, (float number) => {
			streetStallCatTF.localPosition = new Vector3(Xposition, number, streetStallCatTF.localPosition.z);
		}, () => {
			Destroy(gameObject);
		});
		
	}
	private IEnumerator FlyMove () {
		while (true) {
			float nowPosition = yureObjectTF.localPosition.y;
			// Each frame queues a 30-unit rise and a 30-unit fall on yureObject, both under the
			// name "Cat_Move" and starting from its current y.
			AddAnimationTask("Cat_Move", 1.5f, 0f, 0.0f, nowPosition, yureObjectTF.localPosition.y + 30.0f, L3_Easing.QuinticJump, null, null, (float number) => {
				yureObjectTF.localPosition = new Vector3(yureObjectTF.localPosition.x, number, yureObjectTF.localPosition.z);
			}, () => {
			});
			nowPosition = yureObjectTF.localPosition.y;
			AddAnimationTask("Cat_Move", 1.5f, 0f, 0.0f, nowPosition, yureObjectTF.localPosition.y - 30.0f, L3_Easing.QuinticJump, null, null, (float number) => {
				yureObjectTF.localPosition = new Vector3(yureObjectTF.localPosition.x, number, yureObjectTF.localPosition.z);
			}, () => {
			});
			yield return null;
		}
	}
	#endregion

	
	#region // 現象中の猫の出現
	public void Exist (Vector3 goalposition) {
		// Sets a cat that is already present straight into its open state: selling and harvesting
		// are on, and the collider and name balloon are shown.
		isEnableSell = true;
		isEnableHarvest = true;
		masterTF.Find("ClickTarget").GetComponent<BoxCollider>().enabled = true;
		nameBalloonGO.SetActive(true);
		#region クラウン表示
		Transform clownTF = masterTF.Find("Crown");
		clownTF.gameObject.SetActive(false);
		if(RaidBoss2.GetChampionCrownStatus(string.Empty + streetStallCatData.userId) == 0){
			clownTF.gameObject.SetActive(false);
		} else {
			clownTF.GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("Crown_" + RaidBoss2.GetChampionCrownStatus(string.Empty + streetStallCatData.userId));
			clownTF.gameObject.SetActive(true);
			#region // ネーム位置をずらす
			clownTF.localPosition = new Vector3(-43 + (streetStallCatData.userName.Length * -12), clownTF.localPosition.y, clownTF.localPosition.z);
			#endregion
		}
		#endregion クラウン表示
        // Plays the landing clip starting at normalized time 3.0 instead of 0, then puts the model
        // at the goal position.
        streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_Landing", 0, 3.0f);
		streetStallCatTF.localPosition = goalposition;
		
		// A non-zero count means unpaid sales are waiting, so four coin scatters are started.
		if (GetSellCount() != 0) {
			scatterCoinController.SetNewStart(true, 300);
			scatterCoinController.SetNewStart(true, 300);
			scatterCoinController.SetNewStart(true, 300);
			scatterCoinController.SetNewStart(true, 300);
		}
		
		// Shows either the food item or the sold-out sign, depending on whether the stock has run
		// out.
		itemSR.gameObject.SetActive(!IsSoldOut());
		soldOutObject.SetActive(IsSoldOut());
		
		
	}
	#endregion

	
	#region // Animator制御
	public void Floating ()  {
		streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_Floating");
	}
	
	public void Floating2 ()  {
		streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_Floating2");
	}
	
	public void Landing ()  {
		streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_Landing");
	}
	
	public void GoodsOut () {
		// Re-arms harvesting. While stock remains it replays the goods-out animation from the
		// start and shows a new random food 0.8 s later; otherwise it shows the sold-out sign.
		itemSR.gameObject.SetActive(false);
		isEnableHarvest = true;
		masterTF.Find("ClickTarget").GetComponent<BoxCollider>().enabled = true;
		if (!IsSoldOut()) {
			streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_GoodsOut" ,0 ,0f);
			AddWaitTask("GoodsOut_itemWait", 0.8f, () => {
				
			}, () => {
				SetFood();
			});
		} else {
			soldOutObject.SetActive(true);
		}
		// Starts eight coin scatters with false, whether or not stock remains.
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
		scatterCoinController.SetNewStart(false, 300);
	}
	
	public void TakeOff () {
		streetStallCatTF.Find("Animator").GetComponent<Animator>().Play(catColor + "Cat_TakeOff");
	}
	#endregion
	
}
