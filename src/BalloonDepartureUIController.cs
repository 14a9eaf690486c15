/*
 * Shows the balloon departure popup, where the player picks how much food to load before
 * departing. OpenPopup creates the popup from a prefab under the layout root and downloads the
 * balloon status. Its callback calls SetImage, which fades the background in and then calls
 * SetImage2 to fill the labels, the level gauge and the button handlers. The chosen amount is kept
 * in the static nowFoodCount and changed only through SetFoodCount, which keeps it between 0 and
 * maxFoodCount. The popup's object, transform and component are held in static fields, so one
 * popup at a time is tracked, and ClosePopup destroys it.
 */
using UnityEngine;
using System.Collections;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L3;

/// <summary>
/// 出発する時に表示されるポップアップを表示する。
/// </summary>
public class BalloonDepartureUIController : L3_MonoBehaviour
{
    //今何個乗せているか
    //気球にえさを載せる際は必ずここに代入してください。
    public static int nowFoodCount;

    //現段階で最大幾つ載せられるか。
    private static int maxFoodCount;

    /// <summary>
    /// Set by OpenPopup and cleared by ClosePopup, and isViewing depends on it; TF and self are not
    /// cleared on close.
    /// </summary>
    private static GameObject GO;
    private static Transform  TF;
    private static BalloonDepartureUIController self;

    /// <summary>
    /// このポップアップのゲームオブジェクトが存在するかどうか。
    /// </summary>
    public static bool isViewing { get { return GO != null; } }

    /// <summary>
    /// ポップアップを開きます。
    /// </summary>
    public static void OpenPopup()
    {
        // No popup is created while either of these screens is showing.
        if (Layout_SelectStall.isViewing) { return; }
        if (ItemBonusFullScreenController.isViewing) { return; }
        GO = Instantiate(Asset.Load("BalloonDepartureUI", typeof(GameObject)) as GameObject) as GameObject;
        // The object stays inactive until SetImage has hidden the UI and zeroed the background
        // alpha, so nothing appears before the fade.
        GO.SetActive(false);
        TF = GO.transform;
        // Setting parent keeps the world transform, so the local scale is reset to 1 right after.
        TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;

        TF.localScale = new Vector3(1, 1, 1);
        self = GO.GetComponent<BalloonDepartureUIController>();

        // SetImage runs only in the download callback, after the food count cache is refreshed,
        // because SetImage2 reads BigBalloon and UserData values.
        BigBalloon.DownLoadBalloonStatus(
            () => {
                //食料を乗せられる数をセットする。
                UserData.SetFoodCountCache();
                self.SetImage();
            }
        );
    }

    /// <summary>
    /// ポップアップを閉じます。
    /// </summary>
    public static void ClosePopup()
    {
        // Unity destroys the object only after the current frame's update, so GO is nulled at once
        // to make isViewing false immediately.
        Destroy(GO);
        GO = null;
    }

    //set image
    public void SetImage()
    {
        //初期位置を正確に表示するためにこうしている。
        ParadeController.ForceFinish();

        // Each opening starts with nothing loaded; SetImage2 relies on this when it shows the
        // empty label and the greyed minus button.
        nowFoodCount = 0;

        TF.Find("UI").gameObject.SetActive(false);
        // The tutorial finger sprites get their atlas from the shared common prefab at runtime.
        GameObject prefab = Resources.Load("Common/Image/CommonUI/CommonNguiPrefab", typeof(GameObject)) as GameObject;
        UIAtlas commonAtlas = prefab.GetComponent<UIAtlas>();

        TF.Find("UI/TutrialFinger1").GetComponent<UISprite>().atlas = commonAtlas;
        TF.Find("UI/TutrialFinger2").GetComponent<UISprite>().atlas = commonAtlas;

        UISprite background = TF.Find("Background").GetComponent<UISprite>();
        background.alpha = 0f;
        GO.SetActive(true);

        // The per-step callback writes r into the background alpha; SetImage2 builds the rest of
        // the UI only when this task completes.
        this.AddAnimationTask("background", 0.3f, 0f, 0f, 0f, 1f, L3_Easing.Linear, () => { }, () => { }, (float r) =>
        {
            background.alpha = r;
        }, () =>
        {
            this.SetImage2();
        });
    }

