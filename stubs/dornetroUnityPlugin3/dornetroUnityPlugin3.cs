// Stand-in for the maker's native device plugin: a plain device that is not a cheat device, whose
// screen is the base size; the app version comes from the APP_VERSION environment variable
// ("1.0" when unset); mail and share requests are only logged.
using System;
using UnityEngine;

public static class dornetroUnityPlugin3
{
	public static int BASE_WIDTH;
	public static int BASE_HEIGHT;
	public static int DeviceScreenWidht;
	public static int DeviceScreenHeight;

	public static void Initialize()
	{
		DeviceScreenWidht = BASE_WIDTH;
		DeviceScreenHeight = BASE_HEIGHT;
	}

	public static string GetAppVersion()
	{
		return Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0";
	}

	public static bool IsCheatDevice()
	{
		return false;
	}

	public static float getScreenWidth()
	{
		return BASE_WIDTH;
	}

	public static float getScreenHeight()
	{
		return BASE_HEIGHT;
	}

	public static float GetDeviceRatio()
	{
		return 1f;
	}

	public static void OpenMailer(string toAddress, string title, string body)
	{
		Debug.Log("[dornetroUnityPlugin3] OpenMailer to " + toAddress + ": " + title + "\n" + body);
	}

	public static void sendPlaneTextIntent(string text)
	{
		Debug.Log("[dornetroUnityPlugin3] sendPlaneTextIntent: " + text);
	}
}
