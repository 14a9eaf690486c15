/*
 * Rotates this object 190 degrees about Z roughly every 0.2 seconds of frame time.
 */
using UnityEngine;

public class FlashRotateAnimation : MonoBehaviour
{
	private Transform TF;
	private float wait = 0.2f;

	void Start()
	{
		TF = transform;
	}

	void Update()
	{
		wait -= Time.deltaTime;
		if (wait > 0) {
			return;
		}
		wait = 0.2f;
		TF.Rotate(0, 0, 190.0f);
	}
}
