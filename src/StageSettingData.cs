/*
 * Fills the stage table once, when StageSetting is first used, from three name arrays. The boss
 * list sets the number of stages, the normal list is walked three names per stage and wraps when
 * it runs out, and the girl list supplies every fifth clear bonus. Every other value comes from
 * the stage number alone, so adding a boss name adds a fully set stage.
 */
using System.Collections.Generic;

/// <summary>
/// Stage table in its plainest working form: one stage per boss of the enemy dictionary (the green
/// dragon first, as the tutorial names it), three normal enemies each from the dictionary's list
/// under the same keys 1..3 in every stage (the after-all-clear loop swaps them by key), a gold
/// clear bonus and a girl every fifth stage.
/// </summary>
public partial class StageSetting
{
	static StageSetting()
	{
		string[] bosses = { "enemy_greendragon", "enemy_frog", "enemy_griffin", "enemy_dragonaxe", "enemy_wolf", "enemy_bluedragon",
			"enemy_minotaur", "enemy_earthdragon", "enemy_reddragon", "enemy_icedragon", "enemy_phoenix", "enemy_orc", "enemy_clockgolem",
			"enemy_bladedragon", "enemy_turtle", "enemy_thunderdragon", "enemy_garnddragon", "enemy_skeleton", "enemy_marlin",
			"enemy_schiesser", "enemy_triceratops", "enemy_tyrannosaurus", "enemy_dragonryu", "enemy_refdragon2", "enemy_hammerdragon",
			"enemy_death", "enemy_behemoth", "enemy_flyingdragon", "enemy_greendragon2", "enemy_yellowdragon", "enemy_dragonryu2", "enemy_dragonryu3" };
		string[] normals = { "enemy_slime", "enemy_bear", "enemy_goblin", "enemy_pinkdrg", "enemy_minidragon", "enemy_ichirin",
			"enemy_hermitcarrot", "enemy_com", "enemy_magmaslime", "enemy_shrimpknight", "enemy_chick", "enemy_greenbird", "enemy_fireslime",
			"enemy_mantbear", "enemy_magicalbird", "enemy_well", "enemy_reddemon", "enemy_wraith", "enemy_woodslime", "enemy_greenoniondevil",
			"enemy_sheep", "enemy_alohaslime", "enemy_babydoragon", "enemy_oyajitea", "enemy_minireddragon", "enemy_kotatsuslime",
			"enemy_toybear", "enemy_mouse", "enemy_mushroom", "enemy_angelslime", "enemy_snake", "enemy_pirateslime", "enemy_alicepot",
			"enemy_kappa", "enemy_redslime", "enemy_ghost", "enemy_radish", "enemy_berryslime", "enemy_gatyou", "enemy_iceslime",
			"enemy_magicalslime", "enemy_plusslime1", "enemy_plusslime2", "enemy_plusslime3", "enemy_plusslime4", "enemy_diamondslime",
			"enemy_pigcook", "enemy_fanpenguin", "enemy_trumpcup", "enemy_magicalobaba", "enemy_potatorat", "enemy_clockrabbit",
			"enemy_shadowalice", "enemy_goldslime", "enemy_chickenramen", "enemy_catslime", "enemy_babyslime", "enemy_dogslime",
			"enemy_bananaridar", "enemy_hyahaslime", "enemy_oneeyepineapple" };
		// Girl stages 5 to 30 use indexes 0 to 5, one girl each; the modulo wraps only if stages
		// past 30 are added.
		string[] girls = { "G00001", "G00003", "G00016", "G00026", "G00033", "Kyouka" };
		stageSettings = new Dictionary<int, StageSettingBase>();
		// Stages are keyed from 1, so stage n takes bosses[n - 1]; with 32 names the keys run 1 to
		// 32.
		for (int stage = 1; stage <= bosses.Length; stage++) {
			var enemies = new Dictionary<int, EnemySettingBase>();
			for (int key = 1; key <= 3; key++) {
				// Stage n key k takes normals[(3(n-1) + k - 1) mod 61]: stage 2 key 1 is index 3,
				// while stage 21 takes indexes 60, 0 and 1, so its second and third enemies repeat
				// the first two of the list.
				enemies[key] = new EnemySettingBase { SSFileName = normals[((stage - 1) * 3 + key - 1) % normals.Length], hpMagnification = 3,
					damageItemCountMin = 1, damageItemCountMax = 3, deadItemCountMin = 1, deadItemCountMax = 2 };
			}
			bool girl = stage % 5 == 0;
			// For stage 7: background (6 % 5) + 1 = 2, BGM_Battle1 since 7 is odd, gold bonus
			// "7000", enemy HP base 700, boss HP base 3500. Every key in enemyOrder must exist in
			// enemySettings.
			stageSettings[stage] = new StageSettingBase {
				backgroundImageName = "BattleBackground_" + ((stage - 1) % 5 + 1), normalBGM = stage % 2 == 1 ? "BGM_Battle1" : "BGM_Battle2", bossBGM = "BGM_Boss",
				clearBonusType = girl ? "girl" : "gold", clearBonusValue = girl ? girls[(stage / 5 - 1) % girls.Length] : (stage * 1000).ToString(),
				enemyHpBase = stage * 100, bossHpBase = stage * 500, enemyOrder = new int[] { 1, 2, 3, 1, 2 }, enemySettings = enemies,
				bossSetting = new EnemySettingBase { SSFileName = bosses[stage - 1], hpMagnification = 10,
					damageItemCountMin = 3, damageItemCountMax = 5, deadItemCountMin = 3, deadItemCountMax = 5 } };
		}
	}
}
