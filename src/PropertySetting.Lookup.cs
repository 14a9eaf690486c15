/*
 * Reads server JSON about overseas properties into static tables and turns one property setting
 * into a per-level view for display and purchase. Debug_GetAllProperty fetches all of it and calls
 * the Set methods in order; the gettable level must be set before SetOverseasPropertySetting,
 * which returns early when it is 0. BuyOverseasProperty queues ids in UserData, and
 * SendBuyOverseasProperty posts the queue, then refreshes the enabled list and bonus values from
 * the reply. GetRealOverseasPropertyData and IsEnableProperty read enableOverseasPropertyList, so
 * SetEnableOverseasPropertyList must have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public partial class PropertySetting {
    //海外相場setting.


	public class PropertySettingBase {
        public string id;
        public string propertyName;
        public int itemId;
        public int itemCountAtOneDay;
        /// <summary>
        /// The per-level arrays are indexed by level: index level-1 holds the current level's
        /// value, and Length is the max level. price[level] is the cost of going from level to
        /// level+1, so price must be at least as long as goldAtOneDayMagnification.
        /// </summary>
        public long[] goldAtOneDayMagnification;
        public int[] price;
        public string bonusType;
        public float[] bonusValue;
    }
    /// <summary>
    /// Builds outer key -&gt; property key -&gt; settings. Each row is a list of string columns: 0
    /// name, 1 id, 2 gold magnification, 3 price, 4 bonus type, 5 bonus value. itemId and
    /// itemCountAtOneDay are never read here and stay 0.
    /// </summary>
    public static void SetOverseasPropertySetting(object jsonObj) {
        overseasPropertySetting = new Dictionary<string, Dictionary<string, PropertySetting.PropertySettingBase[]>>();

        // The table is replaced before this check, so a gettable level of 0 leaves an empty table
        // rather than old data, and jsonObj is not read.
        if (overseasPropertyGettableLevel == 0) return;

        var o = jsonObj as Dictionary<string, object>;
        foreach (var row in o) {
            overseasPropertySetting[row.Key] = new Dictionary<string, PropertySetting.PropertySettingBase[]>();

            Dictionary<string, object> prop = row.Value as Dictionary<string, object>;
            foreach (var property in prop) {
                List<object> attr = property.Value as List<object>;

                List<PropertySetting.PropertySettingBase> baseSettings = new List<PropertySetting.PropertySettingBase>();

                foreach (object obj in attr) {
                    List<object> colmns = obj as List<object>;
                    PropertySetting.PropertySettingBase propertyBase = new PropertySettingBase();
                    propertyBase.id = (string) colmns[1];
                    propertyBase.propertyName = (string) colmns[0];

                    // Each array gets one element, so these properties have exactly one level. For
                    // example, columns "500" and "1000" give gold {500} and price {1000};
                    // non-numeric text makes Parse throw.
                    propertyBase.goldAtOneDayMagnification = new long[] {long.Parse((string) colmns[2])};
                    propertyBase.price = new int[] {int.Parse((string) colmns[3])};
                    propertyBase.bonusType = (string) colmns[4];
                    propertyBase.bonusValue = new float[] {float.Parse((string) colmns[5])};

                    baseSettings.Add(propertyBase);

                }
                // A repeated key overwrites the earlier array.
                overseasPropertySetting[row.Key][property.Key] = baseSettings.ToArray();

            } 
        }
    }
    /// <summary>
    /// The list is always replaced, so a null reply means no property is enabled.
    /// </summary>
    public static void SetEnableOverseasPropertyList(object jsonObj) {
        enableOverseasPropertyList = new List<string>();
        if (jsonObj == null) return;
        List<object> attr = jsonObj as List<object>;
        
        foreach (object obj in attr) {
            enableOverseasPropertyList.Add((string)obj);
        }
        
    }
    public static void SetEnableOverseasPropertyKaishimeBonus(object jsonObj) {
        overseasPropertyKaishimeBonus = new Dictionary<string, Prize.PrizeSettingBase>();
        
        
        var o = jsonObj as Dictionary<string, object>;
        foreach (var row in o) {
            List<object> colmns = row.Value as List<object>;
            // Each value must be a list whose first two entries are strings: the prize type, then
            // its value.
            overseasPropertyKaishimeBonus[row.Key] = new Prize.PrizeSettingBase {
                type = (string) colmns[0],
                value = (string) colmns[1]
            };
        }
    }

    public static void SetOverseasPropertyBonus(object jsonObj) {
        // Starts from bonusValueBase, then overrides only the keys present in the reply; null or
        // non-dictionary input keeps the base values.
        UserData.overseasPropertyBonusValue = UserData.bonusValueBase;

        var o = jsonObj as Dictionary<string, object>;
        if (o == null) {
            return;
        }
        foreach (var row in o) {
            // The (float)(long) cast needs each JSON value to be an integer; a fractional value
            // makes the unboxing cast throw.
            UserData.overseasPropertyBonusValue[row.Key] = (float)(long) row.Value;
        }
    }

    public static bool IsEnableProperty (string propertyId) {
        // This is a linear search of the enabled list, which must already be set or the call fails
        // on null.
        return !(enableOverseasPropertyList.IndexOf(propertyId) == -1);
    }

    
    public static RealPropertyData GetRealOverseasPropertyData(PropertySettingBase baseSetting) {
        PropertySetting.RealPropertyData realProperty = new PropertySetting.RealPropertyData ();
        
        realProperty.id = baseSetting.id;
        realProperty.propertyName = baseSetting.propertyName;
        realProperty.maxLevel = baseSetting.goldAtOneDayMagnification.Length;
        // Level is 1 if the id is enabled, else 0. With gold {500} and price {1000}, a disabled
        // property gets level 0, gold 0, enableLevelUp true, next 500 and cost 1000. An enabled
        // one gets level 1, gold 500, and no level-up because Length 1 is not greater than 1.
        realProperty.level = enableOverseasPropertyList.IndexOf(realProperty.id) == -1 ? 0 : 1 ;
        
        realProperty.itemId = baseSetting.itemId;
        
        if (realProperty.level > 0) {
            realProperty.itemCountAtOneDay = baseSetting.itemCountAtOneDay;
            // Level 1 maps to index 0.
            realProperty.goldAtOneDayMagnification = baseSetting.goldAtOneDayMagnification [realProperty.level - 1];
        } else {
            realProperty.itemCountAtOneDay = 0;
            realProperty.goldAtOneDayMagnification = 0;
        }
        
        if (baseSetting.goldAtOneDayMagnification.Length > realProperty.level) {
            realProperty.enableLevelUp = true;

            realProperty.nextLevelGoldAtOneDayMagnification = baseSetting.goldAtOneDayMagnification [realProperty.level]; //次のレベルはすでにlevelUp分プラスされた値.
            // This reads price at the same index as the next gold value, which is the cost of
            // reaching level+1.
            realProperty.levelUpCost = baseSetting.price [realProperty.level];

        } else {
            realProperty.enableLevelUp = false;
        }
        
        return realProperty;
    }

    public static void BuyOverseasProperty(string[] propertyIds, System.Action successAction ) {
        
        foreach(string id in propertyIds) {
            // Ids are only queued here, so the send below also carries any ids still waiting from
            // an earlier call.
            UserData.SetSendWaitingOverseasProperty(id);
        }
        
        SendBuyOverseasProperty(successAction);
    }

    public static void SendBuyOverseasProperty(System.Action successAction) {
        string propertyIdList = UserData.GetSendWaitingOverseasProperty();

        if (string.IsNullOrEmpty(propertyIdList)) {
            //もし送信予約のリソースが空(すでに送信済み)なら、このまま終了.
            successAction.Invoke();
            return;
        }   
        
        // The escaped literals put backslash-quote pairs into the text, so the body is the escaped
        // form of an object with userId and propertyIdList.
        string post_string = "{";
        post_string += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
        post_string += ",\\\"propertyIdList\\\":\\\"" + propertyIdList + "\\\"";
        post_string += "}"
            ;
        // The failure delegate does nothing, so on failure the queue stays and successAction is
        // not called; a later send repeats the ids.
        API2.APIRequest("buyProperty", post_string, delegate(object obj) {
            Debug.Log(obj);
            
            // The queue is cleared as soon as any reply arrives, before parsing. If the reply
            // lacks enableList or bonus, the catch returns without calling successAction.
            UserData.ResetSendWaitingOverseasProperty();
            
            try{
                var o = MiniJSON.Json.Deserialize((string) obj) as Dictionary<string, object>;
                SetEnableOverseasPropertyList(o["enableList"]);
                SetOverseasPropertyBonus(o["bonus"]);
            } catch (System.Exception e) {
                Debug.Log(e);
                return;
            }
            
            successAction.Invoke();

            
        }, delegate() {
            
        });
    }

    public static void Debug_GetAllProperty(){
        string post_string = "{";
        post_string += " \\\"userId\\\":\\\"" + UserData.serverUserId + "\\\"";
        post_string += "}"
        ;
        API2.APIRequest("DB_GetAllProperty", post_string, delegate(object obj) {
            Debug.Log(obj);

            var resultObj = MiniJSON.Json.Deserialize((string)obj) as Dictionary<string, object>;

            // gettableLevel is set first because SetOverseasPropertySetting returns early when it
            // is 0; only after all tables are loaded does the layout switch.
            PropertySetting.overseasPropertyGettableLevel = int.Parse((string)resultObj["gettableLevel"]);                
            PropertySetting.SetOverseasPropertySetting (resultObj ["gettableList"]);
            PropertySetting.SetEnableOverseasPropertyList(resultObj["enableList"]);
            PropertySetting.SetEnableOverseasPropertyKaishimeBonus (resultObj ["KaishimeBonus"]);
            PropertySetting.SetOverseasPropertyBonus (resultObj ["bonus"]);

            Control.ChangeLayout("Layout_DebugRoom");  

        }, delegate() {
                
        });

    }

    
    
    
	//--------------
    private static Dictionary<int, int> rankBonus = new Dictionary<int, int> (){
        {1,	100},
        {3,	50},
        {10,30},
        {30,10},
        {100,5}
    };
    //--------------

    // 指定したランクのボーナス(パーセント)
    public static int getRankBonusPercent (int rank) {
        if (rank <= 0) return 0;

        // This returns the value of the first key not smaller than rank, walking in enumeration
        // order. Rank 2 fails key 1 and matches 3, giving 50; rank 100 gives 5; rank 101 matches
        // nothing and gives 0.
        foreach (var percent in rankBonus) {
            if (rank <= percent.Key) {
                return percent.Value;
            }                
        }

        return 0;
    }


    
    /// <summary>
    /// Holds the computed per-level view built from a PropertySettingBase for one property.
    /// </summary>
    public class RealPropertyData {
        public string id;
        public string propertyName;
        public int maxLevel;
        
        public int level;
        
        public int itemId;
        public int itemCountAtOneDay;
        public long goldAtOneDayMagnification;
        
        public bool enableLevelUp; 
        public long nextLevelGoldAtOneDayMagnification;
        public int levelUpCost;

        public string bonusType;
        public float bonusValue;
    }
    

    
    /// <summary>
    /// This matches the overseas version, except the level comes from
    /// UserData.Farm_GetPropertyLevel and can exceed 1. A stored level greater than the array
    /// Length throws at the current-value lookup.
    /// </summary>
    public static RealPropertyData GetRealPropertyData(PropertySettingBase baseSetting) {
        PropertySetting.RealPropertyData realProperty = new PropertySetting.RealPropertyData ();
        
        realProperty.id = baseSetting.id;
        realProperty.propertyName = baseSetting.propertyName;
        realProperty.maxLevel = baseSetting.goldAtOneDayMagnification.Length;
        
        realProperty.level = UserData.Farm_GetPropertyLevel(realProperty.id);
        
        realProperty.itemId = baseSetting.itemId;
        
        if (realProperty.level > 0) {
            realProperty.itemCountAtOneDay = baseSetting.itemCountAtOneDay;
            realProperty.goldAtOneDayMagnification = baseSetting.goldAtOneDayMagnification [realProperty.level - 1];
        } else {
            realProperty.itemCountAtOneDay = 0;
            realProperty.goldAtOneDayMagnification = 0;
        }
        
        if (baseSetting.goldAtOneDayMagnification.Length > realProperty.level) {
            realProperty.enableLevelUp = true;

            realProperty.nextLevelGoldAtOneDayMagnification = baseSetting.goldAtOneDayMagnification [realProperty.level]; //次のレベルはすでにlevelUp分プラスされた値.
            realProperty.levelUpCost = baseSetting.price [realProperty.level];

        } else {
            realProperty.enableLevelUp = false;
        }
        
        return realProperty;
    }
    
	
    //地域情報で分けた値.
    private static Dictionary<string, Dictionary<string, PropertySetting.PropertySettingBase[]>> girlBaseData = new Dictionary<string, Dictionary<string, PropertySetting.PropertySettingBase[]>> ();
    
    public static System.Collections.Generic.Dictionary<string, PropertySetting.PropertySettingBase[]> PropertyListByArea(string areaName) {
        // A missing key returns a fresh empty dictionary, so callers can iterate without a null
        // check; anything added to it is not stored.
        if (!PropertySetting.girlBaseData.ContainsKey(areaName)) return new System.Collections.Generic.Dictionary<string, PropertySetting.PropertySettingBase[]> ();
        
        return PropertySetting.girlBaseData[areaName];
    }
}
