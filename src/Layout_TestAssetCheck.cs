/*
 * Tries to load every registered asset, one per frame through Loop, and lists the ones that fail.
 * OnActiveLayout fetches the list and resets the position and error text. Each Loop call loads the
 * next asset and rewrites a label with progress, the current name, and all failures so far.
 */
using System;

using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_TestAssetCheck : L2_LayoutController {

	/// <summary>
	/// Asset names fetched on activation and walked through in order.
	/// </summary>
	string[] checkList;
	/// <summary>
	/// Index of the next asset to load; reaching the list length ends the scan.
	/// </summary>
	int checkIndex;
	/// <summary>
	/// Names of assets that loaded as null, one per line, kept across frames.
	/// </summary>
	string errorString;

	public override void Initialize(){
		// 戻る
		Find ("Button_Back").SetOnClickEvent (() => {
			Control.ChangeLayout ("Layout_TestTop");
		});
	}
	
	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		// ヘッダーを、非表示にしておく（通信エラーの時に出ないように）
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);
		// All three fields are reset on each activation, so returning to this layout rescans from
		// the start.
		checkList = Asset.GetAddedAssetList ();
		checkIndex = 0;
		errorString = string.Empty;
	}

	// 毎フレーム実行
	public override void Loop(){
		// After the last asset Loop does nothing, and the label keeps the final output. An empty
		// list leaves the label unwritten.
		if (checkIndex >= checkList.Length) {
			return;
		}
		
		if(Asset.Load (checkList[checkIndex], typeof(UnityEngine.Object))==null){
			errorString += checkList[checkIndex]+"\n";
		}

		// Progress is 1-based: checking the third of 40 assets shows "3/40".
		FindUILabel ("TextArea/Label").text = (checkIndex+1)+"/"+checkList.Length+"\n";
		FindUILabel ("TextArea/Label").text += checkList[checkIndex]+"\n";

		FindUILabel ("TextArea/Label").text += "\n\n"+errorString;

		checkIndex++;
	}
}
