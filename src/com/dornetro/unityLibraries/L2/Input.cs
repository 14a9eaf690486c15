/*
 * Returns Unity's current mouse position, read straight from UnityEngine.Input.
 */
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	public static class Input {
		public static Vector3 GetMousePosition() {
			return UnityEngine.Input.mousePosition;
		}
	}
}
