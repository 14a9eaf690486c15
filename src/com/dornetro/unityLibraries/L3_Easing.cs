/*
 * Exposes the L2.Easing curves as delegate fields under L3 names, each field bound to its L2
 * method by the static initializer.
 */
using System;
using Easing = com.dornetro.unityLibraries.L2.Easing;

// The L3 names of the easing curves (see L2.Easing).
public static class L3_Easing {
	/// <summary>
	/// These fields are writable, so assigning one changes only what later reads of that L3 field
	/// get, not L2.Easing itself.
	/// </summary>
	public static Func<float, float, float, float, float> Linear = Easing.Linear;
	public static Func<float, float, float, float, float> QuadraticIn = Easing.QuadraticIn;
	public static Func<float, float, float, float, float> QuadraticOut = Easing.QuadraticOut;
	public static Func<float, float, float, float, float> QuarticOut = Easing.QuarticOut;
	public static Func<float, float, float, float, float> QuinticOut = Easing.QuinticOut;
	public static Func<float, float, float, float, float> QuinticJump = Easing.QuinticJump;
}
