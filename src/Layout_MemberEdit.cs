/*
 * Builds a scrollable grid of every owned girl for editing the battle lineup, with tap to add a
 * member, long press to open a status popup, and a sort popup. SetImage does the main work: it
 * reads the girls from UserData, sorts them through SortListTarget, maps row numbers to girl list
 * indexes and gives the scroll view a per-row callback that SetListImage fills. The static
 * battleMemberData maps girl list index to battle slot; BattleMemberCaching rebuilds it, and
 * SetImage, SetListImage and the tap handler all read it. Long press works through the shared
 * animator and longTapped: a press starts a 0.5 second timer that Loop advances, and a release
 * clears it before it fires.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using com.dornetro.unityLibraries.L2;
public class Layout_MemberEdit : L2_LayoutController
{
	/// <summary>
	/// Maps a girl list index to its battle slot number, rebuilt from UserData by
	/// BattleMemberCaching; being static, it holds its value across layout switches.
	/// </summary>
	public static Dictionary<int, int> battleMemberData = new Dictionary<int, int>();
	PopupController statusPopup;
	Transform statusPopupTF;
	/// <summary>
	/// Set true once a tap changes the lineup; nothing in this class sets it back to false.
	/// </summary>
	public static bool buttleGirlUp = false;
	//ソート順
	public static string sortTarget = "LV";
	public static Dictionary<string, string> sortTargetName = new Dictionary<string,string>{
		{"LV", "LV順"},
		{"Attack", "攻撃力順"},
		{"Item", "商品ゲット順"},
		{"Absence" , "放置時間順"},
		{"Rare" , "レア度順"},
		{"SpecialAttack" , "必殺技持ち"}
    };
	Transform scrollTF;
	Dictionary<int, Transform> listTFList;
	/// <summary>
	/// Reset by SetImage and increased by SetListImage for each drawn row whose girl is a battle
	/// member.
	/// </summary>
	int selectCount = 0;
	/// <summary>
	/// The scroll's local y at press start; the long-press callback compares it with the current y
	/// to tell a hold from a scroll.
	/// </summary>
	float longTapStartY = 0f;

	public override void Initialize()
	{
		// Sets up the header buttons and the shared status popup once; the popup's LV digits are
		// initialized before the code looks up three children under NumberParent, and GetChild
		// throws if fewer than three exist.
		scrollTF = FindTransform("Scroll");

		GameObject buttonBack = Find("Scroll/Header/PowerUp_HeaderButtonBack");
		ClickEvent.SetOnClickEvent(buttonBack, () =>
		{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_PowerUp");
		}, UIButtonMessage.Trigger.OnClick);

		GameObject buttonLeaderEdit = Find("Scroll/Header/MemberEdit_ButtonLeaderEdit");
		ClickEvent.SetOnClickEvent(buttonLeaderEdit, () =>
		{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_LeaderEdit");
		}, UIButtonMessage.Trigger.OnClick);


		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonSort"), () =>
		{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// A re-sort calls SetImage without the members-first flag, so members then take their
			// place in the chosen sort order instead of leading the list.
			OpenSortPopup(() =>
				{
					SetImage();
				});
		}, UIButtonMessage.Trigger.OnClick);

		statusPopupTF = L2_LayoutController.GetLayout("Popup_CharaStatus").FindTransform("Alpha/Contents");
		statusPopup = L2_LayoutController.GetLayout("Popup_CharaStatus").GetComponent<PopupController>();
		statusPopupTF.Find("LV").GetComponent<ImageNumber>().Initialize(Asset.LoadAllSprite("CommonSprite"));
		statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(0).GetComponent<SpriteRenderer>());
		statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(1).GetComponent<SpriteRenderer>());
		statusPopup.alphaSpriteRenderers.Add(statusPopupTF.Find("LV/NumberParent").GetChild(2).GetComponent<SpriteRenderer>());
		Transform closeButton = statusPopupTF.Find("Popup_CharaStatus_ButtonClose");

		ClickEvent.SetOnClickEvent(closeButton, () =>
		{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			statusPopup.ClosePopup();
		});
	}

	/// <summary>
	/// Only the long-press timer goes through this animator; Loop feeds it Time.time every frame,
	/// and the timer's callback never fires without that.
	/// </summary>
	com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		Sound.PlayBGM_Farm();
		// On entry the current battle members come first, in slot order, before the sorted rest.
		SetImage(true);
	}

	/// <summary>
	/// True once a long press has opened the popup, so the click that follows the release returns
	/// early and leaves the lineup alone; each new press sets it back to false.
	/// </summary>
	bool longTapped = true;

	public override void Loop()
	{
		animator.Update(Time.time);
	}


	public override void OnLeaveLayout()
	{
		GirlController.MakeSpriteCache();
		// Sets both GirlManager attack totals to -1 on leaving, since the party may have changed
		// on this screen.
		GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
		GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	}

	void SetImage(bool battleMemberTopFlag = false)
	{
		// Rebuilds the whole list: member cache, sorted data, the row-to-index map and the scroll
		// view setup, in that order, because the later steps read the earlier ones.
		listTFList = new Dictionary<int, Transform>(); 
		FindUILabel("Scroll/Header/SortBase/Label").text  = sortTargetName[sortTarget];
		BattleMemberCaching();
		selectCount = 0;

		Dictionary<int, GirlSetting.RealGirlData> beforSortDictionary = new Dictionary<int, GirlSetting.RealGirlData>();
		for(int i = 1; i <= GirlSetting.MaxGirlListIndex; i++)
		{
			// List indexes with no girl id, null or empty, are skipped, so gaps in the owned list
			// produce no row.
			if(UserData.GetGirlListId(i) == string.Empty || UserData.GetGirlListId(i) == null)continue;
			if(battleMemberData.ContainsKey(i))
			{
				// The last flag is true only for the character in the leader slot.
				beforSortDictionary[i] = GirlSetting.GetRealGirlData(UserData.GetGirlListId(i), UserData.GetGirlLimitOverLevel(i), UserData.GetGirlLevel(i),  battleMemberData.ContainsKey(i), battleMemberData[i] == UserData.GetLeaderPositionNumber() );
			}else{
				beforSortDictionary[i] = GirlSetting.GetRealGirlData(UserData.GetGirlListId(i), UserData.GetGirlLimitOverLevel(i), UserData.GetGirlLevel(i), battleMemberData.ContainsKey(i) );
			}
		}

		// girlListIndexList maps a 1-based row number to a girl list index; number is raised
		// before each use, so the first row is 1.
		Dictionary<int, GirlSetting.RealGirlData> afterSortDictionary = SortListTarget(beforSortDictionary);
		Dictionary<int, int> girlListIndexList = new Dictionary<int, int>();
		int number = 0;
		// Example: slots 1 to 3 holding indexes 7, 0 and 9 give rows 1→7 and 2→9, since an index
		// of 0 (an empty slot) is skipped, and sorted non-members follow from row 3.
		if(battleMemberTopFlag)
		{
			for(int i = 1; i <= GirlSetting.MaxBattleMemberCount; i++)
			{
				int batteGirlIndex = UserData.GetBattleMemberGirlListIndex(i);
				if(batteGirlIndex == 0)continue;
				number++;
				girlListIndexList[number] = batteGirlIndex;
			}
		}

		foreach(KeyValuePair<int, GirlSetting.RealGirlData> n in afterSortDictionary)
		{
			// With the flag set, members were already placed above, so here they are skipped to
			// keep each girl in one row.
			if(battleMemberTopFlag && battleMemberData.ContainsKey(n.Key))continue;
			number++;
			girlListIndexList[number] = n.Key;
		}


		var scrollViewController = Find("Scroll").GetComponent<ScrollViewObjectController>();
		scrollViewController.scrollTF = FindTransform("Scroll");
		scrollViewController.listBaseGO = Find("Scroll/ListBase");
		scrollViewController.listParentTF = FindTransform("Scroll/ListParent");
		scrollViewController.outOfCameraObjectMode = ScrollViewObjectController.OutOfCameraObjectMode.Off;
		// Row count comes from all listed girls, members included, which matches the rows placed
		// in both branches above.
		scrollViewController.listCount = afterSortDictionary.Count;
		scrollViewController.listHeight = 200;
		scrollViewController.listXCount = 5;
		scrollViewController.listTotalWidth = 1000;
		scrollViewController.setOneListAction = (listNumber, listObject) => {
			// Converts the row number to a girl list index, then looks up that girl's sorted data
			// for the row.
			SetListImage(listObject, girlListIndexList[listNumber], afterSortDictionary[girlListIndexList[listNumber]]);
			// Empty slots all share key 0 in battleMemberData, and slots 20 to 25 are never filled,
			// so one is taken off the count. With 19 members, the label shows 19/19.
			FindUILabel("Front/NowCount/Label").text = (battleMemberData.Count-1)+"/19";
		};
		scrollViewController.SetStart();


	}

	void SetListImage(Transform listObject, int girlListIndex, GirlSetting.RealGirlData realGirlData)
	{
		// The leader row gets the leader mark, and its data is rebuilt with both the member and
		// leader flags set so its shown values come from that data.
		if(girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber()))
		{
			listObject.Find("IsLeader").gameObject.SetActive(true);
			realGirlData = GirlSetting.GetRealGirlData(realGirlData.girlId, realGirlData.limitOverLevel, realGirlData.level, true, true);
		}else{
			listObject.Find("IsLeader").gameObject.SetActive(false);
		}

		listObject.Find("GirlIcon").GetComponent<UISprite>().atlas = (Asset.Load( realGirlData.iconTextureName + "Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
		listObject.Find("GirlIcon").GetComponent<UISprite>().spriteName = realGirlData.imageFileName;
		listObject.Find("RareIcon").gameObject.SetActive(false);

		// The small label shows the value the list is sorted by; Rare and SpecialAttack show the
		// rank icon and clear the label.
		if(sortTarget == "LV")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = "LV." + realGirlData.level;
		}else if(sortTarget == "Attack")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.attackPerSecond);
		}else if(sortTarget == "Item")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.dropItemRank);
		}else if(sortTarget == "Absence")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", (realGirlData.absenceTimeSecond/60) + "分");
		}else if(sortTarget == "Rare")
		{
			listObject.Find("RareIcon").GetComponent<UISprite>().spriteName = "MemberEdit_Rare_"+realGirlData.attackPerSecondRank;
			listObject.Find("RareIcon").gameObject.SetActive(true);

			listObject.Find("LV").GetComponent<UILabel>().text = string.Empty;
		}else if(sortTarget == "SpecialAttack")
		{
			listObject.Find("RareIcon").GetComponent<UISprite>().spriteName = "MemberEdit_Rare_"+realGirlData.attackPerSecondRank;
			listObject.Find("RareIcon").gameObject.SetActive(true);

			listObject.Find("LV").GetComponent<UILabel>().text = string.Empty;
		}
			// The limit-over badge shows only in LV sort and only for a nonzero limit-over level;
			// every other case hides both parts.
			if(realGirlData.limitOverLevel != 0 && sortTarget == "LV")
			{
				listObject.Find("LimitOverLV").GetComponent<UILabel>().text = string.Empty + realGirlData.limitOverLevel;
				listObject.Find("LimitOverLV").gameObject.SetActive(true);
				listObject.Find("LimitOverBase").gameObject.SetActive(true);
			}else{
				listObject.Find("LimitOverLV").gameObject.SetActive(false);
				listObject.Find("LimitOverBase").gameObject.SetActive(false);
		}

		// Members show their slot number as a sprite, so slot 3 uses "MemberEdit_ListNumber_3",
		// along with the selected frame.
		if(battleMemberData.ContainsKey(girlListIndex))
		{
			listObject.Find("Number").GetComponent<UISprite>().spriteName = "MemberEdit_ListNumber_"+battleMemberData[girlListIndex];
			listObject.Find("Number").gameObject.SetActive(true);
			listObject.Find("Selected").gameObject.SetActive(true);
			selectCount++;
		}else{
			listObject.Find("Number").gameObject.SetActive(false);
			listObject.Find("Selected").gameObject.SetActive(false);
		}

		listObject.Find("SpecialAttackIcon").gameObject.SetActive(realGirlData.specialAttackSetting != null);

		//Tapイベント
        if(girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber()))
        {
            // A tap on the leader only clears the long-press timer; the leader cannot be removed
            // here.
            listObject.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = 
                () => 
            {
                animator.AllClear();
            };
        }else{
		    listObject.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = 
				() => 
			{
				// Clearing the animator on release cancels a long-press timer that has not yet
				// fired, so a short tap never opens the popup.
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				animator.AllClear();
				if(longTapped)return;
				buttleGirlUp = true;
				// After UserData records the tap, the member cache is rebuilt and the rows are
				// redrawn so the numbers and selected frames show the new lineup.
				UserData.SetNewMember(girlListIndex);
				BattleMemberCaching();
				RenumberBattleMember();
			};
		}

		// Press開始時のイベント
		listObject.Find("ClickTarget").GetComponent<ClickTargetController>().onPressAction = () =>
		{
			// Each press starts a 0.5 second timer; if the release click's AllClear does not
			// cancel it first, the callback below runs.
			longTapped = false;
			longTapStartY = FindTransform("Scroll").localPosition.y;
			animator.Add("longTap", 0.5f,0,0,1, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, () =>
					{
						//スクロール中or閉じられたメニューだったら発動しない
						var nowScrollevPosition = FindTransform("Scroll").localPosition;
						// A scroll of more than 20 units either way cancels the popup, so a start
						// y of 100 and a current y of 125 give 25 and no popup.
						if(nowScrollevPosition.y - longTapStartY < -20 || FindTransform("Scroll").localPosition.y - longTapStartY > 20 )return;
						// The popup stays closed only when the StatusOpen tutorial is not viewed
						// and the bottom menu is also not open.
						if(!UserData.IsTutorialViewed("StatusOpen") && !UserData.IsBottomMenuOpen())return;


						statusPopupTF.Find("Name").GetComponent<UILabel>().text = "[ffde00]"+realGirlData.name;
						// A name shows MAX at the limit-over cap, else the level when nonzero; a
						// girl whose cap is 0 and whose level is 0 also shows MAX.
						if(realGirlData.limitOverLevel == realGirlData.maxLimitOverLevel)
						{
							statusPopupTF.Find("Name").GetComponent<UILabel>().text += " [ff0000]MAX";
						}else if(realGirlData.limitOverLevel != 0){
							statusPopupTF.Find("Name").GetComponent<UILabel>().text += " [ff0000]"+realGirlData.limitOverLevel;
						}
						UISprite girlSprite = statusPopupTF.Find("GirlImage/Image").GetComponent<UISprite>();
						girlSprite.atlas = (Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
						girlSprite.spriteName = realGirlData.imageFileName + "_wait0000";
						girlSprite.MakePixelPerfect();
						statusPopupTF.Find("LV").GetComponent<ImageNumber>().SetNumber(realGirlData.level);
						statusPopupTF.Find("Status/Attack").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.attackPerSecond);
						statusPopupTF.Find("Status/Absence").GetComponent<UILabel>().text = (realGirlData.absenceTimeSecond/60) + "分";
						statusPopupTF.Find("Status/Item").GetComponent<UILabel>().text = realGirlData.dropItemRank;
						statusPopupTF.Find("Status/AttackRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_"+realGirlData.attackPerSecondRank;
						statusPopupTF.Find("Status/AbsenceRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_"+realGirlData.absenceTimeRank;
						statusPopupTF.Find("Status/ItemRank").GetComponent<UISprite>().spriteName = "PowerUp_ListRank_"+realGirlData.dropItemRank;
						// A girl without a special attack gets the base panel and close button;
						// one with a special attack gets the special attack panel, which hides
						// both.
						if(realGirlData.specialAttackSetting == null)
						{
							statusPopupTF.Find("Base").gameObject.SetActive(true);
							statusPopupTF.Find("Popup_CharaStatus_ButtonClose").gameObject.SetActive(true);
							statusPopupTF.Find("SpecialAttackData").gameObject.SetActive(false);
						}else{
							statusPopupTF.Find("SpecialAttackData/SpecialAttackName").GetComponent<UISprite>().spriteName = "Popup_CharaStatus_SpecialAttack_" + realGirlData.girlId;
							statusPopupTF.Find("SpecialAttackData/Attack").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value1);
							statusPopupTF.Find("SpecialAttackData/DeadCount").GetComponent<ImageNumber2US>().SetNumber((long)realGirlData.specialAttackSetting.value2);

							statusPopupTF.Find("Base").gameObject.SetActive(false);
							statusPopupTF.Find("Popup_CharaStatus_ButtonClose").gameObject.SetActive(false);
							statusPopupTF.Find("SpecialAttackData").gameObject.SetActive(true);
						}

						statusPopup.OpenPopup();
						// Marks the press as long so the release click returns before changing the
						// lineup.
						longTapped = true;
					});
		};
	}

	/// <summary>
	/// Each stage returns a new dictionary in sorted insertion order and later stages keep ties in
	/// that order, so the last call is the main key and earlier calls break ties. For LV, for
	/// example, level leads, then attack, special attack and rarity. An unknown sortTarget returns
	/// the input as it is.
	/// </summary>
	public static Dictionary<int, GirlSetting.RealGirlData> SortListTarget(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		//指定の並び順で並べ替える
		var dic = beforSort;
		switch(sortTarget){
			case "LV":
				dic = SortByRare(dic);
				dic = SortBySpecialAttack(dic);
				dic = SortByAttackPerSecond(dic);
				dic = SortByLevel(dic);
				break;
			case "Attack":
				dic = SortByLevel(dic);
				dic = SortByRare(dic);
				dic = SortBySpecialAttack(dic);
				dic = SortByAttackPerSecond(dic);
				break;
			case "Item":
				dic = SortByLevel(dic);
				dic = SortByRare(dic);
				dic = SortBySpecialAttack(dic);
				dic = SortByDropItemCycleCount(dic);
				break;
			case "Absence":
				dic = SortByLevel(dic);
				dic = SortByRare(dic);
				dic = SortBySpecialAttack(dic);
				dic = SortByAbsenceTimeSecond(dic);
				break;
			case "Rare":
				dic = SortByLevel(dic);
				dic = SortBySpecialAttack(dic);
				dic = SortByRare(dic);
				break;
			case "SpecialAttack":
				dic = SortByLevel(dic);
				dic = SortByRare(dic);
				dic = SortBySpecialAttack(dic);
				break;
		}
		return dic;
	}

	// 出現時間ソート
	static Dictionary<int, GirlSetting.RealGirlData> SortByAbsenceTimeSecond(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		// Longest absence time first.
		return beforSort.OrderByDescending(n => n.Value.absenceTimeSecond).ToDictionary(n => n.Key, n => n.Value);
	}
	// 時給ソート
	static Dictionary<int, GirlSetting.RealGirlData> SortByDropItemCycleCount(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		// Ascending, so the smallest dropItemCycleCount comes first.
		return beforSort.OrderBy(n => n.Value.dropItemCycleCount).ToDictionary(n => n.Key, n => n.Value);
	}
	// 攻撃力ソート
	static Dictionary<int, GirlSetting.RealGirlData> SortByAttackPerSecond(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		return beforSort.OrderByDescending(n => n.Value.attackPerSecond).ToDictionary(n => n.Key, n => n.Value);
	}
	// レベルでソート
	static Dictionary<int, GirlSetting.RealGirlData> SortByLevel(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		// The second ordering is the main key: limit-over level first, then level, as LINQ
		// ordering is stable. Example: (LV50, limit over 0) and (LV30, limit over 2) put the LV30
		// girl first.
		return beforSort.OrderByDescending(n => n.Value.level).OrderByDescending(n => n.Value.limitOverLevel).ToDictionary(n => n.Key, n => n.Value);
	}
	// レア度ソート
	static Dictionary<int, GirlSetting.RealGirlData> SortByRare(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		// Groups girls by the rank order from GetAttackRankList, with special-attack holders first
		// within each rank; a girl whose rank is not in that list is left out of the result.
		Dictionary<int, GirlSetting.RealGirlData> sortedList = new Dictionary<int, GirlSetting.RealGirlData>();
		string[] attackRankList = GirlSetting.GetAttackRankList();
		// This loop variable hides the static sortTarget and holds a rank string here.
		foreach(string sortTarget in attackRankList)
		{
			foreach(KeyValuePair<int, GirlSetting.RealGirlData> girlData in beforSort)
			{
				if(girlData.Value.attackPerSecondRank != sortTarget)continue;
				if(girlData.Value.specialAttackSetting == null)continue;
				sortedList[girlData.Key] = girlData.Value;
			}
			foreach(KeyValuePair<int, GirlSetting.RealGirlData> girlData in beforSort)
			{
				if(girlData.Value.attackPerSecondRank != sortTarget)continue;
				if(girlData.Value.specialAttackSetting != null)continue;
				sortedList[girlData.Key] = girlData.Value;
			}
		}
		return sortedList;
	}
	// 持ってる奴ソート
	static Dictionary<int, GirlSetting.RealGirlData> SortBySpecialAttack(Dictionary<int, GirlSetting.RealGirlData> beforSort)
	{
		// A stable split: special-attack holders first, then the rest, each group in its incoming
		// order.
		Dictionary<int, GirlSetting.RealGirlData> sortedList = new Dictionary<int, GirlSetting.RealGirlData>();
		foreach(KeyValuePair<int, GirlSetting.RealGirlData> girlData in beforSort)
		{
			if(girlData.Value.specialAttackSetting != null)
			{
				sortedList[girlData.Key] = girlData.Value;
			}
		}
		foreach(KeyValuePair<int, GirlSetting.RealGirlData> girlData in beforSort)
		{
			if(girlData.Value.specialAttackSetting == null)
			{
				sortedList[girlData.Key] = girlData.Value;
			}
		}
		return sortedList;
	}


	void BattleMemberCaching()
	{
		// Turns slot→index into index→slot; empty slots all write key 0, so it keeps the last
		// empty slot, and listed girls start at index 1 and never match it.
		battleMemberData = new Dictionary<int, int>();
		for(int j = 1; j <= GirlSetting.MaxBattleMemberCount; j++)
		{
			battleMemberData[UserData.GetBattleMemberGirlListIndex(j)] = j;
		}
	}

	void RenumberBattleMember()
	{
		// Only redraws the rows; the order built in SetImage stays as it was, so a new member
		// keeps their place.
		ScrollViewObjectController scrollViewController = Find("Scroll").GetComponent<ScrollViewObjectController>();
		scrollViewController.ForceUpdate();
	}

	/// <summary>
	/// Each option has a normal button and a "_g" variant: the current choice shows only the
	/// variant, so it can't be picked again. Picking another option sets sortTarget, runs
	/// finishAction to rebuild the list, then closes; OK closes with no change.
	/// </summary>
	public void OpenSortPopup(System.Action finishAction)
	{
		PopupController popup = L2_LayoutController.GetLayout("Popup_Sort").GetComponent<PopupController>();
		Transform contentsTF = L2_LayoutController.GetLayout("Popup_Sort").FindTransform("Alpha/Contents");
		contentsTF.Find("Popup_Sort_ButtonLV").gameObject.SetActive((sortTarget != "LV"));
		contentsTF.Find("Popup_Sort_ButtonLV_g").gameObject.SetActive((sortTarget == "LV"));
		contentsTF.Find("Popup_Sort_ButtonAttack").gameObject.SetActive((sortTarget != "Attack"));
		contentsTF.Find("Popup_Sort_ButtonAttack_g").gameObject.SetActive((sortTarget == "Attack"));
		contentsTF.Find("Popup_Sort_ButtonItem").gameObject.SetActive((sortTarget != "Item"));
		contentsTF.Find("Popup_Sort_ButtonItem_g").gameObject.SetActive((sortTarget == "Item"));
		contentsTF.Find("Popup_Sort_ButtonAbsence").gameObject.SetActive((sortTarget != "Absence"));
		contentsTF.Find("Popup_Sort_ButtonAbsence_g").gameObject.SetActive((sortTarget == "Absence"));
		contentsTF.Find("Popup_Sort_ButtonRare").gameObject.SetActive((sortTarget != "Rare"));
		contentsTF.Find("Popup_Sort_ButtonRare_g").gameObject.SetActive((sortTarget == "Rare"));
		contentsTF.Find("Popup_Sort_ButtonSpecialAttack").gameObject.SetActive((sortTarget != "SpecialAttack"));
		contentsTF.Find("Popup_Sort_ButtonSpecialAttack_g").gameObject.SetActive((sortTarget == "SpecialAttack"));
			
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonLV"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "LV";
				finishAction();
				popup.ClosePopup();
			});
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonAttack"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "Attack";
				finishAction();
				popup.ClosePopup();
			});
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonItem"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "Item";
				finishAction();
				popup.ClosePopup();
			});
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonAbsence"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "Absence";
				finishAction();
				popup.ClosePopup();
			});
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonRare"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "Rare";
				finishAction();
				popup.ClosePopup();
			});
		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonSpecialAttack"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				sortTarget = "SpecialAttack";
				finishAction();
				popup.ClosePopup();
			});

		ClickEvent.SetOnClickEvent(contentsTF.Find("Popup_Sort_ButtonOK"), () => 
			{
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				popup.ClosePopup();
			});

		popup.OpenPopup();
	}

	float listPositionActiveCheckWait = 0.2f;

	/// <summary>
	/// リストポジションを見て表示アクティブの切り替え
	/// </summary>
	void ListPositionActive()
	{
		listPositionActiveCheckWait -= Time.deltaTime;
		if(listPositionActiveCheckWait > 0) return;
		listPositionActiveCheckWait = 0.1f;
		int count = 0;
		foreach(KeyValuePair<int, Transform> shopItem in listTFList)
		{
			count++;
			if(count == listTFList.Count)break;

			if(shopItem.Value.localPosition.y + scrollTF.localPosition.y < 800)
			{
				if(shopItem.Value.localPosition.y + scrollTF.localPosition.y > -800)
				{
					shopItem.Value.gameObject.SetActive(true);
					continue;
				}
			}
			shopItem.Value.gameObject.SetActive(false);
		}
	}
}
