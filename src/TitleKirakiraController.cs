/*
 * Sparkle that disables itself in Awake; once enabled, Start places it at a random whole-number
 * spot, x from -560 to 559 and y from -360 to 359, at zero scale, and tweens its scale toward 1,
 * whose end callback calls Start again for a new spot.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class TitleKirakiraController : MonoBehaviour {
	
	//アニメーター
	L2.Animator animator = new L2.Animator();
	
	//ゲームオブジェクト
	GameObject GO;
	Transform TF;
	
	//Update
	public void Update () {
		animator.Update (Time.time);
	}

	public void Awake()
	{
		GO = gameObject;
		TF = transform;
		GO.SetActive(false);
	}

	//スタート処理
	public void Start () {
		TF.localScale = new Vector3(0.0f,0.0f,0.0f);
		TF.localPosition = new Vector3(Random.Range(-560,560),Random.Range(-360,360),0);
		
		//アニメーション
		animator.Add(
			"StarAnimation",
			1.0f,
			Random.Range(0.0f, 1.0f),
			0.0f,
			1.0f,
			L2.Animator.Animation.QuinticJump,
			null,
			null,
			delegate (float r)
			{
				TF.localScale = new Vector3(r,r,r);
			},
			delegate()
			{
				Start();
			}
		);
	}
}
