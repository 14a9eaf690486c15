/*
 * Manages up to four street-stall cats in numbered slots with fixed positions, plus a reception
 * cat that opens stall selection. Initialize stores this instance in self, spawns the reception
 * cat, clones the stall template for each cat already in StreetStall.nowCats and wires the stall
 * tap to Click. It returns early when BigBalloon is disabled, without creating the slot table. New
 * cats arrive through SetNewCat after a random delay. Walking cats use GetStreetStallForWalkCat,
 * IsEnableCatComming, WalkCatComming, WalkCatLeave and BuyByWalkCat to find a slot, reserve it and
 * buy.
 */
using UnityEngine;
using System.Collections.Generic; //Dictionary用
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class StreetStallManager : L3_MonoBehaviour {
	static StreetStallManager self = null;
	/// <summary>
	/// Maps slot number 1–4 to its cat; IsEnableCatComming and BuyByWalkCat expect Initialize to
	/// have created it.
	/// </summary>
	static Dictionary<int,StreetStallCatController> streetStallCatController = null;
	static Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>(){
		{1, new Vector3(0f, 1255f, 110f)},
		{2, new Vector3(150f, 1323.75f, 120f)},
		{3, new Vector3(300f, 1392.5f, 135f)},
		{4, new Vector3(450f, 1461.25f, 150f)}
	};
	/// <summary>
	/// Set by WalkCatComming and cleared by WalkCatLeave; while a flag is set, IsEnableCatComming
	/// refuses that slot.
	/// </summary>
	static Dictionary<int,bool> isWalkCatComming = new Dictionary<int,bool>(){
		{1, false},
		{2, false},
		{3, false},
		{4, false},
	};
	Transform TF;
	static GameObject receptionCat = null;
	static GameObject baseGO = null;
	static Transform parentTF = null;
	public static bool needFirstStreetStallStory = false;
	
	public void Initialize() {
		self = this;
		if(!BigBalloon.IsEnable()) {
			transform.Find("StreetStallCatBase").gameObject.SetActive(false);
			return;
		}

		// The tutorial finger shows only after the balloon departure tutorial was viewed and
		// before the first stall tutorial.
		if(UserData.IsTutorialViewed("BalloonDepartureUIViewd") && !UserData.IsTutorialViewed("FirstStreetStall")) {

			#pragma warning disable CS0618
			Layout_Farm.self.Find("Scroll/Sizer/TutorialFinger/ReceptionCat").SetActive(true);
			#pragma warning restore CS0618
		}

		TF = transform;

		receptionCat = Instantiate(L2.Asset.Load("ReceptionCat", typeof(GameObject)) as GameObject) as GameObject;

		receptionCat.transform.parent = TF;
		receptionCat.transform.localScale = new Vector3(1f, 1f, 1f);
		receptionCat.transform.localPosition = new Vector3(-40f, 1000f, 100f);

		Transform clickTF = receptionCat.transform.Find("ClickTarget");
		ClickEvent.SetOnClickEvent(clickTF, new System.Action(()=>{

			L2.Sound.PlaySEAutoChannel(L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);

			// When the parade controller is inited, the selection download is deferred to
			// goNextAction and the parade popup opens first.
			if(!L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>().inited) {
				StreetStall.DownLoadStreetStallCatList(()=>{
					Layout_SelectStall.View();
				});
			} else {
				GlobalLayoutController.goNextAction = ()=>{
					StreetStall.DownLoadStreetStallCatList(()=>{
						Layout_SelectStall.View();
					});
				};
				L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
			}
		}));

		streetStallCatController = new Dictionary<int, StreetStallCatController>();
		
		baseGO = TF.Find("StreetStallCatBase").gameObject;
		parentTF = TF.Find("StreetStallCatParent");
		

		// Restored cats use directFlag true and are cloned while the template is still active,
		// before the end of this method hides it.
		for(int i = 1; i <= 4; i++) {
			if(StreetStall.nowCats.ContainsKey(i)) {
				SetCat(StreetStall.nowCats[i], i, true);
			}
		}

		ClickEvent.SetOnClickEvent(TF.Find("ClickTarget"), new System.Action(()=>{
			
			Sound.PlaySE_ShopHarvest("SE_0007_");

			Click();
		}));

		baseGO.SetActive(false);
	}
	void Click() {
		foreach (var item in streetStallCatController) {
			item.Value.Click();
		}
		// Sold-out cats that are allowed to leave are marked in UserData; the LeaveStreetStallCat
		// callback then lists the slots to drop from both tables.
		foreach (var item in streetStallCatController) {
			if(item.Value.IsSoldOut() && item.Value.isEnableLeave) {
				UserData.SetStreetStallLeaveWait(item.Key);
			}
		}

		StreetStall.LeaveStreetStallCat((int[] result)=>{
			foreach (var item in result) {
				streetStallCatController.Remove(item);
				StreetStall.nowCats.Remove(item);
			}
			SetReceptionCat();
		});
	}
	public static void SetNewCat(StreetStall.StreetStallCatData catData) {
		catData.startTime = L2.LGS.Time.GetUnixTime();
		// The random suffix keeps simultaneous arrivals from usually sharing a task name; the cat
		// is placed 1–2 s later.
		self.AddWaitTask("SetNewCat_wait" + UnityEngine.Random.Range(0, 10000), UnityEngine.Random.Range(1.0f, 2.0f), ()=>{
			//ダミー
		}, ()=>{
			SetNewCat_Step2(catData);
		});
	}
	public static void SetNewCat_Step2(StreetStall.StreetStallCatData catData) {
		// Takes the lowest free slot; when all four are taken, the cat is not placed.
		for (int i = 1; i <= 4; i++) {
			if(!streetStallCatController.ContainsKey(i)) {
				SetCat(catData, i, false);
				break;
			}
		}
		SetReceptionCat();
		if(needFirstStreetStallStory) {
			needFirstStreetStallStory = false;

			#pragma warning disable CS0618
			Layout_Farm.self.Find("Scroll/Sizer/TutorialFinger/ReceptionCat").SetActive(false);
			Layout_Farm.self.AddWaitTask("wait", 5f, ()=>{
				//なにもしない
			}, ()=>{
				StoryController.SetStoryReady("BalloonTutorial3", ()=>{
				});
			});
			#pragma warning restore CS0618
		}
	}
	public static void LeaveCat(int catNumber, System.Action successAction) {
	}

	public static Dictionary<int,Vector2> GetStreetStallForWalkCat(int requestNumber) {
		if(streetStallCatController == null) {
			return new Dictionary<int, Vector2>();
		}
		if(streetStallCatController.Count == 0) {
			return new Dictionary<int, Vector2>();
		}
		if(requestNumber != 0) {
			if(!streetStallCatController.ContainsKey(requestNumber)) {
				return new Dictionary<int, Vector2>();
			}
			// The returned point is the slot position offset by (60, -185), e.g. slot 2 gives
			// (210, 1138.75).
			return new Dictionary<int, Vector2>(){{requestNumber, new Vector2(positions[requestNumber].x + 60, positions[requestNumber].y - 185)}};
		} else {


			// A requestNumber of 0 picks any occupied slot at random.
			keyList = new List<int>();
			foreach(KeyValuePair<int, StreetStallCatController> item in streetStallCatController){
				keyList.Add(item.Key);
			}
			var key = keyList[UnityEngine.Random.Range(0, keyList.Count)];


			return new Dictionary<int, Vector2>(){{key, new Vector2(positions[key].x + 60, positions[key].y - 185)}};
		}	
	}
	static List<int> keyList = null;
	public static void BuyByWalkCat(int catNumber) {
		streetStallCatController[catNumber].GoodsOut();
	}
	public static bool IsEnableCatComming(int catNumber) {
		if(!streetStallCatController.ContainsKey(catNumber)) {
			return false;
		}
		if(!streetStallCatController[catNumber].isEnableSell) {
			return false;
		}
		// A sold-out stall still accepts a walking cat while IsItemOn is true.
		if(streetStallCatController[catNumber].IsSoldOut() && !streetStallCatController[catNumber].IsItemOn) {
			return false;
		}
		return !isWalkCatComming[catNumber];
	}
	public static void WalkCatComming(int catNumber) {
		isWalkCatComming[catNumber] = true;
	}
	public static void WalkCatLeave(int catNumber) {
		isWalkCatComming[catNumber] = false;
	}
	
	static void SetCat(StreetStall.StreetStallCatData catData, int i, bool directFlag) {
		GameObject GO = Instantiate(baseGO) as GameObject;
		GO.name = string.Empty + UnityEngine.Random.Range(0, 1000);
		GO.transform.parent = parentTF;
		GO.transform.localScale = new Vector3(1, 1, 1);
		GO.transform.localPosition = positions[i];

		// Assigning the slot replaces any controller already stored for it.
		streetStallCatController[i] = GO.GetComponent<StreetStallCatController>();
		streetStallCatController[i].Initialize(positions[i], catData.color, i, catData);
		// directFlag true calls Exist; false plays Appearnce and sends a walking cat to slot i.
		if(directFlag) {
			streetStallCatController[i].Exist(new Vector3(0, 0, 0));
		} else {
			streetStallCatController[i].Appearnce();
			WalkCatController.DashToStreetStallRandomCat(i);
		}
		SetReceptionCat();

	}
	public static void SetReceptionCat () {
		receptionCat.SetActive(true);
	}
}
