/*
 * Static helpers that apply prizes directly to user data; the turn, raid-boss-attack and
 * battle-end methods have empty bodies. PrizeFall handles each prize by its type string: medal
 * prizes add the parsed count, gold prizes are skipped, and item prizes draw that many food items
 * from GirlSetting.DropItemLot, one at a time.
 */
using UnityEngine;

//デベロ用関数
public class DebugHelper
{
	private static GirlSetting.RealGirlData realGirlData;
	private static int totalFallFoodCount;
	private static StageSetting.RealStageData realStageData;
	private static StageSetting.RealEnemyData realEnemyData;
	private static long enemyMaxHp;
	private static long enemyHp;
	private static ItemSetting.ItemSettingBase realItemData;
	private static int getRaidBossPoint;
	private static int realGetFoodCount;
	private static long totalDamageAt1Stamina;
	private static int getFoodCountAt1StaminaByGirl;
	private static int playingRaidBossStageNumber;
	private static int playingRaidBossSubStageNumber;
	private static int deadRaidBossEnemyCount;
	private static int Value_int;

	#region Old
	public static void Progress1Turn()
	{
		
	}

	public static void RaidBossAllStaminaAttack()
	{
	}
	
	private static void RaidBossBattleEnd()
	{
	}
	#endregion

	#region 報酬メソッド群
	//報酬実処理
	private static void PrizeFall(Prize.PrizeSettingBase fallPrize)
	{
		// Wraps the single prize in a one-element array so both overloads share the same handling.
		PrizeFall (new Prize.PrizeSettingBase[1] {fallPrize});
	}

	//報酬実処理
	private static void PrizeFall(Prize.PrizeSettingBase[] fallPrize)
	{
		//報酬の種類ごとで分ける
		foreach (Prize.PrizeSettingBase prizeSettingBase in fallPrize) {

			// A type that matches no case falls out of the switch and is ignored.
			switch (prizeSettingBase.type) {
			case "medal":
				// int.Parse throws FormatException on a non-numeric value, which stops the loop
				// before any later prizes are applied.
				UserData.UpMedalCount (int.Parse (prizeSettingBase.value));
				break;
			case "gold":
				continue;
			case "item":
				Value_int = int.Parse(prizeSettingBase.value);
				// Exclusive bound: a value of 3 draws three items.
				for (var i = 0;i < Value_int;i++)
				{
					int fallItemId = GirlSetting.DropItemLot();
					UserData.UpFoodItemCount (fallItemId,1);
				}
				break;
			}
		}
	}
	#endregion
}
