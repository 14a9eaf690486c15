/*
 * Grants tap gold using the same formula as BalloonCatController.OnClick, but places the coins
 * relative to the parent object.
 */
using UnityEngine;

public class BalloonCatController2 : MonoBehaviour
{
	public GameObject GO;						// 自分自身の情報
	public Transform TF;						// 自分への参照
	public BalloonCatSetting.RealBalloonCatData realBalloonCatData;		// 猫の種類
    private GameObject parent;
	public static bool clickOff = false;

	// 初期化時の処理群
	private void Start()
	{
		// 変数など
		GO = this.gameObject;
		TF = this.transform;
		parent = TF.parent.gameObject;
		realBalloonCatData = BalloonCatSetting.GetRealBalloonCatData("balloonCat");
	}

	private Vector3 screenPosition;
	private long getGold_temp;

	// 猫をクリックしたときの処理
	public void OnClick()
	{
		// ゴールドの加算
		screenPosition = FarmManager.GetScreenPosition(parent.transform.localPosition.x - 60, parent.transform.localPosition.y + (TF.localPosition.y-220) + 120);
		getGold_temp = (long)(Layout_Farm.farmLevelSetting.walkCatTapGoldBase * realBalloonCatData.getGoldMagnification);
		
		// ゴールドを正式に加算
		UserData.UpGoldCount(getGold_temp);
		UserData.UpGoldLogCount("BalloonCat", getGold_temp);
		
		// コインの表示
		Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId(realBalloonCatData.flyingCoinCount, getGold_temp, screenPosition, false);

	}	// END OF : OnClick
}
