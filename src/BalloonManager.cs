/*
 * Drives the farm screen's big-balloon feature: it shows the balloon waiting, counting down or
 * landed, animates the launch and return flights, and presents the result and level-up panels.
 * Initialize stores the instance in the static self. After a one-second delay it builds the base
 * and one state prefab chosen from BigBalloon.endTime: zero means waiting, a past time means
 * landed, and a future time means counting down. The Timer coroutine refreshes the countdown every
 * 0.3 seconds, starts the return flight in the final minute and switches to the finish UI at zero.
 * A click on a landed balloon runs Finish, which chains callbacks into FinishAdventure, its
 * delayed second step, an optional LevelUp and ReloadCoroutine, which rebuilds the idle state.
 */
using UnityEngine;
using System.Collections;
using com.dornetro.unityLibraries.L2;
using SimpleJSON;
using Animator = UnityEngine.Animator;

public class BalloonManager : L3_MonoBehaviour {

    /// <summary>
    /// Static handle set in Initialize. Reload, Finish and FlyBalloon reach instance state through
    /// it, so Initialize must have run before any of them is called.
    /// </summary>
    static BalloonManager self;

    /// <summary>
    /// One prefab instance per display state. ReloadCoroutine, Fly and FinishAdventure null the
    /// waiting, start and board fields when they destroy them, so later null checks there tell
    /// which state is still alive.
    /// </summary>
    GameObject balloonBase;
    GameObject balloonWait;
    GameObject balloonStart;
    GameObject balloonBoard;
    GameObject balloonFinish;
    GameObject balloonLevelUp;

    /// <summary>
    /// Digit renderers on the countdown board. Below one hour they read MM:SS. From one hour up,
    /// Minute1 shows the hour, Minute10 is blank and the Second pair shows minutes (see Timer).
    /// </summary>
    SpriteRenderer Minute10;
    SpriteRenderer Minute1;
    SpriteRenderer Second10;
    SpriteRenderer Second1;

    /// <summary>
    /// Sprite source for the countdown digits ("Number_" plus a digit) and the three cat frames. It
    /// is loaded once in InitializeCoroutine, so Timer and CatAnimation depend on that load having
    /// happened.
    /// </summary>
    SpriteManager spriteManger;

    /// <summary>
    /// Reloaded by FinishAdventure and LevelUp each time a panel is built, for the gold, medal and
    /// level digit sprites.
    /// </summary>
    SpriteManager successSpriteManager;
    SpriteManager levelUpSpriteManager;

    SpriteRenderer getMedalSprite;
    SpriteRenderer getGoldSprite;
    SpriteRenderer getLevelSprite;

    SpriteRenderer catSprite;

    /// <summary>
    /// Set by Return and cleared by Fly. It keeps Timer from restarting the return flight on every
    /// 0.3-second tick during the last minute.
    /// </summary>
    bool returning = false;

    /// <summary>
    /// Scratch values for Timer. restTime is the number of seconds until BigBalloon.endTime and
    /// goes to zero or below once that time has passed.
    /// </summary>
    int nowTime;
    int restTime;
    int timeTemp;

    /// <summary>
    /// Digit extraction state for the result panel. NumberAjust is the place value (1, 10, 100,
    /// ...) and also the name of the child slot. NumberLength is the count of decimal digits in the
    /// amount.
    /// </summary>
    int goldUnitNumber;
    int goldNumberAjust;
    int goldNumberLength;

    int medalUnitNumber;
    int medalNumberAjust;
    int medalNumberLength;

    /// <summary>
    /// Name of the result child under balloonFinish ("Success", "GreatSuccess" or "SuperSuccess").
    /// Every path lookup in the finish steps is prefixed with it.
    /// </summary>
    string successResult;

    /// <summary>
    /// A single yield instruction reused on each Timer tick, so no new one is allocated per tick.
    /// </summary>
    WaitForSeconds timerCycle = new WaitForSeconds(0.3f);

    /// <summary>
    /// Guard for the result panel's click target. FinishAdventure resets it and the first tap sets
    /// it, so repeated taps during the out animation don't reload the scene or open LevelUp twice.
    /// </summary>
    bool antiChainClick = false;

    /// <summary>
    /// When BigBalloon reports the feature as off, this only clears the front UI and builds
    /// nothing, so every prefab field stays null.
    /// </summary>
    public void Initialize() {

        self = this;

        if (!BigBalloon.IsEnable()) {
            Layout_Farm.SetFrontUI(string.Empty);
            return;
        }

        StartCoroutine(InitializeCoroutine());
    }

