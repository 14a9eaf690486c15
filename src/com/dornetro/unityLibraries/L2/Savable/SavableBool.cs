using System.Collections.Generic;

namespace com.dornetro.unityLibraries.L2.Savable {
	// A named store of bool values by key (kept as SavableStore says); a key never written reads false.
	public class SavableBool {
		private static readonly Dictionary<string, SavableBool> instances = new Dictionary<string, SavableBool>();
		private readonly SavableStore store;

		private SavableBool(string name) { store = new SavableStore("bool", name); }

		public static SavableBool GetInstance(string name) {
			SavableBool instance;
			if(!instances.TryGetValue(name, out instance)) instances[name] = instance = new SavableBool(name);
			return instance;
		}

		public bool this[object key] {
			get { return store.Get(key) == "1"; }
			set { store.Set(key, value ? "1" : "0"); }
		}
	}
}
