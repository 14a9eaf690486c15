/*
 * Keeps a static handle to one scene icon that starts hidden. SetIcon shows it with a badge
 * counting daily missions whose result count has reached the goal but whose prize is not yet
 * taken. If no missions are loaded, the icon stays as it was.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L3;

public class DailyMissyionIconController : MonoBehaviour {
	private static GameObject GO;
	private static Transform TF;
	// Use this for initialization
	void Awake () {
		GO = gameObject;
		GO.SetActive(false);
		TF = transform;
	
	}

	void OnDestroy(){
		GO = null;
	}
	
	public static void SetIcon(){
		if(GO == null){
			return;
		}
		if(DailyMission.missionDetail == null){
			return;
		}
		var cnt = 0;
		foreach (var item in DailyMission.missionDetail) {
			if(DailyMission.missionResult[item.Key].isPrizeGet){
				continue;
			}
			// A mission counts only once its result count has met or passed its goal. For example,
			// goal 5 with result 5 and no prize taken adds one.
			if(DailyMission.missionResult[item.Key].count >= item.Value.count){
				cnt++;
			}
		}
		if(cnt > 0){
			TF.Find("PresentBox_NumberBase").gameObject.SetActive(true);
			TF.Find("PresentBox_NumberBase/Label").GetComponent<UILabel>().text = "" + cnt;
		}else{
			TF.Find("PresentBox_NumberBase").gameObject.SetActive(false);
		}
		GO.SetActive(true);
	}
}
