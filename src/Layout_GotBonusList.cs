/*
 * Shows the player's collected bonuses as a scrolling list, with category tabs and running totals.
 * Initialize wires the back, help and tab buttons once. OnActiveLayout and every tab press set
 * viewTarget and call SetImage. SetImage refreshes the totals and tab graphics, then gathers one
 * row-filling delegate for each qualifying bonus from items, properties, bought-out areas, station
 * and train levels, and shops. The delegates are keyed in discovery order and handed to a
 * ScrollViewObjectController, which calls them as it builds rows. Loop runs every frame and, on a
 * timer, switches tracked rows on or off by their vertical distance from the scroll origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_GotBonusList : L2_LayoutController
{
	/// <summary>
	/// Current tab filter, one of "All", "Item", "Property", "Kaishime", "Station" or "Shop2";
	/// SetImage reads it to choose which sources feed the list and which tab graphic is shown.
	/// </summary>
	private string viewTarget;

	private Transform scrollTF;

	/// <summary>
	/// Rows whose visibility ListPositionActive toggles; SetImage replaces this with a new empty
	/// dictionary on every refresh.
	/// </summary>
	private Dictionary<int, Transform> listTFList;

	/// <summary>
	/// Seconds left before the next visibility pass; it starts at 0.2, so the first pass waits a
	/// little longer than the 0.1 used after that.
	/// </summary>
	private float listPositionActiveCheckWait = 0.2f;

	/// <summary>
	/// Return target set from outside before this layout opens; when it is left empty, the back
	/// button falls back to FarmScene.
	/// </summary>
	public static string backSceneName = string.Empty;

	public static string backLayoutName = string.Empty;

	public override void Initialize()
	{
		scrollTF = FindTransform("Scroll");
		GameObject button = Find("Button_Back");
		ClickEvent.SetOnClickEvent(button, delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			// An empty scene name means no caller set a return target.
			if (backSceneName == string.Empty)
			{
				Control.ChangeScene("FarmScene", string.Empty);
				return;
			}
			Control.ChangeScene(backSceneName, backLayoutName);
			// Clearing both after the scene change means a later visit without a new target goes
			// back to FarmScene.
			backSceneName = string.Empty;
			backLayoutName = string.Empty;
		});
		// The two help buttons each open their own popup layout.
		GameObject button_hatena_1 = Find("GotBonusList_Hatena_1");
		ClickEvent.SetOnClickEvent(button_hatena_1, delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			GetLayout("Popup_GotBonusList_Hatena_1").GetComponent<PopupController>().OpenPopup();
		});
		GameObject button_hatena_2 = Find("GotBonusList_Hatena_2");
		ClickEvent.SetOnClickEvent(button_hatena_2, delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			GetLayout("Popup_GotBonusList_Hatena_2").GetComponent<PopupController>().OpenPopup();
		});
		// Each tab button stores its category in viewTarget and rebuilds the whole list; SetImage
		// then hides the pressed button in favour of its "_g" twin.
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonAll"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "All";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonItem"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "Item";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonProperty"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "Property";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonKaishime"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "Kaishime";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonStation"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "Station";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Button/GotBonusList_ButtonShop2"), delegate
		{
			Sound.PlaySEAutoChannel((AudioClip)Asset.Load("SE_ButtonTap", typeof(AudioClip)));
			viewTarget = "Shop2";
			SetImage();
		});
	}

	public override void OnActiveLayout()
	{
		// Every activation resets to the All tab, so the last tab chosen is not kept between
		// visits.
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);
		viewTarget = "All";
		SetImage();
	}

	public override void Loop()
	{
		// Runs each frame; ListPositionActive throttles itself with its own timer.
		ListPositionActive();
	}

	private void SetImage()
	{
		// A fresh dictionary on each refresh, so no row from the previous tab stays tracked.
		listTFList = new Dictionary<int, Transform>();
		// Resets the scroll to its starting local y of -165 and a zero clip offset, so a rebuilt
		// list is shown from its starting position rather than where the old one was scrolled.
		Find("Scroll").transform.localPosition = new Vector3(0f, -165f, 0f);
		Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0f, 0f);
		// Totals use the "#,0" format, with thousands separators and no decimals, so 12345.6 shows
		// as 12,346.
		FindUILabel("Total/LeaderAttack").text = $"{UserData.GetBonusValue("leaderAttackUp"):#,0}";
		FindUILabel("Total/Attack").text = $"{UserData.GetBonusValue("attackUp"):#,0}";
		FindUILabel("Total/Farm").text = $"{UserData.GetBonusValue("farmSaleUp"):#,0}";
		FindUILabel("Total/TeamAttackUp").text = $"{UserData.GetBonusValue("teamAttackUp"):#,0}";
		// Each tab has a normal object and a "_g" object; exactly one of each pair is active, with
		// the "_g" one shown for the selected category.
		Find("Button/GotBonusList_ButtonAll").SetActive(viewTarget != "All");
		Find("Button/GotBonusList_ButtonAll_g").SetActive(viewTarget == "All");
		Find("Button/GotBonusList_ButtonItem").SetActive(viewTarget != "Item");
		Find("Button/GotBonusList_ButtonItem_g").SetActive(viewTarget == "Item");
		Find("Button/GotBonusList_ButtonProperty").SetActive(viewTarget != "Property");
		Find("Button/GotBonusList_ButtonProperty_g").SetActive(viewTarget == "Property");
		Find("Button/GotBonusList_ButtonKaishime").SetActive(viewTarget != "Kaishime");
		Find("Button/GotBonusList_ButtonKaishime_g").SetActive(viewTarget == "Kaishime");
		Find("Button/GotBonusList_ButtonStation").SetActive(viewTarget != "Station");
		Find("Button/GotBonusList_ButtonStation_g").SetActive(viewTarget == "Station");
		Find("Button/GotBonusList_ButtonShop2").SetActive(viewTarget != "Shop2");
		Find("Button/GotBonusList_ButtonShop2_g").SetActive(viewTarget == "Shop2");
		// Running row number shared by every source below; it is incremented before each insert,
		// so keys run 1..N in the order the sources are scanned.
		int cnt34 = 0;
		// Each value fills one row later, when the scroll controller builds it, so anything read
		// inside a delegate reflects state at that moment, not at collection time.
		Dictionary<int, Action<Transform>> afterSortDictionary = new Dictionary<int, Action<Transform>>();
		int maxItemCount = ItemSetting.MaxItemCount;
		for (int i = 0; i <= maxItemCount; i++)
		{
			// A break on the first pass skips the whole section when the tab excludes it; the same
			// guard heads each loop below.
			if (!(viewTarget == "All") && !(viewTarget == "Item"))
			{
				break;
			}
			ItemSetting.ItemSettingBase realItemData = ItemSetting.GetRealItemData(i);
			foreach (KeyValuePair<int, Prize.PrizeSettingBase> KV in realItemData.bonusData)
			{
				// A row needs both a nonzero total for that bonus type and the got flag for this
				// bonus, whose key combines item id and bonus key; for example, id 12 with key 2
				// gives 20012.
				if (UserData.GetBonusValue(KV.Value.type) != 0f && UserData.IsFoodBonusGot(realItemData.id + KV.Key * 10000))
				{
					cnt34++;
					// Per-iteration copies are captured so each delegate keeps its own item and
					// bonus rather than later loop values.
					ItemSetting.ItemSettingBase realItemData_copy = realItemData;
					KeyValuePair<int, Prize.PrizeSettingBase> KV_copy = KV;
					afterSortDictionary[cnt34] = delegate(Transform listObject)
					{
						listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Item";
						listObject.Find("Title").GetComponent<UILabel>().text = realItemData_copy.name;
						UILabel component2 = listObject.Find("Detail").GetComponent<UILabel>();
						// A new prize object holding the type and value is built so
						// Prize.GetPrizeName can produce the detail text.
						Prize.PrizeSettingBase prizeSettingBase = new Prize.PrizeSettingBase();
						prizeSettingBase.type = KV_copy.Value.type;
						prizeSettingBase.value = KV_copy.Value.value;
						component2.text = Prize.GetPrizeName(prizeSettingBase);
					};
				}
			}
		}
		foreach (string area in PropertySetting.areaList)
		{
			if (!(viewTarget == "All") && !(viewTarget == "Property"))
			{
				break;
			}
			foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> item in PropertySetting.PropertyListByArea(area))
			{
				PropertySetting.PropertySettingBase[] value = item.Value;
				foreach (PropertySetting.PropertySettingBase Value2 in value)
				{
					// Only properties with a nonzero level appear.
					if (UserData.Farm_GetPropertyLevel(Value2.id) != 0)
					{
						cnt34++;
						PropertySetting.PropertySettingBase Value2_copy = Value2;
						afterSortDictionary[cnt34] = delegate(Transform listObject)
						{
							listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Property";
							listObject.Find("Title").GetComponent<UILabel>().text = Value2_copy.propertyName;
							UILabel component3 = listObject.Find("Detail").GetComponent<UILabel>();
							Prize.PrizeSettingBase prizeSettingBase2 = new Prize.PrizeSettingBase();
							prizeSettingBase2.type = Value2_copy.bonusType;
							// The value is chosen by the current level, using level minus one as
							// the index, so level 3 reads bonusValue[2]; concatenating with an
							// empty string turns it into text.
							prizeSettingBase2.value = string.Empty + Value2_copy.bonusValue[UserData.Farm_GetPropertyLevel(Value2_copy.id) - 1];
							component3.text = Prize.GetPrizeName(prizeSettingBase2);
						};
					}
				}
			}
		}
		foreach (KeyValuePair<string, Dictionary<string, PropertySetting.PropertySettingBase[]>> KV2 in PropertySetting.overseasPropertySetting)
		{
			if (viewTarget != "All" && !(viewTarget == "Property"))
			{
				break;
			}
			foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> item2 in KV2.Value)
			{
				PropertySetting.PropertySettingBase[] value2 = item2.Value;
				foreach (PropertySetting.PropertySettingBase Value2 in value2)
				{
					// Overseas properties are listed when IsEnableProperty accepts them, and their
					// rows always show the first bonusValue entry rather than one chosen by level.
					if (PropertySetting.IsEnableProperty(Value2.id))
					{
						cnt34++;
						PropertySetting.PropertySettingBase Value2_copy = Value2;
						afterSortDictionary[cnt34] = delegate(Transform listObject)
						{
							listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Property";
							listObject.Find("Title").GetComponent<UILabel>().text = Value2_copy.propertyName;
							UILabel component = listObject.Find("Detail").GetComponent<UILabel>();
							Prize.PrizeSettingBase prizeSettingBase = new Prize.PrizeSettingBase();
							prizeSettingBase.type = Value2_copy.bonusType;
							prizeSettingBase.value = string.Empty + Value2_copy.bonusValue[0];
							component.text = Prize.GetPrizeName(prizeSettingBase);
						};
					}
				}
			}
		}
		foreach (string area2 in PropertySetting.areaList)
		{
			if (!(viewTarget == "All") && !(viewTarget == "Kaishime"))
			{
				break;
			}
			foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> item3 in PropertySetting.PropertyListByArea(area2))
			{
				// Kaishime rows come one per area key, not one per property; the detail is looked
				// up in kaishimeBonus by that same key.
				if (Property.IsKaishime(item3.Key))
				{
					cnt34++;
					KeyValuePair<string, PropertySetting.PropertySettingBase[]> KV3 = item3;
					afterSortDictionary[cnt34] = delegate(Transform listObject)
					{
						listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Kaishime";
						listObject.Find("Title").GetComponent<UILabel>().text = KV3.Key;
						listObject.Find("Detail").GetComponent<UILabel>().text = Prize.GetPrizeName(PropertySetting.kaishimeBonus[KV3.Key]);
					};
				}
			}
		}
		// Overseas kaishime bonuses come from their own table and already hold a prize object, so
		// it goes straight to GetPrizeName.
		foreach (KeyValuePair<string, Prize.PrizeSettingBase> KV4 in PropertySetting.overseasPropertyKaishimeBonus)
		{
			if (viewTarget != "All" && !(viewTarget == "Kaishime"))
			{
				break;
			}
			if (Property.IsKaishime(KV4.Key))
			{
				cnt34++;
				KeyValuePair<string, Prize.PrizeSettingBase> KV_copy = KV4;
				afterSortDictionary[cnt34] = delegate(Transform listObject)
				{
					listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Kaishime";
					listObject.Find("Title").GetComponent<UILabel>().text = KV_copy.Key;
					listObject.Find("Detail").GetComponent<UILabel>().text = Prize.GetPrizeName(KV_copy.Value);
				};
			}
		}
		if (viewTarget == "All" || viewTarget == "Station")
		{
			int num = UserData.Farm_GetStationLevel();
			// Station and train rows appear only from level 2; both use bonus type farmSaleUp,
			// with a value looked up in FarmSetting.trainBonus by level.
			if (num >= 2)
			{
				cnt34++;
				int stationLevel_copy = num;
				afterSortDictionary[cnt34] = delegate(Transform listObject)
				{
					listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Station";
					// The title is a fixed label followed by the level number.
					listObject.Find("Title").GetComponent<UILabel>().text = "駅レベル" + stationLevel_copy;
					UILabel component4 = listObject.Find("Detail").GetComponent<UILabel>();
					Prize.PrizeSettingBase prizeSettingBase3 = new Prize.PrizeSettingBase();
					prizeSettingBase3.type = "farmSaleUp";
					prizeSettingBase3.value = string.Empty + FarmSetting.trainBonus[stationLevel_copy];
					component4.text = Prize.GetPrizeName(prizeSettingBase3);
				};
			}
			num = UserData.Farm_GetTrainLevel();
			if (num >= 2)
			{
				cnt34++;
				int trainLevel_copy = num;
				afterSortDictionary[cnt34] = delegate(Transform listObject)
				{
					listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Train";
					listObject.Find("Title").GetComponent<UILabel>().text = "汽車レベル" + trainLevel_copy;
					UILabel component5 = listObject.Find("Detail").GetComponent<UILabel>();
					Prize.PrizeSettingBase prizeSettingBase4 = new Prize.PrizeSettingBase();
					prizeSettingBase4.type = "farmSaleUp";
					prizeSettingBase4.value = string.Empty + FarmSetting.trainBonus[trainLevel_copy];
					component5.text = Prize.GetPrizeName(prizeSettingBase4);
				};
			}
		}
		if (viewTarget == "All" || viewTarget == "Shop2")
		{
			Dictionary<string, ShopVer2Setting.ShopVer2SettingBase> settingList = ShopVer2Setting.GetSettingList();
			foreach (KeyValuePair<string, ShopVer2Setting.ShopVer2SettingBase> KV5 in settingList)
			{
				ShopVer2Setting.RealShopVer2Data realData = ShopVer2Setting.GetRealData(KV5.Key);
				// A shop contributes a row only when its current data carries a nonzero bonus
				// value.
				if (realData.bonusValue != 0f)
				{
					cnt34++;
					ShopVer2Setting.RealShopVer2Data realData_copy = realData;
					ShopVer2Setting.ShopVer2SettingBase Value_copy = KV5.Value;
					afterSortDictionary[cnt34] = delegate(Transform listObject)
					{
						listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "GotBonusList_ListIcon_Shop";
						listObject.Find("Title").GetComponent<UILabel>().text = Value_copy.name + " LV" + realData_copy.level;
						UILabel component6 = listObject.Find("Detail").GetComponent<UILabel>();
						Prize.PrizeSettingBase prizeSettingBase5 = new Prize.PrizeSettingBase();
						prizeSettingBase5.type = realData.bonusType;
						prizeSettingBase5.value = string.Empty + realData.bonusValue;
						component6.text = Prize.GetPrizeName(prizeSettingBase5);
					};
				}
			}
		}
		// The controller gets the template row, the parent for created rows, a row height of 47
		// and the row count; SetStart then builds the list.
		ScrollViewObjectController scrollViewObjectController = Find("Scroll").GetComponent<ScrollViewObjectController>();
		scrollViewObjectController.scrollTF = FindTransform("Scroll");
		scrollViewObjectController.listBaseGO = Find("Scroll/ListBase");
		scrollViewObjectController.listParentTF = FindTransform("Scroll/ListParent");
		scrollViewObjectController.outOfCameraObjectMode = ScrollViewObjectController.OutOfCameraObjectMode.Off;
		scrollViewObjectController.listCount = afterSortDictionary.Count;
		scrollViewObjectController.listHeight = 47f;
		// The controller passes a row number, which must be one of the 1..N keys stored above, and
		// the matching delegate fills that row object.
		scrollViewObjectController.setOneListAction = delegate(int listNumber, Transform listObject)
		{
			afterSortDictionary[listNumber](listObject);
		};
		scrollViewObjectController.SetStart();
	}

	private void ListPositionActive()
	{
		// Counts down by frame time; when it reaches zero the pass runs and the timer restarts at
		// 0.1 s, so at 60 fps it runs about every sixth frame.
		listPositionActiveCheckWait -= Time.deltaTime;
		if (!(listPositionActiveCheckWait > 0f))
		{
			listPositionActiveCheckWait = 0.1f;
			int num = 0;
			{
				foreach (KeyValuePair<int, Transform> item in listTFList)
				{
					num++;
					if (num == listTFList.Count)
					{
						break;
					}
					// A row stays active when its local y plus the scroll's local y lies strictly
					// between -800 and 800; for example, row y -900 with scroll y 200 gives -700
					// and stays on, while scroll y 50 gives -850 and is hidden.
					if (item.Value.localPosition.y + scrollTF.localPosition.y < 800f && item.Value.localPosition.y + scrollTF.localPosition.y > -800f)
					{
						item.Value.gameObject.SetActive(true);
					}
					else
					{
						item.Value.gameObject.SetActive(false);
					}
				}
				return;
			}
		}
	}
}
