/**
 * Layout_RaidBoss2Ranking
 *
 *  共闘レイド　ひっさつわざランキング
 *
 **************************************/
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Ranking screen that shows the user's own row plus a list built from the downloaded ranking, for
/// either the current period or the previous one. Switching periods changes the static index and
/// reloads this same layout.
/// </summary>
public class Layout_RaidBoss2Ranking : L2_LayoutController {
	/// <summary>
	/// Kept static so the value survives the ChangeLayout reload. 0 means the current period and -1
	/// the previous one; OnActiveLayout checks only these two values.
	/// </summary>
	public static int viewRankingIndex = 0; // 前回 or 現在
	/// <summary>
	/// Static target for the back button, so other layouts can set where it returns before opening
	/// this one.
	/// </summary>
	public static string backLayout = "Layout_RaidBoss2Top"; // 戻るボタン

	/// <summary>
	/// Drives the speech-bubble bounce. It advances only while Loop passes it Time.time.
	/// </summary>
	Animator animator = new Animator();

	Transform scrollTF;
	/// <summary>
	/// Stays null until the first SetImage, so ListPositionActive does nothing before the ranking
	/// arrives.
	/// </summary>
	List<Transform> listTFList;
	float listPositionActiveCheckWait = 0.2f;

	public Layout_RaidBoss2Ranking(){}
	public override void Initialize(){

		scrollTF = FindTransform("Scroll");

		// 戻る
		GameObject temp = Find("Scroll/Header/Ranking_Header_ButtonBack");
		ClickEvent.SetOnClickEvent(temp,delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			Control.ChangeLayout(backLayout);
		},UIButtonMessage.Trigger.OnClick);


