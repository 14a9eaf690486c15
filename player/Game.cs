using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using LGS = com.dornetro.unityLibraries.L2.LGS;

namespace Player
{
	// Unity's part of a run: loads BootScene, runs frames at 60 a second, delivers taps and shows the screen as text.
	// The game-server stand-in is started here unless a server URL is given.
	public class Game : IDisposable
	{
		public GameServer.Server server;
		public string serverUrl;
		string scene;
		double nextFrame;
		readonly Stopwatch clock = Stopwatch.StartNew();

		public void Start(string dataDir, string serverUrl, bool debug)
		{
			Engine.Reset();
			Engine.dataPath = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(Engine.dataPath);
			com.dornetro.unityLibraries.L2.Debug.isEnableDebug = debug;
			if (serverUrl == null)
			{
				server = new GameServer.Server();
				server.Start();
				serverUrl = server.Url;
			}
			this.serverUrl = serverUrl;
			scene = null;
			Scenes.Register();
			// The attack effects' frames (AttackEffectSetting names each effect and its frame count) in their sprite sheet.
			Engine.spriteSheets["AttackEffectTexture_1"] = AttackEffectSetting.effectSetting.SelectMany(e => Enumerable.Range(1, e.Value.frameCount).Select(i => e.Key + "_" + i)).ToArray();
			// Each walking cat's frames (WalkCatController reads WalkCat_<id>[Dash]_<direction 1-4>_<frame 1-8>) in its sheet WalkCatSprite_<id>.
			foreach (string id in ((System.Collections.IDictionary)typeof(WalkCatSetting).GetField("walkCatBaseData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Keys)
				Engine.spriteSheets["WalkCatSprite_" + id] = (from dash in new[] { "", "Dash" } from d in Enumerable.Range(1, 4) from f in Enumerable.Range(1, 8) select "WalkCat_" + id + dash + "_" + d + "_" + f).ToArray();
			SceneManager.LoadScene("BootScene");
		}

		// Runs n frames (fewer when the game quits), each 1/60 s of real time as the game's server replies come in real time.
		public void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quitRequested; i++)
			{
				double wait = nextFrame - clock.Elapsed.TotalMilliseconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromMilliseconds(wait));
				nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalMilliseconds) + 1000.0 / 60;
				Engine.Step();
				// The code names its own server (Initializer.GlobalInitialize): every run talks to the stand-in instead.
				if (LGS.serverURL != null && LGS.serverURL != serverUrl) LGS.serverURL = serverUrl;
				if (Application.loadedLevelName != scene)
				{
					scene = Application.loadedLevelName;
					if (Scenes.extras.TryGetValue(scene, out var extras))
						foreach (var extra in extras)
						{
							GameObject go = Engine.GetRootObjects().Find(g => g.name == extra.root);
							if (go != null && go.GetComponent(extra.component) == null) go.AddComponent(extra.component);
						}
				}
			}
		}

		// NGUI's touch on the object at path: OnPress(true), OnClick, OnPress(false). False when no active object is there.
		public bool Tap(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
			{
				Console.WriteLine("Error: tap: no active object at " + path);
				return false;
			}
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		// The loaded scene, the active layouts and the text of every active UILabel under them (path: text).
		public string Screen()
		{
			var text = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
			foreach (GameObject root in Engine.GetRootObjects())
			{
				if (!root.activeInHierarchy || !Array.Exists(root.GetComponentsInChildren<L2_LayoutController>(), l => l.gameObject == root)) continue;
				text.Append("layout: " + root.name + "\n");
				foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
					if (label.enabled) text.Append("  " + PathOf(label) + ": " + (label.text ?? "").Replace("\n", "\\n") + "\n");
				// The game's number images (ImageNumber, ImageNumber2, ImageNumber2US) show the digits of the number last set.
				foreach (MonoBehaviour number in root.GetComponentsInChildren<MonoBehaviour>())
					if (number.GetType().Name.StartsWith("ImageNumber") && number.GetType().GetField("setNumberString", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(number) is string digits)
						text.Append("  " + PathOf(number) + ": " + digits + "\n");
			}
			return text.ToString();
		}

		static string PathOf(Component c)
		{
			string path = c.name;
			for (Transform t = c.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			return path;
		}

		// The run ends as a Unity player quits: PlayerPrefs are written, the server stand-in stops.
		public void Dispose()
		{
			PlayerPrefs.Save();
			server?.Stop();
			server = null;
		}
	}
}
