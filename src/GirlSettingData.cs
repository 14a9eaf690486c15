/*
 * Fills the GirlSetting tables once, in the static constructor: attack and level-up cost per rank
 * for each of four limit-over tiers, sell prices, drop odds by food level, and the rows of three
 * groups of girls built from inline string tables. Each girl is split into two dictionaries under
 * the same id, one for her look (name, texture, icon and effect names) and one for her numbers
 * (ranks, attack rhythm, price). Every attack rank given to a girl below is a key of the per-rank
 * tables built first, so those lookups find a value for every girl listed here.
 */
using System.Collections.Generic;

/// <summary>
/// Girl tables in their plainest working form: every girl id the code names (the starters, the
/// fallback "PrKyouka", the week's add-character list, the campaign, login-bonus and gacha girls,
/// the Ver2 girls), the EX characters, four limit-over tiers, and one cost, attack and sell-price
/// row per attack rank. Ranks and drop ranks are the ones the rank tables and screens name; Ver2
/// girls carry a special attack (an effect of SpecialAttackManager) and a gacha rank.
/// </summary>
public partial class GirlSetting
{
	/// <summary>
	/// A static constructor runs once, before the first use of GirlSetting, so every table is full
	/// before any lookup. Indexes 0 to 3 of maxLvAtLimitOverLevel, attackBase and levelUpCostBase
	/// are written, so each must hold at least four slots or class setup fails.
	/// </summary>
	static GirlSetting()
	{
		exCharacterDropItemRank = "ranEX";
		// ranks and power are parallel arrays: power[r] is the base number for ranks[r], e.g. "S"
		// is index 7 with power 10.
		string[] ranks = { "SSSSSS", "SSSSS2", "SSSSS", "SSSS2", "SSSS", "SSS", "SS", "S", "A", "B", "C" };
		int[] power = { 200, 160, 120, 100, 80, 40, 20, 10, 5, 3, 2 };
		int[] maxLv = { 20, 30, 40, 50 };
		for (int lo = 0; lo < maxLv.Length; lo++) {
			maxLvAtLimitOverLevel[lo] = maxLv[lo];
			attackBase[lo] = new Dictionary<string, int>();
			levelUpCostBase[lo] = new Dictionary<string, int>();
			for (int r = 0; r < ranks.Length; r++) {
				// Attack grows linearly with the tier: rank S gives 10 at tier 0 and 10 * 4 = 40
				// at tier 3.
				attackBase[lo][ranks[r]] = power[r] * (lo + 1);
				// Cost is always 50 times the attack at the same tier: rank S at tier 3 costs 10 *
				// 50 * 4 = 2000.
				levelUpCostBase[lo][ranks[r]] = power[r] * 50 * (lo + 1);
			}
		}
		// The sell price does not depend on the tier: rank S sells for 10 * 100 = 1000, and SSSSSS
		// for 20000.
		for (int r = 0; r < ranks.Length; r++) sellPriceBase[ranks[r]] = power[r] * 100;
		// Food level 3 is a new player's; stage clear bonuses raise it to 4 and 5.
		for (int level = 1; level <= 5; level++) {
			// Levels 1 to 5 all drop item 1 at odds 100; item 2 is added only from level 4, at
			// odds 15 for level 4 and 30 for level 5. Level 0 gets no entry.
			dropItemSetting[level] = new List<DropItemSettingBase> { new DropItemSettingBase { odds = 100, itemId = 1 } };
			if (level >= 4) dropItemSetting[level].Add(new DropItemSettingBase { odds = (level - 3) * 15, itemId = 2 });
		}

		// id, name, attack effect, attack rank, absence and drop rank, gold price
		string[,] v1 = {
			{ "PrKyouka", "プリンセス京香", "princessKyoka_01", "C", "KI00001", "100" },
			{ "PrSakura", "プリンセスサクラ", "princessSakura_01", "C", "KI00001", "100" },
			{ "Kyouka", "京香", "kyouka_su", "A", "KI00002", "1000" },
			{ "CandySakura", "キャンディサクラ", "CandySakura", "S", "KI00002", "3000" },
			{ "TrainidolKyouka", "トレインアイドル京香", "trainkyouka", "S", "KI00002", "3000" },
			{ "TrainidolSakura", "トレインアイドルサクラ", "kippu_anime", "S", "KI00002", "3000" },
			{ "G00001", "G00001", "sword01", "C", "KI00001", "200" },
			{ "G00002", "G00002", "fire01", "C", "KI00001", "300" },
			{ "G00003", "G00003", "thunder01", "B", "KI00001", "500" },
			{ "G00004", "G00004", "hammer01", "B", "KI00001", "800" },
			{ "G00005", "G00005", "spear03", "A", "KI00002", "1200" },
			{ "G00006", "G00006", "twinGun01", "A", "KI00002", "1500" },
			{ "G00016", "G00016", "houcho01", "B", "KI00001", "1000" },
			{ "G00020", "G00020", "bazooka01", "A", "KI00002", "2000" },
			{ "G00026", "G00026", "magican_tact", "S", "KI00003", "5000" },
			{ "G00033", "G00033", "magican_snow", "SS", "KI00003", "10000" },
		};
		// Column 3 sets both the level-up cost rank and the attack rank, and column 4 both the
		// absence and drop rank. Texture names come from the id, so "G00001" uses
		// "GirlTexture_G00001" and "UIGirlIcon_G00001". A repeated id would overwrite the earlier
		// row, since the indexer is used instead of Add.
		for (int i = 0; i < v1.GetLength(0); i++) {
			string id = v1[i, 0];
			girlBaseData[id] = new GirlSettingBase { name = v1[i, 1], imageFileName = id, imageTextureName = "GirlTexture_" + id,
				iconTextureName = "UIGirlIcon_" + id, attackEffectName = v1[i, 2] };
			// price[0] is 0 and price[1] is the parsed gold price. A price column that is not an
			// integer makes int.Parse throw, and because this runs in the static constructor,
			// GirlSetting would then fail with a TypeInitializationException.
			girlBaseData2[id] = new GirlSettingBase2 { attackPerSecondBase = 10, attackCycleSecond = 2f, attackCount = 1,
				levelUpCostRank = v1[i, 3], attackPerSecondRank = v1[i, 3], absenceTimeRank = v1[i, 4], dropItemRank = v1[i, 4],
				priceType = FirstPriceType.Gold, price = new int[] { 0, int.Parse(v1[i, 5]) } };
		}

		// id, name, attack rank (a gacha rank), absence and drop rank, special attack effect
		string[,] v2 = {
			{ "Ver2Amaterasu", "天照怜", "SSSSSS", "KI00005", "Holy" },
			{ "Ver2Tsukuyomi", "ツクヨミ", "SSSSSS", "KI00005", "Black_Hole" },
			{ "Ver2Ruby", "ルビー", "SSSSS2", "KI00005", "Hot_strike" },
			{ "Ver2Diamond", "ダイヤモンド", "SSSSS2", "KI00005", "Shine_shock" },
			{ "Ver2Emerald", "エメラルド", "SSSSS2", "KI00005", "Green_hit" },
			{ "Ver2Raijin", "雷神", "SSSSS", "KI00004", "Thunder_strike" },
			{ "Ver2Fujin", "風神", "SSSSS", "KI00004", "wind_hit" },
			{ "Ver2Michael", "ミカエル", "SSSSS", "KI00004", "Holy_hit" },
			{ "Ver2Uriel", "ウリエル", "SSSSS", "KI00004", "Explosion_line_2" },
			{ "Ver2Gabriel", "ガブリエル", "SSSSS", "KI00004", "light_hit" },
			{ "Ver2Raphael", "ラファエル", "SSSS2", "KI00004", "Shine_hit" },
			{ "Ver2Cinderella", "シンデレラ", "SSSS2", "KI00004", "Magic_ward" },
			{ "Ver2Alice", "アリス", "SSSS", "KI00003", "Spell_magic" },
			{ "Ver2DarkAlice", "ダークアリス", "SSSS", "KI00003", "Purple_hit" },
			{ "Ver2PrincessAurora", "オーロラ", "SSSS", "KI00003", "White_hit" },
			{ "Ver2Mermaid", "人魚姫", "SSSS", "KI00003", "Water_ray" },
			{ "Ver2DarkMermaid", "黒人魚", "SSSS", "KI00003", "Water_strike" },
			{ "Ver2Rapunzel", "ラプンツェル", "SSSS", "KI00003", "Yellow_hit" },
			{ "Ver2Morrigan", "モリガン", "SSSS", "KI00003", "Combo_strike" },
			{ "Ver2Succubus", "リリス", "SSSS", "KI00003", "spellCircle2" },
			{ "Ver2LittleRedRidingHood", "赤ずきん", "SSSS", "KI00003", "Sword_hit" },
			{ "Ver2SnowWhite", "白雪姫", "SSSS", "KI00003", "Cold_frost" },
			{ "Ver2DarkSnowWhite", "ダーク白雪", "SSSS", "KI00003", "Cold_blade" },
			{ "Ver2QueenOfHearts", "ハートの女王", "SSSS", "KI00003", "Sword_strike" },
			{ "Ver2SnowQueen", "雪の女王", "SSSS", "KI00003", "Blue_hit" },
			{ "Ver2CheshireCat", "チェシャ猫", "SSSS", "KI00003", "shockSpark" },
			{ "Ver2KaguraMomone", "カグラモモネ", "SSSS", "KI00003", "Lighting_shock" },
			{ "Ver2OikawaMinori", "及川実", "SSSS", "KI00003", "Forward_attack_01" },
			{ "Ver2MiuraAkari", "ヴィヴィ", "SSSS", "KI00003", "Forward_ligjting" },
			{ "Ver2KatsuragiYurina", "アストリア", "SSSS", "KI00003", "Holy" },
			{ "Ver2MinamidaEmiri", "エメ", "SSSS", "KI00003", "Green_hit" },
			{ "Ver2KamijoRin", "りん", "SSSS", "KI00003", "Sword_hit" },
			{ "Ver2MomoseMio", "みお", "SSSS", "KI00003", "Water_ray" },
			{ "Ver2OzoraYrika", "キリカ", "SSSS", "KI00003", "Yellow_hit" },
			{ "Ver2ShinozakiAiri", "リヴィア", "SSSS", "KI00003", "Purple_hit" },
			{ "Ver2MagicalGirl", "優衣", "SSSS", "KI00003", "Spell_magic" },
			{ "Ver2SwordsWoman", "奏", "SSSS", "KI00003", "Sword_strike" },
			{ "Ver2FukamiYukie", "深見", "SSSS", "KI00003", "Cold_frost" },
			{ "Ver2HayamiKanade", "速水", "SSSS", "KI00003", "Combo_strike" },
			{ "Ver2IizukaSaaya", "飯塚", "SSSS", "KI00003", "White_hit" },
			{ "Ver2MochizukiAyane", "望月", "SSSS", "KI00003", "Blue_hit" },
		};
		// Ver2 girls all share the attack effect "magical01". Their own effect column goes only
		// into the special attack's effectPrefabName, and the cut-in image names come from the id,
		// e.g. "CutIn_Ver2Alice".
		for (int i = 0; i < v2.GetLength(0); i++) {
			string id = v2[i, 0];
			girlBaseData[id] = new GirlSettingBase { name = v2[i, 1], imageFileName = id, imageTextureName = "GirlTexture_" + id,
				iconTextureName = "UIGirlIcon_" + id, attackEffectName = "magical01", characterVersion = 2,
				Ver2ImagePrefabName = id, Ver2AnimationNameKey = id,
				specialAttackImageSetting = new SpecialAttack.SpecialAttackImageSetting {
					cutInGirlImage = "CutIn_" + id, cutInBaseImage = "CutInBase_" + id, effectPrefabName = v2[i, 4] } };
			// Ver2 girls have an attack base of 100 against 10 for the first group, and all cost
			// the same 3200 dia, whatever their rank.
			girlBaseData2[id] = new GirlSettingBase2 { attackPerSecondBase = 100, attackCycleSecond = 2f, attackCount = 1,
				levelUpCostRank = v2[i, 2], attackPerSecondRank = v2[i, 2], absenceTimeRank = v2[i, 3], dropItemRank = v2[i, 3],
				priceType = FirstPriceType.Dia, price = new int[] { 0, 3200 } };
			// Every Ver2 girl gets the same special attack: a TapDamage with value1 10 and value2
			// 3, and a 60 second wait.
			girlSpecialAttackBaseData[id] = new GirlSpecialAttackSettingBase { specialAttackWaitSecond = 60f,
				specialAttackSetting = new SpecialAttack.SpecialAttackSetting { type = SpecialAttack.Type.TapDamage, value1 = 10f, value2 = 3f } };
		}

		// EX characters: levels 0 (not owned) to 3; price[level] is the cost of reaching that level.
		string[,] ex = {
			{ "ExBigSakuraMagical", "マジカルサクラ", "magican_magican" },
			{ "ExBigKnightKyouka", "ナイト京香", "sword04" },
			{ "ExBigManamiCards", "カードマナミ", "magican_butterfly" },
			{ "ExBigMimiFuranboa", "ミミ", "candyHammer" },
			{ "ExBigAnna", "アンナ", "magican_lantern" },
			{ "ExBigLadyCharlotte", "レディシャルロッテ", "princessCharlotte_01" },
		};
		// EX girls go into their own pair of dictionaries with isBigCharacter set. Their per-level
		// arrays all have four entries; at level 0 the attack magnification is 0.
		for (int i = 0; i < ex.GetLength(0); i++) {
			string id = ex[i, 0];
			exGirlBaseData[id] = new GirlSettingBase { name = ex[i, 1], imageFileName = id, imageTextureName = "GirlTexture_" + id,
				iconTextureName = "UIGirlIcon_" + id, attackEffectName = ex[i, 2], isBigCharacter = true,
				exAttackCycleSecond = new float[] { 3f, 3f, 2.5f, 2f }, exAttackCount = new int[] { 1, 1, 1, 2 },
				exAttackMagnification = new float[] { 0f, 0.05f, 0.1f, 0.2f }, exAbsenceTimeMinutes = new int[] { 10, 10, 20, 30 } };
			// The costs add up when levelling in steps: going from not owned to level 3 costs
			// 10000 + 50000 + 100000 = 160000 gold.
			exGirlBaseData2[id] = new GirlSettingBase2 { priceType = FirstPriceType.Gold, price = new int[] { 0, 10000, 50000, 100000 } };
		}
	}
}
