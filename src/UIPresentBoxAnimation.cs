/*
 * Loops a squash-and-jump animation through the L2 Animator, advanced every frame with Time.time.
 * Three AnimationBox entries set the PresentBox child's scale, and one AnimationJump entry moves
 * this object along y. The last entry has no setter and passes a callback that calls SetAnimation,
 * queuing the whole sequence again.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class UIPresentBoxAnimation : MonoBehaviour {
	Transform TF;
	Transform presentBoxTF;
	Animator animator = new Animator();

	public void Awake() {
		TF = transform;
		presentBoxTF = TF.Find("PresentBox");
		SetAnimation();
	}

	public void Update() {
		animator.Update(Time.time);
	}

	private void SetAnimation() {
		// For r = 0.7 the scale is (1.15, 0.7, 1): as the height drops, the width grows by half of
		// the loss.
		animator.Add("AnimationBox", 0.5f, 0f, 1f, 0.7f, Animator.Animation.Linear, null, null, (r)=>
			presentBoxTF.localScale = new Vector3(1f + (1f - r) / 2f, r, 1f), null); // 上のやつの左右を縦に潰す
		animator.Add("AnimationBox", 0.1f, 0f, 0.7f, 1f, Animator.Animation.Linear, null, null, (r)=>
			presentBoxTF.localScale = new Vector3(1f, r, 1f), null); // 上のやつの左右を縦に潰す
		animator.Add("AnimationBox", 0.4f, 0.8f, 1f, 0.8f, Animator.Animation.QuinticJump, null, null, (r)=>
			presentBoxTF.localScale = new Vector3(1f + (1f - r) / 2f, r, 1f), null); // 上のやつの左右を縦に潰す
		animator.Add("AnimationJump", 1f, 0.5f, 0f, 100f, Animator.Animation.QuinticJump, ()=>{
		}, ()=>{}, (r)=>TF.localPosition = new Vector3(0, r, 0), null);  // 移動
		animator.Add("AnimationJump", 2f, 0f, 0f, 0f, Animator.Animation.Empty, ()=>{
		}, ()=>{}, null, ()=>SetAnimation()); // 繰り返しのため
	}
}
