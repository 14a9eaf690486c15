using System.Collections.Generic;
using System.Globalization;

namespace com.dornetro.unityLibraries.L2.Savable {
	// A named store of int values by key (kept as SavableStore says); a key never written reads 0.
	public class SavableInt {
		private static readonly Dictionary<string, SavableInt> instances = new Dictionary<string, SavableInt>();
		private readonly SavableStore store;

		private SavableInt(string name) { store = new SavableStore("int", name); }

		public static SavableInt GetInstance(string name) {
			SavableInt instance;
			if(!instances.TryGetValue(name, out instance)) instances[name] = instance = new SavableInt(name);
			return instance;
		}

		public int this[object key] {
			get { int value; int.TryParse(store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value); return value; }
			set { store.Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		}
	}
}
