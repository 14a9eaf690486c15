using UnityEngine;

/// <summary>
/// Falling food of the raid boss battle: the pooled item of FallItemController, flying to this
/// screen's item counter. The food is given to the player when the item is swiped.
/// </summary>
public class RaidBossFallItemController : FallItemController {
	private static RaidBossFallItemController[] instances;

	//**************************************************最初の処理*************************************************//
	public static new void Initialize(){
		instances = MakeInstances<RaidBossFallItemController>(Layout_RaidBossBattle.itemGetCounterController);
	}

	//**************************************************以下使われる処理*************************************************//
	public static new void SetNewStart(int setItemId, Vector3 setPosition, bool directLandingFlag = false){
		StartInPool(instances, setItemId, setPosition, directLandingFlag);
	}

	public static new RaidBossFallItemController[] GetInstances(){
		return instances;
	}

	protected override void Got(){
		UserData.UpFoodItemCount(selfItemId, 1);
		Layout_RaidBossBattle.itemGetCounterController.CountUp(1);
	}

	protected override void ToItemBox(){
		RaidBossFallItemBoxController.SetItemToBox(selfItemId);
		GO.SetActive(false);
	}
}