    //背景のフェードイン後に残りの表示を行う。
    private void SetImage2()
    {
        // The selectable maximum is the smaller of the balloon capacity and the food held outside
        // the shelf, e.g. capacity 5000 with 1200 held gives 1200.
        maxFoodCount = BigBalloon.maxFoodCount;
        if (UserData.foodCountWithoutShelf < maxFoodCount)
        {
            maxFoodCount = UserData.foodCountWithoutShelf;
        }

        TF.Find("UI/Level").GetComponent<UILabel>().text = "" + BigBalloon.balloonLevel;
        // MaxCount and the Departure_Button4 label show the balloon capacity, while that button
        // loads the clamped maxFoodCount; {0:#,0} adds group separators, so 5000 shows as 5,000.
        TF.Find("UI/MaxCount").GetComponent<UILabel>().text = "/" + string.Format("{0:#,0}", BigBalloon.maxFoodCount);

        TF.Find("UI/NowCount").GetComponent<UILabel>().text = "" + nowFoodCount;
        TF.Find("UI/Departure_Button4/Count").GetComponent<UILabel>().text = "" + string.Format("{0:#,0}", BigBalloon.maxFoodCount) + "個";
        TF.Find("UI/TotalFoodCount").GetComponent<UILabel>().text = string.Format("{0:#,0}", BigBalloon.totalFoodCount) + "個";

        //レベルゲージ
        var nowexp = BigBalloon.nextLevelExp - BigBalloon.nowLevelExp;//レベルの必要値
        // The gauge is progress within the level over the level's span: with nowLevelExp 1000,
        // nextLevelExp 3000 and totalFoodCount 1600, the meter's x scale is 600/2000 = 0.3 and the
        // label reads あと1,400個.
        var nowexp2 = BigBalloon.totalFoodCount - BigBalloon.nowLevelExp;//レベル毎の現在値

        if (BigBalloon.isLevelMax)//レベルマックス
        {
            TF.Find("UI/Departure_Meter").localScale = new Vector3(1, 1, 1);
            TF.Find("UI/NextExp").GetComponent<UILabel>().text = "あと0個";
        }
        else
        {
            TF.Find("UI/Departure_Meter").localScale = new Vector3((float)nowexp2 / (float)nowexp, 1, 1);
            TF.Find("UI/NextExp").GetComponent<UILabel>().text = "あと" + string.Format("{0:#,0}", BigBalloon.nextLevelExp - BigBalloon.totalFoodCount) + "個";
        }
        // At max level the alternate image replaces the normal one and the level number is hidden.
        TF.Find("UI/Departure_Image7_2").gameObject.SetActive(BigBalloon.isLevelMax);
        TF.Find("UI/Departure_Image7").gameObject.SetActive(!BigBalloon.isLevelMax);
        TF.Find("UI/Level").gameObject.SetActive(!BigBalloon.isLevelMax);

        TF.Find("UI").gameObject.SetActive(true);

        // Every amount button goes through SetFoodCount, which clamps, so +100 at 950 with a max
        // of 1000 gives 1000.
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_ButtonPlus"),
            () =>
            {
                SetFoodCount(nowFoodCount + 100);
            });
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_ButtonMinus"),
            () =>
            {
                SetFoodCount(nowFoodCount - 100);
            });
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_Button1"),
            () =>
            {
                SetFoodCount(0);
            });
        // Besides setting 100, this button moves the tutorial hint from the first finger to the
        // second while the tutorial is unviewed.
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_Button2"),
            () =>
            {
                SetFoodCount(100);
                TF.Find("UI/TutrialFinger1").gameObject.SetActive(false);
                if (!UserData.IsTutorialViewed("BalloonDepartureUIViewd"))
                {
                    TF.Find("UI/TutrialFinger2").gameObject.SetActive(true);
                }
            });
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_Button3"),
            () =>
            {
                SetFoodCount(1000);
            });
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_Button4"),
            () =>
            {
                SetFoodCount(maxFoodCount);
            });

        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_ButtonHatena"),
            () =>
            {
                Popup_BalloonHelp.OpenPopup();
            });
            
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure"),
            () =>
            {
                Popup_BalloonDeparture.OpenPopup();
            });
        ClickEvent.SetOnClickEvent(TF.transform.Find("UI/Departure_ButtonBack"),
            () =>
            {
                ClosePopup();
            });

        // nowFoodCount is 0 here, so the NowCount text set above is replaced with the red empty
        // label that SetFoodCount also uses for 0.
        TF.Find("UI/NowCount").GetComponent<UILabel>().text = "[FF0000]なし";

        // Each button has a greyed _g twin shown in its place at the limit; with maxFoodCount 0,
        // plus and minus both appear greyed.
        TF.Find("UI/Departure_ButtonPlus").gameObject.SetActive(nowFoodCount != maxFoodCount);
        TF.Find("UI/Departure_ButtonPlus_g").gameObject.SetActive(nowFoodCount == maxFoodCount);
        TF.Find("UI/Departure_ButtonMinus").gameObject.SetActive(nowFoodCount != 0);
        TF.Find("UI/Departure_ButtonMinus_g").gameObject.SetActive(nowFoodCount == 0);

        if (!UserData.IsTutorialViewed("BalloonDepartureUIViewd"))
        {
            // For a player who has not seen the tutorial, the first finger appears once the story
            // step calls back.
            StoryController.SetStoryReady("BalloonTutorial1",
                () =>
                {
                    TF.Find("UI/TutrialFinger1").gameObject.SetActive(true);
                });
        }

        // The coroutine runs until the popup object is destroyed.
        StartCoroutine(BalloonAnimation());
    }

    /// <summary>
    /// Stores the requested amount clamped to 0..maxFoodCount, upper bound first, then refreshes
    /// the label and button states; -100 becomes 0, and 1000 with a max of 600 becomes 600.
    /// </summary>
    private void SetFoodCount(int setCount)
    {
        nowFoodCount = setCount;
        if (nowFoodCount > maxFoodCount)
        {
            nowFoodCount = maxFoodCount;
        }
        if (nowFoodCount < 0)
        {
            nowFoodCount = 0;
        }

        // Empty and full amounts are shown in red with the NGUI colour tag, and 0 shows なし instead
        // of a number.
        if (nowFoodCount == 0)
        {
            TF.Find("UI/NowCount").GetComponent<UILabel>().text = "[FF0000]なし";
        }
        else if (nowFoodCount == maxFoodCount)
        {
            TF.Find("UI/NowCount").GetComponent<UILabel>().text = "[FF0000]" + nowFoodCount;
        }else{
            TF.Find("UI/NowCount").GetComponent<UILabel>().text = "" + nowFoodCount;
        }

        TF.Find("UI/Departure_ButtonPlus").gameObject.SetActive(nowFoodCount != maxFoodCount);
        TF.Find("UI/Departure_ButtonPlus_g").gameObject.SetActive(nowFoodCount == maxFoodCount);
        TF.Find("UI/Departure_ButtonMinus").gameObject.SetActive(nowFoodCount != 0);
        TF.Find("UI/Departure_ButtonMinus_g").gameObject.SetActive(nowFoodCount == 0);
    }

    /// <summary>
    /// Cycles the balloon sprite up from 1 to 5 and back down to 2 at 0.2 s per frame, so one loop
    /// is eight frames or 1.6 s; one WaitForSeconds is reused for every yield.
    /// </summary>
    private IEnumerator BalloonAnimation()
    {
        UISprite balloon = TF.Find("UI/Departure/Balloon").GetComponent<UISprite>();
        WaitForSeconds wait = new WaitForSeconds(0.2f);
        while (true)
        {
            balloon.spriteName = "Departure_Balloon_1";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_2";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_3";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_4";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_5";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_4";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_3";
            yield return wait;
            balloon.spriteName = "Departure_Balloon_2";
            yield return wait;
        }
    }
}
