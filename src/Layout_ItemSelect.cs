using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// The main shop's food screen (FarmUIScene): shows shelves 1 to 6 with the food put out and its
/// stock. The shelves open Layout_ItemSelectList to choose food; Omakase fills the empty usable
/// shelves with the dearest food the player holds; OK goes back to the farm.
/// </summary>
public class Layout_ItemSelect : L2_LayoutController {

	/// <summary>
	/// Stock on the shelves when the screen was opened from the main shop; -1 until it is read.
	/// Coming back from the list, design or bonus screens keeps it, so "FoodAdded" shows what was
	/// put out since the main shop was tapped.
	/// </summary>
	public static int firstFoodCount = -1;

	public override void Initialize() {
		ClickEvent.SetOnClickEvent(Find("Shelf"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeLayout("Layout_ItemSelectList");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find("ItemSelect_ButtonOmakase"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Omakase();
			SetImage();
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find("ItemSelect_ButtonDesign"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeLayout("Layout_ShopDesignChange");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find("ItemSelect_ButtonBonus"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeLayout("Layout_BonusList");
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(Find("ItemSelect_ButtonOK"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			firstFoodCount = -1;
			Control.ChangeScene("FarmScene", string.Empty, false);
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout() {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);
		if (firstFoodCount < 0) {
			firstFoodCount = GetShelfStockCount();
		}
		SetImage();
	}

	private int GetShelfStockCount() {
		int count = 0;
		for (int i = 1; i <= 6; i++) {
			count += UserData.Farm_GetMainShopShelfStockCount(i);
		}
		return count;
	}

	private void SetImage() {
		for (int i = 1; i <= 6; i++) {
			string shelfPath = "Shelf/Shelf_" + i;
			int itemId = UserData.Farm_GetMainShopShelfItem(i);
			Find(shelfPath).SetActive(UserData.Farm_IsUsefulShelf(i));
			Find(shelfPath + "/Image").SetActive(itemId != 0);
			Find(shelfPath + "/Stock").SetActive(itemId != 0);
			if (itemId == 0) continue;
			Find(shelfPath + "/Image").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache[ItemSetting.GetRealItemData(itemId).imageFileName];
			FindUILabel(shelfPath + "/Stock").text = string.Format("{0:#,0}", UserData.Farm_GetMainShopShelfStockCount(i));
		}
		FindUILabel("FoodAdded").text = "+" + string.Format("{0:#,0}", Mathf.Max(0, GetShelfStockCount() - firstFoodCount));
	}

	/// <summary>
	/// Puts the held food that is not on a shelf, dearest first, on the empty usable shelves.
	/// </summary>
	private void Omakase() {
		List<ItemSetting.ItemSettingBase> items = new List<ItemSetting.ItemSettingBase>();
		for (int i = 1; i <= ItemSetting.MaxItemCount; i++) {
			if (UserData.GetFoodItemCount(i) == 0) continue;
			bool onShelf = false;
			for (int shelf = 1; shelf <= 6; shelf++) {
				if (UserData.Farm_GetMainShopShelfItem(shelf) == i) onShelf = true;
			}
			if (!onShelf) items.Add(ItemSetting.GetRealItemData(i));
		}
		items.Sort((a, b) => b.priceMagnification.CompareTo(a.priceMagnification));
		foreach (ItemSetting.ItemSettingBase item in items) {
			UserData.Farm_SetMainShopShelfItemInEmpty(item.id);
		}
	}
}
