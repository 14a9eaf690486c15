/*
 * Plays the title intro on static sprite and transform references that are assigned elsewhere,
 * driven by an L2.Animator that Update ticks with Time.time. Step0 resets every element to a
 * hidden start state and Step1 queues delayed starts for the cats rise, girls pop-out, rainbow
 * frames, sky dots, stars, title pulse, blinking text and sparkles. ForceFinish jumps everything
 * to its end state and leaves only the text blink running; Click also clears that blink and hides
 * the text and sparkles. Every static field has to be set before these methods run, since each is
 * dereferenced directly.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class TitleAnimationController : MonoBehaviour {
	
	//アニメーター
	L2.Animator animator = new L2.Animator();
	
	//--------------------

	public static Transform CatsTF;
	public static UISprite Girls;
	public static Transform GirlsTF;
	public static UISprite Text;
	public static UISprite Title;
	public static Transform TitleTF;
	public static UISprite Rainbow;
	public static UISprite Sky_tenten_Top;
	public static UISprite Sky_tenten_Botom;
	public static UISprite[] Star;
	public static TitleKirakiraController[] kirakira;
	
	//--------------------

	//Update
	public void Update () {
		animator.Update (Time.time);
	}
	
	//タップ時
	public void Click()
	{
		ForceFinish();
		// This second clear removes the text blink that ForceFinish just queued, so the text stays
		// hidden.
		animator.AllClear();

		Text.alpha = 0.0f;
		foreach (TitleKirakiraController a in kirakira)
		{
			a.gameObject.SetActive(false);
		}
	}

	//強制終了
	public void ForceFinish()
	{
		//アニメクリア
		animator.AllClear();
		
		//画像を位置などを最終値へ変更する
		CatsTF.localPosition = new Vector3(0, -360, 0);
		// These end values match the targets of the intro tweens: cats at y -360, girls at scale
		// 1, title at scale 1 and the last rainbow frame.
		Girls.alpha				= 1.0f;
		GirlsTF.localPosition	= new Vector3(0, 0, 0);
		GirlsTF.localScale		= new Vector3(1, 1, 1);
		Title.alpha				= 1.0f;
		TitleTF.localScale		= new Vector3(1, 1, 1);
		Rainbow.alpha			= 1.0f;
		Rainbow.spriteName		= "Rainbow_5";
		Sky_tenten_Top.alpha	= 1.0f;
		Sky_tenten_Botom.alpha	= 1.0f;
		foreach (UISprite a in Star)
		{
			a.alpha = 1.0f;
		}
		
		//キラキラを復活させる
		foreach (TitleKirakiraController a in kirakira)
		{
			// Sparkles are turned back on here; Click turns them off again right after calling
			// this method.
			a.gameObject.SetActive(true);
		}
		
		//文字を点滅させる
		TextAnimation();
	}
	
	//最初のアニメーションステップ
	public void Step0()
	{
		//アニメクリア
		animator.AllClear();
		
		//画像を位置などを初期値へ変更する
		CatsTF.localPosition	= new Vector3(0, -850, 0);
		// Start state: cats 850 units down, girls invisible at five times size, and the other
		// sprites fully transparent, which are the from-values of the later tweens.
		Girls.alpha				= 0.0f;
		GirlsTF.localPosition	= new Vector3(0, 0, 0);
		GirlsTF.localScale		= new Vector3(5, 5, 5);
		Text.alpha				= 0.0f;
		Title.alpha				= 0.0f;
		TitleTF.localScale		= new Vector3(1, 1, 1);
		Rainbow.alpha			= 0.0f;
		Sky_tenten_Top.alpha	= 0.0f;
		Sky_tenten_Botom.alpha	= 0.0f;
		foreach (UISprite a in Star)
		{
			a.alpha = 0.0f;
		}
		

		// The intro schedule is queued right after the reset, in the same call.
		Step1();
	}
	
	//２回目のアニメーションステップ
	private void Step1()
	{
		// Each _Wait entry has a zero value range, so only its time matters and its end callback
		// starts the real animation: girls after 2.8, rainbow, sky, stars and title after 4.0,
		// sparkles after 5.0, and the text blink at once with 0.0.
		CatsAnimation();
		
		//Girls
		animator.Add("GirlsAnimation_Wait",2.8f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {GirlsAnimation();});
		
		//虹
		animator.Add("RainbowAnimation_Wait",4.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {RainbowAnimation();});
		
		//空
		animator.Add("TentenAnimation_Wait",4.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {TentenAnimation();});
		
		//星
		animator.Add("StarAnimation_Wait",4.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {StarAnimation();});
		
		//タイトル名
		animator.Add("TitleAnimation_Wait",4.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {TitleAnimation();});
		
		//文字
		animator.Add("TextAnimation_Wait",0.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null, () => {TextAnimation();});
		
		//キラキラアクティブ
		animator.Add("KirakiraAnimation_Wait",5.0f,0.0f,0.0f,0.0f,L2.Animator.Animation.Linear,null,null,null,
		delegate()
		{
			foreach (TitleKirakiraController a in kirakira)
			{
				a.gameObject.SetActive(true);
			}
		});
	}
	
	//ねこが上がる
	private void CatsAnimation()
	{
		// Cats rise linearly from y -850 to -360 over 4.0, the same end position ForceFinish sets.
		animator.Add(
			"CatsTF",
			4.0f,
			0.0f,
			-850,
			-360,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				CatsTF.localPosition = new Vector3(0,r,0);
			},
			null
		);
	}
	
	//女の子が画面を飛び出す
	private void GirlsAnimation()
	{
		animator.Add(
			"Girls_Alpha",
			0.8f,
			0.0f,
			0.0f,
			1.0f,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				Girls.alpha = r;
			},
			null
		);
		
		animator.Add(
			"Girls_Scale",
			1.2f,
			0.0f,
			5.0f,
			1.0f,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				GirlsTF.localScale = new Vector3(r,r,r);
			},
			null
		);
		
		// The girls move from y 0 toward 200 on the QuinticJump curve, while ForceFinish leaves
		// them at y 0.
		animator.Add(
			"Girls_Position",
			1.2f,
			0.0f,
			0.0f,
			200,
			L2.Animator.Animation.QuinticJump,
			null,
			null,
			delegate (float r)
			{
				GirlsTF.localPosition = new Vector3(0,r,0);
			},
			null
		);
	}
	
	//虹アニメーション
	private void RainbowAnimation()
	{
		Rainbow.spriteName = "Rainbow_1";
		Rainbow.alpha = 1.0f;
		
		// Rainbow_1 is shown at once and four 0.03 entries set frames 2 to 5; Rainbow_5 is also
		// the frame ForceFinish uses.
		animator.Add("Wait",0.03f,0.0f,0.0f,0.0f,L2.Animator.Animation.Empty,null,null,null,
			delegate () { Rainbow.spriteName = "Rainbow_2"; }
		);
		
		animator.Add("Wait",0.03f,0.0f,0.0f,0.0f,L2.Animator.Animation.Empty,null,null,null,
			delegate () { Rainbow.spriteName = "Rainbow_3"; }
		);
		
		animator.Add("Wait",0.03f,0.0f,0.0f,0.0f,L2.Animator.Animation.Empty,null,null,null,
			delegate () { Rainbow.spriteName = "Rainbow_4"; }
		);
		
		animator.Add("Wait",0.03f,0.0f,0.0f,0.0f,L2.Animator.Animation.Empty,null,null,null,
			delegate () { Rainbow.spriteName = "Rainbow_5"; }
		);
	}
	
	//空アニメーション
	private void TentenAnimation()
	{
		// The sky dots have no tween; they simply become fully visible when this runs.
		Sky_tenten_Top.alpha = 1.0f;
		Sky_tenten_Botom.alpha = 1.0f;
	}
	
	//星アニメーション
	private void StarAnimation()
	{
		int cnt = 0;
		foreach (UISprite a in Star)
		{
			// Copying the loop variable gives each closure its own sprite reference, whatever the
			// foreach scoping of the language version.
			UISprite Value_copy = a;
			cnt++;
			// The counter makes each entry name unique, such as "StarAnimation1" and
			// "StarAnimation2", and each star turns fully visible after a random time between 0
			// and 0.2.
			animator.Add("StarAnimation" + cnt,Random.Range(0.0f, 0.2f),0.0f,0.0f,0.0f,L2.Animator.Animation.Empty,null,null,null,
				delegate ()
				{
					Value_copy.alpha = 1.0f;
				}
			);
		}
	}
	
	//タイトル名アニメーション
	private void TitleAnimation()
	{
		animator.Add(
			"TitleAnimation_Alpha",
			0.2f,
			0.0f,
			0.0f,
			1.0f,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				Title.alpha = r;
			},
			null
		);
		
		// The title pulses from scale 1.0 to 1.1 and back to 1.0 in two 0.2 entries sharing one
		// name, ending at the scale ForceFinish uses.
		animator.Add(
			"TitleAnimation_Scale",
			0.2f,
			0.0f,
			1.0f,
			1.1f,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				TitleTF.localScale = new Vector3(r,r,r);
			},
			null
		);
		
		animator.Add(
			"TitleAnimation_Scale",
			0.2f,
			0.0f,
			1.1f,
			1.0f,
			L2.Animator.Animation.Linear,
			null,
			null,
			delegate (float r)
			{
				TitleTF.localScale = new Vector3(r,r,r);
			},
			null
		);
	}
	
	//文字アニメーション
	private void TextAnimation()
	{
		// Each 2.0 pass drives the text alpha from 0 toward 1 on QuinticJump, and its end callback
		// re-adds the same entry, so the blink repeats until AllClear runs.
		animator.Add(
			"TextAnimation_Alpha",
			2.0f,
			0.0f,
			0.0f,
			1.0f,
			L2.Animator.Animation.QuinticJump,
			null,
			null,
			delegate (float r)
			{
				Text.alpha = r;
			},
			delegate()
			{
				TextAnimation();
			}
		);
	}
}
