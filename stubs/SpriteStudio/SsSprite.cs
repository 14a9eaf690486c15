// Stand-in for SpriteStudio's SsSprite player: holds its animation and steps AnimFrame by
// Time.deltaTime x FPS; after PlayCount plays (0 = loop) it stops on the last frame. Nothing is drawn.
using UnityEngine;

public class SsSprite : MonoBehaviour
{
	[SerializeField] SsAnimation anim = new SsAnimation();
	[SerializeField] int playCount;
	int played;
	bool paused;

	public float AnimFrame;

	public SsAnimation Animation {
		get { return anim; }
		set { anim = value; AnimFrame = 0; played = 0; }
	}

	public int PlayCount {
		get { return playCount; }
		set { playCount = value; played = 0; }
	}

	public void Play()
	{
		paused = false;
	}

	public void Pause()
	{
		paused = true;
	}

	void Update()
	{
		if (paused || anim == null || (playCount > 0 && played >= playCount)) return;
		AnimFrame += Time.deltaTime * anim.FPS;
		if (AnimFrame <= anim.EndFrame) return;
		if (playCount > 0 && ++played >= playCount) AnimFrame = anim.EndFrame;
		else AnimFrame %= anim.EndFrame + 1;
	}
}
