/*
 * Keeps all persistent player state for the game in a static class: currencies, food stock, farm
 * buildings, characters and party, raid bosses, tutorial flags and campaign flags. Values live in
 * a set of named Savable containers, and most public members are thin get/set wrappers that build
 * a string key from a prefix plus ids. Several derived values are cached in static fields: food
 * totals, the per-source bonus dictionaries, the visited-property map and the special-attack time
 * map. Initialize seeds first-boot defaults and then builds those caches, so it has to run before
 * any bonus or food total is read. ServerLogin and then DownLoadBasicData exchange a state
 * snapshot with the server and apply the settings it returns. The Debug and DataDiet methods
 * rewrite or prune the stored keys directly.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Savable;
using MiniJSON;
using Debug = com.dornetro.unityLibraries.L2.Debug;
using WWW = UnityEngine.WWW;

/// <summary>
/// Every member is static, so the class acts as one global store; the caches below are only correct
/// if each setter that changes their inputs calls the matching rebuild method.
/// </summary>
public class UserData
{
    /// <summary>
    /// Running total of all owned food across item ids. UpFoodItemCount adjusts it step by step,
    /// and SetFoodCountCache recomputes it from the stored counts.
    /// </summary>
    private static int _foodCount = 0;
    /// <summary>
    /// A plain pass-through to the backing field; it has no clamping of its own, so UpFoodItemCount
    /// does the floor at zero itself.
    /// </summary>
    public static int foodCount
    {
        get { return _foodCount; }
        set { _foodCount = value; }
    }
    /// <summary>
    /// Owned food that is not currently placed on any of the six main-shop shelves. Only
    /// SetFoodCountCache writes it, so it can lag behind after UpFoodItemCount until the next
    /// rebuild.
    /// </summary>
    public static int foodCountWithoutShelf = 0;
    /// <summary>
    /// Each of these five bonus caches gets its own fresh dictionary, because every read of
    /// bonusValueBase builds a new one. That separation matters: the caches are later modified with
    /// += and must not share one instance.
    /// </summary>
    private static Dictionary<string, float> itemBonusValue = bonusValueBase;
    private static Dictionary<string, float> propertyBonusValue = bonusValueBase;
    private static Dictionary<string, float> kaishimeBonusValue = bonusValueBase;
    public static Dictionary<string, float> overseasPropertyBonusValue = bonusValueBase;
    private static Dictionary<string, float> shop2BonusValue = bonusValueBase;

    /// <summary>
    /// Builds a new dictionary on every access, holding the four known bonus types set to zero. Its
    /// key set also serves as the whitelist of valid bonus types for GetBonusValue and for the
    /// cache builders.
    /// </summary>
    public static Dictionary<string, float> bonusValueBase
    {
        get
        {
            Dictionary<string, float> temp = new Dictionary<string, float>();
            temp.Add("leaderAttackUp", 0f);
            temp.Add("attackUp", 0f);
            temp.Add("farmSaleUp", 0f);
            temp.Add("teamAttackUp", 0f);
            return temp;
        }
    }

    /// <summary>
    /// Sums one bonus type across the five per-source caches. For farmSaleUp it also adds the train
    /// and station bonus tables, indexed by the current levels.
    /// </summary>
    public static float GetBonusValue(string bonusType)
    {
        // Unknown bonus types return 0 straight away, so callers never see a missing-key exception
        // for bad input.
        if (!bonusValueBase.ContainsKey(bonusType))
            return 0f;
        // If any cache lacks the key, the catch leaves result at 0. For farmSaleUp the farm bonus
        // is still added after that, so for example a failed sum plus a train bonus of 0.1 returns
        // 0.1.
        float result = 0f;
        try
        {
            // Example: a property bonus of 0.2, an item bonus of 0.1 and zeros elsewhere give 0.3
            // for this type.
            result = propertyBonusValue[bonusType] + itemBonusValue[bonusType] + kaishimeBonusValue[bonusType] + overseasPropertyBonusValue[bonusType] + shop2BonusValue[bonusType];
        }
        catch (Exception)
        {
        }
        // Both levels read as 0 when unset, so the bonus tables must have an entry at index 0;
        // otherwise this line throws, and it sits outside the try.
        if (bonusType == "farmSaleUp")
            result += FarmSetting.trainBonus[Farm_GetTrainLevel()] + FarmSetting.stationBonus[Farm_GetStationLevel()];
        return result;
    }

    /// <summary>
    /// Each container is fetched by name, and that name becomes part of the stored key, as the key
    /// strings in the DataDiet methods show. Renaming any of these strings would orphan the data
    /// already saved under the old name.
    /// </summary>
    private static SavableString basicData = SavableString.GetInstance("basicData");
    private static SavableInt basicDataInt = SavableInt.GetInstance("basicDataInt");
    private static SavableBool basicDataBool = SavableBool.GetInstance("basicDataBool");
    private static SavableLong basicDataLong = SavableLong.GetInstance("basicDataLong");
    private static SavableInt farmDataInt = SavableInt.GetInstance("farmDataInt");
    private static SavableBool farmDataBool = SavableBool.GetInstance("farmDataBool");
    private static SavableString farmDataString = SavableString.GetInstance("farmDataString");
    private static SavableLong farmDataLong = SavableLong.GetInstance("farmDataLong");
    private static SavableString girlList = SavableString.GetInstance("girlList");
    private static SavableInt girlLevel = SavableInt.GetInstance("girlLevel");
    private static SavableInt girlLimitOverLevel = SavableInt.GetInstance("girlLimitOverLevel");
    private static SavableInt battleMember = SavableInt.GetInstance("battleMember");
    private static SavableInt exCharacterLevel = SavableInt.GetInstance("exCharacterLevel");
    private static SavableInt raidBossDataInt = SavableInt.GetInstance("raidBossDataInt");
    private static SavableLong raidBossDataLong = SavableLong.GetInstance("raidBossDataLong");
    private static SavableBool raidBossDataBool = SavableBool.GetInstance("raidBossDataBool");
    private static SavableBool raidBoss2DataBool = SavableBool.GetInstance("raidBoss2DataBool");
    private static SavableInt raidBoss2DataInt = SavableInt.GetInstance("raidBoss2DataInt");
    private static SavableFloat raidBoss2DataFloat = SavableFloat.GetInstance("raidBoss2DataFloat");
    private static SavableLong raidBoss2DataLong = SavableLong.GetInstance("raidBoss2DataLong");

    /// <summary>
    /// "0" is the not-logged-in sentinel: IsLogin compares against it, and ServerLogin replaces it
    /// with the server id on success.
    /// </summary>
    public static string serverUserId = "0";
    private static string userName;
    public static int getLoginBonusNumber = 0;
    public static int totalRankingPoint = 0;
    public static int maxWeeklyRank = 0;
    public static int maxTotalRank = 0;
    public static bool banFlag = false;

    /// <summary>
    /// Short container names for the Kurofune data. GetNowKurofuneId, GetKurofuneFukubukuroId and
    /// IsKurofuneCharacterBuy read through them.
    /// </summary>
    private static SavableInt KurofuneDataInt = SavableInt.GetInstance("KFInt");
    private static SavableBool KurofuneDataBool = SavableBool.GetInstance("KFBool");

    /// <summary>
    /// The firstBoot flag guards a one-time seeding of a new save. The cache rebuilds after the
    /// block run on every launch, because the static caches start as all-zero dictionaries.
    /// </summary>
    public static void Initialize()
    {
        // The flag is set inside the block, so the defaults are written only once per save. Wiping
        // the save, as AllDataReset does, brings this path back.
        if (!basicDataBool["firstBoot"])
        {
            //初回起動時の処理をここに書く
            SetPlayingStageNumber(1);
            SetPlayingEnemyNumber(0);
            basicDataBool["firstBoot"] = true;

            // The starting roster fills girl list slots 1 and 2, and battle slots 1 and 2 point at
            // those slots, so the party holds two members from the first boot.
            girlList[1] = "PrKyouka";
            girlList[2] = "PrSakura";
            battleMember[1] = 1;
            battleMember[2] = 2;

            // The starting wheat plots begin at level 1 with their present boxes already marked
            // opened, so nothing is waiting to be claimed at the start.
            farmDataInt["plantLevel_Wheat_1"] = 1;
            farmDataInt["plantLevel_Wheat_2"] = 1;
            farmDataBool["openedPlantPresentBox_Wheat_1"] = true;
            farmDataBool["openedPlantPresentBox_Wheat_2"] = true;

            basicDataBool["effectEnambe"] = true;

            basicDataInt["food_3"] = 1;//おいしい水
            basicDataInt["food_2"] = 1;//あまあま
            farmDataInt["wildBillStatus_1"] = (int)WildBill.Status.GuideRequested;//亜人狼
            farmDataInt["wildBillStatus_2"] = (int)WildBill.Status.GuideRequested;//デビル
            farmDataInt["wildBillStatus_3"] = (int)WildBill.Status.GuideRequested;//ブタマン
            farmDataInt["wildBillStatus_4"] = (int)WildBill.Status.GuideRequested;//デリバリー
            farmDataInt["wildBillStatus_5"] = (int)WildBill.Status.GuideRequested;//ラビ
            farmDataInt["wildBillStatus_6"] = (int)WildBill.Status.GuideRequested;//引き立て役
            farmDataInt["wildBillStatus_7"] = (int)WildBill.Status.GuideRequested;//ウサギ
            farmDataInt["wildBillStatus_8"] = (int)WildBill.Status.GuideRequested;//サムサ
            farmDataInt["wildBillStatus_9"] = (int)WildBill.Status.GuideRequested;//サンジン
            farmDataInt["wildBillStatus_10"] = (int)WildBill.Status.GuideRequested;//キャシャク
            farmDataInt["wildBillStatus_11"] = (int)WildBill.Status.GuideRequested;//さやごん
            farmDataInt["wildBillStatus_12"] = (int)WildBill.Status.GuideRequested;//マドールギャラリー

            // This is the starting food level, written once at first boot, so later launches keep
            // whatever SetGetableFoodLevel stored.
            basicDataInt["getableFoodLevel"] = 3;

            //マッサージ屋さんを訪ねて
            farmDataInt["propertyLevel_Nkukyu_Massage"] = 1;

            farmDataBool["tweetShow"] = true;
        }

        // Order matters: the food totals read the shelf slots, and the three bonus rebuilds read
        // the stored levels and flags. All four must run before GetBonusValue or DownLoadBasicData
        // reads the caches.
        SetFoodCountCache();
        SetPropertyBonusCache();
        SetItemBonusCache();
        SetShop2BonusValue();

        //初期データでもセットされていないとこではだめだった
        GirlSetting.rockOnItem = UserData.Farm_GetLockOnItemId();
    }

    /// <summary>
    /// Recomputes both food totals from scratch. It collects the non-empty shelf item ids, sums the
    /// counts of every item id from 0 to MaxItemCount inclusive, and leaves out shelved ids from
    /// the second total.
    /// </summary>
    public static void SetFoodCountCache()
    {
        // Shelf slot 0 means empty, so only real item ids end up in the list.
        List<int> shelfItemList = new List<int>();
        for (int i = 1; i <= 6; i++)
        {
            if (farmDataInt["shelfItem_" + i] == 0)
                continue;
            shelfItemList.Add(farmDataInt["shelfItem_" + i]);
        }

        // Example: item 5 has 10 units and sits on a shelf, and item 3 has 2 units and does not.
        // The result is foodCount 12 and foodCountWithoutShelf 2.
        foodCount = 0;
        foodCountWithoutShelf = 0;
        for (int i = 0, max = ItemSetting.MaxItemCount; i <= max; i++)
        {
            foodCount += GetFoodItemCount(i);
            // A linear search of at most six shelf ids for each item id, which is cheap because
            // the list is that short.
            if (shelfItemList.IndexOf(i) == -1)
                foodCountWithoutShelf += GetFoodItemCount(i);
        }
    }

    /// <summary>
    /// Reads a debug-prefixed flag from the basic bool container; an unset flag reads false.
    /// </summary>
    public static bool IsBottomMenuOpen()
    {
        return basicDataBool["Debug_BottomMenuOpen"];
    }

    public static void SetBottomMenuOpen(bool setFlag)
    {
        basicDataBool["Debug_BottomMenuOpen"] = setFlag;
    }

    public static bool IsTutorialOff()
    {
        return basicDataBool["Debug_TutorialOff"];
    }

    /// <summary>
    /// Turning the tutorial off, or on, always marks these two tutorial steps as viewed first.
    /// Calling this with false still leaves them marked.
    /// </summary>
    public static void SetTutorialOff(bool setFlag)
    {
        SetTutorialViewed("Story_RaidBoss2_2_sub", true);
        SetTutorialViewed("TitleAfterFirstTutorialEnd", true);

        basicDataBool["Debug_TutorialOff"] = setFlag;
    }

    /// <summary>
    /// Holds whatever integer the caller passes to SetLastPayDate; this class does not check its
    /// format.
    /// </summary>
    public static int GetLastPayDate()
    {
        return basicDataInt["lastPayDate"];
    }

    public static void SetLastPayDate(int Ymd)
    {
        basicDataInt["lastPayDate"] = Ymd;
    }

    public static int GetGameStartAfterTutorialCount()
    {
        return basicDataInt["GameStartAfterTutorialCount"];
    }

    /// <summary>
    /// Increments the stored counter in place through the container indexer, with no upper bound.
    /// </summary>
    public static void CountUpGameStartAfterTutorialCount()
    {
        basicDataInt["GameStartAfterTutorialCount"]++;
    }

    public static string GetUserName()
    {
        return userName;
    }

    /// <summary>
    /// Escapes the name for use in a URL. userName stays null until DownLoadBasicData or Rename has
    /// set it.
    /// </summary>
    public static string GetEncodedUserName()
    {
        return WWW.EscapeURL(userName);
    }

    /// <summary>
    /// Applies a new display name locally and sends it to the login endpoint with rename_flag set.
    /// Callbacks report the outcome, and several early returns report success without any request
    /// being made.
    /// </summary>
    public static void Rename(string newName, System.Action successAction, System.Action errorAction)
    {
        // At two or more recorded renames the request is refused. This method never raises
        // RenameCount itself; that is left to SetRenameCount.
        if (GetRenameCount() >= 2)
        {
            errorAction();
            return;
        }
        // Submitting the current name, or an empty one, counts as success and sends nothing.
        if (newName == GetUserName())
        {
            successAction();
            return;
        }
        if (newName == string.Empty)
        {
            successAction();
            return;
        }
        // Names are cut to their first 10 UTF-16 characters. For example, a 12-character name
        // keeps characters 0 to 9.
        if (newName.Length > 10)
            newName = newName.Substring(0, 10);

        // The local name is replaced before the request is sent, so GetUserName inside the JSON
        // below already returns the new value.
        userName = newName;
        string requestJson = "{\"uuid\":\"" + Globals.UUID + "\",\"name\":\"" + GetUserName() + "\",\"rename_flag\":\"1\",\"deviceId\":\"" + Globals.DeviceId + "\"}";
        // The response dictionary is ignored; any success response simply triggers successAction.
        LGS.APIRequestStringDictionary("base_api/user_login.php", requestJson, "KEY_PART_1", "KEY_PART_2", "KEY_PART_3", "KEY_PART_4", 2, 2.0f, (Dictionary<string, string> s) =>
        {
            successAction();
        }
        , () =>
        {
            Debug.Log("ログイン失敗");
            errorAction();
        });
    }

    /// <summary>
    /// The number of renames already used, as read by Rename's limit check.
    /// </summary>
    public static int GetRenameCount()
    {
        return basicDataInt["RenameCount"];
    }

    public static void SetRenameCount(int setCount)
    {
        basicDataInt["RenameCount"] = setCount;
    }

    /// <summary>
    /// Food counts are stored per item id under a "food_" key; ids that were never set read 0.
    /// </summary>
    public static int GetFoodItemCount(int itemId)
    {
        return basicDataInt["food_" + itemId];
    }

    /// <summary>
    /// Adjusts the cached total by the raw delta, floored at 0, and then stores the clamped
    /// per-item count. foodCountWithoutShelf is left alone here.
    /// </summary>
    public static void UpFoodItemCount(int itemId, int upCount)
    {
        // The cache moves by the unclamped delta. For example, removing 8 from an item holding 5
        // lowers foodCount by 8 while the item is stored as 0.
        foodCount += upCount;
        if (foodCount < 0)
            foodCount = 0;
        SetFoodItemCount(itemId, GetFoodItemCount(itemId) + upCount);
    }

    /// <summary>
    /// Keeps each stored item count within 0 to 99999.
    /// </summary>
    static void SetFoodItemCount(int itemId, int setCount)
    {
        if (setCount > 99999)
            setCount = 99999;
        if (setCount < 0)
            setCount = 0;
        basicDataInt["food_" + itemId] = setCount;
    }

    public static int GetGetableFoodLevel()
    {
        return basicDataInt["getableFoodLevel"];
    }

    public static void SetGetableFoodLevel(int setLevel)
    {
        basicDataInt["getableFoodLevel"] = setLevel;
    }

    /// <summary>
    /// Reads a per-target food log counter from the long container; unset targets read 0.
    /// </summary>
    static long GetFoodLogCount(string logTarget)
    {
        return basicDataLong["food_log_" + logTarget];
    }

    public static void UpFoodLogCount(string logTarget, long upCount)
    {
    }

    /// <summary>
    /// Clamps to 0 to 999999999999999999 before storing, which leaves room below long.MaxValue.
    /// </summary>
    static void SetFoodLogCount(string logTarget, long setCount)
    {
        if (setCount > 999999999999999999)
            setCount = 999999999999999999;
        if (setCount < 0)
            setCount = 0;
        basicDataLong["food_log_" + logTarget] = setCount;
    }

    /// <summary>
    /// Bonus flags are keyed by an encoded id. SetItemBonusCache uses item id plus bonus number
    /// times 10000; for example, bonus 2 of item 7 is key "foodBonusGot_20007".
    /// </summary>
    public static bool IsFoodBonusGot(int itemBonusId)
    {
        return basicDataBool["foodBonusGot_" + itemBonusId];
    }

    /// <summary>
    /// Every flag change rebuilds the whole item bonus cache, so GetBonusValue reflects it at once.
    /// </summary>
    public static void SetFoodBonusGot(int itemBonusId, bool flag)
    {
        basicDataBool["foodBonusGot_" + itemBonusId] = flag;
        SetItemBonusCache();
    }

    /// <summary>
    /// Rebuilds itemBonusValue from zero. For each item with a got bonus it adds the value of every
    /// bonus whose encoded flag is set and whose type is one of the four base types.
    /// </summary>
    public static void SetItemBonusCache()
    {
        // Starting from a fresh zeroed dictionary keeps repeated rebuilds from adding the same
        // bonus twice.
        itemBonusValue = bonusValueBase;
        for (int i = 0, max = ItemSetting.MaxItemCount; i <= max; i++)
        {
            // A quick filter: items with neither bonus 1 nor bonus 2 got are skipped without
            // loading their data. So a higher-numbered bonus only counts when bonus 1 or 2 is also
            // got.
            if (!IsFoodBonusGot(i + 10000) && !IsFoodBonusGot(i + 20000))
                continue;
            // The item data has to expose a bonusData map keyed by bonus number; each entry's type
            // and value feed the sum below.
            ItemSetting.ItemSettingBase itemData = ItemSetting.GetRealItemData(i);
            foreach (KeyValuePair<int, Prize.PrizeSettingBase> data in itemData.bonusData)
            {
                if (!itemBonusValue.ContainsKey(data.Value.type))
                    continue;
                // Checks the flag for this exact bonus number. Example: item 7 with bonus key 1
                // checks flag 10007.
                if (!IsFoodBonusGot(i + (data.Key * 10000)))
                    continue;
                // Values are stored as strings; one that does not parse is skipped silently and
                // contributes nothing.
                try
                {
                    itemBonusValue[data.Value.type] += float.Parse(data.Value.value);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// The gold balance lives in the long container under "gold"; unset reads 0.
    /// </summary>
    public static long GetGoldCount()
    {
        return basicDataLong["gold"];
    }

    /// <summary>
    /// Records lifetime gained or spent gold according to the sign of upCount, then stores the
    /// balance clamped to 0 to 999999999.
    /// </summary>
    public static void UpGoldCount(long upCount)
    {
        // The lifetime counters use the requested amount, not the amount actually applied.
        // Spending 100 with 30 held adds 100 to totalUseGold and leaves the balance at 0.
        if (upCount > 0)
            UpTotalGetGold(upCount);
        else if (upCount < 0)
            UpTotalUseGold(upCount * -1);
        // A zero delta updates neither lifetime counter but still rewrites the balance through the
        // clamp.
        SetGoldCount(GetGoldCount() + upCount);
    }

    /// <summary>
    /// The single write path for the balance, holding it within 0 to 999999999.
    /// </summary>
    static private void SetGoldCount(long setCount)
    {
        if (setCount > 999999999)
            setCount = 999999999;
        if (setCount < 0)
            setCount = 0;
        basicDataLong["gold"] = setCount;
    }

    /// <summary>
    /// Compares the stored balance directly, so the check matches what SetGoldCount last wrote.
    /// </summary>
    public static bool IsGoldBuyable(long goldCount)
    {
        return basicDataLong["gold"] >= goldCount;
    }

    public static long GetGoldLogCount(string logTarget)
    {
        return basicDataLong["gold_log_" + logTarget];
    }

    /// <summary>
    /// Adds to a per-source gold log. Positive farm income from the listed sources also advances
    /// daily missions, and train income additionally counts one station visit.
    /// </summary>
    public static void UpGoldLogCount(string logTarget, long upCount)
    {
        if (upCount > 0)
        {
            // Only these source names count toward the FarmTotalGold mission; any other target is
            // logged without affecting missions.
            if (logTarget == "WildBill" || logTarget == "Train" || logTarget == "Plant" || logTarget == "WalkCat" ||
                logTarget == "MainShop" || logTarget == "BigMushroom" || logTarget == "Shop" || logTarget == "StreetStall" ||
                logTarget == "BigBalloon")
            {
                DailyMission.UpResultIfNeed("FarmTotalGold", string.Empty, upCount);
            }
            // Each positive Train entry counts as exactly one station trip, whatever the amount.
            if (logTarget == "Train")
                DailyMission.UpResultIfNeed("FarmStationCount", string.Empty, 1);
        }
        // Negative amounts are allowed and lower the log, which is floored at 0 by
        // SetGoldLogCount.
        SetGoldLogCount(logTarget, GetGoldLogCount(logTarget) + upCount);
    }

    static void SetGoldLogCount(string logTarget, long setCount)
    {
        if (setCount > 999999999999999999)
            setCount = 999999999999999999;
        if (setCount < 0)
            setCount = 0;
        basicDataLong["gold_log_" + logTarget] = setCount;
    }

    /// <summary>
    /// Adds to lifetime gained gold only when the result stays at or below the cap. An add that
    /// would pass the cap is dropped entirely rather than clamped.
    /// </summary>
    private static void UpTotalGetGold(long goldCount)
    {
        // Comparing before writing keeps the stored value at or below 999999999999999999; the sum
        // itself cannot overflow a long at these sizes.
        if (basicDataLong["totalGetGold"] + goldCount > 999999999999999999)
            return;
        basicDataLong["totalGetGold"] += goldCount;
    }

    private static void UpTotalUseGold(long goldCount)
    {
        if (basicDataLong["totalUseGold"] + goldCount > 999999999999999999)
            return;
        basicDataLong["totalUseGold"] += goldCount;
    }

    /// <summary>
    /// Medals are kept in the long container under "Medal"; DownLoadBasicData can zero this key
    /// directly.
    /// </summary>
    public static long GetMedalCount()
    {
        return basicDataLong["Medal"];
    }

    /// <summary>
    /// The int delta is widened to long before SetMedalCount clamps it.
    /// </summary>
    public static void UpMedalCount(int upCount)
    {
        SetMedalCount(GetMedalCount() + upCount);
    }

    /// <summary>
    /// Keeps the medal balance within 0 to 9999999.
    /// </summary>
    static void SetMedalCount(long setCount)
    {
        if (setCount > 9999999)
            setCount = 9999999;
        if (setCount < 0)
            setCount = 0;
        basicDataLong["Medal"] = setCount;
    }

    public static bool IsMedalBuyable(long medalCount)
    {
        return basicDataLong["Medal"] >= medalCount;
    }

    public static long GetMedalLogCount(string logTarget)
    {
        return basicDataLong["medal_log_" + logTarget];
    }

    /// <summary>
    /// Adds to a per-target medal log, clamped by SetMedalLogCount to 0 and the large upper cap.
    /// </summary>
    public static void UpMedalLogCount(string logTarget, long upCount)
    {
        SetMedalLogCount(logTarget, GetMedalLogCount(logTarget) + upCount);
    }

    static void SetMedalLogCount(string logTarget, long setCount)
    {
        if (setCount > 999999999999999999)
            setCount = 999999999999999999;
        if (setCount < 0)
            setCount = 0;
        basicDataLong["medal_log_" + logTarget] = setCount;
    }

    /// <summary>
    /// Seed stock is kept per seed id in the basic int container.
    /// </summary>
    public static int GetSeedCount(string seedId)
    {
        return basicDataInt["Seed_" + seedId];
    }

    public static void UpSeedCount(string seedId, int upCount)
    {
        SetSeedCount(seedId, GetSeedCount(seedId) + upCount);
    }

    /// <summary>
    /// Keeps each seed count within 0 to 999999999.
    /// </summary>
    static void SetSeedCount(string seedId, int setCount)
    {
        if (setCount > 999999999)
            setCount = 999999999;
        if (setCount < 0)
            setCount = 0;
        basicDataInt["Seed_" + seedId] = setCount;
    }

    /// <summary>
    /// An unset farm level of 0 is reported as level 1.
    /// </summary>
    public static int Farm_GetFarmLevel()
    {
        return farmDataInt["farmLevel"] != 0 ? farmDataInt["farmLevel"] : 1;
    }

    public static void Farm_SetFarmLevel(int setLevel)
    {
        farmDataInt["farmLevel"] = setLevel;
    }

    /// <summary>
    /// At farm level 44 or above, experience is read from a separate farmLevelExpBlue counter
    /// instead of farmLevelExp. Callers need to write through the matching setter for the level
    /// range.
    /// </summary>
    public static int Farm_GetFarmLevelExp()
    {
        // This check uses the raw stored level, so an unset level of 0 reads the normal counter.
        if (farmDataInt["farmLevel"] >= 44)//青バグ対応
            return farmDataInt["farmLevelExpBlue"];
        return farmDataInt["farmLevelExp"];
    }

    /// <summary>
    /// Writes the value first and then caps it at 999999999; negative values are stored unchanged.
    /// </summary>
    public static void Farm_SetFarmLevelExp(int setExp)
    {
        farmDataInt["farmLevelExp"] = setExp;
        if (farmDataInt["farmLevelExp"] > 999999999)
            farmDataInt["farmLevelExp"] = 999999999;
    }

    /// <summary>
    /// Caps the separate counter at 999999999, and forces it to 0 whenever the stored farm level is
    /// 62 or above.
    /// </summary>
    public static void Farm_SetFarmLevelExpBlue(int setExp)
    {
        farmDataInt["farmLevelExpBlue"] = setExp;
        if (farmDataInt["farmLevelExpBlue"] > 999999999)
            farmDataInt["farmLevelExpBlue"] = 999999999;
        // This runs after the cap, so for levels of 62 or more any value written here ends up as
        // 0.
        if (farmDataInt["farmLevel"] >= 62)
            farmDataInt["farmLevelExpBlue"] = 0;
    }

    /// <summary>
    /// An unset shop level of 0 is reported as level 1.
    /// </summary>
    public static int Farm_GetMainShopLevel()
    {
        return farmDataInt["mainShopLevel"] != 0 ? farmDataInt["mainShopLevel"] : 1;
    }

    public static void Farm_SetMainShopLevel(int setLevel)
    {
        farmDataInt["mainShopLevel"] = setLevel;
    }

    /// <summary>
    /// Gold and tambourine stock waiting in the main shop are stored without clamping.
    /// </summary>
    public static long Farm_GetMainShopGoldStock()
    {
        return farmDataLong["mainShopGoldStock"];
    }

    public static void Farm_SetMainShopGoldStock(long setGold)
    {
        farmDataLong["mainShopGoldStock"] = setGold;
    }

    public static int Farm_GetMainShopTambourineStock()
    {
        return farmDataInt["mainShopTambourineStock"];
    }

    public static void Farm_SetMainShopTambourineStock(int setCount)
    {
        farmDataInt["mainShopTambourineStock"] = setCount;
    }

    public static int GetFarmSceneStayTime()
    {
        return farmDataInt["farmSceneStayTime"];
    }

    /// <summary>
    /// Stamps the current unix time; Debug_30minutes moves this stamp back to simulate time
    /// passing.
    /// </summary>
    public static void UpdateFarmSceneStayTime()
    {
        farmDataInt["farmSceneStayTime"] = LGS.Time.GetUnixTime();
    }

    /// <summary>
    /// Station and train levels read 0 when unset and also serve as indexes into the bonus tables
    /// in GetBonusValue.
    /// </summary>
    public static int Farm_GetStationLevel()
    {
        return farmDataInt["stationLevel"];
    }

    public static void Farm_SetStationLevel(int setLevel)
    {
        farmDataInt["stationLevel"] = setLevel;
    }

    public static int Farm_GetTrainLevel()
    {
        return farmDataInt["trainLevel"];
    }

    public static void Farm_SetTrainLevel(int setLevel)
    {
        farmDataInt["trainLevel"] = setLevel;
    }

    /// <summary>
    /// Shop keys are prefixed by shop id, so each shop has its own level, present-box flag and
    /// restart time.
    /// </summary>
    public static int Farm_GetShopLevel(string shopId)
    {
        return farmDataInt["shopLevel_" + shopId];
    }

    public static void Farm_SetShopLevel(string shopId, int setLevel)
    {
        farmDataInt["shopLevel_" + shopId] = setLevel;
    }

    public static bool Farm_IsOpenedShopPresentBox(string shopId)
    {
        return farmDataBool["openedShopPresentBox_" + shopId];
    }

    public static void Farm_SetOpenedShopPresentBox(string shopId, bool setFlag)
    {
        farmDataBool["openedShopPresentBox_" + shopId] = setFlag;
    }

    public static int Farm_GetShopRestartTime(string shopId)
    {
        return farmDataInt["shopRestartTime_" + shopId];
    }

    public static void Farm_SetShopRestartTime(string shopId, int unixTime)
    {
        farmDataInt["shopRestartTime_" + shopId] = unixTime;
    }

    /// <summary>
    /// Second-version shop levels feed shop2BonusValue, so their setter rebuilds that cache.
    /// </summary>
    public static int Farm_GetShop2Level(string shopId)
    {
        return farmDataInt["shop2Level_" + shopId];
    }

    /// <summary>
    /// The level is stored first so that the rebuild below reads the new value.
    /// </summary>
    public static void Farm_SetShop2Level(string shopId, int setLevel)
    {
        farmDataInt["shop2Level_" + shopId] = setLevel;
        // The rebuild walks every shop in the settings list, not only this one.
        SetShop2BonusValue();
    }

    public static bool Farm_IsOpenedShop2PresentBox(string shopId)
    {
        return farmDataBool["openedShop2PresentBox_" + shopId];
    }

    public static void Farm_SetOpenedShop2PresentBox(string shopId, bool setFlag)
    {
        farmDataBool["openedShop2PresentBox_" + shopId] = setFlag;
    }

    /// <summary>
    /// Rebuilds shop2BonusValue from zero by adding each configured shop's current bonus. Every
    /// bonusType it returns must be one of the four base keys, because += on a missing key throws.
    /// </summary>
    static void SetShop2BonusValue()
    {
        // The fresh zeroed dictionary keeps repeated rebuilds from stacking the same bonus.
        shop2BonusValue = bonusValueBase;
        Dictionary<string, ShopVer2Setting.ShopVer2SettingBase> list = ShopVer2Setting.GetSettingList();
        foreach (KeyValuePair<string, ShopVer2Setting.ShopVer2SettingBase> d in list)
        {
            ShopVer2Setting.RealShopVer2Data data = ShopVer2Setting.GetRealData(d.Key);
            // A shop that has not been built still contributes whatever bonusValue GetRealData
            // returns for it.
            shop2BonusValue[data.bonusType] += data.bonusValue;
        }
    }

    /// <summary>
    /// Plant keys combine plant id and plot number, for example "plantLevel_Wheat_1" for the first
    /// wheat plot seeded in Initialize.
    /// </summary>
    public static int Farm_GetPlantLevel(string plantId, int plantNumber)
    {
        return farmDataInt["plantLevel_" + plantId + "_" + plantNumber];
    }

    public static void Farm_SetPlantLevel(string plantId, int plantNumber, int setLevel)
    {
        farmDataInt["plantLevel_" + plantId + "_" + plantNumber] = setLevel;
    }

    public static bool Farm_IsOpenedPlantPresentBox(string plantId, int plantNumber)
    {
        return farmDataBool["openedPlantPresentBox_" + plantId + "_" + plantNumber];
    }

    public static void Farm_SetOpenedPlantPresentBox(string plantId, int plantNumber, bool setFlag)
    {
        farmDataBool["openedPlantPresentBox_" + plantId + "_" + plantNumber] = setFlag;
    }

    public static int Farm_GetPlantGrowStartTime(string plantId, int plantNumber)
    {
        return farmDataInt["plantGrowStartTime_" + plantId + "_" + plantNumber];
    }

    public static void Farm_SetPlantGrowStartTime(string plantId, int plantNumber, int unixTime)
    {
        farmDataInt["plantGrowStartTime_" + plantId + "_" + plantNumber] = unixTime;
    }

    /// <summary>
    /// The train's restart time and in-field flag are single global values with no id in the key.
    /// </summary>
    public static int Farm_GetTrainRestartTime()
    {
        return farmDataInt["trainRestartTime"];
    }

    public static void Farm_SetTrainRestartTime(int unixTime)
    {
        farmDataInt["trainRestartTime"] = unixTime;
    }

    public static bool Farm_IsTrainInField()
    {
        return farmDataBool["isTrainInField"];
    }

    public static void Farm_SetTrainInField(bool setFlag)
    {
        farmDataBool["isTrainInField"] = setFlag;
    }

    /// <summary>
    /// Walking cats have one enable flag each, keyed by cat id.
    /// </summary>
    public static bool Farm_IsWalkCatEnable(string catId)
    {
        return farmDataBool["isWalkCatEnable_" + catId];
    }

    public static void Farm_SetWalkCatFlag(string catId, bool setFlag)
    {
        farmDataBool["isWalkCatEnable_" + catId] = setFlag;
    }

    /// <summary>
    /// The getter and setter share the isShoppingEnd key.
    /// </summary>
    public static bool Farm_GetBalloonCatShopping()
    {
        return farmDataBool["isShoppingEnd"];
    }

    public static void Farm_SetBalloonCatShopping(bool setFlag)
    {
        farmDataBool["isShoppingEnd"] = setFlag;
    }

    public static int GetBalloonCatLotteryDate()
    {
        return farmDataInt["lotteryDate"];
    }

    public static void SetBalloonCatLotteryDate(int date)
    {
        farmDataInt["lotteryDate"] = date;
    }

    public static bool IsParade()
    {
        return farmDataBool["isParade"];
    }

    public static void SetParadeFlag(bool setFlag)
    {
        farmDataBool["isParade"] = setFlag;
    }

    /// <summary>
    /// The boss id is appended with no separator, so id 12 gives "isParadeWatchFlag12".
    /// </summary>
    public static bool IsParadeWatchFlag(int bossId)
    {
        return farmDataBool["isParadeWatchFlag" + bossId];
    }

    public static void SetParadeWatchFlag(int bossId, bool setFlag)
    {
        farmDataBool["isParadeWatchFlag" + bossId] = setFlag;
    }

    /// <summary>
    /// Turns an unset (null) seed id into an empty string, so callers only need to check for empty.
    /// </summary>
    public static string Farm_GetMiddleSoilSeedId(int soilNumber)
    {
        if (farmDataString["MiddleSoilSeedId_" + soilNumber] == string.Empty || farmDataString["MiddleSoilSeedId_" + soilNumber] == null)
            return string.Empty;
        return farmDataString["MiddleSoilSeedId_" + soilNumber];
    }

    /// <summary>
    /// Planting records the seed and stamps both the set time and the grow start time with the same
    /// current time. Farm_SetMiddleSoilGrowStartTime can later move only the grow start.
    /// </summary>
    public static void Farm_SetMiddleSoilSeedId(int soilNumber, string seedId)
    {
        farmDataString["MiddleSoilSeedId_" + soilNumber] = seedId;
        // Each time stamp calls GetUnixTime separately; the two could differ if a second boundary
        // falls between the calls.
        farmDataInt["MiddleSoilSetTime_" + soilNumber] = LGS.Time.GetUnixTime();
        farmDataInt["MiddleSoilGrowStartTime_" + soilNumber] = LGS.Time.GetUnixTime();
    }

    public static int Farm_GetMiddleSoilGrowStartTime(int soilNumber)
    {
        return farmDataInt["MiddleSoilGrowStartTime_" + soilNumber];
    }

    public static void Farm_SetMiddleSoilGrowStartTime(int soilNumber, int unixTime)
    {
        farmDataInt["MiddleSoilGrowStartTime_" + soilNumber] = unixTime;
    }

    public static int Farm_GetMiddleSoilSetTime(int soilNumber)
    {
        return farmDataInt["MiddleSoilSetTime_" + soilNumber];
    }

    public static string Farm_GetSuperBigSoilSeedId(int soilNumber)
    {
        if (farmDataString["SuperBigSoilSeedId_" + soilNumber] == string.Empty || farmDataString["SuperBigSoilSeedId_" + soilNumber] == null)
            return string.Empty;
        return farmDataString["SuperBigSoilSeedId_" + soilNumber];
    }

    public static void Farm_SetSuperBigSoilSeedId(int soilNumber, string seedId)
    {
        farmDataString["SuperBigSoilSeedId_" + soilNumber] = seedId;
        farmDataInt["SuperBigSoilSetTime_" + soilNumber] = LGS.Time.GetUnixTime();
        farmDataInt["SuperBigSoilGrowStartTime_" + soilNumber] = LGS.Time.GetUnixTime();
    }

    public static int Farm_GetSuperBigSoilGrowStartTime(int soilNumber)
    {
        return farmDataInt["SuperBigSoilGrowStartTime_" + soilNumber];
    }

    public static void Farm_SetSuperBigSoilGrowStartTime(int soilNumber, int unixTime)
    {
        farmDataInt["SuperBigSoilGrowStartTime_" + soilNumber] = unixTime;
    }

    public static int Farm_GetSuperBigSoilSetTime(int soilNumber)
    {
        return farmDataInt["SuperBigSoilSetTime_" + soilNumber];
    }

    /// <summary>
    /// The stored keys use the spelling "Masroom", so any code that reads these entries has to use
    /// the same spelling.
    /// </summary>
    public static bool Farm_IsBigMashroomEnable(int number)
    {
        return farmDataBool["isBigMasroomEnable_" + number];
    }

    public static void Farm_SetBigMashroomEnable(int number, bool flag)
    {
        farmDataBool["isBigMasroomEnable_" + number] = flag;
    }

    public static int Farm_GetBigMashroomGrowStartTime(int number)
    {
        return farmDataInt["BigMasroomGrowStartTime_" + number];
    }

    public static void Farm_SetBigMashroomGrowStartTime(int number, int unixTime)
    {
        farmDataInt["BigMasroomGrowStartTime_" + number] = unixTime;
    }

    /// <summary>
    /// The key puts the place number before the mushroom number, the opposite of the parameter
    /// order. For example, number 2 at place 5 is "GrownBigMashroom_5_2".
    /// </summary>
    public static int Farm_GetGrownBigMashroom(int number, int mashroomPlaceNumber)
    {
        return farmDataInt["GrownBigMashroom_" + mashroomPlaceNumber + "_" + number];
    }

    public static void Farm_SetGrownBigMashroom(int number, int mashroomPlaceNumber, int mashRoomId)
    {
        farmDataInt["GrownBigMashroom_" + mashroomPlaceNumber + "_" + number] = mashRoomId;
    }

    public static int Farm_GetParkTreeGrowStartTime()
    {
        return farmDataInt["ParkTreeGrowStartTime"];
    }

    public static void Farm_SetParkTreeGrowStartTime(int unixTime)
    {
        farmDataInt["ParkTreeGrowStartTime"] = unixTime;
    }

    public static bool Farm_GetTweetShow()
    {
        return farmDataBool["tweetShow"];
    }

    public static void Farm_SetTweetShow(bool status)
    {
        farmDataBool["tweetShow"] = status;
    }

    public static int GetLastTweetDate()
    {
        return farmDataInt["lastTweetDate"];
    }

    public static void SetLastTweetDate(int setDate)
    {
        farmDataInt["lastTweetDate"] = setDate;
    }

    public static bool GetCatDashStatus()
    {
        return farmDataBool["catDashStatus"];
    }

    public static void SetCatDashStatus(bool status)
    {
        farmDataBool["catDashStatus"] = status;
    }

    public static bool GetMedalStatus()
    {
        return farmDataBool["medalStatus"];
    }

    public static void SetMedalStatus(bool status)
    {
        farmDataBool["medalStatus"] = status;
    }

    public static int GetMagicGroundBarCount()
    {
        return farmDataInt["MagicGroundBarCount"];
    }

    public static void SetMagicGroundBarCount(int setCount)
    {
        farmDataInt["MagicGroundBarCount"] = setCount;
    }

    public static int GetGoldMagicianLastVisitTime(string magicianId)
    {
        return farmDataInt["GoldMagicianLastVisitTime_" + magicianId];
    }

    public static void SetGoldMagicianLastVisitTime(string magicianId, int setTime)
    {
        farmDataInt["GoldMagicianLastVisitTime_" + magicianId] = setTime;
    }

    /// <summary>
    /// Shelves 1 and 2 are always usable without a stored flag; shelves 3 to 6 need their flag set.
    /// </summary>
    public static bool Farm_IsUsefulShelf(int shelfNumber)
    {
        // These two shelves ignore the stored flag entirely, so setting their flag to false has no
        // effect here.
        if (shelfNumber == 1 || shelfNumber == 2)
            return true;
        return farmDataBool["IsUsefulShelf_" + shelfNumber];
    }

    public static void Farm_SetUsefulShelf(int shelfNumber, bool flag)
    {
        farmDataBool["IsUsefulShelf_" + shelfNumber] = flag;
    }

    /// <summary>
    /// A shelf item id of 0 means the shelf is empty; SetFoodCountCache and the shelf placement
    /// below both rely on that.
    /// </summary>
    public static int Farm_GetMainShopShelfItem(int shelfNumber)
    {
        return farmDataInt["shelfItem_" + shelfNumber];
    }

    public static void Farm_SetMainShopShelfItem(int shelfNumber, int itemId)
    {
        farmDataInt["shelfItem_" + shelfNumber] = itemId;
    }

    /// <summary>
    /// Works as a toggle. If the item is already on any shelf, that shelf is cleared; otherwise the
    /// item goes to the first usable empty shelf, stocked with the current owned count.
    /// </summary>
    public static void Farm_SetMainShopShelfItemInEmpty(int itemId)
    {
        //事前調査：すでに陳列しているか
        for (int i = 1; i <= 6; i++)
        {
            // The clearing pass checks all six shelves without looking at usability, so an item on
            // a shelf that is now locked can still be removed.
            if (farmDataInt["shelfItem_" + i] == itemId)
            {
                farmDataInt["shelfItem_" + i] = 0;
                farmDataInt["shelfItemStockCount_" + i] = 0;
                return;//もしあった場合は空にして終了する
            }
        }



        //新規追加
        for (int i = 1; i <= 6; i++)
        {
            // Shelves are filled in order 1 to 6. If no usable shelf is empty, the method returns
            // without placing the item.
            if (Farm_IsUsefulShelf(i))
            {
                if (farmDataInt["shelfItem_" + i] == 0)
                {
                    farmDataInt["shelfItem_" + i] = itemId;
                    // The shelf stock starts from the full owned count at the moment of placement.
                    farmDataInt["shelfItemStockCount_" + i] = GetFoodItemCount(itemId);
                    // A freshly stocked shelf must not keep showing the sold-out marker from its
                    // previous item.
                    MainShopController.ChangeSoldOutPopStatus(i, false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Per-shelf stock counts are separate from the owned food counts; placement copies the owned
    /// count, and sales reduce this one.
    /// </summary>
    public static int Farm_GetMainShopShelfStockCount(int shelfNumber)
    {
        return farmDataInt["shelfItemStockCount_" + shelfNumber];
    }

    /// <summary>
    /// Caps shelf stock at 99999 after the write; negative values are stored as given.
    /// </summary>
    public static void Farm_SetMainShopShelfStockCount(int shelfNumber, int count)
    {
        farmDataInt["shelfItemStockCount_" + shelfNumber] = count;
        if (farmDataInt["shelfItemStockCount_" + shelfNumber] > 99999)
            farmDataInt["shelfItemStockCount_" + shelfNumber] = 99999;
    }

    /// <summary>
    /// Removes sold units from a shelf, floors the stock at 0, and reports the requested count to
    /// the FarmSellFoodCount mission.
    /// </summary>
    public static void Farm_MinusMainShopShelfStockCount(int shelfNumber, int count)
    {
        farmDataInt["shelfItemStockCount_" + shelfNumber] -= count;
        if (farmDataInt["shelfItemStockCount_" + shelfNumber] < 0)
            farmDataInt["shelfItemStockCount_" + shelfNumber] = 0;
        // The mission gets the full requested count even when the shelf held fewer units.
        DailyMission.UpResultIfNeed("FarmSellFoodCount", string.Empty, count);
    }

    /// <summary>
    /// Lifetime sales per item id, clamped to 0 to 999999999 by SetFoodTotalSellCount.
    /// </summary>
    public static int GetFoodTotalSellCount(int itemId)
    {
        return farmDataInt["totalSellCount_" + itemId];
    }

    public static void UpFoodTotalSellCount(int itemId, int upCount)
    {
        SetFoodTotalSellCount(itemId, GetFoodTotalSellCount(itemId) + upCount);
    }

    static void SetFoodTotalSellCount(int itemId, int setCount)
    {
        if (setCount > 999999999)
            setCount = 999999999;
        if (setCount < 0)
            setCount = 0;
        farmDataInt["totalSellCount_" + itemId] = setCount;
    }

    /// <summary>
    /// The lock-on enable flag is stored apart from the locked item id.
    /// </summary>
    public static bool Farm_IsEnableLockOn()
    {
        return farmDataBool["isEnableLockOn"];
    }

    public static void Farm_SetLockOnStatus(bool flag)
    {
        farmDataBool["isEnableLockOn"] = flag;
    }

    /// <summary>
    /// Only slot 1 of the lock-on keys is used. Initialize copies this value into
    /// GirlSetting.rockOnItem on every launch.
    /// </summary>
    public static int Farm_GetLockOnItemId()
    {
        return farmDataInt["lockOnItem_1"];
    }

    /// <summary>
    /// Updates the runtime copy and the saved value together, so they stay in step during a
    /// session.
    /// </summary>
    public static void Farm_SetLockOnItemId(int itemId)
    {
        GirlSetting.rockOnItem = itemId;//存在しないなら0が入った方がいいので、分岐は必要なし
        farmDataInt["lockOnItem_1"] = itemId;
    }

    /// <summary>
    /// Parses the stored list of item bonuses. AddBonusGotItemList stores it as
    /// ",id:bonus,id:bonus" with a leading comma, and any segment that does not parse is skipped.
    /// </summary>
    public static ItemBonusCat.BonusData[] GetBonusGotItemList()
    {
        // Normalizing null to empty lets Split below run on a save where the list was never
        // written.
        if (farmDataString["bonusGotItemList"] == null)
            farmDataString["bonusGotItemList"] = string.Empty;

        // Example: ",12:1,40:2" splits into "", "12:1" and "40:2"; the empty first part fails to
        // parse and is dropped, which yields two entries.
        string[] splited = farmDataString["bonusGotItemList"].Split(',');
        List<ItemBonusCat.BonusData> list = new List<ItemBonusCat.BonusData>();
        foreach (string one in splited)
        {
            string[] splitedTemp = one.Split(':');
            // An unparsable segment, or one missing the colon, hits the catch and is dropped, so
            // the method never throws on bad saved text.
            try
            {
                list.Add(new ItemBonusCat.BonusData() { itemId = int.Parse(splitedTemp[0]), bonusNumber = int.Parse(splitedTemp[1]) });
            }
            catch (System.Exception)
            {
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Appends with a leading comma. If the stored value was null, string concatenation treats it
    /// as empty.
    /// </summary>
    public static void AddBonusGotItemList(int addItemId, int bonusNumber)
    {
        farmDataString["bonusGotItemList"] += "," + addItemId + ":" + bonusNumber;
    }

    public static void ClearBonusGotItemList()
    {
        farmDataString["bonusGotItemList"] = string.Empty;
    }

    /// <summary>
    /// An unset or empty design selection falls back to "Default".
    /// </summary>
    public static string GetSelectedMainShopDesign()
    {
        if (string.IsNullOrEmpty(farmDataString["SelectedMainShopDesign"]))
            return "Default";
        else
            return farmDataString["SelectedMainShopDesign"];
    }

    public static void SetSelectedMainShopDesign(string setDesign)
    {
        farmDataString["SelectedMainShopDesign"] = setDesign;
    }

    /// <summary>
    /// "Default" is always enabled, whatever its stored flag says.
    /// </summary>
    public static bool IsEnbaleMainShopDesign(string designId)
    {
        if (designId == "Default")
            return true; ;
        return farmDataBool["IsEnbaleMainShopDesign_" + designId];
    }

    public static void SetEnbaleMainShopDesign(string designId, bool setFlag)
    {
        farmDataBool["IsEnbaleMainShopDesign_" + designId] = setFlag;
    }

    public static int Farm_GetLastBillFallUnixTime()
    {
        return farmDataInt["lastBillFallUnixTime"];
    }

    public static void Farm_SetLastBillFallUnixTime(int setUnixTime)
    {
        farmDataInt["lastBillFallUnixTime"] = setUnixTime;
    }

    /// <summary>
    /// The status is kept as an int cast from WildBill.Status; Initialize seeds ids 1 to 12 with
    /// GuideRequested.
    /// </summary>
    public static int Farm_GetWildBillStatus(int wildBillNumber)
    {
        return farmDataInt["wildBillStatus_" + wildBillNumber];
    }

    public static void Farm_SetWildBillStatus(int wildBillNumber, int setStatus)
    {
        farmDataInt["wildBillStatus_" + wildBillNumber] = setStatus;
    }

    /// <summary>
    /// Property levels: 0 means not owned, and level n selects bonusValue[n - 1] in
    /// SetPropertyBonusCache.
    /// </summary>
    public static int Farm_GetPropertyLevel(string propertyId)
    {
        return farmDataInt["propertyLevel_" + propertyId];
    }

    /// <summary>
    /// Every level change rebuilds both property-based bonus caches, so they always match the
    /// stored levels.
    /// </summary>
    public static void Farm_SetPropertyLevel(string propertyId, int setLevel)
    {
        farmDataInt["propertyLevel_" + propertyId] = setLevel;
        // The rebuild walks every property in every area, not only the one changed.
        SetPropertyBonusCache();
    }

    /// <summary>
    /// Ranking cache entries are keyed by place name; an unset string returns whatever the
    /// container yields for a missing key.
    /// </summary>
    public static string PropertyRank_GetCacheDate(string place)
    {
        return farmDataString["rankingCacheDate_" + place];
    }

    public static void PropertyRank_SetCacheDate(string place, string date)
    {
        farmDataString["rankingCacheDate_" + place] = date;
    }

    public static int PropertyRank_GetCacheTopPoint(string place)
    {
        return farmDataInt["rankingCacheTopPoint_" + place];
    }

    public static void PropertyRank_SetCacheTopPoint(string place, int point)
    {
        farmDataInt["rankingCacheTopPoint_" + place] = point;
    }

    public static string PropertyRank_GetCacheJson(string place)
    {
        return farmDataString["rankingCacheJson_" + place];
    }

    public static void PropertyRank_SetCacheJson(string place, string json)
    {
        farmDataString["rankingCacheJson_" + place] = json;
    }

    /// <summary>
    /// Medals spent per place accumulate without any cap.
    /// </summary>
    public static int PropertyRank_GetTotalUseMedalCount(string place)
    {
        return farmDataInt["totalUseMedalCount_" + place];
    }

    public static void PropertyRank_AddUseMedalCount(string place, int addPoint)
    {
        farmDataInt["totalUseMedalCount_" + place] += addPoint;
    }

    /// <summary>
    /// Sums the medals spent over every place listed as a key in PropertySetting.rubyList; places
    /// missing from that list are not counted.
    /// </summary>
    public static int Property_GetTotalUseMedal()
    {
        int result = 0;
        foreach (KeyValuePair<string, string> one in PropertySetting.rubyList)
        {
            result += PropertyRank_GetTotalUseMedalCount(one.Key);
        }
        return result;
    }

    /// <summary>
    /// Overseas medal spending is tracked in its own counter, apart from the per-place totals.
    /// </summary>
    public static void AddTotalUseMedalCountOS(int addPoint)
    {
        farmDataInt["totalUseMedalCountOS"] += addPoint;
    }

    public static int GetTotalUseMedalCountOS()
    {
        return farmDataInt["totalUseMedalCountOS"];
    }

    /// <summary>
    /// Rebuilds the kaishime and property bonus caches from zero. For each area and group it adds
    /// the group's kaishime bonus when Property.IsKaishime holds, then adds each owned property's
    /// bonus for its current level.
    /// </summary>
    public static void SetPropertyBonusCache()
    {
        // Both caches restart from fresh zeroed dictionaries so a rebuild never adds the same
        // bonus twice.
        propertyBonusValue = bonusValueBase;
        kaishimeBonusValue = bonusValueBase;
        // Property.IsKaishime is read here, so Property.KaishimeFlagCaching needs to run first
        // whenever ownership changes, as the debug grant method below does.
        foreach (string area in PropertySetting.areaList)
        {
            Dictionary<string, PropertySetting.PropertySettingBase[]> list = PropertySetting.PropertyListByArea(area);
            foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> data in list)
            {
                // A group with no kaishimeBonus entry, a value that does not parse, or a type
                // outside the four base keys throws inside the try and is skipped.
                if (Property.IsKaishime(data.Key))
                {
                    try
                    {
                        kaishimeBonusValue[PropertySetting.kaishimeBonus[data.Key].type] += float.Parse(PropertySetting.kaishimeBonus[data.Key].value);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // Only owned properties whose bonus type is one of the base keys count toward
                // propertyBonusValue.
                foreach (PropertySetting.PropertySettingBase one in data.Value)
                {
                    // Level 0 means not owned; skipping it also guards the index level - 1 below
                    // against -1.
                    if (UserData.Farm_GetPropertyLevel(one.id) == 0)
                        continue;
                    if (!propertyBonusValue.ContainsKey(one.bonusType))
                        continue;
                    // Example: a property at level 3 adds bonusValue[2]. A level above the array's
                    // length throws here, outside any try.
                    propertyBonusValue[one.bonusType] += one.bonusValue[UserData.Farm_GetPropertyLevel(one.id) - 1];
                }
            }
        }
    }

    /// <summary>
    /// Reads through a lazily built map, so the first call after launch parses the saved string
    /// once.
    /// </summary>
    public static bool IsVisitedPropertyList(string propertyId)
    {
        MakevisitedPropertyList_cache();
        return visitedPropertyList_cache.ContainsKey(propertyId) && visitedPropertyList_cache[propertyId];
    }

    /// <summary>
    /// Updates the map and then rewrites the whole saved string, "id:True,id:False," with a
    /// trailing comma, from every entry.
    /// </summary>
    public static void SetVisitedPropertyList(string propertyId, bool setFlag)
    {
        MakevisitedPropertyList_cache();
        visitedPropertyList_cache[propertyId] = setFlag;

        // bool.ToString gives "True" or "False", which bool.Parse in MakevisitedPropertyList_cache
        // reads back.
        string saveString = string.Empty;
        foreach (KeyValuePair<string, bool> one in visitedPropertyList_cache)
        {
            saveString += one.Key + ":" + one.Value + ",";
        }
        basicData["visitedPropertyListData"] = saveString;
    }

    /// <summary>
    /// Null until first use; once built it is never rebuilt, so it does not pick up outside changes
    /// to the saved string.
    /// </summary>
    static Dictionary<string, bool> visitedPropertyList_cache;
    
    /// <summary>
    /// Builds the map once from "visitedPropertyListData".
    /// </summary>
    private static void MakevisitedPropertyList_cache()
    {
        if (visitedPropertyList_cache != null)
            return;//初期化ずみならキャッシュの作成を抜ける

        visitedPropertyList_cache = new Dictionary<string, bool>();
        // With nothing saved the map stays empty but non-null, so this check runs only once.
        if (basicData["visitedPropertyListData"] == null)
            return;
        string[] splited = basicData["visitedPropertyListData"].Split(',');
        foreach (string one in splited)
        {
            string[] splitedJunk = one.Split(':');
            // The trailing comma leaves an empty last segment, which is skipped here.
            if (splitedJunk[0] == string.Empty)
                continue;
            // Each saved segment must have a colon and a valid bool after it, because nothing
            // catches a failure on this line.
            visitedPropertyList_cache[splitedJunk[0]] = bool.Parse(splitedJunk[1]);
        }
    }

    public static bool IsFirstVisitedBattleScene()
    {
        return basicDataBool["isFirstVisitedBattleScene"];
    }

    public static void SetFirstVisitedBattleScene()
    {
        basicDataBool["isFirstVisitedBattleScene"] = true;
    }

    /// <summary>
    /// Stage clear flags are one-way here: SetClearStage only ever writes true.
    /// </summary>
    public static bool IsClearStage(int stageNumber)
    {
        return basicDataBool["isClear_" + stageNumber];
    }

    public static void SetClearStage(int stageNumber)
    {
        basicDataBool["isClear_" + stageNumber] = true;
    }

    /// <summary>
    /// Stores the unix time of the last battle-scene stamp; Debug_30minutes moves it back only when
    /// it is nonzero.
    /// </summary>
    public static int GetBattleSceneStayTime()
    {
        return basicDataInt["battleSceneStayTime"];
    }

    public static void UpdateBattleSceneStayTime()
    {
        basicDataInt["battleSceneStayTime"] = LGS.Time.GetUnixTime();
    }

    /// <summary>
    /// The current stage number; Initialize sets it to 1 on first boot.
    /// </summary>
    public static int GetPlayingStageNumber()
    {
        return basicDataInt["playingStageNumber"];
    }

    public static void SetPlayingStageNumber(int setNumber)
    {
        basicDataInt["playingStageNumber"] = setNumber;
    }

    public static int GetPlayingEnemyNumber()
    {
        return basicDataInt["playingEnemyNumber"];
    }

    /// <summary>
    /// Switching enemies always clears the stored damage, so the damage total belongs to the enemy
    /// now in play.
    /// </summary>
    public static void SetPlayingEnemyNumber(int setNumber)
    {
        // The reset comes before the write, so even setting the same enemy number again clears its
        // damage.
        ResetCurrentEnemyDamage();
        basicDataInt["playingEnemyNumber"] = setNumber;
    }

    /// <summary>
    /// A separate stage counter kept for play after every stage has been cleared.
    /// </summary>
    public static int GetPlaingStageNumberAfterAllStageClear()
    {
        return basicDataInt["plaingStageNumberAfterAllStageClear"];
    }

    public static void SetPlaingStageNumberAfterAllStageClear(int setNumber)
    {
        basicDataInt["plaingStageNumberAfterAllStageClear"] = setNumber;
    }

    /// <summary>
    /// Accumulated damage on the current enemy, added to without clamping and cleared by
    /// SetPlayingEnemyNumber.
    /// </summary>
    public static long GetCurrentEnemyDamage()
    {
        return basicDataLong["currentEnemyDamage"];
    }

    public static void AddCurrentEnemyDamage(long addPoint)
    {
        basicDataLong["currentEnemyDamage"] += addPoint;
    }

    static void ResetCurrentEnemyDamage()
    {
        basicDataLong["currentEnemyDamage"] = 0;
    }

    public static int GetCurrentEnemyFallItemCount()
    {
        return basicDataInt["currentEnemyFallItemCount"];
    }

    /// <summary>
    /// Takes a long but stores an int, so values outside the int range are truncated by the cast.
    /// </summary>
    public static void SetCurrentEnemyFallItemCount(long setPoint)
    {
        basicDataInt["currentEnemyFallItemCount"] = (int)setPoint;
    }

    /// <summary>
    /// Static scratch fields reused by SetWaitHarvestItem; they only matter during that call.
    /// </summary>
    static string waitHarvestItemSaveString;
    static int waitHarvestItem_count;
    /// <summary>
    /// Saves pending harvest items as "id:count,id:count" with no trailing comma, leaving out
    /// entries whose count is zero or negative.
    /// </summary>
    public static void SetWaitHarvestItem(Dictionary<int, int> waitHarvestItem)
    {
        waitHarvestItemSaveString = string.Empty;
        waitHarvestItem_count = 0;
        foreach (KeyValuePair<int, int> one in waitHarvestItem)
        {
            // Non-positive counts are dropped, so after one save and load they come back as
            // missing keys.
            if (one.Value <= 0)
                continue;
            // The separator comes before every entry except the first written one, counted only
            // over kept entries.
            if (waitHarvestItem_count != 0)
                waitHarvestItemSaveString += ",";
            waitHarvestItemSaveString += one.Key + ":" + one.Value;
            waitHarvestItem_count++;
        }
        basicData["waitHarvestItem"] = waitHarvestItemSaveString;
    }

    static string[] waitHarvestItemSplited;
    static string[] waitHarvestItemSplited2;
    static Dictionary<int, int> getWaitHarvestItem_returnValue;
    /// <summary>
    /// Parses the saved string into a new dictionary on every call; an empty or unset value gives
    /// an empty dictionary.
    /// </summary>
    public static Dictionary<int, int> GetWaitHarvestItem()
    {
        getWaitHarvestItem_returnValue = new Dictionary<int, int>();
        // Both the empty and the null case are checked, so an unset key never reaches Split.
        if (basicData["waitHarvestItem"] == string.Empty || basicData["waitHarvestItem"] == null)
            return getWaitHarvestItem_returnValue;

        waitHarvestItemSplited = basicData["waitHarvestItem"].Split(',');

        foreach (string one in waitHarvestItemSplited)
        {
            waitHarvestItemSplited2 = one.Split(':');
            // A malformed segment is skipped silently, and a repeated id keeps the last value
            // seen.
            try
            {
                getWaitHarvestItem_returnValue[int.Parse(waitHarvestItemSplited2[0])] = int.Parse(waitHarvestItemSplited2[1]);
            }
            catch (System.Exception)
            {
            }
        }
        return getWaitHarvestItem_returnValue;
    }

    static string waitHarvestSeedSaveString;
    static int waitHarvestSeed_count;
    /// <summary>
    /// The same format and rules as SetWaitHarvestItem, but keyed by seed id strings.
    /// </summary>
    public static void SetWaitHarvestSeed(Dictionary<string, int> waitHarvestSeed)
    {
        waitHarvestSeedSaveString = string.Empty;
        waitHarvestSeed_count = 0;
        foreach (KeyValuePair<string, int> one in waitHarvestSeed)
        {
            if (one.Value <= 0)
                continue;
            if (waitHarvestSeed_count != 0)
                waitHarvestSeedSaveString += ",";
            waitHarvestSeedSaveString += one.Key + ":" + one.Value;
            waitHarvestSeed_count++;
        }
        basicData["waitHarvestSeed"] = waitHarvestSeedSaveString;
    }

    static string[] waitHarvestSeedSplited;
    static string[] waitHarvestSeedSplited2;
    static Dictionary<string, int> getWaitHarvestSeed_returnValue;
    /// <summary>
    /// Parses pending seeds the same way as GetWaitHarvestItem, leaving seed ids as strings.
    /// </summary>
    public static Dictionary<string, int> GetWaitHarvestSeed()
    {
        getWaitHarvestSeed_returnValue = new Dictionary<string, int>();
        if (basicData["waitHarvestSeed"] == string.Empty || basicData["waitHarvestSeed"] == null)
            return getWaitHarvestSeed_returnValue;

        waitHarvestSeedSplited = basicData["waitHarvestSeed"].Split(',');

        foreach (string one in waitHarvestSeedSplited)
        {
            waitHarvestSeedSplited2 = one.Split(':');
            try
            {
                // Only the count is parsed, so any key text survives, including an empty key from
                // a stray comma.
                getWaitHarvestSeed_returnValue[waitHarvestSeedSplited2[0]] = int.Parse(waitHarvestSeedSplited2[1]);
            }
            catch (System.Exception)
            {
            }
        }
        return getWaitHarvestSeed_returnValue;
    }

    /// <summary>
    /// girlList maps a list slot number, starting at 1, to a character id. An empty or null entry
    /// marks a free slot.
    /// </summary>
    public static string GetGirlListId(int girlListIndex)
    {
        return girlList[girlListIndex];
    }

    /// <summary>
    /// An unset level of 0 is reported as level 1.
    /// </summary>
    public static int GetGirlLevel(int girlListIndex)
    {
        return girlLevel[girlListIndex] != 0 ? girlLevel[girlListIndex] : 1;
    }

    public static void SetGirlLevel(int girlListIndex, int setLevel)
    {
        girlLevel[girlListIndex] = setLevel;
    }

    public static int GetGirlLimitOverLevel(int girlListIndex)
    {
        return girlLimitOverLevel[girlListIndex];
    }

    /// <summary>
    /// Raising limit-over resets the character's level to 1 in the same call.
    /// </summary>
    public static void SetGirlLimitOverLevel(int girlListIndex, int setLevel)
    {
        girlLimitOverLevel[girlListIndex] = setLevel;
        SetGirlLevel(girlListIndex, 1);
    }

    /// <summary>
    /// Counts occupied slots from 1 to MaxGirlListIndex; slots outside that range are ignored.
    /// </summary>
    public static int GetTotalGirlCount()
    {
        int count = 0;
        for (int i = 1; i <= GirlSetting.MaxGirlListIndex; i++)
        {
            if (!string.IsNullOrEmpty(girlList[i]))
                count++;
        }
        return count;
    }

    /// <summary>
    /// Linear scan over all slots; it returns true on the first slot that holds the id, even when
    /// the id appears more than once.
    /// </summary>
    public static bool IsPossessedGirl(string girlId)
    {
        for (int i = 1; i <= GirlSetting.MaxGirlListIndex; i++)
        {
            if (girlList[i] == girlId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Places a new character in the lowest free slot with level 1 and no limit-over. It returns
    /// that slot number, or 0 when every slot is taken.
    /// </summary>
    public static int NewGirlGet(string girlId)
    {
        int newPosition = 0;
        for (int i = 1; i <= GirlSetting.MaxGirlListIndex; i++)
        {
            if (girlList[i] == string.Empty || girlList[i] == null)
            {
                newPosition = i;
                break;
            }
        }

        if (newPosition == 0)
            //持ち上限の為、もらってません
            return 0;

        girlList[newPosition] = girlId;
        girlLevel[newPosition] = 1;
        girlLimitOverLevel[newPosition] = 0;
        return newPosition;
    }

    /// <summary>
    /// Frees the slot and resets its level values, but does not touch battleMember, so a party slot
    /// may still point at this index.
    /// </summary>
    public static void LostGirl(int girlListIndex)
    {
        girlList[girlListIndex] = string.Empty;
        girlLevel[girlListIndex] = 1;
        girlLimitOverLevel[girlListIndex] = 0;
    }

    /// <summary>
    /// Reads through a lazily parsed map; slots with no saved entry report 0.
    /// </summary>
    public static int GetGirlSpecialAttackMaxTime(int girlListIndex)
    {
        MakegirlSpecialAttackMaxTime_cache();
        if (girlSpecialAttackMaxTime_cache.ContainsKey(girlListIndex))
            return girlSpecialAttackMaxTime_cache[girlListIndex];
        return 0;
    }

    /// <summary>
    /// Updates one entry and then rewrites the whole saved string as "slot:time," for every entry
    /// in the map.
    /// </summary>
    public static void SetGirlSpecialAttackMaxTime(int girlListIndex, int setUnixTime)
    {
        MakegirlSpecialAttackMaxTime_cache();
        girlSpecialAttackMaxTime_cache[girlListIndex] = setUnixTime;

        // The string is rebuilt from the map each time, so the map is the source of truth once it
        // is loaded.
        string saveString = string.Empty;
        foreach (KeyValuePair<int, int> one in girlSpecialAttackMaxTime_cache)
        {
            saveString += one.Key + ":" + one.Value + ",";
        }
        basicData["girlSpecialAttackMaxTimeData"] = saveString;
    }

    /// <summary>
    /// Built once from "girlSpecialAttackMaxTimeData" and never rebuilt during the session.
    /// </summary>
    static Dictionary<int, int> girlSpecialAttackMaxTime_cache;
    private static void MakegirlSpecialAttackMaxTime_cache()
    {
        if (girlSpecialAttackMaxTime_cache != null)
            return;//初期化ずみならキャッシュの作成を抜ける

        girlSpecialAttackMaxTime_cache = new Dictionary<int, int>();
        if (basicData["girlSpecialAttackMaxTimeData"] == null)
            return;
        string[] splited = basicData["girlSpecialAttackMaxTimeData"].Split(',');
        foreach (string one in splited)
        {
            string[] splitedJunk = one.Split(':');
            if (splitedJunk[0] == string.Empty)
                continue;
            girlSpecialAttackMaxTime_cache[int.Parse(splitedJunk[0])] = int.Parse(splitedJunk[1]);
        }
    }

    /// <summary>
    /// battleMember maps a party position, starting at 1, to a girl list slot, with 0 meaning
    /// empty. This resolves the position through both tables to a character id.
    /// </summary>
    public static string GetBattleMemberId(int battleMemberIndex)
    {
        return GetGirlListId(battleMember[battleMemberIndex]);
    }

    public static int GetBattleMemberGirlListIndex(int battleMemberIndex)
    {
        return battleMember[battleMemberIndex];
    }

    /// <summary>
    /// Toggles party membership. A girl already in the party is removed and the party is compacted;
    /// otherwise she takes the first empty position and her special attack time is reset to 0.
    /// </summary>
    public static void SetNewMember(int setGirlListIndex)
    {
        //該当girlListIndexがパーティう場合は抜けて番号を詰め直す
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            // Removal leaves a gap, and ReNumberBattleMember closes it so that the filled
            // positions stay contiguous from 1.
            if (battleMember[i] == setGirlListIndex)
            {
                battleMember[i] = 0;
                ReNumberBattleMember();
                return;
            }
        }
        //次に空きの番号に入れる
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            // When every position up to MaxBattleMemberCountWithOutExCharacter is filled, nothing
            // is added and the method just ends.
            if (battleMember[i] == 0)
            {
                battleMember[i] = setGirlListIndex;
                // A girl who joins starts with a special attack time of 0.
                SetGirlSpecialAttackMaxTime(setGirlListIndex, 0);
                return;
            }
        }
    }

    /// <summary>
    /// Shared scratch copy used by ReNumberBattleMember and ChangeLeader; it is overwritten on each
    /// call.
    /// </summary>
    static Dictionary<int, int> battleMember_temp;
    /// <summary>
    /// Shifts members toward position 1 while keeping their order. Example: [3, 0, 5] becomes [3,
    /// 5, 0].
    /// </summary>
    private static void ReNumberBattleMember()
    {
        battleMember_temp = new Dictionary<int, int>();
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            battleMember_temp[i] = battleMember[i];
            battleMember[i] = 0;
        }
        // setIndex counts only the filled positions, so the n-th member found lands in position n.
        int setIndex = 0;
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            if (battleMember_temp[i] != 0)
            {
                setIndex++;
                battleMember[setIndex] = battleMember_temp[i];
            }
        }
    }

    public static int GetExCharacterLevel(string exCharaID)
    {
        return exCharacterLevel[exCharaID];
    }

    public static void SetExCharacterLevel(string exCharaID, int setLevel)
    {
        exCharacterLevel[exCharaID] = setLevel;
    }

    //現在設定されているリーダー位置の番号を返す
    public static int GetLeaderPositionNumber()
    {
        // A stored position of 0 means unset and falls back to position 1; so does a position
        // whose slot has no character.
        int result = basicDataInt["leaderPositionNumber"];
        if (result == 0)
            result = 1;
        // GetBattleMemberId is called up to twice; both calls resolve the same position, so they
        // return the same id.
        if (GetBattleMemberId(result) == string.Empty || GetBattleMemberId(result) == null)
            result = 1;
        return result;
    }

    //現在設定されているリーダーのキャラIDを返す
    public static string GetLeaderGirlId()
    {
        return girlList[battleMember[GetLeaderPositionNumber()]];
    }

    /// <summary>
    /// Moves the member at newLeaderPosition into position 1 and shifts everyone who was ahead of
    /// it back by one. Example: [a, b, c, d] with position 3 becomes [c, a, b, d].
    /// </summary>
    public static void ChangeLeader(int newLeaderPosition)
    {
        battleMember_temp = new Dictionary<int, int>();
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            battleMember_temp[i] = battleMember[i];
            battleMember[i] = 0;
        }

        //1枠に指定された番号を入れる
        battleMember[1] = battleMember_temp[newLeaderPosition];
        //残り入れる
        int setIndex = 1;
        // All positions except the new leader's are written in their original order, starting at
        // position 2.
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            if (i == newLeaderPosition)
                continue;
            setIndex++;
            battleMember[setIndex] = battleMember_temp[i];
        }
    }

    /// <summary>
    /// Sub-stage clear keys are "bossId_stage_sub"; the empty string at the front forces string
    /// concatenation of the ints.
    /// </summary>
    public static bool RaidBoss_IsClearSubStage(int raidBossId, int stageNumber, int subStageNumber)
    {
        return raidBossDataBool["" + raidBossId + "_" + stageNumber + "_" + subStageNumber];
    }

    /// <summary>
    /// Clearing a sub-stage also clears the current enemy damage counters.
    /// </summary>
    public static void RaidBoss_SetClearSubStage(int raidBossId, int stageNumber, int subStageNumber)
    {
        RaidBoss_ResetCurrentEnemyDamage();
        raidBossDataBool["" + raidBossId + "_" + stageNumber + "_" + subStageNumber] = true;
    }

    /// <summary>
    /// The int counter takes priority while it is nonzero; once it reads 0, only the long counter
    /// is returned.
    /// </summary>
    public static long RaidBoss_GetCurrentEnemyDamage()
    {
        // This applies to both the enemy damage and the bonus boss damage methods below: a nonzero
        // int value means that counter is still active.
        if (raidBossDataInt["currentEnemyDamage"] != 0)
        {
            return raidBossDataInt["currentEnemyDamage"];
        }
        return raidBossDataLong["currentEnemyDamage"];
    }

    /// <summary>
    /// Adds to the int counter only while it is nonzero, and always adds to the long counter,
    /// flooring each at 0.
    /// </summary>
    public static void RaidBoss_AddCurrentEnemyDamage(long addPoint)
    {
        if (raidBossDataInt["currentEnemyDamage"] != 0)
        {
            raidBossDataInt["currentEnemyDamage"] += (int)addPoint;
            if (raidBossDataInt["currentEnemyDamage"] < 0)
                raidBossDataInt["currentEnemyDamage"] = 0;
        }
        // The long counter is updated in every case, so it has the running total whenever the int
        // counter is 0.
        raidBossDataLong["currentEnemyDamage"] += addPoint;
        if (raidBossDataLong["currentEnemyDamage"] < 0)
            raidBossDataLong["currentEnemyDamage"] = 0;
    }

    /// <summary>
    /// Zeroing both counters means later reads and adds use the long counter alone.
    /// </summary>
    public static void RaidBoss_ResetCurrentEnemyDamage()
    {
        raidBossDataInt["currentEnemyDamage"] = 0;
        raidBossDataLong["currentEnemyDamage"] = 0;
    }

    /// <summary>
    /// Follows the same int-first, long-fallback rule as RaidBoss_GetCurrentEnemyDamage.
    /// </summary>
    public static long RaidBoss_GetCurrentBonusBossDamage()
    {
        if (raidBossDataInt["currentBonusBossDamage"] != 0)
        {
            return raidBossDataInt["currentBonusBossDamage"];
        }
        return raidBossDataLong["currentBonusBossDamage"];
    }

    /// <summary>
    /// Mirrors RaidBoss_AddCurrentEnemyDamage for the bonus boss counters, including the floor at
    /// 0.
    /// </summary>
    public static void RaidBoss_AddCurrentBonusBossDamage(long addPoint)
    {
        if (raidBossDataInt["currentBonusBossDamage"] != 0)
        {
            raidBossDataInt["currentBonusBossDamage"] += (int)addPoint;
            if (raidBossDataInt["currentBonusBossDamage"] < 0)
                raidBossDataInt["currentBonusBossDamage"] = 0;
        }
        raidBossDataLong["currentBonusBossDamage"] += addPoint;
        if (raidBossDataLong["currentBonusBossDamage"] < 0)
            raidBossDataLong["currentBonusBossDamage"] = 0;
    }

    public static void RaidBoss_ResetCurrentBonusBossDamage()
    {
        raidBossDataInt["currentBonusBossDamage"] = 0;
        raidBossDataLong["currentBonusBossDamage"] = 0;
    }

    public static int RaidBoss_GetSelfTeamId(int raidBossId)
    {
        return raidBossDataInt["teamId_" + raidBossId];
    }

    public static void RaidBoss_SetSelfTeamId(int raidBossId, int teamId)
    {
        raidBossDataInt["teamId_" + raidBossId] = teamId;
    }

    /// <summary>
    /// Boss ids below the threshold in the code always report 0 and log a message, without reading
    /// storage.
    /// </summary>
    public static int RaidBoss_GetLastBossMeterDeadCount(int raidBossId)
    {
        // Boss ids compare as plain ints, so the threshold has to be written in the same numeric
        // form as the ids.
        if (raidBossId < 20160324)
        {
            Debug.Log("適用前レイドボスID　0を返します");
            return 0;
        }
        return raidBossDataInt["LastBossMeterDeadCount_" + raidBossId];
    }

    /// <summary>
    /// Caps the stored count at 300 for boss ids up to the threshold in the code and at 9999 for
    /// all others; negative counts are stored unchanged.
    /// </summary>
    public static void RaidBoss_SetLastBossMeterDeadCount(int raidBossId, int setCount)
    {
        // Example: an id at or below the threshold with setCount 500 stores 300; a later id with
        // 500 stores 500.
        if (raidBossId <= 20160331 && setCount > 300)
            setCount = 300;
        if (setCount > 9999)
            setCount = 9999;
        raidBossDataInt["LastBossMeterDeadCount_" + raidBossId] = setCount;
    }

    public static int RaidBoss_GetBonusBossMeterDeadCount(int raidBossId)
    {
        if (raidBossId < 20160324)
        {
            Debug.Log("適用前レイドボスID　0を返します");
            return 0;
        }
        return raidBossDataInt["BonusBossMeterDeadCount_" + raidBossId];
    }

    public static void RaidBoss_SetBonusBossMeterDeadCount(int raidBossId, int setCount)
    {
        if (raidBossId <= 20160331 && setCount > 300)
            setCount = 300;
        if (setCount > 9999)
            setCount = 9999;
        raidBossDataInt["BonusBossMeterDeadCount_" + raidBossId] = setCount;
    }

    /// <summary>
    /// The level is held in the raid boss int container even though it has no boss id in its key.
    /// </summary>
    public static int GetMusouGiriLevel()
    {
        return raidBossDataInt["MusouGiriLevel"];
    }

    public static void SetMusouGiriLevel(int setLevel)
    {
        raidBossDataInt["MusouGiriLevel"] = setLevel;
    }

    /// <summary>
    /// The currently selected second-mode boss id; reads 0 when unset.
    /// </summary>
    public static int RaidBoss2_GetPlayingBossId()
    {
        return raidBoss2DataInt["playingBossId"];
    }

    public static void RaidBoss2_SetPlayingBossId(int setBossId)
    {
        raidBoss2DataInt["playingBossId"] = setBossId;
    }

    /// <summary>
    /// Reads the march-stage progress from RaidBoss2.playLog, where march stages are keyed as stage
    /// number plus 100000. If any of the next three stages has an entry, this stage counts as fully
    /// cleared.
    /// </summary>
    public static int RaidBoss2_GetClearMarchStageCount(int bossId, int stageNumber)
    {
        //次のステージ以降クリアしていたなら今のステージは全クリ扱い
        if (RaidBoss2.playLog.ContainsKey(stageNumber + 3 + 100000))
            return RaidBoss2.marchStageTotalEnemyCount[stageNumber];
        // Example: stageNumber 4 with only key 100006 present returns
        // marchStageTotalEnemyCount[4], even though key 100004 is missing.
        if (RaidBoss2.playLog.ContainsKey(stageNumber + 2 + 100000))
            return RaidBoss2.marchStageTotalEnemyCount[stageNumber];
        if (RaidBoss2.playLog.ContainsKey(stageNumber + 1 + 100000))
            return RaidBoss2.marchStageTotalEnemyCount[stageNumber];
        // With no entry for this or the next three stages, the stage counts as not started and 0
        // is returned.
        if (!RaidBoss2.playLog.ContainsKey(stageNumber + 100000))
            return 0;
        return RaidBoss2.playLog[stageNumber + 100000];
    }

    public static void RaidBoss2_SetPlayingMarchStage(int bossId, int stageNumber, int setClearEnemyCount)
    {
        //もう使わない
    }

    /// <summary>
    /// Field-stage progress sits in the same playLog under the plain stage number, without the
    /// march offset.
    /// </summary>
    public static int RaidBoss2_GetClearFieldEnemyCount(int bossId, int stageNumber)
    {
        if (RaidBoss2.playLog.ContainsKey(stageNumber))
            return RaidBoss2.playLog[stageNumber];
        return 0;
    }

    public static void RaidBoss2_SetClearFieldEnemyCount(int bossId, int stageNumber, int setCount)
    {
        //もう使わない
    }

    /// <summary>
    /// Item, flag and medal float stocks use the prefixes IFS, FFS and MFS plus the stage number;
    /// the default stage is 0.
    /// </summary>
    public static float RaidBoss2_GetItemFloatStock(int stageNumber = 0)
    {
        return raidBoss2DataFloat["IFS" + stageNumber];
    }

    public static void RaidBoss2_SetItemFloatStock(float setFloat, int stageNumber = 0)
    {
        raidBoss2DataFloat["IFS" + stageNumber] = setFloat;
    }

    public static float RaidBoss2_GetFlagFloatStock(int stageNumber = 0)
    {
        return raidBoss2DataFloat["FFS" + stageNumber];
    }

    public static void RaidBoss2_SetFlagFloatStock(float setFloat, int stageNumber = 0)
    {
        raidBoss2DataFloat["FFS" + stageNumber] = setFloat;
    }

    public static float RaidBoss2_GetMedalFloatStock(int stageNumber = 0)
    {
        return raidBoss2DataFloat["MFS" + stageNumber];
    }

    public static void RaidBoss2_SetMedalFloatStock(float setFloat, int stageNumber = 0)
    {
        raidBoss2DataFloat["MFS" + stageNumber] = setFloat;
    }

    /// <summary>
    /// Damage stock is keyed by "DS" plus boss id and stage, which is the same key form
    /// DataDiet_Weekly deletes.
    /// </summary>
    public static long RaidBoss2_GetDamageStock(int bossId, int stageNumber = 0)
    {
        return raidBoss2DataLong["DS" + bossId + "_" + stageNumber];
    }

    public static void RaidBoss2_AddDamageStock(int bossId, long addDamage, int stageNumber = 0)
    {
        raidBoss2DataLong["DS" + bossId + "_" + stageNumber] += addDamage;
    }

    public static void RaidBoss2_ResetDamageStock(int bossId, int stageNumber = 0)
    {
        raidBoss2DataLong["DS" + bossId + "_" + stageNumber] = 0;
    }

    /// <summary>
    /// End-popup flags use the "EPV" prefix plus boss id and stage; the pruning methods remove
    /// these keys for old bosses.
    /// </summary>
    public static bool RaidBoss2_IsEndPopupViewed(int bossId, int stageNumber)
    {
        return raidBoss2DataBool["EPV" + bossId + "_" + stageNumber];
    }

    public static void RaidBoss2_SetEndPopupViewed(int bossId, int stageNumber, bool setFlag)
    {
        raidBoss2DataBool["EPV" + bossId + "_" + stageNumber] = setFlag;
    }

    /// <summary>
    /// The enemy image name is kept in the basic string container under a "RaidBoss2_BEI" key,
    /// which the pruning methods also remove.
    /// </summary>
    public static string RaidBoss2_GetBattlingEnemyImage(int bossId, int stageNumber)
    {
        return basicData["RaidBoss2_BEI" + bossId + "_" + stageNumber];
    }

    public static void RaidBoss2_SetBattlingEnemyImage(int bossId, int stageNumber, string setString)
    {
        basicData["RaidBoss2_BEI" + bossId + "_" + stageNumber] = setString;
    }

    public static bool RaidBoss2_IsViewNewCharaPopup(int bossId)
    {
        return raidBoss2DataBool["RaidBoss2_IVNCP" + bossId];
    }

    public static void RaidBoss2_SetViewNewCharaPopup(int bossId, bool setBool)
    {
        raidBoss2DataBool["RaidBoss2_IVNCP" + bossId] = setBool;
    }

    /// <summary>
    /// The count is stored as given, with no clamping.
    /// </summary>
    public static int RaidBoss2_GetSelfChampionCount()
    {
        return raidBoss2DataInt["RaidBoss2_SelfChampionCount"];
    }

    public static void RaidBoss2_SetSelfChampionCount(int setCount)
    {
        raidBoss2DataInt["RaidBoss2_SelfChampionCount"] = setCount;
    }

    /// <summary>
    /// Logs in and then downloads basic data, calling successAction only after both steps succeed.
    /// If a user id is already held and forceFlag is false, it reports success at once without any
    /// request.
    /// </summary>
    public static void ServerLogin(System.Action successAction, System.Action errorAction, bool forceFlag = false)
    {
        // IsLogin only checks that serverUserId is not "0", so after one successful login this
        // returns early until forceFlag is passed.
        if (IsLogin && !forceFlag)
        {
            successAction();
            return;
        }
        // The request carries the device's identifiers and the current name, which is null before
        // the first download.
        string requestJson = "{\"uuid\":\"" + Globals.UUID + "\",\"name\":\"" + GetUserName() + "\",\"deviceId\":\"" + Globals.DeviceId + "\"}";
        // On failure, errorAction runs and serverUserId is left as it was.
        LGS.APIRequestStringDictionary("base_api/user_login.php", requestJson, "KEY_PART_1", "KEY_PART_2", "KEY_PART_3", "KEY_PART_4", 2, 2.0f, (Dictionary<string, string> s) =>
        {
            // A lastLoginDate of 0 means this save has never logged in, so a first-login event is
            // sent.
            if (basicDataInt["lastLoginDate"] == 0)
                Analysis.SendActiveUserData("firstLogin");
            // At most one active-user event is sent per calendar day, because the date is stored
            // right after the event.
            if (basicDataInt["lastLoginDate"] != LGS.Time.Ymd)
            {
                Analysis.SendActiveUserData("activeUser");
                basicDataInt["lastLoginDate"] = LGS.Time.Ymd;
            }

            // The id is stored before the follow-up calls below, so IsLogin is already true while
            // they run.
            serverUserId = s["id"];
            Debug.Log("ログイン成功 id:" + s["id"]);

            // These side tasks are started here without waiting for them; their results do not
            // affect successAction.
            MelvaviaStone.RetryConsumeAndPointUp((string ss) =>
            {
                MelvaviaStone.GetCurrentStoneCount(null);
            });
            UserDataBackUp.SendBackUp();
            UserWarning.DownLoadWarning();

            // The callbacks are handed on, so the caller's successAction or errorAction depends on
            // the download's outcome.
            DownLoadBasicData(successAction, errorAction);
        }
        , () =>
        {
            Debug.Log("ログイン失敗");
            errorAction();
        });
    }

    /// <summary>
    /// True once serverUserId differs from the "0" sentinel.
    /// </summary>
    public static bool IsLogin
    {
        get
        {
            if (serverUserId == "0")
                return false;
            return true;
        }
    }

    /// <summary>
    /// Sends a snapshot of local progress and bonus caches, then applies the server's reply to
    /// static settings across the game. Any missing required key or failed cast sends control to
    /// errorAction.
    /// </summary>
    static void DownLoadBasicData(System.Action successAction, System.Action errorAction)
    {
        // The cached bonus dictionaries are read below, so Initialize, or the rebuild methods,
        // should already have filled them.
        string requestJson = "{";
        requestJson += "\"user_id\":\"" + serverUserId + "\",\"leader_girl_id\":\"" + GetLeaderGirlId() + "\",";
        requestJson += "\"gold\":\"" + GetGoldCount() + "\",\"medal\":\"" + GetMedalCount() + "\",";
        requestJson += "\"farmLevel\":\"" + Farm_GetFarmLevel() + "\",\"playingStage\":\"" + GetPlayingStageNumber() + "\",";
        requestJson += "\"totalPlayTime\":\"" + Globals.GetTotalPlayTime() + "\",\"bootCount\":\"" + Globals.appStartCount + "\"";
        requestJson += ",\"totalUseMedal\":\"" + Property_GetTotalUseMedal() + "\"";
        // Each source cache is sent per bonus type, which lets the server see where each bonus
        // comes from, not only the totals.
        requestJson += ",\"leaderAttackUpByProperty\":\"" + propertyBonusValue["leaderAttackUp"] + "\"";
        requestJson += ",\"attackUpByProperty\":\"" + propertyBonusValue["attackUp"] + "\"";
        requestJson += ",\"farmSaleUpByProperty\":\"" + propertyBonusValue["farmSaleUp"] + "\"";
        requestJson += ",\"leaderAttackUpByKaishime\":\"" + kaishimeBonusValue["leaderAttackUp"] + "\"";
        requestJson += ",\"attackUpByKaishime\":\"" + kaishimeBonusValue["attackUp"] + "\"";
        requestJson += ",\"farmSaleUpByKaishime\":\"" + kaishimeBonusValue["farmSaleUp"] + "\"";
        requestJson += ",\"leaderAttackUpByItem\":\"" + itemBonusValue["leaderAttackUp"] + "\"";
        requestJson += ",\"attackUpByItem\":\"" + itemBonusValue["attackUp"] + "\"";
        requestJson += ",\"farmSaleUpByItem\":\"" + itemBonusValue["farmSaleUp"] + "\"";
        // The cached total is sent as it stands; it is not recomputed here.
        requestJson += ",\"foodCount\":\"" + foodCount + "\"";//DF2-9022
        requestJson += ",\"tambourineCount\":\"" + farmDataInt["farmLevelExp"] + "\"";//DF2-9022
        requestJson += ",\"appVersion\":\"" + dornetroUnityPlugin3.GetAppVersion() + "\"";
        requestJson += "}";
        // Every field the callback reads is expected as a string and is cast or parsed from it.
        LGS.APIRequestSimpleText("app_api/user/basic_data.php", requestJson, "KEY_PART_5", "KEY_PART_6", "KEY_PART_7", "KEY_PART_8", 2, 2.0f, (res) =>
        {
            try
            {
                // This local named basicData hides the static Savable basicData field, so inside
                // this lambda basicData means the parsed reply.
                Dictionary<string, object> basicData = Json.Deserialize(res) as Dictionary<string, object>;
                userName = (string)basicData["userName"];
                // The ban flag is set only from an exact "1"; any other string clears it.
                banFlag = (string)basicData["ban_flag"] == "1";
                RaidBoss.staminaRepairTime = int.Parse((string)basicData["raidBossStaminaRepairTime"]);
                RaidBoss.maxStaminaCount = int.Parse((string)basicData["raidBossStaminaMax"]);
                RaidBoss.staminaRepairTimeCycle = int.Parse((string)basicData["raidBossStaminaRepairCycle"]);

                RaidBoss.staminaBoosterLevel = int.Parse((string)basicData["raid_boss_stamina_booster"]);
                RaidBoss.teamId = int.Parse((string)basicData["raidBossTeamId"]);
                {
                    // A boss change clears the stored damage counters and records the change
                    // results. The prize lists are expected whenever the flag is "1".
                    if ((string)basicData["isBossChange"] == "1")
                    {
                        RaidBoss_ResetCurrentBonusBossDamage();
                        RaidBoss_ResetCurrentEnemyDamage();
                        Layout_RaidBossTop.needTeamChangeEffect = true;
                        RaidBoss.isBoosChange = true;
                        RaidBoss.beforSelfTeamId = int.Parse((string)basicData["beforSelfTeamId"]);
                        RaidBoss.isTeamWin = (string)basicData["isTeamWin"] == "1";
                        RaidBoss.getRankingPrizeRank = int.Parse((string)basicData["getRankingPrizeRank"]);

                        // Each prize entry needs type and value; a missing value2 becomes an empty
                        // string.
                        List<object> getWinPrize = basicData["getWinPrize"] as List<object>;
                        RaidBoss.getWinPrize = new List<Prize.PrizeSettingBase>();
                        foreach (object one in getWinPrize)
                        {
                            Dictionary<string, object> oneDic = one as Dictionary<string, object>;
                            RaidBoss.getWinPrize.Add(new Prize.PrizeSettingBase()
                            {
                                type = (string)oneDic["type"],
                                value = (string)oneDic["value"],
                                value2 = !oneDic.ContainsKey("value2") ? string.Empty : (string)oneDic["value2"]
                            });
                        }

                        List<object> getRankingPrize = basicData["getRankingPrize"] as List<object>;
                        RaidBoss.getRankingPrize = new List<Prize.PrizeSettingBase>();
                        foreach (object one in getRankingPrize)
                        {
                            Dictionary<string, object> oneDic = one as Dictionary<string, object>;
                            RaidBoss.getRankingPrize.Add(new Prize.PrizeSettingBase()
                            {
                                type = (string)oneDic["type"],
                                value = (string)oneDic["value"],
                                value2 = !oneDic.ContainsKey("value2") ? string.Empty : (string)oneDic["value2"]
                            });
                        }
                    }
                }

                // Parade data is optional. When parade is enabled, the top three ranking entries
                // are required, while the ranking user ids are read only if rankg_1_user is
                // present.
                if (basicData.ContainsKey("paradeData"))
                {
                    Dictionary<string, object> temp = basicData["paradeData"] as Dictionary<string, object>;
                    if ((string)temp["enableParade"] == "1")
                    {
                        ParadeController.isParadeEnable = true;
                        ParadeController.bossId = int.Parse((string)temp["paradeBossId"]);
                        ParadeController.selfTeam = int.Parse((string)temp["selfTeam"]);
                        ParadeController.winTeam = int.Parse((string)temp["winTeam"]);
                        ParadeController.rankingInfo = new Dictionary<int, Dictionary<int, string>>() {
                            { 1, new Dictionary<int, string>(){ { int.Parse((string)temp["rankg_1_team"]), (string)temp["rankg_1"] } } },
                            { 2, new Dictionary<int, string>(){ { int.Parse((string)temp["rankg_2_team"]), (string)temp["rankg_2"] } } },
                            { 3, new Dictionary<int, string>(){ { int.Parse((string)temp["rankg_3_team"]), (string)temp["rankg_3"] } } }
                        };
                        // Only rankg_1_user is checked; the entries for places 2 and 3 are then
                        // assumed to be present as well.
                        if (temp.ContainsKey("rankg_1_user"))
                        {
                            ParadeController.rankingUserId = new Dictionary<int, int>(){
                            { 1, int.Parse((string)temp["rankg_1_user"]) },
                            { 2, int.Parse((string)temp["rankg_2_user"]) },
                            { 3, int.Parse((string)temp["rankg_3_user"]) }
                        };
                        }
                    }
                }
                
                // Balloon data hands its raw "data" object to StreetStall and also reads endTime
                // from that same object.
                if (basicData.ContainsKey("balloonData"))
                {
                    Dictionary<string, object> temp = basicData["balloonData"] as Dictionary<string, object>;
                    StreetStall.SetNowCats(temp["data"]);
                    // The same "data" object is read a second time as a dictionary to get the end
                    // time.
                    Dictionary<string, object> temp2 = temp["data"] as Dictionary<string, object>;
                    BigBalloon.endTime = int.Parse((string)temp2["endTime"]);
                }

                // Overseas property settings are optional and replace the PropertySetting values
                // whenever they are present.
                if (basicData.ContainsKey("OverseasProperty"))
                {
                    Dictionary<string, object> temp = basicData["OverseasProperty"] as Dictionary<string, object>;
                    PropertySetting.overseasPropertyGettableLevel = int.Parse((string)temp["gettableLevel"]);
                    PropertySetting.SetOverseasPropertySetting(temp["gettableList"]);//誰から貰ったのかの情報
                    PropertySetting.SetEnableOverseasPropertyList(temp["enableList"]);
                    PropertySetting.SetEnableOverseasPropertyKaishimeBonus(temp["KaishimeBonus"]);
                    PropertySetting.SetOverseasPropertyBonus(temp["bonus"]);
                }

                if (basicData.ContainsKey("Champions"))
                {
                    RaidBoss2.SetChampionList(basicData["Champions"]);
                }

                if (basicData.ContainsKey("WeeklyPass"))
                {
                    Dictionary<string, object> temp = basicData["WeeklyPass"] as Dictionary<string, object>;
                    WeeklyPass.isWeeklyBonusGot = (string)temp["Weekly"] == "1";
                    WeeklyPass.isMonthlyBonusGot = (string)temp["Monthly"] == "1";
                    WeeklyPass.weeklyPassRestDayCount = int.Parse((string)temp["WeeklyRestDay"]);
                    WeeklyPass.monthlyPassRestDayCount = int.Parse((string)temp["MonthlyRestDay"]);
                }

                // The presence of the DeleteAllMedal key alone zeroes the medal balance, whatever
                // its value, writing the key directly without SetMedalCount.
                if (basicData.ContainsKey("DeleteAllMedal"))
                {
                    basicDataLong["Medal"] = 0;
                }

                //ログインボーナスが既に受け取っているものとして存在するときはスルーする（ログインしてなくてもホームボタンでログインされるので、スルーする必要あり）
                if (!LoginBonusPopupController.isNeedView)
                    getLoginBonusNumber = int.Parse((string)basicData["loginBonusGet"]);
                // Any nonzero bonus number marks the login bonus popup as needed; a 0 leaves the
                // flag as it was.
                if (getLoginBonusNumber != 0)
                    LoginBonusPopupController.isNeedView = true;

                // The got-bonus list is replaced only when the reply string is non-empty; empty
                // segments from stray commas are skipped.
                if ((string)basicData["getItemBonus"] != string.Empty)
                {
                    ItemBonus.gotBonusList = new List<string>();
                    string[] bonusListSplited = ((string)basicData["getItemBonus"]).Split(',');
                    foreach (string one in bonusListSplited)
                    {
                        if (one == string.Empty)
                            continue;
                        ItemBonus.gotBonusList.Add(one);
                    }
                }

                // presentCount and lastNoticeId are required; if either is missing, control goes
                // to errorAction even though the settings above were already applied.
                Prize.presentCount = int.Parse((string)basicData["presentCount"]);
                Notice.newestNoticeId = int.Parse((string)basicData["lastNoticeId"]);

                // A boss id sent for deletion triggers DataDiet_Weekly, which runs at most once
                // per id because of its own stored flag.
                if (basicData.ContainsKey("deleteBossId"))
                    DataDiet_Weekly((string)basicData["deleteBossId"]);
            }
            catch (Exception e)
            {
                // A failure partway through leaves every assignment made before it in place, and
                // successAction is not called.
                UnityEngine.Debug.Log(e);
                errorAction();
                return;
            }

            // Reached only when the whole reply was applied without an exception.
            successAction();
            return;
        }
        , () =>
        {
            Debug.Log("ログイン失敗");
            errorAction();
        });
    }

    /// <summary>
    /// Long-tap and tap-attack levels are stored as given, with no default or clamping.
    /// </summary>
    public static int GetLongTapLevel()
    {
        return basicDataInt["longTapLevel"];
    }

    public static void SetLongTapLevel(int setLevel)
    {
        basicDataInt["longTapLevel"] = setLevel;
    }

    public static int GetTapAttackLevel()
    {
        return basicDataInt["tapAttackLevel"];
    }

    public static void SetTapAttackLevel(int setLevel)
    {
        basicDataInt["tapAttackLevel"] = setLevel;
    }

    public static bool IsAdOff()
    {
        return basicDataBool["AdOff"];
    }

    public static void SetAdOff(bool setFlag)
    {
        basicDataBool["AdOff"] = setFlag;
    }

    public static int GetCheckNoticeId()
    {
        return basicDataInt["lastCheckNoticeId"];
    }

    public static void SetCheckNoticeId(int noticeId)
    {
        basicDataInt["lastCheckNoticeId"] = noticeId;
    }

    public static bool IsNoticeView(int noticeId)
    {
        return basicDataBool["IsNoticeView_" + noticeId];
    }

    public static void SetNoticeView(int noticeId, bool flag)
    {
        basicDataBool["IsNoticeView_" + noticeId] = flag;
    }

    public static bool Setting_IsEffectEnable()
    {
        return basicDataBool["effectEnambe"];
    }

    public static void Setting_SetEffectEnable(bool setFlag)
    {
        basicDataBool["effectEnambe"] = setFlag;
    }

    public static bool Setting_IsMiniCharacter()
    {
        return basicDataBool["miniChara"];
    }

    public static void Setting_SetMiniCharacter(bool setFlag)
    {
        basicDataBool["miniChara"] = setFlag;
    }

    /// <summary>
    /// Tutorial flags and steps are keyed by tutorial id; unset ids read as not viewed and step 0.
    /// </summary>
    public static bool IsTutorialViewed(string tutorialId)
    {
        return basicDataBool["tutorialViewed_" + tutorialId];
    }

    public static void SetTutorialViewed(string tutorialId, bool setFlag)
    {
        basicDataBool["tutorialViewed_" + tutorialId] = setFlag;
    }

    public static int GetTutorialStep(string tutorialName)
    {
        return basicDataInt["tutorialStep_" + tutorialName];
    }

    public static void SetTutorialStep(string tutorialName, int setStep)
    {
        basicDataInt["tutorialStep_" + tutorialName] = setStep;
    }

    /// <summary>
    /// Prize ids are kept as one comma-joined string; AddNewReceivedPrizeIds puts a comma before
    /// each id.
    /// </summary>
    public static string GetReceivedPrizeIds()
    {
        return basicData["receivedPrizeIds"];
    }

    public static void AddNewReceivedPrizeIds(string newId)
    {
        // Starting from an empty value gives ",id". Starting from null also gives ",id", because
        // concatenation treats null as empty.
        basicData["receivedPrizeIds"] = basicData["receivedPrizeIds"] + "," + newId;
    }

    public static void ClearReceivedPrizeIds()
    {
        basicData["receivedPrizeIds"] = string.Empty;
    }

    public static bool IsCampaignPopupViewed(string campaignId)
    {
        return basicDataBool["campaignPopupViewed_" + campaignId];
    }

    public static void SetCampaignPopupViewed(string campaignId, bool flag)
    {
        basicDataBool["campaignPopupViewed_" + campaignId] = flag;
    }

    public static bool IsCampaignItemBought(string campaignId)
    {
        return basicDataBool["IsCampaignItemBought_" + campaignId];
    }

    public static void SetCampaignItemBought(string campaignId, bool flag)
    {
        basicDataBool["IsCampaignItemBought_" + campaignId] = flag;
    }

    public static int GetStartDashCampaignStartTime()
    {
        return basicDataInt["StartDashCampaignStartTime"];
    }

    public static void SetStartDashCampaignStartTime(int setUnixTime)
    {
        basicDataInt["StartDashCampaignStartTime"] = setUnixTime;
    }

    public static int GetStartDashCampaign2StartTime()
    {
        return basicDataInt["StartDashCampaign2StartTime"];
    }

    public static void SetStartDashCampaign2StartTime(int setUnixTime)
    {
        basicDataInt["StartDashCampaign2StartTime"] = setUnixTime;
    }

    public static int GetExCharaPopupCount(string layoutName)
    {
        return basicDataInt["ExCharaPopupCount" + layoutName];
    }

    public static void SetExCharaPopupCount(string layoutName, int setCount)
    {
        basicDataInt["ExCharaPopupCount" + layoutName] = setCount;
    }

    /// <summary>
    /// The Kurofune container keys are short names with no prefix, kept apart from the basic
    /// containers.
    /// </summary>
    public static int GetNowKurofuneId()
    {
        return KurofuneDataInt["NowKurofuneId"];
    }

    public static void SetNowKurofuneId(int setId)
    {
        KurofuneDataInt["NowKurofuneId"] = setId;
    }

    /// <summary>
    /// An unset Fukubukuro id of 0 is reported as 1.
    /// </summary>
    public static int GetKurofuneFukubukuroId()
    {
        return KurofuneDataInt["FukubukuroId"] == 0 ? 1 : KurofuneDataInt["FukubukuroId"];
    }

    public static void SetKurofuneFukubukuroId(int setNumber)
    {
        KurofuneDataInt["FukubukuroId"] = setNumber;
    }

    /// <summary>
    /// Purchase flags are keyed by Kurofune id and character id joined with an underscore.
    /// </summary>
    public static bool IsKurofuneCharacterBuy(int kurofuneId, string girlId)
    {
        return KurofuneDataBool[kurofuneId + "_" + girlId];
    }

    public static void SetKurofuneCharacterBuy(int kurofuneId, string girlId, bool flag)
    {
        KurofuneDataBool[kurofuneId + "_" + girlId] = flag;
    }

    /// <summary>
    /// Each gacha type has its own counter, stored as given with no clamping.
    /// </summary>
    public static int GetGacha2Count()
    {
        return basicDataInt["Gacha2Count"];
    }

    public static void SetGacha2Count(int setCount)
    {
        basicDataInt["Gacha2Count"] = setCount;
    }

    public static int GetGacha3Count()
    {
        return basicDataInt["Gacha3Count"];
    }

    public static void SetGacha3Count(int setCount)
    {
        basicDataInt["Gacha3Count"] = setCount;
    }

    public static int GetGacha4Count()
    {
        return basicDataInt["Gacha4Count"];
    }

    public static void SetGacha4Count(int setCount)
    {
        basicDataInt["Gacha4Count"] = setCount;
    }

    public static int GetGacha5Count()
    {
        return basicDataInt["Gacha5Count"];
    }

    public static void SetGacha5Count(int setCount)
    {
        basicDataInt["Gacha5Count"] = setCount;
    }

    public static int GetGacha6Count()
    {
        return basicDataInt["Gacha6Count"];
    }

    public static void SetGacha6Count(int setCount)
    {
        basicDataInt["Gacha6Count"] = setCount;
    }

    /// <summary>
    /// Stores whatever time value the caller passes; no clock is read here.
    /// </summary>
    public static int GetLastMovieAdViewTime()
    {
        return basicDataInt["LastMovieAdViewTime"];
    }

    public static void SetLastMovieAdViewTime(int setTime)
    {
        basicDataInt["LastMovieAdViewTime"] = setTime;
    }

    public static bool IsMovieAdBoostReady()
    {
        return basicDataBool["IsMovieAdBoostReady"];
    }

    public static void SetMovieAdBoostReady(bool flag)
    {
        basicDataBool["IsMovieAdBoostReady"] = flag;
    }

    /// <summary>
    /// The mission date string marks which day the pending daily-mission counts belong to.
    /// </summary>
    public static string GetPlayingDailyMissionDate()
    {
        return basicData["DM_Date"];
    }

    /// <summary>
    /// Setting a new date zeroes the pending counts for categories A, B, C, D and F in the same
    /// call.
    /// </summary>
    public static void SetPlayingDailyMissionDate(string setValue)
    {
        basicData["DM_Date"] = setValue;
        // Writing the date before the resets means that, on return, the date and the zeroed counts
        // describe the same day.
        basicDataLong["DM_CountA"] = 0;
        basicDataLong["DM_CountB"] = 0;
        basicDataLong["DM_CountC"] = 0;
        basicDataLong["DM_CountD"] = 0;
        basicDataLong["DM_CountF"] = 0;
    }

    /// <summary>
    /// Pending counts use the key "DM_Count" plus the category letter, matching the keys cleared
    /// when the date is set.
    /// </summary>
    public static long GetSendWaitDailyMissionData(string setCategory)
    {
        return basicDataLong["DM_Count" + setCategory];
    }

    public static void SetSendWaitDailyMissionData(string setCategory, long setCount)
    {
        basicDataLong["DM_Count" + setCategory] = setCount;
    }

    /// <summary>
    /// Battled fields for a date are kept as ",3,7"-style text. The check looks for an exact
    /// segment, so field 3 does not match a stored 13.
    /// </summary>
    public static bool IsBattledField(string missionDate, int fieldNumber)
    {
        string data = basicData["DM_FirstField_" + missionDate];
        if (string.IsNullOrEmpty(data))
            return false;
        // Splitting ",3,7" gives "", "3" and "7"; the empty first segment never equals a field
        // number.
        string[] splited = data.Split(',');
        // string.Empty + fieldNumber turns the int into the same text that SetBattledField wrote.
        if (System.Array.IndexOf(splited, string.Empty + fieldNumber) == -1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Records a field once per mission date and advances the RaidBossFieldCount mission only on
    /// that first record.
    /// </summary>
    public static void SetBattledField(string missionDate, int fieldNumber)
    {
        if (IsBattledField(missionDate, fieldNumber))
            return;
        // The mission is updated before the field is stored; a repeat call returns early above and
        // is not counted twice.
        DailyMission.UpResultIfNeed("RaidBossFieldCount", string.Empty, 1);
        string oldData = basicData["DM_FirstField_" + missionDate];
        // A null old value becomes an empty string in concatenation, so the first field stored is
        // ",n".
        basicData["DM_FirstField_" + missionDate] = oldData + "," + fieldNumber;
    }

    /// <summary>
    /// Saves balloon food as "id:count," with a trailing comma, leaving out non-positive counts.
    /// </summary>
    public static void SetBalloonFood(Dictionary<int, int> foodData)
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, int> one in foodData)
        {
            if (one.Value <= 0)
                continue;
            saveString += one.Key + ":" + one.Value + ",";
        }
        basicData["BB_foodData"] = saveString;
    }

    /// <summary>
    /// Parses the trailing-comma format and skips empty segments. Each kept segment must hold two
    /// ints, because nothing catches a parse failure.
    /// </summary>
    public static Dictionary<int, int> GetBalloonFood()
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        string savedString = basicData["BB_foodData"];
        if (string.IsNullOrEmpty(savedString))
            return result;
        string[] splited = savedString.Split(',');
        foreach (string one in splited)
        {
            // The trailing comma always leaves one empty last segment, which is skipped here.
            if (string.IsNullOrEmpty(one))
                continue;
            string[] splitedJunk = one.Split(':');
            result[int.Parse(splitedJunk[0])] = int.Parse(splitedJunk[1]);
        }
        return result;
    }

    public static void ResetBalloonFood()
    {
        basicData["BB_foodData"] = string.Empty;
    }

    /// <summary>
    /// Queues a property id by appending ",id". The first call on an empty or null value gives a
    /// leading comma that readers need to skip.
    /// </summary>
    public static void SetSendWaitingOverseasProperty(string propertyId)
    {
        string temp = GetSendWaitingOverseasProperty();
        basicData["OSP_Wait"] = temp + "," + propertyId;
    }

    public static string GetSendWaitingOverseasProperty()
    {
        return basicData["OSP_Wait"];
    }

    public static void ResetSendWaitingOverseasProperty()
    {
        basicData["OSP_Wait"] = string.Empty;
    }

    /// <summary>
    /// Last click times are stored per cat number.
    /// </summary>
    public static int GetStreetStallLastClickTime(int catNumber)
    {
        return basicDataInt["SSC_lastClick_" + catNumber];
    }

    public static void SetStreetStallLastClickTime(int catNumber, int setTime)
    {
        basicDataInt["SSC_lastClick_" + catNumber] = setTime;
    }

    /// <summary>
    /// Queues a cat number in the same comma-prefixed way as the overseas property queue.
    /// </summary>
    public static void SetStreetStallLeaveWait(int catNumber)
    {
        string temp = GetStreetStallLeaveWait();
        basicData["SSC_LeaveWait"] = temp + "," + catNumber;
    }

    public static string GetStreetStallLeaveWait()
    {
        return basicData["SSC_LeaveWait"];
    }

    public static void ResetStreetStallLeaveWait()
    {
        basicData["SSC_LeaveWait"] = string.Empty;
    }

    /// <summary>
    /// Wipes both preference stores, writes the raid store, and quits the app. It returns without
    /// doing anything unless debug mode is enabled.
    /// </summary>
    public static void AllDataReset()
    {
        //そもそもデバッグ用以外で呼ばれることはない
        if (!Debug.isEnableDebug)
            return;

        // RaidPlayerPrefs keeps its own data, so it needs its own DeleteAll and an explicit Write
        // for the wipe to be saved.
        PlayerPrefs.DeleteAll();
        RaidPlayerPrefs.DeleteAll();
        RaidPlayerPrefs.Write();

        // Quitting right away avoids running on with static caches that no longer match the wiped
        // storage.
        UnityEngine.Application.Quit();
    }

    /// <summary>
    /// Fills the save with a preset full roster and maxed progress: character slots, party, levels,
    /// ex character levels, every property, train, station and the MusouGiri level. Both property
    /// bonus caches are then rebuilt.
    /// </summary>
    public static void YukineSama()
    {
        girlList[1] = "Ver2Amaterasu";//天照怜
        girlList[2] = "Ver2OikawaMinori";//及川実
        girlList[3] = "Ver2Alice";//アリス
        girlList[4] = "Ver2PrincessAurora";//オーロラ
        girlList[5] = "Ver2DarkAlice";//ダークアリス
        girlList[6] = "Ver2Mermaid";//人魚姫
        girlList[7] = "Ver2Rapunzel";//ラプンツェル
        girlList[8] = "Ver2Raphael";//ラファエル
        girlList[9] = "Ver2Morrigan";//モリガン
        girlList[10] = "Ver2Succubus";//リリス
        girlList[11] = "Ver2KaguraMomone";//カグラモモネ
        girlList[12] = "Ver2OikawaMinori";//及川実
        girlList[13] = "Ver2Alice";//アリス
        girlList[14] = "Ver2PrincessAurora";//オーロラ
        girlList[15] = "Ver2DarkAlice";//ダークアリス
        girlList[16] = "Ver2Mermaid";//人魚姫
        girlList[17] = "Ver2Rapunzel";//ラプンツェル
        girlList[18] = "Ver2Raphael";//ラファエル
        girlList[19] = "Ver2Amaterasu";//天照怜
        // Puts girl list slots 1 to MaxBattleMemberCountWithOutExCharacter straight into matching
        // party positions.
        for (int i = 1; i <= GirlSetting.MaxBattleMemberCountWithOutExCharacter; i++)
        {
            battleMember[i] = i;
        }

        //全キャラ覇王
        girlList[20] = "Ver2Cinderella";//シンデレラ
        // Slots 20 to 27 get one character each; after that, slots 28 to 100 and 101 to 200 are
        // filled with two repeated ids.
        girlList[21] = "Ver2LittleRedRidingHood";//赤ずきん
        girlList[22] = "Ver2SnowWhite";//白雪姫
        girlList[23] = "Ver2DarkSnowWhite";//ダーク白雪
        girlList[24] = "Ver2QueenOfHearts";//ハートの女王
        girlList[25] = "Ver2SnowQueen";//雪の女王
        girlList[26] = "Ver2CheshireCat";//チェシャ猫
        girlList[27] = "Ver2DarkMermaid";//黒人魚
        for (int i = 28; i <= 100; i++)
            girlList[i] = "Ver2Cinderella";//シンデレラ
        for (int i = 101; i <= 200; i++)
            girlList[i] = "Ver2Raijin";//雷神

        // Levels for slots 1 to 100 come from one character's maxima and slots 101 to 200 from the
        // other's; the characters placed in slots 1 to 27 are not checked.
        GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData("Ver2Cinderella", 0, 1);
        for (int i = 1; i <= 100; i++)
        {
            girlLevel[i] = girlData.maxLevel;
            girlLimitOverLevel[i] = girlData.maxLimitOverLevel;
        }
        girlData = GirlSetting.GetRealGirlData("Ver2Raijin", 0, 1);
        for (int i = 101; i <= 200; i++)
        {
            girlLevel[i] = girlData.maxLevel;
            girlLimitOverLevel[i] = girlData.maxLimitOverLevel;
        }

        //ex覇王
        exCharacterLevel["ExBigSakuraMagical"] = 3;
        // Each listed ex character is set to level 3.
        exCharacterLevel["ExBigKnightKyouka"] = 3;
        exCharacterLevel["ExBigManamiCards"] = 3;
        exCharacterLevel["ExBigMimiFuranboa"] = 3;
        exCharacterLevel["ExBigAnna"] = 3;
        exCharacterLevel["ExBigLadyCharlotte"] = 3;


        GirlController.MakeSpriteCache();//パーティ画面で容量オーバーの例もあるので、キャッシュを作って、速度向上を図る

        //不動産覇王
        foreach (string area in PropertySetting.areaList)
        {
            // Every property in every area is set to level 1, written directly, so the bonus
            // rebuild is called once at the end instead of once per property.
            Dictionary<string, PropertySetting.PropertySettingBase[]> list = PropertySetting.PropertyListByArea(area);
            foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> data in list)
            {
                foreach (PropertySetting.PropertySettingBase one in data.Value)
                {
                    farmDataInt["propertyLevel_" + one.id] = 1;
                }
            }
        }

        //おまけ
        UserData.farmDataInt["trainLevel"] = 3;
        // These writes bypass the setters; the KaishimeFlagCaching and SetPropertyBonusCache calls
        // that follow bring the cached flags and bonuses back in line.
        UserData.farmDataInt["stationLevel"] = 3;
        // The kaishime flags must be refreshed before the bonus rebuild, because
        // SetPropertyBonusCache reads Property.IsKaishime.
        Property.KaishimeFlagCaching();
        UserData.SetPropertyBonusCache();
        raidBossDataInt["MusouGiriLevel"] = 3;
    }

    /// <summary>
    /// Makes 30 minutes (1800 seconds) seem to pass by moving the stay-time stamps, the running
    /// shop timers and the train timer back, then reloading the title scene.
    /// </summary>
    public static void Debug_30minutes()
    {
        // The battle stamp is moved only when it has been set; an unset 0 would otherwise become a
        // negative time.
        if (basicDataInt["battleSceneStayTime"] != 0)
            basicDataInt["battleSceneStayTime"] = LGS.Time.GetUnixTime() - 1800;
        farmDataInt["farmSceneStayTime"] = LGS.Time.GetUnixTime() - 1800;

        // Shops that are not built, or have no restart time, are skipped, so only running timers
        // move.
        Dictionary<string, Dictionary<int, FarmSetting.ShopSettingBase>> shopList = FarmSetting.GetAllShopSetting();
        foreach (KeyValuePair<string, Dictionary<int, FarmSetting.ShopSettingBase>> data in shopList)
        {
            if (Farm_GetShopLevel(data.Key) == 0)
                continue;
            // Example: a restart time of T becomes T - 1800.
            if(Farm_GetShopRestartTime(data.Key) == 0)
                continue;
            Farm_SetShopRestartTime(data.Key, Farm_GetShopRestartTime(data.Key) - 1800);
        }

        farmDataInt["trainRestartTime"] = LGS.Time.GetUnixTime() - 1800;
        // Reloading the title scene lets scene setup pick up the shifted times.
        Control.ChangeScene("TitleScene", "Layout_Title", false);
    }

    //一手間くわえた感じ　一意のキーを作るので、ほかアプリのPlayerPrefsと衝突した場合はごまかします
    public static void DataDiet20170313()
    {
        // A one-time migration guarded by its own flag; the flag is set at the end, so an
        // exception before that lets it run again on the next call.
        if (basicDataBool["DataDiet20170313"])
            return;
        // The "Exist" strings list the stored indexer keys, each one prefixed with "^". The older
        // "L2_Savable" names and the newer "L2SB" names are both pruned.
        string saveString_Exist_bool_rB = RaidPlayerPrefs.GetString("L2_Savable_bool_raidBossDataBool_Exist_stringIndexer", string.Empty);
        string saveString_Exist_bool_rB2 = RaidPlayerPrefs.GetString("L2_Savable_bool_raidBoss2DataBool_Exist_stringIndexer", string.Empty);
        string saveString_Exist_long_rB2 = RaidPlayerPrefs.GetString("L2_Savable_long_raidBoss2DataLong_Exist_stringIndexer", string.Empty);
        string saveString_Exist_string = RaidPlayerPrefs.GetString("L2_Savable_string_basicData_Exist_stringIndexer", string.Empty);

        // These are the newer short-form index strings matching the older ones read above; both
        // forms are kept in sync.
        string saveString_Exist_bool_rB_SI = RaidPlayerPrefs.GetString("L2SB_bool_raidBossDataBool_Exist_SI", string.Empty);
        string saveString_Exist_bool_rB2_SI = RaidPlayerPrefs.GetString("L2SB_bool_raidBoss2DataBool_Exist_SI", string.Empty);
        string saveString_Exist_long_rB2_SI = RaidPlayerPrefs.GetString("L2SB_long_raidBoss2DataLong_Exist_SI", string.Empty);
        string saveString_Exist_string_SI = RaidPlayerPrefs.GetString("L2SB_string_basicData_Exist_SI", string.Empty);


        // The fixed list of boss ids whose saved keys this migration deletes.
        string[] deleteBossId = new string[]
        {"20160929","20161006","20161013","20161020","20161027","20161103","20161110","20161117","20161124","20161201","20161208","20161215","20161222",
            "20161229","20170105","20170112","20170119","20170126","20170202","20170209","20170216"};

        // For each boss id, the method removes the index tokens, deletes the stored values under
        // both naming schemes for the sub-stage clear flag, every stage key from 0 to 48, and the
        // boss-level int and bool keys.
        foreach (string one in deleteBossId)
        {
            //L2_Savable_bool_raidBossDataBool
            //L2_Savable_bool_raidBoss2DataBool
            //L2_Savable_long_raidBoss2DataLong
            //L2_Savable_string_basicData
            //L2_Savable_int_raidBossDataInt
            saveString_Exist_bool_rB = saveString_Exist_bool_rB.Replace("^" + one + "_1_1", string.Empty);
            // The token "^id_1_1" matches the key written by RaidBoss_SetClearSubStage for stage
            // 1, sub-stage 1.
            saveString_Exist_bool_rB_SI = saveString_Exist_bool_rB_SI.Replace("^" + one + "_1_1", string.Empty);
            RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBossDataBool_stringIndexer_" + one + "_1_1");
            RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBossDataBool_SI_" + one + "_1_1");

            // Stages go from 48 down to 0 so that longer numbers are removed first. Removing
            // "^DSid_1" before "^DSid_12" would cut the latter to a stray "2" that no later pass
            // removes.
            for (int i = 48; i >= 0; i--)
            {
                saveString_Exist_bool_rB2 = saveString_Exist_bool_rB2.Replace("^EPV" + one + "_" + i, string.Empty);
                saveString_Exist_long_rB2 = saveString_Exist_long_rB2.Replace("^DS" + one + "_" + i, string.Empty);
                saveString_Exist_string = saveString_Exist_string.Replace("^RaidBoss2_BEI" + one + "_" + i, string.Empty);

                saveString_Exist_bool_rB2_SI = saveString_Exist_bool_rB2_SI.Replace("^EPV" + one + "_" + i, string.Empty);
                saveString_Exist_long_rB2_SI = saveString_Exist_long_rB2_SI.Replace("^DS" + one + "_" + i, string.Empty);
                saveString_Exist_string_SI = saveString_Exist_string_SI.Replace("^RaidBoss2_BEI" + one + "_" + i, string.Empty);
                
                RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBoss2DataBool_stringIndexer_EPV" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2_Savable_long_raidBoss2DataLong_stringIndexer_DS" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2_Savable_string_basicData_stringIndexer_RaidBoss2_BEI" + one + "_" + i);

                RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBoss2DataBool_SI_EPV" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2SB_long_raidBoss2DataLong_SI_DS" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2SB_string_basicData_SI_RaidBoss2_BEI" + one + "_" + i);
            }

            // The int and bool keys with no stage number are deleted here, but their tokens are
            // not removed from any index string in this method.
            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_LastBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_BonusBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_teamId_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBoss2DataBool_stringIndexer_RaidBoss2_IVNCP" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_LastBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_BonusBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_teamId_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBoss2DataBool_SI_RaidBoss2_IVNCP" + one);
        }

        // The pruned index strings are written back after all deletions, so each index matches the
        // keys that remain.
        RaidPlayerPrefs.SetString("L2_Savable_bool_raidBossDataBool_Exist_stringIndexer", saveString_Exist_bool_rB);
        RaidPlayerPrefs.SetString("L2_Savable_bool_raidBoss2DataBool_Exist_stringIndexer", saveString_Exist_bool_rB2);
        RaidPlayerPrefs.SetString("L2_Savable_long_raidBoss2DataLong_Exist_stringIndexer", saveString_Exist_long_rB2);
        RaidPlayerPrefs.SetString("L2_Savable_string_basicData_Exist_stringIndexer", saveString_Exist_string);

        RaidPlayerPrefs.SetString("L2SB_bool_raidBossDataBool_Exist_SI", saveString_Exist_bool_rB_SI);
        RaidPlayerPrefs.SetString("L2SB_bool_raidBoss2DataBool_Exist_SI", saveString_Exist_bool_rB2_SI);
        RaidPlayerPrefs.SetString("L2SB_long_raidBoss2DataLong_Exist_SI", saveString_Exist_long_rB2_SI);
        RaidPlayerPrefs.SetString("L2SB_string_basicData_Exist_SI", saveString_Exist_string_SI);

        // Setting the flag before Write lets the flag be saved together with the deletions.
        basicDataBool["DataDiet20170313"] = true;
        // Write saves the RaidPlayerPrefs changes made above.
        RaidPlayerPrefs.Write();
    }

    /// <summary>
    /// Prunes the saved keys for one boss id, as sent by the server, using the same key forms and
    /// order as the one-time migration above.
    /// </summary>
    public static void DataDiet_Weekly(string targetDate)
    {
        // The per-id flag makes repeat calls for the same id return at once, which matters because
        // DownLoadBasicData may pass the same id on every login.
        if (basicDataBool["WeeklyDiet_" + targetDate])
            return;
        string saveString_Exist_bool_rB = RaidPlayerPrefs.GetString("L2_Savable_bool_raidBossDataBool_Exist_stringIndexer", string.Empty);
        string saveString_Exist_bool_rB2 = RaidPlayerPrefs.GetString("L2_Savable_bool_raidBoss2DataBool_Exist_stringIndexer", string.Empty);
        string saveString_Exist_long_rB2 = RaidPlayerPrefs.GetString("L2_Savable_long_raidBoss2DataLong_Exist_stringIndexer", string.Empty);
        string saveString_Exist_string = RaidPlayerPrefs.GetString("L2_Savable_string_basicData_Exist_stringIndexer", string.Empty);

        string saveString_Exist_bool_rB_SI = RaidPlayerPrefs.GetString("L2SB_bool_raidBossDataBool_Exist_SI", string.Empty);
        string saveString_Exist_bool_rB2_SI = RaidPlayerPrefs.GetString("L2SB_bool_raidBoss2DataBool_Exist_SI", string.Empty);
        string saveString_Exist_long_rB2_SI = RaidPlayerPrefs.GetString("L2SB_long_raidBoss2DataLong_Exist_SI", string.Empty);
        string saveString_Exist_string_SI = RaidPlayerPrefs.GetString("L2SB_string_basicData_Exist_SI", string.Empty);


        // A one-element array, so the loop below runs exactly once, for targetDate.
        string[] deleteBossId = new string[]
        { targetDate };

        foreach (string one in deleteBossId)
        {
            //L2_Savable_bool_raidBossDataBool
            //L2_Savable_bool_raidBoss2DataBool
            //L2_Savable_long_raidBoss2DataLong
            //L2_Savable_string_basicData
            //L2_Savable_int_raidBossDataInt
            saveString_Exist_bool_rB = saveString_Exist_bool_rB.Replace("^" + one + "_1_1", string.Empty);
            saveString_Exist_bool_rB_SI = saveString_Exist_bool_rB_SI.Replace("^" + one + "_1_1", string.Empty);
            RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBossDataBool_stringIndexer_" + one + "_1_1");
            RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBossDataBool_SI_" + one + "_1_1");

            // As in the migration above, stages are handled from 48 down to 0 so that two-digit
            // stage tokens are removed before their one-digit prefixes.
            for (int i = 48; i >= 0; i--)
            {
                saveString_Exist_bool_rB2 = saveString_Exist_bool_rB2.Replace("^EPV" + one + "_" + i, string.Empty);
                saveString_Exist_long_rB2 = saveString_Exist_long_rB2.Replace("^DS" + one + "_" + i, string.Empty);
                saveString_Exist_string = saveString_Exist_string.Replace("^RaidBoss2_BEI" + one + "_" + i, string.Empty);

                saveString_Exist_bool_rB2_SI = saveString_Exist_bool_rB2_SI.Replace("^EPV" + one + "_" + i, string.Empty);
                saveString_Exist_long_rB2_SI = saveString_Exist_long_rB2_SI.Replace("^DS" + one + "_" + i, string.Empty);
                saveString_Exist_string_SI = saveString_Exist_string_SI.Replace("^RaidBoss2_BEI" + one + "_" + i, string.Empty);

                RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBoss2DataBool_stringIndexer_EPV" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2_Savable_long_raidBoss2DataLong_stringIndexer_DS" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2_Savable_string_basicData_stringIndexer_RaidBoss2_BEI" + one + "_" + i);

                RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBoss2DataBool_SI_EPV" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2SB_long_raidBoss2DataLong_SI_DS" + one + "_" + i);
                RaidPlayerPrefs.DeleteKey("L2SB_string_basicData_SI_RaidBoss2_BEI" + one + "_" + i);
            }

            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_LastBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_BonusBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_int_raidBossDataInt_stringIndexer_teamId_" + one);
            RaidPlayerPrefs.DeleteKey("L2_Savable_bool_raidBoss2DataBool_stringIndexer_RaidBoss2_IVNCP" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_LastBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_BonusBossMeterDeadCount_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_int_raidBossDataInt_SI_teamId_" + one);
            RaidPlayerPrefs.DeleteKey("L2SB_bool_raidBoss2DataBool_SI_RaidBoss2_IVNCP" + one);
        }

        RaidPlayerPrefs.SetString("L2_Savable_bool_raidBossDataBool_Exist_stringIndexer", saveString_Exist_bool_rB);
        RaidPlayerPrefs.SetString("L2_Savable_bool_raidBoss2DataBool_Exist_stringIndexer", saveString_Exist_bool_rB2);
        RaidPlayerPrefs.SetString("L2_Savable_long_raidBoss2DataLong_Exist_stringIndexer", saveString_Exist_long_rB2);
        RaidPlayerPrefs.SetString("L2_Savable_string_basicData_Exist_stringIndexer", saveString_Exist_string);

        RaidPlayerPrefs.SetString("L2SB_bool_raidBossDataBool_Exist_SI", saveString_Exist_bool_rB_SI);
        RaidPlayerPrefs.SetString("L2SB_bool_raidBoss2DataBool_Exist_SI", saveString_Exist_bool_rB2_SI);
        RaidPlayerPrefs.SetString("L2SB_long_raidBoss2DataLong_Exist_SI", saveString_Exist_long_rB2_SI);
        RaidPlayerPrefs.SetString("L2SB_string_basicData_Exist_SI", saveString_Exist_string_SI);

        // The flag is saved together with the pruned data by the Write that follows.
        basicDataBool["WeeklyDiet_" + targetDate] = true;
        RaidPlayerPrefs.Write();
    }
}
