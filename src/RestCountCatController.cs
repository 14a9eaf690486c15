using UnityEngine;

/// <summary>
/// The cat in front of the main shop holding a board with the food left on the shelves (the sum
/// of shelf 1 to 6 stock), refreshed twice a second.
/// </summary>
public class RestCountCatController : MonoBehaviour {

	private const float updateCycle = 0.5f;

	private UILabel countLabel;
	private float updateWait;

	public void Initialize() {
		countLabel = transform.Find("Label").GetComponent<UILabel>();
		updateWait = 0f;
		UpdateCount();
	}

	public void Update() {
		if (countLabel == null) return;
		updateWait -= Time.deltaTime;
		if (updateWait > 0f) return;
		UpdateCount();
	}

	private void UpdateCount() {
		updateWait = updateCycle;
		int restCount = 0;
		for (int i = 1; i <= 6; i++) {
			restCount += UserData.Farm_GetMainShopShelfStockCount(i);
		}
		countLabel.text = string.Format("{0:#,0}", restCount);
	}
}
