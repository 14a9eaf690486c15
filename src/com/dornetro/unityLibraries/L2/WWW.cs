using System;

namespace com.dornetro.unityLibraries.L2 {
	public class WWW {
		// A GET of url; onText gets the body of a 200 reply, onError runs after retryCount more failed attempts.
		public static void GetServerResponceAsync(string url, int retryCount, float timeout, Action<string> successAction, Action errorAction) {
			LGSRequestRunner.Send(url, null, retryCount, timeout, successAction, errorAction);
		}
	}
}
