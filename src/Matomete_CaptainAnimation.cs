/*
 * Loops two idle animations once enabled: the captain hops at random intervals while the board
 * rocks back and forth.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class Matomete_CaptainAnimation : L2_MonoBehaviour
{
	Transform TF;
	Transform boardTF;

	void OnEnable()
	{
		TF = transform;
		boardTF = TF.Find("Matomete_Captain_Board");

		// Called before queuing so each enable starts both loops from a clean task list instead of
		// adding second copies.
		TaskAllClear();

		CaptainJump();
		BoardMove();
	}
	
	void CaptainJump()
	{
		// Random pause of 0.1 to 3 seconds before each hop.
		AddWaitTask("CaptainJump", UnityEngine.Random.Range(0.1f, 3.0f),
			() => { },
			() => { });

		AddAnimationTask( "CaptainJump", 0.5f, 0, 0, -338, -320, L2.Easing.QuinticJump,
			() => {},
			() => {},
			(float r) =>
			{
				TF.localPosition = new Vector3(460, r, 0);
			},
			() =>
			{
				CaptainJump();
			});
	}

	void BoardMove()
	{			
		AddAnimationTask( "BoardMove", 2.0f, 0, 0, -10, 10, L2.Easing.Linear,
			() => {},
			() => {},
			(float r) =>
			{
				boardTF.eulerAngles = new Vector3(0, 0, r);
			},
			() => {});

		// The second half swings back from 10 to -10 degrees, then calls BoardMove again to queue
		// both halves.
		AddAnimationTask( "BoardMove", 2.0f, 0, 0, 10, -10, L2.Easing.Linear,
			() => {},
			() => {},
			(float r) =>
			{
				boardTF.eulerAngles = new Vector3(0, 0, r);
			},
			() =>
			{
				BoardMove();
			});
	}
}
