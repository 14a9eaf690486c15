using UnityEngine;

/// <summary>
/// Balloon over a growing plant or tree that shows the time left until it is ripe. It stays for
/// viewSecond after a tap, or until the time is up, then hides itself.
/// </summary>
public class RestTimeController : MonoBehaviour {

	private const float viewSecond = 2f;

	private UILabel label;
	private int finishTime;
	private float viewWait;

	/// <summary>
	/// A property, so it works before the balloon (hidden in the scene) has ever been awake.
	/// </summary>
	public GameObject GO { get { return gameObject; } }

	/// <summary>
	/// targetId names the plant (or "ParkTree") that asks; the view is the same for each.
	/// </summary>
	public void SetFinishTimeAndView(int setFinishTime, string targetId) {
		if (label == null) label = transform.Find("Label").GetComponent<UILabel>();
		finishTime = setFinishTime;
		viewWait = viewSecond;
		SetLabel();
		GO.SetActive(true);
	}

	public void Update() {
		viewWait -= Time.deltaTime;
		if (viewWait <= 0f || finishTime <= com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime()) {
			GO.SetActive(false);
			return;
		}
		SetLabel();
	}

	/// <summary>
	/// Example: 3725 seconds left shows 1:02:05, 125 seconds shows 2:05.
	/// </summary>
	private void SetLabel() {
		int rest = Mathf.Max(0, finishTime - com.dornetro.unityLibraries.L2.LGS.Time.GetUnixTime());
		label.text = rest >= 3600 ? string.Format("{0}:{1:00}:{2:00}", rest / 3600, rest % 3600 / 60, rest % 60) : string.Format("{0}:{1:00}", rest / 60, rest % 60);
	}
}
