/*
 * Raid-battle version of the item box pool, built on FallItemBoxController's inherited fields but
 * keeping its own instance array and reading the flight target from the raid item counter.
 * SetItemToBox places an item in the first usable box. Flic opens a box, sends flying item images
 * to the counter, fades the box and counts its contents.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Ex;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class RaidBoss2FallItemBoxController : FallItemBoxController {
	private static RaidBoss2FallItemBoxController[] instances;
	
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
		
		instances = new RaidBoss2FallItemBoxController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject tmp = Instantiate(baseObject) as GameObject;
			tmp.transform.parent = parentTransform;
			tmp.transform.localScale = baseTransform.localScale;
			tmp.GetComponent<RaidBoss2FallItemBoxController>().InstanceInitialize();
			instances[i] = tmp.GetComponent<RaidBoss2FallItemBoxController>();
		}
	}

	
	//**************************************************以下使われる処理*************************************************//
	public static new void SetItemToBox(int setItemId){
		// Boxes are checked in pool order: the first one is used if it is showing with under 1000
		// items, or started as a new box if it is hidden.
		foreach(RaidBoss2FallItemBoxController controller in instances){
			if(controller.GO.activeSelf && controller.inBoxItemsCount < 1000){
				controller.AddItem(setItemId);
				return;
			}
			if(!controller.GO.activeSelf){
				controller.SetNewBox(setItemId);
				return;
			}
		}
	}
	
	public static new RaidBoss2FallItemBoxController[] GetInstances(){
		return instances;
	}
	
	
	public new void Flic(){
		if(getAnimatingFlag){
			return;
		}
		
		getAnimatingFlag = true;
		animator.AllClear();
		getStartPosition = TF.localPosition;
		
		// Keys are copied to a list so a random one can be picked by index.
		List<int> inItemsKeys = new List<int>();
		foreach(KeyValuePair<int, int> inItems in inBoxItems){
			inItemsKeys.Add(inItems.Key);
		}
		
		
		boxImageGO.SetActive(false);
		openImageGO.SetActive(true);
		
		int newSetNumber = -1;
		
		foreach(Transform flyingItemT in flyingItemTF){
			newSetNumber++;
			
			float randX = UnityEngine.Random.Range(-10, 10);
			// Each flying image shows a random item drawn from the box, not one image per stored
			// item.
			flyingItemSprite[newSetNumber].sprite = FallItemController.spriteCache[ItemSetting.GetRealItemData(inItemsKeys[UnityEngine.Random.Range(0, inItemsKeys.Count)]).imageFileName];
			flyingItemGO[newSetNumber].SetActive(true);
			flyingItemT.localPosition = new Vector3(randX, 80f, getStartPosition.z);

			// newSetNumber is shared by every iteration, so each lambda gets its own copy of the
			// index and transform.
			int number = newSetNumber;
			Transform flyingItemT_copy = flyingItemT;

			// Starts are staggered by 0.02 s per index, so index 3 starts 0.06 s late; each image
			// moves by the counter's offset from the box and shrinks from 80 to 0.
			animator.Add(
				"AnimationY_" + number, getAnimationTime, number * 0.02f, 0f, 1f, 
				Animator.Animation.Linear,
				() => {},
				() => {},
				r => {
					newX = randX + (iconX - getStartPosition.x) * r;
					newY = 80 + (iconY - getStartPosition.y) * r;
					flyingItemT_copy.localPosition = new Vector3(newX, newY, getStartPosition.z);
					
					newScale = 80 - (r * 80);
					flyingItemT_copy.localScale = new Vector3(newScale, newScale, newScale);
				}, 
				() => {
				}
			);
			
			
		}
		
		
		
		animator.Add(
			"boxAlpha",
			1f, 0f, 1f, 0f, 
			Animator.Animation.Linear,
			() => {},
			() => {},
			r => {
				openImageSprite.color = new Color(1, 1, 1, r);
			},
			() => {
				// After the 1 s fade the counter rises by the box's item count, and hiding the box
				// returns it to the pool.
				itemGetCounterController.CountUp(inBoxItemsCount);
				getAnimatingFlag = false;
				GO.SetActive(false);
			}
		);
	}

	

}
