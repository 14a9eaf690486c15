/*
 * Fills and opens a ranking popup for one area. It sets the place name, then builds one row per
 * entry of that area's ranking list from a hidden template row, reusing rows named List_1, List_2
 * and so on or cloning new ones.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

/// <summary>
/// あそんでる商店街効果ランキング
/// </summary>
public class Popup_PropertyRanking : PopupController
{
	Transform contentsTF;

	/// <summary>
	/// 1度だけ実行される初期化処理
	/// </summary>
	public override void PopUpInitialize()
	{
		contentsTF = FindTransform("Alpha/Contents");
	}

	public void OpenRankingPopup(string areaName)
	{
		contentsTF.Find("Scroll/ListBase").gameObject.SetActive(false);
		contentsTF.Find("Scroll/ListParent").gameObject.SetActive(false);

		contentsTF.Find("Scroll/PlaceName").GetComponent<UILabel>().text = areaName;

		SetImage(areaName);

		OpenPopup();
	}

	void SetImage(string areaName)
	{
		GameObject original = contentsTF.Find("Scroll/ListBase").gameObject;
		original.SetActive(false);

		Transform parentTF = contentsTF.Find("Scroll/ListParent");
		// Hiding all existing rows first keeps leftovers from a longer earlier list out of view.
		L2.Control.SetChildrenActive(parentTF.gameObject, false);
		float originY = original.transform.localPosition.y;
		float interval = 70.0f;

		int count = 0;
		foreach (RaidBoss.RankingDataBase info in Property.rankingList[areaName])
		{
			count++;

			Transform nowObject;
			if (parentTF.Find("List_" + count))
			{
				nowObject = parentTF.Find("List_" + count);
			}
			else
			{
				nowObject = (Instantiate(original) as GameObject).transform;
				nowObject.name = "List_" + count;
				nowObject.parent = parentTF;
				nowObject.localScale = new Vector3(1,1,1);
			}

			// Rows stack downward 70 units apart; row 3 sits at originY - 140.
			float y = originY - ((count - 1) * interval);
			nowObject.localPosition = new Vector3(0, y, 0);
			nowObject.gameObject.SetActive(true);

			nowObject.Find("Name").GetComponent<UILabel>().text = info.name;

			// Ranks 1 to 3 show a sprite named after the rank; others show a text label.
			if (info.rank <= 3)
			{
				nowObject.Find("RankIcon").gameObject.SetActive(true);
				nowObject.Find("RankLabel").gameObject.SetActive(false);
				nowObject.Find("RankIcon").GetComponent<UISprite>().spriteName = "PropertyRanking_RankIcon_" + info.rank;
			}
			else
			{
				nowObject.Find("RankIcon").gameObject.SetActive(false);
				nowObject.Find("RankLabel").gameObject.SetActive(true);
				nowObject.Find("RankLabel").GetComponent<UILabel>().text = info.rank + "位";
			}
		}
		
		// The list parent was hidden on open and is shown only after the rows are filled.
		contentsTF.Find("Scroll/ListParent").gameObject.SetActive(true);
	}
}
