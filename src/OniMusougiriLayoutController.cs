/*
 * Plays a full-screen "musougiri" cutscene and then a result screen, and hands control back to a
 * raid-boss flow when the result is clicked. SetStart instantiates the layout and calls
 * EffectStart, which caches child nodes and starts AnimationStep1. Each step schedules timed tasks
 * whose completion callbacks start the next step, running through AnimationStep5. The count of
 * cuts and the rewards shown all come from static fields on Musougiri. Clicks are ignored until
 * the final fade sets enbaleClick.
 */
using UnityEngine;

public class OniMusougiriLayoutController : com.dornetro.unityLibraries.L2_MonoBehaviour
{

	/// <summary>
	/// Holds the instance most recently created by SetStart; each call replaces it with a new
	/// instance.
	/// </summary>
	static GameObject GO;

    /// <summary>
    /// Read only by the result click handler, where it picks between
    /// RaidBoss2BattleManager.BattleEnd and loading RaidBossScene; this class never assigns it.
    /// </summary>
    public static bool isRaidboss2;

	Transform TF;
	UISprite WhiteOut;

	GameObject MusougiriGO;
	UITexture MusougiriBackgroundUT;
	UISprite MusougiriBackgroundAlphaUS;
	Transform MusougiriTextTF;
	GameObject MusougiriZangekiBaseGO;
	Transform MusougiriZangekiParentTF;
	Transform MusougiriCountTF;

	GameObject ResultGO;

	/// <summary>
	/// Gate for the result click handler; it defaults to false on each new instance and is set to
	/// true only when the final WhiteOut fade in AnimationStep5 completes.
	/// </summary>
	bool enbaleClick;


	UISprite text1;
	UISprite text2;
	UISprite text3;
	UISprite text4;
	UISprite text1White;
	UISprite text2White;
	UISprite text3White;
	UISprite text4White;
	UISprite fire;
	UISprite fire2;
	Transform fire2TF;
	UISprite textOni;
	Transform textOniTF;
	UISprite alpha2;
	UISprite Number_1US;
	UISprite Number_10US;

	/// <summary>
	/// Running cut counter rebuilt by the loop in AnimationStep4; each scheduled callback gets its
	/// own copy of the value.
	/// </summary>
	int kiriCount;

	public static void SetStart ()
	{
		// Instantiates the prefab, parents it to the layout root and resets its scale and position
		// so it sits at the root's origin. EffectStart then schedules the first animation step,
		// and the lines after it run straight away rather than after the animation.
		GO = Instantiate (com.dornetro.unityLibraries.L2.Asset.Load ("Layout_OniMusougiri", typeof(GameObject)) as GameObject) as GameObject;
		GO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		GO.transform.localScale = new Vector3 (1f, 1f, 1f);
		GO.transform.localPosition = new Vector3 (0f, 0f, 0f);
		GO.GetComponent<OniMusougiriLayoutController> ().EffectStart ();
        // Copies the cleared-enemy count for the current raid boss and time-table slot from
        // UserData into the battle manager, then adds 1 each to two daily-mission counters.
        RaidBoss2BattleManager.playingFieldClearEnemyCount = UserData.RaidBoss2_GetClearFieldEnemyCount(RaidBoss2.currentRaidBossId, RaidBoss2BattleManager.playingTimeTableNumber);
        DailyMission.UpResultIfNeed("RaidBossMusouGiriCount", string.Empty, 1);
		DailyMission.UpResultIfNeed ("RaidBossBattleCount", string.Empty, 1);
	}

