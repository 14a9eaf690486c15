using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Result of the last raid boss, shown once when the boss has changed: the player's former team,
/// whether it won, the ranking place and the prizes sent to the present box. Closing it leads to
/// the new team announcement.
/// </summary>
public class Popup_RaidBossResult : MonoBehaviour {
	/// <summary>
	/// True while the popup is shown; the farm holds its own popups back meanwhile.
	/// </summary>
	public static bool isEnable = false;

	public void OpenPopup(){
		isEnable = true;
		Transform TF = transform;
		TF.localPosition = new Vector3(0, 0, 0);
		TF.localScale = new Vector3(1, 1, 1);

		TF.Find("Alpha/Contents/Team").GetComponent<UISprite>().spriteName = "ImageTeam_" + RaidBoss.beforSelfTeamId;
		TF.Find("Alpha/Contents/Result").GetComponent<UILabel>().text = RaidBoss.isTeamWin ? "勝利！" : "敗北…";
		TF.Find("Alpha/Contents/Rank").GetComponent<UILabel>().text = (RaidBoss.getRankingPrizeRank > 0) ? RaidBoss.getRankingPrizeRank + "位" : "ランク外";

		string prizeText = string.Empty;
		foreach(Prize.PrizeSettingBase prize in RaidBoss.getWinPrize){
			prizeText += Prize.GetPrizeName(prize) + "\n";
		}
		foreach(Prize.PrizeSettingBase prize in RaidBoss.getRankingPrize){
			prizeText += Prize.GetPrizeName(prize) + "\n";
		}
		TF.Find("Alpha/Contents/Prize").GetComponent<UILabel>().text = prizeText;

		ClickEvent.SetOnClickEvent(TF.Find("Alpha/Contents/Button_OK").gameObject, () => {
			Destroy(gameObject);
			L2_LayoutController.GetLayout("Layout_RaidBoss2TeamEffect").SetEnable();
		});
		gameObject.SetActive(true);
	}

	void OnDestroy(){
		isEnable = false;
	}
}
