using com.dornetro.unityLibraries.L2;

/// <summary>
/// Which asset bundles each group needs. "FirstBoot" is downloaded on every start before the title moves on;
/// "AnyScene" from the second start on (after the first, in the background). Each group needs at least one
/// bundle: the download steps start at the list's first entry.
/// </summary>
public class AssetList {
	public static void Initialize () {
		Asset.SetUseAssetBundleScene ("FirstBoot", "firstboot");
		Asset.SetUseAssetBundleScene ("AnyScene", "anyscene");
	}
}
