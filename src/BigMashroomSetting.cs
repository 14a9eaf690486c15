/*
 * Holds static tables for big mushrooms: purchase farm level, price and currency keyed 1 to 3, and
 * thirty mushroom entries split ten each into groups 1, 2 and 3. LotBigMashroom picks a mushroom
 * id within one group by a weighted random draw over growOdds. GetRealBigMashroomData turns such
 * an id into a fresh copy of its table entry, so callers can keep or change the result without
 * touching the shared table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the class is used only through its tables and lookup methods, never
/// as an instance.
/// </summary>
public class BigMashroomSetting {

	/// <summary>
	/// 買える畑のレベル。
	/// </summary>
	public static Dictionary<int, int> buyableFarmLevel = new Dictionary<int, int> {
		{1, 7},
		{2, 13},
		{3, 1}
	};

    /// <summary>
    /// キノコ買える金。
    /// </summary>
    public static Dictionary<int, int> price = new Dictionary<int, int>{
		{1, 10000},
		{2, 80000},
		{3, 800}
	};
	/// <summary>
	/// 購入に使う通貨の種類。
	/// </summary>
	public static Dictionary<int, string> buyType = new Dictionary<int, string> {
		{1, "gold"},
		{2, "gold"},
		{3, "dia"}
	};

    /// <summary>
    /// Plain data record for one big mushroom; shared instances live in bigMashroomSettings, while
    /// GetRealBigMashroomData hands out copies.
    /// </summary>
    public class BigMashroomSettingBase
	{
		/// <summary>
		/// Compared with the groupId argument of LotBigMashroom: ids 1 to 10 are group 1, 11 to 20
		/// group 2, and 21 to 30 group 3.
		/// </summary>
		public int groupId;
		/// <summary>
		/// Equals the dictionary key in every entry of bigMashroomSettings.
		/// </summary>
		public int id;
		public string imageFileName;	// 巨大キノコの画像ファイル名
		/// <summary>
		/// A relative weight rather than a percentage: group 1's weights sum to 460, so id 8 with
		/// 200 is drawn about 43% of the time.
		/// </summary>
		public int growOdds;	// 巨大キノコの生成する確率。
		/// <summary>
		/// Ranges from 42 to 700 across the table; id 15 pairs the largest value, 700, with the
		/// smallest weight, 3.
		/// </summary>
		public float getGoldMagnification;
		public int flyingCoinCount;	// 出現するコイン数。
	}

	/// <summary>
	/// 巨大キノコの設定。
	/// </summary>
	public static Dictionary<int, BigMashroomSettingBase> bigMashroomSettings = new Dictionary<int, BigMashroomSettingBase> {
		{ 1, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 1,
				imageFileName = "BigMushroom_1",
				growOdds = 30, 
				getGoldMagnification = 56f,
				flyingCoinCount = 7,
			}		
		},
		{ 2, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 2,
				imageFileName = "BigMushroom_2",
				growOdds = 20, 
				getGoldMagnification = 112f,
				flyingCoinCount = 13,
			}
		},
		{ 3, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 3, 
				imageFileName = "BigMushroom_3",
				growOdds = 40, 
				getGoldMagnification = 50.4f,
				flyingCoinCount = 6,
			}
		},
		{ 4, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 4, 
				imageFileName = "BigMushroom_4",
				growOdds = 40, 
				getGoldMagnification = 50.4f,
				flyingCoinCount = 6,
			}
		},
		{ 5, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 5, 
				imageFileName = "BigMushroom_5",
				growOdds = 30, 
				getGoldMagnification = 56f,
				flyingCoinCount = 7,
			}
		},
		{ 6, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 6, 
				imageFileName = "BigMushroom_6",
				growOdds = 30, 
				getGoldMagnification = 56f,
				flyingCoinCount = 7,
			}
		},
		{ 7, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 7,
				imageFileName = "BigMushroom_7",
				growOdds = 20, 
				getGoldMagnification = 112f,
				flyingCoinCount = 13,
			}
		},
		{ 8, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 8,
				imageFileName = "BigMushroom_8",
				growOdds = 200, 
				getGoldMagnification = 42f,
				flyingCoinCount = 5,
			}
		},
		{ 9, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 9,
				imageFileName = "BigMushroom_9",
				growOdds = 20, 
				getGoldMagnification = 112f,
				flyingCoinCount = 13,
			}
		},
		{ 10, new BigMashroomSettingBase() {
				groupId = 1, 
				id = 10,
				imageFileName = "BigMushroom_10",
				growOdds = 30, 
				getGoldMagnification = 50.4f,
				flyingCoinCount = 6,
			}
		},
		{ 11, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 11,
				imageFileName = "BigMushroom_11",
				growOdds = 30, 
				getGoldMagnification = 56f,
				flyingCoinCount = 7,
			}
		},
		{ 12, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 12,
				imageFileName = "BigMushroom_12",
				growOdds = 30, 
				getGoldMagnification = 50f,
				flyingCoinCount = 13,
			}
		},
		{ 13, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 13,
				imageFileName = "BigMushroom_13",
				growOdds = 40, 
				getGoldMagnification = 50f,
				flyingCoinCount = 6,
			}
		},
		{ 14, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 14,
				imageFileName = "BigMushroom_14",
				growOdds = 40, 
				getGoldMagnification = 50f,
				flyingCoinCount = 6,
			}
		},
		{ 15, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 15,
				imageFileName = "BigMushroom_15",
				growOdds = 3, 
				getGoldMagnification = 700,
				flyingCoinCount = 100,
			}
		},
		{ 16, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 16,
				imageFileName = "BigMushroom_16",
				growOdds = 30, 
				getGoldMagnification = 56f,
				flyingCoinCount = 7,
			}
		},
		{ 17, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 17,
				imageFileName = "BigMushroom_17",
				growOdds = 20, 
				getGoldMagnification = 112f,
				flyingCoinCount = 13,
			}
		},
		{ 18, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 18,
				imageFileName = "BigMushroom_18",
				growOdds = 200, 
				getGoldMagnification = 42f,
				flyingCoinCount = 5,
			}
		},
		{ 19, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 19,
				imageFileName = "BigMushroom_19",
				growOdds = 20, 
				getGoldMagnification = 112f,
				flyingCoinCount = 13,
			}
		},
		{ 20, new BigMashroomSettingBase() {
				groupId = 2, 
				id = 20,
				imageFileName = "BigMushroom_20",
				growOdds = 30, 
				getGoldMagnification = 50f,
				flyingCoinCount = 6,
			}
		},
		{ 21, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 21,
				imageFileName = "BigMushroom_21",
				growOdds = 30, 
				getGoldMagnification = 84f,
				flyingCoinCount = 7,
			}
		},
		{ 22, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 22,
				imageFileName = "BigMushroom_22",
				growOdds = 20, 
				getGoldMagnification = 168f,
				flyingCoinCount = 13,
			}
		},
		{ 23, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 23,
				imageFileName = "BigMushroom_23",
				growOdds = 40, 
				getGoldMagnification = 75.6f,
				flyingCoinCount = 6,
			}
		},
		{ 24, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 24,
				imageFileName = "BigMushroom_24",
				growOdds = 40, 
				getGoldMagnification = 75.6f,
				flyingCoinCount = 6,
			}
		},
		{ 25, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 25,
				imageFileName = "BigMushroom_25",
				growOdds = 30, 
				getGoldMagnification = 84f,
				flyingCoinCount = 7,
			}
		},
		{ 26, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 26,
				imageFileName = "BigMushroom_26",
				growOdds = 30, 
				getGoldMagnification = 84f,
				flyingCoinCount = 7,
			}
		},
		{ 27, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 27,
				imageFileName = "BigMushroom_27",
				growOdds = 20, 
				getGoldMagnification = 168f,
				flyingCoinCount = 13,
			}
		},
		{ 28, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 28,
				imageFileName = "BigMushroom_28",
				growOdds = 30, 
				getGoldMagnification = 63f,
				flyingCoinCount = 5,
			}
		},
		{ 29, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 29,
				imageFileName = "BigMushroom_29",
				growOdds = 50, 
				getGoldMagnification = 168f,
				flyingCoinCount = 13,
			}
		},
		{ 30, new BigMashroomSettingBase() {
				groupId = 3, 
				id = 30,
				imageFileName = "BigMushroom_30",
				growOdds = 50, 
				getGoldMagnification = 75.6f,
				flyingCoinCount = 6,
			}
		}
	};

	/// <summary>
	/// 巨大キノコ抽選。
	/// </summary>
	public static int LotBigMashroom(int groupId) {

		// BigMashroomSettingから巨大キノコの生成合計数を取得する。
		Dictionary<int, BigMashroomSettingBase> bigMashroomSettings = BigMashroomSetting.bigMashroomSettings;
		// Only the requested group is summed: group 1 gives 460, group 2 gives 443, group 3 gives
		// 340, and a group with no entries gives 0.
		int allOdds = 0;
		foreach (var element in bigMashroomSettings) {

			// 出てくる畑を限る
			if (element.Value.groupId != groupId) continue;

			allOdds += element.Value.growOdds;
		}

		// 1から総数までの数値の中から抽選する。
		int lotteryNumber = UnityEngine.Random.Range(1, allOdds+1);


		// The integer Random.Range excludes its upper bound, so the draw lies in 1..allOdds; this
		// loop walks the same entries in the same enumeration order as the summing loop, so each
		// id owns a contiguous slice of that range.
		foreach (var element in bigMashroomSettings) {

			// 出てくる畑を限る
			if (element.Value.groupId != groupId) continue;

			// 抽選された数値から減算し0以下になったら、当選。
			lotteryNumber -= element.Value.growOdds;
			// In group 1, a draw of 45 becomes 15 after id 1 and -5 after id 2, so id 2 wins; a
			// draw of exactly 30 reaches 0 at id 1, which is why the test is <= and not <.
			if (lotteryNumber <= 0) {
				return element.Value.id;
			}
			
		}

		// 総数が0以下の場合、小の巨大キノコが出現。
		return bigMashroomSettings[1].id;
	}

	/// <summary>
	/// 実データを取得する。
	/// </summary>
	/// <param name="bigMashroomId">Big mashroom identifier.</param>
	public static BigMashroomSettingBase GetRealBigMashroomData(int bigMashroomId) {

		// A new object filled field by field keeps the instance stored in the static dictionary
		// out of the caller's hands.
		BigMashroomSettingBase realData = new BigMashroomSettingBase();

		// The Dictionary indexer throws KeyNotFoundException for an id that is not a key, that is,
		// outside 1 to 30.
		BigMashroomSettingBase originalData = bigMashroomSettings[bigMashroomId];

		realData.groupId = originalData.groupId;
		// Taken from the argument, not the stored entry; the two match for every entry in the
		// table.
		realData.id = bigMashroomId;
		realData.imageFileName = originalData.imageFileName;
		realData.growOdds = originalData.growOdds;
		realData.getGoldMagnification = originalData.getGoldMagnification;
		realData.flyingCoinCount = originalData.flyingCoinCount;

		return realData;
	}
}
