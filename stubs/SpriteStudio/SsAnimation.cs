// Stand-in for SpriteStudio's SsAnimation and SsCurveParams: an animation is only its length
// (EndFrame at FPS frames a second); no key frames are kept.
public class SsAnimation
{
	public int FPS = 30;
	public int EndFrame = 29;
}

public class SsCurveParams
{
}
