/*
 * Shows the over-level-44 popup. Closing it starts the FarmLV_44_2 story scene and removes the
 * popup.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;


public class Popup_OverLV44 : com.dornetro.unityLibraries.L2_MonoBehaviour {

	/// <summary>
	/// Holds only the most recently shown popup, which Hide destroys.
	/// </summary>
	static GameObject GO;

	public static void View(){

		GO = Instantiate(Asset.Load("Popup_OverLV44Prefab", typeof(GameObject)) as GameObject) as GameObject;

		GO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;

		GO.transform.localScale = new Vector3(1f, 1f, 1f);
		GO.transform.localPosition = new Vector3(0f, 0f, 0f);

		ClickEvent.SetOnClickEvent(GO.transform.Find("Alpha/LV44PopupPeke"),()=>{
			Hide();
		});
	}

	static void Hide(){
		// The story must be marked ready before the Story prefab is created and started.
		StoryController.SetStoryReady("FarmLV_44_2", ()=>{});

		GameObject go = Instantiate(Resources.Load("Common/Story/Story", typeof(GameObject)) as GameObject) as GameObject;
		
		go.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		go.GetComponent<StoryController>().StoryStart();
		
		Destroy(GO);

	}
}
