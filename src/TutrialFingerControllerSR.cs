/*
 * Animates a tutorial finger on a SpriteRenderer, taking the Finger_1, Finger_2 and Finger_3
 * sprites from a shared SpriteManager. The first two show for 0.2 s each and Finger_3 holds for 1
 * s, repeating. The object starts hidden and animates only after being enabled.
 */
using UnityEngine;
/// <summary>
/// チュートリアル  フィンガー 用スクリプト
/// </summary>
/// <remarks>
/// template
/// </remarks>
public class TutrialFingerControllerSR : MonoBehaviour {
	// instance

	private SpriteRenderer sprite;

	private static SpriteManager spriteManager;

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
		if (spriteManager == null) {
			// Loaded once from the Resources prefab on the first enable and shared by all
			// instances afterwards.
			spriteManager = (Resources.Load("Common/Image/CommonSprite/CommonSprite_Prefab") as GameObject).GetComponent<SpriteManager> ();
		}

		sprite = GetComponent<SpriteRenderer>();
		// Resets the picture to Finger_1 on each enable; animationStep and animationWait keep
		// their values.
		sprite.sprite = spriteManager.GetSprite("Finger_1");
	}

	public void Update()
	{
		animationWait -= Time.deltaTime;
		if( animationWait > 0 ){ return; }

		animationStep ++;
		if( animationStep > 3 ){ animationStep = 1; }
		if( animationStep == 3 )
		{
			animationWait = 1f;
		}
		else
		{
			animationWait = 0.2f;
		}
		sprite.sprite = spriteManager.GetSprite("Finger_" + animationStep);
	}
}
