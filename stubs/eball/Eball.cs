// Stand-in for the eball ad SDK (banner and interstitial rectangle): it shows no ad, it logs what
// it is asked and reports each load as failed ("0"), since no ad can be received.
using System;
using UnityEngine;

public enum EballBannerPosition { TopCenter }

public class EballBannerViewObject : MonoBehaviour
{
	Action<string> callback;

	public void Init(Action<string> callback, EballBannerPosition position)
	{
		Debug.Log("[eball] banner Init " + position);
		this.callback = callback;
	}

	public void Load()
	{
		Debug.Log("[eball] banner Load");
		if (callback != null) callback("0");
	}

	public void SetVisibility(bool visible)
	{
		Debug.Log("[eball] banner SetVisibility " + visible);
	}

	public Rect BannerRectSize()
	{
		return new Rect(0, 0, 0, 0);
	}

	public void OnDestroy()
	{
		Debug.Log("[eball] banner OnDestroy");
	}
}

public class EballIntRectangleViewObject : MonoBehaviour
{
	public void Init(Action<string> callback, int frequency)
	{
		Debug.Log("[eball] rectangle Init " + frequency);
		callback("0");
	}

	public bool CanDisplayed()
	{
		return false;
	}

	public void Show()
	{
		Debug.Log("[eball] rectangle Show");
	}
}
