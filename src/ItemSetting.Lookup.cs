/*
 * Builds the per-user view of a main-shop item from a fixed table keyed by item id, where each
 * entry carries a bonus ladder keyed by bonus number. GetRealItemData copies a table entry into a
 * fresh object and adds the user's stock from UserData. It then walks the ladder in order against
 * ItemBonus to find the next bonus to earn. The static field returnItemSettingBase is overwritten
 * on each call with the entry being read.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomViewControllers;

/// <summary>
/// アイテム(メインショップで販売)情報
/// </summary>
public partial class ItemSetting
{
    /// <summary>
    /// アイテムのステータス
    /// </summary>
    public class ItemSettingBase
    {
        public int id;
        public string name;
        public string imageFileName;
        public float priceMagnification;
        /// <summary>
        /// Keys run from 1 upward with no gaps (1–15 in both entries). The next-bonus scan in
        /// GetRealItemData depends on that, reading key i-1 once key i is missing.
        /// </summary>
        public Dictionary<int,Prize.PrizeSettingBase> bonusData;
        public int getTambourineCount;
        /// <summary>
        /// Left 0 in the table entries; GetRealItemData fills it from the user's saved food item
        /// count.
        /// </summary>
        public int stock;
        /// <summary>
        /// Set to 0 once every bonus in bonusData has been got; the sell count and detail then
        /// describe the last bonus.
        /// </summary>
        public int nextBonusNumber;         // 次回ボーナス番号
        public int nextBonusSellCount;      // 次回ボーナスの必要販売数
        public Prize.PrizeSettingBase nextBonusDetail;  // ボーナス報酬情報
    }

    /// <summary>
    /// The table holds 2 entries with keys 1 and 2, so this also equals the highest id.
    /// </summary>
    public static int MaxItemCount{get{ return ItemBaseData.Count;}}

    /// <summary>
    /// 実データ
    /// </summary>
    private static ItemSettingBase returnItemSettingBase;

    /// <summary>
    /// アイテムリザルトセッティング
    /// </summary>
    private static Dictionary<int,ItemSettingBase> ItemBaseData =  new Dictionary<int, ItemSettingBase>
    {        
        {1,new ItemSettingBase{id=1,name="タンバリン",imageFileName="item/thumbnail/tambourine",priceMagnification=2.5f,getTambourineCount=15,bonusData = new Dictionary<int, Prize.PrizeSettingBase>
        {
            {1,new Prize.PrizeSettingBase{type="tambourine",amount=3,sellCount=20}},
            {2,new Prize.PrizeSettingBase{type="item_pointup_small",amount=1,sellCount=40}},
            {3,new Prize.PrizeSettingBase{type="item_pointup_small",amount=2,sellCount=60}},
            {4,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=1,sellCount=80}},
            {5,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=1,sellCount=100}},
            {6,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=2,sellCount=120}},
            {7,new Prize.PrizeSettingBase{type="item_pointup_large",amount=1,sellCount=140}},
            {8,new Prize.PrizeSettingBase{type="item_pointup_large",amount=1,sellCount=160}},
            {9,new Prize.PrizeSettingBase{type="item_pointup_large",amount=2,sellCount=180}},
            {10,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=1,sellCount=200}},
            {11,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=2,sellCount=250}},
            {12,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=2,sellCount=300}},
            {13,new Prize.PrizeSettingBase{type="item_pointup_final",amount=1,sellCount=350}},
            {14,new Prize.PrizeSettingBase{type="item_pointup_final",amount=1,sellCount=400}},
            {15,new Prize.PrizeSettingBase{type="item_pointup_final",amount=1,sellCount=450}}}}},
            {2,new ItemSettingBase{id=2,name="タンバリン箱",imageFileName="item/thumbnail/gift008",priceMagnification=5f,getTambourineCount=88,bonusData = new Dictionary<int, Prize.PrizeSettingBase>
                {
                    {1,new Prize.PrizeSettingBase{type="tambourine",amount=21,sellCount=10}},
                    {2,new Prize.PrizeSettingBase{type="item_pointup_small",amount=1,sellCount=20}},
                    {3,new Prize.PrizeSettingBase{type="item_pointup_small",amount=1,sellCount=40}},
                    {4,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=1,sellCount=50}},
                    {5,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=2,sellCount=60}},
                    {6,new Prize.PrizeSettingBase{type="item_pointup_middle",amount=2,sellCount=70}},
                    {7,new Prize.PrizeSettingBase{type="item_pointup_large",amount=1,sellCount=80}},
                    {8,new Prize.PrizeSettingBase{type="item_pointup_large",amount=2,sellCount=90}},
                    {9,new Prize.PrizeSettingBase{type="item_pointup_large",amount=2,sellCount=100}},
                    {10,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=1,sellCount=110}},
                    {11,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=1,sellCount=135}},
                    {12,new Prize.PrizeSettingBase{type="item_pointup_huge",amount=2,sellCount=160}},
                    {13,new Prize.PrizeSettingBase{type="item_pointup_final",amount=1,sellCount=185}},
                    {14,new Prize.PrizeSettingBase{type="item_pointup_final",amount=1,sellCount=210}},
                    {15,new Prize.PrizeSettingBase{type="item_pointup_final",amount=2,sellCount=235}}
                }
            }
        },
    };

    /// <summary>
    /// アイテム情報をつくる
    /// </summary>
    /// <returns>アイテム情報</returns>
    /// <param name="itemId">アイテムID</param>
    public static ItemSettingBase GetRealItemData(int itemId)
    {
        //アイテムIDがアイテムリザルトセッティングに存在しない場合は1にする
        if(!ItemBaseData.ContainsKey(itemId))
        {
            // Unknown ids, including 0 and negatives, fall back to item 1 rather than failing, so
            // the returned id may differ from the one passed in.
            itemId = 1;
        }

        // A new object is returned so the per-user fields set below never land in the shared table
        // entry.
        ItemSettingBase retSetting = new ItemSettingBase();
        returnItemSettingBase = ItemBaseData[itemId];
        retSetting.id = itemId;
        retSetting.name = returnItemSettingBase.name;
        retSetting.imageFileName = returnItemSettingBase.imageFileName;
        retSetting.priceMagnification = returnItemSettingBase.priceMagnification;
        retSetting.getTambourineCount = returnItemSettingBase.getTambourineCount;
        retSetting.stock = UserData.GetFoodItemCount(itemId);
        // Dictionary is a reference type, so this is the table's own bonus ladder, not a copy;
        // changing it through the result would change it for every later call.
        retSetting.bonusData = returnItemSettingBase.bonusData;

        // Walks bonus numbers from 1 and stops at the first one that is missing from the ladder or
        // for which IsBonusGot is false. For item 1 with bonuses 1–3 got, i=4 gives number 4 and
        // sell count 80. With all 15 got, i=16 is missing, giving number 0 with bonus 15 and sell
        // count 450. If keys 1..99 all existed and were got, the loop would end leaving 0, 0 and
        // null.
        for(int i=1;i<=99;i++)
        {
            if(!returnItemSettingBase.bonusData.ContainsKey(i))
            {
                //最終ボーナスまで達成している場合は番号0で最終ボーナスの情報を入れる
                retSetting.nextBonusNumber = 0;
                // Here i-1 is the last key, because keys run without gaps and every earlier one
                // was present and got.
                retSetting.nextBonusSellCount = returnItemSettingBase.bonusData[i-1].sellCount;
                retSetting.nextBonusDetail = returnItemSettingBase.bonusData[i-1];
                break;
            }
            else if(!ItemBonus.IsBonusGot(retSetting.id,i))
            {
                //次のボーナス番号を取得
                retSetting.nextBonusNumber = i;
                retSetting.nextBonusSellCount = returnItemSettingBase.bonusData[i].sellCount;
                retSetting.nextBonusDetail = returnItemSettingBase.bonusData[i];
                break;
            }
        }

        return retSetting;
    }
}
