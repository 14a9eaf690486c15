/*
 * Turns the scene table into engine scene registrations: Register parses each line into root
 * objects, each paired with the Component type to attach or with none, and passes them to
 * Engine.RegisterScene. Components named after "+" are kept in extras by scene; Game.Frames reads
 * them after a scene loads and adds each one to its named root. Class names resolve through Find
 * in the Game assembly. A name that does not resolve drops that word with a warning instead of
 * stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	// The scene table (shared/scenes.md, read from the code's GetLayout/ChangeLayout/ChangeScene names): scene → its root objects.
	// A word is "Name" (component: the class Name), "Name=Class" ("Name=": a plain object; "Root/Path=": a blank object below a root) or "Name+Extra" (the scene
	// also holds an Extra on that object); words after "|" are popups whose class is PopupController unless named.
	// Classes are looked up by name at run time, so the table holds classes that are not in the build yet.
	public static class Scenes
	{
		/// <summary>
		/// The trailing space separates G from the next word when lines are concatenated. The same
		/// holds for Trees, Mashrooms and Soils, which each end in a space.
		/// </summary>
		const string G = "GlobalLayout=GlobalLayoutController ";
		// The farm's tree groups, which FarmManager counts and then looks up by name.
		const string Trees = "Layout_Farm/Scroll/Sizer/Ground/Tree/1= Layout_Farm/Scroll/Sizer/Ground/Tree/2= Layout_Farm/Scroll/Sizer/Ground/Tree/6= Layout_Farm/Scroll/Sizer/Ground/Tree/7= "
			+ "Layout_Farm/Scroll/Sizer/Ground/Tree/9= Layout_Farm/Scroll/Sizer/Ground/Tree/10= Layout_Farm/Scroll/Sizer/Ground/Tree/11= Layout_Farm/Scroll/Sizer/Ground/Tree/12= ";
		// The places of each big mushroom farm (plain, bamboo, vip), which BigMashroomManager counts and then pages through.
		static readonly string Mashrooms = string.Concat(new[] { "BigMashroom", "BigBambooShoot", "BigSerebuMashroom" }.SelectMany(farm => Enumerable.Range(1, 6).Select(place => "Layout_Farm/Scroll/Sizer/" + farm + "/Mashrooms/" + place + "= ")));
		// The middle soils 1-12 and the super-big soils 1-4, whose controllers register themselves with FarmManager.
		static readonly string Soils = string.Concat(Enumerable.Range(1, 12).Select(i => "Layout_Farm/Scroll/Sizer/MiddleSoil/MiddleSoil_" + i + "=BigPlantController ")
			.Concat(Enumerable.Range(1, 4).Select(i => "Layout_Farm/Scroll/Sizer/SuperBigSoil/SuperBigSoil_" + i + "=SuperBigPlantController ")));

		/// <summary>
		/// Each line is "Scene: words". Empty split entries are dropped, so extra spaces between
		/// the joined fragments do no harm.
		/// </summary>
		static readonly string[] table = {
			"BootScene: Initializer BootScript FabricInit= CrashlyticsInit=",
			"LoadingScene: LoadingLayout",
			"AssetBundleLoadScene: AssetBundleLoadSceneScript",
			"TitleScene: " + G + "Layout_Title Layout_Init | Popup_CeatDevice Popup_Maintenance Popup_NeedUpdate Popup_YouAreBan Popup_AssetBundleError Popup_DisableCode",
			"FarmScene: " + G + "Layout_Farm " + Trees + Mashrooms + Soils + "Layout_Farm/FrontUI/DailyMission=DailyMissyionIconController | Popup_Tutorial Popup_Tutorial2 Popup_Tweet Popup_Parade Popup_GetWeeklyPassPrize Popup_GetMonthlyPassPrize Popup_UserWarning",
			"FarmUIScene: " + G + "Layout_PresentBox Layout_PresentBoxReceived Layout_DailyMission Layout_TrainDetail Layout_GotBonusList Layout_ItemSelect Layout_ItemSelectList Layout_BonusList Layout_ShopDesignChange Layout_BigPlantSeed Layout_ItemList"
				+ " | Popup_GetPresent Popup_BigPlantSeedReceived Popup_DailyMissionAbout Popup_DailyMissionGetPrize Popup_DailyMissionChanged Popup_PropertySort Popup_GotBonusList_Hatena_1 Popup_GotBonusList_Hatena_2 Popup_RockOnEnable Popup_RockOnError Popup_Tutorial3 Popup_BigPlantConfirm",
			"ShopScene: " + G + "Layout_ShopTop Layout_FarmShop Layout_BattleShop Layout_RaidBossShop Layout_BuyDia Layout_CampaignDetail Layout_SpringCampaign"
				+ " | Popup_Ikenai Popup_Tutorial Popup_TutorialTrain Popup_FarmLvUp Popup_FarmShop_BuyConfirm Popup_FarmShop_BuyConfirmCat Popup_FarmShop_BuyConfirmShop2 Popup_FarmShop_FirstStation Popup_FarmShop_FirstStationNoBuy"
				+ " Popup_FarmShop_MainShop Popup_FarmShop_Station Popup_FarmShop_BigMashroom Popup_BattleShop_SP Popup_BattleShop_Ex Popup_RaidBossShop Popup_RaidBossShop_OniMusouGiri Popup_Kiyaku Popup_Kiyaku2 Popup_Tokutei"
				+ " Popup_iOSSupport Popup_CampaignGet Popup_BuyPass Popup_CanNotBuyPass Popup_SpringCampaign2800 Popup_SpringCampaign2800Buy Popup_SpringCampaign500Buy",
			"ShopExtraScene: " + G + "Layout_KurofuneShop | Popup_KurofuneShopConfirm Popup_KurofuneShopCharaBuyConfirm Popup_KurofuneShopCharaBuyDone Popup_KurofuneShopFukubukuroBuy Popup_KurofuneShopMainShopBuy Popup_KurofuneShopMainShopConfirm",
			"PowerUpScene: " + G + "Layout_PowerUp Layout_MemberEdit Layout_LeaderEdit Layout_SaleCharacter Layout_SaleCharacterConf Layout_CharacterShopTop Layout_AddCharacter Layout_AddExCharacter Layout_AboutExCharacter"
				+ " | Popup_LimitOverConfirm=Popup_LimitOverConfirm Popup_AboutStatus Popup_AboutRestTime Popup_CharaBuyConfirm Popup_CharaBuyDone Popup_GachaConf Popup_Ikkatsu Popup_CharaStatus Popup_Sort Popup_SaleCharacterDone Popup_BattleShop_Ex Popup_Tutorial",
			"GachaScene: " + G + "Layout_GachaLineup Layout_GachaResult Layout_HisatsuHelp Layout_GachaTop | Popup_GachaConf Popup_GachaResult",
			"BattleScene: " + G + "Layout_Battle | PopupMovieAd Popup_Reply Popup_Tutorial",
			"RaidBossScene: " + G + "Layout_RaidBoss Layout_RaidBossTop Layout_RaidBossRanking Layout_RaidBossRankingPrize Layout_PropertyShop Layout_PropertyArea Layout_PropertyList Layout_OverseasPropertyTop Layout_OverseasPropertyArea Layout_OverseasPropertyList"
				+ " | Popup_StageKakunin=Popup_StageKakunin Popup_StageKakunin2=Popup_StageKakunin Popup_StaminaRepair=Popup_StaminaRepair Popup_PropertyRanking=Popup_PropertyRanking Popup_BossChange Popup_MusouGiriKakunin Popup_OniMusouGiriKakunin"
				+ " Popup_MusouGiriDekinai Popup_MatometeBaisyu Popup_PropertyListConfirm Popup_PropertyListHelp1 Popup_PropertyListHelp2 Popup_PropertyListHelp3",
			"RaidBossBattleScene: " + G + "Layout_RaidBossBattle | Popup_StaminaRepair=Popup_StaminaRepair",
			"RaidBoss2Scene: " + G + "Layout_RaidBoss2Top Layout_RaidBoss2March Layout_RaidBoss2Field Layout_RaidBoss2StageDetail Layout_RaidBoss2StageRanking Layout_RaidBoss2StageRankingTop Layout_RaidBoss2Ranking Layout_RaidBoss2RankingPrize Layout_RaidBoss2TeamEffect"
				+ " | Popup_NameInput=Popup_NameInput Popup_StaminaRepair=Popup_StaminaRepair Popup_StageKakunin+RaidBoss2_KakuninPopup Popup_TimeTableResult+RaidBoss2_TimeTableResult Popup_Rule Popup_NewChara Popup_NowTotaling Popup_BossChange Popup_TimeTableEnd"
				+ " Popup_MusouGiriKakunin Popup_MusouGiriDekinai Popup_OniMusouGiriKakunin",
			"RaidBoss2BattleScene: " + G + "Layout_RaidBoss2Battle | Popup_StaminaRepair=Popup_StaminaRepair Popup_TimeTableEnd",
			"MenuScene: " + G + "Layout_Menu Layout_ReName Layout_Story Layout_StoryMode Layout_Setting Layout_BackUpRestore Layout_Help Layout_HelpCategory Layout_HelpDetail Layout_Support Layout_KiyakuDetail Layout_Information Layout_InformationDetail Layout_Dictionary Layout_DebugRoom"
				+ " | Popup_RenameDone Popup_RestoreConfirm Popup_RestoreFinish Popup_iOSSupport",
			"TerminalChangeScene: " + G + "Layout_TerminalChange Layout_TerminalChangeSet Layout_TerminalChangeGet Layout_TerminalChangeSet_iOS Layout_TerminalChangeGet_iOS | Popup_LoginError Popup_CodeError Popup_TooManyCodeError Popup_Error",
			"TestScene: " + G + "Layout_TestTop Layout_TestAssetCheck Layout_TestCharaCheck Layout_TestPositionCheck Layout_TestUserDataCheck",
		};

		// scene → (root object, component) that the scene also holds beside the root's own component
		internal static readonly Dictionary<string, List<(string root, Type component)>> extras = new Dictionary<string, List<(string, Type)>>();

		public static void Register()
		{
			// Register runs on every Game.Start. Clearing here and giving each scene a fresh list
			// keeps a second run from doubling the extras.
			extras.Clear();
			foreach (string line in table)
			{
				// The scene name is the text before the first ':', and the words start just after
				// it. A line with no ':' makes Substring throw.
				string scene = line.Substring(0, line.IndexOf(':'));
				var roots = new List<(string, Type)>();
				extras[scene] = new List<(string, Type)>();
				bool popups = false;
				foreach (string word in line.Substring(scene.Length + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
				{
					// Every word after the bar is a popup. This only changes the default class,
					// from the word's own name to PopupController.
					if (word == "|") { popups = true; continue; }
					string[] plus = word.Split('+'), eq = plus[0].Split('=');
					// Examples: "Layout_Farm" gives class Layout_Farm. After the bar,
					// "Popup_StageKakunin2=Popup_StageKakunin" gives that named class.
					// "Popup_Rule" gives PopupController. "FabricInit=" gives an empty class,
					// meaning a plain object.
					string name = eq[0], cls = eq.Length > 1 ? eq[1] : popups ? "PopupController" : name;
					Type type = null;
					// An empty class leaves type null, and the root is added as a plain object. A
					// named class that Find cannot resolve skips the whole word, so that root and
					// its extra are not registered.
					if (cls != "" && (type = Find(scene, name, cls)) == null) continue;
					roots.Add((name, type));
					// "Popup_StageKakunin+RaidBoss2_KakuninPopup" registers a PopupController root
					// named Popup_StageKakunin and records RaidBoss2_KakuninPopup for it. An extra
					// that does not resolve is left out, with only Find's warning.
					if (plus.Length > 1 && Find(scene, name, plus[1]) is Type extra) extras[scene].Add((name, extra));
				}
				// Roots are passed in table order, with G first in every scene that uses it.
				Engine.RegisterScene(scene, roots.ToArray());
			}
		}

		static Type Find(string scene, string name, string cls)
		{
			// Appending ", Game" resolves the name in the assembly called Game. Type.GetType
			// returns null when the type is not found there.
			Type type = Type.GetType(cls + ", Game");
			// Only Component types are accepted, since roots and extras are attached to
			// GameObjects. Any other type is treated the same as a missing one.
			if (type != null && typeof(Component).IsAssignableFrom(type)) return type;
			Console.Error.WriteLine("Warning: scene table: no class " + cls + " in the build (" + scene + ", " + name + ")");
			return null;
		}
	}
}
