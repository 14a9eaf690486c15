/*
 * Sets up global game state once at startup by overriding GlobalInitialize. It restores time
 * scale, routes preference read and write failures to error reports, fixes the screen base size
 * and registers app identity. It then picks a game server address from debug mode, data path and
 * platform, and initializes user data, sound and other subsystems in sequence. Finally, when the
 * game starts in a scene other than boot or title without all needed bundles loaded, it loads that
 * scene's bundle.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries.L2;


using Logger = com.dornetro.unityLibraries.L2.Logger;
using Debug = com.dornetro.unityLibraries.L2.Debug;


public class Initializer : L2_Initializer {

    public static bool IsNCMBProduct { get { return !com.dornetro.unityLibraries.L2.Debug.isEnableDebug && false; } }



    public override void GlobalInitialize() {

        // A scale of 1 restores normal speed; at 0, time-scaled updates would not advance.
        Time.timeScale = 1f;


        // Each failure report carries the storage message s in its title and the device ID as
        // detail.
        RaidPlayerPrefs.SetReadErrorAction(s => {
            ErrorReport.SendErrorReport("L2.RaidPlayerPrefs Read error " + s, "deviceId:" + Globals.DeviceId, string.Empty);
        });

        RaidPlayerPrefs.SetWriteErrorAction(s => {
            ErrorReport.SendErrorReport("L2.RaidPlayerPrefs Write error " + s, "deviceId:" + Globals.DeviceId, string.Empty);
        });



        // GameGlobalSetting
        gameFirstSceneName = "TitleScene";

        dornetroUnityPlugin3.BASE_WIDTH = 1120;
        dornetroUnityPlugin3.BASE_HEIGHT = 720;
        // The base size is assigned first, so Initialize runs with 1120x720.
        dornetroUnityPlugin3.Initialize();

        com.dornetro.unityLibraries.L2.Control.Initialize ();
        Globals.SetDornetroAppIDs("YOUR_APP_ID", "YOUR_SUB_APP_ID");
        Globals.dornetroAppCategory = "moe";
        Globals.androidPackage = "com.MIVATRA.NarikinDentetsu";
        Globals.appAppleId = "YOUR_APPLE_APP_ID";
        // With platform fixed to iOS here, the server choice below takes its iOS branches unless a
        // call in between changes this value.
        com.dornetro.unityLibraries.L2.Globals.platformMode = PlatformMode.iOS;
        // Matching development data paths get a fixed debug UUID, giving those machines a stable
        // identity.
        if (Application.persistentDataPath.Contains("C:/Users/devuser1/AppData/LocalLow/dornetro/")) {
            Globals.SetDebugUUID("test-uuid");
        }
        else if (Application.persistentDataPath.Contains("C:/Users/devuser2/AppData/LocalLow/dornetro/")) {
            Globals.SetDebugUUID("devuser2PC-uuid");
        }

        AdSetting.Initialize();
        AssetList.Initialize();
        com.dornetro.unityLibraries.L2.Globals.L2_Font = (Resources.Load("Common/Font/font", typeof(GameObject)) as GameObject).GetComponent<UIFont>();
        Control.SetOnApplicationPauseEvent(() => { GlobalAction.GameOnPause(); });
        Control.SetOnApplicationResumeEvent(() => { GlobalAction.GameOnResume(); });



        // Debug builds on listed development paths use a local server, other debug builds use a
        // test server per platform, and release builds use a production server per platform.
        if ( Debug.isEnableDebug ) {
            if ( Application.persistentDataPath.Contains("C:/Users/devuser1/AppData/LocalLow/dornetro/")   ||
                 Application.persistentDataPath.Contains("C:/Users/Devuser1/AppData/LocalLow/dornetro/")  ||
                 Application.persistentDataPath.Contains("C:/Users/devuser3/AppData/LocalLow/dornetro/")    ||
                 Application.persistentDataPath.Contains("C:/Users/devuser4/AppData/LocalLow/dornetro/")    ||
                 Application.persistentDataPath.Contains("C:/Users/devuser5/AppData/LocalLow/dornetro/")  ||
                 Application.persistentDataPath.Contains("C:/Users/devuser6/AppData/LocalLow/dornetro/")   ) {
                LGS.serverURL = "http://127.0.0.1/LGS_NarikinDentetsu/";
            }
            else if (com.dornetro.unityLibraries.L2.Globals.platformMode == PlatformMode.Android) {
                LGS.serverURL = "http://wgs-test.example/test/NarikinDentetsu/";
            }
            else {
                LGS.serverURL = "http://wgs-test.example/test/NarikinDentetsuIOS/";
            }
        }
        else {
            if (com.dornetro.unityLibraries.L2.Globals.platformMode == PlatformMode.iOS) {
                LGS.serverURL = "https://narikindentetsuios.example/";
            }
            else {
                LGS.serverURL = "https://narikindentetsu.example/";
            }
        }

        #region ADV化
        // The tutorial flag is set right after user data initialization, so every launch starts
        // with that step marked viewed.
        UserData.Initialize();
        MelvaviaStone.Initialize();
        Sound.Initialize();

        UserData.SetTutorialViewed("Tutorial_MainTutorial_Start", true);

        


        #endregion ADV化

        FelloController.Initialize();

        #region Load最初のシーンのアセットバンドル
        // Boot and title scenes are skipped; any other starting scene with missing bundles loads
        // its own bundle here.
        if(Application.loadedLevelName != "BootScene" && 
           Application.loadedLevelName != "TitleScene" &&
           ! Asset.IsLoadedAllNeedAssetBundls("AnyScene")) {
            AssetBundleLoadSceneScript.LoadAssetBundle(Application.loadedLevelName);
        }
        #endregion Load最初のシーンのアセットバンドル
	}
}
