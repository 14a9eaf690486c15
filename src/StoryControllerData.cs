using System.Collections.Generic;

/// <summary>
/// Story tables in their plainest working form: one line for each story id the code starts, in
/// the 19-field row that ViewLine reads (Kyouka alone, her name, font size 32, the id as the
/// text); each is listed under its id in the story screen. No event stories. A farm level has a
/// story where its level-up names what follows (4 and 5 show their tutorials' stories) and at 62,
/// which StoryController names; a boss stage has one at each girl stage.
/// </summary>
public partial class StoryController
{
	static StoryController()
	{
		string[] ids = { "OP", "2000G", "BattleOpen", "BattleGreenDragonClear", "Stage1Clear", "OpenMainShop", "FarmLV4_test",
			"KaraBuyFinish", "FarmLV5_test", "StationBuy", "TrainWait", "EastAndWestBattle", "UserName", "RuleDescriptionClose",
			"RaidBossFirstBattle", "RaidBossFirstBattleClear", "PropertyVisit", "PropertyBuy", "LoginBonusGet", "SalesBonus",
			"RankingCheck", "RankingReward", "FarmLV_44_2", "BalloonTutorial1", "BalloonTutorial2", "BalloonTutorial3",
			"RaidBoss2_1", "RaidBoss2_2", "test", "FarmLV_2", "FarmLV_3", "FarmLV_6", "FarmLV_7", "FarmLV_8",
			"FarmLV_43", "FarmLV_44", "FarmLV_45", "FarmLV_46", "FarmLV_62", "BattleBossStage5", "BattleBossStage10", "BattleBossStage15",
			"BattleBossStage20", "BattleBossStage25", "BattleBossStage30" };
		storyData = new Dictionary<string, string[]>();
		storyTitle = new Dictionary<string, string>();
		eventStoryTitle = new Dictionary<string, DictionaryStorySetting>();
		foreach (string id in ids) {
			storyData[id] = new string[] { string.Join(",", "Normal", "", "1", "", "1", "0", "", "", "", "0", "", "", "", "", "", "京香", "32", id, "Left") };
			storyTitle[id] = id;
		}
	}
}
