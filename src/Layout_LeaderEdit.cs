/*
 * Shows the battle party, not counting the extra character, as a five-column grid of icons sorted
 * by the sort key shared with Layout_MemberEdit, and makes a tapped member the leader. SetImage
 * collects the occupied positions, sorts them, then reuses or clones rows and hands each to
 * SetListImage. SetListImage fills one row and wires its tap to UserData.ChangeLeader followed by
 * another SetImage. battleMemberIndexList is rebuilt by each SetImage and read by the tap handlers
 * when a tap happens.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_LeaderEdit : L2_LayoutController
{
	/// <summary>
	/// Reads Layout_MemberEdit's static sort state, so a sort chosen on either screen applies to
	/// both.
	/// </summary>
	private string sortTarget { get { return Layout_MemberEdit.sortTarget; } }
	private Dictionary<string, string> sortTargetName { get { return Layout_MemberEdit.sortTargetName; } }
	/// <summary>
	/// Maps a girl list index to its 1-based battle position, so a tapped icon can be turned back
	/// into the position ChangeLeader takes.
	/// </summary>
	private Dictionary<int, int> battleMemberIndexList; // リーダー変更用

	public override void Initialize () 
	{
		// もどる (「パワーアップ」タブに移動)
		Find("Scroll/Header/PowerUp_HeaderButtonBack").SetOnClickEvent(delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_PowerUp");
		});

		// 並び替えボタン
		Find("Scroll/Header/ButtonSort").SetOnClickEvent(delegate{ 
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			// The popup callback reruns SetImage so the order, the header label and each row's
			// value follow the new key.
			GetLayout("Layout_MemberEdit").GetComponent<Layout_MemberEdit>().OpenSortPopup(delegate{
				SetImage();
			});
		});
	}

	public override void OnActiveLayout () 
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true); // 下部ボタン表示

		// BGM再生
		Sound.PlayBGM_Farm();

		SetImage();
	}

	public override void Loop () {}

	public override void OnLeaveLayout () 
	{
		GirlManager.partyTotalAttackWithoutExCharacter_catch = -1;
		GirlManager.allGirlTotalAttackWithoutExCharacter_catch = -1;
	}

	void SetImage()
	{
		FindUILabel("Scroll/Header/SortBase/Label").text = sortTargetName[sortTarget];

		// ポジション順にバトルメンバー取得
		Dictionary<int, GirlSetting.RealGirlData> result = new Dictionary<int, GirlSetting.RealGirlData>();
		// Replaced on every refresh, so stale positions from before a leader change are never
		// used.
		battleMemberIndexList = new Dictionary<int, int>();
		// Position 1 passes true as the last argument to GetRealGirlData; every other position
		// passes false.
		for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++) // 一旦19決め打ち
		{
			int g = UserData.GetBattleMemberGirlListIndex(i);
			// An index of 0 marks an empty slot, so the grid can hold fewer rows than the maximum.
			if (g == 0) continue;
			result[g] = GirlSetting.GetRealGirlData(
				UserData.GetGirlListId(g),
				UserData.GetGirlLimitOverLevel(g),
				UserData.GetGirlLevel(g),
				true, 
				(i == 1)
			);
			battleMemberIndexList[g] = i; // リーダー変更用
		}
		// ソート
		Dictionary<int, GirlSetting.RealGirlData> sortedResult = Layout_MemberEdit.SortListTarget(result);

		// ソート結果でリストを作る
		GameObject listBase = Find ("Scroll/ListBase");
		// ListBase is only a template, so it stays hidden; every existing row is hidden first so
		// rows past the current count stay hidden.
		listBase.SetActive(false);
		Transform listParent = FindTransform ("Scroll/ListParent");
		Control.SetChildrenActive(listParent.gameObject, false);

		float listBaseY = listBase.transform.localPosition.y;
		int horizual = 5; // 横5体固定
		float Hwide = 1000;
		float Vwide = 200;
		int a = 0;
		foreach (KeyValuePair<int, GirlSetting.RealGirlData> s in sortedResult) // s.Key はガールリストのインデックス
		{
			a ++;
			Transform obj;
			// Rows are matched by the name List_a and reused; only missing ones are cloned from
			// the template.
			if (listParent.Find ("List_" + a)) 
			{
				obj = listParent.Find ("List_" + a);
			}
			else
			{
				obj = (Instantiate (listBase) as GameObject).transform;
				obj.name = "List_" + a;
				obj.parent = listParent;
				obj.localScale = new Vector3 (1, 1, 1);
			}
			// Hwide / horizual is 200 and horizual / 2 is the integer 2, so the columns sit at
			// -400, -200, 0, 200 and 400; for a = 7, (6 % 5) = 1 gives x = -200, and 6 / 5 = 1
			// gives y = listBaseY - 200.
			float x = -Hwide / horizual * (horizual / 2) + Hwide / horizual * ((a-1) % horizual);
			float y = listBaseY - ((a-1) / horizual) * Vwide;

			obj.localPosition = new Vector3(x, y, 0);
			obj.gameObject.SetActive(true);

			SetListImage(a, obj, s.Key, s.Value); // 1体に対しての処理
		}
	}

	// 1体分のGameObjectの処理 (ListBaseからリストに生成した物)
	void SetListImage(int listNumber, Transform listObject, int girlListIndex, GirlSetting.RealGirlData realGirlData)
	{
		listObject.Find("GirlIcon").GetComponent<UISprite>().atlas = (Asset.Load(realGirlData.iconTextureName + "Prefab", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
		listObject.Find("GirlIcon").GetComponent<UISprite>().spriteName = realGirlData.imageFileName;

		listObject.Find("RareIcon").gameObject.SetActive(false);
		// The small label shows the value matching the sort key; Rare and SpecialAttack show the
		// rarity sprite with an empty label instead, and an unmatched key leaves the label
		// unchanged.
		if (sortTarget == "LV")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = "LV." + realGirlData.level;
		}
		else if (sortTarget == "Attack")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.attackPerSecond);
		}	
		else if (sortTarget == "Item")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", realGirlData.dropItemRank);
		}
		else if (sortTarget == "Absence")
		{
			listObject.Find("LV").GetComponent<UILabel>().text = string.Format("{0:#,0}", (realGirlData.absenceTimeSecond / 60) + "分");
		}	
		else if (sortTarget == "Rare")
		{
			listObject.Find("RareIcon").GetComponent<UISprite>().spriteName = "MemberEdit_Rare_" + realGirlData.attackPerSecondRank;
			listObject.Find("RareIcon").gameObject.SetActive(true);
			listObject.Find("LV").GetComponent<UILabel>().text = string.Empty;
		}
		else if (sortTarget == "SpecialAttack")
		{
			listObject.Find("RareIcon").GetComponent<UISprite>().spriteName = "MemberEdit_Rare_" + realGirlData.attackPerSecondRank;
			listObject.Find("RareIcon").gameObject.SetActive(true);
			listObject.Find("LV").GetComponent<UILabel>().text = string.Empty;
		}

		// The limit-over badge appears only when sorting by LV and the level is nonzero.
		if (realGirlData.limitOverLevel != 0 && sortTarget == "LV")
		{
			listObject.Find("LimitOverLV").GetComponent<UILabel>().text = string.Empty + realGirlData.limitOverLevel;
			listObject.Find("LimitOverLV").gameObject.SetActive(true);
			listObject.Find("LimitOverBase").gameObject.SetActive(true);
		}
		else
		{
			listObject.Find("LimitOverLV").gameObject.SetActive(false);
			listObject.Find("LimitOverBase").gameObject.SetActive(false);
		}

		// リーダーであるとき
		if (girlListIndex == UserData.GetBattleMemberGirlListIndex(UserData.GetLeaderPositionNumber()))
		{
			// The leader is whichever girl sits at the position that GetLeaderPositionNumber
			// returns.
			listObject.Find("IsLeader").gameObject.SetActive(true);
		}
		else
		{
			listObject.Find("IsLeader").gameObject.SetActive(false);
		}

		// 必殺技を持っているとき
		listObject.Find("SpecialAttackIcon").gameObject.SetActive(realGirlData.specialAttackSetting != null);

		listObject.Find("ClickTarget").SetOnClickEvent(delegate{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);

			// Converts the girl index back to her position, then rebuilds so the IsLeader marker
			// moves.
			UserData.ChangeLeader(battleMemberIndexList[girlListIndex]);

			SetImage();
		});
	}
}
