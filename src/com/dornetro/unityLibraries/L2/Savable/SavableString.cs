using System.Collections.Generic;

namespace com.dornetro.unityLibraries.L2.Savable {
	// A named store of string values by key (kept as SavableStore says); a key never written reads an empty string.
	public class SavableString {
		private static readonly Dictionary<string, SavableString> instances = new Dictionary<string, SavableString>();
		private readonly SavableStore store;

		private SavableString(string name) { store = new SavableStore("string", name); }

		public static SavableString GetInstance(string name) {
			SavableString instance;
			if(!instances.TryGetValue(name, out instance)) instances[name] = instance = new SavableString(name);
			return instance;
		}

		public string this[object key] {
			get { return store.Get(key) ?? string.Empty; }
			set { store.Set(key, value ?? string.Empty); }
		}
	}
}
