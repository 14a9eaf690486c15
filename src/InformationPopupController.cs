/*
 * Shows a popup for one notice id. SetStart sets isEnable, instantiates the prefab under the
 * layout root and calls OpenPopup, which hides the parts and downloads the notice detail. The
 * download callback marks the notice checked and viewed, then ViewPopup fills the texts from
 * Notice.noticeDetail and fades the popup in. The OK button fades it out, destroys it and clears
 * isEnable.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class InformationPopupController : L2_MonoBehaviour {
	/// <summary>
	/// True from SetStart until the closing fade completes.
	/// </summary>
	public static bool isEnable = false;
	static GameObject GO;
	Transform TF;
	UISprite AlphaGray;
	Transform PopupBaseTF;
	UISprite PopupBase;
	UILabel BodyUL;
	public static void SetStart(int noticeId) {
		isEnable = true;

		GameObject assetObj = L2.Asset.Load("PopupInformation", typeof(GameObject)) as GameObject;
		GO = Instantiate(assetObj) as GameObject;

		GO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		GO.transform.localScale = new Vector3(1, 1, 1);
		GO.transform.localPosition = new Vector3(0,0,0);

		GO.GetComponent<InformationPopupController>().OpenPopup(noticeId);
	}
	public void OpenPopup(int noticeId) {
		// Clears earlier tasks, then makes the parts transparent while the download is pending.
		TaskAllClear();
		TF = transform;
		AlphaGray = TF.Find("AlphaGray").GetComponent<UISprite>();
		AlphaGray.alpha = 0f;

		PopupBaseTF = TF.Find("PopupBase");
		PopupBase = TF.Find("PopupBase").GetComponent<UISprite>();
		PopupBase.alpha = 0f;
		BodyUL = TF.Find("PopupBase/Scroll/Label").GetComponent<UILabel>();
		BodyUL.alpha = 0f;
		TF.Find("PopupBase/Icon").gameObject.SetActive(false);
		
		Notice.DownLoadNoticeDetail(noticeId, ()=>{
			UserData.SetCheckNoticeId(noticeId);
			UserData.SetNoticeView(noticeId, true);
			ViewPopup();
		});
	}
	void ViewPopup() {
		TF.Find("PopupBase/Icon").GetComponent<UISprite>().spriteName = ("Infomation_Icon_" + Notice.noticeDetail.category);
		TF.Find("PopupBase/Icon").gameObject.SetActive(true);
		TF.Find("PopupBase/Title").GetComponent<UILabel>().text = Notice.noticeDetail.title;
		// The epoch is shifted by nine hours, so the day shown follows UTC+9: a timestamp at 20:00
		// UTC displays as the next day.
		DateTime dateTime = new System.DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
		dateTime = dateTime.AddSeconds(Notice.noticeDetail.time);
		TF.Find("PopupBase/Date").GetComponent<UILabel>().text = (dateTime.ToString("yyyy/M/d"));
		BodyUL.text = Notice.noticeDetail.body;

		// Adds a collider sized to the body label's widget, so the label can receive NGUI touch
		// events.
		NGUITools.AddWidgetCollider(BodyUL.gameObject);


		gameObject.SetActive(true);

		AddAnimationTask("AlphaGray", 0.3f, 0f, 0f, 0f, 0.5f, Easing.Linear, null, null, (r)=>{
			AlphaGray.alpha = r;
		}, null);

		AddAnimationTask("PopupBaseAlpha", 0.3f, 0f, 0f, 0f, 1f, Easing.Linear, null, null, (r)=>{
			PopupBase.alpha = r;
			BodyUL.alpha = r;
		}, null);
		// Together with the next task, the scale goes from 0.9 to 1.05 in 0.3 s and then settles
		// from 1.05 to 1.0 in 0.1 s.
		AddAnimationTask("PopupBaseScale", 0.3f, 0f, 0f, 0.9f, 1.05f, Easing.Linear, null, null, (r)=>{
			PopupBaseTF.localScale = new Vector3(r, r, r);
		}, null);
		AddAnimationTask("PopupBaseScale", 0.1f, 0f, 0f, 1.05f, 1.00f, Easing.Linear, null, null, (r)=>{
			PopupBaseTF.localScale = new Vector3(r, r, r);
		}, null);
		ClickEvent.SetOnClickEvent(TF.Find("PopupBase/ButtonOK"), () => {
	        TaskAllClear();
			AddAnimationTask("AlphaGray", 0.3f, 0f, 0f, 1f, 0f, Easing.Linear, null, null, (r)=>{
				// r runs from 1 to 0, so halving it starts the gray at 0.5, where the opening fade
				// left it.
				AlphaGray.alpha = r/2;
				PopupBase.alpha = r;
				BodyUL.alpha = r;
			}, ()=>{
				Destroy(gameObject);
				isEnable = false;
			});
	    });
	}
}
