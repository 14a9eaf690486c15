/*
 * Animates a tutorial finger by cycling the sprite name through Finger_1, Finger_2 and Finger_3.
 * The first two show for 0.2 s each and Finger_3 holds for 1 s. The object starts hidden and runs
 * only once something enables it.
 */
using UnityEngine;
/// <summary>
/// チュートリアル  フィンガー 用スクリプト
/// </summary>
/// <remarks>
/// template
/// </remarks>
public class TutrialFingerController : MonoBehaviour {
	// instance

	private UISprite sprite;

	// 汎用フィールド

	// アニメーションステップ
	private int animationStep = 1;
	// アニメーション時間
	private float animationWait = 0.2f;

	// unity methods

	public void Awake()
	{
		gameObject.SetActive( false );
	}

	public void OnEnable()
	{
		sprite = GetComponent<UISprite>();
		sprite.spriteName = "Finger_1";
	}

	public void Update()
	{
		animationWait -= Time.deltaTime;
		if( animationWait > 0 ){ return; }

		animationStep ++;
		// Step 3 wraps back to 1, so the sequence repeats 1, 2, 3.
		if( animationStep > 3 ){ animationStep = 1; }
		if( animationStep == 3 )
		{
			animationWait = 1f;
		}
		else
		{
			animationWait = 0.2f;
		}
		sprite.spriteName = "Finger_" + animationStep;
	}
}
