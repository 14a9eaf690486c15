using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// A middle-size soil (1 to 12) that grows the big plant seed planted on it in Layout_BigPlantSeed.
/// The soil's object is named "&lt;anything&gt;_&lt;soil number&gt;" and registers itself with FarmManager.
/// The plant bears fruit every growFinishTime seconds until deadTimeSecond after planting, then
/// withers and the soil is empty again. A tap on ripe fruit harvests it; before that it shows
/// the time left; on an empty soil it opens Layout_BigPlantSeed.
/// </summary>
public class BigPlantController : MonoBehaviour {

	protected int soilNumber;
	private FarmSetting.BigPlantSettingBase realData;
	private string seedId;
	private GameObject imageGO;
	private SpriteRenderer imageSprite;
	private RestTimeController restTimeController;
	private Sprite[] sprites;
	private int growStatus;

	public void Awake() {
		soilNumber = int.Parse(name.Substring(name.LastIndexOf('_') + 1));
		Register();
	}

	protected virtual void Register() { FarmManager.SetBigPlantContoller(soilNumber, this); }
	protected virtual string GetSeedId() { return UserData.Farm_GetMiddleSoilSeedId(soilNumber); }
	protected virtual void ClearSeed() { UserData.Farm_SetMiddleSoilSeedId(soilNumber, string.Empty); }
	protected virtual int GetSetTime() { return UserData.Farm_GetMiddleSoilSetTime(soilNumber); }
	protected virtual int GetGrowStartTime() { return UserData.Farm_GetMiddleSoilGrowStartTime(soilNumber); }
	protected virtual void SetGrowStartTime(int unixTime) { UserData.Farm_SetMiddleSoilGrowStartTime(soilNumber, unixTime); }

	public void Initialize() {
		imageGO = transform.Find("Image").gameObject;
		imageSprite = imageGO.GetComponent<SpriteRenderer>();
		restTimeController = transform.Find("RestTime").GetComponent<RestTimeController>();
		transform.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = () => OnClickPlant();
	}

	public void Reset() {
		seedId = GetSeedId();
		growStatus = -1;
		if (seedId == string.Empty) {
			realData = null;
			imageGO.SetActive(false);
			return;
		}
		realData = FarmSetting.bigPlantSettings[seedId];
		sprites = Asset.LoadAllSprite(seedId);
		GrowUp();
	}

	public void Update() {
		if (realData != null) GrowUp();
	}

	private bool IsRipe() {
		return LGS.Time.GetUnixTime() - GetGrowStartTime() >= realData.growFinishTime;
	}

	/// <summary>
	/// Stages 1 to growCount: the last one only when ripe. Example with growCount 3 and 60 s:
	/// stage 1 for the first 30 s, 2 until 60 s, then 3.
	/// </summary>
	private void GrowUp() {
		int now = LGS.Time.GetUnixTime();
		if (now >= GetSetTime() + realData.deadTimeSecond && !IsRipe()) {
			ClearSeed();
			Reset();
			return;
		}
		int status = IsRipe() ? realData.growCount : 1 + (int)((now - GetGrowStartTime()) / realData.growFinishTime * (realData.growCount - 1));
		if (status == growStatus) return;
		growStatus = status;
		imageSprite.sprite = System.Array.Find(sprites, sprite => sprite.name.Equals(seedId + "_" + status));
		imageGO.SetActive(true);
	}

	private void OnClickPlant() {
		if (realData == null) {
			// An empty soil opens the seed list, which plants in the first free soil.
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			Control.ChangeScene("FarmUIScene", "Layout_BigPlantSeed");
			return;
		}
		if (!IsRipe()) {
			restTimeController.SetFinishTimeAndView(GetGrowStartTime() + (int)realData.growFinishTime, seedId);
			return;
		}
		long getGold = (long)(realData.getGoldMagnification * Layout_Farm.farmLevelSetting.bigPlantGoldBase);
		UserData.UpGoldCount(getGold);
		UserData.UpGoldLogCount("Plant", getGold);
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realData.flyingCoinCount, getGold,
			FarmManager.GetScreenPosition(transform.localPosition.x, transform.localPosition.y), false, "coin");
		Sound.PlaySEAutoChannel(Asset.Load("SE_PlantHarvest2", typeof(AudioClip)) as AudioClip, 1f);
		SetGrowStartTime(LGS.Time.GetUnixTime());
		GrowUp();
	}
}
