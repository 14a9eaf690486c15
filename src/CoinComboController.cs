using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combo counter where the flying coins land (FrontUI/CoinCombo). Each landed coin adds one
/// to the combo; the combo ends when no coin lands for comboKeepSecond. A coin group's gold is
/// added to the shown total when its first coin lands, and once every pending group has landed
/// the header shows the new gold again.
/// </summary>
public class CoinComboController : MonoBehaviour {

	private const float comboKeepSecond = 1f;

	/// <summary>
	/// Gold of each coin group still in the air, by coin group id.
	/// </summary>
	private static Dictionary<int, long> coinGroupGold = new Dictionary<int, long>();

	private GameObject comboGO;
	private UILabel countLabel;
	private UILabel goldLabel;
	private int comboCount;
	private long comboGold;
	private float comboWait;

	public static void AddCoinGroup(int coinGroupId, long getGold) {
		coinGroupGold[coinGroupId] = getGold;
	}

	public void Initialize() {
		comboGO = transform.Find("Combo").gameObject;
		countLabel = transform.Find("Combo/Count").GetComponent<UILabel>();
		goldLabel = transform.Find("Combo/Gold").GetComponent<UILabel>();
		coinGroupGold.Clear();
		comboCount = 0;
		comboGold = 0;
		comboGO.SetActive(false);
	}

	/// <summary>
	/// Group 0 (coins of no group) only counts toward the combo.
	/// </summary>
	public void ArrivalFlyingCoin(int coinGroupId) {
		comboCount++;
		comboWait = comboKeepSecond;
		if (coinGroupGold.ContainsKey(coinGroupId)) {
			comboGold += coinGroupGold[coinGroupId];
			coinGroupGold.Remove(coinGroupId);
			if (coinGroupGold.Count == 0) GlobalLayoutController.antiUpdateHeaderData = false;
		}
		countLabel.text = comboCount + " COMBO";
		goldLabel.text = "+" + string.Format("{0:#,0}", comboGold);
		comboGO.SetActive(true);
	}

	public void Update() {
		if (comboCount == 0) return;
		comboWait -= Time.deltaTime;
		if (comboWait > 0f) return;
		comboCount = 0;
		comboGold = 0;
		comboGO.SetActive(false);
	}
}
