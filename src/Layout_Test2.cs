/*
 * Test bed for the attack motions of two characters. On activation it loads data for two named
 * characters into their Girl2MotionController. Buttons 1 and 2 drive the first character, and 3
 * and 4 drive the second. Each button starts an in or out motion and schedules the follow-up
 * motion with a named wait task: loop after 0.25 seconds, or wait after 0.2 seconds. The task name
 * is per character, and TaskCancel runs first with that same name.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Layout_Test2 : L2_LayoutController {

	public override void Initialize(){
		
	}
	
	// レイアウトがActiveになる直前に呼ばれる
	public override void OnActiveLayout(){
		// ヘッダーを、非表示にしておく（通信エラーの時に出ないように）
		GlobalLayoutController.SetHeaderActive (false);
		GlobalLayoutController.SetBottomButtonActive (false);

		// One variable is reused for both characters; each Reset is called before it is
		// overwritten.
		GirlSetting.RealGirlData realGirlData;

		realGirlData = GirlSetting.GetRealGirlData("Ver2SwordsWoman",0,1,false,false);
		Find ("Girls/GirlBase1/SRImage").GetComponent<Girl2MotionController>().Reset(realGirlData);
		realGirlData = GirlSetting.GetRealGirlData("Ver2MagicalGirl",0,1,false,false);
		Find ("Girls/GirlBase2/SRImage").GetComponent<Girl2MotionController>().Reset(realGirlData);
		Find ("Button1").SetOnClickEvent(() => {
			Find("Girls/GirlBase1/SRImage").GetComponent<Girl2MotionController>().SetAttackInMotion();
			// Buttons 1 and 2 share the task name GirlBase1, so cancelling here acts on the same
			// name that either button schedules.
			TaskCancel("GirlBase1");
			AddWaitTask("GirlBase1",0.25f,null,()=>{
				Find("Girls/GirlBase1/SRImage").GetComponent<Girl2MotionController>().SetAttackLoopMotion();
			});
		});
		Find ("Button2").SetOnClickEvent(() => {
			Find("Girls/GirlBase1/SRImage").GetComponent<Girl2MotionController>().SetAttackOutMotion();
			TaskCancel("GirlBase1");
			AddWaitTask("GirlBase1",0.2f,null,()=>{
				Find("Girls/GirlBase1/SRImage").GetComponent<Girl2MotionController>().SetWaitMotion();
			});
		});
		Find ("Button3").SetOnClickEvent(() => {
			Find("Girls/GirlBase2/SRImage").GetComponent<Girl2MotionController>().SetAttackInMotion();
			// The second character uses its own task name, GirlBase2, apart from the first
			// character's.
			TaskCancel("GirlBase2");
			AddWaitTask("GirlBase2",0.25f,null,()=>{
				Find("Girls/GirlBase2/SRImage").GetComponent<Girl2MotionController>().SetAttackLoopMotion();
			});
		});
		Find ("Button4").SetOnClickEvent(() => {
			Find("Girls/GirlBase2/SRImage").GetComponent<Girl2MotionController>().SetAttackOutMotion();
			TaskCancel("GirlBase2");
			AddWaitTask("GirlBase2",0.2f,null,()=>{
				Find("Girls/GirlBase2/SRImage").GetComponent<Girl2MotionController>().SetWaitMotion();
			});
		});

	}

	void AfterLogin(){
	}

}
