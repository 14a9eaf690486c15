using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// The save store: every key and its value as text in one dictionary, kept in PlayerPrefs as one JSON text.
	// Write() persists it; a hidden object also writes it at the end of each frame that changed it.
	public class RaidPlayerPrefs : MonoBehaviour {
		private const string prefsKey = "L2_RaidPlayerPrefs";
		public const string uuidKey = "L2_UUID";
		private static Dictionary<string, string> data;
		private static bool dirty;
		private static RaidPlayerPrefs writer;
		private static Action<string> readErrorAction, writeErrorAction;
		private static bool errorActionEnable;

		// Read from PlayerPrefs on first use, with the hidden object that writes it; again when that object is
		// gone (the engine was reset).
		private static Dictionary<string, string> Data {
			get {
				if(writer == null) {
					GameObject go = new GameObject("L2_RaidPlayerPrefs");
					DontDestroyOnLoad(go);
					writer = go.AddComponent<RaidPlayerPrefs>();
					data = new Dictionary<string, string>();
					dirty = false;
					string text = PlayerPrefs.GetString(prefsKey, string.Empty);
					try {
						if(text != string.Empty) data = JsonSerializer.Deserialize<Dictionary<string, string>>(text);
					} catch(Exception e) {
						Error(readErrorAction, e.Message);
					}
				}
				return data;
			}
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }

		public static string GetString(string key, string defaultValue) {
			string value;
			return Data.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			string old;
			if(Data.TryGetValue(key, out old) && old == value) return;
			data[key] = value;
			dirty = true;
		}

		public static int GetInt(string key) {
			int value;
			int.TryParse(GetString(key, null), out value);
			return value;
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static bool GetBool(string key, bool defaultValue) {
			string value = GetString(key, null);
			return value == null ? defaultValue : value == "1";
		}
		public static void SetBool(string key, bool value) { SetString(key, value ? "1" : "0"); }

		public static void DeleteKey(string key) {
			if(Data.Remove(key)) dirty = true;
		}

		public static void DeleteAll() {
			Data.Clear();
			dirty = true;
		}

		public static void Write() {
			try {
				PlayerPrefs.SetString(prefsKey, JsonSerializer.Serialize(Data));
				PlayerPrefs.Save();
				dirty = false;
			} catch(Exception e) {
				Error(writeErrorAction, e.Message);
			}
		}

		// The whole store but the UUID, as Base64 text (it travels inside hand-built JSON).
		public static string GetAllDataStringWithoutUUID() {
			Dictionary<string, string> copy = new Dictionary<string, string>(Data);
			copy.Remove(uuidKey);
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(copy)));
		}

		// Replaces the store with the exported one, keeping this device's UUID, and persists it.
		// Text that is not an export throws, and the store stays as it was.
		public static void SetAllDataStringWithoutUUID(string allData) {
			Dictionary<string, string> loaded = JsonSerializer.Deserialize<Dictionary<string, string>>(Encoding.UTF8.GetString(Convert.FromBase64String(allData)));
			string uuid;
			if(Data.TryGetValue(uuidKey, out uuid)) loaded[uuidKey] = uuid;
			else loaded.Remove(uuidKey);
			data = loaded;
			Write();
		}

		public static void SetReadErrorAction(Action<string> action) { readErrorAction = action; }
		public static void SetWriteErrorAction(Action<string> action) { writeErrorAction = action; }
		public static void SetErrorActionEnableFlag(bool flag) { errorActionEnable = flag; }

		private static void Error(Action<string> action, string message) {
			UnityEngine.Debug.LogError("L2.RaidPlayerPrefs: " + message);
			if(errorActionEnable && action != null) action(message);
		}

		void LateUpdate() {
			if(dirty) Write();
		}
	}
}
