/*
 * Bobs the object vertically at a fixed x of -80 on a QuinticJump curve, and re-adds the same task
 * when it finishes so it loops while enabled.
 */
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class FarmShopTargetAnimation : L2_MonoBehaviour
{
    private Transform TF;

    private void OnEnable()
    {
        this.TF = base.transform;
        // Clearing first keeps a re-enable from starting a second loop.
        base.TaskAllClear();
        this.SetAnimation();
    }

    private void SetAnimation()
    {
        base.AddAnimationTask("Animation1", 1f, 0f, 0f, -55f, -20f, Easing.QuinticJump, null, null, delegate (float r) {
            this.TF.localPosition = new Vector3(-80f, r, 0f);
        }, () => this.SetAnimation());
    }
}
