/*
 * Holds the farm's static balance tables and turns them into data objects for callers. It keeps
 * per-level settings, two shop tables keyed by shop id then shop level (presentation and animation
 * in one, coins and price in the other), plant and big-plant tables, and small keyed tables for
 * the main shop, train, station and balloon. The Get methods read the player's farm level, owned
 * levels and bonuses from UserData, then filter or merge entries into fresh RealShopData,
 * RealPlantData or FarmLevelDataBase objects. IsFarmLevelUp is the only method that writes to
 * UserData, and it relies on GetRealFarmLevelData to decide whether the next level is reached.
 */
using Animation = com.dornetro.unityLibraries.L2.Animator.Animation;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is const, static or a nested type, so the class works as a namespace of tables and
/// helpers. Its static field initialisers build all dictionaries once, when the type is first used,
/// and every method below reads those same shared instances.
/// </summary>
public class FarmSetting {

  /// <summary>
  /// Default duration of one animation frame, used to build most of the time arrays in the
  /// ShopAnimationPartsSetting entries. Scaled forms such as FrameTime * 3, FrameTime * 15 or 3.0F
  /// + FrameTime follow it too. Entries written as plain literals (0.2F, 0.1F, 0.15F) do not, so
  /// changing this constant retimes only the arrays that reference it.
  /// </summary>
  const float FrameTime = 0.2F;
  
  /// <summary>
  /// Settings for one farm level. Table entries fill levelUpExp, the walk-cat cap, the sales
  /// multipliers, the idle sell count and an optional bonus. enableLevelUp and nextLevelUpExp stay
  /// at their defaults in the table and are set only on the copies that GetRealFarmLevelData
  /// builds. levelUpExp on the entry for level N is the cost of moving from N - 1 to N, because
  /// GetRealFarmLevelData reads it from the entry one above the current level; level 1 therefore
  /// leaves it at 0.
  /// </summary>
  public class FarmLevelDataBase {
    // 畑のレベルアップに必要な経験値
    public int levelUpExp;
    //通行猫の数
    public int maxWalkCatCount;
    
    /// <summary>
    /// Every level in the table sets this to 1.0F, as it does the other sales multipliers, so the
    /// value a caller sees varies only through the farmSaleUp factor that GetRealFarmLevelData
    /// multiplies into its copy. The table entry itself is never changed.
    /// </summary>
    public float walkCatTapGoldBase;
    /// <summary>
    /// Scaled by the same 1 + farmSaleUp / 100 factor as walkCatTapGoldBase. For example, a bonus
    /// value of 20 turns the table's 1.0F into 1.2F on the returned copy.
    /// </summary>
    public float specialWalkCatTapGoldBase;
    /// <summary>
    /// Also scaled by the farmSaleUp factor on the copy; the table keeps 1.0F for every level.
    /// </summary>
    public float mainShopGoldBase;
    /// <summary>
    /// Scaled by the farmSaleUp factor in GetRealFarmLevelData, the same way as mainShopGoldBase.
    /// </summary>
    public float shopGoldBase;
    /// <summary>
    /// Scaled by the farmSaleUp factor. With a bonus of 50, for example, the copy holds 1.5F.
    /// </summary>
    public float plantGoldBase;
    /// <summary>
    /// Scaled by the farmSaleUp factor in the same way as plantGoldBase.
    /// </summary>
    public float bigPlantGoldBase;
    /// <summary>
    /// The only multiplier that GetRealFarmLevelData copies without the farmSaleUp factor, so a
    /// sales bonus leaves it at its table value of 1.0F.
    /// </summary>
    public float trainBase;
    /// <summary>
    /// Scaled by the farmSaleUp factor on the copy, like the shop and plant multipliers.
    /// </summary>
    public float bigMashroomBase;
    /// <summary>
    /// Scaled by the farmSaleUp factor on the copy, like the shop and plant multipliers.
    /// </summary>
    public float wildBillBase;
    
    /// <summary>
    /// Copied unchanged by GetRealFarmLevelData with no bonus applied. Every level in the table
    /// sets 20.
    /// </summary>
    public int absenceSellCountAtOneMinute;

    // 畑のレベルアップで入るボーナス
    public Prize.PrizeSettingBase levelUpBonus = null;

    // 内部的に使う変数
    // 次のレベルにアップすることが可能か（レベルの最大値の時はfalseになる。range[1-max]）
    public bool enableLevelUp;
    // 次のレベルにアップするのに必要な経験値（レベルの最大値の時は0）
    public int nextLevelUpExp;
  };
  
  /// <summary>
  /// Keys 2 and 3, shared with mainShopPrice, map to farm levels 3 and 5. There is no key 1, so the
  /// indexer throws KeyNotFoundException for 1, while ContainsKey and TryGetValue report it as
  /// absent.
  /// </summary>
  public static Dictionary<int, int> mainShopBuyableFarmLevel = new Dictionary<int, int> { { 2, 3 }, { 3, 5 } };
  /// <summary>
  /// Uses the same keys as mainShopBuyableFarmLevel. Keep the two key sets identical when editing,
  /// because a key present in only one of them makes an indexer lookup in the other throw.
  /// </summary>
  public static Dictionary<int, int> mainShopPrice = new Dictionary<int, int> { { 2, 222 }, { 3, 333 } };

  /// <summary>
  /// Keys 1 to 3, shared with trainPrice and trainFlyingCoinCount, map to farm levels 5, 15 and 24.
  /// These three dictionaries have no key 0, unlike trainBonus.
  /// </summary>
  public static Dictionary<int, int> trainBuyableFarmLevel = new Dictionary<int, int>{{1, 5}, {2, 15}, {3, 24} };
  /// <summary>
  /// Key 1 costs 0, so the first key is free once its farm level in trainBuyableFarmLevel is
  /// reached. Keys 2 and 3 each cost 100000.
  /// </summary>
  public static Dictionary<int, int> trainPrice = new Dictionary<int, int> { { 1, 0 }, { 2, 100000 }, { 3, 100000 } };
  /// <summary>
  /// Has an extra key 0, so a lookup with 0 returns 0 instead of throwing. Keys 0 and 1 both give
  /// 0; keys 2 and 3 give 10.0F and 20.0F.
  /// </summary>
  public static Dictionary<int, float> trainBonus = new Dictionary<int, float> { { 0, 0 }, { 1, 0 }, { 2, 10.0F }, { 3, 20.0F } };

  /// <summary>
  /// Coin counts for keys 1 to 3 (180, 200, 210). Key 0 is absent, as it is in trainPrice.
  /// </summary>
  public static Dictionary<int, int> trainFlyingCoinCount = new Dictionary<int, int> { { 1, 180 }, { 2, 200 }, { 3, 210 } };

  /// <summary>
  /// Same shape as the train tables. Keys 1 to 3 map to farm levels 5, 17 and 26, which differ from
  /// the train thresholds only for keys 2 and 3.
  /// </summary>
  public static Dictionary<int, int> stationBuyableFarmLevel = new Dictionary<int, int>{{1, 5}, {2, 17}, {3, 26} };
  /// <summary>
  /// Unlike trainPrice, key 1 here is not free (20000); keys 2 and 3 cost 100000.
  /// </summary>
  public static Dictionary<int, int> stationPrice = new Dictionary<int, int> { { 1, 20000 }, { 2, 100000 }, { 3, 100000 } };
  /// <summary>
  /// Same values and extra key 0 as trainBonus, so a lookup with 0 gives 0 rather than throwing.
  /// </summary>
  public static Dictionary<int, float> stationBonus = new Dictionary<int, float> { { 0, 0 }, { 1, 0 }, { 2, 10.0F }, { 3, 20.0F } };
  
  /// <summary>
  /// A single farm-level threshold of 43 rather than a keyed table like the train and station
  /// values.
  /// </summary>
  public static int balloonBuyableFarmLevel = 43;

