/*
 * Holds fixed display settings for each main shop theme and hands out copies of them by id.
 * GetRealMainShopData falls back to "Default" for unknown ids and copies every field of the chosen
 * entry into a new SettingBase. It fills id from the dictionary key, since the table entries leave
 * id unset. EffectiveName gives the display label for each SelectedEffective value, with an empty
 * string for None.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メインショップ(アイテム)で変更するセッティングファイル
/// </summary>
public class MainShopSetting
{
    /// <summary>
    /// 選択効果設定
    /// </summary>
    public enum SelectedEffective
    {
        /// <summary>
        /// As the first member, None is the value a SettingBase gets when selectedEffective is not
        /// set, as in the "Default" entry.
        /// </summary>
        None,
        /// <summary>
        /// 小　経験値UP
        /// </summary>
        ExpUpMini,
    };

    /// <summary>
    /// 選択効果名称
    /// </summary>
    public static Dictionary<MainShopSetting.SelectedEffective, string> EffectiveName = new Dictionary<MainShopSetting.SelectedEffective, string>()
    {
        {MainShopSetting.SelectedEffective.None,string.Empty},
        {MainShopSetting.SelectedEffective.ExpUpMini,"タンバリン小UP"},
    };
    
    /// <summary>
    /// メインショップセッティングベース
    /// </summary>
    public class SettingBase
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id;
        /// <summary>
        /// 名前
        /// </summary>
        public string name;
        /// <summary>
        /// UIの画像名
        /// </summary>
        public string UIImageName;
        /// <summary>
        /// メインショップのウェイター画像Prefab
        /// </summary>
        public string PrefabName;
        /// <summary>
        /// メインショップのウェイターのスプライト画像URL
        /// </summary>
        public string waiterImageSpriteURL;
        /// <summary>
        /// メインショップのウェイターの画像ファイル名
        /// </summary>
        public string waiterImageFileName;
        /// <summary>
        /// 背景テクスチャ名(ItemSelect)
        /// </summary>
        public string backgroundTextureName;
        /// <summary>
        /// 選択効果
        /// </summary>
        public SelectedEffective selectedEffective;
    }

    /// <summary>
    /// メインショップセッティング
    /// </summary>
	/// <remarks>
	/// メインショップ名: UIの画像名(ほぼ同じ): メインショップ画像Prefab名: ウェイター画像ファイル名: 選択画面の背景テクスチャ名: 選択効果名
	/// </remarks>
    public static Dictionary<string, SettingBase> mainShopSetting = new Dictionary<string, SettingBase>()
    {
		{"Default",new SettingBase{name="ネコネコ食堂",UIImageName="Default",PrefabName="MainShop1Image",waiterImageSpriteURL="MainShopWaiterSprite1",waiterImageFileName="WaiterBlue",backgroundTextureName="ItemSelectBacground"}},
		{"Sakura",new SettingBase{name="さくら食堂",UIImageName="Sakura",PrefabName="MainShopSakuraImage",waiterImageSpriteURL="MainShopSakuraSprite",waiterImageFileName="Sakura_Waiter",backgroundTextureName="ItemSelectBacgroundSakura",selectedEffective=MainShopSetting.SelectedEffective.ExpUpMini}},
		{"BillBath",new SettingBase{name="札束風呂食堂",UIImageName="BillBath",PrefabName="MainShopBillBathSpritImage",waiterImageSpriteURL="MainShopBillBathSprite",waiterImageFileName="BillBath_Waiter",backgroundTextureName="ItemSelectBacgroundBillBath",selectedEffective=MainShopSetting.SelectedEffective.ExpUpMini}},
		{"Hamburger",new SettingBase{name="ハンバーガー食堂",UIImageName="Hamburger",PrefabName="MainShopHamburgerImage",waiterImageSpriteURL="MainShopHamburgerSprite",waiterImageFileName="Hamburger_Waiter",backgroundTextureName="ItemSelectBacgroundHamburger",selectedEffective=MainShopSetting.SelectedEffective.ExpUpMini}},
		{"NekoKan",new SettingBase{name="ネコ缶食堂",UIImageName="NekoKan",PrefabName="MainShopNekoKanImage",waiterImageSpriteURL="MainShopNekoKanSprite",waiterImageFileName="NekoKan_Waiter",backgroundTextureName="ItemSelectBacgroundNekoKan",selectedEffective=MainShopSetting.SelectedEffective.ExpUpMini}},
    };

    /// <summary>
    /// IDからメインショップの実データを作る
    /// </summary>
    /// <returns>メインショップセッティングベース</returns>
    /// <param name="mainShopId">メインショップID</param>
    public static SettingBase GetRealMainShopData(string mainShopId)
    {
        //メインショップIDがない場合はDefaultにする
        if(!mainShopSetting.ContainsKey(mainShopId))
        {
            // Unknown ids fall back to the "Default" shop, and the returned id is then "Default"
            // rather than the id asked for. A null id makes ContainsKey throw
            // ArgumentNullException instead.
            mainShopId = "Default";
        }

        // Returning a new object keeps caller changes out of the shared static table. Every field
        // here is a string or an enum, so nothing else stays shared with the entry.
        SettingBase retSetting = new SettingBase();

        SettingBase tempSetting = mainShopSetting[mainShopId];
        // The table entries never set id, so it is taken from the key that was looked up.
        retSetting.id = mainShopId;
        retSetting.UIImageName = tempSetting.UIImageName;
        retSetting.name = tempSetting.name;
        retSetting.PrefabName = tempSetting.PrefabName;
        retSetting.selectedEffective = tempSetting.selectedEffective;
        retSetting.waiterImageSpriteURL = tempSetting.waiterImageSpriteURL;
        retSetting.waiterImageFileName = tempSetting.waiterImageFileName;
        retSetting.backgroundTextureName = tempSetting.backgroundTextureName;
        
        return retSetting;
    }
}
