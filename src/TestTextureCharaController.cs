/*
 * Previews a version-1 character with two renderers: the wait and attack02_f6 phases are flip-book
 * frames drawn on the GirlImage SpriteRenderer from Update, while attack01 and attack03 play as
 * SsSprite animations. Reset loads both sets, and SetAnimation queues the timed chain that
 * switches which object is active. FrameAnimation advances the current flip-book frame by elapsed
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class TestTextureCharaController : L2_MonoBehaviour
{
	private GirlSetting.RealGirlData realGirlData;

	private SsSprite SSSprite;
	private Dictionary<string, SsAnimation> SSCache;
	private SpriteRenderer girlImageSprite;
	private Dictionary<string, Sprite> spriteCache;

	private string animationAction = string.Empty;
	private bool animationLoopEnable;
	/// <summary>
	/// Holds the last frame index for each flip-book action; a count above it wraps or holds. Reset
	/// overwrites the attack02_f6 entry with the character's frame count.
	/// </summary>
	private Dictionary<string, int> animationFrameCount = new Dictionary<string, int>(){
		{"wait", 32},
		{"attack02_f6", 5}
	};
	/// <summary>
	/// Holds the index of the frame being shown and the time left before the next one; both are
	/// reset at the start of each flip-book phase.
	/// </summary>
	private int animatingFrameCount;
	private float animatingFrameWait;

	public void Reset(string girlId)
	{
		realGirlData = GirlSetting.GetRealGirlData(girlId, 0, 1, false, false);

		// Only version 1 is handled. Other versions return with nothing loaded, and
		// animationAction is cleared, so Update does nothing.
		if (realGirlData.characterVersion != 1)
		{
			TaskAllClear();
			animationAction = string.Empty;
			return;
		}

		SSSprite = transform.Find("SSImage").GetComponent<SsSprite>();
		girlImageSprite = transform.Find("GirlImage").GetComponent<SpriteRenderer>();
		transform.Find("GirlImage").gameObject.SetActive(false);
		transform.Find("SRImage").gameObject.SetActive(false);

		SSCache = new Dictionary<string, SsAnimation>();
		SSCache["wait"] = (Asset.Load(realGirlData.imageFileName + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack01"] = (Asset.Load(realGirlData.imageFileName + "_attack01_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
		SSCache["attack03"] = (Asset.Load(realGirlData.imageFileName + "_attack03_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;

		spriteCache = new Dictionary<string, Sprite>();
		Sprite[] textureSprite = Asset.LoadAllSprite(realGirlData.imageTextureName);
		// Frame sprites are keyed by name with a four-digit index, so frame 7 gets the suffix
		// "0007". The bound is inclusive, so 5 frames load indices 0 to 5, and Array.Find stores
		// null for any name missing from the texture.
		for (int i = 0; i <= realGirlData.attackAnimationFrameCount; i++)
		{
			spriteCache[realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", i)] = Array.Find(textureSprite, (Sprite sprite) =>
			{
				return sprite.name.Equals(realGirlData.imageFileName + "_attack02_f6" + string.Format("{0:D4}", i));
			});
		}

		// The wait set is fixed at 33 sprites, indices 0 to 32, matching the 32 in
		// animationFrameCount.
		for (int i = 0; i <= 32; i++)
		{
			spriteCache[realGirlData.imageFileName + "_wait" + string.Format("{0:D4}", i)] = Array.Find(textureSprite, (Sprite sprite) =>
			{
				return sprite.name.Equals(realGirlData.imageFileName + "_wait" + string.Format("{0:D4}", i));
			});
		}

		// FrameAnimation applies this flag to both flip-book actions, not only to the attack.
		animationLoopEnable = !realGirlData.antiAttackAnimationLoop;
		animationFrameCount["attack02_f6"] = realGirlData.attackAnimationFrameCount;

		SSSprite.transform.localPosition = realGirlData.positionAdjust;
		girlImageSprite.transform.localPosition = realGirlData.positionAdjust;
		gameObject.SetActive(true);
		TaskAllClear();
		SetAnimation();
	}

	private void Update()
	{
		if (animationAction == "wait" || animationAction == "attack02_f6")
		{
			FrameAnimation();
		}
	}

	private void SetAnimation()
	{
		animationAction = "wait";
		animatingFrameCount = 0;
		// The first frame waits 0.017 before advancing; later frames use the 0.020 set in
		// FrameAnimation.
		animatingFrameWait = 0.017f;
		girlImageSprite.sprite = spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];

		SSSprite.gameObject.SetActive(false);
		transform.Find("GirlImage").gameObject.SetActive(true);
		SSSprite.PlayCount = 0;
		SSSprite.Animation = SSCache["wait"];

		AddWaitTask("animation", 3f, () =>
		{
		}, () =>
		{
			SSSprite.PlayCount = 1;
			SSSprite.Animation = SSCache["attack01"];
			transform.Find("GirlImage").gameObject.SetActive(false);
			SSSprite.gameObject.SetActive(true);
		});

		AddWaitTask("animation", 0.25f, () =>
		{
		}, () =>
		{
			animationAction = "attack02_f6";
			animatingFrameCount = 0;
			animatingFrameWait = 0.017f;
			girlImageSprite.sprite = spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];

			transform.Find("GirlImage").gameObject.SetActive(true);
			SSSprite.gameObject.SetActive(false);
		});

		// Each extra step rewinds the flip-book to frame 0 without changing animationAction,
		// giving attackCount passes in total.
		for (int i = 2; i <= realGirlData.attackCount; i++)
		{
			AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
			{
			}, () =>
			{
				animatingFrameCount = 0;
				animatingFrameWait = 0.017f;
				girlImageSprite.sprite = spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];
			});
		}

		AddWaitTask("animation", realGirlData.attackAnimationFrameCount * 0.033f, () =>
		{
		}, () =>
		{
			SSSprite.PlayCount = 1;
			SSSprite.Animation = SSCache["attack03"];
			transform.Find("GirlImage").gameObject.SetActive(false);
			SSSprite.gameObject.SetActive(true);
		});

		AddWaitTask("animation", 0.2f, () =>
		{
		}, () =>
		{
			SetAnimation();
		});
	}

	private void FrameAnimation()
	{
		// Unity's == null is also true once the renderer has been destroyed.
		if (girlImageSprite == null)
		{
			return;
		}

		// Advances at most one frame per Update call, even if deltaTime spans several 0.020
		// periods.
		animatingFrameWait -= Time.deltaTime;
		if (animatingFrameWait > 0)
		{
			return;
		}

		animatingFrameWait = 0.020f;

		animatingFrameCount++;

		// Past the last index the count wraps to 0 when looping, or steps back to hold the last
		// frame; with 5 attack frames, count 6 becomes 0 or 5.
		if (animationFrameCount[animationAction] < animatingFrameCount)
		{
			if (animationLoopEnable)
			{
				animatingFrameCount = 0;
			}
			else
			{
				animatingFrameCount--;
			}
		}

		if (animationAction == "wait")
		{
			// Wait shows only even frames and never index 32, so it cycles 0, 2, ..., 30. When
			// looping, 31 and 32 return early and 33 wraps to 0. Without looping, the count sticks
			// at 32 and the frame 30 image stays.
			if (animatingFrameCount == 32 || animatingFrameCount % 2 != 0)
			{
				return;
			}
			
			girlImageSprite.sprite = spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];

			return;
		}

		girlImageSprite.sprite = spriteCache[realGirlData.imageFileName + "_" + animationAction + string.Format("{0:D4}", animatingFrameCount)];
	}
}
