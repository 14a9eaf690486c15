/*
 * Shows the overseas property map screen. On every activation it turns on the shared header and
 * bottom buttons, loads and parents the layout prefab once, wires the navigation buttons, and then
 * calls SetImage to refresh the map. For each of the seven map entries, SetImage shows either the
 * country name or its "_Hatena" placeholder, depending on whether overseasPropertySetting has a
 * key for that name. It also shows the total gold. Clicking an unlocked region passes that
 * region's name and number to Layout_OverseasPropertyArea through static fields before switching
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;

public class Layout_OverseasPropertyTop : L2_LayoutController {
	/// <summary>
	/// Keys 1 to 7 match the loop bounds in SetImage and the numeric suffixes of the Map child
	/// names. The values also serve as the lookup keys into overseasPropertySetting.
	/// </summary>
	public static Dictionary<int, string> countryName = new Dictionary<int, string>(){
		{ 1, "ニャギリス" },
		{ 2, "フニャンス" },
		{ 3, "ニャイツ" },
		{ 4, "ニャメリカ" },
		{ 5, "スペニャン" },
		{ 6, "イタリニャ" },
		{ 7, "オーストラリニャ" }
	};
	Transform layoutTF;
	
	public override void Initialize () {
	}
	public override void OnActiveLayout () {
		GlobalLayoutController.SetHeaderActive (true);
		GlobalLayoutController.SetBottomButtonActive (true);
		
		// The prefab is instantiated only on the first activation and reused afterwards. The click
		// handlers below are set again on each activation.
		if(this.layoutTF == null) {
			GameObject baseObject = Instantiate( Asset.Load("OverseasPropertyTopLayout", typeof(GameObject)) as GameObject ) as GameObject;
			this.layoutTF = baseObject.transform;
			this.layoutTF.parent = transform;
			this.layoutTF.localScale = new Vector3(1,1,1);
		}
		var downloadButton = layoutTF.Find ("GotoJapan");
		ClickEvent.SetOnClickEvent(downloadButton, delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout( "Layout_PropertyShop" );
		});
		ClickEvent.SetOnClickEvent(this.layoutTF.Find("UI/Button1"), delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			
			// The return scene and layout are stored before ChangeScene so the detail screen can
			// come back here.
			Layout_TrainDetail.backSceneName = Application.loadedLevelName;
			Layout_TrainDetail.backLayoutName = this.name;
			Control.ChangeScene("FarmUIScene", "Layout_TrainDetail",false);
		});
		ClickEvent.SetOnClickEvent(this.layoutTF.Find("UI/Button2"), delegate() {
			Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
			
			Layout_GotBonusList.backSceneName = Application.loadedLevelName;
			Layout_GotBonusList.backLayoutName = this.name;
			Control.ChangeScene("FarmUIScene", "Layout_GotBonusList",false);
		});
		SetImage ();
	}
	
	private void SetImage() {
		for(int i = 1; i <= 7; i++) {
			layoutTF.Find("Map/CountryName"+i).gameObject.SetActive(PropertySetting.overseasPropertySetting.ContainsKey(countryName[i]));
			layoutTF.Find ("Map/CountryName" + i + "_Hatena").gameObject.SetActive (!PropertySetting.overseasPropertySetting.ContainsKey (countryName [i]));
			// Each handler gets its own copy of the index. Without it, every handler would read i
			// after the loop ends (8), and countryName[8] would throw.
			var i_copy = i;
			ClickEvent.SetOnClickEvent (layoutTF.Find ("Map/ClickTarget" + i_copy), delegate () {
				// Ownership is checked again at click time, so a region still shown as a
				// placeholder does nothing.
				if(!PropertySetting.overseasPropertySetting.ContainsKey(countryName[i_copy])) {
					return;
				}
				Sound.PlaySEAutoChannel( Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f );
				Layout_OverseasPropertyArea.viewAreaName = countryName [i_copy];
				Layout_OverseasPropertyArea.viewAreaNumber = i_copy;
				Control.ChangeLayout("Layout_OverseasPropertyArea");
			});
			
		}
		// The "#,0" format adds digit grouping, e.g. 1234567 becomes "1,234,567".
		layoutTF.Find ("UI/TotalGold").GetComponent<UILabel> ().text = string.Format ("{0:#,0}", Property.TrainGetGold ());
	}
	
}
