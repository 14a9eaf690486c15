/*
 * Pages through girl IDs five at a time and shows each one in two forms, SS and Texture, side by
 * side. pointer is the number of entries skipped; activation resets it to 0, and Next moves it on
 * by 5.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_TestCharaCheck : L2_LayoutController {
	
	/// <summary>
	/// Start offset into the girl ID list; the page shows entries pointer+1 to pointer+5.
	/// </summary>
	int pointer;

	public override void Initialize(){
		// 戻る
		Find ("Button_Back").SetOnClickEvent (() => {
			Control.ChangeLayout ("Layout_TestTop");
		});

		Find ("Button_Next").SetOnClickEvent (() => {
			pointer += 5;
			// Wraps only when pointer goes past the list length. With 12 IDs the pages start at 0,
			// 5 and 10, then 15 wraps to 0. With exactly 10 IDs, pointer 10 is not less than 10,
			// so a page with no entries is shown.
			if(GirlSetting.GetAllGirlIdList().Length < pointer){
				pointer = 0;
			}
			SetImage();
		});
	}
	
	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		// ヘッダーを、非表示にしておく（通信エラーの時に出ないように）
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);
		pointer = 0;
		SetImage ();
	}

	// 毎フレーム実行
	public override void Loop(){
	}

	void SetImage(){
		FindUILabel ("Number").text = "" + pointer;

		// All five slots are hidden first, so slots not refilled on a short page stay hidden.
		for (int ii=1; ii<=5; ii++) {
			Hide("SS/Girl"+ii);
			Hide("Texture/Girl"+ii);
		}

		string[] girlArray = GirlSetting.GetAllGirlIdList ();
		int row = 0;
		int recvIndex = 0;
		foreach(string key in girlArray){
			row++;
			if(row <= pointer){
				continue;
			}
			if(row > pointer+5){
				break;
			}
			recvIndex++;
			Find("SS/Girl"+recvIndex).GetComponent<TestSSCharaController>().Reset(key);
			// Slots are 200 units apart: slot 1 sits at x=-450 and slot 5 at x=350.
			FindTransform ("SS/Girl"+recvIndex).localPosition = new Vector3 ((recvIndex * 200) - 650, 0, 0);
			Find("Texture/Girl"+recvIndex).GetComponent<TestTextureCharaController>().Reset(key);
			FindTransform ("Texture/Girl"+recvIndex).localPosition = new Vector3 ((recvIndex * 200) - 650, 0, 0);
		}
	}
}
