// Stand-in for Unity's player loop (not a Unity type): the scene table, frames (Engine.Step), life-cycle calls by reflection, coroutines, Invoke and end-of-frame Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<(float time, Object obj)> timedDestroys = new List<(float, Object)>();
		internal static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
		static readonly Dictionary<string, (string name, Type component)[]> scenes = new Dictionary<string, (string, Type)[]>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static string loadedLevel = "", pendingScene;

		/// <summary>What Application.persistentDataPath returns (PlayerPrefs are kept there).</summary>
		public static string dataPath = Path.Combine(Path.GetTempPath(), "unity-player-data");
		/// <summary>The sprites that a sprite sheet holds, by sheet name (Resources.LoadAll): the art is missing, so the player names them.</summary>
		public static readonly Dictionary<string, string[]> spriteSheets = new Dictionary<string, string[]>();
		/// <summary>Where the pointer is (Input.mousePosition); a test moves it for a swipe.</summary>
		public static Vector3 mousePosition;
		/// <summary>Raised by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>
		/// Unity loads a scene from its built scene file, but here a scene is only this list of
		/// root names and component types, which LoadScene builds.
		/// </summary>
		public static void RegisterScene(string scene, params (string name, Type component)[] roots) { scenes[scene] = roots; }

		public static List<GameObject> GetRootObjects() { return objects.FindAll(go => go.transform.parentTransform == null && !go.destroyed); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); timedDestroys.Clear(); assets.Clear(); scenes.Clear();
			loadedLevel = ""; pendingScene = null; quitRequested = false;
			Time.Reset();
			PlayerPrefs.prefs = null;
		}

		public static void Step()
		{
			if (pendingScene != null) LoadScene();
			Time.Advance();
			var behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && Running(mb))
				{
					mb.started = true;
					if (Invoke(mb, "Start", null, false, out object result) && result is IEnumerator routine) mb.StartCoroutine(routine);
				}
			foreach (MonoBehaviour mb in behaviours) if (mb.started && Running(mb)) Call(mb, "Update");
			RunCoroutines(false);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.due) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (MonoBehaviour mb in behaviours) if (mb.started && Running(mb)) Call(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (var d in timedDestroys.ToArray()) if (Time.time >= d.time) { timedDestroys.Remove(d); Object.Destroy(d.obj); }
			FlushDestroys();
		}

		static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabledField && mb.gameObject.activeInHierarchy; }

		/// <summary>The app goes to the background (true) or comes back (false): Unity's OnApplicationPause to every running MonoBehaviour.</summary>
		public static void Pause(bool pause) { foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && Running(mb)) Call(mb, "OnApplicationPause", pause, true); }

		static void LoadScene()
		{
			string scene = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(scene, out var roots)) { Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings"); return; }
			foreach (GameObject go in GetRootObjects()) if (!go.keep) DestroyNow(go);
			loadedLevel = scene;
			// A name with a path ("Root/A/B") is a blank object below a root that the code counts children for, or that holds a component of the scene.
			var made = new List<GameObject>();
			foreach (var root in roots) if (!root.name.Contains('/')) { var go = new GameObject(root.name, true, false); go.transform.Register(false); go.wasActive = true; made.Add(go); }
			foreach (var root in roots) if (root.name.Contains('/')) made.Find(g => g.name == root.name.Split('/')[0]).transform.Find(root.name.Substring(root.name.IndexOf('/') + 1));
			foreach (var root in roots) if (root.component != null) (root.name.Contains('/') ? made.Find(g => g.name == root.name.Split('/')[0]).transform.Find(root.name.Substring(root.name.IndexOf('/') + 1)).gameObject : made.Find(g => g.name == root.name)).AddComponent(root.component);
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		/// <summary>Calls the named method of mb (any access, no parameter; or, for messages, one parameter given value). False when mb has none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value = null, bool message = false) { return Invoke(mb, name, value, message, out _); }

		static bool Invoke(MonoBehaviour mb, string name, object value, bool message, out object result)
		{
			result = null;
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= (message ? 1 : 0)) { method = m; break; }
				methods[(type, name, message)] = method;
			}
			if (method == null) return false;
			try
			{
				ParameterInfo[] ps = method.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				result = method.Invoke(mb, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!moved) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (c.done) { coroutines.Remove(c); continue; }
				bool ready = c.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && c.yieldFrame < Time.frameCount && (c.wait is WaitForSeconds ? Time.time >= c.until : !(c.wait is Coroutine other) || other.done);
				if (ready) Resume(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb) { foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true; }

		static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				Object obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject go) DestroyNow(go);
				else if (obj is Component c && !(c is Transform))
				{
					if (c is MonoBehaviour mb)
					{
						if (mb.awoken && mb.enabledField && mb.gameObject.wasActive) Call(mb, "OnDisable");
						if (mb.awoken) Call(mb, "OnDestroy");
						StopCoroutines(mb);
					}
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else obj.destroyed = true;
			}
		}

		static void DestroyNow(GameObject go)
		{
			go.activeSelfField = false;
			go.RunActivation(true);
			Destroyed(go);
			go.transform.parentTransform?.children.Remove(go.transform);
			go.transform.parentTransform = null;
		}

		static void Destroyed(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			if (go.registered) { go.registered = false; objects.Remove(go); }
			foreach (Transform child in go.transform.children.ToArray()) Destroyed(child.gameObject);
		}
	}

	public static class Time
	{
		const float frame = 1f / 60f;
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Each Step is one frame of a fixed 1/60 second, times timeScale. realtimeSinceStartup
		/// also grows by 1/60 each Step, whereas Unity reads the real clock for it and ignores
		/// timeScale.
		/// </summary>
		internal static void Advance() { frameCount++; deltaTime = frame * scale; time += deltaTime; realtimeSinceStartup += frame; }
		internal static void Reset() { scale = 1f; time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevel; } }
		public static string persistentDataPath { get { return Engine.dataPath; } }
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// The URL is only printed; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// This only sets quitRequested for a test to read, whereas Unity's player closes.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard output with a plain prefix, not to Unity's console or player
		/// log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Caching
	{
		// Downloaded asset bundles are kept in the folder "Caching" of the data path (L2.Asset writes them there).
		public static bool CleanCache()
		{
			string path = System.IO.Path.Combine(Engine.dataPath, "Caching");
			if (System.IO.Directory.Exists(path)) System.IO.Directory.Delete(path, true);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
