using System.Collections.Generic;
using System.Globalization;

namespace com.dornetro.unityLibraries.L2.Savable {
	// A named store of float values by key (kept as SavableStore says); a key never written reads 0.
	public class SavableFloat {
		private static readonly Dictionary<string, SavableFloat> instances = new Dictionary<string, SavableFloat>();
		private readonly SavableStore store;

		private SavableFloat(string name) { store = new SavableStore("float", name); }

		public static SavableFloat GetInstance(string name) {
			SavableFloat instance;
			if(!instances.TryGetValue(name, out instance)) instances[name] = instance = new SavableFloat(name);
			return instance;
		}

		public float this[object key] {
			get { float value; float.TryParse(store.Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value); return value; }
			set { store.Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		}
	}
}
