/*
 * Shows the domestic property screen for one area at a time. Initialize wires the back button, the
 * area buttons in both the top and bottom rows, and two header buttons that switch scenes.
 * OnActiveLayout rebuilds hasPropertyList from the user's property levels and then calls SetImage.
 * Because SetImage reads that list through SetListImage, the list must be built before any area
 * button is clicked. SetImage lays out one entry per station in a three-column grid, reusing or
 * cloning a template. SetListImage fills each entry's owned count, meter, New icon and click
 * target.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_PropertyArea : L2_LayoutController {
	/// <summary>
	/// This field is static, so the chosen area survives between activations. When it is null,
	/// SetImage falls back to "Hokkaido".
	/// </summary>
	public static string viewArea;
	/// <summary>
	/// Maps area name to station key to the owned properties at that station. It is rebuilt on
	/// every activation.
	/// </summary>
	private Dictionary<string, Dictionary<string, List<PropertySetting.RealPropertyData>>> hasPropertyList;
	
	/// <summary>
	/// Only ids in this list can show the New icon, and only until UserData records a visit to
	/// them.
	/// </summary>
	static List<string> newTarget = new List<string>(){
		"Tono_Kappa"
		,"Ohma_Maguroburger_1"
		,"Nanohana_Softcream"
		,"Yokote_Dango"
		,"Kakunodate_Shidarezakura"
		,"Naruko_Kuridango_1"
		,"Sakata_Beniebicookie"
		,"Tsuruoka_Garagara"
		,"Tsuchiura_Renkonsable"
		,"Oarai_Mentaiko"
		,"Sawara_Peanutsmonaka_1"
		,"Kamogawa_Surfing_1"
		,"Asahi_Iwashi"
		,"Akihabara_Maidcafe"
		,"Kichijoji_Galette"
		,"Shimokitazawa_Zakka_1"
		,"Kinosaki_Crab"
		,"Amagasaki_Takouyaki"
		,"Maiduru_Nikujaga"
		,"Omihachiman_Konnyaku"
		,"Kishiwada_Danjiri"
		,"Yamatotakada_Tsukemono_1"
		,"Gobo_Hanakago" 
		,"Kainan_Shirasu"
		,"Yonago_French"
		,"Yasugi_Dojo_1"
		,"Matsue_Wagashi"
		,"Iwakuni_Renkon_1"
		,"Ube_Karaagecurry"
		,"Kasaoka_Taihamayaki"
		,"Tsuyama_Kirigasane"
		,"Hatsukaichi_Monaka"
		,"Kotohira_Udon_1"
		,"Marugame_Toriniku_1"
		,"Onigashima_sentaku"
		,"Uwajima_Taimeshi_1"
		,"Niihama_Shiniseameya"
		,"Jizobashi_Sudachi_1"
		,"Anan_Hamo"
		,"Susaki_Nabeyakiramen_1"
		,"Gomen_Katsuo_1"
		,"Arita_Aritayakikobo_1"
		,"Mojiko_Bananayoukan"
		,"Ohomuta_Mikan_1"
		,"Hita_Hitamabushi"
		,"Bungotaketa_Yogurt"
		,"Sasebo_Saseboburger_1"
		,"Makurazaki_Katsuoramen"
		,"Sakurajima_Shimadaikon_1"
	};
	
	
	public override void Initialize () {
		//戻る
		GameObject backButton = Find("Scroll/Header/PropertyShop_ButtonBack");
		ClickEvent.SetOnClickEvent( backButton, delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout("Layout_PropertyShop");
		}, UIButtonMessage.Trigger.OnClick );
		//エリア選択
		foreach(string areaName in PropertySetting.areaList) {
			var copyAreaName = areaName;							//参照渡しだと全部同じの返すから
			ClickEvent.SetOnClickEvent( Find("Scroll/Area/AreaButton_" + copyAreaName), delegate() {
				Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
				viewArea = copyAreaName;
				SetImage();
			}, UIButtonMessage.Trigger.OnClick );
			ClickEvent.SetOnClickEvent( Find("Scroll/AreaBottom/AreaButton_" + copyAreaName), delegate() {
				Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
				viewArea = copyAreaName;
				SetImage();
			}, UIButtonMessage.Trigger.OnClick );
		}
		//所持物件
		ClickEvent.SetOnClickEvent( Find("Scroll/Header/PropertyArea_ButtonHas")
			, delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			Layout_TrainDetail.backSceneName = Application.loadedLevelName;
			Layout_TrainDetail.backLayoutName = this.name;
			Control.ChangeScene("FarmUIScene", "Layout_TrainDetail",false);
		}
		, UIButtonMessage.Trigger.OnClick );
		//獲得物件
		ClickEvent.SetOnClickEvent( Find("Scroll/Header/PropertyArea_ButtonBonus")
			, delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			Layout_GotBonusList.backSceneName = Application.loadedLevelName;
			Layout_GotBonusList.backLayoutName = this.name;
			Control.ChangeScene("FarmUIScene", "Layout_GotBonusList",false);
		}
		, UIButtonMessage.Trigger.OnClick );
	}
	
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		hasPropertyList = new Dictionary<string, Dictionary<string, List<PropertySetting.RealPropertyData>>>();
		foreach(string areaName in PropertySetting.areaList) {
			Dictionary<string, PropertySetting.PropertySettingBase[]> thisAreaPropertyList = PropertySetting.PropertyListByArea(areaName);
			hasPropertyList[areaName] = new Dictionary<string, List<PropertySetting.RealPropertyData>>();
			foreach(var keyval in thisAreaPropertyList) {
				hasPropertyList[areaName][keyval.Key] = new List<PropertySetting.RealPropertyData>();
				foreach(PropertySetting.PropertySettingBase setting in keyval.Value) {
					if(UserData.Farm_GetPropertyLevel(setting.id) == 0) {	//レベル0なら追加しない
						continue;
					}
					// Only properties with a level other than 0 reach this point, so each
					// station's list holds owned properties only.
					hasPropertyList[areaName][keyval.Key].Add( PropertySetting.GetRealPropertyData(setting) );
				}
			}
		}
		SetImage();
	}
	
	
	private void SetImage() {
		if(viewArea == null) {
			viewArea = "Hokkaido";
		}
		//スクロールリセット
		Find("Scroll").GetComponent<UIScrollView>().ResetPosition();
		//エリア名
		FindUISprite("Scroll/Header/AreaName").spriteName = "PropertyArea_AreaName_" + viewArea;
		// Each area has a normal button and a "_g" variant in both rows. Exactly one of the pair
		// is active, and the selected area shows its "_g" version.
		foreach(string areaName in PropertySetting.areaList) {
			Find("Scroll/Area/AreaButton_" + areaName).SetActive(viewArea != areaName);
			Find("Scroll/Area/AreaButton_" + areaName + "_g").SetActive(viewArea == areaName);
			Find("Scroll/AreaBottom/AreaButton_" + areaName).SetActive(viewArea != areaName);
			Find("Scroll/AreaBottom/AreaButton_" + areaName + "_g").SetActive(viewArea == areaName);
		}
		
		var thisAreaPropertyList = PropertySetting.PropertyListByArea(viewArea);
		GameObject baseObject = Find("Scroll/ListBase");
		// The template is hidden so it never appears as an entry. All existing clones are hidden
		// too, so entries left over from an area with more stations stay invisible.
		baseObject.SetActive(false);
		var parentObject = FindTransform("Scroll/ListParent");
		Control.SetChildrenActive(parentObject.gameObject, false);
		float baseHeight = baseObject.transform.localPosition.y;
		int width = 3;
		float totalWidth = 1030;
		float height = 140f;
		int listCount = 0;
		foreach(var listData in thisAreaPropertyList) {
			listCount++;
			Transform listObject;
			// Entries are reused by position name and cloned only when missing, so the number of
			// clones grows to the largest station count seen so far.
			if(parentObject.Find("List_" + listCount) ) {
				listObject = parentObject.Find("List_" + listCount);
			}else {
				listObject = (Instantiate(baseObject) as GameObject).transform;
				listObject.name = "List_" + listCount;
				listObject.parent = parentObject;
				listObject.localScale = new Vector3(1f, 1f, 1f);
			}
			
			// The column step is 1030/3 ≈ 343.3, and width/2 is 1 by integer division. Columns
			// therefore sit at about -343.3, 0 and 343.3, and entry 4 wraps back to -343.3.
			float newX = 0 - totalWidth / width * (width/2) + totalWidth / width * ((listCount - 1) % width);
			// Integer division gives the row: entries 1–3 are at baseHeight, and entries 4–6 are
			// 140 lower.
			float newY = baseHeight - (listCount - 1) / width * height;
			
			listObject.localPosition = new Vector3(newX, newY, 0);
			listObject.gameObject.SetActive(true);
			SetListImage(listObject, listData.Key, listData.Value);
		}
		// The bottom row moves down by (rows − 1) × 140; for example, 7 entries give -280. With no
		// entries, (−1)/3 is 0 in C#, so the offset is 0.
		FindTransform("Scroll/AreaBottom").localPosition = new Vector3(0, 0 - (listCount - 1) / width * height, 0);
	}
	
	private void SetListImage(Transform listObject, string Key, PropertySetting.PropertySettingBase[] Value) {
		// Value[0].id serves as the sprite name and as the key for the New and visited checks, so
		// Value must not be empty.
		listObject.Find("TitleImage").GetComponent<UISprite>().spriteName = Value[0].id;
		
		int hasNum = 0;
		// Counts this station's owned entries whose level is not 0.
		foreach(var data in hasPropertyList[viewArea][Key]) {
			if(data.level != 0) {
				hasNum++;
			}
		}
		// For example, 2 owned out of 5 shows "2/5" and scales the meter to 0.4. When all are
		// owned, the red meter replaces the normal one.
		listObject.Find ("Pacent").GetComponent<UILabel> ().text = "" + hasNum +"/"+ Value.Length;
		listObject.Find ("Meter").gameObject.SetActive (hasNum != Value.Length);
		listObject.Find ("Meter_Red").gameObject.SetActive (hasNum == Value.Length);
		listObject.Find ("Meter").localScale = new Vector3 (hasNum / (float) Value.Length, 1f, 1f);
		// The New icon shows only for ids in newTarget that have not been visited.
		if (newTarget.IndexOf (Value [0].id) == -1 || UserData.IsVisitedPropertyList (Value [0].id)) {
			listObject.Find ("Icon_New").gameObject.SetActive (false);
		}else {
			listObject.Find ("Icon_New").gameObject.SetActive (true);
		}
		
		ClickEvent.SetOnClickEvent(listObject.Find("PropertyArea_ListBaseTop"), delegate(){
			// Marking the station visited hides its New icon the next time SetListImage runs.
			UserData.SetVisitedPropertyList(Value[0].id,true);
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			// The station data is passed through static fields, so it must be set before
			// ChangeLayout.
			Layout_PropertyList.stationName = Key;
			Layout_PropertyList.propertyList = Value;
			Control.ChangeLayout("Layout_PropertyList");
		});
	}
}
