/*
 * Shows a character model and switches its motions. Reset loads and instantiates the prefab named
 * in the girl data, parents it here, copies this object's layer onto every part of the model, and
 * starts the wait state. Reset must run before any Set* method, because they use the animator it
 * caches. The Set* methods play states named by the data's key plus a suffix. The speed setting
 * either runs the state or freezes it on a pose.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class Girl2MotionController : L2_MonoBehaviour {
	/// <summary>
	/// 新版
	///
	/// 女の子モーションのセットクラス
    /// wait
    /// attack...01 02 03 でやる
	/// </summary>
	
	UnityEngine.Animator animator;


	GirlSetting.RealGirlData realGirlData;

	public void Reset(GirlSetting.RealGirlData setRealGirlData) {
		realGirlData = setRealGirlData;

		GameObject girlObject = Instantiate(Asset.Load(realGirlData.Ver2ImagePrefabName + "_prefab", typeof(GameObject)) as GameObject) as GameObject;
		girlObject.transform.parent = transform;
		girlObject.transform.localScale = new Vector3(1, 1, 1);
		SetChildrenLayer(girlObject.transform, gameObject.layer);
		animator = girlObject.GetComponent<UnityEngine.Animator>();
		
		// 初期化
		animator.Play(realGirlData.Ver2AnimationNameKey + "_wait");
	}
	
	public void SetWaitMotion() {
		animator.Play(realGirlData.Ver2AnimationNameKey + "_wait");
		animator.speed = 1f;
	}
	
	public void SetAttackInMotion() {
		animator.Play(realGirlData.Ver2AnimationNameKey + "_attack01");
		animator.speed = 1f;
	}

	public void SetAttackLoopMotion() {
		// Passes layer 0 and normalized time 0, so each call restarts the loop state from its
		// beginning.
		animator.Play(realGirlData.Ver2AnimationNameKey + "_attack02_f6", 0, 0f);
		animator.speed = 1f;
	}
	
	public void SetAttackOutMotion() {
		animator.Play(realGirlData.Ver2AnimationNameKey + "_attack03");
		animator.speed = 1f;
	}

	public void SetGutPoseUp() {
		animator.Play(realGirlData.Ver2AnimationNameKey + "_attack02_f6");
		// A speed of zero holds the model still on this state's pose until another Set* call
		// restores a speed of 1.
		animator.speed = 0f;
	}
	
	public void SetGutPoseDown() {
		animator.Play(realGirlData.Ver2AnimationNameKey + "_wait");
		animator.speed = 0f;
	}

	/// <summary>
	/// Recurses through every descendant, so the whole model shares one layer, not just its root.
	/// </summary>
	void SetChildrenLayer(Transform targetTF, int setLayer) {
		targetTF.gameObject.layer = setLayer;
		foreach(Transform child in targetTF) {
			SetChildrenLayer(child, setLayer);
		}
	}
}
