/*
 * Runs the farm scene by gathering plant, shop, tree, wild bill, park and rail objects into tables
 * and then keeping a set of self-rescheduling wait-task loops going. Initialize builds these
 * tables from the controllers registered before it runs and from children found under the parent's
 * "Scroll/Sizer" hierarchy. Reset resets the plant controllers, restores train and wild bill state
 * from UserData, and starts the loops. The culling loops turn objects on or off by mapping their
 * position through the sizer scale and scroll offset and testing it against a fixed screen box.
 * Plant and shop tables are static, so the setters, Initialize and the awakers all share one copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FarmManager : com.dornetro.unityLibraries.L2_MonoBehaviour {

    /// <summary>
    /// Seconds that must pass after the last recorded fall before WildBillCheck drops another bill,
    /// which is 30 minutes.
    /// </summary>
    public const int wildBillFallCycleSecond = 1800;

    /// <summary>
    /// Keyed by shop id. Initialize sets this to null, and PositionActive_Shop skips shops while it
    /// is null, so shop culling only works once ShopAwaker.Initialize assigns a new dictionary
    /// after that.
    /// </summary>
    public static Dictionary<string, ShopContoller> shopContoller;
    /// <summary>
    /// Keyed "plantId_plantNumber", so plant "A" number 2 becomes "A_2". This dictionary must exist
    /// before Initialize, which enumerates it.
    /// </summary>
    public static Dictionary<string, PlantController> plantController;

    /// <summary>
    /// Holds one list per road number from 0 to 18, created in Initialize. A road number outside
    /// that range has no entry, and indexing it throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, List<ShopContoller>> shopListOnRoad;

    /// <summary>
    /// Maps plant id to harvest group to the plants in that group. Initialize fills it only from
    /// plants whose harvestGroup is not 0.
    /// </summary>
    private static Dictionary<string, Dictionary<int, List<PlantController>>> plantHarvestGrounpList;

    //ハーベストグループを登録 とりあえずはInitializeの時処理することにする

    private bool _enableTimeProgress;

    private Dictionary<int, WildBillContorller> wildBillContorller;

    private Dictionary<string, GameObject> treeObject;

    private static PropertySetting.RealPropertyData realPropertyData_temp;

    private List<int> WildBillFall_temp;

    private static PlantController[] harvestTarget;

    /// <summary>
    /// Scratch values that every IsInScreen call overwrites; they carry nothing between calls.
    /// </summary>
    private static Vector3 screenPosition;
    private static float asobiByScale;

    private Vector2 PositionActive_Tree_temp;

    private Transform[] positionActiveParkTF;
    private GameObject[] positionActiveParkGO;

    private Transform[] positionActiveRailTF;
    private GameObject[] positionActiveRailGO;

    /// <summary>
    /// Keyed by the plant number as a string, so 5 becomes "5". These tables are created when the
    /// class loads, so they exist before any Initialize call.
    /// </summary>
    private static Dictionary<string, BigPlantController> bigPlantController = new Dictionary<string, BigPlantController>();
    private static Dictionary<string, SuperBigPlantController> superBigPlantController = new Dictionary<string, SuperBigPlantController>();

    public static void SetShopContoller(string shopId, ShopContoller setShopContoller) { shopContoller[shopId] = setShopContoller; }
    public static void SetPlantContoller(string plantId, int plantNumber, PlantController setPlantContoller) { plantController[plantId + "_" + plantNumber] = setPlantContoller; }
    public static void SetBigPlantContoller(int plantNumber, BigPlantController setBigPlantContoller) { bigPlantController["" + plantNumber] = setBigPlantContoller; }
    public static void SetSuperBigPlantContoller(int plantNumber, SuperBigPlantController setSuperBigPlantContoller) { superBigPlantController["" + plantNumber] = setSuperBigPlantContoller; }

    public static ShopContoller[] GetShopContollerListByRoadId(int roadId) { return shopListOnRoad[roadId].ToArray(); }
    private static PlantController[] GetPlantHarvestGrounpList(string plantId, int harvestGroupId) { return plantHarvestGrounpList[plantId][harvestGroupId].ToArray(); }

    public bool enableTimeProgress { get { return _enableTimeProgress; } }

    /// <summary>
    /// Must run after the plants are registered, because it enumerates plantController and calls
    /// Initialize on every plant, big plant and super big plant controller. Reset depends on the
    /// wild bill table and the park and rail arrays built here.
    /// </summary>
    public void Initialize() {
        shopListOnRoad = new Dictionary<int, List<ShopContoller>>() {
            {0,new List<ShopContoller>()},{1,new List<ShopContoller>()},{2,new List<ShopContoller>()},{3,new List<ShopContoller>()},{4,new List<ShopContoller>()},
            {5,new List<ShopContoller>()},{6,new List<ShopContoller>()},{7,new List<ShopContoller>()},{8,new List<ShopContoller>()},{9,new List<ShopContoller>()},
            {10,new List<ShopContoller>()},{11,new List<ShopContoller>()},{12,new List<ShopContoller>()},{13,new List<ShopContoller>()},{14,new List<ShopContoller>()},
            {15,new List<ShopContoller>()},{16,new List<ShopContoller>()},{17,new List<ShopContoller>()},{18,new List<ShopContoller>()},
        };

        shopContoller = null;

        plantHarvestGrounpList = new Dictionary<string, Dictionary<int, List<PlantController>>>();

        foreach (KeyValuePair<string, PlantController> plantController_From_Dictionary in plantController) {
            // Group 0 means the plant is ungrouped. Such plants are still initialized, but
            // HarvestPlantByHarverstGroup can never reach them.
            if (plantController_From_Dictionary.Value.realPlantData.harvestGroup != 0) {
                if (!plantHarvestGrounpList.ContainsKey(plantController_From_Dictionary.Value.plantId)) { plantHarvestGrounpList[plantController_From_Dictionary.Value.plantId] = new Dictionary<int, List<PlantController>>(); }
                if (!plantHarvestGrounpList[plantController_From_Dictionary.Value.plantId].ContainsKey(plantController_From_Dictionary.Value.realPlantData.harvestGroup)) { plantHarvestGrounpList[plantController_From_Dictionary.Value.plantId][plantController_From_Dictionary.Value.realPlantData.harvestGroup] = new List<PlantController>(); }
                plantHarvestGrounpList[plantController_From_Dictionary.Value.plantId][plantController_From_Dictionary.Value.realPlantData.harvestGroup].Add(plantController_From_Dictionary.Value);
            }

            plantController_From_Dictionary.Value.Initialize();
        }

        foreach (KeyValuePair<string, BigPlantController> bigPlantController_From_Dictionary in bigPlantController) { bigPlantController_From_Dictionary.Value.Initialize(); }
        foreach (KeyValuePair<string, SuperBigPlantController> superBigPlantController_From_Dictionary in superBigPlantController) { superBigPlantController_From_Dictionary.Value.Initialize(); }

        treeObject = new Dictionary<string, GameObject>();
        // Tree children are keyed by their GameObject name. PositionActive_Tree looks up fixed
        // names, so a missing or renamed child throws KeyNotFoundException there.
        Transform treeTF = transform.parent.Find("Scroll/Sizer/Ground/Tree");
        for (int i = 0; i < treeTF.childCount; i++) {
            Transform child = treeTF.GetChild(i);
            treeObject[child.name] = child.gameObject;
        }

        wildBillContorller = new Dictionary<int, WildBillContorller>();
        Transform wildBillsTF = transform.parent.Find("Scroll/Sizer/WildBills");
        // Expects children named "WildBill_1" to "WildBill_12". Each controller gets the same
        // 1-based number that UserData.Farm_GetWildBillStatus uses.
        for (int i = 1; i <= 12; i++) {
            wildBillContorller[i] = wildBillsTF.Find("WildBill_" + i).GetComponent<WildBillContorller>();
            wildBillContorller[i].selfNumber = i;
        }

        // Park and rail transforms and their GameObjects are cached in parallel arrays sharing one
        // index, so the culling passes need no Find calls.
        int positionActiveParkTFLen = transform.parent.Find("Scroll/Sizer/Ground/Park").childCount;
        positionActiveParkTF = new Transform[positionActiveParkTFLen];
        positionActiveParkGO = new GameObject[positionActiveParkTFLen];
        for (int i = 0; i < positionActiveParkTFLen; i++) {
            positionActiveParkTF[i] = transform.parent.Find("Scroll/Sizer/Ground/Park").GetChild(i);
            positionActiveParkGO[i] = positionActiveParkTF[i].gameObject;
        }

        int positionActiveRailTFLen = transform.parent.Find("Scroll/Sizer/Ground/Rail").childCount;
        positionActiveRailTF = new Transform[positionActiveRailTFLen];
        positionActiveRailGO = new GameObject[positionActiveRailTFLen];
        for (int i = 0; i < positionActiveRailTFLen; i++) {
            positionActiveRailTF[i] = transform.parent.Find("Scroll/Sizer/Ground/Rail").GetChild(i);
            positionActiveRailGO[i] = positionActiveRailTF[i].gameObject;
        }
    }

    /// <summary>
    /// Expects Initialize to have run already, since it uses the wild bill table and the cached
    /// park and rail arrays. TaskAllClear runs before the polling loops below are started again.
    /// </summary>
    public void Reset() {
        TaskAllClear();
        _enableTimeProgress = true;

        foreach (KeyValuePair<string, PlantController> plantController_From_Dictionary in plantController) { plantController_From_Dictionary.Value.Reset(); }
        foreach (KeyValuePair<string, BigPlantController> bigPlantController_From_Dictionary in bigPlantController) { bigPlantController_From_Dictionary.Value.Reset(); }
        foreach (KeyValuePair<string, SuperBigPlantController> superBigPlantController_From_Dictionary in superBigPlantController) { superBigPlantController_From_Dictionary.Value.Reset(); }

        // At station level 0 the train is left alone. A train saved as in the field is restored
        // directly. Otherwise the half start is used only once 300 seconds have passed since the
        // restart time: a restart time of 1000 means from 1300 on. Before that point, TrainCheck
        // calls TrainCome later.
        if (UserData.Farm_GetStationLevel() != 0) {
            if (UserData.Farm_IsTrainInField()) {
                Layout_Farm.trainController.TrainInField();
            } else if (com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() >= UserData.Farm_GetTrainRestartTime() + 300) {
                Layout_Farm.trainController.TrainComeHalfStart();
            }
        }

        for (int i = 1; i <= 12; i++) {
            wildBillContorller[i].SetOnField(UserData.Farm_GetWildBillStatus(i));
        }

        // Each of these calls does one pass now and queues its own next run.
        PositionActive_Shop();
        PositionActive_WildBill();
        PositionActive_Tree();
        PositionActive_Park();
        PositionActive_Rail();
        WildBillCheck();
        TrainCheck();
    }

    /// <summary>
    /// Returns before queuing another check when the station level is 0, so the loop stays stopped
    /// until the next Reset. Otherwise it queues itself every 5 seconds. It calls TrainCome only
    /// when the train is stopped and 300 seconds have passed since the restart time.
    /// </summary>
    private void TrainCheck() {
        if (StationController.stationLevel == 0) { return; }

        this.AddWaitTask("TrainCheck_wait", 5f, ()=>{}, ()=>{ this.TrainCheck(); });

        if (Layout_Farm.trainController.moveStatus != TrainController.MoveStatus.Stop) { return; }

        if (com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() >= UserData.Farm_GetTrainRestartTime() + 300) {
            Layout_Farm.trainController.TrainCome();
        }
    }

    /// <summary>
    /// Polls every 5 seconds. At most one bill falls per check, however long the gap has been. The
    /// timestamp is then set to now even if WildBillFall found no free slot, so the next fall comes
    /// 1800 seconds later.
    /// </summary>
    private void WildBillCheck() {
        this.AddWaitTask("WildBillCheck_wait", 5f, ()=>{}, ()=>{ this.WildBillCheck(); });

        if (com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime() < UserData.Farm_GetLastBillFallUnixTime() + wildBillFallCycleSecond) { return; }

        WildBillFall();
        UserData.Farm_SetLastBillFallUnixTime(com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime());
    }

    /// <summary>
    /// Picks a random slot whose saved status is 0. When all 12 slots are taken, nothing changes.
    /// </summary>
    public void WildBillFall() {
        WildBillFall_temp = new List<int>();
        for (int i = 1; i <= 12; i++) {
            if (UserData.Farm_GetWildBillStatus(i) == 0) { WildBillFall_temp.Add(i); }
        }

        if (WildBillFall_temp.Count == 0) { return; }

        int target = WildBillFall_temp[UnityEngine.Random.Range(0, WildBillFall_temp.Count)];
        // Random.Range with ints excludes the upper bound, so lottery runs from 0 to 398. Values
        // 0–2 give status 3 (3 in 399), 3–242 give status 2 (240 in 399) and 243–398 give status 1
        // (156 in 399).
        int lottery = UnityEngine.Random.Range(0, 399);
        if (lottery < 3) {
            wildBillContorller[target].SetOnField(3);
            UserData.Farm_SetWildBillStatus(target, 3);
        } else if (lottery < 243) {
            wildBillContorller[target].SetOnField(2);
            UserData.Farm_SetWildBillStatus(target, 2);
        } else {
            wildBillContorller[target].SetOnField(1);
            UserData.Farm_SetWildBillStatus(target, 1);
        }
    }

    /// <summary>
    /// Copies the group into an array before harvesting. A plantId or group that Initialize did not
    /// register, including group 0, throws KeyNotFoundException.
    /// </summary>
    public static void HarvestPlantByHarverstGroup(string plantId, int harvestGroup) {
        harvestTarget = plantHarvestGrounpList[plantId][harvestGroup].ToArray();
        foreach (PlantController plant in harvestTarget) { plant.Harvest(); }
    }

    /// <summary>
    /// Depth grows with y: y = 200 with zGap 0 gives z = 20, so objects higher on the ground get a
    /// larger z than those below them.
    /// </summary>
    public static Vector3 GetRealPosition(float x, float y, float zGap = 0f) {
        return new Vector3(x, y, ((y) * 0.1f) + zGap);
    }

    /// <summary>
    /// Uses the same depth rule shifted 10 lower, so y = 200 gives z = 10.
    /// </summary>
    public static Vector3 GetRealBalloonPosition(float x, float y, float zGap = 0f) {
        return new Vector3(x, y, ((y) * 0.1f) + zGap - 10f);
    }

    /// <summary>
    /// Ignores y for depth; z is always -1000 plus zGap.
    /// </summary>
    public static Vector3 GetRealBalloonFlyingPosition(float x, float y, float zGap = 0f) {
        return new Vector3(x, y, -1000f + zGap);
    }

    /// <summary>
    /// Converts sizer-local coordinates into the space IsInScreen tests by scaling first and then
    /// adding the scroll offset. For example, x = 100 with scale 0.5 and scroll x = -30 gives 20.
    /// </summary>
    public static Vector3 GetScreenPosition(float x, float y) {
        x *= Layout_Farm.sizerTF.localScale.x;
        y *= Layout_Farm.sizerTF.localScale.y;

        x += Layout_Farm.scrollTF.localPosition.x;
        y += Layout_Farm.scrollTF.localPosition.y;

        return new Vector3(x, y);
    }

    /// <summary>
    /// The visible box is ±700 by ±500 around the origin, widened on every side by targetScale ×
    /// 200. With targetScale 0.5 the x range becomes -800 to 800. Callers pass 0.1 for shops, 0.5
    /// for wild bills and parks, and 1 for rails.
    /// </summary>
    public static bool IsInScreen(float x, float y, float targetScale = 0f) {
        screenPosition = FarmManager.GetScreenPosition(x, y);
        asobiByScale = targetScale * 200f;
        if ((screenPosition.x > 700f + asobiByScale) || (screenPosition.x < -700f - asobiByScale)) { return false; }
        if ((screenPosition.y > 500f + asobiByScale) || (screenPosition.y < -500f - asobiByScale)) { return false; }

        return true;
    }

    /// <summary>
    /// Shops with viewEnable false keep whatever active state they already have. Each pass queues
    /// the next after a random 0.2–0.25 seconds, like the other PositionActive methods.
    /// </summary>
    private void PositionActive_Shop() {
        if (shopContoller != null) {
            foreach (KeyValuePair<string, ShopContoller> shopContoller_From_Dictionary in shopContoller) {
                if (!shopContoller_From_Dictionary.Value.viewEnable) { continue; }
                shopContoller_From_Dictionary.Value.GO.SetActive(IsInScreen(shopContoller_From_Dictionary.Value.TF.localPosition.x, shopContoller_From_Dictionary.Value.TF.localPosition.y, 0.1f));
            }
        }

        this.AddWaitTask("PositionActive_Shop_wait", UnityEngine.Random.Range(0.2f, 0.25f), ()=>{}, ()=>{ this.PositionActive_Shop(); });
    }

    private void PositionActive_WildBill() {
        foreach (KeyValuePair<int, WildBillContorller> wildBillContorller_From_Dictionary in wildBillContorller) {
            // Bills that are not enabled are skipped, so their active state is left unchanged.
            if (!wildBillContorller_From_Dictionary.Value.isEnbable) { continue; }
            wildBillContorller_From_Dictionary.Value.GO.SetActive(IsInScreen(wildBillContorller_From_Dictionary.Value.TF.localPosition.x, wildBillContorller_From_Dictionary.Value.TF.localPosition.y, 0.5f));
        }

        this.AddWaitTask("PositionActive_WildBill_wait", UnityEngine.Random.Range(0.2f, 0.25f), ()=>{}, ()=>{ this.PositionActive_WildBill(); });
    }

    //木
    private void PositionActive_Tree() {
        // Finds the sizer-space point that sits at the screen origin by inverting
        // GetScreenPosition for (0, 0). For example, scroll x = -400 with scale 0.5 gives x = 800.
        PositionActive_Tree_temp = new Vector2((0f - Layout_Farm.scrollTF.localPosition.x) / Layout_Farm.sizerTF.localScale.x, (0f - Layout_Farm.scrollTF.localPosition.y) / Layout_Farm.sizerTF.localScale.y);

        // Each listed tree is shown only while that point lies in its hard-coded region. Trees
        // with other names are never toggled here.
        if (PositionActive_Tree_temp.y > 800f) { treeObject["1"].SetActive(true); } else { treeObject["1"].SetActive(false); }
        if ((PositionActive_Tree_temp.x > 200f) && (PositionActive_Tree_temp.y > -100f)) { treeObject["2"].SetActive(true); } else { treeObject["2"].SetActive(false); }

        if ((PositionActive_Tree_temp.x < 300f) && (PositionActive_Tree_temp.y > 400f)) { treeObject["6"].SetActive(true); } else { treeObject["6"].SetActive(false); }
        if ((PositionActive_Tree_temp.x < 1100f) && (PositionActive_Tree_temp.y > -30f)) { treeObject["7"].SetActive(true); } else { treeObject["7"].SetActive(false); }
        if ((PositionActive_Tree_temp.x < 600f) && (PositionActive_Tree_temp.y > -1400f)) { treeObject["10"].SetActive(true); } else { treeObject["10"].SetActive(false); }

        if (PositionActive_Tree_temp.x > -300f) { treeObject["9"].SetActive(true); } else { treeObject["9"].SetActive(false); }
        if (PositionActive_Tree_temp.y < 1000f) { treeObject["11"].SetActive(true); } else { treeObject["11"].SetActive(false); }
        if ((PositionActive_Tree_temp.x > -1500f) && (PositionActive_Tree_temp.y < -100f)) { treeObject["12"].SetActive(true); } else { treeObject["12"].SetActive(false); }

        this.AddWaitTask("PositionActive_Tree_wait", UnityEngine.Random.Range(0.2f, 0.25f), ()=>{}, ()=>{ this.PositionActive_Tree(); });
    }

    private void PositionActive_Park() {
        int len = positionActiveParkTF.Length;
        for (int i = 0; i < len; i++) {
            positionActiveParkGO[i].SetActive(IsInScreen(positionActiveParkTF[i].localPosition.x, positionActiveParkTF[i].localPosition.y, 0.5f));
        }

        this.AddWaitTask("PositionActive_Park_wait", UnityEngine.Random.Range(0.2f, 0.25f), ()=>{}, ()=>{ this.PositionActive_Park(); });
    }

    private void PositionActive_Rail() {
        int len = positionActiveRailTF.Length;
        for (int i = 0; i < len; i++) {
            positionActiveRailGO[i].SetActive(IsInScreen(positionActiveRailTF[i].localPosition.x, positionActiveRailTF[i].localPosition.y, 1f));
        }

        this.AddWaitTask("PositionActive_Rail_wait", UnityEngine.Random.Range(0.2f, 0.25f), ()=>{}, ()=>{ this.PositionActive_Rail(); });
    }
}
