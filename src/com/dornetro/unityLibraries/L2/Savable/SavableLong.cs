using System.Collections.Generic;
using System.Globalization;

namespace com.dornetro.unityLibraries.L2.Savable {
	// A named store of long values by key (kept as SavableStore says); a key never written reads 0.
	public class SavableLong {
		private static readonly Dictionary<string, SavableLong> instances = new Dictionary<string, SavableLong>();
		private readonly SavableStore store;

		private SavableLong(string name) { store = new SavableStore("long", name); }

		public static SavableLong GetInstance(string name) {
			SavableLong instance;
			if(!instances.TryGetValue(name, out instance)) instances[name] = instance = new SavableLong(name);
			return instance;
		}

		public long this[object key] {
			get { long value; long.TryParse(store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value); return value; }
			set { store.Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		}
	}
}
