/*
 * Pulses the sprite's alpha from 0 to 1 on a QuinticJump curve, driven each frame by Time.time.
 * The final callback calls SetAnimation again, so the pulse loops while the object is enabled.
 */
using UnityEngine;

public class BonusButtonFlashController : MonoBehaviour
{
    UISprite sprite;
    com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();

    void Awake () {
        sprite = gameObject.GetComponent<UISprite>();
    }

	void OnEnable () {
        // Clearing first drops any cycle left from before a disable, so re-enabling starts one
        // fresh cycle.
        animator.AllClear();
        SetAnimation();
    }

    // Update is called once per frame
    void Update ()
    {
        animator.Update(Time.time);
    }

    void SetAnimation()
    {
        sprite.alpha = 0;
        animator.Add("AlphaAnimation", 1.3f, 0.5f, 0, 1, com.dornetro.unityLibraries.L2.Animator.Animation.QuinticJump,
        () => { },
        () => { },
        (r) => {
            sprite.alpha = r;
        },
        () => {
            SetAnimation();
        });
    }
}
