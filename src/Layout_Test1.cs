/*
 * After a server login, places clones of a hidden template for a window of girl IDs and resets
 * each clone with its ID.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class Layout_Test1 : L2_LayoutController {

	public override void Initialize(){
		
	}

	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		GlobalAction.ServerLogin (() => {
			AfterLogin ();
		});
	}

	void AfterLogin(){
		// 女の子の剣士
		string[] girlArray = GirlSetting.GetAllGirlIdList();
		
		GameObject basePrefab = Find ("Girls/GirlBase");
		Hide ("Girls/GirlBase");
		// ii is the 1-based position in the list, and row is how many entries to skip. Positions 1
		// to 100 are skipped, 101 to 120 are shown, and the loop stops at 121. A list of 100 or
		// fewer entries creates nothing.
		int ii = 0;
		int row = 100;
		int index = 0;
		foreach(string key in girlArray){
			ii++;
			if(ii <= row){
				continue;
			}
			if(ii > row+20){
				break;
			}
			// Each clone is parented under GirlParent and takes the template's scale.
			// SetActive(true) is called on every clone explicitly, since the template is hidden.
			GameObject baseObj = UnityEngine.Object.Instantiate (basePrefab) as GameObject;
			baseObj.transform.parent = FindTransform ("Girls/GirlParent");
			baseObj.transform.localScale = basePrefab.transform.localScale;
			// Ten per row, 105 units apart: index 0 sits at x=-490 and index 9 at x=455. Indexes 0
			// to 9 go at y=100 and 10 to 19 at y=-100; z grows with index.
			baseObj.transform.localPosition = new Vector3(-490+(index%10)*105, (index>=10 ? -100 : 100),index);
			baseObj.SetActive(true);
			baseObj.GetComponent<TestGirlController>().Reset(key);
			Debug.Log(key);
			index++;
		}
	}
}
