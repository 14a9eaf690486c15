/*
 * Previews a character's attack cycle, choosing the path by characterVersion. Version 2 hides the
 * other images and drives the motion controller on SRImage; other versions load four animations
 * and play them on the SsSprite under SSImage. Both paths clear queued tasks and queue a chain
 * that ends by queuing itself again, and attackCount sets the number of mid-attack steps.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class TestSSCharaController : L2_MonoBehaviour
{
	private GirlSetting.RealGirlData realGirlData;

	private SsSprite SSSprite;
	private Dictionary<string, SsAnimation> SSCache;
	private Girl2MotionController girl2MotionController;

	public void Reset(string girlId)
	{
		realGirlData = GirlSetting.GetRealGirlData(girlId, 0, 1, false, false);

		// Version 2 applies positionAdjust to SRImage and returns, so SSCache and SSSprite are not
		// set on that path.
		if (realGirlData.characterVersion == 2)
		{
			transform.Find("SRImage").localPosition = realGirlData.positionAdjust;
			Ver2Reset();
			return;
		}

		SSSprite = transform.Find("SSImage").GetComponent<SsSprite>();
		transform.Find("GirlImage").gameObject.SetActive(false);
		transform.Find("SRImage").gameObject.SetActive(false);

		SSCache = new Dictionary<string, SsAnimation>();
		SSCache["wait"] = (Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack01"] = (Asset.Load(realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack03"] = (Asset.Load(realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack02_f6"] = (Asset.Load(realGirlData.imageFileName + "_attack02_f6_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

		SSSprite.transform.localPosition = realGirlData.positionAdjust;
		gameObject.SetActive(true);
		// Runs before SetAnimation so the new chain is not queued on top of one left by an earlier
		// Reset.
		TaskAllClear();
		SetAnimation();
	}

	private void Ver2Reset()
	{
		transform.Find("SSImage").gameObject.SetActive(false);
		transform.Find("GirlImage").gameObject.SetActive(false);

		girl2MotionController = transform.Find("SRImage").GetComponent<Girl2MotionController>();
		girl2MotionController.Reset(realGirlData);
		girl2MotionController.gameObject.SetActive(true);

		gameObject.SetActive(true);
		TaskAllClear();
		SetVer2Animation();
	}

	private void SetAnimation()
	{
		// The version-2 path hides SSImage, so it is activated again here on each cycle.
		transform.Find("SSImage").gameObject.SetActive(true);
		SSSprite.PlayCount = 0;
		SSSprite.Animation = SSCache["wait"];

		AddWaitTask("animation", 3f, () =>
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

		// Queues attackCount - 1 extra attack02_f6 steps: with attackCount 3 the loop runs for i =
		// 2 and 3, and with 1 or less it adds none. Each step waits attackAnimationFrameCount *
		// 0.033, so 30 frames give 0.99.
		for (int i = 2; i <= realGirlData.attackCount; i++)
		{
			AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
			{
			}, () =>
			{
				SSSprite.PlayCount = 0;
				SSSprite.Animation = SSCache["attack02_f6"];
			});
		}

		AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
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

	private void SetVer2Animation()
	{
		girl2MotionController.SetWaitMotion();

		AddWaitTask("animation", 3f, () =>
		{
		}, () =>
		{
			girl2MotionController.SetAttackInMotion();
		});

		AddWaitTask("animation", 0.25f, () =>
		{
		}, () =>
		{
			girl2MotionController.SetAttackLoopMotion();
		});

		// Uses the same repeat count and per-step wait as SetAnimation, restarting the loop motion
		// on each step.
		for (int i = 2; i <= realGirlData.attackCount; i++)
		{
			AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
			{
			}, () =>
			{
				girl2MotionController.SetAttackLoopMotion();
			});
		}

		AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
		{
		}, () =>
		{
			girl2MotionController.SetAttackOutMotion();
		});

		AddWaitTask("animation", 0.2f, () =>
		{
		}, () =>
		{
			SetVer2Animation();
		});
	}
}
