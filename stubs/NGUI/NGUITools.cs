// Stand-in for NGUI's NGUITools: only AddWidgetCollider, which gives the object a BoxCollider.
using UnityEngine;

public static class NGUITools
{
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		return box != null ? box : go.AddComponent<BoxCollider>();
	}
}
