// A stand-in for the game's server: an HTTP server on 127.0.0.1 that answers the LGS paths, the API2
// modes and the asset bundles that the game calls, from the request and a small in-memory state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace GameServer {
	public class Server {
		public readonly State State = new State();
		public string Url { get; private set; }

		private readonly int port;
		private readonly Lgs lgs;
		private readonly Api2 api2;
		private HttpListener listener;
		private Thread thread;

		// port 0: a free port.
		public Server(int port = 0) {
			this.port = port;
			lgs = new Lgs(State);
			api2 = new Api2(State);
		}

		public void Start() {
			int p = port;
			if(p == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				p = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + p + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			HttpListener l = listener;
			thread = new Thread(() => Loop(l)) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop() {
			if(listener == null) return;
			listener.Close();
			listener = null;
			thread.Join();
		}

		private void Loop(HttpListener l) {
			while(true) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext();
				} catch(Exception) {
					return;
				}
				Handle(ctx);
			}
		}

		private void Handle(HttpListenerContext ctx) {
			int status = 200;
			string body;
			try {
				lock(State) body = Route(ctx.Request);
				if(body == null) status = 404;
			} catch(Fail f) {
				status = f.Status;
				body = null;
			} catch(Exception e) {
				status = 500;
				body = e.Message;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
			try {
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			} catch(Exception) {
			}
		}

		// null: no such path (404).
		private string Route(HttpListenerRequest req) {
			string path = req.Url.AbsolutePath.TrimStart('/');
			if(req.HttpMethod == "GET" && path.StartsWith("assetbundle/") && path.Length > 12) {
				// A bundle's list of asset names; the client makes a blank placeholder of whatever it loads from it.
				return "";
			}
			if(req.HttpMethod == "GET" && path == "API2/api.html") return api2.Handle(Query(req.RawUrl));
			if(req.HttpMethod != "POST") return null;
			Dictionary<string, string> form = Form(new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd());
			string json;
			form.TryGetValue("json", out json);
			return lgs.Handle(path, JsonText.Parse(json));
		}

		// The form's fields (application/x-www-form-urlencoded).
		private static Dictionary<string, string> Form(string body) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach(string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int i = pair.IndexOf('=');
				if(i < 0) d[WebUtility.UrlDecode(pair)] = "";
				else d[WebUtility.UrlDecode(pair.Substring(0, i))] = WebUtility.UrlDecode(pair.Substring(i + 1));
			}
			return d;
		}

		// The query's fields as the client writes them: Base64 unescaped, so a '+' stays a '+'.
		private static Dictionary<string, string> Query(string rawUrl) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			int q = rawUrl.IndexOf('?');
			if(q < 0) return d;
			foreach(string pair in rawUrl.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int i = pair.IndexOf('=');
				if(i > 0) d[pair.Substring(0, i)] = Uri.UnescapeDataString(pair.Substring(i + 1));
			}
			return d;
		}
	}

	// A refusal answered with an HTTP error status (or, in API2, an error code).
	public class Fail : Exception {
		public readonly int Status;
		public Fail(int status) { Status = status; }
	}

	// A request's JSON fields as text.
	public class Args : Dictionary<string, string> {
		public string Raw = "";
		public string Text(string key) { string v; return TryGetValue(key, out v) ? v : ""; }
		public int Int(string key) { int v; return int.TryParse(Text(key), out v) ? v : 0; }
		public long Long(string key) { long v; return long.TryParse(Text(key), out v) ? v : 0; }
	}

	public static class JsonText {
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string Serialize(object o) { return JsonSerializer.Serialize(o, options); }

		public static Dictionary<string, object> Object(params object[] keyValues) {
			Dictionary<string, object> d = new Dictionary<string, object>();
			for(int i = 0; i < keyValues.Length; i += 2) d[(string)keyValues[i]] = keyValues[i + 1];
			return d;
		}

		// An empty text is an empty request; anything that is not a JSON object is refused.
		public static Args Parse(string json) {
			Args a = new Args { Raw = json ?? "" };
			if(string.IsNullOrWhiteSpace(json)) return a;
			try {
				using(JsonDocument doc = JsonDocument.Parse(json)) {
					if(doc.RootElement.ValueKind != JsonValueKind.Object) throw new Fail(400);
					foreach(JsonProperty p in doc.RootElement.EnumerateObject()) {
						a[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
					}
				}
			} catch(JsonException) {
				throw new Fail(400);
			}
			return a;
		}
	}

	// The protocol's encoding, as the client's L2.Blowfish: Blowfish ECB, PKCS7, the key's UTF-8 bytes, Base64; bad text decodes to "".
	public static class Blowfish {
		public static string Encode(string text, string key) {
			return Convert.ToBase64String(Process(true, Encoding.UTF8.GetBytes(text), key));
		}

		public static string Decode(string text, string key) {
			try {
				return new UTF8Encoding(false, true).GetString(Process(false, Convert.FromBase64String(text), key));
			} catch(Exception) {
				return "";
			}
		}

		private static byte[] Process(bool encrypt, byte[] input, string key) {
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
			cipher.Init(encrypt, new KeyParameter(Encoding.UTF8.GetBytes(key)));
			return cipher.DoFinal(input);
		}
	}
}
