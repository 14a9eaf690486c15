using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	public static class SystemInfo {
		private static int countFrame;
		private static float countStart;
		private static long fps;

		// Frames per second of real time, counted over the last whole second.
		public static long GetFPS() {
			if (Time.frameCount < countFrame) {
				countFrame = 0;
				countStart = 0;
			}
			float passed = Time.realtimeSinceStartup - countStart;
			if (passed >= 1f) {
				fps = (long)System.Math.Round((Time.frameCount - countFrame) / passed);
				countFrame = Time.frameCount;
				countStart = Time.realtimeSinceStartup;
			}
			return fps;
		}
	}
}
