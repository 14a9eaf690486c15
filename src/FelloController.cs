using System;
using com.dornetro.unityLibraries;
using UnityEngine;
using L2 = com.dornetro.unityLibraries.L2;

public class FelloController : MonoBehaviour
{
	private static FelloPush felloPush;
	
	public static void Initialize()
	{
		var obj = new GameObject("FelloController");
		DontDestroyOnLoad(obj);
		felloPush = obj.AddComponent<FelloPush>();
	}

	public static void SetLocalNotification(string tag, int setAfterTimeSecond, string setString)
	{
		if(setAfterTimeSecond < 0) return;
		
		#if UNITY_EDITOR
		return;
		#endif
		
		L2.Debug.Log("ローカル通知を設定 tag:" + tag + " " + setAfterTimeSecond + "秒後 「" + setString + "」");
		felloPush.ScheduleLocalNotification(setString, DateTime.UtcNow.AddSeconds(setAfterTimeSecond), tag);
	}

	public static void SetLocalNotificationByUnixTime(string tag, int setUnixTime, string setString){

		SetLocalNotification(tag , setUnixTime - L2.LGS.Time.GetUnixTime() , setString);
	}

	public static void OnPause()
	{
	}

}
