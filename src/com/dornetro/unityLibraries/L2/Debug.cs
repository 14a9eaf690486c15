namespace com.dornetro.unityLibraries.L2 {
	// The framework's log: UnityEngine.Debug, and the debug switch (off unless the build or the player turns it on).
	public static class Debug {
		public static bool isEnableDebug = false;

		public static void Log(object message) {
			UnityEngine.Debug.Log(message);
		}

		public static void LogWarning(object message) {
			UnityEngine.Debug.LogWarning(message);
		}

		public static void LogError(object message) {
			UnityEngine.Debug.LogError(message);
		}
	}
}
