/*
 * Sparkle effect that restarts from its final callback. Each cycle places the object at a random
 * spot within 200 units of its parent's origin, then grows its scale from 0 to a random 50 to 100
 * on a QuinticJump curve. Enabling clears any old cycle first.
 */
using UnityEngine;

public class ClearBonusKirakiraController : MonoBehaviour
{
    Transform TF;

    com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

    public void Awake()
    {
        TF = transform;
    }

    public void OnEnable()
    {
        animator.AllClear();
        SetAnimation();
    }

	public void Update ()
    {
        animator.Update(Time.time);
	}

    public void SetAnimation()
    {
        TF.localScale = new Vector3(0f,0f,0f);
        TF.localPosition = new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f), -10f);
        animator.Add("Animation", 1f, Random.Range(1f, 2f), 0f, Random.Range(50f, 100f) , com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump,
             () => { },
             () => { },
             (r) => {
                 TF.localScale = new Vector3(r, r, r);
             },
             () => {
                 SetAnimation();
             });
    }
}
