using System;
using System.Globalization;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// The app's identity and settings: the player's UUID (in the save store), this device's id and start count
	// (in PlayerPrefs), the app ids, the store pages and the platform mode.
	public class Globals {
		private const string deviceIdKey = "L2_DeviceId", appStartCountKey = "L2_appStartCount", totalPlayTimeKey = "L2_totalPlayTime";
		private static string debugUUID, dornetroAppID;
		private static readonly float playTimeBefore;

		public static PlatformMode platformMode;
		public static UIFont L2_Font;
		public static string dornetroAppCategory;
		public static string androidPackage;
		public static string appAppleId;
		public static readonly string appStartCount;

		// Runs once a program start, on the first use of Globals: counts the start.
		static Globals() {
			appStartCount = (PlayerPrefs.GetInt(appStartCountKey, 0) + 1).ToString();
			PlayerPrefs.SetInt(appStartCountKey, int.Parse(appStartCount));
			float.TryParse(PlayerPrefs.GetString(totalPlayTimeKey, "0"), NumberStyles.Float, CultureInfo.InvariantCulture, out playTimeBefore);
		}

		// Made on first use and kept with the save data.
		public static string UUID {
			get {
				if(debugUUID != null) return debugUUID;
				string uuid = RaidPlayerPrefs.GetString(RaidPlayerPrefs.uuidKey, string.Empty);
				if(uuid == string.Empty) {
					uuid = Guid.NewGuid().ToString();
					RaidPlayerPrefs.SetString(RaidPlayerPrefs.uuidKey, uuid);
					RaidPlayerPrefs.Write();
				}
				return uuid;
			}
		}

		public static void SetDebugUUID(string uuid) { debugUUID = uuid; }

		public static string DeviceId {
			get {
				string id = PlayerPrefs.GetString(deviceIdKey, string.Empty);
				if(id == string.Empty) {
					id = Guid.NewGuid().ToString("N");
					PlayerPrefs.SetString(deviceIdKey, id);
					PlayerPrefs.Save();
				}
				return id;
			}
		}

		// Seconds played over every start of the program, up to now.
		public static string GetTotalPlayTime() {
			float total = playTimeBefore + Time.realtimeSinceStartup;
			PlayerPrefs.SetString(totalPlayTimeKey, total.ToString("R", CultureInfo.InvariantCulture));
			return ((int)total).ToString();
		}

		public static void SetDornetroAppIDs(string appID, string subAppID) {
			dornetroAppID = appID;
		}

		public static string GetDornetroAppID() { return dornetroAppID; }

		public static string GetStoreURL() { return GetStoreURL(string.Empty, platformMode == PlatformMode.Android); }

		// The store page of this app: Google Play or the App Store.
		public static string GetStoreURL(string referrer, bool android) {
			return android ? "https://play.google.com/store/apps/details?id=" + androidPackage : "https://itunes.apple.com/app/id" + appAppleId;
		}
	}
}
