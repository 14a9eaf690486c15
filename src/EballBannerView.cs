/*
 * Creates a banner object at start and registers a callback that logs each status code. It then
 * loads the banner, shows it at the top centre, and destroys it when the on-screen button is
 * pressed.
 */
using UnityEngine;
using System;

public class EballBannerView : MonoBehaviour
{
    public EballBannerViewObject banner;

    void Start()
    {
        banner = new GameObject("EballBannerViewObject").AddComponent<EballBannerViewObject>();

        // The callback maps "0" to a failed receive and "1" to a finished load; any other string
        // is logged as a received ad.
        banner.Init(new Action<string>((string msg) =>
            {
                if (msg.Equals("0"))
                {
                    Debug.Log("Unity:EballBannerDidFailReceiveAd");
                }
                else if (msg.Equals("1"))
                {
                    Debug.Log("Unity:EballBannereDidFinishLoad");
                }
                else
                {
                    Debug.Log("Unity:EballBannerDidReceiveAd");
                }
            }),EballBannerPosition.TopCenter);
        banner.Load();
        banner.SetVisibility(true);
        Debug.Log(banner.BannerRectSize().size.x);
    }

    void OnGUI()
    {
        GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.fontSize = 30;
        Rect showBtn = new Rect(10, 10, 400, 100);
        bool isClick = GUI.Button(showBtn, "remove Ad", buttonStyle);
        if (isClick)
        {
            banner.OnDestroy();
        }
    }
}
