/*
 * Computes per-train-pass gold and item payouts, whether every property at a station is held, and
 * how many unheld properties the current medal count can pay for. Each method walks domestic
 * properties area by area through PropertySetting.PropertyListByArea, then the overseas table,
 * treating a domestic level of 0 or a false IsEnableProperty as not held. Daily amounts are scaled
 * to one pass by SHORT_INTERVAL / TIME_SCALE, which is 1/288 of a day. Static caches and shared
 * scratch fields carry state between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Property
{
    /// <summary>
    /// 計算用の一時Property情報
    /// </summary>
    private static PropertySetting.RealPropertyData realPropertyData_temp;

    /// <summary>
    /// 計算用の一時ゴールド
    /// </summary>
    private static long getGold_temp;

    /// <summary>
    /// 電車の通過間隔。5分＝300秒
    /// </summary>
    const long SHORT_INTERVAL = 300;

    /// <summary>
    /// 1日分の秒数。24時間＝86400秒
    /// </summary>
    const long TIME_SCALE = 24 * 60 * 60;

    /// <summary>
    /// キャッシュ用。
    /// </summary>
    private static Dictionary<string, bool> kaishimeFlagCache = new Dictionary<string, bool>();

    /// <summary>
    /// キャッシュ用。前回計算時の勲章数
    /// </summary>
    private static long beforMedalCount = -1;

    /// <summary>
    /// キャッシュ用。
    /// </summary>
    private static int buyablePropertCountCache = 0;

    /// <summary>
    /// ランキングデータ
    /// </summary>
    public static Dictionary<string, RaidBoss.RankingDataBase[]> rankingList = new Dictionary<string, RaidBoss.RankingDataBase[]>();

    /// <summary>
    /// 電車の通過1回で得られるゴールド
    /// </summary>
    public static long TrainGetGold()
    {
        long result = 0;
        foreach (var area in PropertySetting.areaList)
        {
            Dictionary<string, PropertySetting.PropertySettingBase[]> stationList = PropertySetting.PropertyListByArea(area);
            foreach (var station in stationList)
            {
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    //PropertySeetingで設定された静的パラメータ(初期設定値)にユーザーデータのレベル加味したパラメータをつける
                    realPropertyData_temp = PropertySetting.GetRealPropertyData(item);
                    // Level 0 counts as not held here and in the other methods, so it earns
                    // nothing.
                    if (realPropertyData_temp.level == 0)
                    {
                        continue;
                    }

                    // 通過時点で入る額
                    getGold_temp = realPropertyData_temp.goldAtOneDayMagnification * (long)(Layout_Farm.farmLevelSetting.trainBase * 10f) / 10;
                    // Called without trainCycleFlag, so this adds the full daily amount and the
                    // per-pass conversion happens once at the end.
                    result += GetAddBonusGold(station.Key, getGold_temp);
                }
            }
        }
        foreach (var area in PropertySetting.overseasPropertySetting)
        {
            foreach (var station in area.Value)
            {
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    realPropertyData_temp = PropertySetting.GetRealOverseasPropertyData(item);
                    // Overseas properties are judged held by IsEnableProperty rather than by
                    // level, and the real data is fetched before that check.
                    if (!PropertySetting.IsEnableProperty(item.id))
                    {
                        continue;
                    }

                    // 通過時点で入る額
                    getGold_temp = realPropertyData_temp.goldAtOneDayMagnification * (long)(Layout_Farm.farmLevelSetting.trainBase * 10f) / 10;
                    result += GetAddBonusGold(station.Key, getGold_temp);
                }
            }
        }

        // The sum of daily gold is scaled to one 300-second pass and truncated: 28800 per day
        // gives 100 per pass.
        return (long)(result * SHORT_INTERVAL * 1.0 / TIME_SCALE);
    }

    /// <summary>
    /// 電車の通過1回で得られるアイテム
    /// </summary>
    public static Dictionary<int, int> TrainGetItem()
    {
        Dictionary<int, int> result = new Dictionary<int, int>();

        Dictionary<int, int> dayValueSumDic = new Dictionary<int, int>();

        foreach (var area in PropertySetting.areaList)
        {
            Dictionary<string, PropertySetting.PropertySettingBase[]> stationList = PropertySetting.PropertyListByArea(area);
            foreach (var station in stationList)
            {
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    realPropertyData_temp = PropertySetting.GetRealPropertyData(item);
                    if (realPropertyData_temp.level == 0)
                    {
                        continue;
                    }
                    // Daily counts are summed per item id before scaling, so several small sources
                    // can together reach a whole item per pass.
                    if (!dayValueSumDic.ContainsKey(realPropertyData_temp.itemId)) dayValueSumDic[realPropertyData_temp.itemId] = 0;
                    dayValueSumDic[realPropertyData_temp.itemId] += realPropertyData_temp.itemCountAtOneDay;
                }
            }
        }

        foreach (var v in dayValueSumDic)
        {
            // 500 per day gives 500 * 300 / 86400 ≈ 1.74, truncated to 1, while 200 per day gives
            // 0 and that item is left out of the result.
            int value = (int)(v.Value * SHORT_INTERVAL * 1.0 / TIME_SCALE);
            if (value > 0)
            {
                result[v.Key] = value;
            }
        }

        return result;
    }

    /// <summary>
    /// ゴールドを返す。trainCycleFlagが立っていれば通過1回分に換算する
    /// </summary>
    /// <param name="baseGold">1日あたりのゴールド。補正をかけたもの</param>
    public static long GetAddBonusGold(string stationName, long baseGold, bool trainCycleFlag = false)
    {
        // With trainCycleFlag false, baseGold comes back unchanged; with it true, 2880 becomes
        // 2880 * 300 / 86400 = 10.
        long result = baseGold;
        if (trainCycleFlag)
        {
            result = (long)(result * SHORT_INTERVAL * 1.0 / TIME_SCALE);
        }
        return result;
    }

    /// <summary>
    /// 駅の全Propertyを取得済みかどうか
    /// </summary>
    public static bool IsKaishime(string stationName)
    {
        // A cached answer is returned as first computed until KaishimeFlagCaching runs again.
        if (kaishimeFlagCache.ContainsKey(stationName))
        {
            return kaishimeFlagCache[stationName];
        }
        // A miss rebuilds the flags for every station, not just the one asked for.
        KaishimeFlagCaching();
        if (!kaishimeFlagCache.ContainsKey(stationName))
        {
            // A name not found even after the rebuild is reported as not fully held.
            return false;
        }
        return kaishimeFlagCache[stationName];
    }

    /// <summary>
    /// 駅の全Propertyを取得済みかどうかをキャッシュする
    /// </summary>
    public static void KaishimeFlagCaching()
    {
        // A new dictionary drops all earlier entries, so every station's flag is recalculated.
        kaishimeFlagCache = new Dictionary<string, bool>();
        bool kaishimeFlag = true;
        foreach (var area in PropertySetting.areaList)
        {
            Dictionary<string, PropertySetting.PropertySettingBase[]> stationList = PropertySetting.PropertyListByArea(area);
            foreach (var station in stationList)
            {
                // Reset for each station; a station with no properties stays true.
                kaishimeFlag = true;
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    if (UserData.Farm_GetPropertyLevel(item.id) == 0)
                    {
                        kaishimeFlag = false;
                        break;
                    }
                }
                // A station key seen again, here or in the overseas pass, overwrites the earlier
                // flag.
                kaishimeFlagCache[station.Key] = kaishimeFlag;
            }
        }
        if (PropertySetting.overseasPropertySetting != null)
        {
            foreach (var area in PropertySetting.overseasPropertySetting)
            {
                foreach (var station in area.Value)
                {
                    kaishimeFlag = true;
                    foreach (PropertySetting.PropertySettingBase item in station.Value)
                    {
                        if (!PropertySetting.IsEnableProperty(item.id))
                        {
                            kaishimeFlag = false;
                            break;
                        }
                    }
                    kaishimeFlagCache[station.Key] = kaishimeFlag;
                }
            }
        }
    }

    /// <summary>
    /// 今解放できる駅数
    /// </summary>
    /// <returns>解放できる駅数</returns>
    public static int GetBuyablePropertCount()
    {
        long myMedalCount = UserData.GetMedalCount();
        // The cached count is reused while the medal count is unchanged since the last
        // calculation.
        if (beforMedalCount == myMedalCount)
        {
            return buyablePropertCountCache;
        }
        beforMedalCount = myMedalCount;
        var buyPropertyList = new List<PropertySetting.RealPropertyData>();
        foreach (var area in PropertySetting.areaList)
        {
            Dictionary<string, PropertySetting.PropertySettingBase[]> stationList = PropertySetting.PropertyListByArea(area);
            foreach (var station in stationList)
            {
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    realPropertyData_temp = PropertySetting.GetRealPropertyData(item);
                    if (realPropertyData_temp.level != 0)
                    {
                        continue;
                    }
                    if (realPropertyData_temp.levelUpCost > myMedalCount)
                    {
                        continue;
                    }
                    buyPropertyList.Add(realPropertyData_temp);
                }
            }
        }
        foreach (var area in PropertySetting.overseasPropertySetting)
        {
            foreach (var station in area.Value)
            {
                foreach (PropertySetting.PropertySettingBase item in station.Value)
                {
                    realPropertyData_temp = PropertySetting.GetRealOverseasPropertyData(item);
                    // Here an enabled overseas property is skipped, because only unheld ones can
                    // be bought.
                    if (PropertySetting.IsEnableProperty(item.id))
                    {
                        continue;
                    }
                    if (realPropertyData_temp.levelUpCost > myMedalCount)
                    {
                        continue;
                    }
                    buyPropertyList.Add(realPropertyData_temp);
                }
            }
        }

        // Sorting by cost lets the count spend medals on the cheapest first: with 100 medals and
        // costs 30, 50, 60, the total goes 70, then 20, then -40, so the result is 2.
        var sortedList = buyPropertyList.OrderBy(n => n.levelUpCost);
        int result = 0;
        foreach (var item in sortedList)
        {
            myMedalCount -= item.levelUpCost;
            // A negative balance means this property cannot be paid for, and every later one costs
            // at least as much.
            if (myMedalCount < 0)
            {
                break;
            }
            result++;
        }
        buyablePropertCountCache = result;
        return result;
    }
}
