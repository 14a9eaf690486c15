using UnityEngine;

/// <summary>
/// The game's i-mobile icon ads. Initialize registers the icon spot once at start; the property
/// shop shows the icons while it is the active layout and hides them when it leaves.
/// </summary>
public class AdSetting {

	const string publisherId = "YOUR_IMOBILE_PUBLISHER_ID";
	const string mediaId = "YOUR_IMOBILE_MEDIA_ID";
	const string iconSpotId = "YOUR_IMOBILE_ICON_SPOT_ID";

	// The icon view is made on the first show and reused after that.
	static int iconAdViewId = -1;

	public static void Initialize() {
		IMobileSdkAdsUnityPlugin.registerInline(publisherId, mediaId, iconSpotId);
		IMobileSdkAdsUnityPlugin.start(iconSpotId);
	}

	public static void ShowIMobileIconAd() {
		if(iconAdViewId < 0) {
			iconAdViewId = IMobileSdkAdsUnityPlugin.show(iconSpotId);
		}
		IMobileSdkAdsUnityPlugin.setVisibility(iconAdViewId, true);
	}

	public static void HideIMobileIconAd() {
		if(iconAdViewId >= 0) {
			IMobileSdkAdsUnityPlugin.setVisibility(iconAdViewId, false);
		}
	}
}
