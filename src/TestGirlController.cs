/*
 * Loads four animations for a character and loops them on one sprite: wait, then attack01, then
 * attack02_f6, then attack03, after which SetAnimation queues the same chain again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class TestGirlController : L2_MonoBehaviour
{
	private GirlSetting.RealGirlData realGirlData;

	private SsSprite SSSprite;
	private Dictionary<string, SsAnimation> SSCache;

	public void Reset(string girlId)
	{
		realGirlData = GirlSetting.GetRealGirlData(girlId, 0, 1, false, false);
		SSSprite = transform.Find("SSImage").GetComponent<SsSprite>();

		UnityEngine.Debug.Log(realGirlData.imageFileName);

		SSCache = new Dictionary<string, SsAnimation>();
		// Each clip comes from a loaded prefab named from imageFileName plus a suffix; if a load
		// returns no GameObject, the as cast yields null and GetComponent throws.
		SSCache["wait"] = (Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack01"] = (Asset.Load(realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack03"] = (Asset.Load(realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack02_f6"] = (Asset.Load(realGirlData.imageFileName + "_attack02_f6_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

		SetAnimation();
	}

	private void SetAnimation()
	{
		SSSprite.PlayCount = 0;
		SSSprite.Animation = SSCache["wait"];

		// All four tasks share the key "animation". The first waits a random time between 3 and 5
		// before attack01. The wait and attack02_f6 clips are set with PlayCount 0, while attack01
		// and attack03 use 1.
		AddWaitTask("animation", UnityEngine.Random.Range(3f, 5f), () =>
		{
		}, () =>
		{
			SSSprite.PlayCount = 1;
			SSSprite.Animation = SSCache["attack01"];
		});

		AddWaitTask("animation", 0.25f, () =>
		{
		}, () =>
		{
			SSSprite.PlayCount = 0;
			SSSprite.Animation = SSCache["attack02_f6"];
		});

		AddWaitTask("animation", 2f, () =>
		{
		}, () =>
		{
			SSSprite.PlayCount = 1;
			SSSprite.Animation = SSCache["attack03"];
		});

		AddWaitTask("animation", 0.2f, () =>
		{
		}, () =>
		{
			SetAnimation();
		});
	}
}
