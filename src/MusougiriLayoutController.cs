/*
 * Plays the full-screen Musougiri sequence and then shows its result panel. SetStart creates the
 * layout prefab and calls EffectStart, which caches the child objects, hides them and hands the
 * slash template and its parent to MusougiriZangekiController through that class's static fields.
 * Control then moves forward through task callbacks. AnimationStep1 fades in the text and fire.
 * AnimationStep2 bursts the second fire and clears the text. AnimationStep3 spawns one slash for
 * each Musougiri.deadCount with a running counter, and AnimationStep4 fills the result digits from
 * Musougiri's static totals and sets up the click handlers. Each slash instance plays its own
 * frames and destroys itself.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class MusougiriLayoutController : L2_MonoBehaviour
{
    /// <summary>
    /// Holds the instance created by SetStart; because it is static, each later SetStart call
    /// replaces the reference.
    /// </summary>
    private static GameObject GO;
    private Transform TF;
	
	/// <summary>
	/// Starts at alpha 0; the LastFlash tasks raise it to 1 before the result panel appears and
	/// lower it again afterwards.
	/// </summary>
	private UISprite WhiteOut; // 白フラッシュ

    // Musougiri
	private GameObject MusougiriGO; // アニメーション前半
    private UITexture MusougiriBackgroundUT; // 背景テクスチャ
    private UISprite MusougiriBackgroundAlphaUS; // 背景alpha
    private Transform MusougiriTextTF; // テキスト親TF
    private GameObject MusougiriZangekiBaseGO; // 斬撃エフェクトベースGO
    private Transform MusougiriZangekiParentTF; // 斬撃エフェクト親TF
	private Transform MusougiriCountTF; // 斬撃数親TF

	
	private GameObject ResultGO; // リザルト親GO
	
	/// <summary>
	/// Stays false until the result panel's closing fade completes; until then the Background click
	/// handler ignores clicks.
	/// </summary>
	private bool enbaleClick;

    private UISprite text1;
    private UISprite text2;
    private UISprite text3;
    private UISprite text4;
    private UISprite text1White;
    private UISprite text2White;
    private UISprite text3White;
    private UISprite text4White;
    private UISprite fire;
    private UISprite fire2;
    private Transform fire2TF;
    private UISprite Number_1US;
    private UISprite Number_10US;
	
	/// <summary>
	/// Read by the Background click handler in AnimationStep4 to choose between ending a RaidBoss2
	/// battle and returning to the raid boss scene.
	/// </summary>
	public static bool isRaidboss2;

    /// <summary>
    /// Entry point. The prefab is parented under the layout root, and its scale and position are
    /// reset before EffectStart runs. Each call adds 1 to both daily mission counters.
    /// </summary>
    public static void SetStart()
    {
        GO = Instantiate(Asset.Load("Layout_Musougiri", typeof(GameObject)) as GameObject) as GameObject;
        GO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
        GO.transform.localScale = new Vector3(1, 1, 1);
        GO.transform.localPosition = new Vector3(0, 0, 0);
        GO.GetComponent<MusougiriLayoutController>().EffectStart();

        //デイリーミッション記録
        DailyMission.UpResultIfNeed("RaidBossMusouGiriCount", String.Empty, 1);

        //デイリーミッション記録
        DailyMission.UpResultIfNeed("RaidBossBattleCount", String.Empty, 1);
    }

    public void EffectStart()
    {
        // Clears any tasks left on this component and stops all sound before the sequence starts
        // its own.
        TaskAllClear();
        Sound.AllSoundStop();

        TF = transform;

        WhiteOut = TF.Find("White").GetComponent<UISprite>();
        WhiteOut.alpha = 0;

        //無双斬りアニメーション前半
        MusougiriGO = TF.Find("Musougiri").gameObject;
        MusougiriBackgroundUT = TF.Find("Musougiri/Background").GetComponent<UITexture>();
        MusougiriBackgroundAlphaUS = TF.Find("Musougiri/BackgroundAlpha").GetComponent<UISprite>();
        MusougiriBackgroundUT.alpha = 0;
        MusougiriBackgroundAlphaUS.alpha = 0;
        MusougiriBackgroundUT.mainTexture = Asset.Load("BackgroundImage_kazan", typeof(Texture2D)) as Texture2D;

        MusougiriTextTF = TF.Find("Musougiri/Text");

        MusougiriZangekiBaseGO = TF.Find("Musougiri/ZangekiBase").gameObject;
        MusougiriZangekiParentTF = TF.Find("Musougiri/ZangekiParent");

        MusougiriCountTF = TF.Find("Musougiri/Count");//撃破数表示

        // Hides the children already under ZangekiParent; new slashes are cloned into it one at a
        // time by MusougiriZangekiController.
        Control.SetChildrenActive(MusougiriZangekiParentTF.gameObject, false);//斬撃エフェクトは子を非アクティブにして、斬撃が来る度にアクティブにする

        MusougiriTextTF.gameObject.SetActive(false);
        // ZangekiBase is the template that MusougiriZangekiController clones. Because it is
        // inactive here, each clone starts inactive until StartZangeki turns it on.
        MusougiriZangekiBaseGO.SetActive(false);
        MusougiriCountTF.gameObject.SetActive(false);

        //斬撃エフェクトControllerに渡す値
        MusougiriZangekiController.baseObject = TF.Find("Musougiri/ZangekiBase").gameObject;
        // This parent, together with baseObject above, must be assigned before AnimationStep3
        // first calls MusougiriZangekiController.SetStart.
        MusougiriZangekiController.parentTF = TF.Find("Musougiri/ZangekiParent");

        //リザルト
        ResultGO = TF.Find("Result").gameObject;

        MusougiriGO.SetActive(true);
        ResultGO.SetActive(false);

        gameObject.SetActive(true);

        // From here on, each step is reached through task callbacks rather than direct calls.
        AnimationStep1();

    }

    private void AnimationStep1()
    {
        Sound.PlayBGM("BGM_Boss", 0.4f);

        //無双斬りアニメーション前半
        text1 = MusougiriTextTF.Find("Musougiri_Text1").GetComponent<UISprite>();
        text2 = MusougiriTextTF.Find("Musougiri_Text2").GetComponent<UISprite>();
        text3 = MusougiriTextTF.Find("Musougiri_Text3").GetComponent<UISprite>();
        text4 = MusougiriTextTF.Find("Musougiri_Text4").GetComponent<UISprite>();

        text1White = MusougiriTextTF.Find("Musougiri_Text1White").GetComponent<UISprite>();
        text2White = MusougiriTextTF.Find("Musougiri_Text2White").GetComponent<UISprite>();
        text3White = MusougiriTextTF.Find("Musougiri_Text3White").GetComponent<UISprite>();
        text4White = MusougiriTextTF.Find("Musougiri_Text4White").GetComponent<UISprite>();

        fire = MusougiriTextTF.Find("Musougiri_Fire").GetComponent<UISprite>();
		
		fire2 = MusougiriTextTF.Find("Musougiri_Fire2").GetComponent<UISprite>();
		fire2TF = MusougiriTextTF.Find("Musougiri_Fire2");
		
        // All text, white overlay and fire sprites start hidden; the tasks below fade them in.
        text1.alpha = 0;
        text2.alpha = 0;
        text3.alpha = 0;
        text4.alpha = 0;

        text1White.alpha = 0;
        text2White.alpha = 0;
        text3White.alpha = 0;
        text4White.alpha = 0;

        fire.alpha = 0;
		
		fire2.alpha = 0;

        //斬撃数表示
        Number_1US = MusougiriCountTF.Find("Number_1").GetComponent<UISprite>();
        Number_10US = MusougiriCountTF.Find("Number_10").GetComponent<UISprite>();
        // The counter starts at 1 with the tens digit hidden; CountQuake rewrites it for each
        // slash.
        Number_1US.spriteName = "Musougiri_Number_1";
        Number_10US.gameObject.SetActive(false);

        MusougiriTextTF.gameObject.SetActive(true);

        //テキスト以外の中央部の背景うすくする
        AddAnimationTask("MusougiriBackgroundAlphaUS", 0.5f, 0.0f, 0.0f, 0, 1, Easing.Linear,
                         null,
                         null,
                         r =>
                          {
                              MusougiriBackgroundAlphaUS.alpha = r;
                          },
                         null);

        // White overlay copies of the four text sprites fade in first; when this task completes,
        // the normal text is set fully visible underneath them.
        AddAnimationTask("Text", 0.5f, 0.0f, 0.0f, 0, 1, Easing.Linear,
                         null,
                         null,
                         r => {
                             text1White.alpha = r;
                             text2White.alpha = r;
                             text3White.alpha = r;
                             text4White.alpha = r;
                         },
                         () => {
                             text1.alpha = 1;
                             text2.alpha = 1;
                             text3.alpha = 1;
                             text4.alpha = 1;
                         });

        // Has the same task name as the task above. It takes the white overlay from 1 back to 0
        // with QuinticIn easing, leaving the normal text showing.
        AddAnimationTask("Text", 1, 0.0f, 0.0f, 1, 0, Easing.QuinticIn,
                         null,
                         null,
                         r => {
                             text1White.alpha = r;
                             text2White.alpha = r;
                             text3White.alpha = r;
                             text4White.alpha = r;
                         },
                         null);

        // The fire glow fades from 0 to 1 with QuinticIn easing.
        AddAnimationTask("Fire", 1, 0.5f, 0.0f, 0, 1, Easing.QuinticIn,
                         null,
                         null,
                         r => {
                             fire.alpha = r;
                         },
                         null);

        // After a 2 second wait the sequence moves on to AnimationStep2.
        AddWaitTask("wait", 2,
                    null,
                    () =>
                    {
                        AnimationStep2();
                    });
    }

    private void AnimationStep2()
    {
		// fire2 is collapsed to zero scale so the Flash task can grow it from nothing.
		fire2TF.localScale = new Vector3(0,0,0);
        AddAnimationTask("Flash", 0.3f, 0.0f, 0.0f, 0, 1, Easing.Linear,
                         null,
                         null,
                         r => {
                             fire2.alpha = r;
                             // Scale is ten times the tween value, so r = 0.5 gives a scale of 5
                             // on each axis and r = 1 gives 10.
                             fire2TF.localScale = new Vector3(r * 10,r * 10,r * 10);
                         },
                         () => {
                            //テキストと炎を消す
                            text1.alpha = 0;
                            text2.alpha = 0;
                            text3.alpha = 0;
                            text4.alpha = 0;

                            text1White.alpha = 0;
                            text2White.alpha = 0;
                            text3White.alpha = 0;
                            text4White.alpha = 0;

                            fire.alpha = 0;
							
                            // Slashes start only after the fire2 burst has finished and the text
                            // and fire are cleared.
                            AnimationStep3();
                         });
						
						
				// A second task under the same Flash name takes fire2 alpha from 1 back to 0.
				AddAnimationTask("Flash", 0.3f, 0.0f, 0.0f, 1, 0, Easing.Linear,
                         null,
                         null,
                         r => {
                             fire2.alpha = r;
                         },
                         null);	 
                         
    }

    /// <summary>
    /// Running slash count. Each loop iteration copies it into a local, because the wait callbacks
    /// run later, when the field already holds its final value.
    /// </summary>
    private int kiriCount;
    /// <summary>
    /// Queues one slash per defeat. With a Musougiri.deadCount of 0 the loop never runs, so
    /// LastFlash and AnimationStep4 are queued directly instead.
    /// </summary>
    private void AnimationStep3()
    {
        // The background texture becomes fully visible for the slash phase.
        MusougiriBackgroundUT.alpha = 1;

        kiriCount = 0;
        float timing = 0;

        MusougiriCountTF.gameObject.SetActive(true);

        var totalKiriCount = Musougiri.deadCount;
        if (totalKiriCount <= 0)
        {
            AddAnimationTask("LastFlash", 0.2f, 0.0f, 0.0f, 0, 1, Easing.Linear, null, null,
                             r => { WhiteOut.alpha = r; }, () => { AnimationStep4(); });
        }
        for (int i = 1; i <= totalKiriCount; i++)
        {
            kiriCount ++;
            
            // Delay before each slash: 0 for the first, 0.2 for slashes 2 to 4, 0.1 for slashes 5
            // to 9 and 0.05 from slash 10 on. With a deadCount of 6 the delays are 0, 0.2, 0.2,
            // 0.2, 0.1 and 0.1.
            if (i == 1)
            {
                timing = 0;
            }
            else if (i < 5)
            {
                timing = 0.2f;
            }
            else if (i < 10)
            {
                timing = 0.1f;
            }
            else
            {
                timing = 0.05f;
            }
            
            // A for loop variable is shared by every closure created in the loop, so without these
            // copies each callback would see the final values instead of its own slash number.
            var kiriCount_copy = kiriCount;
            var i_copy = i;
            AddWaitTask("AnimationStep3Wait", timing,
                    null,
                    () =>
                    {
                        // Each callback updates and shakes the counter, then spawns one slash
                        // effect.
                        CountQuake(kiriCount_copy);
                        MusougiriZangekiController.SetStart();
                        
                        // Only the callback for the last slash queues LastFlash, which whites out
                        // the screen and then runs AnimationStep4.
                        if (i_copy == totalKiriCount)//最後のエフェクトなら
                        {
                            AddAnimationTask("LastFlash", 0.2f, 0.0f, 0.0f, 0, 1, Easing.Linear,
                                             null,
                                             null,
                                             r => {
                                                 WhiteOut.alpha = r;
                                             },
                                             () => {
                                                AnimationStep4();
                                             });
                        }
                    });
        }
    }
    
    private void CountQuake(int kiriCount_copy)
    {
        // Cancels any shake still running, so a fast run of slashes keeps only one shake task at a
        // time.
        TaskCancel("CountQuake");
        // The units digit comes from the remainder. For a count of 23 this gives
        // Musougiri_Number_3, and the tens sprite below gets 23 / 10 = 2.
        Number_1US.spriteName = "Musougiri_Number_" + kiriCount_copy % 10;
        
        // The tens digit is turned on once the count reaches 10.
        if (kiriCount_copy >= 10)
        {
            Number_10US.spriteName = "Musougiri_Number_" + kiriCount_copy / 10;
            Number_10US.gameObject.SetActive(true);
        }

        // Both the from and to values are 0, so the tween value is unused; the update callback
        // only serves as a hook that runs while the 0.2 second task lasts.
        AddAnimationTask("CountQuake", 0.2f, 0.0f, 0.0f, 0, 0, Easing.Linear,
                            null,
                            null,
                            r => {
                                int deltaX = 0;
                                if(kiriCount_copy >= 10)
                                {
                                    deltaX = 100;
                                }

                                // Integer Random.Range excludes its upper bound, so each offset
                                // lies between -10 and 9. With two digits, the jitter is centred
                                // 100 units to the right.
                                MusougiriCountTF.localPosition = new Vector3(deltaX + UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0);
                            },
                            ()=>{
                            });
    }


    private void AnimationStep4()
    {
		// The slash phase is hidden and the result panel is shown in its place.
		MusougiriGO.SetActive(false);
		ResultGO.SetActive(true);
		
		ResultGO.transform.Find("PaperStorm").gameObject.SetActive(true);
        ResultGO.transform.Find("Background").GetComponent<UITexture>().mainTexture = Asset.Load("BackgroundImage_kazan", typeof(Texture2D)) as Texture2D;

        // isTargetMeter selects which unit labels appear beside the defeat count: Meter and Hon
        // when true, Hiki when false.
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Meter").gameObject.SetActive( Musougiri.isTargetMeter);
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Hon").gameObject.SetActive( Musougiri.isTargetMeter);
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Hiki").gameObject.SetActive(!Musougiri.isTargetMeter);
        UISprite DeadCount = ResultGO.transform.Find("DeadCount/Number_1").GetComponent<UISprite>();
        UISprite DeadCount2 = ResultGO.transform.Find("DeadCount/Number_10").GetComponent<UISprite>();
        // The defeat count uses a units sprite and a tens sprite; the tens sprite is hidden below
        // 10.
        DeadCount.spriteName = "Musougiri_Result_RedNumber_" + (Musougiri.deadCount % 10);
        if (Musougiri.deadCount >= 10)
        {
            DeadCount2.spriteName = "Musougiri_Result_RedNumber_" + (Musougiri.deadCount / 10);
            DeadCount2.gameObject.SetActive(true);
        }
        else
        {
            DeadCount2.gameObject.SetActive(false);
        }


        // 旗を取った数
        int flagGot = Musougiri.getFlag;
        // Clamped to 9999 so the four digit sprites can show it; the clamped value is also what
        // goes to the daily mission record.
        if (flagGot > 9999)
        {
            flagGot = 9999;
        }

        DailyMission.UpResultIfNeed("RaidBossFlagCount",
            String.Empty, flagGot);

        UISprite Flag = ResultGO.transform.Find("Flag/Number_1").GetComponent<UISprite>();
        UISprite Flag2 = ResultGO.transform.Find("Flag/Number_10").GetComponent<UISprite>();
        UISprite Flag3 = ResultGO.transform.Find("Flag/Number_100").GetComponent<UISprite>();
        UISprite Flag4 = ResultGO.transform.Find("Flag/Number_1000").GetComponent<UISprite>();
        UISprite Flag5 = ResultGO.transform.Find("Flag/Comma").GetComponent<UISprite>();
        // The higher digits and the comma start hidden and are switched on only when the value
        // reaches their place.
        Flag2.gameObject.SetActive(false);
        Flag3.gameObject.SetActive(false);
        Flag4.gameObject.SetActive(false);
        Flag5.gameObject.SetActive(false);
        Flag.spriteName = "Musougiri_Result_GoldNumber_" + (flagGot % 10);
        if (flagGot >= 10)
        {
            // Each place is (value % 10^(n+1)) / 10^n. For 1234 the places are 4, 3, 2 and 1, and
            // the comma appears together with the thousands digit.
            Flag2.spriteName = "Musougiri_Result_GoldNumber_" + ((flagGot % 100) / 10);
            Flag2.gameObject.SetActive(true);
        }
        if (flagGot >= 100)
        {
            Flag3.spriteName = "Musougiri_Result_GoldNumber_" + ((flagGot % 1000) / 100);
            Flag3.gameObject.SetActive(true);
        }
        if (flagGot >= 1000)
        {
            Flag4.spriteName = "Musougiri_Result_GoldNumber_" + ((flagGot % 10000) / 1000);
            Flag4.gameObject.SetActive(true);
            Flag5.gameObject.SetActive(true);
        }

        // コアメダルを取った数
        int medalGot = Musougiri.getMedal;
        if (medalGot > 9999)
        {
            medalGot = 9999;
        }

        DailyMission.UpResultIfNeed("RaidBossMedalCount",
            String.Empty, medalGot);
        UISprite Medal = ResultGO.transform.Find("Medal/Number_1").GetComponent<UISprite>();
        UISprite Medal2 = ResultGO.transform.Find("Medal/Number_10").GetComponent<UISprite>();
        UISprite Medal3 = ResultGO.transform.Find("Medal/Number_100").GetComponent<UISprite>();
        UISprite Medal4 = ResultGO.transform.Find("Medal/Number_1000").GetComponent<UISprite>();
        UISprite Medal5 = ResultGO.transform.Find("Medal/Comma").GetComponent<UISprite>();
        Medal2.gameObject.SetActive(false);
        Medal3.gameObject.SetActive(false);
        Medal4.gameObject.SetActive(false);
        Medal5.gameObject.SetActive(false);
        Medal.spriteName = "Musougiri_Result_SilverNumber_" + (medalGot % 10);
        if (medalGot >= 10)
        {
            Medal2.spriteName = "Musougiri_Result_SilverNumber_" + ((medalGot % 100) / 10);
            Medal2.gameObject.SetActive(true);
        }
        if (medalGot >= 100)
        {
            Medal3.spriteName = "Musougiri_Result_SilverNumber_" + ((medalGot % 1000) / 100);
            Medal3.gameObject.SetActive(true);
        }
        if (medalGot >= 1000)
        {
            Medal4.spriteName = "Musougiri_Result_SilverNumber_" + ((medalGot % 10000) / 1000);
            Medal4.gameObject.SetActive(true);
            Medal5.gameObject.SetActive(true);
        }

        // Food uses the same clamp and silver digits but is not reported to the daily missions.
        int foodGot = Musougiri.getFood;
        if (foodGot > 9999)
        {
            foodGot = 9999;
        }
        UISprite Food = ResultGO.transform.Find("Food/Number_1").GetComponent<UISprite>();
        UISprite Food2 = ResultGO.transform.Find("Food/Number_10").GetComponent<UISprite>();
        UISprite Food3 = ResultGO.transform.Find("Food/Number_100").GetComponent<UISprite>();
        UISprite Food4 = ResultGO.transform.Find("Food/Number_1000").GetComponent<UISprite>();
        UISprite Food5 = ResultGO.transform.Find("Food/Comma").GetComponent<UISprite>();
        Food2.gameObject.SetActive(false);
        Food3.gameObject.SetActive(false);
        Food4.gameObject.SetActive(false);
        Food5.gameObject.SetActive(false);
        Food.spriteName = "Musougiri_Result_SilverNumber_" + (foodGot % 10);
        if (foodGot >= 10)
        {
            Food2.spriteName = "Musougiri_Result_SilverNumber_" + ((foodGot % 100) / 10);
            Food2.gameObject.SetActive(true);
        }
        if (foodGot >= 100)
        {
            Food3.spriteName = "Musougiri_Result_SilverNumber_" + ((foodGot % 1000) / 100);
            Food3.gameObject.SetActive(true);
        }
        if (foodGot >= 1000)
        {
            Food4.spriteName = "Musougiri_Result_SilverNumber_" + ((foodGot % 10000) / 1000);
            Food4.gameObject.SetActive(true);
            Food5.gameObject.SetActive(true);
        }

        // One second into the result panel, the boss BGM is stopped and the fanfare clip is played
        // through PlayBGM.
        AddWaitTask("BGMWait", 1.0f,
                    null,
                    () =>
                    {
                        Sound.StopBGM();
                        Sound.PlayBGM(Asset.Load("SE_Fanfare2", typeof(AudioClip)) as AudioClip, false, 0.7f);
                    });

        // The white-out fades from 1 back to 0 over the result panel; the completion of this fade
        // is what enables clicks on the Background.
        AddAnimationTask("LastFlash", 1.0f, 0.5f, 0.0f, 1, 0, Easing.Linear,
                         null,
                         null,
                         r => {
                             WhiteOut.alpha = r;
                         },
                         () => {
                            enbaleClick = true;
                         });

        // Tapping the background leaves the result screen. It calls
        // RaidBoss2BattleManager.BattleEnd when isRaidboss2 is set, and otherwise changes to
        // RaidBossScene.
        ClickEvent.SetOnClickEvent(ResultGO.transform.Find("Background"), () => {
                
                if (!enbaleClick)
                {
                    return;
                }

                if (MusougiriLayoutController.isRaidboss2)
                {
                    RaidBoss2BattleManager.BattleEnd();
                }
                else
                {
                    Control.ChangeScene("RaidBossScene", "Layout_RaidBoss", true);
                }
                
              
            });

        // A Banner click opens the raid boss shop and does not wait for enbaleClick.
        ClickEvent.SetOnClickEvent(ResultGO.transform.Find("Banner"), () => { Control.ChangeScene("ShopScene", "Layout_RaidBossShop", false); });

    }
}


//無双斬りが来るたびにアクティブになって、勝手に消える
public class MusougiriZangekiController : L2_MonoBehaviour
{
    /// <summary>
    /// The template and parent are static and are set by MusougiriLayoutController.EffectStart;
    /// SetStart depends on both being assigned.
    /// </summary>
    public static GameObject baseObject;
    public static Transform parentTF;
    private Transform TF;
    private UISprite Zangeki;
    /// <summary>
    /// Each call clones one slash under parentTF, resets its local scale and position, and starts
    /// it at once.
    /// </summary>
    public static void SetStart()
    {
        var GO = Instantiate(baseObject) as GameObject;
        var TF = GO.transform;

        TF.parent = parentTF;
        TF.localScale = new Vector3(1, 1, 1);
        TF.localPosition = new Vector3(0, 0, 0);

        GO.GetComponent<MusougiriZangekiController>().StartZangeki();
    }

    public void StartZangeki()
    {
        TF = transform;
        //3種類から斬撃をランダムに選択
        int zangekiNumber = UnityEngine.Random.Range(1, 4);

        // Y rotation is either 0 or 180, which mirrors the slash half the time, and Z rotation is
        // any whole degree from 0 to 359.
        TF.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 2) * 180, UnityEngine.Random.Range(0, 360));

        //効果音鳴らす
        Sound.PlaySE(Asset.Load("SE_0009_take02", typeof(AudioClip)) as AudioClip, 1, 1f);
        
        Zangeki = TF.Find("Zangeki").GetComponent<UISprite>();

        // Sprite names follow Musougiri_Zangeki{type}_{frame}. Frame 1 shows first, and frames 2
        // and 3 are set by the two short waits below.
        Zangeki.spriteName = "Musougiri_Zangeki" + zangekiNumber + "_" + "1";
        // The clone comes from an inactive template, so it is switched on here.
        gameObject.SetActive(true);

        AddWaitTask("Zangeki", 0.03f,
            null,
            () =>
            {
                Zangeki.spriteName = "Musougiri_Zangeki" + zangekiNumber + "_" + "2";
            });

        AddWaitTask("Zangeki", 0.03f,
            null,
            () =>
            {
                Zangeki.spriteName = "Musougiri_Zangeki" + zangekiNumber + "_" + "3";
            });

        //3コマめが出た0.5秒後に消える
        AddAnimationTask("Zangeki", 0.5f, 0.0f, 0.0f, 1, 0, Easing.Linear,
             () => { },
             () => { },
             r => { Zangeki.alpha = r;},
             () =>
             {
                 // Each slash destroys its own GameObject when its fade ends, so no other code has
                 // to clean up the clones.
                 Destroy(gameObject);
             });

	}
}
