using UnityEngine;

// The object that the game puts its own full-screen objects under, one a scene (made when first asked for).
public static class L2_LayoutRoot {
	private static GameObject root;

	public static GameObject lyaoutRootObject {
		get {
			if (root == null) root = new GameObject("L2_LayoutRoot");
			return root;
		}
	}
}
