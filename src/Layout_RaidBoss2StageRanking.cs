/*
 * Shows a raid boss stage ranking screen. On activation it hides the ranking sections, starts a
 * looping bubble animation, then downloads the time table detail and, inside that callback, the
 * ranking list before filling the screen. SetImage writes the player's own row, the prize table
 * and one row per ranking entry, reusing or cloning row objects under a list parent. Loop advances
 * the animator each frame and periodically switches rows on or off by their scrolled position. The
 * static bossIndex and viewRankingTimeTableId choose which ranking is shown.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries.L2;

public class Layout_RaidBoss2StageRanking : L2_LayoutController
{
	/// <summary>
	/// Static, so these values persist between activations and can be set before this layout is
	/// shown. bossIndex also decides which team value colours the player's own row.
	/// </summary>
	public static int bossIndex = 0;
	public static string backLayout = "Layout_RaidBoss2StageRankingTop";
	public static int viewRankingTimeTableId = 0;
	/// <summary>
	/// Assigned only in the download callback. SetImage reads its prize arrays, so SetImage must
	/// not run before that assignment.
	/// </summary>
	private static RaidBoss2.BattleFieldSetting battleFieldData;

	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
	private Transform scrollTF;
	/// <summary>
	/// Holds the rows placed by the latest SetImage, in ranking order. It stays null until the
	/// first download finishes, which ListPositionActive checks.
	/// </summary>
	private List<Transform> listTFList;
	/// <summary>
	/// Seconds until the next visibility pass: the first pass waits 0.2 seconds, later ones 0.1.
	/// </summary>
	private float listPositionActiveCheckWait = 0.2f;

	public override void Initialize()
	{
		scrollTF = FindTransform("Scroll");

		GameObject backButton = Find ("Scroll/Header/Button_Back");
		ClickEvent.SetOnClickEvent(backButton,
		                           delegate() {
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap",typeof(AudioClip)),1);
			Control.ChangeLayout(backLayout);
		});
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		if(RaidBoss2.IsSeaStage()){
			Find("Background").GetComponent<UITexture>().mainTexture = (Texture)Asset.Load ("FieldBackground_2", typeof(Texture2D));
		}else{
			Find("Background").GetComponent<UITexture>().mainTexture = (Texture)Asset.Load ("FieldBackground_3", typeof(Texture2D));
		}

		// Sections stay hidden and the title stays blank until data arrives, so values from a
		// previous visit are not seen.
		Hide("Scroll/SelfRank");
		Hide("Scroll/Rank");
		Hide("Scroll/Prize");
		FindUILabel("Scroll/Header/Name").text = string.Empty;

		FukdashiJump();

		// The ranking list is requested only after the time table detail has loaded. Both must
		// finish before battleFieldData is read.
		RaidBoss2.DownLoadTimeTableDetail(viewRankingTimeTableId, bossIndex ,delegate(){
			RaidBoss2.DownLoadRankingList(viewRankingTimeTableId, bossIndex ,delegate(){
				battleFieldData = RaidBoss2.GetTimeTableDetail(viewRankingTimeTableId);
 				FindUILabel("Scroll/Header/Name").text = battleFieldData.fieldStageName + "ランキング";
				SetImage();
			});
		});
	}

	public override void Loop()
	{
		// The row visibility pass runs first, then the animator advances to the current time.
		ListPositionActive();
		animator.Update(Time.time);
	}

	private void SetImage()
	{
		// Resetting the panel position and its clip offset together returns the scroll view to the
		// top.
		Find("Scroll").transform.localPosition = new Vector3(0,0,0);
		Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0,0,0);

		// A crown status of 0 hides the crown; any other value picks sprite Crown_ plus that
		// value, e.g. 2 gives Crown_2.
		if(RaidBoss2.GetChampionCrownStatus(UserData.serverUserId)==0){
			Find("Scroll/SelfRank/Crown").gameObject.SetActive(false);
		}else{
			Find("Scroll/SelfRank/Crown").GetComponent<UISprite>().spriteName = "Crown_"+RaidBoss2.GetChampionCrownStatus(UserData.serverUserId);
			Find("Scroll/SelfRank/Crown").gameObject.SetActive(true);
		}

		FindUILabel("Scroll/SelfRank/Name").text = UserData.GetUserName();
		FindUILabel("Scroll/SelfRank/Point").text = "" + string.Format("{0:#,0}", RaidBoss2.rankingSelfData.point) + "";

		// For boss index 0 the row colour comes from the player's own team id. Otherwise it comes
		// from the downloaded self ranking team.
		if(bossIndex==0){
			FindUISprite("Scroll/SelfRank/ListBase").spriteName = "Ranking_ListBase" + RaidBoss2.selfTeamId;
		}else{
			FindUISprite("Scroll/SelfRank/ListBase").spriteName = "Ranking_ListBase" + RaidBoss2.rankingSelfData.team;
		}

		// Ranks 1 to 3 use a symbol sprite, rank 0 shows a fixed text, and other ranks print with
		// a trailing dot, e.g. 7 becomes "7.".
		if(RaidBoss2.rankingSelfData.rank != 0 && RaidBoss2.rankingSelfData.rank <= 3)
		{
			FindUISprite("Scroll/SelfRank/RankSymbol").spriteName = "Ranking_ListRank"+ RaidBoss2.rankingSelfData.rank;
			Show("Scroll/SelfRank/RankSymbol");
			Hide("Scroll/SelfRank/Rank");
		}else
		{
			if(RaidBoss2.rankingSelfData.rank == 0)
			{
				Hide("Scroll/SelfRank/RankSymbol");
				Show("Scroll/SelfRank/Rank");
				FindUILabel("Scroll/SelfRank/Rank").text = "圏外";
			}else
			{
				Hide("Scroll/SelfRank/RankSymbol");
				Show("Scroll/SelfRank/Rank");
				FindUILabel("Scroll/SelfRank/Rank").text = "" + RaidBoss2.rankingSelfData.rank + ".";
			}
		}

		// A gap of 0 hides the bubble. Otherwise the gap is shown with separators, e.g. 12345 as
		// 12,345.
		if(RaidBoss2.rankingSelfData.nextGap == 0)
		{
			Hide("Scroll/SelfRank/Ranking_Fukidashi");
		}else
		{
			FindUILabel("Scroll/SelfRank/Ranking_Fukidashi/Label").text = string.Format("{0:#,0}", RaidBoss2.rankingSelfData.nextGap);
			Show ("Scroll/SelfRank/Ranking_Fukidashi");
		}

		// Indices 1, 2, 3, 4, 11 and 51 are read, so both prize arrays need at least 52 entries.
		FindUILabel("Scroll/Prize/FlagOn/Flag1").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[1]);
		FindUILabel("Scroll/Prize/FlagOn/Flag2").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[2]);
		FindUILabel("Scroll/Prize/FlagOn/Flag3").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[3]);
		FindUILabel("Scroll/Prize/FlagOn/Flag4").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[4]);
		FindUILabel("Scroll/Prize/FlagOn/Flag11").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[11]);
		FindUILabel("Scroll/Prize/FlagOn/Flag51").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[51]);

		FindUILabel("Scroll/Prize/FlagOn/Medal1").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[1]);
		FindUILabel("Scroll/Prize/FlagOn/Medal2").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[2]);
		FindUILabel("Scroll/Prize/FlagOn/Medal3").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[3]);
		FindUILabel("Scroll/Prize/FlagOn/Medal4").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[4]);
		FindUILabel("Scroll/Prize/FlagOn/Medal11").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[11]);
		FindUILabel("Scroll/Prize/FlagOn/Medal51").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[51]);

		FindUILabel("Scroll/Prize/FlagOff/Flag1").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[1]);
		FindUILabel("Scroll/Prize/FlagOff/Flag2").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[2]);
		FindUILabel("Scroll/Prize/FlagOff/Flag3").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[3]);
		FindUILabel("Scroll/Prize/FlagOff/Flag4").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[4]);
		FindUILabel("Scroll/Prize/FlagOff/Flag11").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[11]);
		FindUILabel("Scroll/Prize/FlagOff/Flag51").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeFlag[51]);

		FindUILabel("Scroll/Prize/FlagOff/Medal1").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[1]);
		FindUILabel("Scroll/Prize/FlagOff/Medal2").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[2]);
		FindUILabel("Scroll/Prize/FlagOff/Medal3").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[3]);
		FindUILabel("Scroll/Prize/FlagOff/Medal4").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[4]);
		FindUILabel("Scroll/Prize/FlagOff/Medal11").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[11]);
		FindUILabel("Scroll/Prize/FlagOff/Medal51").text = string.Format("{0:#,0}", battleFieldData.timeTablePrizeMedal[51]);

		// A zero flag prize at index 1 selects FlagOff, any other value FlagOn. Both variants hold
		// the same numbers.
		if(battleFieldData.timeTablePrizeFlag[1] == 0){
			Hide ("Scroll/Prize/FlagOn");
			Show ("Scroll/Prize/FlagOff");
		}else{
			Show ("Scroll/Prize/FlagOn");
			Hide ("Scroll/Prize/FlagOff");
		}

		listTFList = new List<Transform>();

		GameObject listBase = Find("Scroll/Rank/ListBase");
		// The template stays hidden, and every existing row is switched off first, so rows left
		// from a longer earlier list stay hidden.
		listBase.SetActive(false);

		Transform listParent = FindTransform("Scroll/Rank/ListParent");
		Control.SetChildrenActive(listParent.gameObject,false);

		float firstRankerPositionY = listBase.transform.localPosition.y;

		float offsetY = 51;
		int listOrder = 0;

		foreach(RaidBoss2.RankingDataBase aRankingData in RaidBoss2.rankingList)
		{
			listOrder++;

			Transform listObject;

			// Rows are reused by the names List_1, List_2 and so on. Missing ones are cloned from
			// the template, with the scale reset to 1 after reparenting.
			if(listParent.Find("List_"+listOrder))
			{
				listObject = listParent.Find("List_"+listOrder);
			}else{
				listObject = ((GameObject)GameObject.Instantiate(listBase)).transform;
				listObject.name = "List_"+listOrder;
				listObject.parent = listParent;
				listObject.localScale = new Vector3(1,1,1);
			}
			listTFList.Add(listObject);

			// Rows step down 51 units from the template's height, e.g. row 3 sits at the template
			// y minus 102.
			float positionY = firstRankerPositionY - (listOrder -1) * offsetY;
			listObject.localPosition = new Vector3(0,positionY,0);

			listObject.gameObject.SetActive(true);

			SetListImage(listObject, aRankingData);
		}

		Show("Scroll/SelfRank");
		Show("Scroll/Rank");
		Show("Scroll/Prize");
	}

	private void SetListImage(Transform listObject, RaidBoss2.RankingDataBase Value)
	{
		if(RaidBoss2.GetChampionCrownStatus(Value.userId)==0){
			listObject.Find("Crown").gameObject.SetActive(false);
		}else{
			listObject.Find("Crown").GetComponent<UISprite>().spriteName = "Crown_"+RaidBoss2.GetChampionCrownStatus(Value.userId);
			listObject.Find("Crown").gameObject.SetActive(true);
		}

		// The player's own entry shows the locally stored user name rather than the name in the
		// ranking data.
		if(Value.userId == UserData.serverUserId){
			listObject.Find ("Name").GetComponent<UILabel> ().text = UserData.GetUserName();
		}else{
			listObject.Find ("Name").GetComponent<UILabel> ().text = Value.name;
		}

		listObject.Find ("Point").GetComponent<UILabel> ().text = string.Format("{0:#,0}", Value.point);

		listObject.Find ("ListBase").GetComponent<UISprite> ().spriteName = "Ranking_ListBase" + Value.team;

		if(Value.rank != 0 && Value.rank <= 3)
		{
			listObject.Find ("RankSymbol").GetComponent<UISprite>().spriteName = "Ranking_ListRank"+Value.rank;
			listObject.Find ("RankSymbol").gameObject.SetActive(true);
			listObject.Find ("Rank").gameObject.SetActive(false);
		}else
		{
			if(Value.rank ==0 )
			{
				listObject.Find ("RankSymbol").gameObject.SetActive(false);
				listObject.Find ("Rank").gameObject.SetActive(true);
				listObject.Find ("Rank").GetComponent<UILabel> ().text = "圏外";
			}else
			{
				listObject.Find ("RankSymbol").gameObject.SetActive(false);
				listObject.Find ("Rank").gameObject.SetActive(true);
				listObject.Find ("Rank").GetComponent<UILabel> ().text = "" + Value.rank + ".";
			}
		}
	}

	private void FukdashiJump()
	{
		// Cancelling first stops repeated activations from stacking copies of this chain.
		animator.Cancel("FukdashiJump");
		animator.Add("FukdashiJump", 0.5f, 0, 159, 189,
		             com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump,
		             null, null,
		             delegate(float r) {
			FindTransform("Scroll/SelfRank/Ranking_Fukidashi").localPosition = new Vector3(445, r, 0);
		});
		animator.Add("FukdashiJump", 0.2f, 0, 159, 164,
		             com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump,
		             null, null,
		             delegate(float r) {
			FindTransform("Scroll/SelfRank/Ranking_Fukidashi").localPosition = new Vector3(445, r, 0);
		});
		// This empty entry only carries an end callback that calls FukdashiJump again, so the
		// bubble motion keeps repeating.
		animator.Add("FukdashiJump", 1.5f, 0, 0, 0,
		             com.dornetro.unityLibraries.L2.Animator.Animation.Empty,
		             null, null, null,
		             delegate() {
			FukdashiJump();
		});
	}

	private void ListPositionActive()
	{
		if(listTFList==null){
			return;
		}

		// Counting down by frame time limits the pass to about ten times a second after the first
		// one.
		listPositionActiveCheckWait -= Time.deltaTime;
		if(listPositionActiveCheckWait > 0){
			return;
		}
		listPositionActiveCheckWait = 0.1f;

		int listOrder = 0;
		foreach(Transform list in listTFList){
			listOrder++;
			// The loop stops before the last row, so that row keeps the active state SetImage gave
			// it.
			if(listOrder == listTFList.Count){
				break;
			}
			// A row stays active only while its y plus the scroll y lies strictly between -400 and
			// 1200. For example, a row at -1000 with a scroll of 700 gives -300 and stays on.
			if(list.localPosition.y + scrollTF.localPosition.y < 1200){
				if(list.localPosition.y + scrollTF.localPosition.y > -400){
					list.gameObject.SetActive(true);
					continue;
				}
			}
			list.gameObject.SetActive(false);
		}
	}
}
