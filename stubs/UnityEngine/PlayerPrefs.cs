// Stand-in for UnityEngine.PlayerPrefs: a dictionary kept as a JSON file under Application.persistentDataPath, read lazily, written on Save().
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string[]> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (prefs == null) prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return prefs;
			}
		}

		static string Get(string key, string kind) { return Prefs.TryGetValue(key, out var v) && v[0] == kind ? v[1] : null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = new[] { "int", value.ToString(CultureInfo.InvariantCulture) }; }
		public static void SetString(string key, string value) { Prefs[key] = new[] { "string", value }; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>
		/// Changes reach the file only here; Unity also writes PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
