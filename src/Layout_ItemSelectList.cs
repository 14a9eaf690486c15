/*
 * Drives the item picker screen that fills the main shop shelf, a scrolling grid of five cards per
 * row with a detail bubble beside it. Each rebuild in SetImage first calls SetShelfData, which
 * reloads the shelf slots and the lock-on item from UserData. It then orders the cards as shelf
 * items, then the lock-on item, then the remaining owned items sorted by price or stock, and hands
 * them to the scroll view. Tapping a card puts that item into an empty shelf slot and redraws only
 * that card and the bubble. The bubble's lock buttons change the lock-on item and then rebuild the
 * whole list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.dornetro.unityLibraries.L2;

public class Layout_ItemSelectList : L2_LayoutController {

	/// <summary>
	/// Static, so the chosen sort survives leaving and re-entering this layout; any value other
	/// than "Stock" sorts by price.
	/// </summary>
	public static string sortTarget = "Price";

    /// <summary>
    /// Maps item id to shelf slot number (1 to 6); only SetShelfData rebuilds it, and both SetImage
    /// and the card click handler call that first.
    /// </summary>
    private Dictionary<int, int> shelfData;

	/// <summary>
	/// Zero means no item is locked on; the value is copied from UserData by SetShelfData and is
	/// not written anywhere else in this class.
	/// </summary>
	private int lockOnItemId;
	/// <summary>
	/// Owned items keyed by item id, rebuilt on every SetImage call.
	/// </summary>
	private Dictionary<int, ItemSetting.ItemSettingBase> beforSort;
	private Transform listPositionTarget;

	//=================================
	//初期化
	public override void Initialize() {
		//=================================
		//戻る
		GameObject buttonClose = Find("Scroll/Header/ItemList_ButtonBack");
		// The back and done buttons both return to Layout_ItemSelect, because shelf changes are
		// written to UserData as soon as a card is tapped.
		ClickEvent.SetOnClickEvent (buttonClose, () => {
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeLayout("Layout_ItemSelect");}, UIButtonMessage.Trigger.OnClick);

		//決定
		GameObject buttonDone = Find("Fukidashi/ItemSelectList_ButtonDone");
		ClickEvent.SetOnClickEvent (buttonDone, () => {
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeLayout("Layout_ItemSelect");}, UIButtonMessage.Trigger.OnClick);


		//値段ソート
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonPrice_On"), (()=>{
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			// Each sort button stores its key and rebuilds the list at once; SetImage then swaps
			// which header button is active.
			Layout_ItemSelectList.sortTarget = "Price";
			SetImage();
		}), UIButtonMessage.Trigger.OnClick);
   
		//在庫ソート
		ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonStock_On"), (()=>{
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Layout_ItemSelectList.sortTarget = "Stock";
  			SetImage();
		}), UIButtonMessage.Trigger.OnClick);

		//設定失敗
		ClickEvent.SetOnClickEvent(GetLayout("Popup_RockOnError").Find("Alpha/Contents/Popup_ButtonClose"), (()=>{
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			GetLayout("Popup_RockOnError").GetComponent<PopupController>().ClosePopup();
		}), UIButtonMessage.Trigger.OnClick);

		//設定完了
		ClickEvent.SetOnClickEvent(GetLayout("Popup_RockOnEnable").Find("Alpha/Contents/Popup_ButtonClose"), (()=>{
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			GetLayout("Popup_RockOnEnable").GetComponent<PopupController>().ClosePopup();
		}), UIButtonMessage.Trigger.OnClick);

	}

	//=================================
	//表示
	public override void OnActiveLayout() {
		//=================================
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);
		// Resets the scroll panel and its clip offset so that each visit starts at the top of the
		// list.
		Find ("Scroll").transform.localPosition = new Vector3 (0, 0, 0);
		Find("Scroll").GetComponent <UIPanel>().clipOffset = new Vector3 (0, 0, 0);
		// Passing null shows the bubble's default label in place of item data until a card is
		// tapped.
		Fukidashi (null);
		SetImage ();
	}
	//=================================
	//ループ処理
	public override void Loop(){
		//=================================
	}

	/// <summary>
	/// Rebuilds the whole grid, putting the result in afterSortDictionary with keys running from 1
	/// to its count.
	/// </summary>
	private void SetImage(){
		SetShelfData ();
		int maxItemCount = ItemSetting.MaxItemCount;
		beforSort = new Dictionary<int, ItemSetting.ItemSettingBase>();

		for(int i = 1; i <= maxItemCount; i++){
			// Items the player holds none of are left out of the sortable set; shelf and lock-on
			// items are added later whatever their count.
			if(UserData.GetFoodItemCount(i) == 0) continue;
			beforSort[i] = ItemSetting.GetRealItemData(i);
		}
   
		// The price order is built first and is replaced only when sorting by stock; both sorts
		// are descending.
		var result = beforSort.OrderByDescending(n => n.Value.priceMagnification);
		if(sortTarget == "Stock"){
			result = beforSort.OrderByDescending(n => n.Value.stock);
			// The header shows the Off button for the active sort and the On button for the other,
			// which is the one the player can tap.
			Hide ("Scroll/Header/ButtonPrice_Off");
			Show ("Scroll/Header/ButtonStock_Off");
			Show ("Scroll/Header/ButtonPrice_On");
			Hide ("Scroll/Header/ButtonStock_On");
		}else{
			Show ("Scroll/Header/ButtonPrice_Off");
			Hide ("Scroll/Header/ButtonStock_Off");
			Hide ("Scroll/Header/ButtonPrice_On");
			Show ("Scroll/Header/ButtonStock_On");

		}

		//並び変えた後データ
		int afterSortShelfCount = 0;
		// Cards are numbered from 1, so card number n reads entry n here.
		Dictionary<int, ItemSetting.ItemSettingBase> afterSortDictionary = new Dictionary<int, ItemSetting.ItemSettingBase>();


		//並び変え前の商品棚（入荷中）
		for(int i = 1; i <= maxItemCount; i++){
			// Items already on the shelf come first, in slot order, and empty slots (id 0) are
			// skipped.
			if(UserData.Farm_GetMainShopShelfItem(i) == 0) continue;
			afterSortShelfCount++;
			afterSortDictionary[afterSortShelfCount] = ItemSetting.GetRealItemData(UserData.Farm_GetMainShopShelfItem(i));
		}

		//ロックオンアイテム追加
		if(lockOnItemId != 0 && !shelfData.ContainsKey(lockOnItemId)){
			// The lock-on item comes next, unless it is already on the shelf and so already
			// listed.
			afterSortShelfCount++;
			afterSortDictionary[afterSortShelfCount] = ItemSetting.GetRealItemData(lockOnItemId);
		}

		//残りのアイテムを並び変え後商品棚に追加
		foreach(var item in result){
			// Shelf and lock-on items were placed above, so they are skipped here to keep each
			// item to one card.
			if(shelfData.ContainsKey(item.Value.id))continue;
			if(lockOnItemId == item.Value.id)continue;
			afterSortShelfCount++;
			afterSortDictionary[afterSortShelfCount] = item.Value;
		}

        {
    		ScrollViewObjectController scrollVOC = Find("Scroll").GetComponent<ScrollViewObjectController>();
    		scrollVOC.scrollTF = FindTransform("Scroll");
    		scrollVOC.listBaseGO = Find("Scroll/ListBase");
    		scrollVOC.listParentTF = FindTransform("Scroll/ListParent");
    		scrollVOC.outOfCameraObjectMode = ScrollViewObjectController.OutOfCameraObjectMode.Off;

    		// Five cards per row across a width of 1000 gives 200 units per card, and each row is
    		// 300 high.
    		scrollVOC.listCount = afterSortDictionary.Count;
    		scrollVOC.listHeight = 300f;
    		scrollVOC.listXCount = 5;
    		scrollVOC.listTotalWidth = 1000f;

    		scrollVOC.setOneListAction = (int listNumber, Transform listObject) => {
    			// Each card is drawn through SetListImage, with the item taken from the dictionary
    			// by its card number.
    			SetListImage(listNumber, listObject, afterSortDictionary[listNumber]);
    		};
    		scrollVOC.SetStart();

    		// With no cards at all, the bubble shows the no-item message in place of the default
    		// label set on activation.
    		if(afterSortShelfCount == 0){
    			Show("Fukidashi/ItemSelectList_NoItem");
    			Hide("Fukidashi/Data");
    			Hide("Fukidashi/Label");
    		}
        }

	}

	/// <summary>
	/// Fills one card: image, stock, price, lock icon, bonus progress, shelf-slot marker, and a
	/// click handler that captures this card's number and item.
	/// </summary>
	private void SetListImage(int listNumber, Transform listObject, ItemSetting.ItemSettingBase realItemData){
		// The background and shelf board appear only on cards 1, 6, 11 and so on, where listNumber
		// % 5 == 1, so each row of five is drawn once at its first card.
		listObject.Find("ItemList_Background").gameObject.SetActive(listNumber % 5 == 1);
		listObject.Find("ItemList_ListTana").gameObject.SetActive(listNumber % 5 == 1);

		// The sprite must already be in FallItemController.spriteCache under the item's
		// imageFileName, because the dictionary indexer is used directly.
		listObject.Find("Image").GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache[realItemData.imageFileName];
		
		//初回用
		listObject.Find("ItemSelectList_ItemDataBase/Stock").GetComponent<UILabel>().text = string.Format("{0:#,0}", realItemData.stock);
		// Price is the farm level's base gold times the item's multiplier, truncated; a base of
		// 120 and a multiplier of 1.5 give 180, and the "#,0" format shows 12345 as "12,345".
		listObject.Find("ItemSelectList_ItemDataBase/Price").GetComponent<UILabel>().text = string.Format("{0:#,0}", (int)(Layout_Farm.farmLevelSetting.mainShopGoldBase * realItemData.priceMagnification));
		
		//ロック状態
		listObject.Find ("Camera19/LockedIcon").gameObject.SetActive (lockOnItemId == realItemData.id);
		
		//次ボーナス
		if (realItemData.nextBonusNumber == 0) {
			// nextBonusNumber 0 shows the bonus-got marker; otherwise the card shows the unclamped
			// "sold/next" count.
			listObject.Find("ItemSelectList_ItemDataBase/BonusGot").gameObject.SetActive (true);
			listObject.Find("ItemSelectList_ItemDataBase/BonusData").gameObject.SetActive (false);
		}else {
			listObject.Find("ItemSelectList_ItemDataBase/BonusData").GetComponent<UILabel>().text = 
				UserData.GetFoodTotalSellCount(realItemData.id) + "/" + realItemData.nextBonusSellCount;
			listObject.Find("ItemSelectList_ItemDataBase/BonusGot").gameObject.SetActive (false);
			listObject.Find("ItemSelectList_ItemDataBase/BonusData").gameObject.SetActive (true);
		}

		//選択中か
		if (shelfData.ContainsKey(realItemData.id)) {
			// The marker sprite name ends in the shelf slot number, so an item in slot 3 uses
			// ItemSelectList_SelectedIcont_3.
			listObject.Find("Camera19/SelectedIcont").GetComponent<UISprite>().spriteName = "ItemSelectList_SelectedIcont_" + shelfData[realItemData.id];
			listObject.Find("Camera19/SelectedIcont").gameObject.SetActive (true);
			listObject.Find("ItemList_ListDish").gameObject.SetActive (false);
			listObject.Find("ItemList_DishSelected").gameObject.SetActive (true);
		}else{
			listObject.Find("Camera19/SelectedIcont").gameObject.SetActive (false);
			listObject.Find("ItemList_ListDish").gameObject.SetActive (true);
			listObject.Find("ItemList_DishSelected").gameObject.SetActive (false);
		}
      
		// Puts the item into an empty shelf slot, reloads shelfData so this card can show its new
		// slot marker, and opens the bubble; other cards are not redrawn.
		listObject.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = (()=>{
			Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			UserData.Farm_SetMainShopShelfItemInEmpty(realItemData.id);
 			SetShelfData();

			SetListImage(listNumber, listObject, realItemData);
			Fukidashi(realItemData);
		});
	}

	/// <summary>
	/// Fills the detail bubble for one item; null hides the data and shows the default label.
	/// </summary>
	private void Fukidashi(ItemSetting.ItemSettingBase realItemData){
		if(realItemData == null){
			Hide("Fukidashi/ItemSelectList_NoItem");
			Hide("Fukidashi/Data");
			Show("Fukidashi/Label");
			return;
		}

		//名前
		FindUILabel("Fukidashi/Data/Name").text = realItemData.name;

		//販売数
		int totalCount =  UserData.GetFoodTotalSellCount(realItemData.id);
		// The sold count is capped at the next bonus target for both the text and the bar, so 45
		// sold against a target of 30 shows "30/30" and a full bar.
		if(totalCount > realItemData.nextBonusSellCount) totalCount = realItemData.nextBonusSellCount;
		FindUILabel("Fukidashi/Data/SellCount").text = totalCount + "/" + realItemData.nextBonusSellCount;

		//ゲージ
		FindTransform("Fukidashi/Data/Bar").localScale = new Vector3((float)totalCount / (float) realItemData.nextBonusSellCount, 1, 1);

		//販売数タイトル
		FindUILabel("Fukidashi/Data/Bonus").text = Prize.GetPrizeName(realItemData.nextBonusDetail, false);

		// When lock-on is not enabled only the question-mark button shows. Otherwise exactly one
		// of three buttons shows: lock when nothing is locked, release on the locked item, and a
		// greyed button on any other item.
		if(!UserData.Farm_IsEnableLockOn ()) { //ロックオンできない
			Show("Fukidashi/Data/ItemSelectList_LockHatena");
			Hide("Fukidashi/Data/ItemSelectList_Lock");
			Hide("Fukidashi/Data/ItemSelectList_Lock_g");
			Hide("Fukidashi/Data/ItemSelectList_LockRelease");
		}else{
			Hide("Fukidashi/Data/ItemSelectList_LockHatena");
			if(lockOnItemId == 0){ //ロックオンしてない
				Show("Fukidashi/Data/ItemSelectList_Lock");
				Hide("Fukidashi/Data/ItemSelectList_Lock_g");
				Hide("Fukidashi/Data/ItemSelectList_LockRelease");
				ClickEvent.SetOnClickEvent (Find("Fukidashi/Data/ItemSelectList_Lock"), (()=>{
					Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
					// SetImage runs before Fukidashi so that SetShelfData reloads lockOnItemId;
					// the bubble then picks the new button state from the new value.
					UserData.Farm_SetLockOnItemId(realItemData.id);
					SetImage();
					Fukidashi(realItemData);
				}), UIButtonMessage.Trigger.OnClick);
			}else if(lockOnItemId == realItemData.id){
				Hide("Fukidashi/Data/ItemSelectList_Lock");
				Hide("Fukidashi/Data/ItemSelectList_Lock_g");
				Show("Fukidashi/Data/ItemSelectList_LockRelease");
				ClickEvent.SetOnClickEvent (Find("Fukidashi/Data/ItemSelectList_LockRelease"), (()=>{
					Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
					UserData.Farm_SetLockOnItemId(0);
					SetImage();
					Fukidashi(realItemData);
				}), UIButtonMessage.Trigger.OnClick);
			}else{
				Hide("Fukidashi/Data/ItemSelectList_Lock");
				Show("Fukidashi/Data/ItemSelectList_Lock_g");
				Hide("Fukidashi/Data/ItemSelectList_LockRelease");
				ClickEvent.SetOnClickEvent (Find("Fukidashi/Data/ItemSelectList_Lock_g"), (()=>{
					Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
					// A different item is already locked, so this button only opens the error
					// popup.
					GetLayout("Popup_RockOnError").GetComponent<PopupController>().OpenPopup();
				}), UIButtonMessage.Trigger.OnClick);
			}
		}

		//値段
		int price = (int)(Layout_Farm.farmLevelSetting.mainShopGoldBase * realItemData.priceMagnification);
		// Price is drawn with one digit sprite per place. Number_1 always gets a sprite, and each
		// higher place and its comma appear only once the price reaches that place. For 12345 this
		// gives 1, 2, 3, 4, 5 from Number_10000 down to Number_1, with Comma_1 shown.
		Find ("Fukidashi/Data/PriceNumber/Number_1").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + price % 10;

		if(price >= 10){
			Find ("Fukidashi/Data/PriceNumber/Number_10").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 10 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_10").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_10").gameObject.SetActive(false);
		}

		if(price >= 100){
			Find ("Fukidashi/Data/PriceNumber/Number_100").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 100 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_100").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_100").gameObject.SetActive(false);
		}
		
		if(price >= 1000){
			Find ("Fukidashi/Data/PriceNumber/Number_1000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 1000 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_1000").gameObject.SetActive(true);
			// Comma_1 goes with the thousands digit and Comma_2 with the millions digit, matching
			// the "1,234,567" grouping.
			Find ("Fukidashi/Data/PriceNumber/Comma_1").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_1000").gameObject.SetActive(false);
			Find ("Fukidashi/Data/PriceNumber/Comma_1").gameObject.SetActive(false);
		}
		
		if(price >= 10000){
			Find ("Fukidashi/Data/PriceNumber/Number_10000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 10000 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_10000").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_10000").gameObject.SetActive(false);
		}

		if(price >= 100000){
			Find ("Fukidashi/Data/PriceNumber/Number_100000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 100000 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_100000").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_100000").gameObject.SetActive(false);
		}

		if(price >= 1000000){
			Find ("Fukidashi/Data/PriceNumber/Number_1000000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (price / 1000000 % 10);
			Find ("Fukidashi/Data/PriceNumber/Number_1000000").gameObject.SetActive(true);
			Find ("Fukidashi/Data/PriceNumber/Comma_2").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/PriceNumber/Number_1000000").gameObject.SetActive(false);
			Find ("Fukidashi/Data/PriceNumber/Comma_2").gameObject.SetActive(false);
		}

		//個数
		int stock = UserData.GetFoodItemCount(realItemData.id);
		// The stock digits use the player's held count from UserData, not the item's stock field
		// used on the card, and go up to the ten-thousands place.
		Find ("Fukidashi/Data/StockNumber/Number_1").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + stock % 10;
		
		if(stock >= 10){
			Find ("Fukidashi/Data/StockNumber/Number_10").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (stock / 10 % 10);
			Find ("Fukidashi/Data/StockNumber/Number_10").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/StockNumber/Number_10").gameObject.SetActive(false);
		}
		
		if(stock >= 100){
			Find ("Fukidashi/Data/StockNumber/Number_100").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (stock / 100 % 10);
			Find ("Fukidashi/Data/StockNumber/Number_100").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/StockNumber/Number_100").gameObject.SetActive(false);
		}
		
		if(stock >= 1000){
			Find ("Fukidashi/Data/StockNumber/Number_1000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (stock / 1000 % 10);
			Find ("Fukidashi/Data/StockNumber/Number_1000").gameObject.SetActive(true);
			Find ("Fukidashi/Data/StockNumber/Comma_1").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/StockNumber/Number_1000").gameObject.SetActive(false);
			Find ("Fukidashi/Data/StockNumber/Comma_1").gameObject.SetActive(false);
		}
		
		if(stock >= 10000){
			Find ("Fukidashi/Data/StockNumber/Number_10000").GetComponent<UISprite>().spriteName = "ItemSelectList_Number_" + (stock / 10000 % 10);
			Find ("Fukidashi/Data/StockNumber/Number_10000").gameObject.SetActive(true);
		}else{
			Find ("Fukidashi/Data/StockNumber/Number_10000").gameObject.SetActive(false);
		}

		// Shows the filled data block last, after every field has been set.
		Hide("Fukidashi/ItemSelectList_NoItem");
		Show("Fukidashi/Data");
		Hide("Fukidashi/Label");
	}

    /// <summary>
    /// Rebuilds the slot map from shelf slots 1 to 6 and reloads the lock-on id, so callers see
    /// current UserData after any write.
    /// </summary>
    private void SetShelfData() {
        shelfData = new Dictionary<int, int>();
        for(int i = 1; i <= 6; i++) {
            // Empty slots map id 0 to a slot number; when several are empty, the last one wins.
            // Since item ids start at 1, key 0 never matches an item.
            shelfData[UserData.Farm_GetMainShopShelfItem(i)] = i;
        }
        lockOnItemId = UserData.Farm_GetLockOnItemId();
    }
}