		// 前回へ
		temp = Find("Scroll/Header/Now/Ranking_Header_ButtonBefor");
		ClickEvent.SetOnClickEvent(temp,delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			viewRankingIndex = -1;
			Control.ChangeLayout("Layout_RaidBoss2Ranking");
		},UIButtonMessage.Trigger.OnClick);


		// 今回へ
		temp = Find("Scroll/Header/Befor/Ranking_Header_ButtonNow");
		ClickEvent.SetOnClickEvent(temp,delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			viewRankingIndex = 0;
			Control.ChangeLayout("Layout_RaidBoss2Ranking");
		},UIButtonMessage.Trigger.OnClick);

		// 報酬一覧へ
		temp = Find("Scroll/Ranking_ButtonPrize");
		ClickEvent.SetOnClickEvent(temp,delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip,1f);
			Control.ChangeLayout("Layout_RaidBoss2RankingPrize");
		},UIButtonMessage.Trigger.OnClick);

	}

	public override void OnActiveLayout (){
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		// Both panels stay hidden until the download callback runs SetImage. For the previous
		// period, both panels are shifted 55 units down to make room for the results header.
		Hide("Scroll/SelfRank");
		Hide("Scroll/Rank");
		Find("Scroll/Header/Now").SetActive(viewRankingIndex == 0);
		Find("Scroll/SelfRank/Ranking_Fukidashi").SetActive(viewRankingIndex == 0);
		Find("Scroll/Header/Befor").SetActive(viewRankingIndex == -1);
		if(viewRankingIndex == 0){
			FindTransform("Scroll/SelfRank").localPosition = new Vector3(0,0,0);
			FindTransform("Scroll/Rank").localPosition = new Vector3(0,0,0);
		}
		else{
			FindTransform("Scroll/SelfRank").localPosition = new Vector3(0,-55,0);
			FindTransform("Scroll/Rank").localPosition = new Vector3(0,-55,0);
		}

		// FukdashiJump first cancels any animation under its own name, so reactivating the layout
		// does not stack a second bounce loop.
		FukdashiJump();

		// 攻略ランキングを取得する
		RaidBoss2.DownLoadRankingList(-1,viewRankingIndex,delegate{
			SetImage();
		});
	}

	public override void Loop (){
		ListPositionActive();

		animator.Update(Time.time);
	}



	void SetImage(){
		// Resets the scroll position and clip offset together, so the list opens at the top.
		Find("Scroll").transform.localPosition = new Vector3(0,0,0);
		Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0,0,0);

		// 期間の終了日を表示させる
		System.DateTime endTime = new System.DateTime(1970,1,1,9,0,0,System.DateTimeKind.Utc);
		endTime = endTime.AddSeconds(RaidBoss2.rankingEndTime);
		FindUILabel("Scroll/Header/Now/Label").text = "期間:";
		FindUILabel("Scroll/Header/Now/Label").text += endTime.Month+"月";
		FindUILabel("Scroll/Header/Now/Label").text += endTime.Day+"日 23:59まで";

		// 最速王冠
		if(RaidBoss2.GetChampionCrownStatus(UserData.serverUserId) == 0){
			Find("Scroll/SelfRank/Crown").gameObject.SetActive(false);	
		}
		else{
			Find("Scroll/SelfRank/Crown").GetComponent<UISprite>().spriteName = "Crown_"+RaidBoss2.GetChampionCrownStatus(UserData.serverUserId);
			Find("Scroll/SelfRank/Crown").gameObject.SetActive(true);	
		}
		// 自分の名前
		FindUILabel ("Scroll/SelfRank/Name").text = UserData.GetUserName();
		// 自分の点数
		FindUILabel ("Scroll/SelfRank/Point").text = string.Format("{0:#,0}",RaidBoss2.rankingSelfData.point);
		// ベース
		if(viewRankingIndex == 0){
			FindUISprite ("Scroll/SelfRank/ListBase").spriteName = "Ranking_ListBase"+RaidBoss2.selfTeamId;
		}
		else{
			FindUISprite ("Scroll/SelfRank/ListBase").spriteName = "Ranking_ListBase"+RaidBoss2.rankingSelfData.team;
		}
		// 順位（圏外判定）
		if(RaidBoss2.rankingSelfData.rank != 0 && RaidBoss2.rankingSelfData.rank <= 3){
			FindUISprite ("Scroll/SelfRank/RankSymbol").spriteName = "Ranking_ListRank"+RaidBoss2.rankingSelfData.rank;
			Show("Scroll/SelfRank/RankSymbol");
			Hide("Scroll/SelfRank/Rank");
		}
		else if(RaidBoss2.rankingSelfData.rank == 0){
			Hide("Scroll/SelfRank/RankSymbol");
			Show("Scroll/SelfRank/Rank");
			FindUILabel("Scroll/SelfRank/Rank").text = "圏外";
		}
		else{
			Hide("Scroll/SelfRank/RankSymbol");
			Show("Scroll/SelfRank/Rank");
			FindUILabel("Scroll/SelfRank/Rank").text = RaidBoss2.rankingSelfData.rank+".";
		}
		// 上位プレイヤーとの点数差
		if(RaidBoss2.rankingSelfData.nextGap == 0){
			Hide ("Scroll/SelfRank/Ranking_Fukidashi");
		}
		else{
			FindUILabel ("Scroll/SelfRank/Ranking_Fukidashi/Label").text = string.Format("{0:#,0}",RaidBoss2.rankingSelfData.nextGap);
		}
		// 前回チームの戦績
		if(viewRankingIndex == -1){
			FindUISprite ("Scroll/Header/Befor/BeforResult").spriteName = "Ranking_BeforResult_"+RaidBoss2.rankingWinTeam;
		}



		// Rows are reused by name (List_1, List_2, ...) under ListParent, and the hidden template
		// is cloned only when a row is missing. All children are deactivated first, so rows left
		// over from a longer list stay hidden.
		listTFList = new List<Transform>();
		GameObject objectCopy = Find("Scroll/Rank/ListBase");
		objectCopy.SetActive(false);
		Transform listParent = FindTransform("Scroll/Rank/ListParent");
		Control.SetChildrenActive(listParent.gameObject,false);
		float firstPosition = objectCopy.transform.localPosition.y;
		float span = 51;
		
		int nowCount = 0;
		foreach(RaidBoss2.RankingDataBase data in RaidBoss2.rankingList){

			nowCount++;
			Transform objectTF;
			if(listParent.Find("List_"+nowCount)){
				objectTF = listParent.Find("List_"+nowCount);
			}
			else{
				objectTF = (Instantiate(objectCopy) as GameObject).transform;
				objectTF.name = "List_"+nowCount;
				objectTF.parent = listParent;
				objectTF.localScale = new Vector3(1,1,1);
			}
			listTFList.Add(objectTF);
			
			// The first row sits at the template's y and each later row is 51 units lower. For
			// example, with the template at 300, row 3 lands at 300 - 2*51 = 198.
			float positionY = firstPosition - (nowCount - 1) * span;
			objectTF.localPosition =  new Vector3(0,positionY,0);
			objectTF.gameObject.SetActive(true);
			SetListImage(objectTF,data);
		}

		Show("Scroll/SelfRank");
		Show("Scroll/Rank");


		// On iOS, the previous-period button is hidden when currentRaidBossId is below this fixed
		// threshold.
		if(Control.platformMode == PlatformMode.iOS && RaidBoss2.currentRaidBossId < 20160616){
			Hide("Scroll/Header/Now/Ranking_Header_ButtonBefor");
		}
	}
	void SetListImage(Transform listObject,RaidBoss2.RankingDataBase Value){
		// 最速王冠
		if(RaidBoss2.GetChampionCrownStatus(Value.userId) == 0){
			listObject.Find("Crown").gameObject.SetActive(false);	
		}
		else{
			listObject.Find("Crown").GetComponent<UISprite>().spriteName = "Crown_"+RaidBoss2.GetChampionCrownStatus(Value.userId);
			listObject.Find("Crown").gameObject.SetActive(true);	
		}
		
		// The user's own row shows the local user name instead of the name from the server.
		listObject.Find("Name").GetComponent<UILabel>().text = (Value.userId == UserData.serverUserId)? UserData.GetUserName() : Value.name;
		listObject.Find("Point").GetComponent<UILabel>().text = string.Format("{0:#,0}",Value.point);
		listObject.Find("ListBase").GetComponent<UISprite>().spriteName = "Ranking_ListBase"+Value.team;
		
		// 順位（圏外判定）
		if(Value.rank != 0 && Value.rank <= 3){
			listObject.Find("RankSymbol").GetComponent<UISprite>().spriteName = "Ranking_ListRank"+Value.rank;
			listObject.Find("RankSymbol").gameObject.SetActive(true);
			listObject.Find("Rank").gameObject.SetActive(false);
		}
		else if(Value.rank == 0){
			listObject.Find("RankSymbol").gameObject.SetActive(false);
			listObject.Find("Rank").gameObject.SetActive(true);
			listObject.Find("Rank").GetComponent<UILabel>().text = "圏外";
		}
		else{
			listObject.Find("RankSymbol").gameObject.SetActive(false);
			listObject.Find("Rank").gameObject.SetActive(true);
			listObject.Find("Rank").GetComponent<UILabel>().text = Value.rank+".";
		}
	}
	void FukdashiJump(){
		animator.Cancel("FukdashiJump");
		// Three steps are added under one name. The bubble moves from 159 to 189 over 0.5 s, then
		// from 159 to 164 over 0.2 s. A 1.5 s empty step follows, and its end callback restarts
		// the cycle. The x position stays fixed at 445.
		animator.Add("FukdashiJump",0.5f,0,159,189,Animator.Animation.QuinticJump,null,null,delegate(float r){
			FindTransform("Scroll/SelfRank/Ranking_Fukidashi").localPosition = new Vector3(445,r,0);
		});
		animator.Add("FukdashiJump",0.2f,0,159,164,Animator.Animation.QuinticJump,null,null,delegate(float r){
			FindTransform("Scroll/SelfRank/Ranking_Fukidashi").localPosition = new Vector3(445,r,0);
		});
		animator.Add("FukdashiJump",1.5f,0,0,0,Animator.Animation.Empty,null,null,null,delegate{
			FukdashiJump();
		});
	}
	/**
	 * 表示位置を確認してボタンの表示非表示を決める
	 */
	void ListPositionActive(){
		// Every 0.1 seconds, rows whose y plus the scroll y lies strictly between -800 and 800 are
		// activated and all others deactivated. For example, a row at -900 with the scroll at 200
		// gives -700 and stays visible. The last entry is skipped, so it keeps its current state.
		if(listTFList == null){
			return;
		}
		listPositionActiveCheckWait -= Time.deltaTime;
		if(listPositionActiveCheckWait > 0){
			return;
		}
		listPositionActiveCheckWait = 0.1f;
		
		int count = 0;
		foreach(Transform listTF in listTFList){
			count++;
			// 一番下は　確認を促すボタンである
			if(count == listTFList.Count){
				break;
			}
			if(listTF.localPosition.y + scrollTF.localPosition.y < 800 && listTF.localPosition.y + scrollTF.localPosition.y > -800){
				listTF.gameObject.SetActive(true);
			}
			else {
				listTF.gameObject.SetActive(false);
			}
		}
	}

}
