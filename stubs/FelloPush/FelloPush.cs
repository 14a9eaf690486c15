// Stand-in for the FelloPush push-notification SDK: it schedules nothing, it logs what it is asked.
using System;
using UnityEngine;

public class FelloPush : MonoBehaviour
{
	public void ScheduleLocalNotification(string message, DateTime fireDate, string tag)
	{
		Debug.Log("[FelloPush] ScheduleLocalNotification " + tag + " " + fireDate.ToString("u") + " " + message);
	}
}
