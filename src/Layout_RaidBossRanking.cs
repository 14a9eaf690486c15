/*
 * Shows the raid boss ranking once it has downloaded. Both parts stay hidden while the list loads,
 * and then SetImage fills in the player's own row and one row for each ranking entry before it
 * shows them. Rows are cloned from a hidden template the first time and found again by name on
 * later visits. Rows that have no entry this time stay hidden.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Ranking of raid boss version 1 (RaidBoss.rankingList): the player's rank, point and the gap to the
/// player above, then one row per ranked player, cloned from Scroll/Rank/ListBase as
/// Layout_RaidBoss2Ranking does. Reached from Layout_RaidBossTop's ranking button.
/// </summary>
public class Layout_RaidBossRanking : L2_LayoutController {
	public override void Initialize(){
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/Ranking_Header_ButtonBack"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_RaidBossTop");
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Ranking_ButtonPrize"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_RaidBossRankingPrize");
		});
	}

	public override void OnActiveLayout(){
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		Hide("Scroll/SelfRank");
		Hide("Scroll/Rank");
		// SetImage is the download callback, so the rows are drawn only after the data has
		// arrived.
		RaidBoss.DownLoadRankingList(SetImage, 0);
	}

	private void SetImage(){
		SetListImage(FindTransform("Scroll/SelfRank"), RaidBoss.rankingSelfData);
		FindUISprite("Scroll/SelfRank/ListBase").spriteName = "Ranking_ListBase" + RaidBoss.teamId;
		// The speech bubble with the gap to the player above is hidden when that gap is 0.
		Find("Scroll/SelfRank/Ranking_Fukidashi").SetActive(RaidBoss.rankingSelfData.nextGap != 0);
		FindUILabel("Scroll/SelfRank/Ranking_Fukidashi/Label").text = string.Format("{0:#,0}", RaidBoss.rankingSelfData.nextGap);

		GameObject objectCopy = Find("Scroll/Rank/ListBase");
		objectCopy.SetActive(false);
		Transform listParent = FindTransform("Scroll/Rank/ListParent");
		// Every earlier row is hidden first; only the rows named in this list are shown again.
		Control.SetChildrenActive(listParent.gameObject, false);
		foreach(var pair in RaidBoss.rankingList){
			Transform objectTF = listParent.Find("List_" + pair.Key);
			if(objectTF == null){
				objectTF = (Instantiate(objectCopy) as GameObject).transform;
				objectTF.name = "List_" + pair.Key;
				objectTF.parent = listParent;
				objectTF.localScale = new Vector3(1, 1, 1);
			}
			// Rows are spaced 51 units apart below the template. For example, key 3 sits 102 units
			// below it.
			objectTF.localPosition = new Vector3(0, objectCopy.transform.localPosition.y - (pair.Key - 1) * 51, 0);
			objectTF.gameObject.SetActive(true);
			SetListImage(objectTF, pair.Value);
			objectTF.Find("ListBase").GetComponent<UISprite>().spriteName = "Ranking_ListBase" + pair.Value.team;
		}
		Show("Scroll/SelfRank");
		Show("Scroll/Rank");
	}

	// Name, point and rank (a symbol for the top three, 圏外 for 0) of one row.
	private void SetListImage(Transform listObject, RaidBoss.RankingDataBase data){
		// The player's own row shows the local name rather than the one the server sent.
		listObject.Find("Name").GetComponent<UILabel>().text = (data.userId == UserData.serverUserId) ? UserData.GetUserName() : data.name;
		listObject.Find("Point").GetComponent<UILabel>().text = string.Format("{0:#,0}", data.point);
		// Ranks 1 to 3 use the Ranking_ListRank1 to 3 sprites. Rank 0 means unranked, so it takes
		// the text label.
		bool symbol = data.rank != 0 && data.rank <= 3;
		listObject.Find("RankSymbol").gameObject.SetActive(symbol);
		listObject.Find("Rank").gameObject.SetActive(!symbol);
		if(symbol){
			listObject.Find("RankSymbol").GetComponent<UISprite>().spriteName = "Ranking_ListRank" + data.rank;
		}else{
			listObject.Find("Rank").GetComponent<UILabel>().text = (data.rank == 0) ? "圏外" : data.rank + ".";
		}
	}
}
