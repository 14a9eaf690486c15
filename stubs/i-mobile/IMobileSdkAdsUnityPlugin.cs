// Stand-in for the i-mobile ad SDK's Unity plugin: it shows no ad, it logs what it is asked.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	static int lastAdViewId;

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Debug.Log("[i-mobile] registerInline " + spotId);
	}

	public static void start(string spotId)
	{
		Debug.Log("[i-mobile] start " + spotId);
	}

	public static int show(string spotId)
	{
		Debug.Log("[i-mobile] show " + spotId);
		return ++lastAdViewId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Debug.Log("[i-mobile] setVisibility " + adViewId + " " + visible);
	}
}
