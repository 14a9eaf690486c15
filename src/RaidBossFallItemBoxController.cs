using System.Collections.Generic;

/// <summary>
/// Item box of the raid boss battle: the pooled box of FallItemBoxController, flying to this
/// screen's item counter. The food in it is given to the player when the box is swiped.
/// </summary>
public class RaidBossFallItemBoxController : FallItemBoxController {
	private static RaidBossFallItemBoxController[] instances;

	//**************************************************最初の処理*************************************************//
	public static new void Initialize(){
		instances = MakeInstances<RaidBossFallItemBoxController>(Layout_RaidBossBattle.itemGetCounterController);
	}

	//**************************************************以下使われる処理*************************************************//
	public static new void SetItemToBox(int setItemId){
		PutInBox(instances, setItemId);
	}

	public static new RaidBossFallItemBoxController[] GetInstances(){
		return instances;
	}

	protected override void Got(){
		foreach(KeyValuePair<int, int> inItems in inBoxItems){
			UserData.UpFoodItemCount(inItems.Key, inItems.Value);
		}
		Layout_RaidBossBattle.itemGetCounterController.CountUp(inBoxItemsCount);
	}
}
