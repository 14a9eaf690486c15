using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Prize list of raid boss version 1: the same ranking and win prizes, drawn the same way, as
/// Layout_RaidBoss2RankingPrize; only its back buttons lead to Layout_RaidBossRanking. Reached from
/// that ranking and from the help before 20160428.
/// </summary>
public class Layout_RaidBossRankingPrize : Layout_RaidBoss2RankingPrize {
	public override void Initialize(){
		foreach(string scroll in new string[]{ "Scroll", "Scroll_iOS", "Scroll_Sea" }){
			ClickEvent.SetOnClickEvent(Find(scroll + "/Header/Ranking_Header_ButtonBack"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				Control.ChangeLayout("Layout_RaidBossRanking");
			}, UIButtonMessage.Trigger.OnClick);
		}
	}
}
