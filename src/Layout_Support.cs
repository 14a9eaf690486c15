/*
 * Wires the support screen: a back button to the menu, a button that opens an iOS popup, and three
 * buttons that open web pages under a platform-chosen base path with a query string appended. The
 * query string is built in OnActiveLayout, so the page buttons rely on activation having run after
 * Initialize. A hidden Dummy button counts taps and unlocks the tutorial-free state. Loop does
 * nothing.
 */
using UnityEngine;
using L2 = com.dornetro.unityLibraries.L2;

public class Layout_Support : L2_LayoutController
{
	/// <summary>
	/// Tap counter for the hidden Dummy button; it is never reset here.
	/// </summary>
	public int dummyClickCount;

	/// <summary>
	/// Query string appended to every page URL; null until OnActiveLayout runs, so it then adds
	/// nothing.
	/// </summary>
	private string parm;

	public override void Initialize()
	{
		string urlBase = "http://support.example/app";
		// Only iOS switches to its own base path; every other platform keeps the default.
		if (L2.Globals.platformMode == L2.PlatformMode.iOS) urlBase = "http://support.example/app_ios";

		L2.ClickEvent.SetOnClickEvent(Find("Button_Back"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);
			L2.Control.ChangeLayout("Layout_Menu");
		});

		L2.ClickEvent.SetOnClickEvent(Find("Support_ButtonPay"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);

			// iOS
			GetLayout("Popup_iOSSupport").GetComponent<PopupController>().OpenPopup();
		});

		L2.ClickEvent.SetOnClickEvent(Find("Support_ButtonError"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);

			// エラー報告のページを開く
			Application.OpenURL(urlBase + "/error_report/index.html" + parm);
		});

		L2.ClickEvent.SetOnClickEvent(Find("Support_ButtonGoiken"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);

			// 御意見のページを開く
			Application.OpenURL(urlBase + "/demand/index.html" + parm);
		});

		L2.ClickEvent.SetOnClickEvent(Find("Support_ButtonRepair"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);

			// データ復旧のページを開く
			Application.OpenURL(urlBase + "/data/index.html" + parm);
		});

		// This button lives inside the popup layout, so it is found through GetLayout, and unlike
		// the others it plays no tap sound.
		L2.ClickEvent.SetOnClickEvent(GetLayout("Popup_iOSSupport").Find("Alpha/Contents/Button"), () => {
			Application.OpenURL(urlBase + "/info/index.html" + parm);
		});

		L2.ClickEvent.SetOnClickEvent(Find("Dummy"), () => {
			L2.Sound.PlaySEAutoChannel(
				L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip,
				1
			);
			dummyClickCount++;
			Debug.Log("Dummy Click " + dummyClickCount);
			// Because the check is >=, every tap from the tenth onward repeats the unlock and
			// reinitialization.
			if(dummyClickCount >= 10){
				UserData.SetTutorialOff(true);
				UserData.SetBottomMenuOpen(true);
				L2.Control.ReInitialize();
			}
		});
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);

		// Rebuilt on each activation so current user data is sent; only the user name goes through
		// an encoding helper, the other values are concatenated as they are.
		parm = "?uuid=" + L2.Globals.UUID + "&app_id=" + L2.Globals.GetDornetroAppID() + "&ver=" + dornetroUnityPlugin3.GetAppVersion() + "&user_id=" + UserData.serverUserId + "&user_name=" + UserData.GetEncodedUserName();
	}

	public override void Loop()
	{

	}
}
