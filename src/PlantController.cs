/*
 * Runs one farm plot whose identity comes from its object name. AwakeByAwaker parses the name,
 * hides plots whose level is 0, caches child references, registers the plot with FarmManager and
 * loads the growth sprites once per plant id. Reset decides between the present-box view and the
 * plant view, recomputes growth and restarts off-screen culling. Update calls GrowUp every tenth
 * frame, which maps the elapsed time since the saved start to a stage sprite and, on the final
 * stage, enables harvest with sparkle and sway loops. A click opens the box, shows the time left
 * or harvests, and a harvest pays gold, saves a new start time and plays a fade-and-rise
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class PlantController : L3_MonoBehaviour {

    public string plantId;
    public int plantNumber;
    public FarmSetting.RealPlantData realPlantData;
    public bool viewEnable;
    private bool isPresentBox;//初期状態では有効ではない

    public GameObject GO;
    public Transform TF;

    public Transform parentTF;

    /// <summary>
    /// Shared across every plot; keyed by plant id, then by growth stage from 1 to growCount. A
    /// stage with no sprite of the expected name holds null.
    /// </summary>
    private static Dictionary<string, Dictionary<int, Sprite>> spriteCache = new Dictionary<string, Dictionary<int, Sprite>>();
    private GameObject plantImageGO;
    private Transform plantImageTF;
    private SpriteRenderer plantImageSprite;
    private Vector3 plantPositionBase;

    private GameObject kirakiraParentGO;
    private Transform[] kirakiraTF;

    private RestTimeController restTimeController;

    private bool isEnableHarvest;
    private bool harvestAnimating;
    private int frameSkip;
    /// <summary>
    /// Update runs GrowUp only once every this many frames; Reset gives frameSkip a random starting
    /// value from 0 to 9 so that plots don't all check on the same frame.
    /// </summary>
    private int frameSkipCycle = 10;

    private Coroutine inScreenCheckCoroutine;
    private bool isInScreen = true;
    private bool isInScreen_Temp;
    private static WaitForSeconds InScreenCheckCycle = new WaitForSeconds(0.2f);

    ScatterCoinController[] harvestTargetCoin;
    int nowTime;
    int growStartTime;
    float timeGap;
    int nowGrowStatus;
    int beforGrowStatus = -1;
    Vector3 screenPosition;
    long getGold_temp;

    public void AwakeByAwaker() {

        // The last underscore-separated part is the plot number, and everything before it,
        // rejoined with underscores, is the plant id. For example, "Tomato_Big_3" gives plantId
        // "Tomato_Big" and plantNumber 3.
        string[] plantIdSplitArray = gameObject.name.Split('_');

        plantId = plantIdSplitArray[0];
        for (int i = 1; i < plantIdSplitArray.Length-1; i++) {
            plantId = plantId + "_" + plantIdSplitArray[i];
        }

        plantNumber = int.Parse(plantIdSplitArray[plantIdSplitArray.Length - 1]);

        // Returns before caching any references, so a plot with level 0 has GO, TF and the other
        // fields still null.
        if (UserData.Farm_GetPlantLevel(plantId, plantNumber) == 0) {
            viewEnable = false;
            gameObject.SetActive(false);
            return;
        }


        realPlantData = FarmSetting.GetRealPlantData(plantId, plantNumber);
        if (realPlantData == null) {
            com.dornetro.unityLibraries.L2.Debug.LogError("plantId:「" + plantId + "」が定義されていません！");
            return;
        }

        GO = gameObject;
        TF = transform;
        parentTF = TF.parent;
        plantImageTF = TF.Find("PlantImage");
        plantImageGO = plantImageTF.gameObject;
        plantImageSprite = plantImageGO.GetComponent<SpriteRenderer>();
        plantPositionBase = plantImageTF.localPosition;

        if (TF.Find("Kirakira") != null) {
            kirakiraParentGO = TF.Find("Kirakira").gameObject;
            kirakiraTF = new Transform[3];
            for (int i = 0; i < 3; i++) {
                kirakiraTF[i] = TF.Find("Kirakira/" + (i + 1));
            }
        }

        FarmManager.SetPlantContoller(plantId, plantNumber, this);

        // Only the first plot of each plant id loads the sheet. The predicate runs inside the loop
        // iteration that creates it, so it reads the current i.
        if (!spriteCache.ContainsKey(plantId)) {

            spriteCache[plantId] = new Dictionary<int, Sprite>();
            Sprite[] spriteArray = Resources.LoadAll<Sprite>("Scenes/FarmScene/Image/Plant/" + realPlantData.spriteTextureName);

            for (int i = 1; i <= realPlantData.growCount; i++) {
                spriteCache[plantId][i] = System.Array.Find(spriteArray, sprite => sprite.name.Equals(plantId + "_" + i));
            }
        }

        restTimeController = TF.Find("RestTime").GetComponent<RestTimeController>();
        
    }

    public void Initialize() {
        gameObject.AddComponent<UIDragScrollView>().scrollView = Layout_Farm.uIDragScrollView.scrollView;
    }

    public void Reset() {

        TaskAllClear();

        if (UserData.Farm_GetPlantLevel(plantId, plantNumber) == 0) {
            viewEnable = false;
            GO.SetActive(false);
        } else {

            viewEnable = true;
            GO.SetActive(true);

            if (UserData.Farm_IsOpenedPlantPresentBox(plantId, plantNumber)) {
                ViewPlant();//プレゼントボックスを開封したアイテム
            } else {
                ViewPresetntBox();//プレゼントボックス
            }
        }

        plantImageTF.localScale = new Vector3(125, 125, 125);

        isEnableHarvest = false;
        nowGrowStatus = 0;
        beforGrowStatus = -1;
        GrowUp();

        frameSkip = Random.Range(0,frameSkipCycle);

        // Stops the previous coroutine so that repeated Resets never leave two culling loops
        // running on the same plot.
        if (inScreenCheckCoroutine != null) {
            StopCoroutine(inScreenCheckCoroutine);
        }
        inScreenCheckCoroutine = StartCoroutine(InScreenCheck());

    }

    public void Update() {
        if (!viewEnable) {
            return;
        }

        // Nothing runs once the plot is ripe, because GrowUp returns immediately while
        // isEnableHarvest is set.
        frameSkip++;
        if (frameSkip < frameSkipCycle) {
            return;
        }
        frameSkip = 0;

        if (!isEnableHarvest) {
            GrowUp();
        }
    }

    IEnumerator InScreenCheck() {

        while (true) {

            isInScreen_Temp = FarmManager.IsInScreen(TF.localPosition.x, TF.localPosition.y, 0.5f);

            // Renderers are switched only on a change of state, so the Find calls run when the
            // plot crosses the screen edge and not on every 0.2-second poll.
            if (isInScreen && !isInScreen_Temp) {
                isInScreen = false;
                TF.Find("BaseSoil").GetComponent<SpriteRenderer>().enabled = false;
                TF.Find("PlantImage").GetComponent<SpriteRenderer>().enabled = false;
                TF.Find("Kirakira/1").GetComponent<SpriteRenderer>().enabled = false;
                TF.Find("Kirakira/2").GetComponent<SpriteRenderer>().enabled = false;
                TF.Find("Kirakira/3").GetComponent<SpriteRenderer>().enabled = false;
            }

            else if (!isInScreen && isInScreen_Temp) {
                isInScreen = true;
                TF.Find("BaseSoil").GetComponent<SpriteRenderer>().enabled = true;
                TF.Find("PlantImage").GetComponent<SpriteRenderer>().enabled = true;
                TF.Find("Kirakira/1").GetComponent<SpriteRenderer>().enabled = true;
                TF.Find("Kirakira/2").GetComponent<SpriteRenderer>().enabled = true;
                TF.Find("Kirakira/3").GetComponent<SpriteRenderer>().enabled = true;
            }

            yield return InScreenCheckCycle;
        }

    }

    public void OnEnable() {
        SetAnimation();
    }

    //プレゼントボックスを開封したアイテムかプレゼントボックスか
    private void ViewPlant(bool openingPresentBoxFlag = false) {
        isPresentBox = false;
        Control.SetChildrenActive(GO, true);

        // When called after opening the box, the PresentBox child is left active, since
        // SetChildrenActive has just turned it on with the rest and the opening animation finishes
        // on it.
        if (!openingPresentBoxFlag) {
            TF.Find("PresentBox").gameObject.SetActive(false);
        }
        restTimeController.GO.SetActive(false);
    }

    //プレゼントボックスを開封したアイテムかプレゼントボックスか
    private void ViewPresetntBox() {
        Control.SetChildrenActive(GO, false);

        isPresentBox = true;
        TF.Find("PresentBox").GetComponent<PresentBoxController>().ViewPresentBox();

        //プレゼントボックスの場合はプレゼントボックスの方のonClickが実行されるためここではonClickしていない
    }

    public void OnClick() {

        if (isPresentBox) {
            // The opened flag is saved before the opening animation starts. The plant view appears
            // only in the callback, once OpenPresentBox finishes.
            UserData.Farm_SetOpenedPlantPresentBox(plantId, plantNumber, true);
            TF.Find("PresentBox").GetComponent<PresentBoxController>().OpenPresentBox(() => {
                ViewPlant(true);
            });

            return;
        }

        if (!isEnableHarvest) {
            // The finish time is the saved start plus growFinishTime, both in Unix seconds.
            restTimeController.SetFinishTimeAndView((int)realPlantData.growFinishTime + UserData.Farm_GetPlantGrowStartTime(plantId, plantNumber), plantId);
            return;
        }

        // A non-zero harvest group hands the harvest to FarmManager for every plot in that group;
        // zero harvests only this plot.
        if (realPlantData.harvestGroup != 0) {
            FarmManager.HarvestPlantByHarverstGroup(plantId, realPlantData.harvestGroup);
        } else {
            Harvest();
        }
        
    }

    //観賞しているときも育つようにするため
    //Updateから呼び出す
    private void GrowUp() {

        if (isEnableHarvest) {
            return;
        }

        // Set during the harvest fade, so the stage is not recomputed and the image is not hidden
        // until the 0.4-second animation ends.
        if (harvestAnimating) {
            return;
        }

        if (isPresentBox) {
            return;
        }

        //成長
        nowTime = com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime();
        growStartTime = UserData.Farm_GetPlantGrowStartTime(plantId, plantNumber);
        timeGap = nowTime - growStartTime;

        // Ripe one second before the full growFinishTime has passed. For example, with
        // growFinishTime 600 and growCount 3, a gap of 599 or more gives stage 3.
        if (timeGap >= (realPlantData.growFinishTime - 1)) {
            nowGrowStatus = realPlantData.growCount;
        }
        else {
            // Once on the second-to-last stage, the plot stays there without recomputing until the
            // ripe branch above takes over.
            if (nowGrowStatus == realPlantData.growCount - 1) {
                return;//成長とめるの3/3の画像使わないため
            }
            // Truncated proportional stage. A gap of 250 out of 600 with 3 stages gives 1.25, so
            // stage 1; a gap just after a harvest gives 0.
            nowGrowStatus = (int)((timeGap / realPlantData.growFinishTime * realPlantData.growCount));
        }

        // An unchanged stage skips the sprite and visibility work. Reset sets the previous stage
        // to -1 so that the first call always applies.
        if (beforGrowStatus == nowGrowStatus) {
            return;
        }
        beforGrowStatus = nowGrowStatus;

        if (beforGrowStatus == realPlantData.growCount) {

            isEnableHarvest = true;

            if (kirakiraTF != null) {

                foreach (Transform kirakiraTF in kirakiraTF) {
                    SetKirakiraAnimation(kirakiraTF);
                }
                kirakiraParentGO.SetActive(true);
            }

            SetAnimation();

        }

        else if (kirakiraTF != null) {
            kirakiraParentGO.SetActive(false);
        }

        // Stage 0 has no sprite in the cache, which starts at 1, so the image is hidden instead.
        if (nowGrowStatus == 0) {
            plantImageGO.SetActive(false);
        } else {
            // Restores the position, scale and full alpha that the harvest animation changed
            // before the new stage sprite is shown.
            plantImageTF.localPosition = plantPositionBase;
            plantImageTF.localScale = new Vector3(125, 125, 125);
            plantImageSprite.color = new Color(1, 1, 1, 1);

            plantImageSprite.sprite = spriteCache[plantId][nowGrowStatus];
            plantImageGO.SetActive(true);
        }
    }


    public void Harvest() {
        if (!isEnableHarvest) {
            return;
        }

        Sound.PlaySE_PlantHarvest(realPlantData.harvestSE);

        isEnableHarvest = false;
        UserData.Farm_SetPlantGrowStartTime(plantId, plantNumber, com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime());
        // The parent's local offset is added because the plot's own position is relative to that
        // parent.
        screenPosition = FarmManager.GetScreenPosition(TF.localPosition.x + parentTF.localPosition.x, TF.localPosition.y + parentTF.localPosition.y);

        // Rounded up: a base of 10 with a magnification of 1.05 pays 11.
        getGold_temp = (long)System.Math.Ceiling(Layout_Farm.farmLevelSetting.plantGoldBase * realPlantData.getGoldMagnification);
        UserData.UpGoldCount(getGold_temp);
        UserData.UpGoldLogCount("Plant", getGold_temp);

        Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realPlantData.flyingCoinCount, getGold_temp,screenPosition);

        if (kirakiraTF != null) {
            kirakiraParentGO.SetActive(false);
        }

        //アニメーション
        harvestAnimating = true;
        // The sway is cancelled so that its scale changes don't fight the harvest scaling below.
        TaskCancel("YuraYuraAnimation");
        // Fades the image from alpha 1 to 0 over 0.4 seconds; its completion clears
        // harvestAnimating, which lets GrowUp drop the stage back to 0.
        AddAnimationTask("HarvestAlpha", 0.4f, 0, 0, 1, 0, L3_Easing.Linear, null, null, (r) => {
            plantImageSprite.color = new Color(1, 1, 1, r);
        }, () => {
            harvestAnimating = false;
        });


        // Runs alongside the fade: r goes from 0 to 1, raising the image by up to 20 and growing
        // its scale from 125 to 195.
        AddAnimationTask("Harvest", 0.4f, 0, 0, 0, 1, L3_Easing.Linear, null, null, (r) => {
            plantImageTF.localPosition = new Vector3(plantPositionBase.x, plantPositionBase.y + r * 20, plantPositionBase.z);
            plantImageTF.localScale = new Vector3(125 + r * 70, 125 + r * 70, 125 + r * 70);
        },null);

        DailyMission.UpResultIfNeed("FarmPlantHarvestCount", "", 1);
    }

    private void SetKirakiraAnimation(Transform kirakiraTF) {

        kirakiraTF.localScale = new Vector3(0, 0, 0);
        // Integer ranges, so x is from -200 to 199 and y from -80 to 199.
        kirakiraTF.localPosition = new Vector3(Random.Range(-200, 200), Random.Range(-80, 200), 0);
        float waitTime = Random.Range(0, 1f);

        AddAnimationTask("kirakiraAnimation" + kirakiraTF.name, 1, waitTime, 0, 0, 100, L3_Easing.QuinticJump, () => { }, () => {
        }, (r) => {
            kirakiraTF.localScale = new Vector3(r, r, r);
        }, () => {
            // Each finished sparkle restarts itself at a new random position with a new delay.
            // Each child gets its own task name, so the three loop independently.
            SetKirakiraAnimation(kirakiraTF);
        });

    }

    private void SetAnimation() {

        if (!isEnableHarvest) {
            return;
        }

        TaskCancel("YuraYuraAnimation");
        // A random pause of 3 to 7 seconds comes first, so plots ripe at the same time don't sway
        // together.
        AddWaitTask("YuraYuraAnimation", UnityEngine.Random.Range(3f, 7f), null, null);

        // Squashes only the vertical scale, to 95 percent, and then bounces back through 95, 96
        // and 98 percent dips.
        AddAnimationTask("YuraYuraAnimation", 1.0f, 0, 0, 1, 0.95f, Easing.QuadraticOut, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.1f, 0, 0, 0.95f, 1, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 1, 0.95f, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 0.95f, 1, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 1, 0.96f, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 0.96f, 1, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 1, 0.98f, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, null);

        AddAnimationTask("YuraYuraAnimation", 0.2f, 0, 0, 0.98f, 1, Easing.Linear, null, null, (r) => {
            plantImageTF.localScale = new Vector3(125, 125 * r, 125);
        }, () => {
            // Restarts the loop. Once the plot is no longer harvestable, SetAnimation returns at
            // its first check and the loop stops.
            SetAnimation();
        });


    }





}
