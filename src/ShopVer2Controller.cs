/*
 * Places one level-2 shop on the farm from its setting data. Until the player opens the shop's
 * present box, the box is shown instead of the shop image. Clicking opens the box and records
 * that, and later clicks make the image bounce. A coroutine hides the visuals when the camera is
 * far away.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class ShopVer2Controller : L3_MonoBehaviour {
	
	Transform TF;
	
	Transform imageTF;
	
	GameObject imageGO;

	GameObject presentBoxGO;
	
	ShopVer2Setting.RealShopVer2Data realShop2Data;

	static WaitForSeconds positionActiveWait = new WaitForSeconds(0.2f);

	/// <summary>
	/// Must be given the shop's real data, which sets the prefab name, farm position, id and
	/// present box position.
	/// </summary>
	public void Initialize (ShopVer2Setting.RealShopVer2Data setRealShop2Data) {
		
		realShop2Data = setRealShop2Data;
		
		TF = transform;

		imageGO = Instantiate(Asset.Load(realShop2Data.imageName + "_Prefab", typeof(GameObject)) as GameObject) as GameObject;
		
		imageTF = imageGO.transform;
		imageTF.parent = TF.Find("Image");
		imageTF.localScale = new Vector3(1,1,1);
		imageTF.localPosition = new Vector3(0f, 0f, 0f);
		
		//フィールド上の座標からローカル座標に変換する
		TF.localPosition = FarmManager.GetRealPosition(realShop2Data.position.x, realShop2Data.position.y, 0);

		presentBoxGO = TF.Find("PresentBox").gameObject;

		ClickEvent.SetOnClickEvent(TF.Find("ClickTarget"),()=>{
			OnClick();
		});
		
		SetImage();

		gameObject.SetActive(true);

		StartCoroutine(PositionActive());
	}
	
	void OnClick(){

		// The first click only opens the box. Its callback records the opened state and reveals
		// the image, so the jump starts from the next click.
		if(!UserData.Farm_IsOpenedShop2PresentBox(realShop2Data.id)){

			presentBoxGO.GetComponent<PresentBoxController>().OpenPresentBox(()=>{
				UserData.Farm_SetOpenedShop2PresentBox(realShop2Data.id, true);
				imageTF.gameObject.SetActive(true);
			}, false);

			return;
		}

		JumpAnimation();
	}

	void JumpAnimation(){

		// Clears pending tasks so that repeated clicks restart the jump instead of stacking
		// animations.
		TaskAllClear();

		// The SmallJump child gets a 12-unit and then a 2-unit hop, and BigJump gets 18 and then
		// 2, keeping each child's z.
		Transform small = imageTF.Find("SmallJump");
		Transform big = imageTF.Find("BigJump");
		AddAnimationTask("SmallJump" ,0.3f , 0f, 0f, 0f ,12f , com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump ,()=>{} ,()=>{} , (float r)=>{
			small.localPosition = new Vector3(0, r, small.localPosition.z);
		} , ()=>{});
		
		AddAnimationTask("SmallJump" ,0.15f , 0f, 0f, 0f ,2f , com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump ,()=>{} ,()=>{} , (float r)=>{
			small.localPosition = new Vector3(0, r,  small.localPosition.z);
		} , ()=>{});
		
		AddAnimationTask("BigJump" ,0.4f , 0f, 0f, 0f ,18f , com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump ,()=>{} ,()=>{} , (float r)=>{
			big.localPosition = new Vector3(0, r,big.localPosition.z);
		} , ()=>{});
		
		AddAnimationTask("BigJump" ,0.15f , 0f, 0f, 0f ,2f , com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump ,()=>{} ,()=>{} , (float r)=>{
			big.localPosition = new Vector3(0, r,big.localPosition.z);
		} , ()=>{});
		
	}

	void SetImage(){
		
		if(!UserData.Farm_IsOpenedShop2PresentBox(realShop2Data.id)){
			
			presentBoxGO.transform.localPosition = realShop2Data.presentBoxPosition;
			presentBoxGO.GetComponent<PresentBoxController>().ViewPresentBox();

			imageGO.SetActive(false);
			
		}else{
			presentBoxGO.SetActive(false);
			imageGO.SetActive(true);
		}
		
	}

	IEnumerator PositionActive(){
		
		while(true){


			Vector2 cameraPosition = new Vector2(
				- Layout_Farm.scrollTF.localPosition.x / Layout_Farm.sizerTF.localScale.x,
				- Layout_Farm.scrollTF.localPosition.y / Layout_Farm.sizerTF.localScale.y);
			
			
			// Culling uses the stored field position rather than the transform. Visuals are hidden
			// when the camera is more than 1800 units left of the shop or more than 1500 units
			// above it.
			if((realShop2Data.position.x - 1800 > cameraPosition.x || realShop2Data.position.y + 1500 < cameraPosition.y)){
				imageGO.SetActive(false);
				presentBoxGO.SetActive(false);
				
			}else{
				// On return to view, the opened state decides which of the two visuals comes back.
				if(!UserData.Farm_IsOpenedShop2PresentBox(realShop2Data.id)){
					presentBoxGO.SetActive(true);
				}else{
					imageGO.SetActive(true);
				}
			}
			
			yield return positionActiveWait;


		}
	}
}
