using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// Runs the game-server requests: each attempt is a Task that this hidden object checks once a frame,
	// so the callbacks run on the game's frame loop.
	public class LGSRequestRunner : MonoBehaviour {
		private static readonly HttpClient client = new HttpClient();
		private static LGSRequestRunner instance;

		private class Request {
			public string url;
			public Dictionary<string, string> form;
			public int retryCount;
			public float timeout;
			public Action<string> onText;
			public Action onError;
			public Task<string> task;
		}
		private readonly List<Request> requests = new List<Request>();

		// A GET when form is null, otherwise a POST of the form (application/x-www-form-urlencoded).
		// onText gets the body of a 200 reply; after retryCount more failed attempts, onError runs.
		public static void Send(string url, Dictionary<string, string> form, int retryCount, float timeout, Action<string> onText, Action onError) {
			if(instance == null) {
				GameObject go = new GameObject("L2_LGSRequestRunner");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<LGSRequestRunner>();
			}
			Request request = new Request { url = url, form = form, retryCount = retryCount, timeout = timeout, onText = onText, onError = onError };
			request.task = Fetch(request);
			instance.requests.Add(request);
		}

		private static async Task<string> Fetch(Request request) {
			using(CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(request.timeout)))
			using(HttpResponseMessage response = request.form == null
				? await client.GetAsync(request.url, cts.Token)
				: await client.PostAsync(request.url, new FormUrlEncodedContent(request.form), cts.Token)) {
				if(response.StatusCode != HttpStatusCode.OK) return null;
				return await response.Content.ReadAsStringAsync(cts.Token);
			}
		}

		void Update() {
			for(int i = 0; i < requests.Count; i++) {
				Request request = requests[i];
				if(!request.task.IsCompleted) continue;
				requests.RemoveAt(i--);
				string text = request.task.Status == TaskStatus.RanToCompletion ? request.task.Result : null;
				if(text != null) {
					request.onText(text);
				} else if(request.retryCount-- > 0) {
					request.task = Fetch(request);
					requests.Add(request);
				} else {
					request.onError();
				}
			}
		}
	}
}
