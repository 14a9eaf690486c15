/*
 * Shows a level-up bonus window for a gold or medal prize. SetWindow instantiates the prefab under
 * the layout root, whose Awake caches the transforms, and then calls SetStart to fill in the prize
 * and set the tap handler. Update spins the flash and counts down a one-second guard that ignores
 * early taps.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class FarmLevelUpBonusSpriteController : MonoBehaviour {
	/// <summary>
	/// This is static, so each window's Awake overwrites it for every instance; the local TF in
	/// SetWindow hides it there.
	/// </summary>
	static Transform TF;
	Transform FlashTF;
	System.Action disableAction;
	float antiClickWait;

	public static void SetWindow(Prize.PrizeSettingBase prize, System.Action setDisableAction) {

		GameObject GO = Instantiate(Resources.Load("Scenes/FarmScene/FarmLevelUpBonus/FarmLevelUpBonus")) as GameObject;

		Transform TF = GO.transform;
		TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localScale = new Vector3(1, 1, 1);
		TF.localPosition = new Vector3(0,0,0);

		GO.GetComponent<FarmLevelUpBonusSpriteController>().SetStart(prize, setDisableAction);
	}
	public void Awake() {
		TF = transform;
		FlashTF = TF.Find("Flash");
	}
	public void Update() {
		antiClickWait -= Time.deltaTime;
		FlashTF.Rotate(0, 0, -30 * Time.deltaTime);
	}
	public void SetStart(Prize.PrizeSettingBase prize, System.Action setDisableAction) {
		disableAction = setDisableAction;
		antiClickWait = 1f;
		// Taps in the first second after SetStart are dropped, because Update has not yet brought
		// antiClickWait down to zero.
		TF.Find("Alpha").GetComponent<ClickTargetController>().onClickAction = () => {
			if(antiClickWait > 0) {
				return;
			}
			L2.Sound.PlaySEAutoChannel((L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1f);
			disableAction();
			Destroy(gameObject);
		};
		// Prize types other than gold and medal leave both panels as the prefab set them;
		// int.Parse throws FormatException on a non-numeric value.
		switch (prize.type) {
			case "gold":
				TF.Find("Gold").gameObject.SetActive(true);
				TF.Find("Medal").gameObject.SetActive(false);
				TF.Find("Gold/GetGold").GetComponent<ImageNumber2>().SetNumber(int.Parse(prize.value));
				break;
			case "medal":
				TF.Find("Gold").gameObject.SetActive(false);
				TF.Find("Medal").gameObject.SetActive(true);
				TF.Find("Medal/GetMedal").GetComponent<ImageNumber2>().SetNumber(int.Parse(prize.value));
				break;
		}
		
	}

}