	public void EffectStart ()
	{
		// Clears any pending tasks first so nothing left from an earlier run fires into the
		// freshly cached references below.
		TaskAllClear ();

		Sound.AllSoundStop();

		TF = transform;

		WhiteOut = TF.Find ("White").GetComponent<UISprite> ();
		WhiteOut.alpha = 0f;
		MusougiriGO = TF.Find ("Musougiri").gameObject;
		MusougiriBackgroundUT = TF.Find("Musougiri/Background").GetComponent<UITexture>();
		MusougiriBackgroundAlphaUS = TF.Find("Musougiri/BackgroundAlpha").GetComponent<UISprite>();

		MusougiriBackgroundUT.alpha = 0f;
		MusougiriBackgroundAlphaUS.alpha = 0f;
		MusougiriBackgroundUT.mainTexture = com.dornetro.unityLibraries.L2.Asset.Load ("BackgroundImage_darkFlame", typeof(Texture2D)) as Texture2D;

		MusougiriTextTF = TF.Find ("Musougiri/Text");
		MusougiriZangekiBaseGO = TF.Find ("Musougiri/ZangekiBase").gameObject;
		MusougiriZangekiParentTF = TF.Find ("Musougiri/ZangekiParent");
		MusougiriCountTF = TF.Find ("Musougiri/Count");
		// Every animated part starts hidden or fully transparent; the animation steps turn each
		// one on when it is needed.
		com.dornetro.unityLibraries.L2.Control.SetChildrenActive (MusougiriZangekiParentTF.gameObject, false);
		MusougiriTextTF.gameObject.SetActive (false);
		MusougiriZangekiBaseGO.SetActive(false);
		MusougiriCountTF.gameObject.SetActive(false);

		// These statics must be set before AnimationStep4 calls
		// MusougiriZangekiController.SetStart.
		MusougiriZangekiController.baseObject = TF.Find ("Musougiri/ZangekiBase").gameObject;
		MusougiriZangekiController.parentTF = TF.Find ("Musougiri/ZangekiParent");



		ResultGO = TF.Find ("Result").gameObject;
		
		MusougiriGO.SetActive (true);
		// The result panel stays hidden until AnimationStep5 swaps it in for the Musougiri panel.
		ResultGO.SetActive (false);
		gameObject.SetActive (true);

		AnimationStep1 ();
	}

