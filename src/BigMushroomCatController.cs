/*
 * Plays a randomly chosen looping frame animation on this object's SpriteRenderer. Initialize
 * stores the image key, takes the SpriteManager from a Resources prefab and then calls
 * SetAnimation. SetAnimation registers timed sprite-swap steps on the L2 animator, which Update
 * drives with Time.time. The last step calls SetAnimation again, so each cycle picks a fresh frame
 * set and a fresh pause.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class BigMushroomCatController : MonoBehaviour {
	L2.Animator animator;
	SpriteManager spriteManager;
	SpriteRenderer SR;
	string imageName;
	/// <summary>
	/// Frame counts for the "_2_" frame set only; a key missing here throws KeyNotFoundException
	/// when that branch runs.
	/// </summary>
	Dictionary<string, int> animationFrameCount = new Dictionary<string, int>(){
		{"mushroom", 4},
		{"vip", 4},
		{"bamboo", 6},
		{"present", 6},
	};

	public BigMushroomCatController() {
		animator = new L2.Animator();
	}
	public void Initialize(string setImageName) {
		imageName = setImageName;
		//スプライトの生成
		spriteManager = (Resources.Load("Scenes/FarmScene/Image/BigMashroom/BigMushroomSprite_1_Prefab") as GameObject).GetComponent<SpriteManager>();
		SR = GetComponent<SpriteRenderer>();
		//アニメのセット
		SetAnimation();
	}
	public void Update() {
		animator.Update(Time.time);
	}
	void SetAnimation() {
		//ここからアニメのロード
		if(UnityEngine.Random.Range(0, 2) == 0) {
			SR.sprite = spriteManager.GetSprite(imageName + "_2_1");
			for (int l = 1; l <= 2; l++) {
				for (int i = 1; i <= animationFrameCount[imageName]; i++) {
					//ローカル変数化
					var copy = i;
					animator.Add("Animation", 0.2f, 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
						SR.sprite = spriteManager.GetSprite(imageName + "_2_" + copy);
					});
				}
			}
			animator.Add("Animation", 0.2f, 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
				SR.sprite = spriteManager.GetSprite(imageName + "_2_1");
			});
			animator.Add("Animation", UnityEngine.Random.Range(2.0f, 5.0f), 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
				SetAnimation();
			});
		} else {
			SR.sprite = spriteManager.GetSprite(imageName + "_1_1");
			for (int l = 1; l <= 2; l++) {
				for (int i = 1; i <= 2; i++) {
					var copy = i;
					animator.Add("Animation", 0.2f, 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
						SR.sprite = spriteManager.GetSprite(imageName + "_1_" + copy);
					});
				}
			}
			animator.Add("Animation", 0.2f, 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
				SR.sprite = spriteManager.GetSprite(imageName + "_1_1");
			});
			animator.Add("Animation", UnityEngine.Random.Range(2.0f, 5.0f), 0, 0, 0, L2.Animator.Animation.Linear, null, null, null, ()=>{
				SetAnimation();
			});
		}

	}
}
