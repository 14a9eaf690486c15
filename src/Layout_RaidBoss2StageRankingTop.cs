/*
 * Shows the raid-boss stage ranking overview as a scrolling list, with one row for each time-table
 * entry that has already started. The entries come from either the current event (bossIndex 0) or
 * the previous one (bossIndex -1). Initialize wires the back button and the current/previous
 * toggle buttons, and OnActiveLayout sets the background and loads the current event. Every load
 * goes through BeforSetImage, which downloads the time table and only then rebuilds the rows in
 * SetImage. SetImage lists running entries first by earliest end, then finished ones by latest
 * end, and fills each row through SetListImage, while Loop periodically hides rows far outside the
 * scrolled view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class Layout_RaidBoss2StageRankingTop : L2_LayoutController
{
	/// <summary>
	/// Countdown in seconds until the next visibility check in ListPositionActive; it starts at 0.2
	/// and is reset to 0.1 after each check.
	/// </summary>
	float listPositionActiveCheckWait = 0.2f;
	Transform scrollTF;
	/// <summary>
	/// 0 selects the current event and -1 the previous one; SetImage switches the header on it, and
	/// each row's button passes it on to the detail ranking.
	/// </summary>
	int bossIndex;
	/// <summary>
	/// Rows placed by the last SetImage, in display order; it stays null until the first rebuild,
	/// which keeps ListPositionActive idle.
	/// </summary>
	List<Transform> listTFList;
	
	public Layout_RaidBoss2StageRankingTop ()
	{
	}
	
	override public void Initialize ()
	{
		//Initialize
		{
			scrollTF = FindTransform ("Scroll");
			
			//戻るボタン
			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Button_Back"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1f);
				Control.ChangeLayout("Layout_RaidBoss2Field");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Now/ButtonBeforRanking"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1f);
				// Switches to the previous event; the list is rebuilt only when the download
				// callback fires.
				bossIndex = -1;
				BeforSetImage();
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Befor/ButtonNowRanking"), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1f);
				bossIndex = 0;
				BeforSetImage();
			}, UIButtonMessage.Trigger.OnClick);
		}
	}
	
	override public void OnActiveLayout ()
	{	
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);
		
		//背景を出す
		if(RaidBoss2.IsSeaStage())
		{
			Find("Background").GetComponent<UITexture>().mainTexture = (Texture)(Asset.Load("FieldBackground_2", typeof(Texture2D)) as Texture2D);
		}
		else
		{
			Find("Background").GetComponent<UITexture>().mainTexture = (Texture)(Asset.Load("FieldBackground_3", typeof(Texture2D)) as Texture2D);
		}
		
		bossIndex = 0;
		BeforSetImage();
	}
	
	override public void Loop ()
	{
		ListPositionActive();
	}
	
	//タイムテーブル情報を取得してから画像をセットする
	void BeforSetImage()
	{
		// SetImage reads RaidBoss2.timeTableListData, so it runs from the completion callback
		// rather than right after this call.
		RaidBoss2.DownLoadTimeTableList(bossIndex, () => {
			
			//ランキングを出す
			SetImage();
		});
	}
	
	//ステージ一覧をセットする
	void SetImage()
	{
		//ランキングのスクロール移動量をリセット
		Find("Scroll").transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
		// Resetting both the panel position and its clip offset returns the scroll view to the
		// top, so rows laid out from the template's position start in view.
		Find("Scroll").GetComponent<UIPanel>().clipOffset = new UnityEngine.Vector3(0, 0, 0);
		
		//フィールドのランキング情報をリストへ追加
		var battleFieldSetting = new List<RaidBoss2.BattleFieldSetting>();
		
		//前回開催情報の場合はヘッダー部分も切り替える
		if(bossIndex == 0)
		{
			Show("Scroll/Header/Now");
			Hide("Scroll/Header/Befor");
			
			//endUnixTimeから日時を取得して変換
			var endDate = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
			// The base is the Unix epoch plus nine hours, so the month and day printed below are
			// those of the end time shifted nine hours ahead of UTC.
			endDate = endDate.AddSeconds(RaidBoss2.currentRaidBossEndTime);
			FindUILabel("Scroll/Header/Now/Label").text = "期間";
			FindUILabel("Scroll/Header/Now/Label").text += endDate.Month+"月";
			FindUILabel("Scroll/Header/Now/Label").text += endDate.Day+"日";
			FindUILabel("Scroll/Header/Now/Label").text += "23：59まで";
		}
		else if(bossIndex == -1)
		{
			Hide("Scroll/Header/Now");
			Show("Scroll/Header/Befor");
		}
		
		// Only entries whose start time has passed are collected; the OrderBy and
		// OrderByDescending queries below are deferred, so they sort this filled list when
		// enumerated.
		foreach(var b in RaidBoss2.timeTableListData)
		{
			var value = b.Value;
			
			//開始前のボスは表示させない 
			if(value.timeTableStartUnixTime > LGS.Time.GetUnixTime()) continue;
			
			battleFieldSetting.Add(value);
		}
		
		//ソート
		var sortStageList = battleFieldSetting.OrderBy(n => n.timeTableEndUnixTime);
		//終了済みのボスは終了時間の新しい順に並び変える
		var sortHPList = battleFieldSetting.OrderByDescending(n => n.timeTableEndUnixTime);
		
		//生成したオブジェクトを保持
		listTFList = new List<Transform>();
		
		//雛形を生成
		var baseOrigin = Find ("Scroll/ListBase");
		baseOrigin.SetActive(false);
		var parentObj = FindTransform("Scroll/ListParent");
		// Every existing row is hidden first; rows named List_n are reused by position, and any
		// left over from a longer earlier list stay hidden.
		Control.SetChildrenActive(parentObj.gameObject, false);
		
		//生成するオブジェクトのポジション
        var basePosition = baseOrigin.transform.localPosition.y;
        // Row spacing: row n sits (n-1)*195 below the template's y, so for example the third row
        // is at base - 390.
        var basePositionY = 195f;
        // Shared by both loops, so finished rows continue the numbering after the running ones; it
        // is raised before use, so the first row is List_1.
        var index = 0;
		
		//リストへ保持されたオブジェクトをインスタンスし、データの内容に合わせて値を変更して生成（討伐可能なボスから順に表示）。
		foreach(var data in sortStageList)
		{
			//終了済みのボスは後で表示する
			if(data.timeTableEndUnixTime <= LGS.Time.GetUnixTime()) continue;
			
			//生成
			index ++;
			Transform instanceObject;
	        // An existing child with this name is reused; otherwise the hidden template is cloned,
	        // named, parented and its scale reset to 1.
	        if(parentObj.Find("List_"+index))
			{
				instanceObject = parentObj.Find("List_"+index);
			}
			else
			{
				instanceObject = (UnityEngine.GameObject.Instantiate(baseOrigin) as GameObject).transform;
				instanceObject.name = "List_"+index;
				instanceObject.parent = parentObj;
				instanceObject.localScale = new Vector3 (1, 1, 1);
			}
			
			listTFList.Add(instanceObject);
			
	        //１行目に1を足して位置をずらしていく
			var instanceObjectPositionY = basePosition - (index - 1) * basePositionY;
			
			//生成したオブジェクトののポジション変更
			instanceObject.localPosition = new Vector3 (0, instanceObjectPositionY, 0);
	        instanceObject.gameObject.SetActive(true);
	        
	        //カスタムの値で画像の内容を上書きして表示させる。
			SetListImage(instanceObject, data);
		}
		
		// Second pass: ended entries, latest end first, are appended below the running ones.
		foreach(var data in sortHPList)
		{
			//終了していないボスは表示済み
			if(data.timeTableEndUnixTime > LGS.Time.GetUnixTime()) continue;
			
			//生成
			index ++;
			Transform instanceObject;
	        if(parentObj.Find("List_"+index))
			{
				instanceObject = parentObj.Find("List_"+index);
			}
			else
			{
				instanceObject = (UnityEngine.GameObject.Instantiate(baseOrigin) as GameObject).transform;
				instanceObject.name = "List_"+index;
				instanceObject.parent = parentObj;
				instanceObject.localScale = new Vector3 (1, 1, 1);
			}
			
			listTFList.Add(instanceObject);
			
	        //１行目に1を足して位置をずらしていく
			var instanceObjectPositionY = basePosition - (index - 1) * basePositionY;
			
			//生成したオブジェクトののポジション変更
			instanceObject.localPosition = new Vector3 (0, instanceObjectPositionY, 0);
	        instanceObject.gameObject.SetActive(true);
	        
	        //カスタムの値で画像の内容を上書きして表示させる。
			SetListImage(instanceObject, data);
		}
		
		//iOSの場合、６月16日以前のボスでは前回ランキングボタンを非表示にする。
		if(LGS.platformMode == PlatformMode.iOS)
		{
			// On iOS the previous-ranking button is hidden when the current boss id is below this
			// fixed value.
			if(RaidBoss2.currentRaidBossId < 20160616)
			{
				Hide("Scroll/Header/Now/ButtonBeforRanking");
			}
		}
    }
	
	//各ボスの項目内容をカスタム
	void SetListImage(Transform listObject, RaidBoss2.BattleFieldSetting battleFieldData)
	{
		//名称
		listObject.Find("Name").GetComponent<UILabel>().text = battleFieldData.fieldStageName;
		
		//終了時間
		if(battleFieldData.timeTableEndUnixTime <= LGS.Time.GetUnixTime())
		{
			// Ended entries show the top-three block and a win sprite; running ones hide that
			// block and show a countdown instead.
			listObject.Find("RankingTop").gameObject.SetActive(true);
			
			//同率の場合は進軍側を1ポイント増減させる
			if(battleFieldData.timeTableFlag0 == battleFieldData.timeTableFlag1)
			{
				// On a tie the second score is raised by one, so the win sprite takes suffix 1,
				// and the Point1 label and meter below show the raised value.
				battleFieldData.timeTableFlag1 ++;
			}
			
			//勝利敗北の画像
			listObject.Find("RankingTop/Win").GetComponent<UISprite>().spriteName = "StageRankingTop_ListWin"+(battleFieldData.timeTableFlag0 > battleFieldData.timeTableFlag1 ? "0" : "1"); 

			//残り時間
			listObject.Find("RestTime").GetComponent<UILabel>().text = "終了";
			
			// All three top slots are hidden first, so that ranks missing from timeTableTop3Name
			// stay hidden.
			for(var i = 1; i <= 3; i++)
			{
				//王者の冠
				listObject.Find("RankingTop/RankIcon_"+i).gameObject.SetActive(false);
				listObject.Find("RankingTop/Name_"+i).gameObject.SetActive(false);
				listObject.Find("RankingTop/Rank_"+i).gameObject.SetActive(false);
				listObject.Find("RankingTop/Crown_"+i).gameObject.SetActive(false);
			}
			
			//TOP3のアウトポスト名
			if(battleFieldData.timeTableTop3Name != null)
			{
				for(var j = 1; j <= 3; j++)
				{
					// Ranks absent from the name map are skipped; for present ranks the user id,
					// rank and team maps are indexed with the same key.
					if(!battleFieldData.timeTableTop3Name.ContainsKey(j)) continue;
					
					//王者の冠
					if(RaidBoss2.GetChampionCrownStatus(battleFieldData.timeTableTop3UserId[j]) != 0)
					{
						// A crown appears only for a non-zero status, whose value becomes the
						// Crown_ sprite suffix.
						listObject.Find("RankingTop/Crown_"+j).GetComponent<UISprite>().spriteName = "Crown_"+RaidBoss2.GetChampionCrownStatus(battleFieldData.timeTableTop3UserId[j]);
						listObject.Find("RankingTop/Crown_"+j).gameObject.SetActive(true);
					}
					
					//アウトポスト名
					listObject.Find("RankingTop/Name_"+j).GetComponent<UILabel>().text = battleFieldData.timeTableTop3Name[j];
					//順位
					listObject.Find("RankingTop/Rank_"+j).GetComponent<UISprite>().spriteName = "StageRankingTop_ListRank"+battleFieldData.timeTableTop3Rank[j]; 
					//ロゴ画像
					listObject.Find("RankingTop/RankIcon_"+j).GetComponent<UISprite>().spriteName = "StageRankingTop_ListRankIcon"+battleFieldData.timeTableTop3Team[j];
					
					listObject.Find("RankingTop/Name_"+j).gameObject.SetActive(true);
					listObject.Find("RankingTop/Rank_"+j).gameObject.SetActive(true);
					listObject.Find("RankingTop/RankIcon_"+j).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			listObject.Find("RankingTop").gameObject.SetActive(false);
			
			// Remaining seconds are shown in the largest unit reached, with the next smaller unit
			// as the remainder; for example 90061 gives 1日1時間 and 125 gives 2分5秒.
			var restTime = battleFieldData.timeTableEndUnixTime - LGS.Time.GetUnixTime();
	
			var text = "残り ";
			if( restTime >= 86400 )
			{
				// 1日以上ある
				text = text + (restTime/86400) + "日" + (restTime%86400/3600) + "時間";
			}
			else if( restTime >= 3600 )
			{
				// 1時間以上ある
				text = text + (restTime/3600) + "時間" + (restTime%3600/60) + "分";
			}
			else if( restTime >= 60 )
			{
				// 1分以上ある
				text = text + (restTime/60) + "分" + (restTime%60) + "秒";
			}
			else 
			{
				text = text + restTime + "秒";
			}
			
			listObject.Find("RestTime").GetComponent<UILabel>().text = text;
		}

		//点数を加工して書き換え
		listObject.Find("Point0").GetComponent<UILabel>().text = string.Format("{0:#,0}", battleFieldData.timeTableFlag0);
		listObject.Find("Point1").GetComponent<UILabel>().text = string.Format("{0:#,0}", battleFieldData.timeTableFlag1);
		
		//要素が０だった場合はバーをゼロへ設定
		if(battleFieldData.timeTableFlag0 == 0 && battleFieldData.timeTableFlag1 == 0)
		{
			// Both zero is handled on its own because the ratio branches below would divide by
			// zero.
			listObject.Find("Meter0").localScale = new Vector3 (0,1,1);
			listObject.Find("Meter1").localScale = new Vector3 (0,1,1);
		}
		else if(battleFieldData.timeTableFlag0 >= battleFieldData.timeTableFlag1)
		{
			// The larger score's meter is full and the other is scaled by the ratio; for example
			// 300 to 150 gives Meter1 an x scale of 0.5.
			listObject.Find("Meter0").localScale = new Vector3 (1,1,1);
			listObject.Find("Meter1").localScale = new Vector3 ((float)battleFieldData.timeTableFlag1 / (float)battleFieldData.timeTableFlag0,1,1);
		}
		else
		{
			listObject.Find("Meter0").localScale = new Vector3 ((float)battleFieldData.timeTableFlag0 / (float)battleFieldData.timeTableFlag1,1,1);
			listObject.Find("Meter1").localScale = new Vector3 (1,1,1);
		}
		
		// The handler reads bossIndex when tapped and passes it, with this entry's id and this
		// layout as the return target, to the detail ranking before switching.
		ClickEvent.SetOnClickEvent (listObject.Find("ButtonRanking"), () => {
			
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			//ランキング表示へ遷移
			Layout_RaidBoss2StageRanking.bossIndex = bossIndex;
			Layout_RaidBoss2StageRanking.viewRankingTimeTableId = battleFieldData.id;
			Layout_RaidBoss2StageRanking.backLayout = "Layout_RaidBoss2StageRankingTop";
			Control.ChangeLayout("Layout_RaidBoss2StageRanking");
			
		});
	}
	
	//画面外のリスト項目を非表示にする
    void ListPositionActive()
    {
		// Nothing to check before SetImage has built the list.
		if(listTFList == null) return;
		
		// Visibility is re-evaluated about every 0.1 seconds of frame time, not on every Loop
		// call.
		listPositionActiveCheckWait -= UnityEngine.Time.deltaTime;
    	if(listPositionActiveCheckWait > 0) return;
		listPositionActiveCheckWait = 0.1f;
		
		var listCount = 0;
	    foreach(var obj in listTFList)
	    {
	    	listCount ++;
	    	//最終行はチェックしない
			if(listCount == listTFList.Count) break;
			
	    	// A row stays active while its y plus the scroll offset lies strictly within ±800; the
	    	// last row is left as it is.
	    	if(
	    		obj.localPosition.y + scrollTF.localPosition.y < 800
	    		&& obj.localPosition.y + scrollTF.localPosition.y > -800
	    	)
	    	{
				obj.gameObject.SetActive(true);
			}
			else
			{
				obj.gameObject.SetActive(false);
			}
	    }
    }
}
