// Stand-in for NGUI's UITexture: holds the texture it is given; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
