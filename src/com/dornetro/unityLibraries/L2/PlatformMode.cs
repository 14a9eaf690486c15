/*
 * The platforms the framework tells apart; Android selects the Google Play store page.
 */
namespace com.dornetro.unityLibraries.L2 {
	public enum PlatformMode {
		iOS,
		Android
	}
}
