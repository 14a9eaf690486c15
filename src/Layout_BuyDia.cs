/*
 * Builds the shop screen for buying the in-game currency and the weekly and monthly passes, and
 * wires its buttons, banners, terms popups and support link in Initialize. OnActiveLayout runs
 * each time the screen opens: it opens the terms popup until it has been accepted, swaps the
 * resume handler, and starts a server refresh chain that ends by filling the count and pass
 * labels. Every purchase goes through BuyDia, including the two passes through OpenPassBuyPupup.
 * Its success callback updates local counts, opens a result popup and sends analytics.
 * OnLeaveLayout restores the resume handler that OnActiveLayout saved.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using JsonObject = JsonFx.Json.Json.JsonObject;
using JsonArray = JsonFx.Json.Json.JsonArray;
using Fabric.Answers;

public class Layout_BuyDia : L2_LayoutController
{
	/// <summary>
	/// Reused result popup for the 11800 and 5600 purchases; its image sprite is swapped before
	/// each open.
	/// </summary>
	PopupController campaignGetPopup;
	/// <summary>
	/// Maps a purchase count to the amount that is sent to analytics and logged in JPY, for example
	/// 1180 to 1080. Counts missing from this table are still bought, but they send no payCount
	/// event and no purchase log.
	/// </summary>
	Dictionary<int,int> diaPrice = new Dictionary<int, int>{
		{ 120,120 }, { 1100,1000 }, { 1180,1080 }, { 2000,1800 }, { 3200,2800 }, { 5600,4800 }, { 11800,9800 }, { 480,480 }, { 1400,1400 }
	};
	public override void Initialize ()
	{
		campaignGetPopup = GetLayout("Popup_CampaignGet").GetComponent<PopupController>();
	
		ClickEvent.SetOnClickEvent( Find("Scroll/BigBanner_iOS"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout("Layout_CampaignDetail");
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent( Find("Scroll/BigBanner"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeLayout("Layout_CampaignDetail");
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent( Find("Scroll/Button_Tokutei"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			// Each platform hides the other platform's text, so only one notice body is visible.
			if(platformMode == PlatformMode.iOS){
				GetLayout("Popup_Tokutei").Hide("Alpha/Contents/Text");
			}else{
				GetLayout("Popup_Tokutei").Hide("Alpha/Contents/Text_iOS");
			}
			GetLayout("Popup_Tokutei").GetComponent<PopupController>().OpenPopup();
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Info"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			GetLayout("Popup_iOSSupport").GetComponent<PopupController>().OpenPopup();
		}, UIButtonMessage.Trigger.OnClick);
		
		// Both the regular and the iOS-named 5600 and 11800 buttons call BuyDia with the same
		// count, so they share the bonus and analytics paths.
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_120"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(120);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_1100"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(1100);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_1180"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(1180);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_2000"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(2000);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_3200"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(3200);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_5600"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(5600);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_11800"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(11800);
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_5600iOS"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(5600);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Dia_11800iOS"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			BuyDia(11800);
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Weekly480"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			OpenPassBuyPupup("Weekly");
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent( Find("Scroll/Button/Monthly1400"), () =>
		{
			//PlayLabelSE
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			OpenPassBuyPupup("Monthly");
		}, UIButtonMessage.Trigger.OnClick);
		
		// Sends the player to the present box scene after the bonus popup.
		ClickEvent.SetOnClickEvent (campaignGetPopup.Find ("Alpha/Contents/Button"), () =>
		{	
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			Control.ChangeScene("FarmUIScene","Layout_PresentBox", false);
		} ,UIButtonMessage.Trigger.OnClick);
		//Kiyaku
		ClickEvent.SetOnClickEvent(GetLayout("Popup_Kiyaku").Find("Alpha/Contents/Kiyaku_ButtonDoui"), () =>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			GetLayout("Popup_Kiyaku").GetComponent<PopupController>().ClosePopup();
			// Once stored, OnActiveLayout stops opening the terms popup on later visits.
			RaidPlayerPrefs.SetBool("KiyakuDoui", true);
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GetLayout("Popup_Kiyaku").Find("Alpha/Contents/Kiyaku_ButtonDouiShinai"), () =>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			GetLayout("Popup_Kiyaku").GetComponent<PopupController>().ClosePopup();
			// Declining shows a second popup, and its OK button leaves the shop for the farm
			// scene.
			GetLayout("Popup_Kiyaku2").GetComponent<PopupController>().OpenPopup();
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GetLayout("Popup_Kiyaku2").Find("Alpha/Contents/Kiyaku_ButtonOK"), () =>{
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap",typeof(AudioClip)) as AudioClip, 1.0f );
			GetLayout("Popup_Kiyaku2").GetComponent<PopupController>().ClosePopup();
			Control.ChangeScene("FarmScene","Layout_Farm", false);
		}, UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GetLayout("Popup_iOSSupport").Find("Alpha/Contents/Button"), () =>{
			string baseUrl = "http://support.example/app";
			if(platformMode == PlatformMode.iOS){
				baseUrl = "http://support.example/app_ios";
			}
			// The query string carries the device and user identifiers, the app version and the
			// encoded user name, and it is added after the fixed info page path.
			string param = "?uuid=" + Globals.UUID + "&app_id=" + Globals.GetDornetroAppID() + "&ver=" + dornetroUnityPlugin3.GetAppVersion() + "&user_id=" + UserData.serverUserId + "&user_name=" + UserData.GetEncodedUserName();
			Application.OpenURL(baseUrl + "/info/index.html" + param);
		}, UIButtonMessage.Trigger.OnClick);
		
		MonoPlatFormObject(PlatformMode.Android, Find("Scroll/Button/Dia_1100"));
		MonoPlatFormObject(PlatformMode.iOS, Find("Scroll/Button/Dia_1180"));
		
		// Starts with the non-iOS banner and bonus buttons shown and the iOS variants hidden.
		// OnActiveLayout later picks between BigBanner and BigBanner2 on its own.
		Show("Scroll/BigBanner");
		Show("Scroll/Button/Dia_11800");
		Show("Scroll/Button/Dia_5600");
		Hide("Scroll/BigBanner_iOS");
		Hide("Scroll/Button/Dia_11800iOS");
		Hide("Scroll/Button/Dia_5600iOS");
	}
	
	/// <summary>
	/// Holds the resume handler that was active before this screen, so OnLeaveLayout can put it
	/// back.
	/// </summary>
	System.Action onResumeEvent;
	
	public override void OnActiveLayout ()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);
		
		Sound.PlayBGM_Farm();
		
		//add resume
		onResumeEvent = Control.GetOnApplicationResumeEvent();
				
		Control.SetOnApplicationResumeEvent(() =>{
			Time.timeScale = 1.0f;
		});
		GlobalAction.GameOnResume();
		
		//Kiyaku
		if(!RaidPlayerPrefs.GetBool("KiyakuDoui", false)){
			GetLayout("Popup_Kiyaku").GetComponent<PopupController>().OpenPopup();	
		}
		
		// Random.Range with int arguments excludes the upper bound and returns 0 or 1, so each
		// banner shows with even odds.
		if(Random.Range(0, 2) == 0){
			Hide("Scroll/BigBanner2");
			Show("Scroll/BigBanner");
		}else{
			Show("Scroll/BigBanner2");
			Hide("Scroll/BigBanner");
		}
		Retry();
	}
	
	/// <summary>
	/// Runs three server calls in nested callbacks: retrying pending consumption, then fetching the
	/// currency count, then fetching the pass day counts. The labels are written only after all
	/// three have returned, so they show the refreshed values.
	/// </summary>
	void Retry(){
		//consume check and buys.
		MelvaviaStone.RetryConsumeAndPointUp((string ss) =>{
			//update count
		MelvaviaStone.GetCurrentStoneCount(() =>{
			
			WeeklyPass.DownLoadRestDayCount(() =>{
				AfterRetry();
				SetPassportDay();
			});

		});
			
			
		});
	}
	void AfterRetry(){
		// The format adds thousands separators, so 12345 is shown as 12,345.
		FindUILabel("Scroll/DiaCount").text = string.Format("{0:#,0}",MelvaviaStone.currentStoneCount) + "ダイヤ";
	}
	
	void SetPassportDay(){
		FindUILabel("Scroll/Button/Weekly480/Label").text = "" + WeeklyPass.weeklyPassRestDayCount;
		FindUILabel("Scroll/Button/Monthly1400/Label").text = "" + WeeklyPass.monthlyPassRestDayCount;
	}
	
	public override void Loop ()
	{
	}
	
	public override void OnLeaveLayout ()
	{
		
		// Restores the handler saved in OnActiveLayout.
		Control.SetOnApplicationResumeEvent(onResumeEvent);
	}
	
	void BuyDia(int buyCount){
		// Registers a retry that repeats the same purchase with the same count when the server
		// reports an error.
		GlobalLayoutController.serverErrorRetryAction = () =>{
			BuyDia(buyCount);
		};
		GlobalLayoutController.ViewConnecting();
		MelvaviaStone.BuyStone(buyCount, (string s) =>{
			GlobalLayoutController.HideConnecting();
			//pupup.
			if(buyCount == 11800){
				MelvaviaStone.currentStoneCount += 2100;
				campaignGetPopup.FindUISprite("Alpha/Contents/Image").spriteName = "PopupCampaign_Image_11800";
				campaignGetPopup.OpenPopup();
			}else if(buyCount == 5600){
				MelvaviaStone.currentStoneCount += 1000;
				campaignGetPopup.FindUISprite("Alpha/Contents/Image").spriteName = "PopupCampaign_Image_5600";
				campaignGetPopup.OpenPopup();
			}else if(buyCount == 480 || buyCount == 1400){
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().OpenPopup ();
				if(buyCount == 480){
					WeeklyPass.weeklyPassRestDayCount = 6;
				}else if(buyCount == 1400){
					WeeklyPass.monthlyPassRestDayCount = 27;
				}
				SetPassportDay();
			}
			
			Prize.DownLoadPresentBoxList(() =>{});
	
			//firstBuy
			if(UserData.GetLastPayDate() == 0){
				Analysis.SendActiveUserData("firstPay");			
			}
			//buy
			if(UserData.GetLastPayDate() != com.dornetro.unityLibraries.L2.LGS.Time.Ymd){
				Analysis.SendActiveUserData("pay");	
				UserData.SetLastPayDate(com.dornetro.unityLibraries.L2.LGS.Time.Ymd);
			}
			//diaCount
			if(diaPrice.ContainsKey(buyCount)){
				// The event name carries the table value, so buying 1100 sends payCount1000.
				Analysis.SendActiveUserData("payCount" + diaPrice[buyCount]);	
			}
			
			FindUILabel("Scroll/DiaCount").text = string.Format("{0:#,0}",MelvaviaStone.currentStoneCount) + "ダイヤ";
			if(diaPrice.ContainsKey(buyCount)){
				if(s == "1"){
					// Purchases are logged only when the callback string is "1". The logged amount
					// is 0.7 of the table value, so 3200 maps to 2800 and is logged as 1960.
					Answers.LogPurchase((decimal)(diaPrice[buyCount] * 0.7f), "JPY", true, "Dia_" + buyCount, "Purchase", "Dia_" + buyCount);
				}
			}
		}, () =>{
			// On failure the indicator is hidden and nothing else changes.
			GlobalLayoutController.HideConnecting();
		});
	}
	
	void OpenPassBuyPupup(string target){
		// A pass can only be bought while its remaining day count is zero; otherwise a popup says
		// it cannot be bought.
		if((target == "Weekly" && WeeklyPass.weeklyPassRestDayCount != 0) ||
		   (target == "Monthly" && WeeklyPass.monthlyPassRestDayCount != 0)){
			GetLayout ("Popup_CanNotBuyPass").GetComponent<PopupController> ().OpenPopup ();
				ClickEvent.SetOnClickEvent (GetLayout ("Popup_CanNotBuyPass").GetComponent<PopupController> ().Find ("Alpha/Contents/PopupCampaign_Button"), () => {	
					Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);	
					GetLayout ("Popup_CanNotBuyPass").GetComponent<PopupController> ().ClosePopup ();
				} , UIButtonMessage.Trigger.OnClick);
		}else{
			if(target == "Weekly"){
				// The purchase starts first and then the weekly or monthly content is chosen. The
				// popup itself is opened only from BuyDia's success callback.
				BuyDia(480);
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().Hide("Alpha/Contents/Monthly");
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().Show("Alpha/Contents/Weekly");
			}else{
				BuyDia(1400);
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().Show("Alpha/Contents/Monthly");
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().Hide("Alpha/Contents/Weekly");
			}
			
			ClickEvent.SetOnClickEvent (GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().Find ("Alpha/Contents/PopupCampaign_Button"), () => {	
				Sound.PlaySEAutoChannel (Asset.Load ("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);	
				GetLayout ("Popup_BuyPass").GetComponent<PopupController> ().ClosePopup ();
			} , UIButtonMessage.Trigger.OnClick);
		}
	}
}
