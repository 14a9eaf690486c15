/*
 * Shared static state for raid boss play: the current bonus boss's per-meter values and assets,
 * plus stage lookup tables keyed by integer id.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class RaidBossSetting {
    public static int currentBonusBossHpAt1Meter;
    public static string currentBonusBossImage;
    public static string currentBonusBossBackground;
    public static string currentBonusBossBGM;
    public static int currentBonusBossGetPointAt1Meter;
    public static List<Prize.PrizeSettingBase> currentBonusBossGetPrizeAt1Meter;

    public static Dictionary<int, string> stageName;
    public static Dictionary<int, string> stageBackgroundImageName;
    public static Dictionary<int, string> stageBGMFileName;
    /// <summary>
    /// Two-level lookup from an outer int key and an inner int key to a sub-stage setting; like
    /// every reference field here, it stays null until assigned.
    /// </summary>
    public static Dictionary<int, Dictionary<int, RaidBoss.SubStageSettingBase>> subStageSetting;
}
