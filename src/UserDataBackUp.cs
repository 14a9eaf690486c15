/*
 * Backs up and restores the locally stored data through server calls keyed by
 * UserData.serverUserId. SendBackUp uploads the stored data string and ignores the reply.
 * DownLoadRestoreList reads the id and time of the first backup entry into static fields, and
 * RestoreStart then requests the data for that id and writes it over the local data. Both restore
 * calls show a connecting indicator, register themselves as the server-error retry action, and run
 * successAction only on success.
 */
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using MiniJSON;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class UserDataBackUp
{
	public static bool enbaleUserDataBackUp;

	public static int restoreTargetId;

	public static int restoreTargetTime;

	public static void SendBackUp()
	{
		if (!UserDataBackUp.enbaleUserDataBackUp)
		{
			return;
		}
		// The upload is skipped when the stone count is zero or less, unless the bottom menu is
		// open.
		if (MelvaviaStone.currentStoneCount <= 0 && !UserData.IsBottomMenuOpen())
		{
			return;
		}
		string allDataStringWithoutUUID = RaidPlayerPrefs.GetAllDataStringWithoutUUID();
		// Each backslash becomes four before the data is spliced into the hand-built JSON body.
		allDataStringWithoutUUID = allDataStringWithoutUUID.Replace("\\", "\\\\\\\\");
		LGS.APIRequestSimpleText("app_api/userDataBackUp/save_backup.php", "{\"user_id\":\"" + UserData.serverUserId + "\",\"saveData\":\"" + allDataStringWithoutUUID + "\"}", "56ka", "xf12", "00sj", "lpas", 0, 10f, delegate(string s)
		{
		}, delegate
		{
		});
	}

	public static void DownLoadRestoreList(Action	 successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			UserDataBackUp.DownLoadRestoreList(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		// These are reset first, so a "null" reply or an empty list leaves both at 0.
		UserDataBackUp.restoreTargetId = 0;
		UserDataBackUp.restoreTargetTime = 0;
		LGS.APIRequestSimpleText("app_api/userDataBackUp/restore_list.php", "{\"user_id\":\"" + UserData.serverUserId + "\"}", "atyr", "fxga", "s5r6", "357y", 2, 5f, delegate(string s)
		{
			if (s == "null")
			{
				GlobalLayoutController.HideConnecting();
				successAction();
				return;
			}
			// A reply that is not a JSON list, or an entry without numeric id and time strings,
			// throws here and shows the server error instead of running successAction.
			try
			{
				using (List<object>.Enumerator enumerator = (Json.Deserialize(s) as List<object>).GetEnumerator())
				{
					// Only the first entry of the list is read.
					if (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						Dictionary<string, object> dictionary = current as Dictionary<string, object>;
						UserDataBackUp.restoreTargetId = int.Parse((string)dictionary["id"]);
						UserDataBackUp.restoreTargetTime = int.Parse((string)dictionary["time"]);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Log(ex);
				GlobalLayoutController.ViewServerError();
				return;
			}
			GlobalLayoutController.HideConnecting();
			successAction();
		}, delegate
		{
			GlobalLayoutController.ViewServerError();
		});
	}

	public static void RestoreStart(Action successAction)
	{
		GlobalLayoutController.serverErrorRetryAction = delegate
		{
			UserDataBackUp.RestoreStart(successAction);
		};
		GlobalLayoutController.ViewConnecting();
		// The request uses the restoreTargetId set by DownLoadRestoreList, so that call comes
		// first; the reply must be an object holding save_data.
		LGS.APIRequestSimpleText("app_api/userDataBackUp/get_restore_data.php", "{\"user_id\":\"" + UserData.serverUserId + "\",\"data_id\":\"" + UserDataBackUp.restoreTargetId + "\"}", "stoe", "rere", "fdgs", "e568", 0, 10f, delegate(string s)
		{
			try
			{
				Dictionary<string, object> dictionary = Json.Deserialize(s) as Dictionary<string, object>;
				if (!dictionary.ContainsKey("save_data"))
				{
					GlobalLayoutController.ViewServerError();
					return;
				}
				// The local stored data is replaced with the downloaded string before
				// successAction runs.
				RaidPlayerPrefs.SetAllDataStringWithoutUUID((string)dictionary["save_data"]);
			}
			catch (Exception ex)
			{
				Debug.Log(ex);
				GlobalLayoutController.ViewServerError();
				return;
			}
			successAction();
		}, delegate
		{
			GlobalLayoutController.ViewServerError();
		});
	}
}
