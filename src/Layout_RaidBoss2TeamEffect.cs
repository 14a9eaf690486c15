/*
 * Plays a team-assignment presentation: it fades the overlay in, shows character faces and a
 * flickering team sprite, and settles on the player's own team with matching sounds. After that, a
 * tap on the background downloads the present box list and moves to the raid top layout.
 * OnActiveLayout resets the visuals and the click gate before queueing the steps.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_RaidBoss2TeamEffect : L2_LayoutController
{
	/// <summary>
	/// Stays false until the last queued step's callback runs, so taps during the presentation are
	/// ignored.
	/// </summary>
	bool enableClick;
	UIWidget alphaObj;
	
	public Layout_RaidBoss2TeamEffect ()
	{
	}
	
	override public void OnActiveLayout ()
	{
		ClickEvent.SetOnClickEvent (Find("Alpha/Background"), () => {
			if(!enableClick) return;
			Close();
		}, UIButtonMessage.Trigger.OnClick);
		
		alphaObj = Find("Alpha").GetComponent<UIWidget>();
		alphaObj.alpha = 0f;
		
		enableClick = false;
		Hide("Alpha/Flash");
		Hide("Alpha/Image1");
		Hide("Alpha/Image2");
		Hide("Alpha/Team");
		
		FindUISprite("Alpha/Fukatsu").spriteName = "Fukatsu_Hohoemi";
		FindUISprite("Alpha/Sakura").spriteName = "Sakura_Hohoemi";
		
		TaskAllClear();
		
		Step1();
	}
	
	override public void Loop()
	{
		// Spins the flash at 30 degrees per second around z, scaled by frame time so the speed
		// does not depend on frame rate.
		FindTransform("Alpha/Flash").Rotate(0, 0, -30 * UnityEngine.Time.deltaTime);
	}
	
	public void Step1()
	{
		AddAnimationTask ("Step1", 0.5f, 0.5f, 0f, 0, 1f, Easing.Linear, null, null, (float r) => {
			alphaObj.alpha = r;
		}, null);
		
		AddWaitTask("Step1", 1.0f, () => {}, () => {
			Show("Alpha/Image1");
		});
		
		AddAnimationTask ("Step1", 1, 1f, 0f, 0, 20f, Easing.Linear, null, () => {
			FindUISprite("Alpha/Fukatsu").spriteName = "Fukatsu_Ikari";
			FindUISprite("Alpha/Sakura").spriteName = "Sakura_Ikari";
			Show("Alpha/Team");
			Sound.StopBGM();
			Sound.PlaySEAutoChannel(Asset.Load("SE_drumroll", typeof(AudioClip)) as AudioClip, 1f);
		}, (float r) => {
			// (int)r%2 flips between ImageTeam_0 and ImageTeam_1 as r climbs toward 20; for
			// example r = 7.3 gives ImageTeam_1.
			FindUISprite("Alpha/Team").spriteName = "ImageTeam_"+(int)r%2;
		}, null);
		
		AddAnimationTask ("Step1", 1, 0f, 0f, 0, 20f, Easing.Linear, null, null, (float r) => {
			FindUISprite("Alpha/Team").spriteName = "ImageTeam_"+(int)r%2;
		}, () => {
			// Once the flicker ends, the sprite lands on the player's own team id.
			FindUISprite("Alpha/Team").spriteName = "ImageTeam_"+RaidBoss2.selfTeamId;
		});
		
		AddWaitTask("Step1", 1.0f, () => {}, () => {
			FindUISprite("Alpha/Fukatsu").spriteName = "Fukatsu_Warai";
			FindUISprite("Alpha/Sakura").spriteName = "Sakura_Warai";
			Show("Alpha/Image2");
			Show("Alpha/Flash");
			
			//所属チームに応じたサウンドを再生
			if(RaidBoss2.selfTeamId == 0)
			{
				Sound.PlaySEAutoChannel(Asset.Load("kk2", typeof(AudioClip)) as AudioClip, 1f);
				Sound.PlaySEAutoChannel(Asset.Load("ss2", typeof(AudioClip)) as AudioClip, 1f);
			}
			else
			{
				Sound.PlaySEAutoChannel(Asset.Load("kk3", typeof(AudioClip)) as AudioClip, 1f);
				Sound.PlaySEAutoChannel(Asset.Load("ss3", typeof(AudioClip)) as AudioClip, 1f);
			}
			
			enableClick = true;
		});
	}
	
	void Close()
	{
		//プレゼントボックスの取得
		Prize.DownLoadPresentBoxList(()=>
		{
			//閉じる
			Control.ChangeLayout("Layout_RaidBoss2Top");
		});
	}

}
