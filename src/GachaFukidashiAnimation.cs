/*
 * Keeps this object bouncing vertically from its first-seen position using QuinticJump tasks. The
 * tasks set only local y and hold x at the captured value.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries;

public class GachaFukidashiAnimation : L2_MonoBehaviour {

	Transform TF;
    /// <summary>
    /// -10000 marks a position that has not been captured yet. OnEnable records the start only
    /// once, so later enables restart the bounce from the original spot rather than from wherever
    /// the last jump left it.
    /// </summary>
    float firstX = -10000f;
    float firstY = -10000f;

    void OnEnable()
    {
        TF = transform;

        if (firstX == -10000f)
        {
            firstX = TF.localPosition.x;
            firstY = TF.localPosition.y;
        }

		TaskAllClear ();
        SetAnimation();
    }

    void SetAnimation()
    {
        float _firstY = firstY;
        AddAnimationTask("Animation1", 1f, 1f, 0f,_firstY, firstY + 30f, Easing.QuinticJump, () =>
        {

        }
        , () =>
        {

        }
        , (float r) =>
        {
            TF.localPosition = new Vector3(firstX, r, 0f);
        }, () =>
        {
            SetAnimation();
        });
        _firstY = firstY;
        AddAnimationTask("Animation1", 0.2f, 0f, 0f,_firstY, firstY + 3f, Easing.QuinticJump, () =>
        {

        }
        , () =>
        {

        }
        , (float r) =>
        {
            TF.localPosition = new Vector3(firstX, r, 0f);
        }, () =>
        {
            SetAnimation();
        });
    }

}
