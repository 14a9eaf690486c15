/*
 * Runs one collectible bill on the farm. SetOnField shows the image for levels 1 to 3 and starts
 * looping sparkle tweens. A click pays gold scaled by the farm level setting, records it, resets
 * the stored status, plays a sound and a shrink tween, and then hides the object. All tweens live
 * in the private animator, which Update advances and SetOnField clears first.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class WildBillContorller : MonoBehaviour {

	public int selfNumber;
	private Animator animator = new Animator();
	private Dictionary<int, Transform> BillImageTF;
	private Transform[] kirakiraTF;
	private int billStatus;

	/// <summary>
	/// Indexed by bill status. Index 0 matches the empty status that SetOnField returns on and that
	/// a harvest writes back.
	/// </summary>
	public static int[] getGoldBase = new int[]{
		0,
		(int)(400 * 1f),
		(int)(700 * 1f),
		(int)(10000 * 1f)
	};
	private static int[] flyingCoinCount = new int[]{
		0,
		80,
		120,
		150
	};

	public GameObject GO;
	public Transform TF;
	public bool isEnbable;	//俵を取れるか
	public bool isHarvestAnimation;	//取った時のアニメーションを流していないか

	public void Awake(){
		GO = gameObject;
		TF = transform;
		BillImageTF = new Dictionary<int, Transform>();
		BillImageTF[1] =  TF.Find("BillImage_1");
		BillImageTF[2] =  TF.Find("BillImage_2");
		BillImageTF[3] =  TF.Find("BillImage_3");
		kirakiraTF = new Transform[3];
		kirakiraTF[0] = TF.Find("Kirakira/1");
		kirakiraTF[1] = TF.Find("Kirakira/2");
		kirakiraTF[2] = TF.Find("Kirakira/3");

		TF.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = () => OnClickAction();
		GO.SetActive(false);
	}

	public void Update(){
		animator.Update(Time.time);
	}

	public void SetOnField(int setStatus){
		// Clearing comes before the status-0 return, so status 0 stops every tween but leaves the
		// object's active state unchanged.
		animator.AllClear();
		if(setStatus == 0){
			return;
		}

		billStatus = setStatus;
		isEnbable = true;
		isHarvestAnimation = false;

		for(int i = 1; i <= 3; i++){
			BillImageTF[i].gameObject.SetActive(i == setStatus);
		}
		BillImageTF[setStatus].transform.localScale = new Vector3(125f, 125f, 125f);

		foreach (Transform item in kirakiraTF) {
			SetKirakiraAnimation(item);
		}

		GO.SetActive(true);
	}

	private void OnClickAction(){
		// Clicks after the first are ignored until SetOnField sets the flag again.
		if(!isEnbable == true){
			return;
		}

		isEnbable = false;
		// For example, status 2 with a wildBillBase of 1.5 pays (long)(700 * 1.5) = 1050 gold and
		// flies 120 coins.
		var setGold = (long)(getGoldBase[billStatus] * Layout_Farm.farmLevelSetting.wildBillBase);
		Vector3 setPos;
		var tmpPos = transform.localPosition;
		setPos =	FarmManager.GetScreenPosition(tmpPos.x, transform.localPosition.y);
		UserData.UpGoldCount(setGold);
		UserData.UpGoldLogCount("WildBill", setGold);
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(flyingCoinCount[billStatus], setGold, setPos, false, "coin");
		UserData.Farm_SetWildBillStatus(selfNumber, 0);
		if(billStatus == 3){
			Sound.PlaySEAutoChannel(Asset.Load("SE_WildBill_3Harvest", typeof(AudioClip)) as AudioClip);
		}else{
			Sound.PlaySEAutoChannel(Asset.Load("SE_WildBill", typeof(AudioClip)) as AudioClip);
		}
		isHarvestAnimation = true;
		// r runs from 125 down to 0, undoing the scale SetOnField set. The final callback clears
		// the harvest flag and hides the object.
		animator.Add("HarvestAnimation", 0.5f, 0f, 125f, 0f, Animator.Animation.Linear, null, null
		             , (r) => {
			BillImageTF[billStatus].transform.localScale = new Vector3(r, r, r);
		}, () =>{
			isHarvestAnimation = false;
			GO.SetActive(false);
		});
		DailyMission.UpResultIfNeed("FarmWildBillGold", string.Empty, 1);
	}

	private void SetKirakiraAnimation(Transform kirakiraTF){
		kirakiraTF.localScale = new Vector3(0f, 0f, 0f);
		kirakiraTF.localPosition = new Vector3(UnityEngine.Random.Range(-150f, 150f), UnityEngine.Random.Range(-70f, 70f), -0.5f);
		// Each sparkle's r spans 0 to 75 with a random third argument. The final callback calls
		// this method again, so the sparkle reappears at a new random spot and keeps looping until
		// AllClear.
		animator.Add("kirakiraAnimation" + kirakiraTF.name, 1f, UnityEngine.Random.Range(0f, 1f), 0f, 75f, Animator.Animation.QuinticJump, () => {}, () => {}, (r) =>{
			kirakiraTF.localScale = new Vector3(r, r, r);
		}, () => SetKirakiraAnimation(kirakiraTF));
	}
}
