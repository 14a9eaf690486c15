using System;

namespace com.dornetro.unityLibraries.L2.Savable {
	// What the Savable* types share: key k of the store <name> of type <type> is kept in RaidPlayerPrefs under
	// "L2SB_<type>_<name>_SI_<k>", and each key written is listed once, as "^<k>", in "L2SB_<type>_<name>_Exist_SI"
	// (UserData.DataDiet* deletes both).
	public class SavableStore {
		private readonly string prefix, indexKey;

		public SavableStore(string type, string name) {
			prefix = "L2SB_" + type + "_" + name + "_SI_";
			indexKey = "L2SB_" + type + "_" + name + "_Exist_SI";
		}

		// The stored text, or null when the key was never written.
		public string Get(object key) {
			return RaidPlayerPrefs.GetString(prefix + key, null);
		}

		public void Set(object key, string value) {
			string fullKey = prefix + key;
			if(!RaidPlayerPrefs.HasKey(fullKey)) RaidPlayerPrefs.SetString(indexKey, RaidPlayerPrefs.GetString(indexKey, string.Empty) + "^" + key);
			RaidPlayerPrefs.SetString(fullKey, value);
		}
	}
}
