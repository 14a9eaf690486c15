/*
 * Holds fixed settings for five shops, keyed by shop id, and turns one of them into a snapshot of
 * the player's shop with GetRealData. Each setting maps a shop level to an unlock farm level, a
 * price, a map position and a bonus. GetRealData reads the shop's current level and the farm level
 * from UserData. It fills in what the shop has now and, if the price map has a next level, what
 * buying that level would cost and give. GetSettingList hands out the same dictionary that
 * GetRealData reads, so changes made through it show up in later snapshots.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopVer2Setting
{
    /// <summary>
    /// Inner dictionaries are keyed by shop level, and every shop here defines levels 1 to 3 in
    /// each map. GetRealData indexes these maps directly, so any level added to price also needs
    /// entries in buyableFarmLevel and bonus, or the lookup throws.
    /// </summary>
    private static Dictionary<string, ShopVer2SettingBase> setting = new Dictionary<string, ShopVer2SettingBase>
    {
        {
            "WeaponShop",
            new ShopVer2SettingBase
            {
                name = "武器屋",
                buyableFarmLevel = new Dictionary<int, int> { { 1, 44 }, { 2, 53 }, { 3, 58 } },
                price = new Dictionary<int, long> { { 1, 2500000L }, { 2, 3400000L }, { 3, 3900000L } },
                position = new Dictionary<int, Vector3>
                {
                    { 1, new Vector3(1157f, -1283f, 0f) },
                    { 2, new Vector3(1157f, -1283f, 0f) },
                    { 3, new Vector3(1157f, -1283f, 0f) }
                },
                presentBoxPosition = new Vector3(17f, -37f, 0f),
                bonus = new Dictionary<int, Dictionary<string, float>>
                {
                    { 1, new Dictionary<string, float> { { "leaderAttackUp", 80f } } },
                    { 2, new Dictionary<string, float> { { "leaderAttackUp", 170f } } },
                    { 3, new Dictionary<string, float> { { "leaderAttackUp", 270f } } }
                }
            }
        },
        {
            "ProtectorShop",
            new ShopVer2SettingBase
            {
                name = "防具屋",
                buyableFarmLevel = new Dictionary<int, int> { { 1, 49 }, { 2, 54 }, { 3, 59 } },
                price = new Dictionary<int, long> { { 1, 3000000L }, { 2, 3500000L }, { 3, 4000000L } },
                position = new Dictionary<int, Vector3>
                {
                    { 1, new Vector3(1744f, -1527f, 0f) },
                    { 2, new Vector3(1744f, -1527f, 0f) },
                    { 3, new Vector3(1744f, -1527f, 0f) }
                },
                presentBoxPosition = new Vector3(10f, -61f, 0f),
                bonus = new Dictionary<int, Dictionary<string, float>>
                {
                    { 1, new Dictionary<string, float> { { "teamAttackUp", 80f } } },
                    { 2, new Dictionary<string, float> { { "teamAttackUp", 170f } } },
                    { 3, new Dictionary<string, float> { { "teamAttackUp", 270f } } }
                }
            }
        },
        {
            "ItemShop",
            new ShopVer2SettingBase
            {
                name = "道具屋",
                buyableFarmLevel = new Dictionary<int, int> { { 1, 50 }, { 2, 55 }, { 3, 60 } },
                price = new Dictionary<int, long> { { 1, 3100000L }, { 2, 3600000L }, { 3, 4100000L } },
                position = new Dictionary<int, Vector3>
                {
                    { 1, new Vector3(2374f, -1860f, 0f) },
                    { 2, new Vector3(2374f, -1860f, 0f) },
                    { 3, new Vector3(2374f, -1860f, 0f) }
                },
                presentBoxPosition = new Vector3(-27f, -73f, 0f),
                bonus = new Dictionary<int, Dictionary<string, float>>
                {
                    { 1, new Dictionary<string, float> { { "teamAttackUp", 80f } } },
                    { 2, new Dictionary<string, float> { { "teamAttackUp", 170f } } },
                    { 3, new Dictionary<string, float> { { "teamAttackUp", 270f } } }
                }
            }
        },
        {
            "MagicShop",
            new ShopVer2SettingBase
            {
                name = "魔法屋",
                buyableFarmLevel = new Dictionary<int, int> { { 1, 51 }, { 2, 56 }, { 3, 61 } },
                price = new Dictionary<int, long> { { 1, 3200000L }, { 2, 3700000L }, { 3, 4200000L } },
                position = new Dictionary<int, Vector3>
                {
                    { 1, new Vector3(491f, -1638f, 0f) },
                    { 2, new Vector3(491f, -1638f, 0f) },
                    { 3, new Vector3(491f, -1638f, 0f) }
                },
                presentBoxPosition = new Vector3(-23f, -154f, 0f),
                bonus = new Dictionary<int, Dictionary<string, float>>
                {
                    { 1, new Dictionary<string, float> { { "teamAttackUp", 80f } } },
                    { 2, new Dictionary<string, float> { { "teamAttackUp", 170f } } },
                    { 3, new Dictionary<string, float> { { "teamAttackUp", 270f } } }
                }
            }
        },
        {
            "SmithShop",
            new ShopVer2SettingBase
            {
                name = "鍛冶屋",
                buyableFarmLevel = new Dictionary<int, int> { { 1, 52 }, { 2, 57 }, { 3, 62 } },
                price = new Dictionary<int, long> { { 1, 3300000L }, { 2, 3800000L }, { 3, 4300000L } },
                position = new Dictionary<int, Vector3>
                {
                    { 1, new Vector3(1031f, -1999f, 0f) },
                    { 2, new Vector3(1031f, -1999f, 0f) },
                    { 3, new Vector3(1031f, -1999f, 0f) }
                },
                presentBoxPosition = new Vector3(-12f, -50f, 0f),
                bonus = new Dictionary<int, Dictionary<string, float>>
                {
                    { 1, new Dictionary<string, float> { { "leaderAttackUp", 80f } } },
                    { 2, new Dictionary<string, float> { { "leaderAttackUp", 170f } } },
                    { 3, new Dictionary<string, float> { { "leaderAttackUp", 270f } } }
                }
            }
        }
    };

    /// <summary>
    /// Builds a new object on every call, so callers must call again after the level or farm level
    /// changes to see current values.
    /// </summary>
    public static RealShopVer2Data GetRealData(string shopId)
    {
        RealShopVer2Data data = new RealShopVer2Data();
        // An id that is not one of the five keys throws KeyNotFoundException before any field is
        // set.
        ShopVer2SettingBase shopSetting = setting[shopId];
        data.id = shopId;
        data.level = UserData.Farm_GetShop2Level(shopId);
        // The level is appended even when it is 0, so an unowned weapon shop gives "WeaponShop_0".
        data.imageName = shopId + "_" + data.level;
        data.presentBoxPosition = shopSetting.presentBoxPosition;
        // A level below 1 skips this block, leaving position at Vector3.zero, bonusType at its
        // field default and bonusValue at 0. A level above 3 has no position entry and would throw
        // here.
        if (data.level >= 1)
        {
            data.position = shopSetting.position[data.level];
            // The loop keeps the last pair it sees; every bonus map here holds exactly one pair,
            // so that pair is the result.
            foreach (KeyValuePair<string, float> entry in shopSetting.bonus[data.level])
            {
                data.bonusType = entry.Key;
                data.bonusValue = entry.Value;
            }
        }
        int nextLevel = data.level + 1;
        // Whether a price exists for the next level is the only test for a further upgrade. At
        // level 3, nextLevel is 4, which has no price, so the else branch runs.
        if (shopSetting.price.ContainsKey(nextLevel))
        {
            // For a weapon shop at level 1, level 2 needs farm level 53: a farm level of 53 gives
            // true and 52 gives false. Price is not compared with the player's money here.
            data.isBuyable = shopSetting.buyableFarmLevel[nextLevel] <= UserData.Farm_GetFarmLevel();
            data.nextLevel = nextLevel;
            data.nextLevelPrice = shopSetting.price[nextLevel];
            // Appending the int puts the level number right after the shop's display name, for
            // example the name followed by "2".
            data.nameForShop = shopSetting.name + data.nextLevel;
            data.imageNameForShop = shopId + "_" + data.nextLevel;
            // Same single-pair rule as the current bonus. This needs a bonus entry for every level
            // that has a price.
            foreach (KeyValuePair<string, float> entry in shopSetting.bonus[nextLevel])
            {
                data.nextBonusType = entry.Key;
                data.nextBonusValue = entry.Value;
            }
        }
        else
        {
            // nextBonusType and nextBonusValue are not reset here, so they keep their field
            // defaults of "leaderAttackUp" and 0.
            data.isBuyable = false;
            data.nextLevel = 0;
            data.nextLevelPrice = 0L;
            data.nameForShop = string.Empty;
            data.imageNameForShop = string.Empty;
        }
        return data;
    }

    /// <summary>
    /// Returns the live static dictionary, not a copy, so any edit by a caller changes later
    /// GetRealData results.
    /// </summary>
    public static Dictionary<string, ShopVer2SettingBase> GetSettingList()
    {
        return setting;
    }

    /// <summary>
    /// One shop's fixed configuration. All per-level maps share level numbers as keys, and
    /// presentBoxPosition is the same at every level.
    /// </summary>
    public class ShopVer2SettingBase
    {
        public string name;

        public Dictionary<int, int> buyableFarmLevel;

        public Dictionary<int, long> price;

        public Dictionary<int, Vector3> position;

        public Vector3 presentBoxPosition;

        public Dictionary<int, Dictionary<string, float>> bonus;
    }

    /// <summary>
    /// A per-call view of one shop. The bonus fields are set only when the matching level exists;
    /// otherwise they keep the defaults declared below.
    /// </summary>
    public class RealShopVer2Data
    {
        public string id;

        public string imageName;

        public int level;

        public bool isBuyable;

        public int nextLevel;

        public long nextLevelPrice;

        public string nameForShop;

        public string imageNameForShop;

        public Vector3 position;

        public Vector3 presentBoxPosition;

        /// <summary>
        /// Stays at this default with bonusValue 0 when the shop level is below 1, so callers
        /// should check level before showing a bonus.
        /// </summary>
        public string bonusType = "leaderAttackUp";

        public float bonusValue;

        public string nextBonusType = "leaderAttackUp";

        public float nextBonusValue;
    }
}
