/*
 * Collects falling pickups by swipe. While enableSwipe is on, every frame it reads the pointer and
 * calls Flic on each active item, item box, flag and medal whose x lies strictly within 70 units
 * of it.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class RaidBoss2ItemSwipeController : MonoBehaviour {
	public bool enableSwipe = false;

	private Vector3 mousePosition;
	private int childCount;
	private RaidBoss2FallItemController[] fallItem;
	private RaidBoss2FallItemBoxController[] fallItemBox;
	private RaidBoss2FallFlagController[] fallFlag;
	private RaidBoss2FallMedalController[] fallMedal;
	private Transform fallFoodTransform;
	private Vector3 fallFoodPosition;

	void Update(){
		if(!enableSwipe){ return; }
		mousePosition = L2.Input.GetMousePosition();

		// The pools are fetched again every frame, so each controller's Initialize must run before
		// swipe is enabled.
		fallItem = RaidBoss2FallItemController.GetInstances();
		foreach (RaidBoss2FallItemController item in fallItem) {
			if(!item.GO.activeSelf){ continue; }
			fallFoodPosition = item.TF.localPosition;
			// Only x is compared: a pointer at x 100 flicks anything between 30 and 170 at any
			// height. Each Flic decides whether its pickup can be taken yet; medals can only after
			// landing.
			if(fallFoodPosition.x > mousePosition.x - 70.0f && fallFoodPosition.x < mousePosition.x + 70.0f){
				item.Flic();
			}
		}

		fallItemBox = RaidBoss2FallItemBoxController.GetInstances();
		foreach (RaidBoss2FallItemBoxController item in fallItemBox) {
			if(!item.GO.activeSelf){ continue; }
			fallFoodPosition = item.TF.localPosition;
			if(fallFoodPosition.x > mousePosition.x - 70.0f && fallFoodPosition.x < mousePosition.x + 70.0f){
				item.Flic();
			}
		}

		fallFlag = RaidBoss2FallFlagController.GetInstances();
		foreach (RaidBoss2FallFlagController flag in fallFlag) {
			if(!flag.GO.activeSelf){ continue; }
			fallFoodPosition = flag.TF.localPosition;
			if(fallFoodPosition.x > mousePosition.x - 70.0f && fallFoodPosition.x < mousePosition.x + 70.0f){
				flag.Flic();
			}
		}

		fallMedal = RaidBoss2FallMedalController.GetInstances();
		foreach (RaidBoss2FallMedalController medal in fallMedal) {
			if(!medal.GO.activeSelf){ continue; }
			fallFoodPosition = medal.TF.localPosition;
			if(fallFoodPosition.x > mousePosition.x - 70.0f && fallFoodPosition.x < mousePosition.x + 70.0f){
				medal.Flic();
			}
		}
	}
}
