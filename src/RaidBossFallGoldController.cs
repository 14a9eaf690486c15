using UnityEngine;

/// <summary>
/// Pooled falling gold of the raid boss battle: the drop of RaidBossFallFlagController with its
/// own pool. The gold is given when it drops and this screen has no gold counter, so a swiped
/// coin flies off the top of the screen.
/// </summary>
public class RaidBossFallGoldController : RaidBossFallFlagController {
	private static RaidBossFallGoldController[] instances;
	public static new GameObject baseObject;
	public static new Transform parentTransform;

	public static new void Initialize(){
		instances = MakeInstances<RaidBossFallGoldController>(baseObject, parentTransform, 20, null, null);
	}

	public static new void SetNewStart(int getPoint, Vector3 setPosition){
		StartInPool(instances, getPoint, setPosition);
	}

	public static new RaidBossFallGoldController[] GetInstances(){
		return instances;
	}
}
