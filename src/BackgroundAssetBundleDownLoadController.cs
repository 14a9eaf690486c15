/*
 * Downloads the library's "AnyScene" asset bundles one after another using only static state, so
 * no instance is needed. StartDownLoad resets the list and index, and each completion callback
 * requests the next bundle; a failure ends the chain silently.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundAssetBundleDownLoadController {

	private static List<string> assetList;
	private static int assetLoadStep;
	
	public BackgroundAssetBundleDownLoadController () {
	}
	
	public static void StartDownLoad () {
		assetList = new List<string>();

		List<string> assetListList = com.dornetro.unityLibraries.L2.Asset.GetUseAssetBundleScene("AnyScene");
		foreach (string asset in assetListList)
		{
			assetList.Add (asset);
		}

		assetLoadStep = 0;
		LoadAsset();
	}
	
	private static void LoadAsset()
	{
		com.dornetro.unityLibraries.L2.Asset.DownloadAssetBundle (
			assetList[assetLoadStep],
			//開始
			delegate() {},
			//完了
			delegate() {
				assetLoadStep++;
				if (assetLoadStep < assetList.Count)
				{
					LoadAsset();
				}
			},
			//失敗
			delegate() {},
			1
		);
	}
}
