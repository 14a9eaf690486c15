namespace com.dornetro.unityLibraries.L2 {
	// Imported by name (Initializer.cs); the game takes nothing from it.
	public static class Logger {
	}
}
