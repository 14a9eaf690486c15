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

		public void Start(string dataDir, string serverUrl, bool debug, DateTime? date = null)
		{
			Engine.Reset();
			Engine.dataPath = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(Engine.dataPath);
			com.dornetro.unityLibraries.L2.Debug.isEnableDebug = debug;
			if (serverUrl == null)
			{
				server = new GameServer.Server();
				// The stand-in's clock starts on the given day at the current time of day (Japan's, as the game's dates are).
				if (date != null) server.State.TimeOffset = (long)(date.Value - GameServer.State.Jst(server.State.Now).Date).TotalSeconds;
				server.Start();
				serverUrl = server.Url;
				Console.WriteLine("server: " + serverUrl);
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
			GameObject go = Find(path, "tap");
			if (go == null) return false;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		// A finger put down on (true) or lifted from (false) the object at path: NGUI's OnPress; it stays down across frames.
		public bool Press(string path, bool down)
		{
			GameObject go = Find(path, down ? "press" : "release");
			go?.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
			return go != null;
		}

		// The keyboard's text in the UIInput at path.
		public bool Type(string path, string text)
		{
			GameObject go = Find(path, "type");
			if (go != null) go.GetComponent<UIInput>().value = text;
			return go != null;
		}

		// The app goes to the background, the stand-in's clock moves the given seconds ahead, and the app comes back.
		public bool Away(int seconds)
		{
			if (server == null)
			{
				Console.WriteLine("Error: away: the server's clock is not the player's own (--server)");
				return false;
			}
			Engine.Pause(true);
			server.State.TimeOffset += seconds;
			Engine.Pause(false);
			return true;
		}

		// The active object at path (null with an error line when there is none); a step #N is the N-th active child (from 1) of the one before it.
		static GameObject Find(string path, string command)
		{
			string[] steps = path.Split('/');
			int first = Array.FindIndex(steps, s => s.StartsWith("#"));
			GameObject go = GameObject.Find(first < 0 ? path : string.Join("/", steps, 0, first));
			for (int i = first; i >= 0 && i < steps.Length && go != null; i++)
			{
				var children = go.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf);
				go = steps[i].StartsWith("#") ? children.ElementAtOrDefault(int.TryParse(steps[i].Substring(1), out int n) ? n - 1 : -1) : children.FirstOrDefault(g => g.name == steps[i]);
			}
			if (go == null) Console.WriteLine("Error: " + command + ": no active object at " + path);
			return go;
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
