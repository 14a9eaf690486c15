/*
 * Shows one sparkle that grows from zero to a random scale at a random spot, then rerolls and
 * repeats.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class FarmLevelUpKirakiraController : MonoBehaviour
{
	Transform TF;

	L2.Animator animator = new L2.Animator();

    public void Awake()
    {
		TF = transform;
    }

    public void OnEnable()
    {
    	animator.AllClear();
		SetAnimation();
    }

    public void Update()
    {
		animator.Update(Time.time);
	}

	public void SetAnimation()
	{
		// Scale starts at zero and x and y are drawn from -200 to 200, so each cycle appears
		// somewhere new.
		TF.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		TF.localPosition = new Vector3(Random.Range(-200f, 200f),Random.Range(-200f, 200f),-10f);

		animator.Add(
			name: "Animation",
			actionMaxTime: 1.0f,
			actionWaitTime: Random.Range(1.0f, 2.0f),
			start: 0.0f,
			goal: Random.Range(0.5f, 1.0f),
			animation: L2.Animator.Animation.QuinticJump,
			completeAction: () => {
			},
			disableAction: () => {
			},
			updateAction: (r) => {
				TF.localScale = new Vector3(r, r, r);
			},
			afterAction: () => {
				// Calling SetAnimation again rerolls position, delay and target scale, so the
				// cycle never stops while enabled.
				SetAnimation();
			}
		);
	}
}
