using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// One giant mushroom farm (1 mushroom, 2 bamboo shoot, 3 celeb mushroom) bought in the farm
/// shop. Its places are the children of "Mashrooms", place N being child N-1. Every
/// growCycleSecond one mushroom, drawn by BigMashroomSetting.LotBigMashroom, grows on an empty
/// place, also for the time the farm was not shown; a tap harvests it.
/// </summary>
public class BigMashroomManager : MonoBehaviour {

	private const int growCycleSecond = 600;
	private const float growCheckCycle = 5f;

	public bool isEnable;

	private int number;
	private Transform placesTF;
	private SpriteManager spriteManager;

	public void Initialize(int setNumber) {
		number = setNumber;
		isEnable = UserData.Farm_IsBigMashroomEnable(number);
		gameObject.SetActive(isEnable);
		CancelInvoke("GrowCheck");
		if (!isEnable) return;

		placesTF = transform.Find("Mashrooms");
		spriteManager = (Resources.Load("Scenes/FarmScene/Image/BigMashroom/BigMushroomSprite_1_Prefab") as GameObject).GetComponent<SpriteManager>();
		for (int i = 0; i < placesTF.childCount; i++) {
			int place = i + 1;
			placesTF.GetChild(i).GetComponent<ClickTargetController>().onClickAction = () => Harvest(place);
		}
		if (UserData.Farm_GetBigMashroomGrowStartTime(number) == 0) UserData.Farm_SetBigMashroomGrowStartTime(number, LGS.Time.GetUnixTime());
		GrowCheck();
		InvokeRepeating("GrowCheck", growCheckCycle, growCheckCycle);
	}

	/// <summary>
	/// Example: 25 minutes after the last growth two mushrooms grow and the clock moves on 20
	/// minutes. With every place taken the clock restarts now.
	/// </summary>
	private void GrowCheck() {
		int now = LGS.Time.GetUnixTime();
		int growCount = (now - UserData.Farm_GetBigMashroomGrowStartTime(number)) / growCycleSecond;
		for (int place = 1; place <= placesTF.childCount && growCount > 0; place++) {
			if (UserData.Farm_GetGrownBigMashroom(number, place) != 0) continue;
			UserData.Farm_SetGrownBigMashroom(number, place, BigMashroomSetting.LotBigMashroom(number));
			UserData.Farm_SetBigMashroomGrowStartTime(number, UserData.Farm_GetBigMashroomGrowStartTime(number) + growCycleSecond);
			growCount--;
		}
		if (growCount > 0) UserData.Farm_SetBigMashroomGrowStartTime(number, now);
		for (int place = 1; place <= placesTF.childCount; place++) {
			ViewPlace(place);
		}
	}

	private void ViewPlace(int place) {
		GameObject placeGO = placesTF.GetChild(place - 1).gameObject;
		int mashroomId = UserData.Farm_GetGrownBigMashroom(number, place);
		placeGO.SetActive(mashroomId != 0);
		if (mashroomId == 0) return;
		placeGO.GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite(BigMashroomSetting.GetRealBigMashroomData(mashroomId).imageFileName);
	}

	/// <summary>
	/// Pays getGoldMagnification times the farm level's bigMashroomBase.
	/// </summary>
	private void Harvest(int place) {
		int mashroomId = UserData.Farm_GetGrownBigMashroom(number, place);
		if (mashroomId == 0) return;
		BigMashroomSetting.BigMashroomSettingBase realData = BigMashroomSetting.GetRealBigMashroomData(mashroomId);
		long getGold = (long)(realData.getGoldMagnification * Layout_Farm.farmLevelSetting.bigMashroomBase);
		Transform placeTF = placesTF.GetChild(place - 1);
		UserData.Farm_SetGrownBigMashroom(number, place, 0);
		UserData.UpGoldCount(getGold);
		UserData.UpGoldLogCount("BigMushroom", getGold);
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realData.flyingCoinCount, getGold,
			FarmManager.GetScreenPosition(transform.localPosition.x + placeTF.localPosition.x, transform.localPosition.y + placeTF.localPosition.y), false, "coin");
		Sound.PlaySEAutoChannel(Asset.Load("SE_PlantHarvest2", typeof(AudioClip)) as AudioClip, 1f);
		ViewPlace(place);
	}
}
