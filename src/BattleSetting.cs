using UnityEngine;

/// <summary>
/// バトルシーンの設定。
/// </summary>
public class BattleSetting
{
    /// <summary>
    /// 長押しでスライム出現する秒数のリスト。
    /// </summary>
    public static float[] longTapSecond = { 3.0f, 3.5f, 4.0f };

    /// <summary>
    /// 長押しスライム出現するのにコインがかかるリスト。
    /// </summary>
    public static int[] longTapPrice = { 0, 400, 600 };

    /// <summary>
    /// ゲージ時間のるリスト。
    /// </summary>
    public static float[] longTapRepairSecond = { 1.5f, 1.5f, 1.5f, 7.0f, 8.0f, 9.0f };

    /// <summary>
    /// タップ攻撃倍率のリスト。
    /// </summary>
    public static int[] tapAttackMagnification = { 1, 2, 3, 4, 6, 8 };

    /// <summary>
    /// タップ攻撃の強化にコインがかかるリスト。
    /// </summary>
    public static int[] tapAttackPrice = { 0, 800, 850, 900, 950, 1000 };

    /// <summary>
    /// 長押しの最大レベル。
    /// </summary>
    /// <value>The max long tap level.</value>
    public static int MaxLongTapLevel
    {
        // Levels run from 0 to this value, so with three long-tap entries the top level is 2.
        // longTapPrice is indexed by the same level and must be kept at the same length.
        get {
            return longTapSecond.Length - 1;
        }
    }

    /// <summary>
    /// タップ攻撃の最大レベル。
    /// </summary>
    /// <value>The max tap attack level.</value>
    public static int MaxTapAttackLevel
    {
        // Level 5 is the top level for six multipliers. tapAttackPrice is indexed by the same
        // level, and its entry 0 costs nothing because it is the starting level.
        get {
            return tapAttackMagnification.Length - 1;
        }
    }
}
