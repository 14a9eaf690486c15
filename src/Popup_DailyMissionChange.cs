/*
 * Opens a popup that lists the current daily missions and their prizes, one numbered slot for each
 * entry of DailyMission.missionDetail. It records DailyMission.missionDate as the playing date and
 * closes when OK is tapped.
 */
using UnityEngine;
using System.Collections.Generic; //Dictionary用
using System; 					  //Action用
using com.dornetro.unityLibraries.L2;

public class Popup_DailyMissionChange : MonoBehaviour
{
	//タスクリストを変更したときにポップアップをみたかどうか判定に使用
	public static bool isEnable = false;
	private static GameObject GO;
	private static Transform TF;
	private static int countMission = 1;
    /// <summary>
    /// ポップアップを開きます
    /// </summary>
    public static void OpenPopup()
    {
		isEnable = true;
    	GO = Instantiate(Resources.Load("Scenes/FarmScene/DailyMission/Popup_DailyMissionChange", typeof(GameObject))) as GameObject;
		GO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		GO.transform.localScale = new Vector3(1f, 1f, 1);
    	TF = GO.transform;

		// Reset on every open, so the n-th mission fills Title_n, PrizeCount_n and Icon_n; with
		// more missions than slots, Find returns null and the access throws.
		countMission = 1;
		foreach(KeyValuePair<string, DailyMission.MissionDetail> item in DailyMission.missionDetail){
			// The ● marker becomes the count with thousands separators, e.g. 1500 gives "1,500".
			TF.Find("Contents/Title_" + countMission).GetComponent<UILabel>().text = item.Value.text.Replace("●" , "" + (string.Format("{0:#,0}",item.Value.count)));
			TF.Find("Contents/PrizeCount_" + countMission).GetComponent<UILabel>().text = "x " + (string.Format("{0:#,0}",int.Parse(item.Value.prizeValue)));
			// Any other prize type keeps the prefab's icon.
			if(item.Value.prizeType == "medal") {
				TF.Find("Contents/Icon_" + countMission).GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Medal";
			} else if(item.Value.prizeType == "gold") {
				TF.Find("Contents/Icon_" + countMission).GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Gold";
			} else if(item.Value.prizeType == "gentlemanStone") {
				TF.Find("Contents/Icon_" + countMission).GetComponent<UISprite>().spriteName = "PresentBox_ListIcon_Dia";
			}
			countMission++;
		}
		//ボタンのアクションをセットする
		Transform applyButton = GO.transform.Find("Contents/ButtonOK");
		ClickEvent.SetOnClickEvent(applyButton, () => {
			// Clearing isEnable here marks the changed list as seen.
			isEnable = false;
			Destroy(GO);
			GO = null;
		});
		//プレイ中のミッションの日付を更新
        UserData.SetPlayingDailyMissionDate(DailyMission.missionDate);

		GO.SetActive(true);
    }
}
