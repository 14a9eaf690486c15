// Stand-in for NGUI's UIRect and UIWidget: components that hold what the game sets and reads; nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void MakePixelPerfect()
	{
	}
}
