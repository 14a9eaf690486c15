using System;

namespace com.dornetro.unityLibraries.L2 {
	// Easing curves of (t, start, change, duration): the value at time t of a tween that moves from start to
	// start + change in duration seconds.
	public static class Easing {
		public static Func<float, float, float, float, float> Linear = (t, b, c, d) => c * t / d + b;
		public static Func<float, float, float, float, float> QuadraticIn = (t, b, c, d) => c * Pow(t / d, 2) + b;
		public static Func<float, float, float, float, float> QuadraticOut = (t, b, c, d) => c * (1 - Pow(1 - t / d, 2)) + b;
		public static Func<float, float, float, float, float> QuadraticInOut = (t, b, c, d) => t / d < 0.5f ? c * 2 * Pow(t / d, 2) + b : c * (1 - 2 * Pow(1 - t / d, 2)) + b;
		public static Func<float, float, float, float, float> QuarticIn = (t, b, c, d) => c * Pow(t / d, 4) + b;
		public static Func<float, float, float, float, float> QuarticOut = (t, b, c, d) => c * (1 - Pow(1 - t / d, 4)) + b;
		public static Func<float, float, float, float, float> QuinticIn = (t, b, c, d) => c * Pow(t / d, 5) + b;
		public static Func<float, float, float, float, float> QuinticOut = (t, b, c, d) => c * (1 - Pow(1 - t / d, 5)) + b;
		// Up to start + change at half time and back down to start at the end (a hop).
		public static Func<float, float, float, float, float> QuinticJump = (t, b, c, d) => c * (1 - Pow(Math.Abs(2 * t / d - 1), 5)) + b;

		private static float Pow(float x, int n) {
			return (float)Math.Pow(x, n);
		}
	}
}
