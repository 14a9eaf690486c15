/*
 * Runs a harvestable tree that ripens 14400 seconds after a start time saved in UserData. Awake
 * hides the six apples and checks once, and Update then rechecks once per second until the tree is
 * ripe. Being ripe shows the apples and hides the remaining-time display. A click while unripe
 * shows the time left. A click while ripe pays gold, bursts coins, fades the apples and saves the
 * current time as the new start, so polling resumes.
 */
using UnityEngine;
using System.Collections;

public class ParkTreeController : MonoBehaviour {

    public const int grouUpTimeSecond = 4 * 60 * 60;//4時間 = 4 * 60分 * 60秒 = 14400秒

    private const int flyingCoinCount = 120;
    public const long getGold = 1000L;

    /// <summary>
    /// Countdown in seconds until the next GrowCheck from Update.
    /// </summary>
    private float grouCheckWait = 1;

    private Transform TF;
    private GameObject[] appleGO;
    private SpriteRenderer[] appleSR;
    
    private GameObject face1GO;
    private GameObject face2GO;

    private bool isGrouUp;
    private RestTimeController restTimeController;

    public void Awake() {
        TF = this.transform;
        appleGO = new GameObject[6];
        appleSR = new SpriteRenderer[6];

        for (int i = 0; i < 6; i++) {
            appleGO[i] = TF.Find("Apple_" + (i+1)).gameObject;
            appleSR[i] = appleGO[i].GetComponent<SpriteRenderer>();
            appleGO[i].SetActive(false);
        }

        face1GO = TF.Find("Face1").gameObject;
        face2GO = TF.Find("Face2").gameObject;
        face1GO.SetActive(true);
        face2GO.SetActive(false);

        isGrouUp = false;
        restTimeController = TF.Find("RestTime/RestTime").GetComponent<RestTimeController>();

        // Checks immediately so a tree that is already ripe shows its apples on the first frame
        // instead of one second later.
        GrowCheck();
    }

    public void Update() {
        if (isGrouUp) {
            return;
        }

        grouCheckWait -= Time.deltaTime;

        if(grouCheckWait > 0) {
            return;
        }

        // The countdown is reset before checking, so GrowCheck runs at most once per second until
        // the tree ripens.
        grouCheckWait = 1;

        GrowCheck();
    }

    private void GrowCheck() {

        // Nothing is decided until the library time source reports IsChecked; until then the tree
        // stays unripe and polling continues.
        if (!com.dornetro.unityLibraries.L2.LGS.Time.IsChecked) {
            return;
 
        }

        // Ripe once start + 14400 is at or before now. With a start of 1,000,000 the tree ripens
        // when GetUnixTime reaches 1,014,400.
        if(UserData.Farm_GetParkTreeGrowStartTime() + grouUpTimeSecond > com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()) {
            return;
        }

        if (isGrouUp) {
            return;
        }

        foreach(GameObject go in appleGO) {
            go.SetActive(true);
        }

        foreach (SpriteRenderer sr in appleSR) {
            sr.color = new Color(1, 1, 1, 1);
        }

        isGrouUp = true;
        restTimeController.GO.SetActive(false);
    }

    public void OnClick() {

        face1GO.SetActive(false);
        face2GO.SetActive(true);
        StartCoroutine(FaceChange());

        if (!isGrouUp) {
            restTimeController.SetFinishTimeAndView(UserData.Farm_GetParkTreeGrowStartTime() + grouUpTimeSecond, "ParkTree");
            return;
        }

        // Pays 1000 scaled by the farm level's plantGoldBase, truncated by the cast. With a base
        // of 1.5 the payout is 1500.
        UserData.UpGoldCount((long)(getGold * Layout_Farm.farmLevelSetting.plantGoldBase));
        DailyMission.UpResultIfNeed("FarmTotalGold", "", (long)(getGold * Layout_Farm.farmLevelSetting.plantGoldBase));
        com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel((AudioClip)com.dornetro.unityLibraries.L2.Asset.Load("SE_PlantHarvest2",typeof(AudioClip)),1);

        // The first burst carries the whole payout; the other five pass 0 and are spread around
        // the tree. All six offsets are added to the tree's local position before it is converted
        // to screen coordinates.
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, (long)(Layout_Farm.farmLevelSetting.plantGoldBase * getGold), FarmManager.GetScreenPosition(TF.localPosition.x + 5, TF.localPosition.y + 200));
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, 0, FarmManager.GetScreenPosition(TF.localPosition.x - 183, TF.localPosition.y + 118));
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, 0, FarmManager.GetScreenPosition(TF.localPosition.x + 191, TF.localPosition.y + 96));
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, 0, FarmManager.GetScreenPosition(TF.localPosition.x + 33, TF.localPosition.y + 57));
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, 0, FarmManager.GetScreenPosition(TF.localPosition.x - 150, TF.localPosition.y - 52));
        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(20, 0, FarmManager.GetScreenPosition(TF.localPosition.x + 115, TF.localPosition.y - 90));

        DailyMission.UpResultIfNeed("FarmParkTreeHarvestCount", "", 1);
        StartCoroutine(AppleAlpha());

        // Clearing the flag lets Update poll again. The new start time means the next ripening is
        // 14400 seconds from this click.
        isGrouUp = false;
        UserData.Farm_SetParkTreeGrowStartTime(com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime());
    }

    public IEnumerator FaceChange() {
        yield return new WaitForSeconds(1.0f);

        face1GO.SetActive(true);
        face2GO.SetActive(false);
    }

    public IEnumerator AppleAlpha() {

        // Five steps of 0.1 seconds set the alpha to 0.8, 0.6, 0.4, 0.2 and 0. The apples are then
        // deactivated so they stay hidden until GrowCheck shows them again.
        for(float i = 1; i <= 5; i++) {
            yield return new WaitForSeconds(0.1f);
            foreach (SpriteRenderer sr in appleSR) {
                sr.color = new Color(1, 1, 1, 1 - 0.2f * i);
            }
        }
        foreach (GameObject go in appleGO) {
            go.SetActive(false);
        }
    }
}
