/*
 * Shows a train screen listing the player's owned properties, each with a per-interval gold
 * figure, under a countdown. OnActiveLayout rebuilds hasPropertyList from the area settings,
 * keeping only properties whose level is non-zero. SetImage then turns that table, plus every
 * enabled overseas property, into numbered row actions that ScrollViewObjectController calls to
 * fill each row. The area popup narrows the owned rows through viewTarget and rebuilds the list.
 * Loop keeps the countdown current and throttles row visibility checks, and the static back-scene
 * fields decide where the back button returns.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_TrainDetail : L2_LayoutController
{
	public override void Initialize()
	{
		scrollTF = FindTransform("Scroll");

		GameObject backButton = Find("TrainDetail_BubbonBack");
		// When no return scene was set, the back button falls back to FarmScene; otherwise it
		// returns to the stored scene and layout and clears both static names so a later visit
		// does not reuse them.
		ClickEvent.SetOnClickEvent(backButton, () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			if (backSceneName == string.Empty)
			{
				Control.ChangeScene("FarmScene");
			}
			else
			{
				Control.ChangeScene(backSceneName, backLayoutName);
				backSceneName = string.Empty;
				backLayoutName = string.Empty;
			}
		}, UIButtonMessage.Trigger.OnClick);

		Transform popupContents = L2_LayoutController.GetLayout("Popup_PropertySort").FindTransform("Alpha/Contents");
		PopupController popup = L2_LayoutController.GetLayout("Popup_PropertySort").GetComponent<PopupController>();

		ClickEvent.SetOnClickEvent(Find("TrainDetail_ButtonArea"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			popup.OpenPopup();
		}, UIButtonMessage.Trigger.OnClick);

		foreach (string areaName in PropertySetting.areaList)
		{
			// Copying the loop variable gives each click handler its own area name; under older C#
			// compilers, capturing the foreach variable directly can leave every handler sharing
			// the last value.
			string areaName_Copy = areaName;
			ClickEvent.SetOnClickEvent(popupContents.Find("Button_" + areaName_Copy), () => {
				Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
				// Selecting an area sets viewTarget, which SetImage uses to skip owned properties
				// from other areas; overseas rows are still listed.
				viewTarget = areaName_Copy;
				SetImage();
				popup.ClosePopup();
			});
		}
	}

	public override void OnActiveLayout()
	{
		// ヘッダの表示
		GlobalLayoutController.SetHeaderActive(true);

		// ボトムボタンの表示
		GlobalLayoutController.SetBottomButtonActive(true);

		// An empty viewTarget means every area's owned properties are listed, so each activation
		// starts unfiltered.
		viewTarget = string.Empty;

		// Builds a table of area, then setting key, then a list of real data. Every area and key
		// gets an entry even when its list is empty, and properties at level 0 are left out.
		hasPropertyList = new Dictionary<string, Dictionary<string, List<PropertySetting.RealPropertyData>>>();
		foreach (string areaName in PropertySetting.areaList)
		{
			Dictionary<string, PropertySetting.PropertySettingBase[]> areaSetting = PropertySetting.PropertyListByArea(areaName);
			hasPropertyList[areaName] = new Dictionary<string, List<PropertySetting.RealPropertyData>>();

			foreach (var keyValue in areaSetting)
			{
				hasPropertyList[areaName][keyValue.Key] = new List<PropertySetting.RealPropertyData>();
				foreach (PropertySetting.PropertySettingBase data in keyValue.Value)
				{
					if (UserData.Farm_GetPropertyLevel(data.id) == 0)
					{
						continue;
					}

					hasPropertyList[areaName][keyValue.Key].Add(PropertySetting.GetRealPropertyData(data));
				}
			}
		}

		UpdateReseTime();
		SetImage();
	}

	public override void Loop()
	{
		// Each call refreshes the countdown digits from the current Unix time.
		UpdateReseTime();

		// ポジションによるリストのアクティブ非アクティブ切り替えの処理
		ListPositionActive();
	}

	/// <summary>
	/// 休憩残り時間の更新
	/// </summary>
	private void UpdateReseTime()
	{
		// 今表示している時間
		timeGap = UserData.Farm_GetTrainRestartTime() + 300 - LGS.Time.GetUnixTime();

		// 0未満になったら固定
		if (timeGap < 0)
		{
			// Clamping holds the countdown at 00:00:00 once the restart time plus 300 seconds has
			// passed, so no negative remainders reach the sprite names.
			timeGap = 0;
		}
		
		// 秒
		FindUISprite("RestTime/Second_1").spriteName = "TrainDetail_HeaderNumber_" + (timeGap % 10);
		FindUISprite("RestTime/Second_10").spriteName = "TrainDetail_HeaderNumber_" + (timeGap % 60 / 10);  
		
		// 分
		FindUISprite("RestTime/Minute_1").spriteName = "TrainDetail_HeaderNumber_" + (timeGap % 600 / 60); 
		FindUISprite("RestTime/Minute_10").spriteName = "TrainDetail_HeaderNumber_" + (timeGap % 3600 / 600);  
		
		// 時
		FindUISprite("RestTime/Hour_1").spriteName = "TrainDetail_HeaderNumber_" + (timeGap / 3600 % 10); 
		FindUISprite("RestTime/Hour_10").spriteName = "TrainDetail_HeaderNumber_" + (timeGap / 36000); 
	}
	
	/// <summary>
	/// イメージの並べ替えと反映
	/// </summary>
	void SetImage()
	{
		listTFList = new List<Transform>();

		// listCount doubles as a 1-based row number; it is incremented before each entry is
		// stored, so the keys run from 1 to listCount.
		int listCount = 0;
		Dictionary<int, System.Action<Transform>> afterSortDictionary = new Dictionary<int, System.Action<Transform>>();

		foreach (var speceKeyValue in hasPropertyList)
		{
			// display check
			if (viewTarget != string.Empty && viewTarget != speceKeyValue.Key)
			{
				continue;
			}

			foreach (var localKeyValue in speceKeyValue.Value)
			{
				foreach (PropertySetting.RealPropertyData data in localKeyValue.Value)
				{
					listCount++;

					var speceKeyValue_Copy = speceKeyValue;
					var localKeyValue_Copy = localKeyValue;
					var data_Copy = data;
					// Row filling is deferred: the action captures copies of the keys and data and
					// runs only when the scroll controller asks for that row number.
					afterSortDictionary[listCount] = listObject => {
						SetListImage(listObject, speceKeyValue_Copy.Key, localKeyValue_Copy.Key, data_Copy);
					};
				}
			}
		}

		// Overseas properties ignore viewTarget. Each one that passes IsEnableProperty is appended
		// after the owned rows and continues the same numbering.
		foreach (var speceKeyValue in PropertySetting.overseasPropertySetting)
		{
			foreach (var localKeyValue in speceKeyValue.Value)
			{
				foreach (var data in localKeyValue.Value)
				{
					if (!PropertySetting.IsEnableProperty(data.id))
					{
						continue;
					}

					listCount++;

					var speceKeyValue_Copy = speceKeyValue;
					var localKeyValue_Copy = localKeyValue;
					var realData = PropertySetting.GetRealOverseasPropertyData(data);
					afterSortDictionary[listCount] = listObject => {
						SetListImage(listObject, speceKeyValue_Copy.Key, localKeyValue_Copy.Key, realData);
					};
				}
			}
		}

		ScrollViewObjectController scrollViewObjectController = Find("Scroll").GetComponent<ScrollViewObjectController>();
		scrollViewObjectController.scrollTF = FindTransform("Scroll");
		scrollViewObjectController.listBaseGO = Find("Scroll/ListBase");
		scrollViewObjectController.listParentTF = FindTransform("Scroll/ListParent");
		scrollViewObjectController.outOfCameraObjectMode = ScrollViewObjectController.OutOfCameraObjectMode.Off;
		// The dictionary count equals listCount here, because each increment stores a new key.
		scrollViewObjectController.listCount = afterSortDictionary.Count;
		scrollViewObjectController.listHeight = 65f;
		// The controller's listNumber must match the 1-based keys above; any other number throws
		// KeyNotFoundException from the dictionary indexer.
		scrollViewObjectController.setOneListAction = (int listNumber, Transform listObject) => {
			afterSortDictionary[listNumber](listObject);
		};
		scrollViewObjectController.SetStart();
		
		// 一日(24h)に入る金額
		FindUILabel("GoldAtOneDay").text = string.Format("{0:#,0}", Property.TrainGetGold());

		// リストのデータ数が0だったら表示させる
		if (listCount == 0)
		{
			// The NoList placeholder shows only when neither owned nor enabled overseas properties
			// produced a row.
			Show("Scroll/NoList");
		}
		else
		{
			Hide("Scroll/NoList");
		}
	}
	
	void SetListImage(Transform listObject, string countryID, string regionID, PropertySetting.RealPropertyData data)
	{
		// Daily gold is the property's magnification times the farm level's trainBase, passed
		// through GetAddBonusGold for the region. The next line scales it to a 300-second
		// interval, so 86400 per day becomes 300, and 1,000,000 becomes 3472 after truncation.
		getGoldBase = Property.GetAddBonusGold(regionID, (long)(data.goldAtOneDayMagnification * Layout_Farm.farmLevelSetting.trainBase), false);
		getGoldBase = (long)(getGoldBase * 300d / 86400d);
		
		// countryName maps the country key to the icon suffix; a key missing from the map throws
		// KeyNotFoundException.
		listObject.Find("ListIcon").GetComponent<UISprite>().spriteName = "TrainDetail_ListIcon" + countryName[countryID];
		listObject.Find("Name").GetComponent<UILabel>().text = regionID + ":" + data.propertyName;

		listObject.Find("Gold").GetComponent<UILabel>().text = string.Format("{0:#,0}", getGoldBase) + "G";
			
		// The Kaishime marker's visibility follows Property.IsKaishime for the row's region.
		listObject.Find("Kaishime").gameObject.SetActive(Property.IsKaishime(regionID));
	}

	/// <summary>
	/// ポジションによるリストのアクティブ非アクティブ切り替えの処理
	/// </summary>
	private void ListPositionActive()
	{
		// Counting down by frame time limits the visibility pass to once per 0.1 seconds, with the
		// first pass after the initial 0.2.
		listPositionActiveCheckWait -= UnityEngine.Time.deltaTime;
		if(listPositionActiveCheckWait > 0)
		{
			return;
		}
		
		listPositionActiveCheckWait = 0.1f;

		int count = 0;
		foreach(Transform listTF in listTFList)
		{
			count++;
			// The break fires on the last element before it is checked, so the final row's active
			// state is never changed here.
			if(count == listTFList.Count)
			{
				break;
			}

			// A row stays active while its y plus the scroll offset lies strictly between -1400
			// and 800; rows outside that range are deactivated.
			if(listTF.localPosition.y + scrollTF.localPosition.y < 800
			   && listTF.localPosition.y + scrollTF.localPosition.y > -1400)
			{
				listTF.gameObject.SetActive(true);
				continue;
			}

			listTF.gameObject.SetActive(false);
		}
	}
	
	private Transform scrollTF;
	private string viewTarget;
	/// <summary>
	/// These are static so another screen can set the return target before this layout is shown;
	/// the back button clears them after use.
	/// </summary>
	public static string backSceneName;
	public static string backLayoutName;
	private int timeGap;
	private Dictionary<string, Dictionary<string, List<PropertySetting.RealPropertyData>>> hasPropertyList;
	private List<Transform> listTFList;
	private long getGoldBase;
	private Transform listPositionTarget;
	private float listPositionActiveCheckWait = 0.2f;

	/// <summary>
	/// Maps a country key to the icon sprite suffix. The first seven keys map to the digits 1 to 7,
	/// and the regional keys map to themselves.
	/// </summary>
	private static Dictionary<string, string> countryName;
	static Layout_TrainDetail()
	{
		countryName = new Dictionary<string, string>()
		{
			{"ニャギリス", "1"},
			{"フニャンス", "2"},
			{"ニャイツ", "3"},
			{"ニャメリカ", "4"},
			{"スペニャン", "5"},
			{"イタリニャ", "6"},
			{"オーストラリニャ", "7"},
			{"Chubu", "Chubu"},
			{"Chugoku", "Chugoku"},
			{"Hokkaido", "Hokkaido"},
			{"Kantou", "Kantou"},
			{"Kinki", "Kinki"},
			{"Kyusyu", "Kyusyu"},
			{"Shikoku", "Shikoku"},
			};

			// The static constructor also sets the return names to empty, which the back button
			// reads as a return to FarmScene.
			backSceneName = string.Empty;
			backLayoutName = string.Empty;
	}
}