	void AnimationStep1 ()
	{
		Sound.PlayBGM("BGM_Boss", 0.4f);
		text1 = MusougiriTextTF.Find ("Musougiri_Text1").GetComponent<UISprite> ();
		text2 = MusougiriTextTF.Find ("Musougiri_Text2").GetComponent<UISprite> ();
		text3 = MusougiriTextTF.Find ("Musougiri_Text3").GetComponent<UISprite> ();
		text4 = MusougiriTextTF.Find ("Musougiri_Text4").GetComponent<UISprite> ();

		text1White = MusougiriTextTF.Find ("Musougiri_Text1White").GetComponent<UISprite> ();
		text2White = MusougiriTextTF.Find ("Musougiri_Text2White").GetComponent<UISprite> ();
		text3White = MusougiriTextTF.Find ("Musougiri_Text3White").GetComponent<UISprite> ();
		text4White = MusougiriTextTF.Find ("Musougiri_Text4White").GetComponent<UISprite> ();

		fire = MusougiriTextTF.Find ("Musougiri_Fire").GetComponent<UISprite> ();
		fire2 = MusougiriTextTF.Find ("Musougiri_Fire2").GetComponent<UISprite> ();
		fire2TF = MusougiriTextTF.Find ("Musougiri_Fire2");
		textOniTF = MusougiriTextTF.Find ("Musougiri_Text_Oni");
		textOni = textOniTF.GetComponent<UISprite>();

		alpha2 = MusougiriTextTF.Find ("Alpha").GetComponent<UISprite> ();

		text1.alpha = 0f;
		text2.alpha = 0f;
		text3.alpha = 0f;
		text4.alpha = 0f;
		text1White.alpha = 0f;
		text2White.alpha = 0f;
		text3White.alpha = 0f;
		text4White.alpha = 0f;
		fire.alpha = 0f;
		fire2.alpha = 0f;
		textOni.alpha = 0f;
		alpha2.alpha = 0f;

		Number_1US = MusougiriCountTF.Find ("Number_1").GetComponent<UISprite> ();
		Number_10US = MusougiriCountTF.Find ("Number_10").GetComponent<UISprite> ();
		// The counter starts by showing a single "1" with the tens digit hidden; CountQuake takes
		// over the digits once cuts begin.
		Number_1US.spriteName = "Musougiri_Number_1";
		Number_10US.gameObject.SetActive (false);

		MusougiriTextTF.gameObject.SetActive (true);

		AddAnimationTask ("MusougiriBackgroundAlphaUS", 0.1f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				MusougiriBackgroundAlphaUS.alpha = r;
				textOni.alpha = r;
			}, null);
		AddAnimationTask ("fireAlpha", 0.3f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				fire.alpha = r;
			}, null);
		// Each update moves the Oni text to a random integer offset (Random.Range with ints
		// excludes the maximum, so -12 to 11 on each axis). The completion snaps it back to the
		// origin, waits 0.5 seconds and goes on to AnimationStep2.
		AddAnimationTask ("textOniBuruburu", 0.25f, 0f, 0f, 1.5f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				textOniTF.localPosition = new Vector3 (Random.Range (-12, 12), Random.Range (-12, 12), 0f);
			}, () => {
				textOniTF.localPosition = new Vector3 (0f, 0f, 0f);
				AddWaitTask ("wait", 0.5f, () => {}, () => {
					AnimationStep2 ();
				});
			});

	}

	void AnimationStep2 ()
	{
		// Each of the four reveals uses the same pattern: its start callback makes the text and
		// its white overlay fully opaque, and its updates then write r into the overlay alpha.
		AddAnimationTask ("AnimationStep2Text1", 0.3f, 0f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, () => {
				text1.alpha = 1f;
				text1White.alpha = 1f;
			}, (r) => {
				text1White.alpha = r;
			}, null);
		AddAnimationTask ("AnimationStep2Text1", 0.3f, 0f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, () => {
				text2.alpha = 1f;
				text2White.alpha = 1f;
			}, (r) => {
				text2White.alpha = r;
			}, null);
		AddAnimationTask ("AnimationStep2Text1", 0.3f, 0f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, () => {
				text3.alpha = 1f;
				text3White.alpha = 1f;
			}, (r) => {
				text3White.alpha = r;
			}, null);
		// Only the fourth reveal gets this completion, so AnimationStep3 starts 0.5 seconds after
		// that reveal finishes.
		var scom = new System.Action (() => {
			AddWaitTask ("wait", 0.5f, () => {}, () => {
				AnimationStep3 ();
			});
		});
		AddAnimationTask ("AnimationStep2Text1", 0.3f, 0f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, () => {
				text4.alpha = 1f;
				text4White.alpha = 1f;
			}, (r) => {
				text4White.alpha = r;
			}, scom);
		AddAnimationTask ("Alpha2", 1f, 0f, 0f, 0f, 0.8f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				alpha2.alpha = r;
			}, null);

	}

	void AnimationStep3 ()
	{
		// The flash sprite starts at zero scale, and the update grows it to r times 10 on each
		// axis while setting its alpha to r.
		fire2TF.localScale = new Vector3 (0f, 0f, 0f);
		AddAnimationTask ("Flash", 0.3f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				fire2.alpha = r;
				fire2TF.localScale = new Vector3 (r * 10, r * 10, r * 10);
			}, () => {
				// When the flash ends, all title text and the first fire sprite are hidden before
				// the cutting sequence starts. fire2 and the Oni text are left visible.
				text1.alpha = 0f;
				text2.alpha = 0f;
				text3.alpha = 0f;
				text4.alpha = 0f;
				text1White.alpha = 0f;
				text2White.alpha = 0f;
				text3White.alpha = 0f;
				text4White.alpha = 0f;
				fire.alpha = 0f;
				AnimationStep4 ();
			});

		AddAnimationTask ("Flash", 0.3f, 0f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				fire2.alpha = r;
			}, null);
	}

	void AnimationStep4 ()
	{
		// The dark-flame background becomes fully opaque, and the Oni text drops to half alpha
		// behind the counter.
		MusougiriBackgroundUT.alpha = 1f;
		textOni.alpha = 0.5f;
		kiriCount = 0;
		float waitTime = 0f;
		MusougiriCountTF.gameObject.SetActive (true);

		// If this is 0, the loop never runs, so LastFlash is scheduled here directly instead.
		int totalKiriCount = Musougiri.deadCount;
		if (totalKiriCount <= 0) {
			AddAnimationTask ("LastFlash", 0.2f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
				null, null, (r) => {
					WhiteOut.alpha = r;
				}, () => {
					AnimationStep5 ();
				});
		}

		// Delay before each cut: the first gets 0, cuts 2 to 4 get 0.2 s, cuts 5 to 9 get 0.1 s,
		// and cut 10 onward gets 0.05 s. For example, with 12 cuts the delays are 0, 0.2, 0.2,
		// 0.2, 0.1 five times, then 0.05 twice.
		for (int i = 1; i <= totalKiriCount; i ++) {
			kiriCount ++;

			if (i == 1) {
				waitTime = 0f;
			} else if (i < 5) {
				waitTime = 0.2f;
			} else if (i < 10) {
				waitTime = 0.1f;
			} else {
				waitTime = 0.05f;
			}

			// C# for-loop variables are shared by every closure in the loop, so these copies keep
			// each callback's own cut number. Without them, every callback would see the value
			// left after the loop ends.
			int kiriCount_copy = kiriCount;
			int i_copy = i;
			AddWaitTask ("AnimationStep3Wait", waitTime, null, () => {
				CountQuake (kiriCount_copy);
				MusougiriZangekiController.SetStart ();
				// Only the callback for the final cut starts the white flash that leads to
				// AnimationStep5. The zero-count branch above does the same job when no callback
				// exists.
				if (i_copy == totalKiriCount) {
					AddAnimationTask ("LastFlash", 0.2f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
						null, null, (r) => {
							WhiteOut.alpha = r;
						}, () => {
							AnimationStep5 ();
						});
				}
			});
		}
	}

	void CountQuake (int kiriCount_copy)
	{
		// Passes TaskCancel the same name that the shake task below is added under.
		TaskCancel ("CountQuake");

		// For example, 23 cuts give the ones sprite "Musougiri_Number_3" and the tens sprite
		// "Musougiri_Number_2". Once the tens digit is shown, it stays active for the rest of the
		// run.
		Number_1US.spriteName = "Musougiri_Number_" + kiriCount_copy % 10;

		if (kiriCount_copy >= 10) {
			Number_10US.spriteName = "Musougiri_Number_" + (int)kiriCount_copy / 10;
			Number_10US.gameObject.SetActive (true);
		}

		AddAnimationTask ("CountQuake", 0.2f, 0f, 0f, 0f, 1f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				int left = 0;
				// With two digits the shake is centred 100 units to the right; the random jitter
				// is -10 to 9 on each axis.
				if(kiriCount_copy >= 10) left = 100;
				MusougiriCountTF.localPosition = new Vector3 (left + Random.Range (-10, 10), Random.Range (-10, 10), 0f);
			}, () => {});
	}

	void AnimationStep5 ()
	{
		MusougiriGO.SetActive (false);
		ResultGO.SetActive(true);
		ResultGO.transform.Find("PaperStorm").gameObject.SetActive(true);
		ResultGO.transform.Find("Background").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load ("BackgroundImage_darkFlame", typeof(Texture2D)) as Texture2D;

        // Musougiri.isTargetMeter picks the labels: the Meter and Hon labels show when it is true,
        // and the Hiki label shows when it is false.
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Meter").gameObject.SetActive(Musougiri.isTargetMeter);
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Hon").gameObject.SetActive(Musougiri.isTargetMeter);
        ResultGO.transform.Find("DeadCount/Musougiri_Result_Hiki").gameObject.SetActive(!Musougiri.isTargetMeter);
        var DeadCount_1US = ResultGO.transform.Find("DeadCount/Number_1").GetComponent<UISprite> ();
		var DeadCount_10US = ResultGO.transform.Find("DeadCount/Number_10").GetComponent<UISprite> ();
		// Red result digits follow the same split as the live counter. For example, deadCount 37
		// gives ones "…RedNumber_7" and tens "…RedNumber_3".
		DeadCount_1US.spriteName = "Musougiri_Result_RedNumber_" + Musougiri.deadCount % 10;
		if (Musougiri.deadCount >= 10) {
			DeadCount_10US.spriteName = "Musougiri_Result_RedNumber_" + (int)Musougiri.deadCount / 10;
			DeadCount_10US.gameObject.SetActive (true);
		} else {
			DeadCount_10US.gameObject.SetActive (false);
		}

		int flagCount = Musougiri.getFlag;
        // Flags are capped at 9999 so the four digit sprites cover every value. The capped number
        // is also what the daily mission receives.
        if (flagCount > 9999) flagCount = 9999;
        DailyMission.UpResultIfNeed("RaidBossFlagCount", string.Empty, flagCount);
        var Flag_1US = ResultGO.transform.Find ("Flag/Number_1").GetComponent<UISprite> ();
		var Flag_10US = ResultGO.transform.Find ("Flag/Number_10").GetComponent<UISprite> ();
		var Flag_100US = ResultGO.transform.Find ("Flag/Number_100").GetComponent<UISprite> ();
		var Flag_1000US = ResultGO.transform.Find ("Flag/Number_1000").GetComponent<UISprite> ();
		var Flag_comma = ResultGO.transform.Find ("Flag/Comma").GetComponent<UISprite> ();
		Flag_10US.gameObject.SetActive (false);
		Flag_100US.gameObject.SetActive (false);
		Flag_1000US.gameObject.SetActive (false);
		Flag_comma.gameObject.SetActive (false);
		// For example, 1234 gives ones 1234%10=4, tens 1234%100/10=3, hundreds 1234%1000/100=2 and
		// thousands 1234%10000/1000=1. The comma appears only from 1000 upward.
		Flag_1US.spriteName = "Musougiri_Result_GoldNumber_" + flagCount % 10;
		if (flagCount >= 10) {
			Flag_10US.spriteName = "Musougiri_Result_GoldNumber_" + (int)flagCount % 100 / 10;
			Flag_10US.gameObject.SetActive (true);
		}
		if (flagCount >= 100) {
			Flag_100US.spriteName = "Musougiri_Result_GoldNumber_" + (int)flagCount % 1000 / 100;
			Flag_100US.gameObject.SetActive (true);
		}
		if (flagCount >= 1000) {
			Flag_1000US.spriteName = "Musougiri_Result_GoldNumber_" + (int)flagCount % 10000 / 1000;
			Flag_1000US.gameObject.SetActive (true);
			Flag_comma.gameObject.SetActive (true);
		}

        int medalCount = Musougiri.getMedal;
        // Medals use the same cap, daily-mission report and digit layout as flags, but with silver
        // digit sprites.
        if (medalCount > 9999) medalCount = 9999;
        DailyMission.UpResultIfNeed("RaidBossMedalCount", string.Empty, medalCount);
        var Medal_1US = ResultGO.transform.Find ("Medal/Number_1").GetComponent<UISprite> ();
		var Medal_10US = ResultGO.transform.Find ("Medal/Number_10").GetComponent<UISprite> ();
		var Medal_100US = ResultGO.transform.Find ("Medal/Number_100").GetComponent<UISprite> ();
		var Medal_1000US = ResultGO.transform.Find ("Medal/Number_1000").GetComponent<UISprite> ();
		var Medal_comma = ResultGO.transform.Find ("Medal/Comma").GetComponent<UISprite> ();
		Medal_10US.gameObject.SetActive (false);
		Medal_100US.gameObject.SetActive (false);
		Medal_1000US.gameObject.SetActive (false);
		Medal_comma.gameObject.SetActive (false);
		Medal_1US.spriteName = "Musougiri_Result_SilverNumber_" + medalCount % 10;
		if (medalCount >= 10) {
			Medal_10US.spriteName = "Musougiri_Result_SilverNumber_" + (int)medalCount % 100 / 10;
			Medal_10US.gameObject.SetActive (true);
		}
		if (medalCount >= 100) {
			Medal_100US.spriteName = "Musougiri_Result_SilverNumber_" + (int)medalCount % 1000 / 100;
			Medal_100US.gameObject.SetActive (true);
		}
		if (medalCount >= 1000) {
			Medal_1000US.spriteName = "Musougiri_Result_SilverNumber_" + (int)medalCount % 10000 / 1000;
			Medal_1000US.gameObject.SetActive (true);
			Medal_comma.gameObject.SetActive (true);
		}

		// Food is capped and split into digits the same way with silver sprites; no daily-mission
		// counter is updated for it.
		int foodCount = Musougiri.getFood;
		if (foodCount > 9999) foodCount = 9999;
		var Food_1US = ResultGO.transform.Find ("Food/Number_1").GetComponent<UISprite> ();
		var Food_10US = ResultGO.transform.Find ("Food/Number_10").GetComponent<UISprite> ();
		var Food_100US = ResultGO.transform.Find ("Food/Number_100").GetComponent<UISprite> ();
		var Food_1000US = ResultGO.transform.Find ("Food/Number_1000").GetComponent<UISprite> ();
		var Food_comma = ResultGO.transform.Find ("Food/Comma").GetComponent<UISprite> ();
		Food_10US.gameObject.SetActive (false);
		Food_100US.gameObject.SetActive (false);
		Food_1000US.gameObject.SetActive (false);
		Food_comma.gameObject.SetActive (false);
		Food_1US.spriteName = "Musougiri_Result_SilverNumber_" + foodCount % 10;
		if (foodCount >= 10) {
			Food_10US.spriteName = "Musougiri_Result_SilverNumber_" + (int)foodCount % 100 / 10;
			Food_10US.gameObject.SetActive (true);
		}
		if (foodCount >= 100) {
			Food_100US.spriteName = "Musougiri_Result_SilverNumber_" + (int)foodCount % 1000 / 100;
			Food_100US.gameObject.SetActive (true);
		}
		if (foodCount >= 1000) {
			Food_1000US.spriteName = "Musougiri_Result_SilverNumber_" + (int)foodCount % 10000 / 1000;
			Food_1000US.gameObject.SetActive (true);
			Food_comma.gameObject.SetActive (true);
		}

		// One second into the result screen, the boss BGM is stopped and the fanfare clip is
		// played through the BGM channel.
		AddWaitTask ("BGMWait", 1f, null, () => {
			com.dornetro.unityLibraries.L2.Sound.StopBGM ();
			com.dornetro.unityLibraries.L2.Sound.PlayBGM(com.dornetro.unityLibraries.L2.Asset.Load("SE_Fanfare2", typeof(AudioClip)) as AudioClip,false, 0.7f);
		});

		// Fades the WhiteOut from the flash that ended AnimationStep4 back down to 0. Its
		// completion is the only place that enables clicks.
		AddAnimationTask ("LastFlash", 1f, 0.5f, 0f, 1f, 0f, com.dornetro.unityLibraries.L2.Easing.Linear,
			null, null, (r) => {
				WhiteOut.alpha = r;
			}, () => {
				enbaleClick = true;
			});



		// Clicks on the result background before the fade finishes return immediately. After that,
		// isRaidboss2 decides whether the battle manager ends the battle or the raid boss scene is
		// loaded.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent (ResultGO.transform.Find ("Background"), () => {
			if( ! enbaleClick ) return;
            if (isRaidboss2)
            {
                RaidBoss2BattleManager.BattleEnd();
            }
            else
            {
                com.dornetro.unityLibraries.L2.Control.ChangeScene("RaidBossScene", "Layout_RaidBoss", true);
            }
		});
		


	}


}
