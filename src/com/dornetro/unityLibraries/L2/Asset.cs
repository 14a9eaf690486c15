using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// The game's art: the asset bundles each group of scenes needs (AssetList registers them), their download
	// from the asset host (LGS.serverURL + "assetbundle/" + name: a list of asset names, one a line), and loads.
	// The art itself is not here: a load gives the engine's blank placeholder of the asked type.
	public class Asset {
		private static readonly Dictionary<string, List<string>> groupBundles = new Dictionary<string, List<string>>();
		private static readonly Dictionary<string, string[]> loadedBundles = new Dictionary<string, string[]>();
		private const float downloadTimeout = 30f;

		public static void SetUseAssetBundleScene(string group, params string[] bundleNames) {
			groupBundles[group] = new List<string>(bundleNames);
		}

		public static List<string> GetUseAssetBundleScene(string group) {
			List<string> bundleNames;
			return groupBundles.TryGetValue(group, out bundleNames) ? new List<string>(bundleNames) : new List<string>();
		}

		public static bool IsLoadedAllNeedAssetBundls(string group) {
			return GetUseAssetBundleScene(group).TrueForAll(loadedBundles.ContainsKey);
		}

		// The names of the assets that the loaded bundles hold.
		public static string[] GetAddedAssetList() {
			List<string> names = new List<string>();
			foreach(string[] assetNames in loadedBundles.Values) names.AddRange(assetNames);
			return names.ToArray();
		}

		// onStart runs at once; onComplete on a later frame, when the bundle is loaded, or onError after
		// retryCountMax more failed attempts.
		// A bundle once downloaded is kept in the engine's cache (the folder "Caching" of the data path, which
		// Caching.CleanCache empties) and loads from there, as Unity's cached download does.
		public static void DownloadAssetBundle(string bundleName, Action onStart, Action onComplete, Action onError, int retryCountMax) {
			onStart();
			string cached = System.IO.Path.Combine(Application.persistentDataPath, "Caching", bundleName);
			if (System.IO.File.Exists(cached)) {
				loadedBundles[bundleName] = System.IO.File.ReadAllLines(cached);
				onComplete();
				return;
			}
			LGSRequestRunner.Send(LGS.serverURL + "assetbundle/" + bundleName, null, retryCountMax, downloadTimeout, (text) => {
				loadedBundles[bundleName] = text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(cached));
				System.IO.File.WriteAllLines(cached, loadedBundles[bundleName]);
				onComplete();
			}, onError);
		}

		public static UnityEngine.Object Load(string name, Type type) {
			return Resources.Load(name, type);
		}

		public static Sprite[] LoadAllSprite(string name) {
			return Resources.LoadAll<Sprite>(name);
		}
	}
}
