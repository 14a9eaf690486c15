/*
 * Holds the static tuning tables and shared stores for characters, item drops and battle
 * formation, as one part of the partial class GirlSetting. The four item tables (cycle count,
 * event interval in seconds, amount per minute and cap) all list the same eleven item keys. The
 * character, level, attack, drop and price dictionaries start empty. Every member is static, so
 * all callers share one copy of each.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public partial class GirlSetting {
	/// <summary>
	/// Upper bound for a girl list index. Because it is const, its value is compiled into any code
	/// that uses it.
	/// </summary>
	public const int MaxGirlListIndex = 9999;
	/// <summary>
	/// Full formation size. Subtracting MaxBattleMemberCountWithOutExCharacter leaves 25 - 19 = 6
	/// more slots.
	/// </summary>
	public const int MaxBattleMemberCount = 25;
	/// <summary>
	/// battleMemberCountAttackCycleMagnification has keys 1 through 19, matching this value. A
	/// count of 0 or one above 19 has no entry there, so an indexer lookup with it would throw
	/// KeyNotFoundException.
	/// </summary>
	public const int MaxBattleMemberCountWithOutExCharacter = 19;

	//ロックオンアイテムのドロップ増加率
	public static int rockOnItem = 30;

	/// <summary>
	/// EXキャラドロップ排出値ランク
	/// </summary>
	public static string exCharacterDropItemRank;

	/// <summary>
	/// ドロップアイテムを排出する間隔（クエスト消費回数を基準とする）
	/// </summary>
	public static Dictionary<string, int> dropItemCycleCountSetting = new Dictionary<string, int>() {
		{"KI00001", 1},
		{"KI00002", 10},
		{"KI00003", 100},
		{"KI00004", 250},
		{"KI00005", 500},
		{"ranEX" , 1000},
		{"EX1" , 2000},
		{"EX2" , 3000},
		{"EX3" , 4000},
		{"W00001", 1},
		{"W00002", 700},
	};

	/// <summary>
	/// アイテムのドロップイベントが発生する間隔
	/// </summary>
	private static Dictionary<string, int> absenceTimeSecondSetting = new Dictionary<string, int>() {
		{"KI00001", 45},
		{"KI00002", 250},
		{"KI00003", 1200},
		{"KI00004", 2200},
		{"KI00005", 3600},
		{"ranEX" , 4900},
		{"EX1" , 10000},
		{"EX2" , 15000},
		{"EX3" , 20000},
		{"W00001", 45},
		{"W00002", 9999999},
	};

	/// <summary>
	/// アイテムが１分あたり取得できる量
	/// </summary>
	private static Dictionary<string, float> absenceItemAt1MinutesSetting = new Dictionary<string, float>() {
		{"KI00001", 1.2f},
		{"KI00002", 0.7f},
		{"KI00003", 0.11f},
		{"KI00004", 0.047f},
		{"KI00005", 0.032f},
		{"ranEX" , 0.017f},
		{"EX1" , 0.008f},
		{"EX2" , 0.005f},
		{"EX3" , 0.004f},
		{"W00001", 6f}, // 鈴
		{"W00002", 1f}, // 宝
	};

	//アイテムの不在時間メダルの最大獲得量
	private static Dictionary<string, float> absenceItemMaxSetting = new Dictionary<string, float>() {
		{"KI00001", 90},
		{"KI00002", 25},
		{"KI00003", 4},
		{"KI00004", 2},
		{"KI00005", 1.5f},
		{"ranEX" , 1},
		{"EX1" , 0.8f},
		{"EX2" , 0.5f},
		{"EX3" , 0.4f},
		{"W00001", 270}, // 鈴
		{"W00002", 45}, // 宝
	};

	/// <summary>
	/// 編成時のスペースを便宜的に埋めるために追加するキャラクターリスト
	/// </summary>
	private static Dictionary<int, string[]> addCharacterListSetting = new Dictionary<int, string[]>() {
		{0, new string[] {"G00001", "G00002"}},
		{1, new string[] {"G00002"}},
		{2, new string[] {"G00005", "G00020"}},
		{3, new string[] {"G00002", "G00005", "G00020"}},
		{4, new string[] {"G00004", "G00026"}},
		{5, new string[] {"G00026"}},
		{6, new string[] {"G00003", "G00026"}},
		{7, new string[] {"G00005", "G00020", "G00026"}},
		{8, new string[] {"G00004", "G00026", "G00033", "G00006", "G00016"}},
		{9, new string[] {"G00033", "G00006", "G00016"}},
	};

	/// <summary>
	/// 編成中のキャラクターの人数によるWT短縮倍率
	/// </summary>
	public static Dictionary<int, float> battleMemberCountAttackCycleMagnification = new Dictionary<int, float>() {
			{1, 0.89f},
			{2, 0.97f},
			{3, 1f},
			{4, 1.01f},
			{5, 1.03f},
			{6, 1.04f},
			{7, 1.06f},
			{8, 1.06f},
			{9, 1.07f},
			{10, 1.08f},
			{11, 1.09f},
			{12, 1.10f},
			{13, 1.11f},
			{14, 1.11f},
			{15, 1.11f},
			{16, 1.12f},
			{17, 1.13f},
			{18, 1.13f},
			{19, 1.13f},
	};

	/// <summary>
	/// Integer scale for odds, set to 1000000. It is a mutable static field, not a const.
	/// </summary>
	private static int oddsTotal = 1000000;
	/// <summary>
	/// Starts at 0. Because it is static, every caller shares the same value.
	/// </summary>
	private static int oddsRand     = 0;
	/// <summary>
	/// Starts empty, as a flat list of drop settings.
	/// </summary>
	private static List<DropItemSettingBase> dropItemTable = new List<DropItemSettingBase>();
	/// <summary>
	/// Starts as an empty list of image names.
	/// </summary>
	private static List<string> girlImageNameList = new List<string>();

	/// <summary>
	/// Starts as null rather than an empty array, so null marks that no array has been stored yet.
	/// Code that reads this field must check for null.
	/// </summary>
	private static string[] GetAllGirlIdList_cache = null;

	/// <summary>
	/// Keys are matched through TrimKeyEqualityComparer instead of default string equality. The
	/// other string-keyed character stores below use the same comparer.
	/// </summary>
	private static Dictionary<string, GirlSettingBase2 >     girlBaseData2 = new Dictionary<string, GirlSettingBase2>(new TrimKeyEqualityComparer());
	private static Dictionary<string, GirlSettingBase>    girlBaseData = new Dictionary<string, GirlSettingBase>(new TrimKeyEqualityComparer());
	private static Dictionary<string, GirlSpecialAttackSettingBase>    girlSpecialAttackBaseData = new Dictionary<string, GirlSpecialAttackSettingBase>(new TrimKeyEqualityComparer());

	/// <summary>
	/// Public and mutable, unlike the private stores above, so any code can add or replace EX
	/// entries directly.
	/// </summary>
	public static Dictionary<string, GirlSettingBase>    exGirlBaseData = new Dictionary<string, GirlSettingBase>(new TrimKeyEqualityComparer());
	public static Dictionary<string, GirlSettingBase2>    exGirlBaseData2 = new Dictionary<string, GirlSettingBase2>(new TrimKeyEqualityComparer());

	private static Dictionary<int, int> maxLvAtLimitOverLevel        = new Dictionary<int, int>();
	/// <summary>
	/// Each int key maps to a dictionary from string to int. attackBase and attackCache below have
	/// the same shape.
	/// </summary>
	private static Dictionary<int, Dictionary<string, int >            > levelUpCostBase                = new Dictionary<int, Dictionary<string, int>>();
	private static Dictionary<int, Dictionary<string, int >                > attackBase                    = new Dictionary<int, Dictionary<string, int>>();
	/// <summary>
	/// A single shared float that starts at 0f.
	/// </summary>
	private static float                                                returnlevelUpCost                = 0f;
	private static Dictionary<int, Dictionary<string, int >            > attackCache                = new Dictionary<int, Dictionary<string, int>>();

	/// <summary>
	/// Each int key maps to its own list of drop settings, kept apart from the flat dropItemTable.
	/// </summary>
	private static Dictionary<int, List<DropItemSettingBase>  > dropItemSetting = new Dictionary<int, List<DropItemSettingBase>  >();

	/// <summary>
	/// Two levels of lookup: a string key, then an int key, then a long price. Using long allows
	/// prices beyond the int range.
	/// </summary>
	private static Dictionary<string, Dictionary<int, long> > sellPriceCache = new Dictionary<string, Dictionary<int, long>>();
	/// <summary>
	/// Holds one long per string key, with no int level, unlike sellPriceCache.
	/// </summary>
	private static Dictionary<string, long      >            sellPriceBase = new Dictionary<string, long>();
}
