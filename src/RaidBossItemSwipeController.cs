using UnityEngine;
using Input = com.dornetro.unityLibraries.L2.Input;

/// <summary>
/// Swipe collection on the raid boss battle: while enabled, every active falling item, item box,
/// flag, medal and gold whose x lies within 70 units of the pointer is flicked each frame.
/// </summary>
public class RaidBossItemSwipeController : MonoBehaviour {
	public bool enableSwipe = false;

	private Vector3 mousePosition;

	void Update(){
		if(!enableSwipe){ return; }
		mousePosition = Input.GetMousePosition();

		foreach(RaidBossFallItemController item in RaidBossFallItemController.GetInstances()){
			if(item.GO.activeSelf && InSwipe(item.TF)){
				item.Flic();
			}
		}
		foreach(RaidBossFallItemBoxController itemBox in RaidBossFallItemBoxController.GetInstances()){
			if(itemBox.GO.activeSelf && InSwipe(itemBox.TF)){
				itemBox.Flic();
			}
		}
		FlicDrops(RaidBossFallFlagController.GetInstances());
		FlicDrops(RaidBossFallMedalController.GetInstances());
		FlicDrops(RaidBossFallGoldController.GetInstances());
	}

	private void FlicDrops(RaidBossFallFlagController[] drops){
		foreach(RaidBossFallFlagController drop in drops){
			if(drop.GO.activeSelf && InSwipe(drop.TF)){
				drop.Flic();
			}
		}
	}

	private bool InSwipe(Transform target){
		return target.localPosition.x > mousePosition.x - 70f && target.localPosition.x < mousePosition.x + 70f;
	}
}
