using System.Collections.Generic;

/// <summary>
/// String key comparer for GirlSetting's tables: keys are compared after trimming surrounding
/// white space, so " PrKyouka" and "PrKyouka" name the same entry.
/// </summary>
public class TrimKeyEqualityComparer : IEqualityComparer<string> {

	public bool Equals(string x, string y) {
		if(x == null || y == null) return x == y;
		return x.Trim() == y.Trim();
	}

	public int GetHashCode(string key) {
		return key.Trim().GetHashCode();
	}
}
