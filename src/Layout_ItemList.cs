/*
 * Lists the player's owned food items in a five-column grid, sorted by price multiplier or by
 * stock. Initialize wires the back and sort buttons. OnActiveLayout and each sort press call
 * SetImage, which collects the items, sorts them, places reused or newly cloned rows and has
 * SetListImage fill each one.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_ItemList : L2_LayoutController
{
	/// <summary>
	/// Static, so the chosen sort survives leaving and reopening this layout; any value other than
	/// "Stock" sorts by price.
	/// </summary>
	public static string sortTarget = "Price";

	private Dictionary<int, ItemSetting.ItemSettingBase> beforSort;

	public override void Initialize()
	{
		GameObject button = Find("Scroll/Header/ItemList_ButtonBack");
		ClickEvent.SetOnClickEvent(button, delegate
		{
			Control.ChangeScene("FarmScene", string.Empty);
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ItemList_ButtonPrice"), delegate
		{
			sortTarget = "Price";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ItemList_ButtonStock"), delegate
		{
			sortTarget = "Stock";
			SetImage();
		});
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		SetImage();
	}

	private void SetImage()
	{
		Find("Scroll").transform.localPosition = new Vector3(0f, 0f, 0f);
		Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0f, 0f, 0f);
		int maxItemCount = ItemSetting.MaxItemCount;
		beforSort = new Dictionary<int, ItemSetting.ItemSettingBase>();
		// Item ids 1 to MaxItemCount inclusive are checked, and only ids with a nonzero count are
		// kept.
		for (int i = 1; i <= maxItemCount; i++)
		{
			if (UserData.GetFoodItemCount(i) != 0)
			{
				beforSort[i] = ItemSetting.GetRealItemData(i);
			}
		}
		IOrderedEnumerable<KeyValuePair<int, ItemSetting.ItemSettingBase>> source = beforSort.OrderByDescending((KeyValuePair<int, ItemSetting.ItemSettingBase> n) => n.Value.priceMagnification);
		if (sortTarget == "Stock")
		{
			source = beforSort.OrderByDescending((KeyValuePair<int, ItemSetting.ItemSettingBase> n) => n.Value.stock);
		}
		GameObject gameObject = Find("Scroll/ListBase");
		gameObject.SetActive(false);
		Transform transform = FindTransform("Scroll/ListParent");
		// All existing rows are hidden first, so leftovers from a longer previous list stay
		// hidden; the rows in use are turned back on below.
		Control.SetChildrenActive(transform.gameObject, false);
		float y = gameObject.transform.localPosition.y;
		int num = 5;
		float num2 = 1000f;
		float num3 = 300f;
		int num4 = 0;
		foreach (KeyValuePair<int, ItemSetting.ItemSettingBase> item in source)
		{
			num4++;
			Transform transform2;
			// Rows named List_1, List_2 and so on are reused when present; otherwise the ListBase
			// template is cloned, which starts inactive because the template was just deactivated
			// and is enabled below.
			if ((bool)transform.Find("List_" + num4))
			{
				transform2 = transform.Find("List_" + num4);
			}
			else
			{
				transform2 = (UnityEngine.Object.Instantiate(gameObject) as GameObject).transform;
				transform2.name = "List_" + num4;
				transform2.parent = transform;
				transform2.localScale = new Vector3(1f, 1f, 1f);
			}
			// Five columns spread over 1000 units sit 200 apart starting at -400, so row 1 is at x
			// -400, row 5 at 400, and row 6 wraps back to -400 one step of 300 lower.
			float x = 0f - num2 / (float)num * (float)(num / 2) + num2 / (float)num * (float)((num4 - 1) % num);
			float y2 = y - (float)((num4 - 1) / num) * num3;
			transform2.localPosition = new Vector3(x, y2, 0f);
			transform2.gameObject.SetActive(true);
			SetListImage(num4, transform2, item.Value);
		}
	}

	private void SetListImage(int listNumber, Transform listObject, ItemSetting.ItemSettingBase realItemData)
	{
		// Background and shelf show only in the first column, where listNumber % 5 is 1.
		listObject.Find("ItemList_Background").gameObject.SetActive(listNumber % 5 == 1);
		listObject.Find("ItemList_ListTana").gameObject.SetActive(listNumber % 5 == 1);
		listObject.Find("Image").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache[realItemData.imageFileName];
		listObject.Find("Stock").GetComponent<UILabel>().text = $"{realItemData.stock:#,0}";
		// Price is the shop's base gold times the item's multiplier, truncated to an int; for
		// example, base 100 with multiplier 1.5 gives 150.
		listObject.Find("Price").GetComponent<UILabel>().text = $"{(int)((float)Layout_Farm.farmLevelSetting.mainShopGoldBase * realItemData.priceMagnification):#,0}";
	}
}
