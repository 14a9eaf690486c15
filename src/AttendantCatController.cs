using UnityEngine;

/// <summary>
/// Station attendant cat (Scroll/Sizer/Attendant/A and B). It stands on the platform only while
/// the train stays at the station; TrainController shows and hides it.
/// </summary>
public class AttendantCatController : MonoBehaviour {

	public void SetStay(bool stayFlag) {
		gameObject.SetActive(stayFlag);
	}
}
