using System.Collections.Generic;

/// <summary>
/// Raid boss tables in their plainest working form (RaidBoss takes them for boss ids from
/// 20160407 on): three stages of five sub-stages, each enemy worth items, flags and one medal, and
/// a bonus boss that drops medals or gold per meter.
/// </summary>
public partial class RaidBossSetting
{
	static RaidBossSetting()
	{
		currentBonusBossHpAt1Meter = 1000;
		currentBonusBossImage = "enemy_phoenix";
		currentBonusBossBackground = "BackgroundImage_kazan";
		currentBonusBossBGM = "BGM_Boss";
		currentBonusBossGetPointAt1Meter = 10;
		currentBonusBossGetPrizeAt1Meter = new List<Prize.PrizeSettingBase> {
			new Prize.PrizeSettingBase { type = "medal", value = "5" }, new Prize.PrizeSettingBase { type = "gold", value = "1000" } };
		string[] names = { "草原", "森", "火山" };
		string[] images = { "enemy_frog", "enemy_wolf", "enemy_reddragon" };
		stageName = new Dictionary<int, string>();
		stageBackgroundImageName = new Dictionary<int, string>();
		stageBGMFileName = new Dictionary<int, string>();
		subStageSetting = new Dictionary<int, Dictionary<int, RaidBoss.SubStageSettingBase>>();
		for (int stage = 1; stage <= names.Length; stage++) {
			stageName[stage] = names[stage - 1];
			stageBackgroundImageName[stage] = "BackgroundImage_" + stage;
			stageBGMFileName[stage] = "BGM_Battle" + (stage % 2 + 1);
			subStageSetting[stage] = new Dictionary<int, RaidBoss.SubStageSettingBase>();
			for (int sub = 1; sub <= 5; sub++) {
				subStageSetting[stage][sub] = new RaidBoss.SubStageSettingBase { enemyHp = stage * sub * 1000L, enemyImage = images[stage - 1],
					getItemCount = 3, getPointCount = 10 * stage,
					getPrize = new List<Prize.PrizeSettingBase> { new Prize.PrizeSettingBase { type = "medal", value = stage.ToString() } } };
			}
		}
	}
}
