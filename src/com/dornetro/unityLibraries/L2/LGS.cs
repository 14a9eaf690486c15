using System;
using System.Collections.Generic;
using System.Text.Json;

namespace com.dornetro.unityLibraries.L2 {
	// The game-server client: a POST of the call's json and its four key strings to serverURL + path.
	public partial class LGS {
		public static string serverURL;

		public static PlatformMode platformMode {
			get { return Globals.platformMode; }
		}

		public static void APIRequestSimpleText(string path, string json, string key1, string key2, string key3, string key4,
			int retryCount, float timeout, Action<string> successAction, Action errorAction) {
			Dictionary<string, string> form = new Dictionary<string, string> {
				{ "json", json }, { "key1", key1 }, { "key2", key2 }, { "key3", key3 }, { "key4", key4 }
			};
			LGSRequestRunner.Send(serverURL + path, form, retryCount, timeout, successAction, errorAction);
		}

		// The reply is a JSON object; each value is handed on as text. A reply that is not one is a failure.
		public static void APIRequestStringDictionary(string path, string json, string key1, string key2, string key3, string key4,
			int retryCount, float timeout, Action<Dictionary<string, string>> successAction, Action errorAction) {
			APIRequestSimpleText(path, json, key1, key2, key3, key4, retryCount, timeout, (text) => {
				Dictionary<string, string> dic = new Dictionary<string, string>();
				try {
					using(JsonDocument doc = JsonDocument.Parse(text)) {
						foreach(JsonProperty p in doc.RootElement.EnumerateObject()) {
							dic[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
						}
					}
				} catch(Exception) {
					errorAction();
					return;
				}
				successAction(dic);
			}, errorAction);
		}
	}
}
