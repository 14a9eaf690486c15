// Stand-in for NGUI's UIPanel, UIScrollView and UIDragScrollView: they hold the clip offset and
// scroll view the game sets; nothing is clipped or scrolled.
using UnityEngine;

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
