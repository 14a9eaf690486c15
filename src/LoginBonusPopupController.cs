/*
 * Plays a login bonus popup: a gray fade, curtain pieces swinging in and then drawing back, a
 * stamp card for the current bonus day, then a reward page, and finally a fade through black
 * before the object destroys itself. OpenPopup resets every piece to its starting pose and starts
 * the chain. Each step adds tweens to the shared animator, and completion callbacks start the next
 * step. Update must keep running, since it advances the animator with Time.time and nothing moves
 * otherwise. isViewing stays true from OpenPopup until the close tween finishes.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class LoginBonusPopupController : L2_LayoutController
{
	public static bool isNeedView;
	/// <summary>
	/// Set true in OpenPopup and set false only when the close tween completes.
	/// </summary>
	public static bool isViewing;

	/// <summary>
	/// A single animator drives every tween of this popup, advanced by the time Update passes to
	/// it.
	/// </summary>
	Animator animator = new Animator();

	Transform curtainTopTF;
	Transform curtainTopLeftTF;
	Transform curtainTopRightTF;
	Transform curtainLeftTF;
	Transform curtainRightTF;

	/// <summary>
	/// These are the resting positions the curtains move to at the end of ViewAnimationStep3.
	/// </summary>
	float curtainTopLastY = 579f;
	float curtainTopLeftLastX = -339f;
	float curtainTopRightLastX = 363f;
	float curtainLeftLastX = -700f;
	float curtainRightLastX = 700f;

	/// <summary>
	/// These are the starting positions; the side curtains start at half of 1440, which is ±720.
	/// </summary>
	float curtainTopFirstY = 572f;
	float curtainTopLeftFirstX = -350f;
	float curtainTopRightFirstX = 370f;
	float curtainLeftFirstX = -1440f/2;
	float curtainRightFirstX = 1440f/2;

	/// <summary>
	/// Static, so it holds the renderer of whichever instance last ran Initialize.
	/// </summary>
	static SpriteRenderer blackOut;

	/// <summary>
	/// Guards Update until Initialize has looked up the transforms and renderer it uses.
	/// </summary>
	bool Popup_Initialized;

	public override void Initialize()
	{
		curtainTopTF = FindTransform("Curtain/Curtain_Top");
		curtainTopLeftTF = FindTransform("Curtain/Curtain_TopLeft");
		curtainTopRightTF = FindTransform("Curtain/Curtain_TopRight");
		curtainLeftTF = FindTransform("Curtain/Curtain_Left");
		curtainRightTF = FindTransform("Curtain/Curtain_Right");

		blackOut = Find("BlackOut").GetComponent<SpriteRenderer>();
		
		Hide("BlackOut");

		// Page 1 shows the stamp card; its OK button swaps to page 2, the reward page, whose OK
		// button starts the close.
		ClickEvent.SetOnClickEvent(Find("1/Button_OK"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Hide("1");
			Show("2");
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("2/Button_OK"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			CloseAnimation();
		}, UIButtonMessage.Trigger.OnClick);

		Popup_Initialized = true;
	}
	
	public void Update()
	{
		if(!Popup_Initialized)
		{
			return;
		}

		// The flash turns 30 degrees per second about Z, independent of frame rate.
		animator.Update(Time.time);
		FindTransform("2/Flash").Rotate(0, 0, -30 * Time.deltaTime);
	}

	public void OpenPopup()
	{
		// Start and Initialize run here so the transforms and button handlers exist before the
		// positions below are set.
		Start();
		Initialize();

		isViewing = true;

		transform.localScale = new Vector3(1, 1, 1);

		Hide("Background");
		Hide("1");
		Hide("2");
		FindUISprite("AlphaGray").alpha = 0f;

		// The curtains go back to their starting poses so that a reopen replays from the same
		// state.
		curtainTopTF.localPosition = new Vector3(0, curtainTopFirstY, 0);
		curtainTopLeftTF.localPosition = new Vector3(curtainLeftFirstX, 0, 0);
		curtainTopRightTF.localPosition = new Vector3(curtainRightFirstX, 0, 0);
		curtainLeftTF.localPosition = new Vector3(curtainLeftFirstX, 0, 0);
		curtainRightTF.localPosition = new Vector3(curtainRightFirstX, 0, 0);

		// Page 2 shows only the reward matching the current login bonus number, 1 to 10.
		for(int i = 1; i <= 10; i++)
		{
			Find("2/Bonus_" + i).SetActive(i == UserData.getLoginBonusNumber);
		}

		// The day-2 reward panel is filled from the CandySakura data; absence time is shown in
		// minutes, so 600 seconds displays as 10.
		GirlSetting.RealGirlData girlSetting = GirlSetting.GetRealGirlData("CandySakura", 0, 1, false, false);
		Find("2/Bonus_2/AttackNumber").GetComponent<ImageNumber2>().SetNumber(girlSetting.attackPerSecond);
		Find("2/Bonus_2/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(girlSetting.absenceTimeSecond / 60);
		Find("2/Bonus_2/ItemRank").GetComponent<SpriteRenderer>().sprite = Find("2/Bonus_2/AttackNumber").GetComponent<ImageNumber2>().spriteManager.GetSprite("Item_" + girlSetting.dropItemRank);
		
		Find("2/Bonus_2/AttackRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + girlSetting.attackPerSecondRank;
		Find("2/Bonus_2/AbsenceRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + girlSetting.absenceTimeRank;
		Find("2/Bonus_2/ItemRankSprite").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_" + girlSetting.dropItemRank;
		
		Show("Curtain");
		
		ViewAnimation();
		SetEnable();
	}

	void ViewAnimation()
	{
		Show("AlphaGray");

		// Fades AlphaGray from 0 to 0.5, and its completion callback starts ViewAnimationStep2.
		animator.Add("ViewAnimation", 1.5f, 0, 0, 0.5f, Animator.Animation.Linear,
		             null, null, (float r) => { FindUISprite("AlphaGray").alpha = r; },
		             () => { ViewAnimationStep2(); }
		);
	}

	void ViewAnimationStep2()
	{
		// The top curtain drops from curtainTopFirstY to 385, and its rotation entries step from 0
		// to 1, 1 to -1 and -1 to 0 degrees so it settles level. The right curtain repeats that
		// wobble and the left curtain mirrors it.
		animator.Add("curtainTop", 0.1f, 0, curtainTopFirstY, 385, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopTF.localPosition = new Vector3(0, r, 0); }
		);
		animator.Add("curtainTop", 0.1f, 0, 0, 1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainTop", 0.2f, 0, 1, -1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainTop", 0.2f, 0, -1, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopTF.eulerAngles = new Vector3(0, 0, r); }
		);

		// The top corner pieces and the side curtains slide from their starting X to 0, meeting in
		// the middle.
		animator.Add("curtainTopLeft", 0.2f, 0, curtainTopLeftFirstX, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopLeftTF.localPosition = new Vector3(r, 0, 0); }
		);
		animator.Add("curtainTopRight", 0.2f, 0, curtainTopRightFirstX, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopRightTF.localPosition = new Vector3(r, 0, 0); }
		);

		animator.Add("curtainLeft", 0.2f, 0, curtainLeftFirstX, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainLeftTF.localPosition = new Vector3(r, 0, 0); }
		);
		animator.Add("curtainLeft", 0.1f, 0, 0, -1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainLeftTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainLeft", 0.2f, 0, -1, 1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainLeftTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainLeft", 0.2f, 0, 1, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainLeftTF.eulerAngles = new Vector3(0, 0, r); }
		);

		animator.Add("curtainRight", 0.2f, 0, curtainRightFirstX, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainRightTF.localPosition = new Vector3(r, 0, 0); }
		);
		animator.Add("curtainRight", 0.1f, 0, 0, 1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainRightTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainRight", 0.2f, 0, 1, -1, Animator.Animation.Linear,
		             null, null, (float r) => { curtainRightTF.eulerAngles = new Vector3(0, 0, r); }
		);
		animator.Add("curtainRight", 0.2f, 0, -1, 0, Animator.Animation.Linear,
		             null, null, (float r) => { curtainRightTF.eulerAngles = new Vector3(0, 0, r); }
		);

		// An Empty tween acts as a 1.5-second timer before the stamp and reveal step.
		animator.Add("Step2Wait", 1.5f, 0, 0, 0, Animator.Animation.Empty,
		             null, null, null, () => { ViewAnimationStep3(); }
		);
	}
	
	void ViewAnimationStep3()
	{
		Show("Background");
		Show("1");

		// Stamps for earlier days are shown at rest; the current day's stamp is animated in below.
		for(int i = 1; i <= 10; i++)
		{
			Find("1/Stamp/" + i).SetActive(i < UserData.getLoginBonusNumber);
		}

		// Only bonus numbers 1 to 10 have a stamp object under 1/Stamp.
		UISprite stamp = FindUISprite("1/Stamp/" + UserData.getLoginBonusNumber);
		stamp.alpha = 0;
		stamp.transform.localScale = new Vector3(3, 3, 3);
		stamp.gameObject.SetActive(true);
		// Scale shrinks from 3 to 1 while alpha rises from 0 to 1, both with a quintic ease, and
		// the stamp sound plays when the alpha tween completes.
		animator.Add("stampScale", 0.8f, 0.5f, 3, 1f, Animator.Animation.QuinticIn,
		             null, null, (float r) => { stamp.transform.localScale = new Vector3(r, r, r); }
		);
		animator.Add("stampAlpha", 0.8f, 0.5f, 0, 1, Animator.Animation.QuinticIn,
		             null, null, (float r) => { stamp.alpha = r; },
		             () => { Sound.PlaySEAutoChannel("Common/Sound/SE/Etc/SE_LoginBonusStamp"); }
		);

		// The curtains then draw back from the closed pose to their resting positions, opening the
		// view onto page 1.
		animator.Add("curtainTop", 1, 0, 385, curtainTopLastY, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopTF.localPosition = new Vector3(0, r, 0); },
		             () => {
		}
		);

		animator.Add("curtainTopLeft", 1, 0, 0, curtainTopLeftLastX, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopLeftTF.localPosition = new Vector3(r, 0, 0); }
		);
		animator.Add("curtainTopRight", 1, 0, 0, curtainTopRightLastX, Animator.Animation.Linear,
		             null, null, (float r) => { curtainTopRightTF.localPosition = new Vector3(r, 0, 0); }
		);

		animator.Add("curtainLeft", 1, 0, 0, curtainLeftLastX, Animator.Animation.Linear,
		             null, null, (float r) => { curtainLeftTF.localPosition = new Vector3(r, 0, 0); }
		);
		animator.Add("curtainRight", 1, 0, 0, curtainRightLastX, Animator.Animation.Linear,
		             null, null, (float r) => { curtainRightTF.localPosition = new Vector3(r, 0, 0); }
		);
	}

	void CloseAnimation()
	{
		// blackOut starts transparent so that showing it does not flash a solid black frame.
		blackOut.color = new Color(0, 0, 0, 0);
		Show("BlackOut");

		// Fades to black and then back out. The second tween hides every panel through the
		// callback placed before its update function, and on completion clears isViewing and
		// destroys this popup's GameObject.
		animator.Add("CloseAnimation", 0.5f, 0, 0, 1, Animator.Animation.Linear,
		             null, null, (float r) => { blackOut.color = new Color(0, 0, 0, r); }
		);
		animator.Add("CloseAnimation", 0.5f, 0, 1, 0, Animator.Animation.Linear,
		             null, () => {
						Hide("AlphaGray");
						Hide("Background");
						Hide("Curtain");
						Hide("1");
						Hide("2");
		}, (float r) => { blackOut.color = new Color(0, 0, 0, r); }, () => {
			// isViewing is cleared before Destroy. Destroy removes this instance, so a later popup
			// needs a fresh one.
			isViewing = false;
			Destroy(gameObject);
		}
		);
	}

}
