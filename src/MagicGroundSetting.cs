/*
 * Derives farm gold-bar figures and each magician's stats from the farm level and UserData.
 * GetRealGroundData raises gold per bar by the "farmSaleUp" bonus percentage. It also adds both
 * magicians' extra capacity, calling GetRealMagicianData for each. That method picks a level from
 * farm-level thresholds and reads cycle and drop values from the per-magician table.
 */
using UnityEngine;
using System.Collections.Generic;

using CustomViewControllers;
using SimpleUIDemo;

public class MagicGroundSetting
{
	public static string[]	magicianIds = new string[]{"Kyouka","Sakura"};

	public class RealGroundData
	{
		public long		goldParBar;
		public int		maxGoldBarCount;
	}

	public class RealMagicianData
	{
		public bool		isEnable;
		public int		level;
		public int		nextAppearanceTime;
		public int		cycle;
		public int		dropCount;
		public int		addMaxCount;
	}

	public class MagicianSettingBase
	{
		public int		cycle;
		public int		dropCount;
		public int		addMaxCount;
	}
	
	//魔術師ごとの追加データ
	private static Dictionary<string, Dictionary <int , MagicianSettingBase>> 	magicianSetting = new Dictionary<string, Dictionary<int , MagicianSettingBase>>
	{
		{
			"Kyouka",
			new Dictionary<int , MagicianSettingBase>
			{
				{1 , new MagicianSettingBase { cycle = 30 , dropCount = 6 , addMaxCount = 5  }},
				{2 , new MagicianSettingBase { cycle = 25 , dropCount = 8 , addMaxCount = 10  }}
			}
		},
		{
			"Sakura",
			new Dictionary<int , MagicianSettingBase>
			{
				{1 , new MagicianSettingBase { cycle = 33 , dropCount = 6 , addMaxCount = 5 }},
				{2 , new MagicianSettingBase { cycle = 28 , dropCount = 8 , addMaxCount = 10 }}
			}
		},
	};

	/// <summary>
	/// 畑の実データを作る
	/// </summary>
	public static RealGroundData GetRealGroundData(){
		RealGroundData rd = new RealGroundData();

		float parMagnification = (float)UserData.GetBonusValue("farmSaleUp");
		rd.goldParBar = 100;
		// The bonus is truncated to a whole percent before use; with a bonus of 12.7, 100 * 112 /
		// 100 gives 112.
		rd.goldParBar = rd.goldParBar * ((int)parMagnification + 100) / 100;
		
		rd.maxGoldBarCount = 800;
		// A magician below its unlock level adds 0. At farm level 47, Kyouka's level 2 adds 10 and
		// Sakura's level 1 adds 5, giving 815.
		rd.maxGoldBarCount += GetRealMagicianData("Kyouka").addMaxCount;
		rd.maxGoldBarCount += GetRealMagicianData("Sakura").addMaxCount;
		
		return rd;
	}

	/// <summary>
	/// 畑のレベルから魔術師の実データを作る
	/// </summary>
	public static RealMagicianData GetRealMagicianData(string magicianId){
		RealMagicianData rmd = new RealMagicianData();
		
		int farmLevel = UserData.Farm_GetFarmLevel();
		// && binds tighter than ||, so each name is paired with its own threshold: Kyouka unlocks
		// each level one farm level before Sakura.
		if(magicianId == "Kyouka" && farmLevel >= 47 || magicianId == "Sakura" && farmLevel >= 48)
		{
			rmd.isEnable = true;
			rmd.level = 2;
			rmd.addMaxCount = magicianSetting[magicianId][rmd.level].addMaxCount;
		}
		else if(magicianId == "Kyouka" && farmLevel >= 45 || magicianId == "Sakura" && farmLevel >= 46)
		{
			rmd.isEnable = true;
			rmd.level = 1;
			rmd.addMaxCount = magicianSetting[magicianId][rmd.level].addMaxCount;
		}
		else
		{
			rmd.isEnable = false;
			rmd.level = 1;	//スキル取得Lvのために便宜上セットしてます
			rmd.addMaxCount = 0;
		}
		
		// A disabled magician still reads its level 1 values here. An id not in magicianSetting
		// makes the dictionary indexer throw KeyNotFoundException.
		rmd.cycle = magicianSetting[magicianId][rmd.level].cycle;
		rmd.dropCount = magicianSetting[magicianId][rmd.level].dropCount;
		// The next appearance is the last recorded visit time plus one cycle of the current level.
		rmd.nextAppearanceTime = UserData.GetGoldMagicianLastVisitTime(magicianId) + rmd.cycle;
		
		return rmd;
	}
}
