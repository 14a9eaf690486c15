/*
 * Creates a controller for each level-2 shop with a nonzero level, then adjusts the ground
 * decorations. The weapon, protector and item shops control one tree and fence pair, and the smith
 * and magic shops control another.
 */
using com.dornetro.unityLibraries.L2;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class ShopVer2Manager : com.dornetro.unityLibraries.L2_MonoBehaviour {

	/// <summary>
	/// Maps each built shop's setting key to its controller.
	/// </summary>
	static Dictionary<string, ShopVer2Controller> shopController;
	
	public void Initialize () {

		StartCoroutine(InitializeCoroutine());
	}

	IEnumerator InitializeCoroutine(){

		// Setup starts 1 s after Initialize, and each shop after the first waits another 0.1 s,
		// spreading the work over several frames.
		yield return new WaitForSeconds(1f);
		
		GameObject baseGO = transform.Find("Shop2Base").gameObject;
		Transform parentTF = transform.Find("Shop2Parent");
		
		// The template is hidden before cloning, so every clone starts inactive until its
		// controller's Initialize activates it.
		baseGO.SetActive(false);
		
		shopController = new Dictionary<string, ShopVer2Controller>();
		
		Dictionary<string , ShopVer2Setting.ShopVer2SettingBase> shop2 = ShopVer2Setting.GetSettingList();
		
		foreach(KeyValuePair<string, ShopVer2Setting.ShopVer2SettingBase> KV in shop2){
			
			ShopVer2Setting.RealShopVer2Data realShop2Data = ShopVer2Setting.GetRealData(KV.Key);
			
			//今現在の店レベルが0ならなにもしない
			if(realShop2Data.level == 0){
				continue;
			}
			
			GameObject newGO = Instantiate(baseGO) as GameObject;
			newGO.name = KV.Key;

			newGO.transform.parent = parentTF;
			newGO.transform.localScale = new Vector3(1f, 1f, 1f);
			shopController[KV.Key] = newGO.GetComponent<ShopVer2Controller>();
			
			shopController[KV.Key].Initialize(realShop2Data);

			yield return new WaitForSeconds(0.1f);
		}
		
		// If any of these three shops is level 1 or higher, tree 12/2 is hidden and fence 1 is
		// shown. Otherwise fence 1 stays hidden.
		if(UserData.Farm_GetShop2Level("WeaponShop") >= 1 ||
		   UserData.Farm_GetShop2Level("ProtectorShop") >= 1 ||
		   UserData.Farm_GetShop2Level("ItemShop") >= 1)
		{
			transform.parent.Find("Ground/Tree/12/2").gameObject.SetActive(false);
			transform.parent.Find("Ground/SouthSaku/1").gameObject.SetActive(true);

		}else{
			transform.parent.Find("Ground/SouthSaku/1").gameObject.SetActive(false);  
		}
		
		// The same rule is applied with the smith and magic shops, tree 12/3 and fence 2.
		if(UserData.Farm_GetShop2Level("SmithShop") >= 1 ||
		   UserData.Farm_GetShop2Level("MagicShop") >= 1)
		{
			transform.parent.Find("Ground/Tree/12/3").gameObject.SetActive(false);
			transform.parent.Find("Ground/SouthSaku/2").gameObject.SetActive(true);
		}else{
			transform.parent.Find("Ground/SouthSaku/2").gameObject.SetActive(false);
		}

	}
}
