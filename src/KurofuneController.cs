/*
 * Drives the looping idle animation of a ship picture built from sprite children, fills a
 * speech-bubble label with a time limit, and sends a tap on its click target to a shop scene.
 * Awake gathers the SpriteRenderers under Image, one and two levels deep, plus the two Wave
 * renderers, into a dictionary keyed by child name or parent/child path. OnEnable clears all tasks
 * and then starts each part's loop. Most Set methods show frame 1 and queue wait tasks that swap
 * frames; the last task calls the same method again. SetUpDownAnimation instead queues two eased
 * animation tasks that move the image and the bubble together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class KurofuneController : L2_MonoBehaviour
{
	/// <summary>
	/// Supplies every frame sprite by name; it must be non-null by the time OnEnable runs, since
	/// each Set method looks frames up through it.
	/// </summary>
	public SpriteManager spriteManager;

    /// <summary>
    /// The Image child, not this object's own transform; SetUpDownAnimation moves it.
    /// </summary>
    Transform TF;
    /// <summary>
    /// Speech-bubble child: OnEnable writes its label and SetUpDownAnimation moves it along with
    /// the image.
    /// </summary>
    Transform FukidashiTF;
	/// <summary>
	/// Renderers keyed by child name, or parent/child for grandchildren such as Cat_Perry/Tail; a
	/// missing key throws KeyNotFoundException as soon as a Set method reads it.
	/// </summary>
	Dictionary<string, SpriteRenderer> sprites;

	void Awake()
	{
        sprites = new Dictionary<string, SpriteRenderer>();

        TF = transform.Find("Image");
        // Only two levels are indexed: children of Image by their name, and grandchildren as
        // parent/child. Deeper objects are skipped, and a repeated name overwrites the earlier
        // entry.
        for (var i = 0; i < TF.childCount; i++) {
            var tf = TF.GetChild(i);
            sprites[tf.name] = tf.GetComponent<SpriteRenderer>();
        
            for (var j = 0; j < tf.childCount; j++) {
                var tf2 = tf.GetChild(j);
                sprites[tf.name + "/" + tf2.name] = tf2.GetComponent<SpriteRenderer>();
            }
        }

        FukidashiTF = transform.Find("Fukidashi");

        // Wave sits outside Image, so its two renderers are added by explicit path.
        sprites["Wave"] = transform.Find("Wave").GetComponent<SpriteRenderer>();
        sprites["Wave/Wave_2"] = transform.Find("Wave/Wave_2").GetComponent<SpriteRenderer>();

		var clickTargetController = transform.Find("ClickTarget").GetComponent<ClickTargetController>();
        // A tap plays the button sound, then switches to the shop scene.
        clickTargetController.onClickAction = () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Control.ChangeScene("ShopExtraScene", "Layout_KurofuneShop", false);
		};
	}

	void OnEnable()
    {
		// TaskAllClear runs before any loop is queued, since each Set method below queues a new
		// self-restarting chain on every enable.
		TaskAllClear();
		SetPerryAnimatoin();
		SetPerryTailAnimatoin();
		SetCat1Animatoin();
		SetCat1TailAnimatoin();
		SetCat2Animatoin();
		SetCat2TailAnimatoin();
		SetCat3Animatoin();
		SetTopFlagAnimation();
		SetUpDownAnimation();
		SetMastAnimation();
		SetGearAnimation();
		SetWaveAnimation();

		// The base is the Unix epoch plus nine hours, so adding the limit as seconds gives a clock
		// time nine hours ahead of UTC. The fields are joined without padding, so five past nine
		// on March 4 reads 3/4 9:5.
		var startDate = new System.DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
		startDate = startDate.AddSeconds(Kurofune.GetTimeLimit());  
        var text = startDate.Month + "/" + startDate.Day + " " + startDate.Hour + ":" + startDate.Minute;

		// The label under Fukidashi/UI shows that time followed by a fixed suffix.
		var labelComponent = FukidashiTF.Find("UI/Label").GetComponent<UILabel>();
		labelComponent.text = text + " まで";
    }

	/// <summary>
	/// Body loop: frame 1 is shown now. The swap to frame 2 is queued with a random delay from 2 to
	/// 5, and frames 3 and 4 follow with 0.2 and 1.0.
	/// </summary>
	void SetPerryAnimatoin()
	{
		sprites["Cat_Perry"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Body_1");

		Action action = () => {
            sprites["Cat_Perry"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Body_2");
        };
        AddWaitTask("SetPerryAnimatoin", UnityEngine.Random.Range(2.0f, 5.0f), null, action);

		action = () => {
            sprites["Cat_Perry"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Body_3");
        };
        AddWaitTask("SetPerryAnimatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat_Perry"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Body_4");
        };
        AddWaitTask("SetPerryAnimatoin", 1.0f, null, action);

		// The last task re-enters this method, which resets frame 1 and queues the whole chain
		// again.
		action = () => {
			SetPerryAnimatoin();
        };
        AddWaitTask("SetPerryAnimatoin", 0.2f, null, action);
	}

	/// <summary>
	/// Tail loop: frame 1, then frame 2 after a random delay from 0.2 to 2, then frames 2 through 6
	/// at 0.2 each, then a restart.
	/// </summary>
	void SetPerryTailAnimatoin()
	{
		sprites["Cat_Perry/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Tail_1");

		Action action = () => {
            sprites["Cat_Perry/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Tail_2");
        };
        AddWaitTask("SetPerryTailAnimatoin", UnityEngine.Random.Range(0.2f, 2.0f), null, action);

		for(var i = 2; i <= 6; i++) {
			// i_copy gives each lambda its own value. If the lambdas captured i directly, every
			// one would read i after the loop had ended, which is 7, and would request Tail_7.
			var i_copy = i;
			action = () => {
				sprites["Cat_Perry/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat_Perry_Tail_" + i_copy);
			};
			AddWaitTask("SetPerryTailAnimatoin", 0.2f, null, action);
		}

		action = () => {
			SetPerryTailAnimatoin();
        };
        AddWaitTask("SetPerryTailAnimatoin", 0.2f, null, action);
	}

	/// <summary>
	/// Same shape as the Perry body loop, but the first delay is random from 1 to 4.
	/// </summary>
	void SetCat1Animatoin()
	{
		sprites["Cat1"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Body_1");

		Action action = () => {
            sprites["Cat1"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Body_2");
        };
        AddWaitTask("SetCat1Animatoin", UnityEngine.Random.Range(1.0f, 4.0f), null, action);

		action = () => {
            sprites["Cat1"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Body_3");
        };
        AddWaitTask("SetCat1Animatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat1"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Body_4");
        };
        AddWaitTask("SetCat1Animatoin", 1.0f, null, action);

		action = () => {
			SetCat1Animatoin();
        };
        AddWaitTask("SetCat1Animatoin", 0.2f, null, action);
	}

	/// <summary>
	/// Same sequence as the Perry tail, applied to Cat1/Tail.
	/// </summary>
	void SetCat1TailAnimatoin()
	{
		sprites["Cat1/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Tail_1");

		Action action = () => {
            sprites["Cat1/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Tail_2");
        };
        AddWaitTask("SetCat1TailAnimatoin", UnityEngine.Random.Range(0.2f, 2.0f), null, action);

		for(var i = 2; i <= 6; i++) {
			var i_copy = i;
			action = () => {
				sprites["Cat1/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat1_Tail_" + i_copy);
			};
			AddWaitTask("SetCat1TailAnimatoin", 0.2f, null, action);
		}

		action = () => {
			SetCat1TailAnimatoin();
        };
        AddWaitTask("SetCat1TailAnimatoin", 0.2f, null, action);
	}

	/// <summary>
	/// The first task does nothing and only carries the random delay from 1 to 5. Frames 2 through
	/// 12 follow at 0.2 each, then the loop restarts.
	/// </summary>
	void SetCat2Animatoin()
	{
		sprites["Cat2"].sprite = spriteManager.GetSprite("Kurofune_Cat2_Body_1");

		Action action = () => {
        };
        AddWaitTask("SetCat2Animatoin", UnityEngine.Random.Range(1.0f, 5.0f), null, action);

		for(var i = 2; i <= 12; i++) {
			var i_copy = i;
			action = () => {
				sprites["Cat2"].sprite = spriteManager.GetSprite("Kurofune_Cat2_Body_" + i_copy);
			};
			AddWaitTask("SetCat2Animatoin", 0.2f, null, action);
		}

		action = () => {
			SetCat2Animatoin();
        };
        AddWaitTask("SetCat2Animatoin", 0.2f, null, action);
	}

	/// <summary>
	/// Same pattern as the Cat2 body, with six tail frames.
	/// </summary>
	void SetCat2TailAnimatoin()
	{
		sprites["Cat2/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat2_Tail_1");

		Action action = () => {
        };
        AddWaitTask("SetCat2TailAnimatoin", UnityEngine.Random.Range(1.0f, 5.0f), null, action);

		for(var i = 2; i <= 6; i++) {
			var i_copy = i;
			action = () => {
				sprites["Cat2/Tail"].sprite = spriteManager.GetSprite("Kurofune_Cat2_Tail_" + i_copy);
			};
			AddWaitTask("SetCat2TailAnimatoin", 0.2f, null, action);
		}

		action = () => {
			SetCat2TailAnimatoin();
        };
        AddWaitTask("SetCat2TailAnimatoin", 0.2f, null, action);
	}

	/// <summary>
	/// Nine-frame loop: frame 2 waits a random 4 to 10, frames 5 and 7 get 0.8, and the rest get
	/// 0.2.
	/// </summary>
	void SetCat3Animatoin()
	{
		sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_1");

		Action action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_2");
        };
        AddWaitTask("SetCat3Animatoin", UnityEngine.Random.Range(4.0f, 10.0f), null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_3");
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_4");
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_5");
        };
        AddWaitTask("SetCat3Animatoin", 0.8f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_6");
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_7");
        };
        AddWaitTask("SetCat3Animatoin", 0.8f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_8");
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);

		action = () => {
            sprites["Cat3"].sprite = spriteManager.GetSprite("Kurofune_Cat3_9");
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);

		action = () => {
			SetCat3Animatoin();
        };
        AddWaitTask("SetCat3Animatoin", 0.2f, null, action);
	}

    /// <summary>
    /// Two eased tasks under one name move the image up and down. The second swaps the first one's
    /// -5 and 10 values and passes SetUpDownAnimation as its after action, so the swing repeats.
    /// </summary>
    void SetUpDownAnimation()
    {    
        Action init = () => { };
        Action complete = () => { };
        // r becomes the image's y. The bubble keeps x 1076 and z -200 and adds r to a base y of
        // -321, so r = 10 puts the image at 10 and the bubble at -311.
        Action<float> step = (r) => { 
            TF.localPosition = new Vector3(0.0f, r, 0.0f);
            FukidashiTF.localPosition = new Vector3(1076f, -321 + r, -200.0f);
        };
        Action after = () => { };

        AddAnimationTask("SetUpDownAnimation", 2.0f,  0.5f, 0.0f,  -5.0f, 10.0f, Easing.QuadraticInOut, init, complete, step, after);
        AddAnimationTask("SetUpDownAnimation", 2.0f,  0.0f, 0.0f, 10.0f, -5.0f, Easing.QuadraticInOut, init, complete, step, SetUpDownAnimation);
    }

	/// <summary>
	/// Flag loop: frames 1 to 12 at a fixed 0.2 each, with no random delay, then a restart.
	/// </summary>
	void SetTopFlagAnimation()
	{
		sprites["TopFlag"].sprite = spriteManager.GetSprite("Kurofune_TopFlag_1");

		for(var i = 2; i <= 12; i++) {
			var i_copy = i;
			Action action = () => {
				sprites["TopFlag"].sprite = spriteManager.GetSprite("Kurofune_TopFlag_" + i_copy);
			};
			AddWaitTask("SetTopFlagAnimation", 0.2f, null, action);
		}

		Action completeAction = () => {
			SetTopFlagAnimation();
        };
        AddWaitTask("SetTopFlagAnimation", 0.2f, null, completeAction);
	}

	/// <summary>
	/// All five mast renderers change together through frames 1 to 6. Only the first swap has a
	/// random delay from 1 to 5, and frame 5 gets 1.0.
	/// </summary>
	void SetMastAnimation()
	{
		sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_1");
        sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_1");
        sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_1");
        sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_1");
        sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_1");

		Action action = () => {
			sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_2");
			sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_2");
			sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_2");
			sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_2");
			sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_2");
		};
		AddWaitTask("SetMastAnimation", UnityEngine.Random.Range(1.0f, 5.0f), null, action);

		action = () => {
			sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_3");
			sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_3");
			sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_3");
			sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_3");
			sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_3");
		};
		AddWaitTask("SetMastAnimation", 0.2f, null, action);

		action = () => {
			sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_4");
			sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_4");
			sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_4");
			sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_4");
			sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_4");
		};
		AddWaitTask("SetMastAnimation", 0.2f, null, action);

		action = () => {
			sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_5");
			sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_5");
			sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_5");
			sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_5");
			sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_5");
		};
		AddWaitTask("SetMastAnimation", 1.0f, null, action);

		action = () => {
			sprites["Mast_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_1_6");
			sprites["Mast_2_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_1_6");
			sprites["Mast_2_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_2_2_6");
			sprites["Mast_3_1"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_1_6");
			sprites["Mast_3_2"].sprite = spriteManager.GetSprite("Kurofune_Mast_3_2_6");
		};
		AddWaitTask("SetMastAnimation", 0.2f, null, action);

		Action completeAction = () => {
			SetMastAnimation();
        };
        AddWaitTask("SetMastAnimation", 0.2f, null, completeAction);
	}

	/// <summary>
	/// The middle gear steps through 2_1 to 2_5 twice per loop while gears 1 and 3 alternate
	/// between their _1 and _2 frames: 2_1/1_1, 2_2/1_2, 2_3/1_1, and so on. Ten swaps is even, so
	/// the last one leaves the side gears on _2, and the restart's _1 keeps the alternation.
	/// </summary>
	void SetGearAnimation()
	{
		sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_1");
        sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_1");
        sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_1");

		Action action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_2");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_2");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_2");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_3");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_1");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_1");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_4");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_2");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_2");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_5");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_1");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_1");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_1");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_2");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_2");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_2");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_1");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_1");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);
		
		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_3");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_2");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_2");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);
		
		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_4");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_1");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_1");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		action = () => {
			sprites["SideGear"].sprite = spriteManager.GetSprite("Kurofune_SideGear_2_5");
			sprites["SideGear/SideGear_1"].sprite = spriteManager.GetSprite("Kurofune_SideGear_1_2");
			sprites["SideGear/SideGear_3"].sprite = spriteManager.GetSprite("Kurofune_SideGear_3_2");
		};
		AddWaitTask("SetGearAnimation", 0.2f, null, action);

		Action completeAction = () => {
			SetGearAnimation();
        };
        AddWaitTask("SetGearAnimation", 0.2f, null, completeAction);
	}

	/// <summary>
	/// Both wave layers change together through frames 1 to 4 at 0.2 each, then restart.
	/// </summary>
	void SetWaveAnimation()
	{
		sprites["Wave"].sprite = spriteManager.GetSprite("Kurofune_Wave_1");
		sprites["Wave/Wave_2"].sprite = spriteManager.GetSprite("Kurofune_Wave_1_2");

		Action action = () => {
			sprites["Wave"].sprite = spriteManager.GetSprite("Kurofune_Wave_2");
			sprites["Wave/Wave_2"].sprite = spriteManager.GetSprite("Kurofune_Wave_2_2");
		};
		AddWaitTask("SetWaveAnimation", 0.2f, null, action);

		action = () => {
			sprites["Wave"].sprite = spriteManager.GetSprite("Kurofune_Wave_3");
			sprites["Wave/Wave_2"].sprite = spriteManager.GetSprite("Kurofune_Wave_3_2");
		};
		AddWaitTask("SetWaveAnimation", 0.2f, null, action);

		action = () => {
			sprites["Wave"].sprite = spriteManager.GetSprite("Kurofune_Wave_4");
			sprites["Wave/Wave_2"].sprite = spriteManager.GetSprite("Kurofune_Wave_4_2");
		};
		AddWaitTask("SetWaveAnimation", 0.2f, null, action);

		Action completeAction = () => {
			SetWaveAnimation();
        };
        AddWaitTask("SetWaveAnimation", 0.2f, null, completeAction);
	}
}
