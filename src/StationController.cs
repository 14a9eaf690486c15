using UnityEngine;

/// <summary>
/// The station on the farm. Layout_Farm initializes it only when a station is built, with the
/// station image made for the current level.
/// </summary>
public class StationController : MonoBehaviour {

	/// <summary>
	/// 0 while no station is built; FarmManager runs the train only when this is not 0.
	/// </summary>
	public static int stationLevel;

	private Transform imageTF;

	public void Initialize(Transform setImageTF) {
		stationLevel = UserData.Farm_GetStationLevel();
		imageTF = setImageTF;
		imageTF.gameObject.SetActive(true);
	}

	public void OnDestroy() {
		// The next farm scene builds its station again; without one the level stays 0.
		stationLevel = 0;
	}
}
