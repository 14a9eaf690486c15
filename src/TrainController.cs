using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// The train that visits the station. It comes 300 s after it last left (FarmManager checks),
/// stays at the station until tapped, pays the stations' gold and food, then leaves.
/// The scene places the train at its stop; it comes in from the right and leaves to the left.
/// </summary>
public class TrainController : MonoBehaviour {

	public enum MoveStatus {
		Stop,	//いない
		Come,	//到着中
		Stay,	//停車中 タップ待ち
		Leave,	//発車中
	}

	/// <summary>
	/// Set by Layout_Farm during Initialize, before the train itself is initialized.
	/// </summary>
	public static AttendantCatController[] attendantCatController = new AttendantCatController[2];

	private const float runDistance = 3000f;
	private const float runTime = 6f;
	private const float smokeCycle = 0.4f;

	public MoveStatus moveStatus;
	/// <summary>
	/// False while the train runs over the crossing, so walking cats turn back before the rail.
	/// </summary>
	public bool isWalkCatCrossing = true;

	private Animator animator = new Animator();
	private Transform TF;
	private GameObject imageGO;
	private GameObject smokeBaseGO;
	private Vector3 stopPosition;
	private float smokeWait;

	public void Initialize() {
		TF = transform;
		stopPosition = TF.localPosition;
		imageGO = TF.Find("Image").gameObject;
		smokeBaseGO = TF.Find("Smoke").gameObject;
		smokeBaseGO.SetActive(false);
		TF.Find("ClickTarget").GetComponent<ClickTargetController>().onClickAction = () => OnClickTrain();
		animator.AllClear();
		SetStop();
	}

	public void Update() {
		animator.Update(Time.time);
		if (moveStatus != MoveStatus.Come && moveStatus != MoveStatus.Leave) return;
		smokeWait -= Time.deltaTime;
		if (smokeWait > 0f) return;
		smokeWait = smokeCycle;
		GameObject smoke = Instantiate(smokeBaseGO) as GameObject;
		smoke.transform.parent = TF.parent;
		smoke.transform.localScale = smokeBaseGO.transform.localScale;
		smoke.transform.localPosition = TF.localPosition + smokeBaseGO.transform.localPosition;
		smoke.GetComponent<TrainSmokeAnimation>().SmokeStart();
	}

	/// <summary>
	/// 到着 from off screen.
	/// </summary>
	public void TrainCome() {
		Run(stopPosition.x + runDistance, runTime);
	}

	/// <summary>
	/// 到着 from half way, when the train was already due while the farm was not shown.
	/// </summary>
	public void TrainComeHalfStart() {
		Run(stopPosition.x + runDistance / 2f, runTime / 2f);
	}

	/// <summary>
	/// The train was left at the station: it stands there again at once.
	/// </summary>
	public void TrainInField() {
		animator.AllClear();
		TF.localPosition = stopPosition;
		imageGO.SetActive(true);
		Arrival();
	}

	private void Run(float startX, float time) {
		animator.AllClear();
		moveStatus = MoveStatus.Come;
		isWalkCatCrossing = false;
		UserData.Farm_SetTrainInField(true);
		imageGO.SetActive(true);
		animator.Add("TrainCome", time, 0f, startX, stopPosition.x, Animator.Animation.QuadraticOut, null, null, (r) => {
			TF.localPosition = new Vector3(r, stopPosition.y, stopPosition.z);
		}, () => Arrival());
	}

	private void Arrival() {
		moveStatus = MoveStatus.Stay;
		isWalkCatCrossing = true;
		foreach (AttendantCatController cat in attendantCatController) {
			if (cat != null) cat.SetStay(true);
		}
	}

	private void OnClickTrain() {
		if (moveStatus != MoveStatus.Stay) return;

		long getGold = Property.TrainGetGold();
		UserData.UpGoldCount(getGold);
		UserData.UpGoldLogCount("Train", getGold);
		foreach (KeyValuePair<int, int> item in Property.TrainGetItem()) {
			UserData.UpFoodItemCount(item.Key, item.Value);
		}
		Vector3 screenPosition = FarmManager.GetScreenPosition(TF.localPosition.x, TF.localPosition.y);
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(FarmSetting.trainFlyingCoinCount[Mathf.Max(1, UserData.Farm_GetTrainLevel())], getGold, screenPosition, false, "coin");

		foreach (AttendantCatController cat in attendantCatController) {
			if (cat != null) cat.SetStay(false);
		}
		moveStatus = MoveStatus.Leave;
		isWalkCatCrossing = false;
		animator.Add("TrainLeave", runTime, 0f, stopPosition.x, stopPosition.x - runDistance, Animator.Animation.QuadraticIn, null, null, (r) => {
			TF.localPosition = new Vector3(r, stopPosition.y, stopPosition.z);
		}, () => {
			UserData.Farm_SetTrainInField(false);
			UserData.Farm_SetTrainRestartTime(LGS.Time.GetUnixTime());
			SetStop();
		});
	}

	private void SetStop() {
		moveStatus = MoveStatus.Stop;
		isWalkCatCrossing = true;
		TF.localPosition = stopPosition;
		imageGO.SetActive(false);
		foreach (AttendantCatController cat in attendantCatController) {
			if (cat != null) cat.SetStay(false);
		}
	}
}
