// Stand-in for NGUI's UIBasicSprite, UISprite and UIAtlas: they hold the sprite name and atlas; nothing is drawn.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UIAtlas : MonoBehaviour
{
}
