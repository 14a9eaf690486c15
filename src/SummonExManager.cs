/*
 * Runs a timed summon event for each character id from GirlSetting.GetExCharacterIdList whose
 * UserData.GetExCharacterLevel is 0. SummonStart clones the hidden GirlBase template once per such
 * character, places the clones using the exPosition table and plays an intro effect. The effect's
 * completion callback calls AnimeStep2, which calls Summon after a wait; Summon starts the
 * controllers, the countdown and the rest-time display. Update counts down only while isEnable is
 * set and battle progress is allowed, then SummonEnd stops the controllers and shows the mini
 * banner again. Because isEnable and the controller list are static, the static TapAttack can
 * forward taps without an instance.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class SummonExManager : L2_MonoBehaviour {

	/// <summary>
	/// Seconds the countdown starts from; Summon copies it into timeLimit, so a change takes effect
	/// at the next Summon.
	/// </summary>
	public static float timeLimitSetting = 30;

	Transform TF;
    float timeLimit;
    /// <summary>
    /// Becomes true only in Summon and false in SummonEnd, so it stays false during the intro
    /// effect.
    /// </summary>
    static bool isEnable;

    GameObject baseObject;
    Transform parentTF;
    /// <summary>
    /// Rebuilt by every SummonStart; TapAttack reads it, and it is null until the first
    /// SummonStart.
    /// </summary>
    static List<SummonExController> summonExController;

    GameObject effectGO;
    Transform effectAlpfaTF, effectImage1TF, effectImage2_1TF, effectImage2_2TF, effectImage3TF;
    SpriteRenderer effectAlpfaSR, effectImage1SR, effectImage2_1SR, effectImage2_2SR, effectImage3SR;

    public static GameObject BonusChanceGO;
    public static GameObject MiniBannerGO;

    GameObject RestTimeGO;
    ImageNumber2 RestTimeNumber;
    SpriteRenderer RestTimeWhiteSR;

	/// <summary>
	/// Slot positions keyed first by how many controllers are on screen (1 to 6), then by 1-based
	/// slot index. Within a layout, y steps down by 70 and z differs per slot; a controller count
	/// above six has no entry.
	/// </summary>
	static Dictionary<int, Dictionary<int, Vector3>> exPosition = new Dictionary<int, Dictionary<int, Vector3>>{
		{6, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 170, -5) },
				{2, new Vector3(-510, 100, -15) },
				{3, new Vector3(-510, 30, -25) },
				{4, new Vector3(-510, -40, -35) },
				{5, new Vector3(-510, -110, -55) },
				{6, new Vector3(-510, -180, -80) },
			}
		},
		{5, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 145, -15) },
				{2, new Vector3(-510, 75, -25) },
				{3, new Vector3(-510, 5, -35) },
				{4, new Vector3(-510, -65, -55) },
				{5, new Vector3(-510, -135, -60) },
			}
		},
		{4, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 100, -15) },
				{2, new Vector3(-510, 30, -25) },
				{3, new Vector3(-510, -40, -35) },
				{4, new Vector3(-510, -110, -55) },
			}
		},
		{3, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 75, -25) },
				{2, new Vector3(-510, 5, -35) },
				{3, new Vector3(-510, -65, -55) },
			}
		},
		{2, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 30, -25) },
				{2, new Vector3(-510, -40, -35) },
			}
		},
		{1, new Dictionary<int, Vector3>{
				{1, new Vector3(-510, 5, -35) },
			}
		},
	};

	// Use this for initialization
	void Awake () {

		isEnable = false;
		TF = transform;

        baseObject = TF.Find("GirlBase").gameObject;
        parentTF = TF.Find("GirlParent");
		// The template is only cloned, never shown itself.
		baseObject.SetActive(false);

        // エフェクト
        effectGO = TF.Find("Effect").gameObject; effectGO.SetActive(false);
        effectAlpfaTF = TF.Find("Effect/Alpha");
        effectImage1TF = TF.Find("Effect/Image1");
        effectImage2_1TF = TF.Find("Effect/Image2_1");
        effectImage2_2TF = TF.Find("Effect/Image2_2");
        effectImage3TF = TF.Find("Effect/Image3");
		effectAlpfaSR = effectAlpfaTF.GetComponent<SpriteRenderer>();
		effectImage1SR = effectImage1TF.GetComponent<SpriteRenderer>();
		effectImage2_1SR = effectImage2_1TF.GetComponent<SpriteRenderer>();
		effectImage2_2SR = effectImage2_2TF.GetComponent<SpriteRenderer>();
		effectImage3SR = effectImage3TF.GetComponent<SpriteRenderer>();

        // 残り時間
        RestTimeNumber = TF.Find("RestTime/Count").GetComponent<ImageNumber2>();
        RestTimeWhiteSR = TF.Find("RestTime/White").GetComponent<SpriteRenderer>(); RestTimeWhiteSR.color = new Color(1, 1, 1, 0);
        // Called explicitly before RestTime is deactivated, because Unity does not run Awake on an
        // inactive object until it is activated.
        RestTimeNumber.Awake();
        RestTimeGO = TF.Find("RestTime").gameObject; RestTimeGO.SetActive(false);
    }

    // 召還パーティー開始
    public void SummonStart(){
		// A second start while the countdown is running is ignored.
		if(isEnable){ return; }
        StartAnimation();
        summonExController = new List<SummonExController>();
        
		string[] characterIdList = GirlSetting.GetExCharacterIdList();
        for (int i = 0; i < characterIdList.Length; i++){
			string characterId = characterIdList[i];
			// Only characters at level 0 get a clone.
			if(UserData.GetExCharacterLevel(characterId) != 0){ continue; }

			GameObject baseGO = GameObject.Instantiate(baseObject) as GameObject;
            baseGO.transform.parent = parentTF;
            // Assigning transform.parent keeps world scale by changing localScale, so the
            // template's local scale is copied back.
            baseGO.transform.localScale = baseObject.transform.localScale;

            SummonExController controller = baseGO.GetComponent<SummonExController>();
            controller.Initialize(characterId);
            summonExController.Add(controller);
		}

		// Positions depend on the final count, so this must run after the loop.
		SetPosition();

	}

	// 召還パーティー
	void Summon(){
        int count = 0;
		foreach (SummonExController controller in summonExController){
            count++;
            // i gives each wait task a distinct name ("wait_1", "wait_2", ...) and is copied so
            // each lambda keeps its own value.
            int i = count;
            SummonExController target = controller;

			// Each controller starts after its own random delay of 0 to 0.2 seconds, so they do
			// not all start on the same frame.
			AddWaitTask("wait_" + i, 0f + Random.Range(0f,0.2f), null, () => { target.SetStart(); } );
		}

		timeLimit = timeLimitSetting;
		isEnable = true;

		BonusChanceGO.SetActive(false);
		MiniBannerGO.SetActive(false);
        RestTimeGO.SetActive(true); RestTimeWhiteAnimation();
	}

	// Update is called once per frame
	void Update () {
		if(!isEnable){ return; }
		// The countdown pauses while battle progress is disabled.
		if(!BattleManager.enableBattleProgress){ return; }

		timeLimit -= Time.deltaTime;

		// Shows the value rounded up, e.g. 29.4 s left shows 30 and 0.3 s shows 1.
		RestTimeNumber.SetNumber((int)timeLimit + 1);

		// Once time goes negative the display is forced to 0 before the end, since the cast above
		// would show 1 for values between -1 and 0.
		if (timeLimit < 0f){
			RestTimeNumber.SetNumber(0);
			SummonEnd();
		}

	}

	void SummonEnd(){
		foreach (SummonExController controller in summonExController){
			controller.SetEnd();
		}

		isEnable = false;
		MiniBannerGO.SetActive(true);
        MiniBannerGO.GetComponent<MiniBannrtController>().ForceBanner(0);
		RestTimeGO.SetActive(false);
	}

    // 開始時演出
    void StartAnimation(){
        // Resets every effect sprite, so the intro starts the same way each time it is replayed.
        effectAlpfaSR.color = new Color(1, 1, 1, 0);
        effectImage1SR.color = new Color(1, 1, 1, 0);
        effectImage2_1SR.color = new Color(1, 1, 1, 0);
        effectImage2_2SR.color = new Color(1, 1, 1, 0);
        effectImage3SR.color = new Color(1, 1, 1, 1);
        effectImage3TF.localPosition = new Vector3(860, 0, -3);
        effectGO.SetActive(true);

        // The dark overlay's alpha goes from 0 to 0.3.
        AddAnimationTask("effectAlpfaSR", 0.5f, 0f, 0f, 0, 0.3f, L2.Easing.Linear, null, null, delegate(float r){ effectAlpfaSR.color = new Color(0, 0, 0, r); }, null );
        AddAnimationTask("effectImage1SR", 1.5f, 0f, 0f, 0, 1, L2.Easing.QuadraticIn, null, null, delegate (float r) { effectImage1SR.color = new Color(1, 1, 1, r); effectImage2_1SR.color = new Color(1, 1, 1, r); effectImage2_2SR.color = new Color(1, 1, 1, r); }, null);
        // Image1 turns one way while both Image2 pieces turn the other, offset 180 degrees from
        // each other.
        AddAnimationTask("effectImage1Rotate", 0.6f, 0f, 0f, 0f, 90f, L2.Easing.QuadraticIn, null, null, delegate (float r) { effectImage1TF.eulerAngles = new Vector3(0, 0, r); effectImage2_1TF.eulerAngles = new Vector3(0, 0, -225 - r); effectImage2_2TF.eulerAngles = new Vector3(0, 0, -45 - r); }, null);
        // The second rotation stage continues from 90 to 315, and its completion callback calls
        // AnimeStep2, which is the only path to Summon.
        AddAnimationTask("effectImage1Rotate", 2, 0f, 0f, 90f, 315, L2.Easing.QuarticOut, null, null, delegate (float r) { effectImage1TF.eulerAngles = new Vector3(0, 0, r); effectImage2_1TF.eulerAngles = new Vector3(0, 0, -225 - r); effectImage2_2TF.eulerAngles = new Vector3(0, 0, -45 - r); }, delegate () { AnimeStep2(); } );
        // Image3 slides from x 860 to 0, then the next task moves it on to -860.
        AddAnimationTask("effectImage3TF", 0.6f, 0.5f, 0f, 860, 0, L2.Easing.QuinticIn, null, null, delegate (float r) { effectImage3TF.localPosition = new Vector3(r, 0, -3); }, null );
        AddAnimationTask("effectImage3TF", 0.6f, 0f + 1.8f, 0f, 0, -860, L2.Easing.QuinticIn, null, null, delegate (float r) { effectImage3TF.localPosition = new Vector3(r, 0, -3); }, null );
    }

    void AnimeStep2(){
        // Summon follows one second after the intro's main rotation ends.
        AddWaitTask("Summon_wait", 1, null, () => { Summon(); });

        AddAnimationTask("effectAlpfaSR", 0.5f, 0.8f, 0f, 0.3f, 0, L2.Easing.Linear, null, null, delegate (float r) { effectAlpfaSR.color = new Color(0, 0, 0, r); }, null);
        AddAnimationTask("effectImage1SR", 1.3f, 0f, 0f, 1, 0, L2.Easing.QuadraticIn, null, null, delegate (float r) { effectImage1SR.color = new Color(1, 1, 1, r); effectImage2_1SR.color = new Color(1, 1, 1, r); effectImage2_2SR.color = new Color(1, 1, 1, r); }, null);
        // The rotation picks up at 315, where the intro's rotation stopped, so the motion runs on
        // without a jump.
        AddAnimationTask("effectImage1Rotate", 0.6f, 0f, 0f, 315f, 405, L2.Easing.QuadraticIn, null, null, delegate (float r) { effectImage1TF.eulerAngles = new Vector3(0, 0, r); effectImage2_1TF.eulerAngles = new Vector3(0, 0, -225 - r); effectImage2_2TF.eulerAngles = new Vector3(0, 0, -45 - r); }, null);
        AddAnimationTask("effectImage1Rotate", 2, 0f, 0f, 405, 625, L2.Easing.QuarticOut, null, null, delegate (float r) { effectImage1TF.eulerAngles = new Vector3(0, 0, r); effectImage2_1TF.eulerAngles = new Vector3(0, 0, -225 - r); effectImage2_2TF.eulerAngles = new Vector3(0, 0, -45 - r); }, () => { });
    }

    void RestTimeWhiteAnimation(){
        // Reschedules itself on completion, which gives a repeating 2-second pulse of the white
        // overlay.
        AddAnimationTask("RestTimeWhiteAnimation", 2, 0, 0, 0, 1, L2.Easing.QuinticJump, null, null, delegate (float r) { RestTimeWhiteSR.color = new Color(1, 1, 1, r); }, () => { RestTimeWhiteAnimation(); });
    }


    // タップ時
    public static void TapAttack(){
		// Taps are dropped during the intro and after the countdown ends.
		if(!isEnable){ return; }

		foreach (SummonExController controller in summonExController){
			controller.TapAttack();
		}
	}

	// 表示位置セット
	void SetPosition(){
		int count = 0;
		foreach (var controller in summonExController){
			count++;
			// With three controllers the lookup is exPosition[3][1..3], which places them at y 75,
			// 5 and -65.
			controller.TF.localPosition = exPosition[summonExController.Count][count];
		}
	}

}
