/*
 * Shows the player's restorable backup and walks them through restoring it. Each time the layout
 * becomes active, it hides the global header and bottom buttons and hands SetImage to
 * UserDataBackUp.DownLoadRestoreList as a callback. SetImage reads restoreTargetId and
 * restoreTargetTime to choose between a no-backup message and a timestamped entry. The entry's
 * buttons chain from a confirm popup, to the restore, to a finish popup whose OK quits the
 * application.
 */
using System;

public class Layout_BackUpRestore : L2_LayoutController
{
	public Layout_BackUpRestore()
	{
	}

	public override void Initialize()
	{
		// Only the Back button is wired here; the restore buttons are bound later in SetImage
		// because they exist only when a backup is found.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Button_Back"), () =>
		{
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_Support");
		}, UIButtonMessage.Trigger.OnClick);
	}

	public override void OnActiveLayout()
	{
		GlobalLayoutController.SetHeaderActive(false);
		GlobalLayoutController.SetBottomButtonActive(false);

		// SetImage is passed as the callback, so the label and buttons are built from
		// UserDataBackUp's fields rather than set here.
		UserDataBackUp.DownLoadRestoreList(SetImage);
	}

	private void SetImage()
	{
		// An id of 0 is treated as "no backup": the label explains that one has to be arranged by
		// contacting support, and the restore button is hidden.
		if(UserDataBackUp.restoreTargetId == 0)
		{
			FindUILabel("Label").text = "復元可能なバックアップ\n\n現在、復元可能なバックアップはありません。\n" +
										"この機能を使用するには、運営側とのやり取りが必要です。\n\n" +
										"「メニュー」→「サポート」の「不具合報告」からお問い合わせください";
			Hide("ButtonRestore");
		}
		else
		{
			string[] youbiWord = { "日", "月", "火", "水", "木", "金", "土" };
			// The count starts at 09:00:00 on the Unix epoch day, so the displayed clock is 9
			// hours ahead of plain UTC for the same seconds value; for example, 3600 shows
			// 10時0分0秒.
			DateTime date = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
			date = date.AddSeconds(UserDataBackUp.restoreTargetTime);

			FindUILabel("Label").text = "復元可能なバックアップ\n";

			// Fields are appended without zero padding, so 10:05:03 appears as 10時5分3秒.
			FindUILabel("Label").text += "\n";
			FindUILabel("Label").text += date.Year + "年";
			FindUILabel("Label").text += date.Month + "月";
			FindUILabel("Label").text += date.Day + "日";
			FindUILabel("Label").text += "（" + youbiWord[((int)date.DayOfWeek)] + "）";
			FindUILabel("Label").text += date.Hour + "時";
			FindUILabel("Label").text += date.Minute + "分";
			FindUILabel("Label").text += date.Second + "秒";
			FindUILabel("Label").text += "のバックアップ";


			Show("ButtonRestore");
			com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("ButtonRestore"), () =>
			{
				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
				L2_LayoutController.GetLayout("Popup_RestoreConfirm").GetComponent<PopupController>().OpenPopup();
			}, UIButtonMessage.Trigger.OnClick);

			// Confirming closes the popup before UserDataBackUp.RestoreStart runs; everything
			// after that happens in RestoreStart's callback.
			com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_RestoreConfirm").Find("Alpha/Contents/ButtonOK"), () =>
			{
				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);

				L2_LayoutController.GetLayout("Popup_RestoreConfirm").GetComponent<PopupController>().ClosePopup();
				UserDataBackUp.RestoreStart(() =>
				{
					// The prefs are written first. Then a wait task named "wait" with argument 3
					// runs before the connecting display is hidden and the finish popup opens.
					com.dornetro.unityLibraries.L2.RaidPlayerPrefs.Write();
					System.Action action = () =>
					{
						GlobalLayoutController.HideConnecting();
						L2_LayoutController.GetLayout("Popup_RestoreFinish").GetComponent<PopupController>().OpenPopup();
					};
					AddWaitTask("wait", 3, null, action);
				});
			}, UIButtonMessage.Trigger.OnClick);

			com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_RestoreFinish").Find("Alpha/Contents/ButtonOK"), () =>
			{
				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip, 1);
				// After a restore, the only way forward offered is quitting the application.
				UnityEngine.Application.Quit();
			}, UIButtonMessage.Trigger.OnClick);
		}
	}
}
