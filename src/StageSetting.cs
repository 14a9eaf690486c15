/*
 * Static fields for the partial StageSetting class: returned data, scratch settings and an
 * int-keyed stage table.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StageSetting
{
	//데이터 반환
	static RealStageData returnRealStageData;
	static RealEnemyData returnRealEnemyData;

	/// <summary>
	/// Static, so these values persist between calls and are shared by all callers.
	/// </summary>
	static StageSettingBase stageSetting_temp;
	static EnemySettingBase enemySetting_temp;

	//스테이지 데이터 테이블
	static Dictionary<int,StageSettingBase> stageSettings;

}
