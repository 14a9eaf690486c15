/*
 * Makes a sparkle pop up at a random spot, scale in and out on a QuinticJump curve, then restart
 * at a new spot. This repeats for as long as the object stays enabled.
 */
using System;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using UnityEngine;

public class FarmShopKirakiraAnimation : L2_MonoBehaviour
{
    private Transform TF;

    private void OnEnable()
    {
        this.TF = base.transform;
        // Scale starts at zero so the sparkle stays hidden until the task first sets it.
        // TaskAllClear drops tasks left from an earlier enable, so re-enabling doesn't stack
        // loops.
        this.TF.localScale = new Vector3(0f, 0f, 0f);
        base.TaskAllClear();
        this.SetAnimation();
    }

    private void SetAnimation()
    {
        // Integer Random.Range excludes its upper bound, so x falls in -100..99 and y in -30..69.
        this.TF.localPosition = new Vector3((float)UnityEngine.Random.Range(-100, 100), (float)UnityEngine.Random.Range(-30, 70), 0f);
        float num = UnityEngine.Random.Range(0f, 2f);
        // Calling SetAnimation again on completion is what loops the effect, and each round draws
        // new random values.
        Action callback = () => this.SetAnimation();
        base.AddAnimationTask("Animation1", 1f, num, 0f, 0f, UnityEngine.Random.Range(0.8f, 1.5f), Easing.QuinticJump, null, null, delegate (float r) {
            this.TF.localScale = new Vector3(r, r, r);
        }, callback);
    }
}