    /// <summary>
    /// Builds the scene over several frames. It waits one second first, and the null yields spread
    /// the instantiation and lookups across later frames.
    /// </summary>
    IEnumerator InitializeCoroutine() {

        yield return new WaitForSeconds(1f);

        // The tutorial finger stays visible until the departure UI tutorial is recorded as viewed.
        if (!UserData.IsTutorialViewed("BalloonDepartureUIViewd")) {
            Layout_Farm.self.Find("FrontUI/BalloonReady/TutrialFinger").SetActive(true);
        }

        transform.Find("Ready").gameObject.SetActive(false);

        balloonBase = Instantiate(Asset.Load("BalloonBase", typeof(GameObject)) as GameObject) as GameObject;
        balloonBase.transform.parent = transform;
        balloonBase.transform.localScale = new Vector3(1f, 1f, 1f);
        balloonBase.transform.localPosition = new Vector3(-25f, 285f, 0f);

        yield return null;

        // spriteManger must be assigned before CatAnimation starts, because that coroutine reads
        // its frames immediately.
        spriteManger = (Asset.Load("BalloonSpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();

        catSprite = balloonBase.transform.Find("Cat").GetComponent<SpriteRenderer>();

        StartCoroutine(CatAnimation());

        yield return null;

        // Picks the state from endTime. Zero means no flight is running: waiting prefab and ready
        // UI. An end time at or before now means the balloon is back: start prefab parked at its
        // base and finish UI. A future end time means the balloon is in flight: countdown board
        // plus Timer.
        if(BigBalloon.endTime == 0) {
            balloonWait = Instantiate(Asset.Load("BalloonWait", typeof(GameObject)) as GameObject) as GameObject;
            balloonWait.transform.parent = transform;
            balloonWait.transform.localScale = new Vector3(1f, 1f, 1f);
            balloonWait.transform.localPosition = new Vector3(-21f, 373f, 0f);

            Layout_Farm.SetFrontUI("BalloonReady");
        }
        else if (BigBalloon.endTime <= LGS.Time.GetUnixTime()) {

            balloonStart = Instantiate(Asset.Load("BalloonStart", typeof(GameObject)) as GameObject) as GameObject;
            balloonStart.transform.parent = transform;
            balloonStart.transform.localScale = new Vector3(1f, 1f, 1f);
            balloonStart.transform.localPosition = new Vector3(-21f, 373f, 0f);

            Layout_Farm.SetFrontUI("BalloonFinish");
        }
        else {

            balloonBoard = Instantiate(Asset.Load("BalloonBoard", typeof(GameObject)) as GameObject) as GameObject;
            balloonBoard.transform.parent = transform;
            balloonBoard.transform.localScale = new Vector3(1f, 1f, 1f);
            balloonBoard.transform.localPosition = new Vector3(-15f, 287f, 0f);

            Minute10 = balloonBoard.transform.Find("Minute10").GetComponent<SpriteRenderer>();
            Minute1 = balloonBoard.transform.Find("Minute1").GetComponent<SpriteRenderer>();
            Second10 = balloonBoard.transform.Find("Second10").GetComponent<SpriteRenderer>();
            Second1 = balloonBoard.transform.Find("Second1").GetComponent<SpriteRenderer>();

            Layout_Farm.SetFrontUI(string.Empty);

            StartCoroutine(Timer());
        }

        yield return null;

        // The click handler is attached last, so taps during the first second and the build frames
        // do nothing.
        transform.Find("ClickTarget").SetOnClickEvent(() => {
            Click();
        });
    }

    /// <summary>
    /// Static wrapper for callers elsewhere. It runs the coroutine on self, so it needs a prior
    /// Initialize.
    /// </summary>
    public static void Reload() {
        self.StartCoroutine(self.ReloadCoroutine());
    }

    /// <summary>
    /// Rebuilds the idle state after a result or a state change. It removes any waiting prefab and
    /// board, then recreates one of them from the current endTime.
    /// </summary>
    IEnumerator ReloadCoroutine() {

        if(balloonWait != null) {
            Destroy(balloonWait);
            balloonWait = null;
        }

        if (balloonBoard != null) {
            Destroy(balloonBoard);
            balloonBoard = null;
        }

        if(BigBalloon.endTime == 0) {
            balloonWait = Instantiate(Asset.Load("BalloonWait", typeof(GameObject)) as GameObject) as GameObject;
            balloonWait.transform.parent = transform;
            balloonWait.transform.localScale = new Vector3(1f, 1f, 1f);
            balloonWait.transform.localPosition = new Vector3(-21f, 373f, 0f);

            Layout_Farm.SetFrontUI("BalloonReady");
        }
        else {

            // While a launch or return prefab is alive in balloonStart, no board or second Timer
            // is created. The front UI is cleared either way.
            if (balloonStart == null) {
                balloonBoard = Instantiate(Asset.Load("BalloonBoard", typeof(GameObject)) as GameObject) as GameObject;
                balloonBoard.transform.parent = transform;
                balloonBoard.transform.localScale = new Vector3(1f, 1f, 1f);
                balloonBoard.transform.localPosition = new Vector3(-15f, 287f, 0f);

                Minute10 = balloonBoard.transform.Find("Minute10").GetComponent<SpriteRenderer>();
                Minute1 = balloonBoard.transform.Find("Minute1").GetComponent<SpriteRenderer>();
                Second10 = balloonBoard.transform.Find("Second10").GetComponent<SpriteRenderer>();
                Second1 = balloonBoard.transform.Find("Second1").GetComponent<SpriteRenderer>();

                StartCoroutine(Timer());
            }

            Layout_Farm.SetFrontUI(string.Empty);
        }

        yield return null;
    }

    /// <summary>
    /// Loops until the end time is reached, redrawing the four digits every 0.3 seconds.
    /// </summary>
    IEnumerator Timer() {

        while (true) {

            nowTime = LGS.Time.GetUnixTime();
            restTime = BigBalloon.endTime - nowTime;

            // From one hour up, the hour goes in Minute1 and the minutes go in the Second pair.
            // For example, 5000 s gives hour 1 and remainder 1400, so Second10 = 1400/600 = 2 and
            // Second1 = 1400/60 % 10 = 3, which shows 1 and 23.
            if (restTime >= 3600) {

                Minute10.sprite = null;
                Minute1.sprite = spriteManger.GetSprite("Number_" + (restTime / 3600));

                timeTemp = restTime % 3600;

                Second10.sprite = spriteManger.GetSprite("Number_" + (timeTemp / 600));
                Second1.sprite = spriteManger.GetSprite("Number_" + (timeTemp / 60 % 10));

            }
            else {

                // Below one hour the board shows MM:SS. For example, 754 s gives Minute10 =
                // 754/600 = 1 and Minute1 = 12 % 10 = 2, then 754 % 60 = 34 gives Second10 = 3 and
                // Second1 = 4, which shows 12:34.
                timeTemp = restTime % 3600;

                Minute10.sprite = spriteManger.GetSprite("Number_" + (timeTemp / 600));
                Minute1.sprite = spriteManger.GetSprite("Number_" + (timeTemp / 60 % 10));

                timeTemp = restTime % 60;

                Second10.sprite = spriteManger.GetSprite("Number_" + (timeTemp / 10));
                Second1.sprite = spriteManger.GetSprite("Number_" + (timeTemp % 10));
            }

            // Return's 60-second approach leg lines up with this 60-second threshold. The
            // returning flag limits the call to one per flight.
            if (!returning && restTime <= 60) {
                Return();
            }

            // Once the time is up, the board is destroyed, the finish UI shows and the loop ends.
            // From then on Click routes to Finish, because endTime is in the past.
            if (restTime < 1) {

                Destroy(balloonBoard);
                Layout_Farm.SetFrontUI("BalloonFinish");

                break;
            }

            yield return timerCycle;
        }
    }

    /// <summary>
    /// Handles taps on the balloon. A non-zero endTime that has passed collects the result, and a
    /// zero endTime opens the departure popup. A future endTime, meaning the balloon is in flight,
    /// falls through both branches and does nothing.
    /// </summary>
    public static void Click() {

        if (BigBalloon.endTime != 0 && BigBalloon.endTime <= LGS.Time.GetUnixTime()) {
            Finish();
        }
        else if (BigBalloon.endTime == 0) {

            ParadeController parade = L2_LayoutController.GetLayout("Layout_Farm").Find("Scroll/Sizer/Parade").GetComponent<ParadeController>();

            // If the parade controller reports inited, the parade popup opens first and the
            // departure popup is queued in goNextAction. Otherwise the departure popup opens
            // directly.
            if (!parade.inited) {
                BalloonDepartureUIController.OpenPopup();
            }
            else {
                GlobalLayoutController.goNextAction = () => {
                    BalloonDepartureUIController.OpenPopup();
                };

                L2_LayoutController.GetLayout("Popup_Parade").GetComponent<PopupController>().OpenPopup();
            }
        }
    }

    /// <summary>
    /// The callbacks run in a fixed order: BigBalloon.Finish completes, then the present box list
    /// downloads, then the present check and the result panel run. The panel reads BigBalloon's
    /// result fields, so it is started only from the innermost callback.
    /// </summary>
    public static void Finish() {
        BigBalloon.Finish(() => {
            Prize.DownLoadPresentBoxList(() => {
                Layout_Farm.self.PresentCheckWithoutConnection();
                self.FinishAdventure();
            });
        });
    }

    /// <summary>
    /// Builds the result panel under the layout root: status branch, gold and medal digits, the
    /// level and meter at their "before" values, and the discovered area. It then schedules step 2
    /// after three seconds.
    /// </summary>
    void FinishAdventure() {

        // Re-armed for the click target of this new panel.
        antiChainClick = false;

        // Cleared before this method adds its own wait task, so tasks still queued from a flight
        // animation don't carry on against the balloonStart destroyed below.
        TaskAllClear();

        if (balloonStart != null) {
            Destroy(balloonStart);
            balloonStart = null;
        }

        successSpriteManager = (Asset.Load("Balloon_SuccessSpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();

        balloonFinish = Instantiate(Asset.Load("Balloon_Success", typeof(GameObject)) as GameObject) as GameObject;
        balloonFinish.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
        balloonFinish.transform.localScale = new Vector3(1f, 1f, 1f);

        // Status 0 maps to Success and 1 to GreatSuccess. Any other value, including negative
        // ones, maps to SuperSuccess.
        if (BigBalloon.successStatus == 0) {
            successResult = "Success";
        }
        else if (BigBalloon.successStatus == 1) {
            successResult = "GreatSuccess";
        }
        else {
            successResult = "SuperSuccess";
        }

        Sound.PlaySEAutoChannel(Asset.Load("SE_Fanfare", typeof(AudioClip)) as AudioClip, 1f);

        balloonFinish.transform.Find(successResult).gameObject.SetActive(true);

        goldUnitNumber = 1;
        goldNumberAjust = 1;
        // Digit count taken from the decimal string, e.g. 12345 gives 5.
        goldNumberLength = ("" + BigBalloon.successGetGold).Length;

        // Comma1 is hidden below 1,000 and Comma2 below 1,000,000. For example, 12345 keeps Comma1
        // and hides Comma2.
        if (BigBalloon.successGetGold < 1000L) {
            balloonFinish.transform.Find(successResult + "/Animator/Gold/Comma1").gameObject.SetActive(false);
        }

        if (BigBalloon.successGetGold < 1000000L) {
            balloonFinish.transform.Find(successResult + "/Animator/Gold/Comma2").gameObject.SetActive(false);
        }

        // Eight slots named 1 through 10000000. For 12345, slot 1 gets 5, slot 10 gets 12345 % 100
        // / 10 = 4, and so on up to slot 10000, which gets 1. Slots 100000 and above are hidden
        // because i is past the length.
        for (int i = 1; i <= 8; i++) {

            if(i <= goldNumberLength) {

                // The cast applies to successGetGold before the modulo, so the digit math is done
                // in int.
                goldUnitNumber = (int)BigBalloon.successGetGold % (goldNumberAjust * 10) / goldNumberAjust;

                getGoldSprite = balloonFinish.transform.Find(successResult + "/Animator/Gold/" + goldNumberAjust).GetComponent<SpriteRenderer>();
                getGoldSprite.sprite = successSpriteManager.GetSprite("Gold_Number_" + goldUnitNumber);
            }
            else {
                balloonFinish.transform.Find(successResult + "/Animator/Gold/" + goldNumberAjust).gameObject.SetActive(false);
            }

            goldNumberAjust = goldNumberAjust * 10;
        }

        medalUnitNumber = 1;
        medalNumberAjust = 1;
        medalNumberLength = ("" + BigBalloon.successGetMedal).Length;

        // Three medal slots named 1, 10 and 100. For example, 7 fills slot 1 with 7 and hides
        // slots 10 and 100.
        for (int i = 1; i <= 3; i++) {

            if (i <= medalNumberLength) {

                medalUnitNumber = (BigBalloon.successGetMedal % (medalNumberAjust * 10) / medalNumberAjust);

                getMedalSprite = balloonFinish.transform.Find(successResult + "/Animator/Medal/" + medalNumberAjust).GetComponent<SpriteRenderer>();
                getMedalSprite.sprite = successSpriteManager.GetSprite("Medal_Number_" + medalUnitNumber);
            }
            else {
                balloonFinish.transform.Find(successResult + "/Animator/Medal/" + medalNumberAjust).gameObject.SetActive(false);
            }

            medalNumberAjust = medalNumberAjust * 10;
        }

        // The main TextMesh and its eight OutLine children all receive the same level string.
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine1").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine2").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine3").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine4").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine5").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine6").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine7").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;
        balloonFinish.transform.Find(successResult + "/Animator/Graph/Level/OutLine8").GetComponent<TextMesh>().text = "" + BigBalloon.beforLevel;

        // The meter's x scale is the percentage divided by 100, e.g. 40 gives 0.4.
        balloonFinish.transform.Find(successResult + "/Animator/Graph/MeterSizer").localScale = new Vector3(BigBalloon.beforExpPercent / 100f, 1f, 1f);

        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount").GetComponent<TextMesh>().text = "あと " +    BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine1").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine2").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine3").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine4").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine5").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine6").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine7").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";
        balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine8").GetComponent<TextMesh>().text = "あと " + BigBalloon.beforRestExp + "個";

        // An empty area name hides the city image and the discovery label. Otherwise the city
        // sprite is looked up by that name in a separately loaded manager; the local spriteManger
        // hides the field of the same name here.
        if (BigBalloon.newOverseasArea == string.Empty) {
            balloonFinish.transform.Find(successResult + "/Animator/City").gameObject.SetActive(false);
            balloonFinish.transform.Find(successResult + "/Animator/moji_NewCityDiscovery").gameObject.SetActive(false);
        }
        else {
            SpriteManager spriteManger = (Asset.Load("AdventureEndTextureSpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();
            balloonFinish.transform.Find(successResult + "/Animator/City").GetComponent<SpriteRenderer>().sprite = spriteManger.GetSprite(BigBalloon.newOverseasArea);
            balloonFinish.transform.Find(successResult + "/Animator/City").gameObject.SetActive(true);
            balloonFinish.transform.Find(successResult + "/Animator/moji_NewCityDiscovery").gameObject.SetActive(true);
        }

        // At max level, the level text and Departure_Image7 are hidden, the meter is full and the
        // count reads zero. Otherwise Departure_Image7_2 is hidden, so exactly one of the two
        // images remains.
        if (BigBalloon.isLevelMax) {
            balloonFinish.transform.Find(successResult + "/Animator/Graph/Departure_Image7").gameObject.SetActive(false);
            balloonFinish.transform.Find(successResult + "/Animator/Graph/Level").gameObject.SetActive(false);

            balloonFinish.transform.Find(successResult + "/Animator/Graph/MeterSizer").localScale = new Vector3(1f, 1f, 1f);

            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine1").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine2").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine3").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine4").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine5").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine6").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine7").GetComponent<TextMesh>().text = "あと 0個";
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine8").GetComponent<TextMesh>().text = "あと 0個";
        }
        else {
            balloonFinish.transform.Find(successResult + "/Animator/Graph/Departure_Image7_2").gameObject.SetActive(false);
        }
        // Step 2 runs after three seconds. The gold and medal log counts below are recorded right
        // away, not after the wait.
        AddWaitTask("wait", 3f, () => { }
        , () => {
            FinishAdventure_Step2();
        });

        UserData.UpGoldLogCount("BigBalloon", BigBalloon.successGetGold);
        UserData.UpMedalLogCount("BigBalloon", BigBalloon.successGetMedal);
    }

    /// <summary>
    /// Animates the meter and rest count toward their "after" values and sets how the panel closes,
    /// which depends on max level and on whether the level changed.
    /// </summary>
    void FinishAdventure_Step2() {

        Transform meter = balloonFinish.transform.Find(successResult + "/Animator/Graph/MeterSizer");
        // The nine TextMeshes are collected once, so the tween lambdas can update them on every
        // step without path lookups.
        TextMesh[] restCount = new TextMesh[9] {
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine1").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine2").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine3").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine4").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine5").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine6").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine7").GetComponent<TextMesh>(),
            balloonFinish.transform.Find(successResult + "/Animator/Graph/RestCount/OutLine8").GetComponent<TextMesh>()
        };

        // At max level nothing animates, and the panel closes on the first tap.
        if (BigBalloon.isLevelMax) {
           
            balloonFinish.transform.Find("ClickTarget").SetOnClickEvent(() => {

                if (antiChainClick) { return; }
                antiChainClick = true;

                // A tap plays the out animation and starts the idle rebuild at once. After 1.5 s
                // it destroys the panel and opens the area popup if one was found. LevelUp opens
                // right away if the level changed.
                balloonFinish.transform.Find(successResult + "/Animator").GetComponent<Animator>().Play("Adventure_" + successResult + "_Out");

                self.StartCoroutine(self.ReloadCoroutine());

                AddWaitTask("wait", 1.5f, () => { }
                , () => {
                    Destroy(balloonFinish);

                    if (BigBalloon.newOverseasArea != string.Empty) {
                        Popup_NewOverseasArea.OpenPopup(BigBalloon.newOverseasArea);
                    }
                });

                if(BigBalloon.beforLevel != BigBalloon.afterLevel) {
                    LevelUp();
                }
            });

        }
        else {
            float before, after;

            // Same level: one-second linear tweens move the meter from the before to the after
            // percentage, and the count from the before to the after remaining value, truncated to
            // int. The close handler is attached only when the count tween completes.
            if (BigBalloon.beforLevel == BigBalloon.afterLevel) {

                before = BigBalloon.beforExpPercent;
                after = BigBalloon.afterExpPercent;

                AddAnimationTask("FinishAdventure_Step2_Meter", 1f, 0f, 0f, before, after, L3_Easing.Linear, () => { }, () => { }, (float r) => { meter.localScale = new Vector3(r / 100, 1f, 1f); }, () => {
                });

                before = BigBalloon.beforRestExp;
                after = BigBalloon.afterRestExp;

                AddAnimationTask("FinishAdventure_Step2_Exp", 1f, 0f, 0f, before, after, L3_Easing.Linear, () => { }, () => { }, (float r) => { 
                    foreach(TextMesh g in restCount) {
                        g.text = "あと " + (int)r + "個";
                    }
                }, () => {

                    balloonFinish.transform.Find("ClickTarget").SetOnClickEvent(() => {

                        if (antiChainClick) { return; }
                        antiChainClick = true;

                        balloonFinish.transform.Find(successResult + "/Animator").GetComponent<Animator>().Play("Adventure_" + successResult + "_Out");

                        self.StartCoroutine(self.ReloadCoroutine());

                        AddWaitTask("wait", 1.5f, () => { }
                        , () => {
                            Destroy(balloonFinish);

                            if (BigBalloon.newOverseasArea != string.Empty) {
                                Popup_NewOverseasArea.OpenPopup(BigBalloon.newOverseasArea);
                            }
                        });

                        if (BigBalloon.beforLevel != BigBalloon.afterLevel) {
                            LevelUp();
                        }
                    });
                });
            }
            else {

                // Level changed: the meter fills to 100 and the count runs to 0. The panel then
                // closes on its own with the out animation and LevelUp, and after two seconds it
                // is destroyed and the idle state reloads. In this branch the area popup is left
                // to LevelUp's OK button.
                before = BigBalloon.beforExpPercent;

                AddAnimationTask("FinishAdventure_Step2_Meter", 1f, 0f, 0f, before, 100f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
                    meter.localScale = new Vector3(r / 100, 1f, 1f);
                }, () => {
                });

                before = BigBalloon.beforRestExp;

                AddAnimationTask("FinishAdventure_Step2_Exp", 1f, 0f, 0f, before, 0f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
                    foreach (TextMesh g in restCount) {
                        g.text = "あと " + (int)r + "個";
                    }
                }, () => {

                    balloonFinish.transform.Find(successResult + "/Animator").GetComponent<Animator>().Play("Adventure_" + successResult + "_Out");

                    LevelUp();

                    AddWaitTask("wait", 2f, () => { }
                     , () => {
                         Destroy(balloonFinish);

                         self.StartCoroutine(self.ReloadCoroutine());
                     });
                });
            }
        }
    }

    /// <summary>
    /// Builds the level-up panel with the before and after level digits and the before and after
    /// food capacities. Its OK button plays the out animation, then removes the panel.
    /// </summary>
    public void LevelUp() {

        balloonLevelUp = Instantiate(Asset.Load("Balloon_LevelUp", typeof(GameObject)) as GameObject) as GameObject;
        balloonLevelUp.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
        balloonLevelUp.transform.localScale = new Vector3(1f, 1f, 1f);

        levelUpSpriteManager = (Asset.Load("Balloon_LevelUpSpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();

        Sound.PlaySEAutoChannel(Asset.Load("SE_Fanfare", typeof(AudioClip)) as AudioClip, 1f);

        // The tens slots are hidden below level 10. The ones digit is level % 10 and the tens
        // digit is level / 10. For example, 12 gives 1 and 2; 7 assigns a 0 tens sprite, but that
        // slot is hidden.
        if (BigBalloon.beforLevel < 10) {
            balloonLevelUp.transform.Find("Animator/Level/Number_Before/10").gameObject.SetActive(false);
        }

        if (BigBalloon.afterLevel < 10) {
            balloonLevelUp.transform.Find("Animator/Level/Number_After/10").gameObject.SetActive(false);
        }

        getLevelSprite = balloonLevelUp.transform.Find("Animator/Level/Number_Before/1").GetComponent<SpriteRenderer>();
        getLevelSprite.sprite = levelUpSpriteManager.GetSprite("LevelUpBefore_Number_" + BigBalloon.beforLevel % 10);

        getLevelSprite = balloonLevelUp.transform.Find("Animator/Level/Number_Before/10").GetComponent<SpriteRenderer>();
        getLevelSprite.sprite = levelUpSpriteManager.GetSprite("LevelUpBefore_Number_" + BigBalloon.beforLevel / 10);

        getLevelSprite = balloonLevelUp.transform.Find("Animator/Level/Number_After/1").GetComponent<SpriteRenderer>();
        getLevelSprite.sprite = levelUpSpriteManager.GetSprite("LevelUpAfter_Number_" + BigBalloon.afterLevel % 10);

        getLevelSprite = balloonLevelUp.transform.Find("Animator/Level/Number_After/10").GetComponent<SpriteRenderer>();
        getLevelSprite.sprite = levelUpSpriteManager.GetSprite("LevelUpAfter_Number_" + BigBalloon.afterLevel / 10);

        // "{0:#,0}" groups thousands, e.g. 12345 becomes "12,345" under a culture that groups with
        // commas, and zero prints as "0".
        balloonLevelUp.transform.Find("Animator/FoodStock/BeforCount").GetComponent<TextMesh>().text = string.Format("{0:#,0}", BigBalloon.beforeMaxFood) + " →";

        for (int i = 1; i <= 8; i++) {
            balloonLevelUp.transform.Find("Animator/FoodStock/BeforCount/OutLine" + i).GetComponent<TextMesh>().text = string.Format("{0:#,0}", BigBalloon.beforeMaxFood) + " →";
        }

        balloonLevelUp.transform.Find("Animator/FoodStock/AfterCount").GetComponent<TextMesh>().text = string.Format("{0:#,0}", BigBalloon.afterMaxFood);

        for (int i = 1; i <= 8; i++) {
            balloonLevelUp.transform.Find("Animator/FoodStock/AfterCount/OutLine" + i).GetComponent<TextMesh>().text = string.Format("{0:#,0}", BigBalloon.afterMaxFood);
        }

        // A local flag captured by the closure, so each panel built here has its own one-shot
        // guard.
        bool okClicked = false;

        balloonLevelUp.transform.Find("Animator/Button_OK").SetOnClickEvent(() => {

            if (okClicked) { return; }
            okClicked = true;

            balloonLevelUp.transform.Find("Animator").GetComponent<Animator>().Play("Balloon_LevelUp_Out");

            // After 1.5 s the panel is destroyed and the area popup opens if one was found.
            AddWaitTask("wait", 1.5f, () => { }
                , () => {
                    Destroy(balloonLevelUp);

                    if (BigBalloon.newOverseasArea != string.Empty) {
                        Popup_NewOverseasArea.OpenPopup(BigBalloon.newOverseasArea);
                    }
                });
        });
    }

    /// <summary>
    /// Static wrapper that forwards to Fly on self, so it needs a prior Initialize.
    /// </summary>
    public static void FlyBalloon() {
        self.Fly();
    }

    /// <summary>
    /// Launches the balloon. It clears returning, replaces any waiting or start prefab, and runs
    /// three 10-second tweens together: rise 0→500, shadow scale 100→0 and balloon scale 1→1.3.
    /// Completion of the rise chains into FlyStep2.
    /// </summary>
    public void Fly() {

        TaskAllClear();

        returning = false;

        if (balloonWait != null) {
            Destroy(balloonWait);
            balloonWait = null;
        }

        if (balloonStart != null) {
            Destroy(balloonStart);
            balloonStart = null;
        }

        balloonStart = Instantiate(Asset.Load("BalloonStart", typeof(GameObject)) as GameObject) as GameObject;
        balloonStart.transform.parent = transform;
        balloonStart.transform.localScale = new Vector3(1f, 1f, 1f);
        balloonStart.transform.localPosition = new Vector3(-21f, 373f, 0f);

        Transform balloonTF = balloonStart.transform.Find("BalloonStart");
        Transform shadowTF = balloonStart.transform.Find("Shadow");

        AddAnimationTask("FlyBalloon", 10f, 0f, 0f, 0f, 500f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(0, r, 0);
        }, () => {
            FlyStep2(balloonTF);
        });

        AddAnimationTask("FlyBalloon_Shadow", 10f, 0f, 0f, 100f, 0f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            shadowTF.localScale = new Vector3(r, r, 1f);
        }, () => { });

        AddAnimationTask("FlyBalloon_Scale", 10f, 0f, 0f, 1f, 1.3f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localScale = new Vector3(r, r, 1f);
        }, () => { });
    }

    /// <summary>
    /// A 60-second drift from (0, 500) to (-2100, 4000). Each tween writes only its own axis and
    /// reads the other from the current position, so both can run at once. balloonStart is
    /// destroyed when the Y tween ends.
    /// </summary>
    void FlyStep2(Transform balloonTF) {

        AddAnimationTask("FlyStep2_Y", 60f, 0f, 0f, 500f, 4000f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(balloonTF.localPosition.x, r, 0);
        }, () => {
            Destroy(balloonStart);
            balloonStart = null;
        });

        AddAnimationTask("FlyStep2_X", 60f, 0f, 0f, 0f, -2100f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(r, balloonTF.localPosition.y, 0);
        }, () => { });
    }

    /// <summary>
    /// Mirrors Fly on the way back. The balloon is placed at FlyStep2's end point with the larger
    /// scale and no shadow, and flies 60 seconds back to (0, 500), then ReturnStep2 lands it.
    /// </summary>
    public void Return() {

        TaskAllClear();

        returning = true;

        balloonStart = Instantiate(Asset.Load("BalloonStart", typeof(GameObject)) as GameObject) as GameObject;
        balloonStart.transform.parent = transform;
        balloonStart.transform.localScale = new Vector3(1f, 1f, 1f);
        balloonStart.transform.localPosition = new Vector3(-21f, 373f, 0f);

        Transform balloonTF = balloonStart.transform.Find("BalloonStart");
        Transform shadowTF = balloonStart.transform.Find("Shadow");
        // The shadow starts at zero so that ReturnStep2 can grow it as the balloon lands.
        shadowTF.localScale = new Vector3(0f, 0f, 0f);

        balloonTF.localPosition = new Vector3(-2100, 4000, 0);
        balloonTF.localScale = new Vector3(1.3f, 1.3f, 1f);

        AddAnimationTask("Return_Y", 60f, 0f, 0f, 4000f, 500f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(balloonTF.localPosition.x, r, 0);
        }, () => {
            ReturnStep2(balloonTF, shadowTF);
        });

        AddAnimationTask("Return_X", 60f, 0f, 0f, -2100f, 0f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(r, balloonTF.localPosition.y, 0);
        }, () => { });
    }

    /// <summary>
    /// The final 10-second leg reverses Fly's first leg: y goes 500→0, the shadow 0→100 and the
    /// scale 1.3→1. balloonStart is left in place, which ReloadCoroutine treats as a reason not to
    /// rebuild the board.
    /// </summary>
    public void ReturnStep2(Transform balloonTF, Transform shadowTF) {

        AddAnimationTask("ReturnBalloon", 10f, 0f, 0f, 500f, 0f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localPosition = new Vector3(0f, r, 0f);
        }, () => { });

        AddAnimationTask("ReturnBalloon_Shadow", 10f, 0f, 0f, 0f, 100f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            shadowTF.localScale = new Vector3(r, r, 1f);
        }, () => { });

        AddAnimationTask("ReturnBalloon_Scale", 10f, 0f, 0f, 1.3f, 1f, L3_Easing.Linear, () => { }, () => { }, (float r) => {
            balloonTF.localScale = new Vector3(r, r, 1f);
        }, () => { });
    }

    /// <summary>
    /// Static yield instructions shared by every CatAnimation run.
    /// </summary>
    static WaitForSeconds catAnimationCycle = new WaitForSeconds(0.3f);
    static WaitForSeconds catAnimationCycle2 = new WaitForSeconds(2f);

    /// <summary>
    /// Plays frames 1, 2, 3, 2 twice at 0.3 s each (2.4 s), then holds frame 1 for 2 s, so the loop
    /// lasts 4.4 s. It runs as long as the coroutine's owner is alive.
    /// </summary>
    public IEnumerator CatAnimation() {

        Sprite balloon_cat_1 = spriteManger.GetSprite("balloon_cat_1");
        Sprite balloon_cat_2 = spriteManger.GetSprite("balloon_cat_2");
        Sprite balloon_cat_3 = spriteManger.GetSprite("balloon_cat_3");

        while (true) {
            for(int i = 0; i < 2; i++) {
                catSprite.sprite = balloon_cat_1;
                yield return catAnimationCycle;
                catSprite.sprite = balloon_cat_2;
                yield return catAnimationCycle;
                catSprite.sprite = balloon_cat_3;
                yield return catAnimationCycle;
                catSprite.sprite = balloon_cat_2;
                yield return catAnimationCycle;
            }

            catSprite.sprite = balloon_cat_1;
            yield return catAnimationCycle2;
        }
    }
}
