/*
 * Raid-battle version of the falling item pool, with its own instance array and a flight target
 * read from the raid item counter. SetNewStart restarts a hidden instance or, when every instance
 * is showing, hands the oldest one's item to an item box before reusing it. Flic flies a landed
 * item to the counter and counts one.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Ex;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class RaidBoss2FallItemController : FallItemController {
	private static RaidBoss2FallItemController[] instances;
	
	private static ItemGetCounterController itemGetCounterController{
		get{
			return Layout_RaidBoss2Battle.itemGetCounterController;
		}
	}

	
	//**************************************************最初の処理*************************************************//
	public static new void Initialize(){
		iconX = itemGetCounterController.transform.localPosition.x;
		iconY = itemGetCounterController.transform.localPosition.y;
		
		baseObject.SetActive(false);
		baseTransform = baseObject.transform;
		
		instances = new RaidBoss2FallItemController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject tmp = Instantiate(baseObject) as GameObject;
			tmp.transform.parent = parentTransform;
			tmp.transform.localScale = baseTransform.localScale;
			tmp.GetComponent<RaidBoss2FallItemController>().InstanceInitialize();
			instances[i] = tmp.GetComponent<RaidBoss2FallItemController>();
		}
	}
	
	
	/// <summary>
	/// Hides the base field so the overflow choice holds this pool's type; the start time it
	/// compares is inherited.
	/// </summary>
	private static RaidBoss2FallItemController oldestStartController;
	
	//**************************************************以下使われる処理*************************************************//
	public static new void SetNewStart(int setItemId, Vector3 setPosition, bool directLandingFlag = false){
		oldestStartController = null;
		oldestStartTime = -1;
		foreach(RaidBoss2FallItemController controller in instances){
			if(oldestStartTime == -1 || oldestStartTime > controller.startTime){
				oldestStartTime = controller.startTime;
				oldestStartController = controller;
			}
			if(!controller.GO.activeSelf){
				controller.SetStart(setItemId, setPosition, directLandingFlag);
				return;
			}
		}
		
		// The oldest item's id goes to the box pool before the instance is restarted with the new
		// item.
		oldestStartController.ToItemBox();
		
		oldestStartController.SetStart(setItemId, setPosition, directLandingFlag);
		
	}

	public static new RaidBoss2FallItemController[] GetInstances(){
		return instances;
	}
	
	/// <summary>
	/// The swipe sound plays only after both guards pass, so rejected flicks are silent.
	/// </summary>
	public new void Flic(bool force = false){
		if(!enableGet && !force){
			return;
		}
		if(getAnimatingFlag){
			return;
		}
		
		Sound.PlaySE_ItemSwipe();

		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;
		
		animatorEnable = true;
		animator.Add(
			"AnimationY", getAnimationTime, 0f, 0f, 1f, 
			Animator.Animation.Linear,
			() => {},
			() => {},
			r => {
				// Same straight flight as the flag: from the current spot to the counter,
				// shrinking from 1 to 0.2.
				newX = getStartPosition.x + (iconX - getStartPosition.x) * r;
				newY = getStartPosition.y + (iconY - getStartPosition.y) * r;
				TF.localPosition = new Vector3(newX, newY, getStartPosition.z);
				
				newScale = 1 - r * 0.8f;
				TF.localScale = new Vector3(newScale, newScale, newScale);
			}, 
			() => {
				// Each item counts as 1 on arrival, and hiding it frees it for SetNewStart.
				itemGetCounterController.CountUp(1);
				animatorEnable = false;
				GO.SetActive(false);
			}
		);
	}
	
	public new void ToItemBox(){
		// Hiding right after the hand-off frees this instance for reuse.
		RaidBoss2FallItemBoxController.SetItemToBox(selfItemId);
		GO.SetActive(false);
	}
}