  //ファームレベルの設定　キーはレベル
  private static Dictionary<int, FarmLevelDataBase> farmLevelSettings = new Dictionary<int, FarmLevelDataBase>
  {
    {1, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        
        absenceSellCountAtOneMinute = 20,
      }
    },
    {2, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,
        levelUpExp = 20,
      }
    },
    {3, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 40,
      }
    },
    {4, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 60,

        levelUpBonus = new Prize.PrizeSettingBase // このレベルにするとき得られるボーナスがコイン20000枚
        {
          type = "gold",
          value = "20000",
        },
      }
    },
    {5, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 80,

        levelUpBonus = new Prize.PrizeSettingBase // このレベルにするとき得られるボーナスがコイン20000枚
        {
          type = "gold",
          value = "20000",
        },
      }
    },
    {6, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 90,
      }
    },
    {7, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 100,
      }
    },
    {8, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 400,
      }
    },
    {9, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 500,
      }
    },
    {10, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 600,
      }
    },
    {11, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 700,
      }
    },
    {12, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 800,
      }
    },
    {13, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 900,
      }
    },
    {14, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1000,
      }
    },
    {15, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1100,
      }
    },
    {16, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1200,
      }
    },
    {17, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1300,
      }
    },
    {18, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1400,
      }
    },
    {19, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1500,
      }
    },
    {20, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1600,
      }
    },
    {21, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1700,
      }
    },
    {22, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1800,
      }
    },
    {23, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1900,
      }
    },
    {24, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2000,
      }
    },
    {25, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2100,
      }
    },
    {26, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2200,
      }
    },
    {27, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2300,
      }
    },
    {28, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2400,
      }
    },
    {29, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2500,
      }
    },
    {30, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2600,
      }
    },
    {31, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2700,
      }
    },
    {32, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2800,
      }
    },
    {33, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 2900,
      }
    },
    {34, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 10000,
      }
    },
    {35, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 20000,
      }
    },
    {36, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 30000,
      }
    },
    {37, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 40000,
      }
    },
    {38, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 50000,
      }
    },
    {39, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 55000,
      }
    },
    {40, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 100000,
      }
    },
    {41, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 200000,
      }
    },
    {42, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 300000,
      }
    },
    {43, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 400000,
      }
    },
    {44, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 400000,
      }
    },
    {45, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 50,
      }
    },
    {46, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 1000,
      }
    },
    {47, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 3000,
      }
    },
    {48, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 5000,
      }
    },
    {49, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 7000,
      }
    },
    {50, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 10000,
      }
    },
    {51, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 30000,
      }
    },
    {52, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 50000,
      }
    },
    {53, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 70000,
      }
    },
    {54, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 90000,
      }
    },
    {55, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 110000,
      }
    },
    {56, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 130000,
      }
    },
    {57, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 150000,
      }
    },
    {58, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 170000,
      }
    },
    {59, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 190000,
      }
    },
    {60, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 210000,
      }
    },
    {61, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 230000,
      }
    },
    {62, new FarmLevelDataBase
      {
        maxWalkCatCount = 20,
        walkCatTapGoldBase = 1.0F, // 動く猫をタップしたときに入るお金の乗数は100%。
        specialWalkCatTapGoldBase = 1.0F, // 特別な動く猫をタップしたときに入るお金の乗数は100%。
        mainShopGoldBase = 1.0F, // メインショップの売り上げ乗数は100%。
        shopGoldBase = 1.0F, // 各ショップの売り上げ乗数は100%。
        plantGoldBase = 1.0F, // 植物の売り上げ乗数は100%。
        bigPlantGoldBase = 1.0F, // 大きい植物の売り上げ乗数は100%。
        trainBase = 1.0F, //トレインの売上乗数は１００％
        bigMashroomBase = 1.0F, //巨大しいたけの売上乗数は100%
        wildBillBase = 1.0F, //WildBillの売上乗数は100%
        absenceSellCountAtOneMinute = 20,

        levelUpExp = 250000,
      }
    }
  };

  //個別ショップのレベルの設定　キーはショップID
  private static Dictionary<string, Dictionary<int, ShopSettingBase2>> shopSettings2 = new Dictionary<string, Dictionary<int, ShopSettingBase2>>
  {
    {
      "Pudding", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 30,     // コインが撒かれる最小
            maxScatterCoinCount = 100,   // コインが撒かれる最大
            goldPerSecondMagnification = 1.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 1470, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 1000,
          }
        },
        {
          2, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 50 * 2,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2342, // 最大の売り上げ乗数 バランスの枠外
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか

            buyableType = "gold",
            price = 250000,
          }
        }
      }
    },
    {
      "Onigiri", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 40,     // コインが撒かれる最小
            maxScatterCoinCount = 40 + 65 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 1.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 1715, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 5000,
          }
        },
      }
    },
    {
      "Sweets", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 50,     // コインが撒かれる最小
            maxScatterCoinCount = 50 + 60 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 1813, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 6000,
          }
        },
      }
    },
    {
      "Bakery", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 55 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 1911, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 7000,
          }
        },
      }
    },
    {
      "Mochi", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 60 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2009, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 8000,
          }
        },
      }
    },
    {
      "Milk", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 65 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2036, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 9000,
          }
        },
      }
    },
    {
      "FryPan", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 70 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2062, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 10000,
          }
        },
      }
    },
    {
      "Steak", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 73 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2089, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 11000,
          }
        },
      }
    },
    {
      "Crab", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 76 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2115, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 12000,
          }
        },
      }
    },
    {
      "Chicken", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 79 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2142, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 13000,
          }
        },
      }
    },
    {
      "Fugu", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 82 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2169, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 14000,
          }
        },
      }
    },
    {
      "Juice", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 85 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2195, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 15000,
          }
        },
      }
    },
    {
      "Cake", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 88 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2222, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 16000,
          }
        },
      }
    },
    {
      "Sushi", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 91 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2248, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 17000,
          }
        },
      }
    },
    {
      "Maid", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 94 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2275, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 18000,
          }
        },
      }
    },
    {
      "Cafe", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 97 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2302, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 19000,
          }
        },
      }
    },
    {
      "KyoukaFruit", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 120 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 5.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 3200, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "dia",
            price = 1000,
          }
        },
      }
    },
    {
      "SakuraSweets", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 120 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 5.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 3200, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "dia",
            price = 1000,
          }
        },
      }
    },
    {
      "DonguriWepon", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2302, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 100000,
          }
        },
      }
    },
    {
      "NewsPaperProtector", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2312, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 150000,
          }
        },
      }
    },
    {
      "PigBank", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2322, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 200000,
          }
        },
      }
    },
    {
      "Sandpit", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2332, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 200000,
          }
        },
      }
    },
    {
      "Mammoth", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2342, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 500000,
          }
        },
      }
    },
    {
      "WatermelonCrasher", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2352, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 1000000,
          }
        },
      }
    },
    {
      "SunnySideUp", new Dictionary<int, ShopSettingBase2>
      {
        {
          1, new ShopSettingBase2
          {
            minScatterCoinCount = 60,     // コインが撒かれる最小
            maxScatterCoinCount = 60 + 100 * 1,   // コインが撒かれる最大
            goldPerSecondMagnification = 2.0F, // 1秒毎に売り上げが上がる乗数
            maxGoldMagnification = 2362, // 最大の売り上げ乗数
            buyerComingCycleSecond = 10.0F, // 一人が来た後、何秒後に次のお客さんが来るか
            
            buyableType = "gold",
            price = 2000000,
          }
        },
      }
    },
  };

  //個別ショップの設定　キーはショップID
  private static Dictionary<string, Dictionary<int, ShopSettingBase>> shopSettings = new Dictionary<string, Dictionary<int, ShopSettingBase>>
  {
    {
      "Pudding", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "プリン屋さん",
            spriteTextureName = "ShopSprite_2",
            waiterImageName = "Waiter",
            waiterSignFrameCount = 4,
            itemCount = 1,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[1]{ 111 }, // やきたて
            
            roadNumber = 3,
            entrancePositionX = -1102,
            tablePosition = new Vector2(-1224, 355),
            initializeAction = (t) =>
            {
              // initializeAction receives the ShopContoller that owns this shop's view. The
              // SsSprite on the SSImage child is found through TF each time instead of being
              // stored. It is set to frame 0 with a PlayCount of 1 and paused, so a later Play
              // starts from the first frame and runs once.
              var ss = t.TF.Find("SSImage").GetComponent<SsSprite>();
              ss.AnimFrame = 0;
              ss.PlayCount = 1;
              ss.Pause();
              // The component is disabled only after the reset. Both steps act on the same
              // SsSprite, and onClickAction is the place that enables it again. If SSImage is
              // missing, Transform.Find returns null and the GetComponent call throws, so the shop
              // prefab must contain that child.
              t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = false;
            },
            onClickAction = (t) =>
            {
              // The component is enabled before the rewind and Play. Because AnimFrame is set back
              // to 0 on every click, a second click restarts the one-shot animation from its first
              // frame rather than continuing it.
              t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = true;
              var ss = t.TF.Find("SSImage").GetComponent<SsSprite>();
              ss.AnimFrame = 0;
              ss.Play();
              // Queues, through AddWaitTask with a 2F argument, a task named SsSpriteDisable. Its
              // callback disables the SsSprite again, returning it to the state initializeAction
              // left. The callback searches SSImage again at that time instead of capturing ss.
              t.AddWaitTask("SsSpriteDisable", 2F, null, () => { t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = false; });
            },

            buyableFarmLevel = 1,
            harvestSEFileName = "SE_0008_",
          }
        },
        {
          2, new ShopSettingBase
          {
            name = "プリンアラモード",
            spriteTextureName = "ShopSprite_16",
            waiterImageName = "Pudding2_Waiter",
            waiterSignFrameCount = 10,
            waiterBowFrameCount = 8,
            waiterStockFrameCount = 10,
            itemEnableWait = 2.7F,
            itemCount = 1,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[1] { 223 }, // プリンアアラモード
            
            roadNumber = 3,
            entrancePositionX = -1036,
            tablePosition = new Vector2(-1171, 417),
            initializeAction = (t) =>
            {
              // Level 2 of the same shop repeats level 1's SSImage reset. The ShopSettingBase
              // entry around it overrides the class defaults with waiterBowFrameCount 8,
              // waiterStockFrameCount 10 and itemEnableWait 2.7F.
              var ss = t.TF.Find("SSImage").GetComponent<SsSprite>();
              ss.AnimFrame = 0;
              ss.PlayCount = 1;
              ss.Pause();
              // Disabled after the reset, as at level 1, so the animation stays inactive until a
              // click enables it.
              t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = false;
            },
            onClickAction = (t) =>
            {
              // Same click sequence as level 1: enable, rewind to frame 0, play, then schedule the
              // disable.
              t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = true;
              var ss = t.TF.Find("SSImage").GetComponent<SsSprite>();
              ss.AnimFrame = 0;
              ss.Play();
              // Uses the same task name and the same 2F argument as level 1, so both Pudding
              // levels keep the animation active for the same span.
              t.AddWaitTask("SsSpriteDisable", 2F, null, () => { t.TF.Find("SSImage").GetComponent<SsSprite>().enabled = false; });
            },

            buyableFarmLevel = 38,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Onigiri", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "おにぎり屋さん",
            spriteTextureName = "ShopSprite_4",
            waiterImageName = "Onigiri_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 3, 4, 60 }, // おにぎり(梅)、おにぎり(鮭)、おにぎり(こんぶ)
            
            roadNumber = 2,
            entrancePositionX = -326,
            tablePosition = new Vector2(-202, 523),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // objectUrl holds a slash-separated path in the same BigJumpObject/… and
                // SmallJumpObecjt/… form that the action code below passes to TF.Find. The time
                // array gives one duration per entry. Because every entry here is FrameTime, the
                // full cycle is the entry count times 0.2.
                objectUrl = "BigJumpObject/Fire",
                spriteTextureName = "ShopSprite_4",
                imageName = "Onigiri_Fire", // かまどの火
                time = new float[]{ FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
            },

            buyableFarmLevel = 2,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Sweets", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "お菓子屋さん",
            spriteTextureName = "ShopSprite_9",
            waiterImageName = "Sweets_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 24, 94, 142 }, // プリンアラモード(リンゴ)、スコーン、ドーナッツ
            
            roadNumber = 3,
            entrancePositionX = -1343,
            tablePosition = new Vector2(-1514, 276),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // The Sweets parts mix a long hold with runs of FrameTime. The magician starts
                // with 3.0F + 1.0F = 4.0 and ends with 1.0F + FrameTime = 1.2, and the Star2 part
                // uses the same pattern. The cooking cat, spoon and vase hold 3.0F + FrameTime =
                // 3.2 near the end, then 1.0F + 1.0F = 2.0 and a closing 0.206F. The star's five
                // FrameTime entries plus FrameTime * 3 sum to 1.6.
                objectUrl = "BigJumpObject/Magician",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_MagicianCat",
                time = new float[]
                {
                  3.0F + 1.0F,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  1.0F + FrameTime,
                },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/CookCat",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_CookingCat",
                time = new float[]
                {
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  3.0F + FrameTime,
                  FrameTime,
                  1.0F + 1.0F,
                  0.206F,
                },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Spoon",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_Spoon",
                time = new float[]
                {
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  3.0F + FrameTime,
                  FrameTime,
                  1.0F + 1.0F,
                  0.206F,
                },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Vase",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_VaseTop",
                time = new float[]
                {
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  3.0F + FrameTime,
                  FrameTime,
                  1.0F + 1.0F,
                  0.206F,
                },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "SmallJumpObecjt/Star",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_WaiterStar",
                time = new float[]
                {
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime * 3,
                },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Star2",
                spriteTextureName = "ShopSprite_9",
                imageName = "Sweets_MagicianCatStar",
                time = new float[]
                {
                  3.0F + 1.0F,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  FrameTime,
                  1.0F + FrameTime,
                },
              },
            },

            buyableFarmLevel = 3,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Bakery", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "パン屋さん",
            spriteTextureName = "ShopSprite_1",
            waiterImageName = "Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 8, 106, 69 }, // パン、やきたてパン、クランボルグ
            
            roadNumber = 2,
            entrancePositionX = 34,
            tablePosition = new Vector2(154, 349),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Written as literals rather than FrameTime, so changing FrameTime does not affect
                // it. The five entries sum to 0.2 + 0.175 + 0.15 + 0.15 + 0.175 = 0.85, with
                // shorter middle entries.
                objectUrl = "BigJumpObject/Fire",
                spriteTextureName = "ShopSprite_1",
                imageName = "Fire", // かまどの火
                time = new float[]{ 0.2F, 0.175F, 0.15F, 0.15F, 0.175F },
              },
            },

            buyableFarmLevel = 4,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Mochi", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "お餅屋さん",
            spriteTextureName = "ShopSprite_11",
            waiterImageName = "Mochi_Waiter",
            waiterSignFrameCount = 6,
            itemCount = 3,
            itemImage = new int[3] { 91, 129, 152 }, // お餅（お雑煮）、お餅（お汁粉）、お餅（いちご大福）
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 2,
            entrancePositionX = 487,
            tablePosition = new Vector2(594, 120),
            initializeAction = (t) =>
            {
              // Mochi drives two SsSprite children under BigJumpObject, mochiSS1 and mochiSS2.
              // Each is reset the same way as the Pudding sprite: frame 0, one play, paused.
              var ss1 = t.TF.Find("BigJumpObject/mochiSS1").GetComponent<SsSprite>();
              ss1.AnimFrame = 0;
              ss1.PlayCount = 1;
              ss1.Pause();
              // The second sprite gets an identical reset, so both start on frame 0 when a click
              // plays them together.
              var ss2 = t.TF.Find("BigJumpObject/mochiSS2").GetComponent<SsSprite>();
              ss2.AnimFrame = 0;
              ss2.PlayCount = 1;
              ss2.Pause();
              // Both components are disabled only after their resets, and onClickAction is where
              // both are enabled again.
              t.TF.Find("BigJumpObject/mochiSS1").GetComponent<SsSprite>().enabled = false;
              t.TF.Find("BigJumpObject/mochiSS2").GetComponent<SsSprite>().enabled = false;
            },
            onClickAction = (t) =>
            {
              // Both sprites are enabled before either is rewound, so the pair starts playing in
              // the same callback.
              t.TF.Find("BigJumpObject/mochiSS1").GetComponent<SsSprite>().enabled = true;
              t.TF.Find("BigJumpObject/mochiSS2").GetComponent<SsSprite>().enabled = true;
              // Each sprite is rewound to frame 0 before Play, so repeated clicks restart both
              // from the start.
              var ss1 = t.TF.Find("BigJumpObject/mochiSS1").GetComponent<SsSprite>();
              ss1.AnimFrame = 0;
              ss1.Play();
              // The second sprite follows the same rewind and Play as the first, keeping the two
              // on matching frames.
              var ss2 = t.TF.Find("BigJumpObject/mochiSS2").GetComponent<SsSprite>();
              ss2.AnimFrame = 0;
              ss2.Play();
              // Uses the same SsSpriteDisable task name as Pudding but a 5F argument instead of
              // 2F. One callback disables both sprites, so they go inactive together.
              t.AddWaitTask("SsSpriteDisable", 5F, null, () => { t.TF.Find("BigJumpObject/mochiSS1").GetComponent<SsSprite>().enabled = false; t.TF.Find("BigJumpObject/mochiSS2").GetComponent<SsSprite>().enabled = false; });
            },
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Three parts with their own cycles: the cooking cat's four FrameTime entries sum
                // to 0.8. The tail holds 2.0F before a run of FrameTime entries. The fire uses
                // FrameTime only, so its cycle is its entry count times 0.2.
                objectUrl = "SmallJumpObecjt/CookCat",
                spriteTextureName = "ShopSprite_11",
                imageName = "Mochi_CookingCat",
                time = new float[] { FrameTime, FrameTime, FrameTime, FrameTime }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "SmallJumpObecjt/Tail",
                spriteTextureName = "ShopSprite_11",
                imageName = "Mochi_CookingCatTail",
                time = new float[] { 2.0F, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Fire",
                spriteTextureName = "ShopSprite_11",
                imageName = "Mochi_Fire",
                time = new float[]{ FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
            },

            buyableFarmLevel = 6,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Milk", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "牛乳屋さん",
            spriteTextureName = "ShopSprite_8",
            waiterImageName = "Milk_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 153, 93, 154 }, // ミルクココナッツ、プリンアラモード(牛乳)、生チョコ
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 3,
            entrancePositionX = -1719,
            tablePosition = new Vector2(-1871, 104),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // The cow mixes literals and FrameTime multiples: 0.15, 0.2, a 2.0 hold, then
                // 0.35, 0.25, 0.2, 0.15, 0.2, 0.25, 0.35, 0.25 and 0.2. The twelve entries sum to
                // 4.55. A new FrameTime rescales every entry except the first 0.15 and the 2.0
                // hold.
                objectUrl = "BigJumpObject/Cow", // 牛
                spriteTextureName = "ShopSprite_8",
                imageName = "Milk_Cow",
                time = new float[]
                {
                  0.15F,
                  FrameTime * 1,
                  2.0F,
                  FrameTime * 1.75F,
                  FrameTime * 1.25F,
                  FrameTime * 1,
                  FrameTime * 0.75F,
                  FrameTime * 1,
                  FrameTime * 1.25F,
                  FrameTime * 1.75F,
                  FrameTime * 1.25F,
                  FrameTime * 1,
                },
              },
            },

            buyableFarmLevel = 9,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "FryPan", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "フライパン屋さん",
            spriteTextureName = "ShopSprite_6",
            waiterImageName = "FryPan_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 1, 17, 86 }, // いちごサンド (朝食)、いちごオムレツ、ミックスピザ
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 1,
            entrancePositionX = -1535,
            tablePosition = new Vector2(-1426, 1139),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // The tail starts with a 2.0F hold followed by FrameTime entries. The fire's seven
                // FrameTime entries sum to 1.4. The egg's two 0.1F literals make a 0.2 cycle that
                // does not follow FrameTime.
                objectUrl = "BigJumpObject/CookCatTail",
                spriteTextureName = "ShopSprite_6",
                imageName = "FryPan_CookingCatTail",
                time = new float[]{ 2.0F, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Fire",
                spriteTextureName = "ShopSprite_6",
                imageName = "FryPan_Fire",
                time = new float[]{ FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Egg",
                spriteTextureName = "ShopSprite_6",
                imageName = "FryPan_BaconEgg",
                time = new float[]{ 0.1F, 0.1F },
              },
            },

            buyableFarmLevel = 19,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Steak", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "ステーキ屋さん",
            spriteTextureName = "ShopSprite_7",
            waiterImageName = "Steak_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 65, 79, 155 }, // シュークリーム(朝食)、シュークリーム(夕食)、ステーキ
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 1,
            entrancePositionX = -2000,
            tablePosition = new Vector2(-1870, 1348),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // The tail runs eight FrameTime entries, then FrameTime*15 = 3.0, then more
                // FrameTime entries, so its hold sits in the middle and scales with FrameTime. The
                // meat's two 0.1F literals give a fixed 0.2 cycle.
                objectUrl = "SmallJumpObecjt/CookCatTail",
                spriteTextureName = "ShopSprite_7",
                imageName = "Steak_CookingCatTail",
                time = new float[]{ FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime*15, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Fire",
                spriteTextureName = "ShopSprite_7",
                imageName = "Steak_Fire",
                time = new float[]{ FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Stake",
                spriteTextureName = "ShopSprite_7",
                imageName = "Steak_Meat",
                time = new float[]{ 0.1F, 0.1F },
              },
            },

            buyableFarmLevel = 20,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Crab", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "カニ屋さん",
            spriteTextureName = "ShopSprite_1",
            waiterImageName = "Crab_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 57, 156, 157 }, // あずき(オレンジ)、あずき(スイカ)、あずき(にんご)
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 4,
            entrancePositionX = 1047,
            tablePosition = new Vector2(1144, 1899),
            animationParts = new ShopAnimationPartsSetting[] { },
            
            buyableFarmLevel = 21,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Chicken", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "チキンの丸焼き屋さん",
            spriteTextureName = "ShopSprite_5",
            waiterImageName = "Chicken_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 25, 29, 151 }, // まるやき、唐揚げ、炙り焼き
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 6,
            entrancePositionX = 1730,
            tablePosition = new Vector2(1819, 1562),
            animationParts = new ShopAnimationPartsSetting[] { },
          
            buyableFarmLevel = 22,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Fugu", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "ふぐ屋さん",
            spriteTextureName = "ShopSprite_6",
            waiterImageName = "Fugu_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 158, 159, 160 }, // フグの薄造り、フグ鍋、フグ炙り
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 4,
            entrancePositionX = 635,
            tablePosition = new Vector2(726, 2100),
            animationParts = new ShopAnimationPartsSetting[] { },
          
            buyableFarmLevel = 23,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Juice", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "ジュース屋さん",
            spriteTextureName = "ShopSprite_3",
            waiterImageName = "Juice_Waiter",
            waiterSignFrameCount = 8,
            itemCount = 3,
            itemImage = new int[3] { 70, 144, 141 }, // オレンジジュース、巨大フルーツジュース、レモネード
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 6,
            entrancePositionX = 2100,
            tablePosition = new Vector2(2194, 1373),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Five parts with separate cycles. The barrel screw uses 1.0F / 4.0F five times,
                // summing to 1.25. Each gear has three 0.2F entries summing to 0.6. The fruit cat
                // is 3.0 + 0.2 + 1.0 + 0.2 = 4.4. The bicycle cat's four FrameTime entries sum to
                // 0.8.
                objectUrl = "BigJumpObject/TaruNaka",
                spriteTextureName = "ShopSprite_3",
                imageName = "Juice_BarrelScrew",
                time = new float[] { 1.0F / 4.0F, 1.0F / 4.0F, 1.0F / 4.0F, 1.0F / 4.0F, 1.0F / 4.0F },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Haguruma1",
                spriteTextureName = "ShopSprite_3",
                imageName = "Juice_SmallGear",
                time = new float[] { 0.2F, 0.2F, 0.2F }
            },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/FruitCat",
                spriteTextureName = "ShopSprite_3",
                imageName = "Juice_FruitCat",
                time = new float[] { 3.0F, 0.2F, 1.0F, 0.2F }
              },
              new ShopAnimationPartsSetting
            {
              objectUrl = "SmallJumpObecjt/BicycleCat",
              spriteTextureName = "ShopSprite_3",
              imageName = "Juice_BicycleCat",
              time = new float[] { FrameTime, FrameTime, FrameTime, FrameTime }
            },
              new ShopAnimationPartsSetting
            {
              objectUrl = "SmallJumpObecjt/Haguruma2",
              spriteTextureName = "ShopSprite_3",
              imageName = "Juice_BigGear",
              time = new float[] { 0.2F, 0.2F, 0.2F }
            },
            },

            buyableFarmLevel = 25,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Cake", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "ケーキ屋さん",
            spriteTextureName = "ShopSprite_11",
            waiterImageName = "Cake_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 19, 11, 9 }, // チーズケーキ、フルーツケーキ、ホールケーキ
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 5,
            entrancePositionX = 2095,
            tablePosition = new Vector2(1969, 2009),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // The three candle parts have identical time arrays of six 0.1F entries, each
                // summing to 0.6. Being literals, they do not change with FrameTime.
                objectUrl = "BigJumpObject/FireCenter",
                spriteTextureName = "ShopSprite_11",
                imageName = "Cake_CandleCenter", // ろうそく中央
                time = new float[] { 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/FireLeft",
                spriteTextureName = "ShopSprite_11",
                imageName = "Cake_CandleLeft", // ろうそく左
                time = new float[] { 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, },
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/FireRight",
                spriteTextureName = "ShopSprite_11",
                imageName = "Cake_CandleRight", // ろうそく右
                time = new float[] { 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, 0.1F, },
              },
            },

            buyableFarmLevel = 27,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Sushi", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "お寿司屋さん",
            spriteTextureName = "ShopSprite_4",
            waiterImageName = "Sushi_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 41, 40, 42 }, // つまみ(ちらし)、つまみ(軍艦巻き)、つまみ(おまかせ)
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 4,
            entrancePositionX = 220,
            tablePosition = new Vector2(296, 2304),
            animationParts = new ShopAnimationPartsSetting[] { },

            buyableFarmLevel = 29,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Maid", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "メイド喫茶",
            spriteTextureName = "ShopSprite_10",
            waiterImageName = "Maid_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 97, 133, 116 }, // ホワイトシチュー、メイド特製激辛フライ、メイド特製激辛ラーメン
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 6,
            entrancePositionX = 2515,
            tablePosition = new Vector2(2616, 1166),
            animationParts = new ShopAnimationPartsSetting[] { },
            
            buyableFarmLevel = 31,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "Cafe", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "アリスのティーカップ",
            spriteTextureName = "ShopSprite_5",
            waiterImageName = "Cafe_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemImage = new int[3] { 118, 120, 117 }, // ミックスサンド、ハンバーグウインナー、冒険者の晩御飯
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 5,
            entrancePositionX = 2534,
            tablePosition = new Vector2(2394, 2213),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // A 3.0F hold followed by five FrameTime entries, giving a 4.0 cycle.
                objectUrl = "SmallJumpObecjt/Tail", // 猫しっぽ
                spriteTextureName = "ShopSprite_5",
                imageName = "Cafe_Tail",
                time = new float[]{ 3.0F, FrameTime, FrameTime, FrameTime, FrameTime, FrameTime, }
              },
            },
            
            buyableFarmLevel = 33,
            harvestSEFileName = "SE_0008_",
          }
        },
      }
    },
    {
      "DonguriWepon", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "どんぐりの武器屋さん",
            spriteTextureName = "ShopSprite_12",
            waiterImageName = "DonguriWepon_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 225, 222, 221 }, // どんぐり爆弾、どんぐりバット、どんぐり９
            
            roadNumber = 12,
            entrancePositionX = 507,
            tablePosition = new Vector2(654, -606),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
            {
              // Literal durations 0.8, 0.2, 0.2, 0.4, 0.2, 0.2 and 0.2 sum to 2.2.
              objectUrl = "BigJumpObject/DonguriWeponCat",
              spriteTextureName = "ShopSprite_12",
              imageName = "DonguriWepon_Cat",
              time = new float[] { 0.8F, 0.2F, 0.2F, 0.4F, 0.2F, 0.2F, 0.2F }
            },
            },

            buyableFarmLevel = 34,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "NewsPaperProtector", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "新聞紙の防具屋さん",
            spriteTextureName = "ShopSprite_13",
            waiterImageName = "NewsPaperProtector_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 230, 227, 229 }, // 新聞紙ガード、新聞紙ブレード、新聞紙ランス
            
            roadNumber = 12,
            entrancePositionX = 938,
            tablePosition = new Vector2(1104, -829),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Four parts. Cat1's body has four 0.2F entries (0.8) and its tail six (1.2).
                // Cat2's body holds 2.0F and then five 0.2F entries (3.0), and its tail has six
                // (1.2).
                objectUrl = "SmallJumpObecjt/Cat1_Body",
                spriteTextureName = "ShopSprite_13",
                imageName = "NewsPaperProtector_Cat1_Body",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "SmallJumpObecjt/Cat1_Tail",
                spriteTextureName = "ShopSprite_13",
                imageName = "NewsPaperProtector_Cat1_Tail",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat2_Body",
                spriteTextureName = "ShopSprite_13",
                imageName = "NewsPaperProtector_Cat2_Body",
                time = new float[] { 2.0F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat2_Tail",
                spriteTextureName = "ShopSprite_13",
                imageName = "NewsPaperProtector_Cat2_Tail",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
            },

            buyableFarmLevel = 35,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "PigBank", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "ぶたの銀行",
            spriteTextureName = "ShopSprite_15",
            waiterImageName = "PigBank_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 232, 231, 233 }, // 現金一万円、金の延べ棒、ダイヤモンドの欠片
            
            roadNumber = 14,
            entrancePositionX = -266,
            tablePosition = new Vector2(-131, -976),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Cat1 is 0.2, six 0.15 entries, then 0.2, summing to 1.3. Cat2's body has three
                // 0.2F entries (0.6), its face two 0.6F entries (1.2) and its tail six 0.2F
                // entries (1.2).
                objectUrl = "BigJumpObject/Cat1",
                spriteTextureName = "ShopSprite_15",
                imageName = "PigBank_Cat1",
                time = new float[] { 0.2F, 0.15F, 0.15F, 0.15F, 0.15F, 0.15F, 0.15F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat2_Body",
                spriteTextureName = "ShopSprite_15",
                imageName = "PigBank_Cat2_Body",
                time = new float[] { 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat2_Face",
                spriteTextureName = "ShopSprite_15",
                imageName = "PigBank_Cat2_Face",
                time = new float[] { 0.6F, 0.6F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat2_Tail",
                spriteTextureName = "ShopSprite_15",
                imageName = "PigBank_Cat2_Tail",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
            },

            buyableFarmLevel = 36,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Sandpit", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "夢の砂場",
            spriteTextureName = "ShopSprite_14",
            waiterImageName = "Sandpit_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 226, 220, 219 }, // 超高級（？）パフェ、超絶トッピング（？）パフェ、超爆裂（？）パフェ
            
            roadNumber = 14,
            entrancePositionX = 198,
            tablePosition = new Vector2(338, -1218),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                // Five literal-timed parts. The flag and the cat body each have eight 0.2F entries
                // (1.6), the tail six (1.2) and the lantern ten (2.0). The notes hold 1.2F, then
                // three 0.2F entries, for 1.8.
                objectUrl = "BigJumpObject/Flag",
                spriteTextureName = "ShopSprite_14",
                imageName = "Sandpit_Obj5_Flag",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat_Body",
                spriteTextureName = "ShopSprite_14",
                imageName = "Sandpit_Cat_Body",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Cat_Tail",
                spriteTextureName = "ShopSprite_14",
                imageName = "Sandpit_Cat_Tail",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Chochin",
                spriteTextureName = "ShopSprite_14",
                imageName = "Sandpit_Obj6_Chochin",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Onpu",
                spriteTextureName = "ShopSprite_14",
                imageName = "Sandpit_Cat_Onpu",
                time = new float[] { 1.2F, 0.2F, 0.2F, 0.2F }
              },
            },

            buyableFarmLevel = 37,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "Mammoth", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "マンモス肉屋さん",
            spriteTextureName = "ShopSprite_17",
            waiterImageName = "Mammoth_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 254, 255, 256 }, // マンモスステーキ、マンモスソーセージ、マンモスベーコン
            
            roadNumber = 16,
            entrancePositionX = -1022,
            tablePosition = new Vector2(-889, -1354),
            animationActionSetting = new System.Action<string, ShopContoller>[]
            {
              (tag, shopContoller) =>
              {
                // animationActionSetting entries take a tag and the ShopContoller and build their
                // animation in code instead of through animationParts. The two SpriteRenderers are
                // found once per run and captured by the callbacks below. A missing child path
                // makes Find return null, and the GetComponent call then throws.
                var cat = shopContoller.TF.Find("BigJumpObject/Cat").GetComponent<SpriteRenderer>();
                var tail = shopContoller.TF.Find("BigJumpObject/Tail").GetComponent<SpriteRenderer>();
                // Frame 1 of body and tail is set at once, before anything is queued, so each run
                // starts from the same pose whatever frame the last run ended on.
                cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_1");
                tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_1");
                // Each Add under the caller's tag carries a 0.2F duration, Animation.Empty and a
                // final callback. Across these five calls the callbacks move body and tail
                // together through frames 2 to 6, so the two sprites always show the same frame
                // number.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_2");
                  tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_2");
                });
                // Second queued step: body and tail switch to frame 3 together.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_3");
                  tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_3");
                });
                // Third step, frame 4 for both parts.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_4");
                  tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_4");
                });
                // Fourth step, frame 5 for both parts.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_5");
                  tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_5");
                });
                // Fifth step, frame 6 for both parts, the last sprite change in this action.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  cat.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Body_6");
                  tail.sprite = shopContoller.spriteManager.GetSprite("Mammoth_Cat1_Tail_6");
                });
                // A sixth 0.2F entry with an empty callback adds time under the tag without
                // changing any sprite, so the six entries sum to 1.2 and frame 6 is left in place
                // during the last step.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                });
              },
            },
            
            buyableFarmLevel = 40,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "WatermelonCrasher", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "スイカ割り",
            spriteTextureName = "ShopSprite_19_1",
            waiterImageName = "Watermelon_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 251, 252, 253 }, // スイカジュース、スイーツ屋のスイカ、スイカゼリー
            
            roadNumber = 18,
            entrancePositionX = -642,
            tablePosition = new Vector2(-521, -2448),
            animationActionSetting = new System.Action<string, ShopContoller>[]
            {
              (tag, shopContoller) =>
              {
                // Four renderers are resolved once per run and shared by the closures below: the
                // crasher, the magician, and two watermelon sprites whose alphas are later
                // cross-faded. Each path must exist under SmallJumpObecjt, or the GetComponent
                // call on a null Find result throws.
                var crasher = shopContoller.TF.Find("SmallJumpObecjt/Crasher").GetComponent<SpriteRenderer>();
                var magician = shopContoller.TF.Find("SmallJumpObecjt/Magician").GetComponent<SpriteRenderer>();
                var watermelon = shopContoller.TF.Find("SmallJumpObecjt/WaterMelon").GetComponent<SpriteRenderer>();
                var watermelon2 = shopContoller.TF.Find("SmallJumpObecjt/WaterMelon2").GetComponent<SpriteRenderer>();
                // Local closure for the crash. It is defined here but only invoked from the
                // crasher step that shows Crasher_5, so the crash frames start partway through the
                // swing.
                System.Action watermelonCrash = () =>
                {
                  // UnityEngine.Random.Range with int arguments excludes the maximum, so this
                  // yields 0 or 1 and Red and Yellow are equally likely. The colour is chosen once
                  // per crash and captured, so every later frame of that crash uses the same
                  // colour.
                  string watermelonColor  = Random.Range(0, 2) == 0 ? "Red" : "Yellow";
                  // Crash frames come from spriteManager2, while the crasher and magician frames
                  // use spriteManager; the sprite names must live in the matching manager. Frame
                  // _2 is set as soon as the crash begins.
                  watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_2");
                  // Queued under the fixed tag watermelonCrash rather than the caller's tag. The
                  // five steps (0.05, 0.05, 0.1, 0.1, 0.1, summing to 0.4) show frames _3 to _7 of
                  // the chosen colour.
                  shopContoller.animator.Add("watermelonCrash", 0.05F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_3");
                  });
                  // Second crash step, also 0.05F, moving to frame _4.
                  shopContoller.animator.Add("watermelonCrash", 0.05F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_4");
                  });
                  // The remaining crash steps slow to 0.1F each, covering frames _5 to _7.
                  shopContoller.animator.Add("watermelonCrash", 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_5");
                  });
                  shopContoller.animator.Add("watermelonCrash", 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_6");
                  });
                  shopContoller.animator.Add("watermelonCrash", 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_Crash" + watermelonColor + "_7");
                  });
                };
                // Closure for the magician's sequence under its own tag, magicianAnimation. It
                // sets one wait frame at once and then queues twenty 0.2F steps, 4.0 in total,
                // through the wait frames and then the Magician frames.
                System.Action magicianWait = () =>
                {
                  // The first wait frame is shown immediately, so the magician does not keep
                  // whatever sprite the previous run ended on.
                  magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_1");
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_3");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_4");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_5");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_6");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_7");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_MagicianWait_8");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    // Seventh queued step: the sequence leaves the wait frames and begins the
                    // Magician_ frames.
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_1");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_2");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_3");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    // At Magician_4 this step also starts the watermelon cross-fade, so the fade
                    // is tied to the magician's timeline rather than the crasher's.
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_4");
                    // A separate Add under the tag watermelonAlpha with duration 1.0F + 0.8F = 1.8
                    // and Animation.Linear. Its per-step lambda receives r, and the numeric
                    // arguments here are 0, 0, 1, where the egg-face fade later passes 0, 1, 0.
                    shopContoller.animator.Add("watermelonAlpha", 1.0F + 0.8F, 0, 0, 1, Animation.Linear, null, null, r =>
                    {
                      // The first watermelon gets alpha 1 - r and the second gets r, so the two
                      // alphas always sum to 1 and one image replaces the other without both being
                      // fully visible.
                      watermelon.color = new Color(1, 1, 1, 1 - r);
                      watermelon2.color = new Color(1, 1, 1, r);
                    }, null);
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_5");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_6");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_7");
                  });
                  // From here the frames climb 4 to 7 a second time and then step down 3, 2, 1.
                  // The sequence ends on Magician_1, the same frame it reached before the first
                  // climb.
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_4");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_5");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_6");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_7");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_3");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_2");
                  });
                  shopContoller.animator.Add("magicianAnimation", 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                  {
                    // Last of the twenty magician steps. It leaves Magician_1 showing, not the
                    // wait frame the sequence started with.
                    magician.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Magician_1");
                  });
                };
                
                // The magician sequence is queued before the crasher state is reset. It runs under
                // its own tag, separate from the caller's tag used for the crasher.
                magicianWait();
                
                // The crasher's first frame is set immediately, matching the frame the crasher
                // sequence returns to at its end.
                crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_1");
                // Always resets to the red first frame, even when the later crash picks yellow;
                // the chosen colour only affects frames _2 to _7.
                watermelon.sprite = shopContoller.spriteManager2.GetSprite("Watermelon_CrashRed_1");
                // Alphas are reset to second watermelon hidden and first fully shown. This undoes
                // the state the previous run's cross-fade left, so each run starts from the same
                // picture.
                watermelon2.color = new Color(1, 1, 1, 0);
                watermelon.color = new Color(1, 1, 1, 1);
                // Crasher sequence under the caller's tag: three 0.2F steps to frames 2 to 4, then
                // seven 0.1F steps to frames 5 to 11, then five 0.2F steps to frames 12 to 15 and
                // back to 1.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_2");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_3");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_4");
                });
                // The step that shows Crasher_5 also starts the crash, so the watermelon breaks
                // 0.6 into the crasher's queued durations.
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_5");
                  watermelonCrash();
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_6");
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_7");
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_8");
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_9");
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_10");
                });
                shopContoller.animator.Add(tag, 0.1F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_11");
                });
                // Steps return to 0.2F after the seven faster 0.1F frames around the crash.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_12");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_13");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_14");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_15");
                });
                // Returns the crasher to frame 1, the same frame the run began with.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  crasher.sprite = shopContoller.spriteManager.GetSprite("Watermelon_Crasher_1");
                });
                // A final 3F entry with an empty callback holds the last pose. The durations under
                // the caller's tag sum to 0.6 + 0.7 + 1.0 + 3 = 5.3.
                shopContoller.animator.Add(tag, 3F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                });
              },
            },

            buyableFarmLevel = 41,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "SunnySideUp", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "目玉焼き屋さん",
            spriteTextureName = "ShopSprite_18",
            waiterImageName = "SunnySideUp_Waiter",
            waiterSignFrameCount = 5,
            itemCount = 3,
            itemObjectUrl = "SmallJumpObecjt/Food",
            itemImage = new int[3] { 248, 249, 250 }, // 半熟の目玉焼き、固焼きの目玉焼き、トロトロの目玉焼き
            
            roadNumber = 16,
            entrancePositionX = -532,
            tablePosition = new Vector2(-381, -1589),
            animationParts = new ShopAnimationPartsSetting[]
            {
              new ShopAnimationPartsSetting
              {
                objectUrl = "SmallJumpObecjt/Flag",
                spriteTextureName = "ShopSprite_18",
                imageName = "SunnySideUp_Flag",
                time = new float[] { 0.2F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Chicken_1",
                spriteTextureName = "ShopSprite_18",
                imageName = "SunnySideUp_Chicken_1",
                time = new float[] { 1.0F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "BigJumpObject/Chicken_2",
                spriteTextureName = "ShopSprite_18",
                imageName = "SunnySideUp_Chicken_2",
                time = new float[] { 1.0F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "Balloon",
                spriteTextureName = "ShopSprite_18",
                imageName = "SunnySideUp_FlyingCatBalloon",
                time = new float[] { 0.4F, 0.4F, 0.4F, 0.4F }
              },
              new ShopAnimationPartsSetting
              {
                objectUrl = "FlyingCatTail",
                spriteTextureName = "ShopSprite_18",
                imageName = "SunnySideUp_FlyingCatTail",
                time = new float[] { 2.0F, 0.2F, 0.2F, 0.2F, 0.2F, 0.2F }
              },
            },
            animationActionSetting = new System.Action<string, ShopContoller>[]
            {
              (tag, shopContoller) =>
              {
                // Random.Range(1, 4) with int arguments excludes 4, so the face number is 1, 2 or
                // 3. It is chosen once per run and reused in all three EggFace sprite names, so a
                // run never mixes faces.
                var eggFaceNumber = Random.Range(1, 4);
                // FlyingCat is looked up directly under TF, not under SmallJumpObecjt like the
                // magician and egg face. This shop also has animationParts, and both those parts
                // and this action are configured.
                var flyingCat = shopContoller.TF.Find("FlyingCat").GetComponent<SpriteRenderer>();
                var magician = shopContoller.TF.Find("SmallJumpObecjt/Magician").GetComponent<SpriteRenderer>();
                var eggFace = shopContoller.TF.Find("SmallJumpObecjt/EggFace").GetComponent<SpriteRenderer>();
                // Initial frames for the flying cat and the waiting magician are set at once so
                // every run starts from the same pose.
                flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_1");
                magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_wait");
                // The egg face starts fully transparent and only becomes visible at the flying
                // cat's fourth frame.
                eggFace.color = new Color(1, 1, 1, 0);
                // First of seventeen 0.2F steps under the caller's tag, 3.4 in total. The first
                // ten move the flying cat through frames 2 to 10 and back to 1.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_2");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_3");
                });
                // The third step shows FlyingCat_4 and reveals the egg face. It sets the face's
                // first frame and forces alpha to 1 in the same callback.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  // The face sprite is built from the number picked at the start, for example
                  // SunnySideUp_EggFace_2_1 when the roll was 2.
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_4");
                  eggFace.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_EggFace_" + eggFaceNumber + "_1");
                  eggFace.color = new Color(1, 1, 1, 1);
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_5");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  // The fifth step advances the face to its second frame alongside FlyingCat_6.
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_6");
                  eggFace.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_EggFace_" + eggFaceNumber + "_2");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_7");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_8");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  // The eighth step shows FlyingCat_9 and the face's third and last frame.
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_9");
                  eggFace.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_EggFace_" + eggFaceNumber + "_3");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_10");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  // The tenth step returns the flying cat to frame 1, matching the pose set at the
                  // start.
                  flyingCat.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_FlyingCat_1");
                });
                // The eleventh step switches to the magician's first active frame and starts the
                // face fade.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_1");
                  // A separate Add under eggFaceAlpha lasting 1.0F with Animation.Linear. Its
                  // numeric arguments are 0, 1, 0, the reverse order of the watermelon
                  // cross-fade's 0, 0, 1, and the lambda writes r straight into the face's alpha.
                  shopContoller.animator.Add("eggFaceAlpha", 1.0F, 0, 1, 0, Animation.Linear, null, null, r =>
                  {
                    eggFace.color = new Color(1, 1, 1, r);
                  }, null);
                });
                // The remaining steps move the magician through frames 2 to 6.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_2");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_3");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_4");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_5");
                });
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                  magician.sprite = shopContoller.spriteManager.GetSprite("SunnySideUp_MagicianCat_6");
                });
                // A final empty 0.2F step extends the caller's tag without changing sprites,
                // leaving MagicianCat_6 in place.
                shopContoller.animator.Add(tag, 0.2F, 0, 0, 0, Animation.Empty, null, null, null, () =>
                {
                });
              },
            },
            
            buyableFarmLevel = 42,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "KyoukaFruit", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "京香のフルーツ屋さん",
            spriteTextureName = "ShopSprite_102",
            waiterImageName = "KyoukaFruit_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 5,
            itemImage = new int[5] { 50, 76, 128, 51, 54 }, // バナナ、京都産フルーツ、夏限定京都産フルーツ、アボガド、グレープフルーツ
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 2,
            entrancePositionX = 1416,
            tablePosition = new Vector2(1569, -305),
            animationParts =  new ShopAnimationPartsSetting[] { },

            buyableFarmLevel = 1,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
    {
      "SakuraSweets", new Dictionary<int, ShopSettingBase>
      {
        {
          1, new ShopSettingBase
          {
            name = "サクラのお菓子屋さん",
            spriteTextureName = "ShopSprite_101",
            waiterImageName = "SakuraSweets_Waiter",
            waiterSignFrameCount = 4,
            itemCount = 5,
            itemImage = new int[5] { 139, 135, 10, 134, 96 }, // あんみつ、人魚さんのメロンソーダ、チョコパフェ、ショートケーキ、黒飴
            itemObjectUrl = "SmallJumpObecjt/Food",

            roadNumber = 8,
            entrancePositionX = 2291,
            tablePosition = new Vector2(2406, -755),
            animationParts =  new ShopAnimationPartsSetting[] { },

            buyableFarmLevel = 1,
            harvestSEFileName = "SE_0007_",
          }
        },
      }
    },
  };

  /// <summary>
  /// The merged view of one shop level. GetRealShopData fills every field from the presentation
  /// entry in shopSettings and the coin and price entry in shopSettings2, and derives
  /// maxGoldUpSecond and scatterCoinOneSecond. GetShopListForShop fills only name, id, level,
  /// maxGoldMagnification, buyableType and price, leaving the rest at their defaults.
  /// </summary>
  public class RealShopData
  {
    /// <summary>
    /// Display name copied from the ShopSettingBase entry.
    /// </summary>
    public string name;
    /// <summary>
    /// The outer dictionary key shared by both shop tables, for example Pudding.
    /// </summary>
    public string id;
    /// <summary>
    /// The inner key of both shop tables, starting at 1. Only Pudding has a level 2.
    /// </summary>
    public int level;
    public string spriteTextureName;
    public string waiterImageName;
    /// <summary>
    /// Copied from ShopSettingBase, where every entry sets it explicitly (4, 5, 6, 8 or 10).
    /// </summary>
    public int waiterSignFrameCount;
    /// <summary>
    /// Falls back to the ShopSettingBase default of 4 unless the entry overrides it, as Pudding
    /// level 2 does with 8.
    /// </summary>
    public int waiterBowFrameCount;
    /// <summary>
    /// Also defaults to 4 in ShopSettingBase; Pudding level 2 sets 10.
    /// </summary>
    public int waiterStockFrameCount;
    /// <summary>
    /// Defaults to 1.7F in ShopSettingBase; Pudding level 2 sets 2.7F.
    /// </summary>
    public float itemEnableWait;
    /// <summary>
    /// GetRealShopData stores the ShopSettingBase2 value divided by 5 with integer division, so 30
    /// becomes 6 and 33 would become 6 too.
    /// </summary>
    public int minScatterCoinCount;
    /// <summary>
    /// Also divided by 5 with truncation, for example 133 becomes 26. It is the divisor in
    /// scatterCoinOneSecond, so it must stay above 0 for a finite result.
    /// </summary>
    public int maxScatterCoinCount;
    public float goldPerSecondMagnification;
    /// <summary>
    /// Float here although every table entry is written as an integer such as 1470.
    /// </summary>
    public float maxGoldMagnification;
    public float buyerComingCycleSecond;
    /// <summary>
    /// Derived as maxGoldMagnification / goldPerSecondMagnification. For Pudding level 1 that is
    /// 1470 / 1.0 = 1470, and for Pudding level 2 it is 2342 / 2.0 = 1171.
    /// </summary>
    public float maxGoldUpSecond;
    /// <summary>
    /// Derived as maxGoldUpSecond divided by the already-reduced maxScatterCoinCount. For Pudding
    /// level 1 that is 1470 / 20 = 73.5, and for Onigiri it is 1715 / 21 ≈ 81.67.
    /// </summary>
    public float scatterCoinOneSecond;
    public int itemCount;
    public int[] itemImage;
    public string itemObjectUrl;
    /// <summary>
    /// Copied from ShopSettingBase; entries use values such as 1 to 6, 8, 12, 14, 16 and 18.
    /// </summary>
    public int roadNumber;
    public float entrancePositionX;
    public Vector2 tablePosition;
    /// <summary>
    /// The same delegate instance as the table entry, never a no-op-filled copy; entries that omit
    /// it carry ShopSettingBase's empty lambda.
    /// </summary>
    public System.Action<ShopContoller> initializeAction;
    /// <summary>
    /// Copied by reference from the entry, like initializeAction; omitted entries give the empty
    /// default lambda.
    /// </summary>
    public System.Action<ShopContoller> onClickAction;
    /// <summary>
    /// Holds the table entry's array itself, so changing an element through this object changes the
    /// shared table too.
    /// </summary>
    public ShopAnimationPartsSetting[] animationParts;
    /// <summary>
    /// The same array reference as the table entry; defaults to an empty array in ShopSettingBase,
    /// so it is non-null unless an entry sets null.
    /// </summary>
    public System.Action<string, ShopContoller>[] animationActionSetting;

    /// <summary>
    /// String tag from ShopSettingBase2; the tables use gold and dia.
    /// </summary>
    public string buyableType;
    /// <summary>
    /// Copied from ShopSettingBase, not ShopSettingBase2, which has no such field.
    /// </summary>
    public int buyableFarmLevel;
    /// <summary>
    /// A long, since the tables reach 2000000 and callers may add to it.
    /// </summary>
    public long price;
    /// <summary>
    /// Sound name from ShopSettingBase; entries use SE_0007_ or SE_0008_.
    /// </summary>
    public string harvestSEFileName;
  }

  /// <summary>
  /// Presentation half of a shop level, one per inner key in shopSettings. The initialisers give
  /// every optional member a usable default, so entries only list what differs.
  /// </summary>
  public class ShopSettingBase
  {
    public string name;
    public string spriteTextureName;
    public string waiterImageName;
    public int waiterSignFrameCount;
    /// <summary>
    /// Default of 4 applies to every entry except Pudding level 2, which sets 8.
    /// </summary>
    public int waiterBowFrameCount = 4;
    /// <summary>
    /// Default of 4; only Pudding level 2 sets a different value (10).
    /// </summary>
    public int waiterStockFrameCount = 4;
    /// <summary>
    /// Default of 1.7F; only Pudding level 2 sets a different value (2.7F).
    /// </summary>
    public float itemEnableWait = 1.7F;
    public int itemCount;
    public int[] itemImage;
    public string itemObjectUrl;
    public int roadNumber;
    public float entrancePositionX;
    public Vector2 tablePosition;
    /// <summary>
    /// No-op default so that GetRealShopData always hands callers a non-null delegate for entries
    /// that omit it.
    /// </summary>
    public System.Action<ShopContoller> initializeAction = (t) => { };
    /// <summary>
    /// No-op default, matching initializeAction, for shops without click behaviour.
    /// </summary>
    public System.Action<ShopContoller> onClickAction = (t) => { };
    /// <summary>
    /// Empty array by default. Several entries also set an explicit empty array, which behaves the
    /// same.
    /// </summary>
    public ShopAnimationPartsSetting[] animationParts = new ShopAnimationPartsSetting[] { };
    /// <summary>
    /// Empty array by default. Only Mammoth, WatermelonCrasher and SunnySideUp supply one entry
    /// each.
    /// </summary>
    public System.Action<string, ShopContoller>[] animationActionSetting = new System.Action<string, ShopContoller>[] { };

    /// <summary>
    /// Compared with &gt;= against the player's farm level in GetShopListForShop, and with == in
    /// GetNewShopAtFarmLevel to list shops unlocked at exactly one level.
    /// </summary>
    public int buyableFarmLevel;
    /// <summary>
    /// Prefix-like sound names such as SE_0007_ are passed through unchanged.
    /// </summary>
    public string harvestSEFileName;
  }

  /// <summary>
  /// Economic half of a shop level, one per inner key in shopSettings2. The ids and levels must
  /// match shopSettings one for one, because GetShopListForShop and GetRealShopData index this
  /// table with keys taken from the other.
  /// </summary>
  public class ShopSettingBase2
  {
    // コインが撒かれる最小
    public int minScatterCoinCount;
    // コインが撒かれる最大
    public int maxScatterCoinCount;
    // 1秒毎に売り上げが上がる乗数
    public float goldPerSecondMagnification;
    // 最大の売り上げ乗数
    public float maxGoldMagnification;
    // 一人が来た後、何秒後に次のお客さんが来るか
    public float buyerComingCycleSecond;

    /// <summary>
    /// Either gold or dia in the tables; copied into RealShopData as is.
    /// </summary>
    public string buyableType;
    /// <summary>
    /// A long so prices such as 2000000 fit with room to grow.
    /// </summary>
    public long price;
  }

  /// <summary>
  /// One separately timed sprite part of a shop view. It names a child path, a sprite texture, an
  /// image base name and the duration of each entry in time.
  /// </summary>
  public class ShopAnimationPartsSetting
  {
    /// <summary>
    /// A child path such as BigJumpObject/Fire, or a bare name such as Balloon.
    /// </summary>
    public string objectUrl;
    public string spriteTextureName;
    public string imageName;
    /// <summary>
    /// One duration per entry; the cycle length is the sum, for example four 0.2F entries give 0.8.
    /// </summary>
    public float[] time;
  }

  /// <summary>
  /// The view of one plant slot. GetRealPlantData fills every field. GetPlantListForShop fills only
  /// name, id, number, growFinishTime, getGoldMagnification, buyableType and price.
  /// </summary>
  public class RealPlantData
  {
    public string name;
    public string id;
    /// <summary>
    /// The slot number, starting at 1, which selects index number - 1 in the PlantSettingBase
    /// arrays.
    /// </summary>
    public int number;
    public string spriteTextureName;
    public int growCount;
    public float growFinishTime;
    /// <summary>
    /// A single group number picked from PlantSettingBase.harvestGroup, or 0 when the slot number
    /// runs past that array.
    /// </summary>
    public int harvestGroup;
    public int flyingCoinCount;
    public float getGoldMagnification;

    public string buyableType;
    /// <summary>
    /// A single threshold taken from the per-slot array for this slot.
    /// </summary>
    public int buyableFarmLevel;
    /// <summary>
    /// The slot's price from the per-slot array.
    /// </summary>
    public long price;
    public string harvestSE;
  }
  
  /// <summary>
  /// One plant type. Its arrays are indexed by slot number minus 1. buyableFarmLevel and price must
  /// be at least as long as any slot number used, while harvestGroup may be shorter because
  /// GetRealPlantData checks its length.
  /// </summary>
  public class PlantSettingBase
  {
    public string name;
    public string spriteTextureName;
    public int growCount;
    public float growFinishTime;
    /// <summary>
    /// In every entry this holds 1 to 4, one group per slot.
    /// </summary>
    public int[] harvestGroup;
    public int flyingCoinCount;
    public float getGoldMagnification;
    
    public string buyableType;
    /// <summary>
    /// The farm level needed for each slot; all slots of a plant share one value in every entry
    /// here.
    /// </summary>
    public int[] buyableFarmLevel;
    /// <summary>
    /// The price of each slot; every entry repeats one price across its four slots.
    /// </summary>
    public long[] price;
    public string harvestSE;
  }

  /// <summary>
  /// Public and mutable, and GetAllPlantSetting returns the same instance. Changes made anywhere
  /// are seen by every later call of the plant methods. Each entry defines four slots.
  /// </summary>
  public static Dictionary<string, PlantSettingBase> plantSettings = new Dictionary<string, PlantSettingBase>
  {
    {
      "Wheat", new PlantSettingBase
      {
        name = "麦",
        spriteTextureName = "PlantSprite_1",
        growCount = 3,
        growFinishTime = 10,
        harvestGroup = new int[]{ 1, 2, 3, 4 },
        flyingCoinCount = 8,
        getGoldMagnification = 60,
        
        buyableType = "gold",
        buyableFarmLevel = new int[]{ 1, 1, 1, 1},
        price = new long[]{ 1000, 1000, 1000, 1000 },
        harvestSE = "SE_PlantHarvest",
      }
    },
    {
      "Strawberry", new PlantSettingBase
      {
        name = "いちご",
        spriteTextureName = "PlantSprite_1",
        growCount = 3,
        growFinishTime = 30,
        harvestGroup = new int[]{ 1, 2, 3, 4 },
        flyingCoinCount = 9,
        getGoldMagnification = 100,
        
        buyableType = "gold",
        buyableFarmLevel = new int[]{ 5, 5, 5, 5},
        price = new long[]{ 1500, 1500, 1500, 1500 },
        harvestSE = "SE_PlantHarvest",
      }
    },
    {
      "Watermelon", new PlantSettingBase
      {
        name = "スイカ",
        spriteTextureName = "PlantSprite_2",
        growCount = 3,
        growFinishTime = 300,
        harvestGroup = new int[]{ 1, 2, 3, 4 },
        flyingCoinCount = 12,
        getGoldMagnification = 200,
        
        buyableType = "gold",
        buyableFarmLevel = new int[]{ 10, 10, 10, 10},
        price = new long[]{ 3000, 3000, 3000, 3000 },
        harvestSE = "SE_PlantHarvest2",
      }
    },
    {
      "Pumpkin", new PlantSettingBase
      {
        name = "かぼちゃ",
        spriteTextureName = "PlantSprite_1",
        growCount = 3,
        growFinishTime = 900,
        harvestGroup = new int[]{ 1, 2, 3, 4 },
        flyingCoinCount = 13,
        getGoldMagnification = 360,
        
        buyableType = "gold",
        buyableFarmLevel = new int[]{ 8, 8, 8, 8 },
        price = new long[]{ 2000, 2000, 2000, 2000 },
        harvestSE = "SE_PlantHarvest2",
      }
    },
    {
      "Corn", new PlantSettingBase
      {
        name = "とうもろこし",
        spriteTextureName = "PlantSprite_2",
        growCount = 3,
        growFinishTime = 1200,
        harvestGroup = new int[]{ 1, 2, 3, 4 },
        flyingCoinCount = 18,
        getGoldMagnification = 600,
        
        buyableType = "gold",
        buyableFarmLevel = new int[]{ 11, 11, 11, 11},
        price = new long[]{ 2500, 2500, 2500, 2500 },
        harvestSE = "SE_PlantHarvest",
      }
    },
  };

  /// <summary>
  /// Settings for one big plant, keyed by id in bigPlantSettings.
  /// </summary>
  public class BigPlantSettingBase
  {
    public string name;
    /// <summary>
    /// False by default. Only the three Big_ entries set it to true.
    /// </summary>
    public bool isSuperBigPlant = false;
    public int growCount;
    public float growFinishTime;
    /// <summary>
    /// All entries set 1800.
    /// </summary>
    public int deadTimeSecond;
    public int flyingCoinCount;
    public float getGoldMagnification;
  }
  /// <summary>
  /// Keyed by ids with a Middle_ or Big_ prefix. flyingCoinCount rises by 10 per entry from 100 to
  /// 180, while every entry shares growCount 3, growFinishTime 5f and getGoldMagnification 3f.
  /// </summary>
  public static Dictionary<string, BigPlantSettingBase> bigPlantSettings = new Dictionary<string, BigPlantSettingBase>
  {
    {
      "Middle_Kaki", new BigPlantSettingBase
      {
        name = "柿",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 100,
        getGoldMagnification = 3f,
      }
    },
    {
      "Middle_Mikan", new BigPlantSettingBase
      {
        name = "みかん",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 110,
        getGoldMagnification = 3f,
      }
    },
    {
      "Middle_Grape", new BigPlantSettingBase
      {
        name = "ぶどう",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 120,
        getGoldMagnification = 3f,
      }
    },
    {
      "Middle_Apple", new BigPlantSettingBase
      {
        name = "リンゴ",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 130,
        getGoldMagnification = 3f,
      }
    },
    {
      "Middle_Kiwi", new BigPlantSettingBase
      {
        name = "キウイ",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 140,
        getGoldMagnification = 3f,
      }
    },
    {
      "Middle_Banana", new BigPlantSettingBase
      {
        name = "バナナ",
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 150,
        getGoldMagnification = 3f,
      }
    },
    {
      "Big_Watermelon", new BigPlantSettingBase
      {
        name = "四角いスイカ",
        isSuperBigPlant = true,
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 160,
        getGoldMagnification = 3f,
      }
    },
    {
      "Big_Peach", new BigPlantSettingBase
      {
        name = "モモ",
        isSuperBigPlant = true,
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 170,
        getGoldMagnification = 3f,
      }
    },
    {
      "Big_Pineapple", new BigPlantSettingBase
      {
        name = "パイナップル",
        isSuperBigPlant = true,
        growCount = 3,
        growFinishTime = 5f,
        deadTimeSecond = 1800,
        flyingCoinCount = 180,
        getGoldMagnification = 3f,
      }
    },
  };

  /// <summary>
  /// Lists plant slots the player may buy now. Each slot of each plant is skipped if the farm level
  /// is below its threshold or if UserData already reports a non-zero level for it. For example, at
  /// farm level 10 with only Wheat slots 1 and 2 owned, this yields Wheat 3 and 4 plus four slots
  /// each of Strawberry, Watermelon and Pumpkin (14 entries); Corn needs 11.
  /// </summary>
  public static RealPlantData[] GetPlantListForShop()
  {
    int farmLevel = UserData.Farm_GetFarmLevel();
    // A new list is assigned to the static field on every call, so earlier results are not reused.
    // ToArray at the end hands the caller its own array.
    GetPlantListForShop_temp = new List<RealPlantData>();

    foreach (var setting in plantSettings)
    {
      for (int i = 0; i < setting.Value.buyableFarmLevel.Length; i++)
      {
        // Slots whose threshold is above the current farm level are skipped but do not stop the
        // loop, so a later slot with a lower threshold would still be listed.
        if (farmLevel < setting.Value.buyableFarmLevel[i])
        {
          continue;
        }
        // Ownership is checked per slot with the 1-based slot number. Any non-zero level counts as
        // owned, so owned slots never reappear here.
        if (UserData.Farm_GetPlantLevel(setting.Key, i + 1) != 0)
        {
          continue;
        }
        var realData = new RealPlantData();
        realData.name = setting.Value.name;
        realData.id = setting.Key;
        // The slot number is stored 1-based, matching what GetRealPlantData and Farm_GetPlantLevel
        // take.
        realData.number = i + 1;
        realData.growFinishTime = setting.Value.growFinishTime;
        realData.getGoldMagnification = setting.Value.getGoldMagnification;
        realData.buyableType = setting.Value.buyableType;
        // The price comes from the same index i as the threshold, keeping the two per-slot arrays
        // aligned.
        realData.price = setting.Value.price[i];
        GetPlantListForShop_temp.Add(realData);
      }
    }
    return GetPlantListForShop_temp.ToArray();
  }

  /// <summary>
  /// Lists at most one purchasable level per shop id. Levels above the farm level or at or below
  /// the owned level are skipped, and the first level passing both checks is taken. For example, at
  /// farm level 40 with Pudding level 1 owned, Pudding level 2 is offered at 250000 gold. With
  /// nothing owned, level 1 is offered instead and level 2 is not listed.
  /// </summary>
  public static RealShopData[] GetShopListForShop()
  {
    int farmLevel = UserData.Farm_GetFarmLevel();
    // Reassigns the static list on each call; the array returned at the end is separate from it.
    GetShopListForShop_temp = new List<RealShopData>();

    foreach (var shop in shopSettings)
    {
      foreach (var setting in shop.Value)
      {
        // A level locked by farm level is skipped without ending the inner loop.
        if (farmLevel < setting.Value.buyableFarmLevel)
        {
          continue;
        }
        // An owned level of 0 lets level 1 through. Owning level 1 skips it and moves to level 2
        // where one exists.
        if (UserData.Farm_GetShopLevel(shop.Key) >= setting.Key)
        {
          continue;
        }
        
        var realData = new RealShopData();
        // Indexes shopSettings2 with the same id and level. A pair present in shopSettings but
        // missing here throws KeyNotFoundException.
        var settingBase2 = shopSettings2[shop.Key][setting.Key];
        realData.name = setting.Value.name;
        realData.id = shop.Key;
        realData.level = setting.Key;
        realData.maxGoldMagnification = settingBase2.maxGoldMagnification;
        realData.buyableType = settingBase2.buyableType;
        realData.price = settingBase2.price;
        GetShopListForShop_temp.Add(realData);
        // Leaves the inner loop after the first offered level, so a shop never shows two levels at
        // once.
        break;
      }
    }
    return GetShopListForShop_temp.ToArray();
  }

  /// <summary>
  /// Scratch lists reassigned at the start of each listing call; callers only ever receive arrays
  /// copied from them.
  /// </summary>
  static List<RealPlantData> GetPlantListForShop_temp;
  static List<RealShopData> GetShopListForShop_temp;

  /// <summary>
  /// Performs at most one level-up per call and reports whether it happened. It returns false at
  /// the top level or when experience is short. Otherwise it raises the level, pays the cost from
  /// experience, grants the level bonus and marks two tutorials. For example, level 3 with 130
  /// experience reaches level 4 with 70 left. A second call then compares 70 with level 5's cost of
  /// 80 and returns false.
  /// </summary>
  public static bool IsFarmLevelUp()
  {
    // GetRealFarmLevelData indexes the table directly, so a stored level outside 1 to 62 throws
    // here instead of returning false.
    FarmLevelDataBase farmLevel = GetRealFarmLevelData(UserData.Farm_GetFarmLevel());

    // At level 62 there is no entry for 63, so enableLevelUp is false and the check never reaches
    // the experience test.
    if (farmLevel.enableLevelUp == false)
    {
      return false;
    }

    // Experience equal to the cost is enough: 60 against a cost of 60 passes.
    if (UserData.Farm_GetFarmLevelExp() < farmLevel.nextLevelUpExp)
    {
      return false;
    }

    // ファームレベルアップ
    int OldFarmLevel = UserData.Farm_GetFarmLevel();
    // The level goes up before the experience is paid, so the bonus and tutorial checks below see
    // the new level.
    UserData.Farm_SetFarmLevel(UserData.Farm_GetFarmLevel() + 1);

    // 必要経験値を引いて余った経験値（赤）を青にわたす
    if (OldFarmLevel >= 44)
    {
      // From old level 44 upward, the remainder goes through Farm_SetFarmLevelExpBlue and
      // Farm_SetFarmLevelExp is not called. For example, leaving 44 with 120 experience against
      // level 45's cost of 50 stores 70 on the blue side.
      UserData.Farm_SetFarmLevelExpBlue(UserData.Farm_GetFarmLevelExp() - farmLevel.nextLevelUpExp);
    }
    else
    {
      // Below 44 the remainder replaces the experience value. For example, level 10 with 750
      // against level 11's cost of 700 leaves 50 at level 11.
      UserData.Farm_SetFarmLevelExp(UserData.Farm_GetFarmLevelExp() - farmLevel.nextLevelUpExp);
    }

    
    // レベルアップボーナス取得
    int nowFarmLevel = UserData.Farm_GetFarmLevel();
    // Passes the level just reached with an empty callback, so nothing here waits for the bonus to
    // finish.
    ItemBonus.GetFarmLevelUpBonus(nowFarmLevel, () => { });

    // Reaching exactly 4 or 5 marks the matching tutorial as viewed. Because only one level is
    // gained per call, neither value can be skipped over.
    if (UserData.Farm_GetFarmLevel() == 4)
      UserData.SetTutorialViewed("Tutorial_FarmLV4_Start", true);
    
    if (UserData.Farm_GetFarmLevel() == 5)
      UserData.SetTutorialViewed("Tutorial_FarmLV5_Start", true);

    // True only after the level, the experience and the bonus steps above have all run.
    return true;
  }

  // 今のファームレベルと、ユーザーデータの補正を入れた、ファームレベルの設定
  static FarmLevelDataBase returnFarmLevelDataBase;

  /// <summary>
  /// Builds a fresh copy of one level's settings, so callers can change it without touching the
  /// table. The sales multipliers are scaled by the player's farmSaleUp bonus, and enableLevelUp
  /// and nextLevelUpExp are filled from the entry one level up. An unknown level throws
  /// KeyNotFoundException from the indexer.
  /// </summary>
  public static FarmLevelDataBase GetRealFarmLevelData(int farmLevel)
  {
    FarmLevelDataBase realData = new FarmLevelDataBase();
    {
      // The only table read for the current level; the next level is read separately below.
      FarmLevelDataBase baseData = farmLevelSettings[farmLevel];

      realData.maxWalkCatCount = baseData.maxWalkCatCount;
      realData.walkCatTapGoldBase = baseData.walkCatTapGoldBase;
      realData.specialWalkCatTapGoldBase = baseData.specialWalkCatTapGoldBase;
      realData.mainShopGoldBase = baseData.mainShopGoldBase;
      realData.shopGoldBase = baseData.shopGoldBase;
      realData.plantGoldBase = baseData.plantGoldBase;
      realData.bigPlantGoldBase = baseData.bigPlantGoldBase;
      realData.trainBase = baseData.trainBase;
      realData.bigMashroomBase = baseData.bigMashroomBase;
      realData.wildBillBase = baseData.wildBillBase;
      realData.absenceSellCountAtOneMinute = baseData.absenceSellCountAtOneMinute;
      // A reference copy, so the bonus object is shared with the table entry. levelUpExp itself is
      // not copied; the cost of the next level is exposed through nextLevelUpExp instead.
      realData.levelUpBonus = baseData.levelUpBonus;

      // The factor 1 + farmSaleUp / 100 is computed in float because of the 100.0F divisor. A
      // bonus of 15 therefore turns 1.0F into 1.15F, and a bonus of 0 leaves the value unchanged.
      realData.walkCatTapGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      // Each multiplier reads the bonus again; with one bonus value all eight receive the same
      // factor.
      realData.specialWalkCatTapGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      realData.mainShopGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      realData.shopGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      realData.plantGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      realData.bigPlantGoldBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      realData.bigMashroomBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);
      // Eight multipliers are scaled; trainBase and absenceSellCountAtOneMinute are left as in the
      // table.
      realData.wildBillBase *= 1.0F + (UserData.GetBonusValue("farmSaleUp") / 100.0F);

      // The next level's entry decides both flags. At level 10, for example, the cost read is
      // level 11's 700.
      if (farmLevelSettings.ContainsKey(farmLevel + 1) == true)
      {
        realData.enableLevelUp = true;
        realData.nextLevelUpExp = farmLevelSettings[farmLevel + 1].levelUpExp;
      }
      else
      {
        // At the top level the copy reports no next level and a cost of 0, which IsFarmLevelUp
        // checks before comparing experience.
        realData.enableLevelUp = false;
        realData.nextLevelUpExp = 0;
      }
    }
    return realData;
  }

  /// <summary>
  /// Returns the entry count, 62. That equals the highest level only because the keys run from 1 to
  /// 62 without gaps, so a gap or a key 0 would break the match.
  /// </summary>
  public static int MaxFarmLevel { get { return farmLevelSettings.Count; } }

  /// <summary>
  /// Merges one shop level from both tables. It derives the coin counts, maxGoldUpSecond and
  /// scatterCoinOneSecond, and copies the delegates and arrays by reference. An unknown shop id
  /// returns null, but a known id with an unknown level throws from either indexer. For Pudding
  /// level 1: 30 / 5 = 6 and 100 / 5 = 20 coins, 1470 / 1.0 = 1470, and 1470 / 20 = 73.5.
  /// </summary>
  public static RealShopData GetRealShopData(string shopId, int level)
  {
    // Only the id is checked before indexing. The level is assumed to exist in both tables, so
    // callers must pass a level listed for that shop.
    if (shopSettings.ContainsKey(shopId) == false)
    {
      return null;
    }

    var shopSetting = shopSettings[shopId][level];
    // Read with the same keys from the second table; a pair missing there throws
    // KeyNotFoundException.
    var shopSetting2 = shopSettings2[shopId][level];
    var realData = new RealShopData();
    realData.name = shopSetting.name;
    realData.id = shopId;
    realData.level = level;
    realData.spriteTextureName = shopSetting.spriteTextureName;
    realData.waiterImageName = shopSetting.waiterImageName;
    realData.waiterSignFrameCount = shopSetting.waiterSignFrameCount;
    realData.waiterBowFrameCount = shopSetting.waiterBowFrameCount;
    realData.waiterStockFrameCount = shopSetting.waiterStockFrameCount;
    realData.itemEnableWait = shopSetting.itemEnableWait;
    // Integer division truncates. Steak's 60 + 73 = 133 maximum becomes 26, not 26.6, and this
    // reduced value feeds scatterCoinOneSecond below.
    realData.minScatterCoinCount = shopSetting2.minScatterCoinCount / 5;
    realData.maxScatterCoinCount = shopSetting2.maxScatterCoinCount / 5;
    realData.goldPerSecondMagnification = shopSetting2.goldPerSecondMagnification;
    realData.maxGoldMagnification = shopSetting2.maxGoldMagnification;
    realData.buyerComingCycleSecond = shopSetting2.buyerComingCycleSecond;
    // goldPerSecondMagnification is non-zero in every entry. A zero would make this float division
    // give infinity instead of throwing.
    realData.maxGoldUpSecond = realData.maxGoldMagnification / realData.goldPerSecondMagnification;
    // Float divided by int gives float. For KyoukaFruit, 3200 / 5.0 = 640 seconds worth and 180 /
    // 5 = 36 coins give 640 / 36 ≈ 17.78.
    realData.scatterCoinOneSecond = realData.maxGoldUpSecond / realData.maxScatterCoinCount;
    realData.roadNumber = shopSetting.roadNumber;
    realData.itemCount = shopSetting.itemCount;
    // The item id array is the table's own instance, so changes made through the result reach the
    // table.
    realData.itemImage = shopSetting.itemImage;
    realData.itemObjectUrl = shopSetting.itemObjectUrl;
    realData.entrancePositionX = shopSetting.entrancePositionX;
    realData.tablePosition = shopSetting.tablePosition;
    realData.initializeAction = shopSetting.initializeAction;
    realData.onClickAction = shopSetting.onClickAction;
    // The animation part array is also shared with the table entry rather than copied.
    realData.animationParts = shopSetting.animationParts;
    realData.animationActionSetting = shopSetting.animationActionSetting;

    realData.buyableType = shopSetting2.buyableType;
    // The farm-level threshold comes from shopSettings, while price and currency come from
    // shopSettings2.
    realData.buyableFarmLevel = shopSetting.buyableFarmLevel;
    realData.price = shopSetting2.price;
    realData.harvestSEFileName = shopSetting.harvestSEFileName;
    return realData;
  }

  // 今のファームレベルで解放される最新のショップのファイル名を取得する
  public static string[] GetNewShopAtFarmLevel(int FarmLevel)
  {
    // Returns names for shop levels whose threshold equals FarmLevel exactly. Level 1 keeps the
    // bare id and higher levels add _level. Farm level 1 gives Pudding, KyoukaFruit and
    // SakuraSweets, 38 gives Pudding_2, and a level with no unlocks, such as 5, gives an empty
    // array.
    List<string> ret = new List<string>();

    foreach (var shop in shopSettings)
    {
      foreach (var setting in shop.Value)
      {
        // Exact equality, so a level past the threshold never lists the shop again.
        if (setting.Value.buyableFarmLevel != FarmLevel)
        {
          continue;
        }

        // For example, id Pudding at level 2 becomes Pudding_2, while any level 1 stays just the
        // id.
        ret.Add(shop.Key + (setting.Key == 1 ? string.Empty : "_" + setting.Key));
      }
    }

    return ret.ToArray();
  }

  // 一括でショップのデータを取得する
  public static Dictionary<string, Dictionary<int, ShopSettingBase>> GetAllShopSetting()
  {
    // Returns the live dictionary, not a copy. Changes by a caller affect GetShopListForShop,
    // GetRealShopData and GetNewShopAtFarmLevel.
    return shopSettings;
  }

  /// <summary>
  /// Builds the full view of one plant slot. An unknown id returns null. plantNumber is 1-based and
  /// must lie within the buyableFarmLevel and price arrays, or their indexing throws
  /// IndexOutOfRangeException. For Wheat slot 2 the result has harvestGroup 2, buyableFarmLevel 1
  /// and price 1000.
  /// </summary>
  public static RealPlantData GetRealPlantData(string plantId, int plantNumber)
  {
    if (plantSettings.ContainsKey(plantId) == false)
    {
      return null;
    }
    PlantSettingBase plantSetting = plantSettings[plantId];
    RealPlantData data = new RealPlantData();
    data.name = plantSetting.name;
    data.id = plantId;
    data.number = plantNumber;
    data.spriteTextureName = plantSetting.spriteTextureName;
    data.growCount = plantSetting.growCount;
    data.growFinishTime = plantSetting.growFinishTime;
    // Only harvestGroup is length-checked: a slot past its end gets group 0. A plantNumber of 0
    // passes this test and then fails at index -1.
    if (plantSetting.harvestGroup.Length < plantNumber)
    {
      data.harvestGroup = 0;
    }
    else
    {
      data.harvestGroup = plantSetting.harvestGroup[plantNumber - 1];
    }
    data.flyingCoinCount = plantSetting.flyingCoinCount;
    data.getGoldMagnification = plantSetting.getGoldMagnification;

    data.buyableType = plantSetting.buyableType;
    // No length check here, so slot 5 of a four-slot plant throws even though harvestGroup fell
    // back to 0.
    data.buyableFarmLevel = plantSetting.buyableFarmLevel[plantNumber - 1];
    data.price = plantSetting.price[plantNumber - 1];
    data.harvestSE = plantSetting.harvestSE;
    return data;
  }

  // 今のファームレベルで解放される植物を取得する
  public static Dictionary<string, int> GetNewPlantAtFarmLevel(int FarmLevel)
  {
    // Maps each plant id to the number of its slots whose threshold equals FarmLevel exactly;
    // plants with none are left out. Farm level 5 gives Strawberry 4, level 8 gives Pumpkin 4, and
    // level 2 gives an empty dictionary.
    Dictionary<string, int> ret = new Dictionary<string, int>();
    foreach( var plant in plantSettings)
    {
      // The counter restarts for each plant, so the counts from different plants never add up.
      int number = 0;
      foreach (var farmLevel in plant.Value.buyableFarmLevel)
      {
        if (farmLevel == FarmLevel)
        {
          number++;
          // Rewritten on each match, so the final value is the count of matching slots, not a slot
          // number.
          ret[plant.Key] = number;
        }
      }
    }

    return ret;
  }

  // 一括で植物のデータを取得する
  public static Dictionary<string, PlantSettingBase> GetAllPlantSetting()
  {
    // Returns the live dictionary, the same instance the other plant methods read.
    return plantSettings;
  }
}
