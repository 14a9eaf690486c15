/*
 * Keeps the client-side state for a team raid-boss event in static fields, filled from several
 * server requests and read by the rest of the game. DownLoadRaidBoss2Setting loads the boss, its
 * three march stages, the field data under "BF" and the time table list under "TT". After that,
 * DownLoadSituation loads team flags, per-time-table flags, top-three ranks, logs, the daily
 * ranking and the champion list, and DownLoadTimeTableDetail adds per-time-table text, images and
 * prizes. GetBattleFieldSetting and GetTimeTableDetail merge these dictionaries into one
 * BattleFieldSetting, so each needs the matching requests done first. Every request method shows a
 * connecting view, registers itself as the server-error retry action and reports success only
 * after its response parses completely.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using static Prize;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class RaidBoss2
{
	/// <summary>
	/// Becomes true only after a setting response parses without an exception. While it is true,
	/// DownLoadRaidBoss2Setting runs its callback without sending a request. Nothing in this class
	/// sets it back to false, so the setting is fetched once unless other code clears it.
	/// </summary>
	public static bool isDownLoadedRaidBoss2Setting = false;
	/// <summary>
	/// Overwritten by the setting response ("bossId"), the situation response ("bossId") and the
	/// boss-change check ("newBossId"). DownLoadTop1List sends whichever of these values arrived
	/// last.
	/// </summary>
	public static int currentRaidBossId = 0;

	/// <summary>
	/// Maps a user id to the integer that GetChampionCrownStatus turns into a crown status.
	/// SetChampionList replaces the whole dictionary instead of merging into it.
	/// </summary>
	public static Dictionary<string, int> championList = new Dictionary<string, int>();
	/// <summary>
	/// Written only when a ranking response's "rankingDetail" contains "winTeam". Otherwise it
	/// keeps the value from an earlier ranking response, or 0 if there was none.
	/// </summary>
	public static int rankingWinTeam = 0;
	/// <summary>
	/// Written only by ChangeBossCheck when the boss has changed: true when that response also
	/// carries prizes, false when it does not. If no change is reported, the previous value stays.
	/// </summary>
	public static bool isPrizeByBossChange;
	/// <summary>
	/// The user's own flag count from the situation response. It is parsed as an int and then
	/// widened, so text outside the int range throws OverflowException and ends in the server-error
	/// view.
	/// </summary>
	public static long selfFlag;

	public static void SetChampionList(object jsonObj)
	{
		Dictionary<string, object> dic = jsonObj as Dictionary<string, object>;
		// The new empty dictionary is assigned before the type check, so a null or non-dictionary
		// argument leaves an empty champion list rather than the previous one.
		championList = new Dictionary<string, int>();

		if (dic != null)
		{
			foreach (KeyValuePair<string, object> pair in dic)
			{
				// Each value must be a JSON string that holds an integer. A bare number fails the
				// string cast and non-numeric text fails int.Parse, and DownLoadSituation turns
				// either exception into the server-error view.
				championList[pair.Key] = int.Parse((string)pair.Value);
			}
		}
	}

	/// <summary>
	/// Returns an int of RaidBossScene.CrownStatus, or 0 for no crown. The exact values 1 and 2 are
	/// tested first, then the thresholds from highest to lowest, so 12 gives the gold status, 7
	/// platinum, 4 silver, and an unknown user, 0 or a negative value gives 0.
	/// </summary>
	public static int GetChampionCrownStatus(string targetUserId)
	{
		if (!championList.ContainsKey(targetUserId))
		{
			return 0;
		}

		//現在砦のトップ。冠無し
		if (championList[targetUserId] == 1)
		{
			return (int)RaidBossScene.CrownStatus.ThisTop;
		}

		//砦チャンピオン。冠無し
		if (championList[targetUserId] == 2)
		{
			return (int)RaidBossScene.CrownStatus.Chanpion;
		}

		//10回以上ポイント1位
		if (championList[targetUserId] >= 10)
		{
			// This test must stay ahead of the >= 5 and >= 3 tests, because each of those would
			// also match any value of 10 or more.
			return (int)RaidBossScene.CrownStatus.GoldCrouwn;
		}

		if (championList[targetUserId] >= 5)
		{
			return (int)RaidBossScene.CrownStatus.PlathnaCrouwn;
		}

		if (championList[targetUserId] >= 3)
		{
			return (int)RaidBossScene.CrownStatus.SilverCrouwn;
		}

		// Reached for 0 and for negative counts. Values 1 and 2 return earlier, and every value of
		// 3 or more is caught by one of the thresholds.
		return 0;
	}

    /// <summary>
    /// Set from "selfTeamId" in the setting response and replaced by "newTeam" when ChangeBossCheck
    /// reports a boss change.
    /// </summary>
    public static int selfTeamId;
    /// <summary>
    /// playLog and rankLog are rebuilt on every situation response, keyed by the integer form of
    /// each JSON key. They are left empty when the key is missing or is not an object.
    /// </summary>
    public static Dictionary<int, int> playLog;
    public static Dictionary<int, int> rankLog;
	/// <summary>
	/// Base time for the setting and detail responses: each time table start and end there arrives
	/// as an offset that is added to this value. DownLoadTimeTableDetail uses the value left by the
	/// last setting load.
	/// </summary>
	private static int currentRaidBossStartTime;
    public static int currentRaidBossEndTime;
    /// <summary>
    /// Team flag totals, replaced on every situation response.
    /// </summary>
    public static long globalFlagTeam0;
    public static long globalFlagTeam1;

    /// <summary>
    /// currentRankingPrize is keyed by the integer form of each "RP" key; currentWinPrize holds the
    /// "WP" list. Neither list sets value2 on its prizes.
    /// </summary>
    public static Dictionary<int, List<Prize.PrizeSettingBase>> currentRankingPrize;
	public static List<Prize.PrizeSettingBase> currentWinPrize;

    /// <summary>
    /// After a setting load, every march stage dictionary holds exactly the keys 1, 2 and 3,
    /// because the parser reads those three keys and no others.
    /// </summary>
    public static Dictionary<int, string> marchStageName;
    public static Dictionary<int, string> marchStageBackGroundImage;
    public static Dictionary<int, string> marchStageBGM;
    public static Dictionary<int, List<int>> marchStageEnemyCount;                  //ステージ番号 : 敵が何体出現するか
	public static Dictionary<int, List<bool>> marchStageIsBoss;                     //ステージ番号 : 数字の位置で表示するマーク色を変える
	public static Dictionary<int, int> marchStageTotalEnemyCount;                   //ステージ番号 : 敵の合計
	public static Dictionary<int, List<long>> marchStageBaseHp;                     //ステージ番号 : 必ず入ってるHP
    public static Dictionary<int, List<long>> marchStageUpHp;                       //ステージ番号 : プレイヤー数ごとに足されるHP
    public static Dictionary<int, List<float>> marchStageTotalItem;                 //ステージ番号 : インデックスの位置のボスを倒した時の図鑑ポイント
    public static Dictionary<int, List<float>> marchStageTotalFlag;                 //ステージ番号 : インデックスの位置のボスを倒した時のポイント
    public static Dictionary<int, List<float>> marchStageTotalMedal;                //ステージ番号 : インデックスの位置のボスを倒した時のメダル
    public static Dictionary<int, List<List<string>>> marchStageEnemyImageFileName; //ステージ番号 : 位置 : 敵抽選時にどの敵がどれほど選ばれることができるか

    /// <summary>
    /// The field dictionaries use two key spaces. Enemy counts, boss marks, HP and reward lists are
    /// keyed by field number from "BF". Name, body, background, BGM and the boss and enemy image
    /// lists are keyed by time table number. timeTableFieldNumber converts one to the other.
    /// </summary>
    private static Dictionary<int, string> fieldStageName;
    private static Dictionary<int, string> fieldStageStrength;
    private static Dictionary<int, string> fieldStageBody;
    private static Dictionary<int, string> fieldStageBackGroundImage;
    private static Dictionary<int, string> fieldStageBGM;
    private static Dictionary<int, List<int>> fieldStageEnemyCount;                  //フィールド番号 : 敵が何体出現するか
	private static Dictionary<int, int> fieldStageTotalEnemyCount;                   //フィールド番号 : 敵の合計
	private static Dictionary<int, List<bool>> fieldStageIsBoss;                     //フィールド番号 : 数字の位置で表示するマーク色を変える
	private static Dictionary<int, List<long>> fieldStageBaseHp;                     //フィールド番号 : 必ず入ってるHP
    private static Dictionary<int, List<long>> fieldStageUpHp;                       //フィールド番号 : プレイヤー数ごとに足されるHP
    private static Dictionary<int, List<float>> fieldStageTotalItem;                 //フィールド番号 : インデックスの位置のボスを倒した時の図鑑ポイント
    private static Dictionary<int, List<float>> fieldStageTotalFlag;                 //フィールド番号 : インデックスの位置のボスを倒した時のポイント
    private static Dictionary<int, List<float>> fieldStageTotalMedal;                //フィールド番号 : インデックスの位置のボスを倒した時のメダル
    private static Dictionary<int, string> fieldLastBossImageFileName;               //フィールド番号 : 最後の敵の画像
    private static Dictionary<int, List<string>> fieldStageBossImageFileName;        //フィールド番号 : 位置 : ボスの画像
    private static Dictionary<int, List<string>> fieldStageEnemyImageFileName;       //フィールド番号 : 位置 : 敵抽選時にどの敵がどれほど選ばれることができるか

    /// <summary>
    /// Keyed by time table number. The flag and top-three dictionaries come from DownLoadSituation;
    /// the rest come from the setting's "TT" block and are refreshed by DownLoadTimeTableDetail.
    /// </summary>
    private static Dictionary<int, long> timeTableFlag0;
    private static Dictionary<int, long> timeTableFlag1;
    /// <summary>
    /// Maps a time table number to its field number. IsLastBoss, GetLastBossLevel and both Get
    /// methods need an entry here before they can read any field data.
    /// </summary>
    public static Dictionary<int, int> timeTableFieldNumber;
    private static Dictionary<int, long> timeTableWinTeamGetFlag;
    private static Dictionary<int, int> timeTablePosition;
    private static Dictionary<int, int> timeTableStartUnixTime;
    private static Dictionary<int, int> timeTableEndUnixTime;
    /// <summary>
    /// Prize flag and medal tables are filled only by DownLoadTimeTableDetail, and only for the
    /// time tables that were requested. A setting load empties them.
    /// </summary>
    private static Dictionary<int, Dictionary<int, int>> timeTablePrizeFlag;
    private static Dictionary<int, Dictionary<int, int>> timeTablePrizeMedal;
    private static Dictionary<int, Dictionary<int, int>> timeTableTop3Rank;
    private static Dictionary<int, Dictionary<int, string>> timeTableTop3Name;
    private static Dictionary<int, Dictionary<int, int>> timeTableTop3Team;

    /// <summary>
    /// Rebuilt on every situation response; left empty when the response carries no daily ranking
    /// list.
    /// </summary>
    public static List<RankingDataBase> dailyRankingList;

    /// <summary>
    /// Base time for DownLoadTimeTableList only. It is kept apart from currentRaidBossStartTime
    /// because that request can name a different boss index.
    /// </summary>
    public static int timeTableListStartTime;
    /// <summary>
    /// Holds BattleFieldSetting objects built only from the time table list response. They are
    /// separate from the objects that GetBattleFieldSetting and GetTimeTableDetail build.
    /// </summary>
    public static Dictionary<int, BattleFieldSetting> timeTableListData;

    /// <summary>
    /// rankingEndTime, rankingSelfData and rankingList are replaced together by each successful
    /// DownLoadRankingList response.
    /// </summary>
    public static int rankingEndTime;
    public static RankingDataBase rankingSelfData;
    public static List<RankingDataBase> rankingList;

    //ポップアップでタイムテーブルごとのランキング表示用
    public static Dictionary<int, TimeTableRanking1DataBase> timeTableRanking1Data;

    /// <summary>
    /// A flat record for one time table. Which members are filled depends on who builds it:
    /// GetBattleFieldSetting, GetTimeTableDetail or DownLoadTimeTableList. Members a builder does
    /// not set stay null or 0.
    /// </summary>
    public class BattleFieldSetting
    {
        public int id;

        public long timeTableFlag0;
        public long timeTableFlag1;

        public long timeTableWinTeamGetFlag;
        public int timeTablePosition;
        public int timeTableStartUnixTime;
        public int timeTableEndUnixTime;
        public Dictionary<int, int> timeTablePrizeFlag;
        public Dictionary<int, int> timeTablePrizeMedal;
        /// <summary>
        /// Filled only by DownLoadTimeTableList. The two Get methods leave it null.
        /// </summary>
        public Dictionary<int, string> timeTableTop3UserId;
        public Dictionary<int, int> timeTableTop3Rank;
        public Dictionary<int, string> timeTableTop3Name;
        public Dictionary<int, int> timeTableTop3Team;

        public string fieldStageName;
        public string fieldStageStrength;
        public string fieldStageBody;
        public string fieldStageBackGroundImage;
        public string fieldStageBGM;
        public List<int> fieldStageEnemyCount;
        public int fieldStageTotalEnemyCount;
		public List<bool> fieldStageIsBoss;
		public List<long> fieldStageBaseHp;
		public List<long> fieldStageUpHp;
		public List<float> fieldStageTotalItem;
		public List<float> fieldStageTotalFlag;
		public List<float> fieldStageTotalMedal;
		public string fieldLastBossImageFileName;
		public List<string> fieldStageBossImageFileName;
		public List<string> fieldStageEnemyImageFileName;
	}

	/// <summary>
	/// One top-ranked entry per time table, built from the "i", "n" and "l" keys of the top-one
	/// response.
	/// </summary>
	public class TimeTableRanking1DataBase
    {
        public string userId;
        public string name;
        public string leaderCharacterId;
    }

    public class EnemySettingBase
    {
		public bool isBoss;
		public bool isLastBoss;
        public string imageFileName;
        public long hp;
        public int getFlagCount;
        public int getItemCount;
        public int getMedalCount;
	}

    /// <summary>
    /// Shared by the ranking list, the daily ranking and the user's own rank. Only the own-rank
    /// object gets nextGap, and it is also the only one built without a userId.
    /// </summary>
    public class RankingDataBase
    {
        public int rank;
        public string userId;
        public string name;
        public int point;
        public int team;
        public int nextGap;
    }

    /// <summary>
    /// Checks only the background of march stage 1, by exact, case-sensitive string comparison. It
    /// needs a completed setting load first, because before that the dictionary is null and the
    /// lookup throws.
    /// </summary>
    public static bool IsDouwaStage()
    {
        if (marchStageBackGroundImage[1]
            is "BackgroundImage_Douwa1"
            or "BackgroundImage_Douwa2"
            or "BackgroundImage_Douwa3"
            or "BackgroundImage_Douwa4"
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rules as IsDouwaStage: only stage 1 is checked, and a setting load must have happened
    /// first.
    /// </summary>
    public static bool IsSeaStage()
    {
        if (marchStageBackGroundImage[1]
            is "BackgroundImage_SouthSea1"
            or "BackgroundImage_SouthSea2"
            or "BackgroundImage_SouthSea3"
            or "BackgroundImage_SouthSea4"
            or "BackgroundImage_SouthSea5"
            or "BackgroundImage_SouthSea6"
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Resolves the field through timeTableFieldNumber and compares against that field's summed
    /// enemy count. With a total of 10, a clear count of 8 gives false and 9 or more gives true, so
    /// the enemy fought after the ninth clear, and every enemy after it, counts as the last boss.
    /// </summary>
    public static bool IsLastBoss(int timeTableNumber, int clearEnemyCount)
    {
        var fieldNumber = timeTableFieldNumber[timeTableNumber];

        return fieldStageTotalEnemyCount[fieldNumber] - 1 <= clearEnemyCount;
    }

    /// <param name="clearEnemyCount">まだ倒していない時点での撃破数</param>
    public static int GetLastBossLevel(int timeTableNumber, int clearEnemyCount)
    {
        // With a total of 10, clearing 9 gives level 1 and clearing 12 gives level 4. Below the
        // last-boss point the result is zero or negative, for example clearing 5 gives -3.
        var fieldNumber = timeTableFieldNumber[timeTableNumber];

        var returnNum = clearEnemyCount - fieldStageTotalEnemyCount[fieldNumber] + 2;

        // Caps the level at 9999. There is no lower bound.
        if (returnNum > 9999)
        {
            returnNum = 9999;
        }

        return returnNum;
    }

    /// <summary>
    /// Builds a record from the setting and situation data without the detail-only members: prize
    /// tables, images, body, background and BGM stay null. The situation must have loaded at least
    /// once, because the flag and top-three dictionaries are null before that and ContainsKey would
    /// throw.
    /// </summary>
    public static BattleFieldSetting GetBattleFieldSetting(int timeTableNumber)
    {
        var l = new BattleFieldSetting();

        int fieldNumber = timeTableFieldNumber[timeTableNumber];

        l.id = timeTableNumber;

        // A time table missing from the latest situation response reads as flag 0 instead of
        // throwing.
        if (timeTableFlag0.ContainsKey(timeTableNumber))
        {
            l.timeTableFlag0 = timeTableFlag0[timeTableNumber];
        }
        else
        {
            l.timeTableFlag0 = 0;
        }

        if (timeTableFlag1.ContainsKey(timeTableNumber))
        {
            l.timeTableFlag1 = timeTableFlag1[timeTableNumber];
        }
        else
        {
            l.timeTableFlag1 = 0;
        }

        // These lookups have no guard and throw KeyNotFoundException for a time table number that
        // was not in the setting's "TT" block.
        l.timeTableWinTeamGetFlag = timeTableWinTeamGetFlag[timeTableNumber];
        l.timeTablePosition = timeTablePosition[timeTableNumber];
        l.timeTableStartUnixTime = timeTableStartUnixTime[timeTableNumber];
        l.timeTableEndUnixTime = timeTableEndUnixTime[timeTableNumber];

        // Only the name dictionary is checked. The situation parser creates the rank, name and
        // team entries together for the same id, so the other two lookups find a matching entry.
        if (timeTableTop3Name.ContainsKey(timeTableNumber))
        {
            l.timeTableTop3Rank = timeTableTop3Rank[timeTableNumber];
            l.timeTableTop3Name = timeTableTop3Name[timeTableNumber];
            l.timeTableTop3Team = timeTableTop3Team[timeTableNumber];
        }

        // The name is keyed by the time table number, not by the field number used for the stage
        // lists below.
        l.fieldStageName = fieldStageName[timeTableNumber];
        l.fieldStageStrength = string.Empty;

        // The lists are assigned by reference, so changing a list in the returned record also
        // changes the static field data shared by every later call.
        l.fieldStageEnemyCount = fieldStageEnemyCount[fieldNumber];
        l.fieldStageTotalEnemyCount = fieldStageTotalEnemyCount[fieldNumber];
        l.fieldStageIsBoss = fieldStageIsBoss[fieldNumber];
        l.fieldStageBaseHp = fieldStageBaseHp[fieldNumber];
        l.fieldStageUpHp = fieldStageUpHp[fieldNumber];
        l.fieldStageTotalItem = fieldStageTotalItem[fieldNumber];
        l.fieldStageTotalFlag = fieldStageTotalFlag[fieldNumber];
        l.fieldStageTotalMedal = fieldStageTotalMedal[fieldNumber];

        return l;
    }

    /// <summary>
    /// クライアントで保持してないデータを加えて返す
    /// </summary>
    /// <param name="timeTableNumber"></param>
    public static BattleFieldSetting GetTimeTableDetail(int timeTableNumber)
    {
        // Same merge as GetBattleFieldSetting, plus the members that only DownLoadTimeTableDetail
        // provides. Calling it for a time table whose detail has not been downloaded throws
        // KeyNotFoundException at the image lookups.
        var l = new BattleFieldSetting();

        int fieldNumber = timeTableFieldNumber[timeTableNumber];

        l.id = timeTableNumber;

        if (timeTableFlag0.ContainsKey(timeTableNumber))
        {
            l.timeTableFlag0 = timeTableFlag0[timeTableNumber];
        }
        else
        {
            l.timeTableFlag0 = 0;
        }

        if (timeTableFlag1.ContainsKey(timeTableNumber))
        {
            l.timeTableFlag1 = timeTableFlag1[timeTableNumber];
        }
        else
        {
            l.timeTableFlag1 = 0;
        }

        l.fieldLastBossImageFileName = fieldLastBossImageFileName[timeTableNumber];
        l.fieldStageBossImageFileName = fieldStageBossImageFileName[timeTableNumber];
        l.fieldStageEnemyImageFileName = fieldStageEnemyImageFileName[timeTableNumber];

        l.timeTableWinTeamGetFlag = timeTableWinTeamGetFlag[timeTableNumber];
        l.timeTablePosition = timeTablePosition[timeTableNumber];
        l.timeTableStartUnixTime = timeTableStartUnixTime[timeTableNumber];
        l.timeTableEndUnixTime = timeTableEndUnixTime[timeTableNumber];
        // Prize flag and medal tables are keyed by the integer form of each "PF" or "PM" key in
        // the detail response.
        l.timeTablePrizeFlag = timeTablePrizeFlag[timeTableNumber];
        l.timeTablePrizeMedal = timeTablePrizeMedal[timeTableNumber];

        if (timeTableTop3Name.ContainsKey(timeTableNumber))
        {
            l.timeTableTop3Rank = timeTableTop3Rank[timeTableNumber];
            l.timeTableTop3Name = timeTableTop3Name[timeTableNumber];
            l.timeTableTop3Team = timeTableTop3Team[timeTableNumber];
        }

        l.fieldStageName = fieldStageName[timeTableNumber];
        l.fieldStageStrength = string.Empty;
        // Body, background and BGM are keyed by time table number and exist only after a detail
        // request for this id.
        l.fieldStageBody = fieldStageBody[timeTableNumber];
        l.fieldStageBackGroundImage = fieldStageBackGroundImage[timeTableNumber];
        l.fieldStageBGM = fieldStageBGM[timeTableNumber];

        l.fieldStageEnemyCount = fieldStageEnemyCount[fieldNumber];
        l.fieldStageTotalEnemyCount = fieldStageTotalEnemyCount[fieldNumber];
        l.fieldStageIsBoss = fieldStageIsBoss[fieldNumber];
        l.fieldStageBaseHp = fieldStageBaseHp[fieldNumber];
        l.fieldStageUpHp = fieldStageUpHp[fieldNumber];
        l.fieldStageTotalItem = fieldStageTotalItem[fieldNumber];
        l.fieldStageTotalFlag = fieldStageTotalFlag[fieldNumber];
        l.fieldStageTotalMedal = fieldStageTotalMedal[fieldNumber];

        return l;
    }

    /// <summary>
    /// レイドボス設定
    /// </summary>
    /// <param name="successAction"></param>
    public static void DownLoadRaidBoss2Setting(System.Action successAction)
    {
        //通信済みならAPI呼ばなくていい
        if (isDownLoadedRaidBoss2Setting)
        {
            // The cached path runs the callback at once. It shows no connecting view and leaves
            // the existing server-error retry action in place.
            successAction();
            return;
        }

        //サーバーエラー時に実行する処理
        GlobalLayoutController.serverErrorRetryAction = () =>
        {
            // Runs the whole method again with the same callback. Because the downloaded flag
            // stays false after any failure, the retry sends a fresh request.
            DownLoadRaidBoss2Setting(successAction);
        };

        // This connecting view is hidden only after a fully parsed response. On any failure
        // HideConnecting is skipped and the server-error view is shown.
        GlobalLayoutController.ViewConnecting();

        var urlPath = "app_api/raidboss2/setting.php";

		// The request body is a one-field JSON object built as text from the stored server user
		// id.
		var sendData = "{\"user_id\":\"" + UserData.serverUserId + "\"}";

        var key1 = "SETTING_KEY_1";
        var key2 = "SETTING_KEY_2";
        var key3 = "SETTING_KEY_3";
        var key4 = "SETTING_KEY_4";

        // These retry and timeout values are passed to the request helper; how they are applied is
        // decided there.
        var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
				// Every numeric value arrives as a JSON string and is cast to string before
				// parsing. A value sent as a bare number throws InvalidCastException and ends in
				// the catch below.
				var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;
                currentRaidBossId = int.Parse((string)jsonObj["bossId"]);
                currentRaidBossStartTime = int.Parse((string)jsonObj["startTime"]);
                currentRaidBossEndTime = int.Parse((string)jsonObj["endTime"]);
                selfTeamId = int.Parse((string)jsonObj["selfTeamId"]);

                // Only the keys "1", "2" and "3" are read. Extra stages are ignored, and a missing
                // key throws KeyNotFoundException.
                var marchStageName = jsonObj["MSName"] as Dictionary<string, object>;
                RaidBoss2.marchStageName = new Dictionary<int, string>();
                RaidBoss2.marchStageName[1] = (string)marchStageName["1"];
                RaidBoss2.marchStageName[2] = (string)marchStageName["2"];
                RaidBoss2.marchStageName[3] = (string)marchStageName["3"];

                var marchStageBackGroundImage = jsonObj["MSBGI"] as Dictionary<string, object>;
                RaidBoss2.marchStageBackGroundImage = new Dictionary<int, string>();
                RaidBoss2.marchStageBackGroundImage[1] = (string)marchStageBackGroundImage["1"];
                RaidBoss2.marchStageBackGroundImage[2] = (string)marchStageBackGroundImage["2"];
                RaidBoss2.marchStageBackGroundImage[3] = (string)marchStageBackGroundImage["3"];

                var marchStageBGM = jsonObj["MSBGM"] as Dictionary<string, object>;
                RaidBoss2.marchStageBGM = new Dictionary<int, string>();
                RaidBoss2.marchStageBGM[1] = (string)marchStageBGM["1"];
                RaidBoss2.marchStageBGM[2] = (string)marchStageBGM["2"];
                RaidBoss2.marchStageBGM[3] = (string)marchStageBGM["3"];

                var marchStageEnemyCount = jsonObj["MSEC"] as Dictionary<string, object>;
                RaidBoss2.marchStageEnemyCount = new Dictionary<int, List<int>>();
                RaidBoss2.marchStageTotalEnemyCount = new Dictionary<int, int>();

                // Each stage's counts are stored in order and also summed. For example,
                // ["3","4","5"] gives the list [3,4,5] and a total of 12.
                for (var i = 1; i <= 3; i++)
                {
                    var marchStageEnemyCountArr = marchStageEnemyCount[""+ i] as List<object>;
                    RaidBoss2.marchStageEnemyCount[i] = new List<int>();
                    RaidBoss2.marchStageTotalEnemyCount[i] = 0;

                    foreach (var v in marchStageEnemyCountArr)
                    {
                        RaidBoss2.marchStageEnemyCount[i].Add(int.Parse((string)v));
                        RaidBoss2.marchStageTotalEnemyCount[i] += int.Parse((string)v);
                    }
                }

                var marchStageIsBoss = jsonObj["MSIB"] as Dictionary<string, object>;
				RaidBoss2.marchStageIsBoss = new Dictionary<int, List<bool>>();

				for (var i = 1; i <= 3; i++)
				{
					var marchStageIsBossArr = marchStageIsBoss["" + i] as List<object>;
					RaidBoss2.marchStageIsBoss[i] = new List<bool>();

					foreach (var v in marchStageIsBossArr)
					{
						// Only the exact string "1" marks a boss; any other string gives false.
						RaidBoss2.marchStageIsBoss[i].Add((string)v == "1");
					}
				}

				var marchStageBaseHp = jsonObj["MSBHP"] as Dictionary<string, object>;
				RaidBoss2.marchStageBaseHp = new Dictionary<int, List<long>>();

				for (var i = 1; i <= 3; i++)
				{
					var marchStageBaseHpArr = marchStageBaseHp["" + i] as List<object>;
					RaidBoss2.marchStageBaseHp[i] = new List<long>();

					foreach (var v in marchStageBaseHpArr)
					{
						// Base HP goes through long.Parse, so decimal text such as "100.5" throws
						// here. Compare the field parser's UHP handling, which accepts decimals.
						RaidBoss2.marchStageBaseHp[i].Add(long.Parse((string)v));
					}
				}

				var marchStageUpHp = jsonObj["MSUHP"] as Dictionary<string, object>;
				RaidBoss2.marchStageUpHp = new Dictionary<int, List<long>>();

				for (var i = 1; i <= 3; i++)
				{
					var marchStageUpHpArr = marchStageUpHp["" + i] as List<object>;
					RaidBoss2.marchStageUpHp[i] = new List<long>();

					foreach (var v in marchStageUpHpArr)
					{
						RaidBoss2.marchStageUpHp[i].Add(long.Parse((string)v));
					}
				}

				var marchStageTotalItem = jsonObj["MSTI"] as Dictionary<string, object>;
				RaidBoss2.marchStageTotalItem = new Dictionary<int, List<float>>();

				for (var i = 1; i <= 3; i++)
				{
					var marchStageTotalItemArr = marchStageTotalItem["" + i] as List<object>;
					RaidBoss2.marchStageTotalItem[i] = new List<float>();

					foreach (var v in marchStageTotalItemArr)
					{
						RaidBoss2.marchStageTotalItem[i].Add(float.Parse((string)v));
					}
				}

				var marchStageTotalFlag = jsonObj["MSTF"] as Dictionary<string, object>;
				RaidBoss2.marchStageTotalFlag = new Dictionary<int, List<float>>();

				for (var i = 1; i <= 3; i++)
				{
					var marchStageTotalFlagArr = marchStageTotalFlag["" + i] as List<object>;
					RaidBoss2.marchStageTotalFlag[i] = new List<float>();

					foreach (var v in marchStageTotalFlagArr)
					{
						RaidBoss2.marchStageTotalFlag[i].Add(float.Parse((string)v));
					}
				}

				var marchStageTotalMedal = jsonObj["MSTM"] as Dictionary<string, object>;
				RaidBoss2.marchStageTotalMedal = new Dictionary<int, List<float>>();

                for (var i = 1; i <= 3; i++)
				{
					var marchStageTotalMedalArr = marchStageTotalMedal["" + i] as List<object>;
					RaidBoss2.marchStageTotalMedal[i] = new List<float>();

					foreach (var v in marchStageTotalMedalArr)
					{
						RaidBoss2.marchStageTotalMedal[i].Add(float.Parse((string)v));
					}
				}

                var marchStageEnemyImageFileName = jsonObj["MSEIFN"] as Dictionary<string, object>;
                RaidBoss2.marchStageEnemyImageFileName = new Dictionary<int, List<List<string>>>();

                for (var i = 1; i <= 3; i++)
                {
                    var marchStageEnemyImageFileNameArr = marchStageEnemyImageFileName["" + i] as List<object>;
                    RaidBoss2.marchStageEnemyImageFileName[i] = new List<List<string>>();
                    // Tracks the index of the inner list just added, so each name lands in the
                    // list of its own position. For example, [["a","b"],["c"]] gives index 0 the
                    // names a and b and index 1 the name c.
                    var other = 0;

                    foreach (var v in marchStageEnemyImageFileNameArr)
                    {
                        var enemys = v as List<object>;
                        RaidBoss2.marchStageEnemyImageFileName[i].Add(new List<string>());

                        foreach (var v2 in enemys)
                        {
                            RaidBoss2.marchStageEnemyImageFileName[i][other].Add((string)v2);
                        }

                        other++;
                    }
                }

                // Every field dictionary is replaced with a new empty one before parsing.
                // fieldStageName is created here but filled from the "TT" block further down.
                fieldStageName = new Dictionary<int, string>();
                fieldStageStrength = new Dictionary<int, string>();
				fieldStageEnemyCount = new Dictionary<int, List<int>>();
				fieldStageTotalEnemyCount = new Dictionary<int, int>();
				fieldStageIsBoss = new Dictionary<int, List<bool>>();
				fieldStageBaseHp = new Dictionary<int, List<long>>();
				fieldStageUpHp = new Dictionary<int, List<long>>();
				fieldStageTotalItem = new Dictionary<int, List<float>>();
				fieldStageTotalFlag = new Dictionary<int, List<float>>();
				fieldStageTotalMedal = new Dictionary<int, List<float>>();

				var battleField = jsonObj["BF"] as Dictionary<string, object>;

				// Each "BF" key must parse as an int, and each entry must hold all seven lists EC,
				// IB, BHP, UHP, TI, TF and TM, or a KeyNotFoundException ends the parse.
				foreach (KeyValuePair<string, object> pair in battleField)
				{
					int num = int.Parse(pair.Key);
					var settingData = pair.Value as Dictionary<string, object>;

					fieldStageStrength[num] = string.Empty;

					var auEnemyCount = settingData["EC"] as List<object>;
					fieldStageEnemyCount[num] = new List<int>();
					fieldStageTotalEnemyCount[num] = 0;

					foreach (var v in auEnemyCount)
					{
						fieldStageEnemyCount[num].Add(int.Parse((string)v));
						// The total enemy count per field is the sum of the EC list. IsLastBoss
						// and GetLastBossLevel compare against this sum.
						fieldStageTotalEnemyCount[num] += int.Parse((string)v);
					}

					var auIsBoss = settingData["IB"] as List<object>;
					fieldStageIsBoss[num] = new List<bool>();

					foreach (var v in auIsBoss)
					{
						fieldStageIsBoss[num].Add((string)v == "1");
					}

					var auBaseHp = settingData["BHP"] as List<object>;
					fieldStageBaseHp[num] = new List<long>();

					foreach (var v in auBaseHp)
					{
						fieldStageBaseHp[num].Add(long.Parse((string)v));
					}

					var auUpHp = settingData["UHP"] as List<object>;
					fieldStageUpHp[num] = new List<long>();

					foreach (var v in auUpHp)
					{
						// Parses as a double and then casts to long, which truncates toward zero:
						// "12.7" becomes 12 and "-3.9" becomes -3.
						fieldStageUpHp[num].Add((long)double.Parse((string)v));
					}

					var auTotalItem = settingData["TI"] as List<object>;
					fieldStageTotalItem[num] = new List<float>();

					foreach (var v in auTotalItem)
					{
						fieldStageTotalItem[num].Add(float.Parse((string)v));
					}

					var auTotalFlag = settingData["TF"] as List<object>;
					fieldStageTotalFlag[num] = new List<float>();

					foreach (var v in auTotalFlag)
					{
						fieldStageTotalFlag[num].Add(float.Parse((string)v));
					}

					var auTotalMedal = settingData["TM"] as List<object>;
					fieldStageTotalMedal[num] = new List<float>();

					foreach (var v in auTotalMedal)
					{
						fieldStageTotalMedal[num].Add(float.Parse((string)v));
					}
				}

				// These time table dictionaries start empty. The prize, image, body, background
				// and BGM dictionaries are filled only later by DownLoadTimeTableDetail, so any
				// detail fetched earlier is discarded by a setting load.
				timeTableFieldNumber = new Dictionary<int, int>();
                timeTableWinTeamGetFlag = new Dictionary<int, long>();
                timeTablePosition = new Dictionary<int, int>();
                timeTableStartUnixTime = new Dictionary<int, int>();
                timeTableEndUnixTime = new Dictionary<int, int>();
                timeTablePrizeFlag = new Dictionary<int, Dictionary<int, int>>();
                timeTablePrizeMedal = new Dictionary<int, Dictionary<int, int>>();
                fieldLastBossImageFileName = new Dictionary<int, string>();
                fieldStageBossImageFileName = new Dictionary<int, List<string>>();
				fieldStageEnemyImageFileName = new Dictionary<int, List<string>>();
                fieldStageBGM = new Dictionary<int, string>();
                fieldStageBody = new Dictionary<int, string>();
                fieldStageBackGroundImage = new Dictionary<int, string>();

				var bossData = jsonObj["TT"] as Dictionary<string, object>;

				foreach (KeyValuePair<string, object> pair in bossData)
				{
					int num = int.Parse(pair.Key);
					var settingData = pair.Value as Dictionary<string, object>;

                    fieldStageName[num] = (string)settingData["NM"];
                    // The field number links this time table to an entry parsed from "BF". The
                    // setting code does not check that the entry exists; a missing one surfaces
                    // later as a KeyNotFoundException in the Get methods.
                    timeTableFieldNumber[num] = int.Parse(settingData["BFS"] as string);
                    timeTableWinTeamGetFlag[num] = int.Parse(settingData["TGF"] as string);
                    timeTablePosition[num] = int.Parse(settingData["PN"] as string);
                    // The start time is the boss start plus the ST offset.
                    timeTableStartUnixTime[num] = currentRaidBossStartTime + int.Parse(settingData["ST"] as string);
                    var endUnixTime = int.Parse(settingData["ET"] as string);
                    // The end time is moved 30 seconds earlier. With a boss start of 1000 and ET
                    // 3600, the stored end is 1000 + 3570 = 4570.
                    endUnixTime -= 30;
                    timeTableEndUnixTime[num] = currentRaidBossStartTime + endUnixTime; //30sec
				}

				// The ranking prize keys must parse as ints. Each prize needs "type" and "value".
				var rewardData = jsonObj["RP"] as Dictionary<string, object>;
                currentRankingPrize = new Dictionary<int, List<Prize.PrizeSettingBase>>();

                foreach (KeyValuePair<string, object> pair in rewardData)
				{
					int num = int.Parse(pair.Key);
                    currentRankingPrize[num] = new List<Prize.PrizeSettingBase>();
                    var list = (List<object>)pair.Value;

                    foreach (var v in list)
                    {
						var dic = v as Dictionary<string, object>;
						currentRankingPrize[num].Add(new Prize.PrizeSettingBase
						{
							type = (string)dic["type"],
							value = (string)dic["value"],
						});
					}
				}

				// The team win prizes form a plain list. value2 is not read here, so these prizes
				// keep the class's default for it.
				var teamRewardData = jsonObj["WP"] as List<object>;
                currentWinPrize = new List<Prize.PrizeSettingBase>();
				foreach (var v in teamRewardData)
				{
					var dic = v as Dictionary<string, object>;
					currentWinPrize.Add(new Prize.PrizeSettingBase
					{
						type = (string)dic["type"],
						value = (string)dic["value"],
					});
				}
			}
			catch (System.Exception e)
			{
				// On any exception, fields assigned before the failing value keep their new
				// contents, the downloaded flag stays false, and neither HideConnecting nor the
				// callback runs.
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
                return;
			}

			// The flag is set before the callback, so if the callback calls this method again it
			// takes the cached path.
			GlobalLayoutController.HideConnecting();
			isDownLoadedRaidBoss2Setting = true;
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			// Used when the request helper reports a failed request. The retry action stored above
			// can start the request again.
			GlobalLayoutController.ViewServerError();
		};

		// The helper is given the route, body, keys, retry count and timeout, and calls exactly
		// one of the two actions built above.
		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    /// <summary>
    /// 通常時更新用通信
    /// </summary>
    /// <param name="successAction"></param>
    public static void DownLoadSituation(System.Action successAction)
    {
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
            // Unlike the setting download there is no cache here, so every call, including a
            // retry, sends a request.
            DownLoadSituation(successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/situation.php";

		var sendData = "{\"user_id\":\"" + UserData.serverUserId + "\"}";

		var key1 = "SITUATION_KEY_1";
		var key2 = "SITUATION_KEY_2";
		var key3 = "SITUATION_KEY_3";
		var key4 = "SITUATION_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
                var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;
                // A situation response can move the current boss id without reloading the setting
                // data.
                currentRaidBossId = int.Parse((string)jsonObj["bossId"]);

                globalFlagTeam0 = long.Parse((string)jsonObj["globalFlagTeam0"]);
                globalFlagTeam1 = long.Parse((string)jsonObj["globalFlagTeam1"]);
                selfFlag = (long)int.Parse((string)jsonObj["selfFlag"]);

                // Flag and top-three dictionaries are rebuilt on every response. A time table
                // missing from this response therefore reads as flag 0 and has no top three in
                // GetBattleFieldSetting.
                timeTableFlag0 = new Dictionary<int, long>();
                timeTableFlag1 = new Dictionary<int, long>();
                timeTableTop3Rank = new Dictionary<int, Dictionary<int, int>>();
                timeTableTop3Name = new Dictionary<int, Dictionary<int, string>>();
                timeTableTop3Team = new Dictionary<int, Dictionary<int, int>>();

                var campaignTable = jsonObj["TT"] as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in campaignTable)
                {
                    int num = int.Parse(pair.Key);
                    var auCampaignData = pair.Value as Dictionary<string, object>;

                    // Each "TT" entry must contain both "F0" and "F1" as string-encoded integers.
                    timeTableFlag0[num] = long.Parse((string)auCampaignData["F0"]);
                    timeTableFlag1[num] = long.Parse((string)auCampaignData["F1"]);
                }

                var timeTableRankData = jsonObj["TR"] as Dictionary<string, object>;

                // "TR" is optional. When it is missing or is not an object, the `as` cast yields
                // null and every time table is left without a top three.
                if (timeTableRankData != null)
                {
                    foreach (KeyValuePair<string, object> pair in timeTableRankData)
                    {
						var timeTableId = int.Parse(pair.Key);
						var ranks = pair.Value as List<object>;

						timeTableTop3Name[timeTableId] = new Dictionary<int, string>();
                        timeTableTop3Rank[timeTableId] = new Dictionary<int, int>();
						timeTableTop3Team[timeTableId] = new Dictionary<int, int>();

						// Ranks are numbered from 1 in list order: the first entry is stored under
						// 1, the second under 2, and so on.
						int gg = 0;
						foreach (var auCampaignDataTt in ranks)
						{
							gg++;
							var rankData = auCampaignDataTt as Dictionary<string, object>;
							timeTableTop3Name[timeTableId][gg] = (string)rankData["N"];
							timeTableTop3Rank[timeTableId][gg] = int.Parse((string)rankData["R"]);
							timeTableTop3Team[timeTableId][gg] = int.Parse((string)rankData["T"]);
                        }
                    }
                }

                // playLog starts empty on every response, so an earlier log is never merged with a
                // new one.
                playLog = new Dictionary<int, int>();
                var playLogData = jsonObj["playLog"] as Dictionary<string, object>;

                if (playLogData != null)
                {
                    foreach (KeyValuePair<string, object> pair in playLogData)
                    {
                        int num = int.Parse(pair.Key);
                        playLog[num] = int.Parse((string)pair.Value);
                    }
                }

                rankLog = new Dictionary<int, int>();
                var rankLogData = jsonObj["rankLog"] as Dictionary<string, object>;

                if (rankLogData != null)
                {
                    foreach (KeyValuePair<string, object> pair in rankLogData)
                    {
                        int num = int.Parse(pair.Key);
                        rankLog[num] = int.Parse((string)pair.Value);
                    }
                }

                dailyRankingList = new List<RankingDataBase>();
                // Read under the key "dialyRanking". When the key is missing the list stays empty.
                // Entries here get no nextGap.
                var ranks2 = jsonObj["dialyRanking"] as List<object>;

                if (ranks2 != null)
                {
                    foreach (var g in ranks2)
                    {
                        var rankData = g as Dictionary<string, object>;
                        dailyRankingList.Add(new RankingDataBase
                        {
                            rank = int.Parse((string)rankData["R"]),
                            userId = (string)rankData["U"],
                            name = (string)rankData["N"],
                            point = int.Parse((string)rankData["P"]),
                            team = int.Parse((string)rankData["T"]),
                        });
                    }
                }

                // チャンピオンリスト
                if (jsonObj.ContainsKey("campionList"))
                {
                    // The champion list is replaced only when the key is present. If the key is
                    // missing, the list from an earlier response stays.
                    SetChampionList(jsonObj["campionList"]);
                }
            }
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			// Unlike the setting download, no flag is set, so later calls fetch the situation
			// again.
			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
	}

    /// <summary>
    /// 細かい時間割情報
    /// </summary>
    /// <param name="timeTableId"></param>
    /// <param name="successAction"></param>
    public static void DownLoadTimeTableDetail(int timeTableId, int bossIdIndex, System.Action successAction)
    {
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
			// The retry reuses the same time table id, boss index and callback.
			DownLoadTimeTableDetail(timeTableId, bossIdIndex, successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/time_table_detail.php";

		// The body carries the boss index and time table id but no user id.
		var sendData = "{\"bossIdIndex\":\"" + bossIdIndex + "\",\"timeTableId\":\"" + timeTableId + "\"}";

		var key1 = "DETAIL_KEY_1";
		var key2 = "DETAIL_KEY_2";
		var key3 = "DETAIL_KEY_3";
		var key4 = "DETAIL_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
				var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;
                // Writes into dictionaries created by DownLoadRaidBoss2Setting. Before that load
                // they are null, the write throws NullReferenceException, and the catch shows the
                // server-error view.
                fieldStageName[timeTableId] = (string)jsonObj["NM"];
                fieldStageBody[timeTableId] = (string)jsonObj["BD"];
                fieldStageBackGroundImage[timeTableId] = (string)jsonObj["BGI"];
                fieldStageBGM[timeTableId] = (string)jsonObj["BGM"];
                fieldLastBossImageFileName[timeTableId] = (string)jsonObj["LBSI"];
                timeTableFieldNumber[timeTableId] = int.Parse((string)jsonObj["BFS"]);
                // These values replace the ones the setting's "TT" block stored for this time
                // table.
                timeTableWinTeamGetFlag[timeTableId] = long.Parse((string)jsonObj["TGF"]);
                timeTablePosition[timeTableId] = int.Parse((string)jsonObj["PN"]);
                // Same offset rule as the setting load: start = boss start + ST, end = boss start
                // + ET - 30.
                timeTableStartUnixTime[timeTableId] = currentRaidBossStartTime + int.Parse((string)jsonObj["ST"]);
                var endUnixTime = int.Parse((string)jsonObj["ET"]);
                endUnixTime -= 30;
                timeTableEndUnixTime[timeTableId] = currentRaidBossStartTime + endUnixTime; //30sec
                var auTimeTablePrizeFlag = jsonObj["PF"] as Dictionary<string, object>;
                timeTablePrizeFlag[timeTableId] = new Dictionary<int, int>();

				// A "PF" entry of {"1":"500"} stores 500 under key 1. Each key must be numeric
				// text.
				foreach (KeyValuePair<string, object> pair2 in auTimeTablePrizeFlag)
				{
					timeTablePrizeFlag[timeTableId][int.Parse(pair2.Key)] = int.Parse((string)pair2.Value);
				}

                var auTimeTablePrizeMedal = jsonObj["PM"] as Dictionary<string, object>;
                timeTablePrizeMedal[timeTableId] = new Dictionary<int, int>();

				foreach (KeyValuePair<string, object> pair2 in auTimeTablePrizeMedal)
				{
					timeTablePrizeMedal[timeTableId][int.Parse(pair2.Key)] = int.Parse((string)pair2.Value);
				}

				// The boss and enemy image lists are flat lists of names, unlike the nested
				// per-position lists used for the march stages.
				var auStageBossImageFileName = jsonObj["BSI"] as List<object>;
				fieldStageBossImageFileName[timeTableId] = new List<string>();

				foreach (var v in auStageBossImageFileName)
				{
					fieldStageBossImageFileName[timeTableId].Add((string)v);
				}

				var auEnemyImageFileName = jsonObj["EMI"] as List<object>;
				fieldStageEnemyImageFileName[timeTableId] = new List<string>();

				foreach (var v in auEnemyImageFileName)
				{
					fieldStageEnemyImageFileName[timeTableId].Add((string)v);
				}
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
	}

    public static void SendResult(int timeTableId, int getFlagCount, int deadCount, System.Action successAction)
    {
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
            // The retry sends the same result again with the same time table, flag count and death
            // count.
            SendResult(timeTableId, getFlagCount, deadCount, successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/attack_result.php";

		// The attack id comes from the RaidBoss class, so it must have been set there before this
		// call.
		var sendData = "{\"user_id\":\"" + UserData.serverUserId + "\"" +
            ",\"attack_id\":\"" + RaidBoss.attackId + "\"" +
            ",\"time_table_id\":\"" + timeTableId + "\"" +
            ",\"get_point\":\"" + getFlagCount + "\"" +
            ",\"dead_count\":\"" + deadCount + "\"}";

		var key1 = "RESULT_KEY_1";
        var key2 = "RESULT_KEY_2";
        var key3 = "RESULT_KEY_3";
        var key4 = "RESULT_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			// The response is not parsed as JSON. Only the exact text "2" counts as failure; any
			// other text, empty text included, runs the callback. No state in this class changes.
			if (res == "2")
			{
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    /// <summary>
    /// カレントのボスの時間割/開始日時
    /// </summary>
    /// <param name="bossIdIndex"></param>
    /// <param name="successAction"></param>
    public static void DownLoadTimeTableList(int bossIdIndex, System.Action successAction)
    {
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
			// The retry requests the same boss index with the same callback.
			DownLoadTimeTableList(bossIdIndex, successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/time_table_list.php";

		var sendData = "{\"boss_index\":\"" + bossIdIndex + "\"}";

		var key1 = "LIST_KEY_1";
		var key2 = "LIST_KEY_2";
		var key3 = "LIST_KEY_3";
		var key4 = "LIST_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
                var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;
                // The list start time is kept separately, so this request does not change the
                // times used by the setting data.
                timeTableListStartTime = int.Parse((string)jsonObj["startTime"]);
                timeTableListData = new Dictionary<int, BattleFieldSetting>();
                var dataList = jsonObj["TT"] as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in dataList)
                {
                    int timeTableNumber = int.Parse(pair.Key);
                    var settingData = pair.Value as Dictionary<string, object>;

					// A new record is created for each time table, and the whole dictionary is
					// replaced, so time tables missing from this response disappear.
					timeTableListData[timeTableNumber] = new BattleFieldSetting();
					timeTableListData[timeTableNumber].id = timeTableNumber;
					timeTableListData[timeTableNumber].fieldStageName = (string)settingData["NM"];

					// No 30-second trim here: with a list start of 1000 and ET 3600 the end is
					// 4600, while the setting load would store 4570 for the same offsets.
					timeTableListData[timeTableNumber].timeTableStartUnixTime = timeTableListStartTime + int.Parse((string)settingData["ST"]);
					timeTableListData[timeTableNumber].timeTableEndUnixTime = timeTableListStartTime + int.Parse((string)settingData["ET"]);

					var flag = settingData["Flag"] as List<object>;
                    // "Flag" must be a list of at least two string values; with fewer, the index
                    // throws ArgumentOutOfRangeException and the parse fails.
                    timeTableListData[timeTableNumber].timeTableFlag0 = long.Parse((string)flag[0]);
                    timeTableListData[timeTableNumber].timeTableFlag1 = long.Parse((string)flag[1]);

					// The four top-three dictionaries are always created, so they are empty rather
					// than null when "Top3" is missing.
					timeTableListData[timeTableNumber].timeTableTop3UserId = new Dictionary<int, string>();
					timeTableListData[timeTableNumber].timeTableTop3Rank = new Dictionary<int, int>();
					timeTableListData[timeTableNumber].timeTableTop3Name = new Dictionary<int, string>();
					timeTableListData[timeTableNumber].timeTableTop3Team = new Dictionary<int, int>();

					var top3UserIds = settingData["Top3"] as List<object>;
                    if (top3UserIds != null)
                    {
						// Entries are numbered from 1 in list order.
						int num = 0;
						foreach (var top3UserId in top3UserIds)
						{
							num++;
							var top3UserIdTt = top3UserId as Dictionary<string, object>;
                            // An entry without "U" gets an empty user id, but "R", "N" and "T" are
                            // required.
                            if (top3UserIdTt.ContainsKey("U"))
                            {
								timeTableListData[timeTableNumber].timeTableTop3UserId[num] = (string)top3UserIdTt["U"];
							}
							else
							{
								timeTableListData[timeTableNumber].timeTableTop3UserId[num] = string.Empty;
							}
							timeTableListData[timeTableNumber].timeTableTop3Rank[num] = int.Parse((string)top3UserIdTt["R"]);
							timeTableListData[timeTableNumber].timeTableTop3Name[num] = (string)top3UserIdTt["N"];
							timeTableListData[timeTableNumber].timeTableTop3Team[num] = int.Parse((string)top3UserIdTt["T"]);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    /// <summary>
    /// isBoosChangeが真でくるかどうかは、呼ぶからわからんけど
    /// </summary>
    /// <param name="successAction"></param>
    public static void ChangeBossCheck(System.Action successAction)
	{
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
			ChangeBossCheck(successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/new_encount.php";

		var sendData = "{\"user_id\":\"" + UserData.serverUserId + "\"}";

		var key1 = "ENCOUNT_KEY_1";
		var key2 = "ENCOUNT_KEY_2";
		var key3 = "ENCOUNT_KEY_3";
		var key4 = "ENCOUNT_KEY_4";

		// No retries, unlike the other requests, which pass 2. A failure goes straight to the
		// server-error view.
		var retryCount = 0;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
                var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;
                // The new boss id is applied and saved through UserData before "isChanged" is
                // checked, so it is stored even when the boss did not change.
                currentRaidBossId = int.Parse((string)jsonObj["newBossId"]);

                UserData.RaidBoss2_SetPlayingBossId(currentRaidBossId);

                if ((string)jsonObj["isChanged"] == "1")
                {
                    // The team is replaced only when a change is reported.
                    selfTeamId = int.Parse((string)jsonObj["newTeam"]);
                    RaidBoss.isBoosChange = true;

                    if ((string)jsonObj["isPrize"] == "1")
                    {
						isPrizeByBossChange = true;
                        // beforTeam, isTeamWin and getRankingPrizeRank are written to RaidBoss
                        // only when "isPrize" is "1".
                        RaidBoss.beforSelfTeamId = int.Parse((string)jsonObj["beforTeam"]);
                        RaidBoss.isTeamWin = (string)jsonObj["isTeamWin"] == "1";
                        RaidBoss.getRankingPrizeRank = int.Parse((string)jsonObj["getRankingPrizeRank"]);

                        var prizeList = jsonObj["getWinPrize"] as List<object>;
                        RaidBoss.getWinPrize = new List<Prize.PrizeSettingBase>();

                        foreach (var v in prizeList)
                        {
							var dic = v as Dictionary<string, object>;
							// value2 is optional in each prize object and falls back to an empty
							// string. type and value are required.
							RaidBoss.getWinPrize.Add(new Prize.PrizeSettingBase
							{
								type = (string)dic["type"],
								value = (string)dic["value"],
								value2 = dic.ContainsKey("value2")
									? (string)dic["value2"]
									: string.Empty
							});
						}

                        var prizeList2 = jsonObj["getRankingPrize"] as List<object>;
                        RaidBoss.getRankingPrize = new List<Prize.PrizeSettingBase>();

                        foreach (var v in prizeList2)
						{
							var dic = v as Dictionary<string, object>;
							RaidBoss.getRankingPrize.Add(new Prize.PrizeSettingBase
							{
								type = (string)dic["type"],
								value = (string)dic["value"],
								value2 = dic.ContainsKey("value2")
									? (string)dic["value2"]
									: string.Empty
							});
						}
					}
                    else
                    {
						// A boss change without prizes clears the prize flag, so an old prize
						// result is not shown again.
						isPrizeByBossChange = false;
					}
				}
				else
				{
					// isPrizeByBossChange is not touched on this path and keeps its previous
					// value.
					RaidBoss.isBoosChange = false;
				}
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();

			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    public static void DownLoadRankingList(int timeTableId, int rankingIndex, System.Action successAction)
    {
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
            DownLoadRankingList(timeTableId, rankingIndex, successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/ranking_list.php";

        // onlySelfRank is always sent as "0", which asks for the full ranking.
        var sendData = "{\"user_id\":\"" + UserData.serverUserId + "\"" +
            ",\"timeTableId\":\"" + timeTableId + "\"" +
            ",\"rankingIndex\":\"" + rankingIndex + "\"" +
            ",\"onlySelfRank\":\"0\"}";

		var key1 = "RANKING_KEY_1";
		var key2 = "RANKING_KEY_2";
		var key3 = "RANKING_KEY_3";
		var key4 = "RANKING_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			try
			{
                var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;

                // New objects are assigned before parsing, so a failure part-way leaves these
                // fields holding partly filled data.
                rankingSelfData = new RankingDataBase();
                rankingList = new List<RankingDataBase>();

                var selfRankData = jsonObj["selfRank"] as Dictionary<string, object>;
                // "selfRank" is required; without it the lookup on null throws and the
                // server-error view is shown.
                rankingSelfData.rank = int.Parse((string)selfRankData["R"]);
                // The user's name comes from local user data rather than from the response, and
                // the user's own userId is never set.
                rankingSelfData.name = UserData.GetUserName();
                rankingSelfData.point = int.Parse((string)selfRankData["P"]);
                rankingSelfData.nextGap = int.Parse((string)selfRankData["G"]);
                rankingSelfData.team = int.Parse((string)selfRankData["T"]);

                var rankingDetail = jsonObj["rankingDetail"] as Dictionary<string, object>;
                rankingEndTime = int.Parse((string)rankingDetail["endTime"]);

                // When "winTeam" is missing, rankingWinTeam keeps its earlier value rather than
                // being reset.
                if (rankingDetail.ContainsKey("winTeam"))
                {
                    //ランキング確定が済んでいる場合、勝敗の情報を取得
                    rankingWinTeam = int.Parse((string)rankingDetail["winTeam"]);
                }

				// The ranking object's keys are ignored. Entries are added in the order the parsed
				// dictionary enumerates them, and each entry's rank comes from its own "R" value,
				// not from its position.
				var rankData = jsonObj["ranking"] as Dictionary<string, object>;
                if (rankData != null)
                {
                    foreach (KeyValuePair<string, object> pair in rankData)
                    {
						var auRankingData = pair.Value as Dictionary<string, object>;
						rankingList.Add(new RankingDataBase
						{
							rank = int.Parse((string)auRankingData["R"]),
							userId = (string)auRankingData["U"],
							name = (string)auRankingData["N"],
							point = int.Parse((string)auRankingData["P"]),
							team = int.Parse((string)auRankingData["T"]),
						});
					}
				}
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    public static void DownLoadTop1List(System.Action successAction)
	{
		//サーバーエラー時に実行する処理
		GlobalLayoutController.serverErrorRetryAction = () =>
		{
            DownLoadTop1List(successAction);
		};

		GlobalLayoutController.ViewConnecting();

		var urlPath = "app_api/raidboss2/top1_list.php";

		// Sends the current boss id as it stands after the last request that set it.
		var sendData = "{\"bossId\":\"" + currentRaidBossId + "\"}";

		var key1 = "TOP1_KEY_1";
		var key2 = "TOP1_KEY_2";
		var key3 = "TOP1_KEY_3";
		var key4 = "TOP1_KEY_4";

		var retryCount = 2;
		var timeOutSecond = 5f;

		System.Action<string> apiSuccessAction = (string res) =>
		{
			// The dictionary is emptied before the response is checked, so a "null" response or a
			// parse failure leaves no entries from an earlier call.
			timeTableRanking1Data = new Dictionary<int, TimeTableRanking1DataBase>();

			// The literal text "null" means no top-one data. It counts as success and leaves the
			// dictionary empty.
			if (res == "null") {
				GlobalLayoutController.HideConnecting();
				successAction();
				return;
			}

			try
			{
                var jsonObj = Json.Deserialize(res) as Dictionary<string, object>;

                // Each top-level key must be numeric text for a time table number, and each value
                // needs "i", "n" and "l".
                foreach (KeyValuePair<string, object> pair in jsonObj)
                {
                    var auRankingDataList = pair.Value as Dictionary<string, object>;
                    timeTableRanking1Data[int.Parse(pair.Key)] = new TimeTableRanking1DataBase
                    {
						userId = (string)auRankingDataList["i"],
						name = (string)auRankingDataList["n"],
						leaderCharacterId = (string)auRankingDataList["l"],
					};
                }
			}
			catch (System.Exception e)
			{
				Debug.Log(e);
				GlobalLayoutController.ViewServerError();
				return;
			}

			GlobalLayoutController.HideConnecting();
			successAction();
		};

		//通信に失敗した時用処理
		System.Action failedAction = delegate
		{
			GlobalLayoutController.ViewServerError();
		};

		LGS.APIRequestSimpleText(urlPath, sendData, key1, key2, key3, key4, retryCount, timeOutSecond, apiSuccessAction, failedAction);
    }

    public static void TimeTableEndCheck(System.Action successAction)
    {
        // Runs the callback at once, with no request, no connecting view and no change of state.
        successAction();
    }
}
