/*
 * Shows a campaign detail screen with stats for two fixed characters, and sends both of its
 * buttons back to the shop layout. Each time it becomes active, it hides the header and bottom
 * buttons, plays the farm music and fills each status block from GetRealGirlData.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using JsonObject = JsonFx.Json.Json.JsonObject;
using JsonArray = JsonFx.Json.Json.JsonArray;

public class Layout_CampaignDetail : L2_LayoutController
{
	public override void Initialize ()
	{	
		ClickEvent.SetOnClickEvent( Find("Scroll/CampaignDetail_ButtonBack"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
	
		ClickEvent.SetOnClickEvent( Find("Scroll/CampaignDetail_ButtonBuyDia"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout("Layout_BuyDia");
		}, UIButtonMessage.Trigger.OnClick);
	}
	
	public override void OnActiveLayout ()
	{
		// Hides the shared header and bottom bar, which Layout_BuyDia turns back on when it
		// becomes active.
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);
		
		Sound.PlayBGM_Farm();
		
		// Both characters are read with the same arguments, so the two blocks can be compared
		// directly.
		GirlSetting.RealGirlData rGirlData = GirlSetting.GetRealGirlData("TrainidolSakura", 0, 1, false, false);
		FindUILabel("Scroll/Status1/Attack").text = "" + rGirlData.attackPerSecond;
		// Integer division turns seconds into whole minutes, so 5400 seconds shows 90.
		FindUILabel("Scroll/Status1/Absence").text = (rGirlData.absenceTimeSecond / 60) + "分";
		// The item label shows dropItemRank, the same value used for the item rank sprite.
		FindUILabel("Scroll/Status1/Item").text = "" + rGirlData.dropItemRank;
		FindUISprite("Scroll/Status1/Attack_Rank").spriteName = "PowerUp_ListRank_" + rGirlData.attackPerSecondRank;
		FindUISprite("Scroll/Status1/Absence_Rank").spriteName = "PowerUp_ListRank_" + rGirlData.absenceTimeRank;
		FindUISprite("Scroll/Status1/Item_Rank").spriteName = "PowerUp_ListRank_" + rGirlData.dropItemRank;
		// Sets the image-based number to the same minute value as the text label.
		Find("Scroll/Status1/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(rGirlData.absenceTimeSecond / 60);
		
		GirlSetting.RealGirlData kGirlData = GirlSetting.GetRealGirlData("TrainidolKyouka", 0, 1, false, false);
		FindUILabel("Scroll/Status2/Attack").text = "" + kGirlData.attackPerSecond;
		FindUILabel("Scroll/Status2/Absence").text = (kGirlData.absenceTimeSecond / 60) + "分";
		FindUILabel("Scroll/Status2/Item").text = "" + kGirlData.dropItemRank;
		FindUISprite("Scroll/Status2/Attack_Rank").spriteName = "PowerUp_ListRank_" + kGirlData.attackPerSecondRank;
		FindUISprite("Scroll/Status2/Absence_Rank").spriteName = "PowerUp_ListRank_" + kGirlData.absenceTimeRank;
		FindUISprite("Scroll/Status2/Item_Rank").spriteName = "PowerUp_ListRank_" + kGirlData.dropItemRank;
		Find("Scroll/Status2/AbsenceNumber").GetComponent<ImageNumber2>().SetNumber(kGirlData.absenceTimeSecond / 60);
	}
	
	public override void Loop ()
	{
		
	}
}
