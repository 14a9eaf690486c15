using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Top screen of raid boss version 1. It loads the boss data only when the boss has changed since
/// it last did (beforBossId, which Layout_RaidBoss compares too), and announces the player's new
/// team once after a boss change.
/// </summary>
public class Layout_RaidBossTop : L2_LayoutController {
	/// <summary>
	/// Set by the login data when the boss has changed; cleared once the team is announced.
	/// </summary>
	public static bool needTeamChangeEffect = false;

	/// <summary>
	/// Id of the boss whose data this screen loaded last; 0 before the first load.
	/// </summary>
	public int beforBossId = 0;

	public override void Initialize(){
		isFirstLayout = true;
		ClickEvent.SetOnClickEvent(Find("Header/Button_Back"), () => {
			Control.ChangeScene("FarmScene");
		});
		ClickEvent.SetOnClickEvent(Find("Bottom/Button_RaidBoss"), () => {
			Control.ChangeLayout("Layout_RaidBoss");
		});
		ClickEvent.SetOnClickEvent(Find("Bottom/Button_Ranking"), () => {
			Control.ChangeLayout("Layout_RaidBossRanking");
		});
		ClickEvent.SetOnClickEvent(Find("TeamChangeEffect"), () => {
			Hide("TeamChangeEffect");
		});
	}

	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		Sound.PlayBGM_RaidBossTop();
		Hide("TeamChangeEffect");

		RaidBoss.DownLoadCurrentBossId(() => {
			if(beforBossId != RaidBoss.currentRaidBossId){
				RaidBoss.DownLoadBossData(() => {
					SetImage();
				});
			}else{
				SetImage();
			}
		});
	}

	private void SetImage(){
		beforBossId = RaidBoss.currentRaidBossId;
		FindUILabel("Data/UserName").text = UserData.GetUserName();

		if(needTeamChangeEffect){
			needTeamChangeEffect = false;
			FindUISprite("TeamChangeEffect/Team").spriteName = "ImageTeam_" + RaidBoss.teamId;
			Show("TeamChangeEffect");
		}
	}
}
