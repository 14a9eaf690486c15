using UnityEngine;

/// <summary>
/// Pooled falling medal of the raid boss battle (the medals are given when it drops): the drop of
/// RaidBossFallFlagController with its own pool, flying to the medal counter.
/// </summary>
public class RaidBossFallMedalController : RaidBossFallFlagController {
	private static RaidBossFallMedalController[] instances;
	public static new GameObject baseObject;
	public static new Transform parentTransform;

	public static new void Initialize(){
		instances = MakeInstances<RaidBossFallMedalController>(baseObject, parentTransform, 50, Layout_RaidBossBattle.medalGetCounterController, "RaidBossMedalCount");
	}

	public static new void SetNewStart(int getPoint, Vector3 setPosition){
		StartInPool(instances, getPoint, setPosition);
	}

	public static new RaidBossFallMedalController[] GetInstances(){
		return instances;
	}
}
