/*
 * Holds fixed screen-layout positions for groups of 1 to 25 battle members and hands out a
 * per-call copy of one group's layout. The static table battlePosition is keyed by group size, and
 * each inner table maps slot numbers to positions. GetBattlePosition reads one inner table and
 * builds a fresh dictionary from it. When UserData.Setting_IsMiniCharacter() returns true, it
 * nudges x and y outward by fixed amounts so the layout spreads wider; z is never changed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only static members, so callers use it without an instance; all layout data lives in
/// battlePosition and is read, not changed, by GetBattlePosition.
/// </summary>
public class BattleGirlPositionSetting
{
	/// <summary>
	/// The outer key is the group size n (1 to 25), and the inner table for key n holds slots 1
	/// through n. Positions sit in columns at x = -80, -150, -220, -290, -360, -430 and -500, 70
	/// apart, and larger groups reach further negative x. Columns at -80, -220, -360 and -500 use y
	/// of 150, 50, -50 and -150. Columns at -150, -290 and -430 use y of 100, 0 and -100, so
	/// neighbouring columns are staggered. Z follows the entries: within a column it drops 350 for
	/// every 100 that y drops, and each column step further left drops it another 25. For example,
	/// x = -290 and y = 100 is three steps past -80, so z = -50 - 175 - 75 = -300, as listed.
	/// </summary>
	public static Dictionary<int, Dictionary<int, Vector3>> battlePosition = new Dictionary<int, Dictionary<int, Vector3>>
	{
		{	1,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	0f,-600f)},
		}},
		{	2,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	50f,	-450f)},
			{2,	new Vector3(-220f,	-50f,	-800f)},
		}},
		{	3,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	0f,-600f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3, new Vector3(-220f,	-50f,	-800f)},
		}},
		{	4,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	150f,	-100f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
			{4,	new Vector3(-220f,	-150f,	-1150f)},
		}},
		{	5,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	100f,	-250f)},
			{2,	new Vector3(-150f,	0f,-600f)},
			{3,	new Vector3(-150f,	-100f,	-950f)},
			{4,	new Vector3(-220f,	50f,	-450f)},
			{5,	new Vector3(-220f,	-50f,	-800f)},
		}},
		{	6,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	150f,	-100f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
			{4,	new Vector3(-220f,	-150f,	-1150f)},
	
			{5,	new Vector3(-360f,	50f,	-500f)},
			{6,	new Vector3(-360f,	-50f,	-850f)},
		}},
		{	7,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	50f,	-450f)},
			{2,	new Vector3(-220f,	-50f,	-800f)},
		
			{3,	new Vector3(-290f,	100f,	-300f)},
			{4,	new Vector3(-290f,	0f,-650f)},
			{5,	new Vector3(-290f,	-100f,	-1000f)},
		
			{6,	new Vector3(-360f,	50f,	-500f)},
			{7,	new Vector3(-360f,	-50f,	-850f)},
		}},
		{	8,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	150f,	-100f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
			{4,	new Vector3(-220f,	-150f,	-1150f)},
	
			{5,	new Vector3(-360f,	150f,	-150f)},
			{6,	new Vector3(-360f,	50f,	-500f)},
			{7,	new Vector3(-360f,	-50f,	-850f)},
			{8,	new Vector3(-360f,	-150f,	-1200f)},
		}},
		{	9,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	50f,	-450f)},
			{2,	new Vector3(-220f,	-50f,	-800f)},
		
			{3,	new Vector3(-290f,	100f,	-300f)},
			{4,	new Vector3(-290f,	0f,-650f)},
			{5,	new Vector3(-290f,	-100f,	-1000f)},
			
			{6,	new Vector3(-360f,	150f,	-150f)},
			{7,	new Vector3(-360f,	50f,	-500f)},
			{8,	new Vector3(-360f,	-50f,	-850f)},
			{9,	new Vector3(-360f,	-150f,	-1200f)},
		}},
		{	10,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	0f,-600f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
		
			{4,	new Vector3(-290f,	100f,	-300f)},
			{5,	new Vector3(-290f,	0f,-650f)},
			{6,	new Vector3(-290f,	-100f,	-1000f)},
			
			{7,	new Vector3(-360f,	150f,	-150f)},
			{8,	new Vector3(-360f,	50f,	-500f)},
			{9,	new Vector3(-360f,	-50f,	-850f)},
			{10,new Vector3(-360f,	-150f,	-1200f)},
		}},
		{	11,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	150f,	-100f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
			{4,	new Vector3(-220f,	-150f,	-1150f)},
	
			{5,	new Vector3(-290f,	100f,	-300f)},
			{6,	new Vector3(-290f,	0f,-650f)},
			{7,	new Vector3(-290f,	-100f,	-1000f)},
			
			{8,	new Vector3(-360f,	150f,	-150f)},
			{9,	new Vector3(-360f,	50f,	-500f)},
			{10,new Vector3(-360f,	-50f,	-850f)},
			{11,new Vector3(-360f,	-150f,	-1200f)},
		}},
		{	12,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	0f,-600f)},
			{2,	new Vector3(-220f,	150f,	-100f)},
			{3,	new Vector3(-220f,	50f,	-450f)},
			{4,	new Vector3(-220f,	-50f,	-800f)},
			{5,	new Vector3(-220f,	-150f,	-1150f)},
			
			{6,	new Vector3(-290f,	100f,	-300f)},
			{7,	new Vector3(-290f,	0f,-650f)},
			{8,	new Vector3(-290f,	-100f,	-1000f)},
			{9,	new Vector3(-360f,	150f,	-150f)},
			
			{10,new Vector3(-360f,	50f,	-500f)},
			{11,new Vector3(-360f,	-50f,	-850f)},
			{12,new Vector3(-360f,	-150f,	-1200f)},
		}},
		{	13,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-220f,	150f,	-100f)},
			{2,	new Vector3(-220f,	50f,	-450f)},
			{3,	new Vector3(-220f,	-50f,	-800f)},
			{4,	new Vector3(-220f,	-150f,	-1150f)},
	
			{5,	new Vector3(-290f,	100f,	-300f)},
			{6,	new Vector3(-290f,	0f,-650f)},
			{7,	new Vector3(-290f,	-100f,	-1000f)},
			{8,	new Vector3(-360f,	150f,	-150f)},
			
			{9,	new Vector3(-360f,	50f,	-500f)},
			{10,new Vector3(-360f,	-50f,	-850f)},
			{11,new Vector3(-360f,	-150f,	-1200f)},
		
			{12,new Vector3(-430f,	100f,	-350f)},
			{13,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	14,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	0f,	-600f)},
			{2,	new Vector3(-220f,	150f,	-100f)},
			{3,	new Vector3(-220f,	50f,	-450f)},
			{4,	new Vector3(-220f,	-50f,	-800f)},
			{5,	new Vector3(-220f,	-150f,	-1150f)},
			
			{6,	new Vector3(-290f,	100f,	-300f)},
			{7,	new Vector3(-290f,	0f,		-650f)},
			{8,	new Vector3(-290f,	-100f,	-1000f)},
			{9,	new Vector3(-360f,	150f,	-150f)},
			
			{10,new Vector3(-360f,	50f,	-500f)},
			{11,new Vector3(-360f,	-50f,	-850f)},
			{12,new Vector3(-360f,	-150f,	-1200f)},
		
			{13,new Vector3(-430f,	100f,	-350f)},
			{14,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	15,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	100f,	-250f)},
			{2,	new Vector3(-150f,	-100f,	-950f)},
			{3,	new Vector3(-220f,	150f,	-100f)},
			{4,	new Vector3(-220f,	50f,	-450f)},
			{5,	new Vector3(-220f,	-50f,	-800f)},
			{6,	new Vector3(-220f,	-150f,	-1150f)},
			
			{7,	new Vector3(-290f,	100f,	-300f)},
			{8,	new Vector3(-290f,	0f,		-650f)},
			{9,	new Vector3(-290f,	-100f,	-1000f)},
			{10,new Vector3(-360f,	150f,	-150f)},
			
			{11,new Vector3(-360f,	50f,	-500f)},
			{12,new Vector3(-360f,	-50f,	-850f)},
			{13,new Vector3(-360f,	-150f,	-1200f)},
		
			{14,new Vector3(-430f,	100f,	-350f)},
			{15,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	16,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-150f,	100f,	-250f)},
			{2,	new Vector3(-150f,	0f,		-600f)},
			{3,	new Vector3(-150f,	-100f,	-950f)},
			{4,	new Vector3(-220f,	150f,	-100f)},
			{5,	new Vector3(-220f,	50f,	-450f)},
			{6,	new Vector3(-220f,	-50f,	-800f)},
			{7,	new Vector3(-220f,	-150f,	-1150f)},
			
			{8,	new Vector3(-290f,	100f,	-300f)},
			{9,	new Vector3(-290f,	0f,		-650f)},
			{10,new Vector3(-290f,	-100f,	-1000f)},
			{11,new Vector3(-360f,	150f,	-150f)},
			
			{12,new Vector3(-360f,	50f,	-500f)},
			{13,new Vector3(-360f,	-50f,	-850f)},
			{14,new Vector3(-360f,	-150f,	-1200f)},
		
			{15,new Vector3(-430f,	100f,	-350f)},
			{16,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	17,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	50f,	-400f)},
			{2,	new Vector3(-150f,	100f,	-250f)},
			{3,	new Vector3(-150f,	0f,-600f)},
			{4,  new Vector3(-150f,	-100f,	-950f)},
			
			{5,	new Vector3(-220f,	150f,	-100f)},
			{6,	new Vector3(-220f,	50f,	-450f)},
			{7,	new Vector3(-220f,	-50f,	-800f)},
			{8,	new Vector3(-220f,	-150f,	-1150f)},
			
			{9,	new Vector3(-290f,	100f,	-300f)},
			{10,new Vector3(-290f,	0f,	-650f)},
			{11,new Vector3(-290f,	-100f,	-1000f)},
			{12,new Vector3(-360f,	150f,	-150f)},
			
			{13,new Vector3(-360f,	50f,	-500f)},
			{14,new Vector3(-360f,	-50f,	-850f)},
			{15,new Vector3(-360f,	-150f,	-1200f)},
		
			{16,new Vector3(-430f,	100f,	-350f)},
			{17,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	18,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	50f,	-400f)},
			{2,	new Vector3(-80f,	-50f,	-750f)},
			
			{3,	new Vector3(-150f,	100f,	-250f)},
			{4,	new Vector3(-150f,	0f,	-600f)},
			{5,	new Vector3(-150f,	-100f,	-950f)},
			
			{6,	new Vector3(-220f,	150f,	-100f)},
			{7,	new Vector3(-220f,	50f,	-450f)},
			{8,	new Vector3(-220f,	-50f,	-800f)},
			{9,	new Vector3(-220f,	-150f,	-1150f)},
			
			{10,new Vector3(-290f,	100f,	-300f)},
			{11,new Vector3(-290f,	0f,	-650f)},
			{12,new Vector3(-290f,	-100f,	-1000f)},
			
			{13,new Vector3(-360f,	150f,	-150f)},
			{14,new Vector3(-360f,	50f,	-500f)},
			{15,new Vector3(-360f,	-50f,	-850f)},
			{16,new Vector3(-360f,	-150f,	-1200f)},
		
			{17,new Vector3(-430f,	100f,	-350f)},
			{18,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	19,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			
			{4,	new Vector3(-150f,	100f,	-250f)},
			{5,	new Vector3(-150f,	0f,	-600f)},
			{6,	new Vector3(-150f,	-100f,	-950f)},
			
			{7,	new Vector3(-220f,	150f,	-100f)},
			{8,	new Vector3(-220f,	50f,	-450f)},
			{9,	new Vector3(-220f,	-50f,	-800f)},
			{10,new Vector3(-220f,	-150f,	-1150f)},
			
			{11,new Vector3(-290f,	100f,	-300f)},
			{12,new Vector3(-290f,	0f,	-650f)},
			{13,new Vector3(-290f,	-100f,	-1000f)},
			
			{14,new Vector3(-360f,	150f,	-150f)},
			{15,new Vector3(-360f,	50f,	-500f)},
			{16,new Vector3(-360f,	-50f,	-850f)},
			{17,new Vector3(-360f,	-150f,	-1200f)},
		
			{18,new Vector3(-430f,	100f,	-350f)},
			{19,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	20,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	21,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	0f,		-700f)},
			{21,new Vector3(-430f,	-100f,	-1050f)},
		}},
		{	22,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	0f,		-700f)},
			{21,new Vector3(-430f,	-100f,	-1050f)},
			{22,new Vector3(-500f,	50f,	-550f)},
		}},
		{	23,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	0f,		-700f)},
			{21,new Vector3(-430f,	-100f,	-1050f)},
			{22,new Vector3(-500f,	50f,	-550f)},
			{23,new Vector3(-500f,	-50f,	-900f)},
		}},
		{	24,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	0f,		-700f)},
			{21,new Vector3(-430f,	-100f,	-1050f)},
			
			{22,new Vector3(-500f,	150f,	-200f)},
			{23,new Vector3(-500f,	50f,	-550f)},
			{24,new Vector3(-500f,	-50f,	-900f)},
		}},
		{	25,	new Dictionary<int, Vector3>{
			{1,	new Vector3(-80f,	150f,	-50f)},
			{2,	new Vector3(-80f,	50f,	-400f)},
			{3,	new Vector3(-80f,	-50f,	-750f)},
			{4,	new Vector3(-80f,	-150f,	-1100f)},
			
			{5,	new Vector3(-150f,	100f,	-250f)},
			{6,	new Vector3(-150f,	0f,	-600f)},
			{7,	new Vector3(-150f,	-100f,	-950f)},
			
			{8,	new Vector3(-220f,	150f,	-100f)},
			{9,	new Vector3(-220f,	50f,	-450f)},
			{10,new Vector3(-220f,	-50f,	-800f)},
			{11,new Vector3(-220f,	-150f,	-1150f)},
			
			{12,new Vector3(-290f,	100f,	-300f)},
			{13,new Vector3(-290f,	0f,	-650f)},
			{14,new Vector3(-290f,	-100f,	-1000f)},
			
			{15,new Vector3(-360f,	150f,	-150f)},
			{16,new Vector3(-360f,	50f,	-500f)},
			{17,new Vector3(-360f,	-50f,	-850f)},
			{18,new Vector3(-360f,	-150f,	-1200f)},
		
			{19,new Vector3(-430f,	100f,	-350f)},
			{20,new Vector3(-430f,	0f,		-700f)},
			{21,new Vector3(-430f,	-100f,	-1050f)},
			
			{22,new Vector3(-500f,	150f,	-200f)},
			{23,new Vector3(-500f,	50f,	-550f)},
			{24,new Vector3(-500f,	-50f,	-900f)},
			{25,new Vector3(-500f,	-150f,	-1250f)},
		}},
	};
	/// <summary>
	/// Looks up the layout for a group of size number and returns a new dictionary of slot to
	/// position. A number with no key in battlePosition, such as 0 or 26, makes the dictionary
	/// indexer throw KeyNotFoundException; no fallback layout is chosen. In normal mode every
	/// returned position equals the table entry. In mini mode the x and y are remapped by the
	/// exact-value chains below.
	/// </summary>
	public static Dictionary<int, Vector3> GetBattlePosition(int number)
	{
		// A new dictionary is built on every call, so a caller that edits or adds entries in the
		// result does not touch the static table. Vector3 is a struct, so each stored value is its
		// own copy.
		Dictionary<int, Vector3> setting = new Dictionary<int, Vector3>();
		
		// Iterates the inner table for this group size. Each slot key from the table is written
		// once into setting, so the result has the same keys as battlePosition[number].
		foreach (KeyValuePair<int, Vector3> k in BattleGirlPositionSetting.battlePosition[number])
		{
			// Mini mode
			float posX = k.Value.x;
			// Working copies of x and y; the mini-mode branch overwrites them, while z is read
			// straight from the table when the result is stored.
			float posY = k.Value.y;
			// The setting is checked once per slot inside the loop, so every slot in one call gets
			// the same mode as long as the setting does not change mid-call.
			if(UserData.Setting_IsMiniCharacter())
			{
				// Each column moves 4 units further left per step away from x = -80. The shifts
				// are -150 to -154 (-4), -220 to -228 (-8), -290 to -302 (-12), -360 to -376
				// (-16), -430 to -450 (-20) and -500 to -524 (-24). Columns therefore end up 74
				// apart instead of 70. The -80 column matches no branch and stays at -80, which
				// fits the same pattern with a shift of 0. The tests use exact float equality,
				// which works here because every table x is one of these exact literals; any new x
				// value added to the table would pass through unchanged.
				if(posX == -150)
					posX = -154;
				else if(posX == -220)
					posX = -228;
				else if(posX == -290)
					posX = -302;
				else if(posX == -360)
					posX = -376;
				else if(posX == -430)
					posX = -450;
				else if(posX == -500)
					posX = -524;
				
				// Y values move away from 0. The mappings are 50 to 53, -50 to -53, 100 to 106,
				// -100 to -106, 150 to 156 and -150 to -153, so 150 and -150 do not move by the
				// same amount. A y of 0 matches no branch and stays 0. As with x, only the exact
				// listed values change, and any other y is kept as is.
				if(posY == 150)
					posY = 156;
				else if(posY == 50)
					posY = 53;
				else if(posY == -50)
					posY = -53;
				else if(posY == -150)
					posY = -153;
				else if(posY == 100)
					posY = 106;
				else if(posY == -100)
					posY = -106;
			}
			
			// Z is taken unchanged from the table, so mini mode only moves x and y. For example,
			// group 2 slot 1 at (-220, 50, -450) becomes (-228, 53, -450) in mini mode.
			setting[k.Key] = new Vector3(posX, posY, k.Value.z);
		}
		// The caller gets exactly one entry per slot of the chosen group, keyed as in the table,
		// for example keys 1 to 3 for number 3.
		return setting;
	}
}
