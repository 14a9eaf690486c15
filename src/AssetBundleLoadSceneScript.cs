/*
 * Downloads, one at a time, the asset bundles the library lists for the "FirstBoot" and then
 * "AnyScene" scenes, and afterwards runs late initialization and switches to a stored scene.
 * LoadAssetBundle must be called first: it saves the return scene in a static field and loads the
 * scene holding this component, whose Start builds the list and starts the chain.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class AssetBundleLoadSceneScript : MonoBehaviour {
	
	static string returnSceneName;
	
	//BootからAssetLoadSceneに移行
	public static void LoadAssetBundle (string setReturnSceneName) {
		returnSceneName = setReturnSceneName;
		Application.LoadLevel("AssetBundleLoadScene");
	}
	
	//AssetBundle読み込みリスト
	private List<string> assetList;
	//AssetBundle読み込みステップ
	private int loadStep;
	
	void Start ()
	{
		AssetList.Initialize ();
		
		//AssetBundleの読み込み開始
		List<string> assetListList = L2.Asset.GetUseAssetBundleScene ("FirstBoot");
		List<string> assetListList2 = L2.Asset.GetUseAssetBundleScene ("AnyScene");

		assetList = new List<string>();
		foreach (string asset in assetListList)
		{
			assetList.Add (asset);
		}
		foreach (string asset in assetListList2)
		{
			assetList.Add (asset);
		}
		
		loadStep = 0;
		LoadAsset();
	}
	
	//AssetBundleの読み込みを繰り返す
	private void LoadAsset ()
	{
		L2.Asset.DownloadAssetBundle (
			assetList[loadStep],
			//開始
			delegate() {},
			//完了
			delegate() {
				// Each completion advances the index and requests the next bundle, so downloads
				// never overlap; after the last one the app moves on.
				loadStep++;
				if (loadStep >= assetList.Count)
				{
					//NGUIの設定などを行う
					LateInitialize.Initialize ();
					//アプリを起動する
					L2.Control.ChangeScene(returnSceneName,string.Empty, false);
				}
				else
				{
					LoadAsset();
				}
			},
			//失敗
			delegate() { Debug.LogError("AssetBundleのロードに失敗しました");},
			1
		);
	}
}
