/*
 * Holds one static performance rank, which is set from outside, and derives load budgets from it:
 * a frame skip cycle, a damage text cap and a percentage chosen by member count. A rank of -1
 * means unchecked, and any rank below 1 falls back to the default values.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class MachineSpec
{
	
	/// <summary>
	/// -1 is the unset marker that isSpecChecked tests against.
	/// </summary>
	private static float _performanceRank = -1;
	public static float performanceRank {set{_performanceRank=value;}}
	
	public static bool isSpecChecked {get{ return _performanceRank!=-1;}}

	public static float GetPerformanceRank()
	{
		return MachineSpec._performanceRank;
	}
	
	public static int GetFarmWalkCatFrameSkipOutScreenCycle()
	{
		if (MachineSpec._performanceRank < 1)
		{
			return 0;
		}
		
		// Rank 2 gives 30; fractions truncate, so rank 1.5 gives 22.
		return (int)(15f * MachineSpec._performanceRank); // ランクに比例して枚数を調整
	}
	
	public static float GetMaxZoomSize()
	{
		return 0.45f;
	}
	
	public static float GetUseSSPercentage(int memberCount)
	{
		if( L2.Globals.platformMode == L2.PlatformMode.iOS )
			return 1.0f;

		if( MachineSpec._performanceRank < 1 )
		{
			return 1.0f;
		}

		// Tiers are tested from the largest member count down, so 12 members at rank 2.5 return
		// 0.8, and fewer than 5 members always return 1.
		if( 20 <= memberCount )
		{
			if (MachineSpec._performanceRank > 3.0f)
				return 0;
			else if (MachineSpec._performanceRank > 2.0f)
				return 0.4f;
			else if (MachineSpec._performanceRank > 1.0f)
				return 0.8f;
			else
				return 1.0f;
		}
		else if( 15 <= memberCount )
		{
			if (MachineSpec._performanceRank > 3.0f)
				return 0.2f;
			else if (MachineSpec._performanceRank > 2.0f)
				return 0.6f;
			else
				return 1.0f;
		}
		else if( 10 <= memberCount )
		{
			if( MachineSpec._performanceRank > 3.0f )
				return 0.5f;
			else if( MachineSpec._performanceRank > 2.0f )
				return 0.8f;
			else
				 return 1.0f;
		}
		else if (5 <= memberCount)
		{
			if (MachineSpec._performanceRank > 2.5f)
				return 0.7f;
			else
				return 1.0f;
		}
			
		return 1.0f;
	}

	public static int GetDamageTextCount()
	{
		if (MachineSpec._performanceRank < 1)
		{
			return 30; // 最大数
		}
		// Rank 4 gives 7 (7.5 truncated); higher ranks allow fewer texts.
		return (int)(30f / MachineSpec._performanceRank); // 簡易的逆比例にする
	}
	
	
}
