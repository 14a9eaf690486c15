/*
 * Runs one-time warm-up work on demand: Initialize calls four stages in order, and each stage is
 * guarded by its own static flag so it runs at most once, even when called directly. After all
 * stages finish, the outer flag makes later Initialize calls return at once. The stages build a
 * sprite cache, fetch sample girl and stage data, and start battle music and the boss warning.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

using Debug = com.dornetro.unityLibraries.L2.Debug;

public class LateInitialize {

    private static bool IsInitialized;
    private static bool IsInitialized_1;
    private static bool IsInitialized_2;
    private static bool IsInitialized_3;
    private static bool IsInitialized_4;

    public static void Initialize() {

        if(IsInitialized) {
            return;
        }
        Initialize_1();
        Initialize_2();
        Initialize_3();
        Initialize_4();
        
        Debug.Log("LateInitializeしますた");
        IsInitialized = true;
    }

	public static void Initialize_1() {
        if(IsInitialized_1) {
            return;
        }
        // The flag is set before the work, so a stage that throws is never retried.
        IsInitialized_1 = true;

        FallItemController.MakeSpriteCache();
	}

    public static void Initialize_2() {
        if(IsInitialized_2) {
            return;
        }
        IsInitialized_2 = true;

        var a = GirlSetting.GetRealGirlData("Kyouka", 0, 1, false, false);
        var b = StageSetting.GetRealStageData(1);
        Debug.Log("LateInitialize GirlSetting.GetRealGirlData()を実行:" + a);
        Debug.Log("LateInitialize StageSetting.GetRealStageData()を実行:" + b);
    }

    public static void Initialize_3() {
        if(IsInitialized_3) {
            return;
        }
        IsInitialized_3 = true;
    }
    public static void Initialize_4() {
        if(IsInitialized_4) {
            return;
        }
        IsInitialized_4 = true;

        Sound.PlayBGM("BGM_Battle1", 0f);
        Sound.PlayBGM("BGM_Battle2", 0f);
        Sound.PlayBGM("BGM_Boss", 0f);
        Sound.BossWarning(0f);
    }
}
