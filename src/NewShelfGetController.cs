/*
 * Shows a popup with a spinning flash that closes itself on a tap, ignoring taps during its first
 * second.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class NewShelfGetController : MonoBehaviour
{
	/// <summary>
	/// Static, so it holds the transform of whichever instance woke most recently.
	/// </summary>
	static Transform TF;
	Transform FlashTF;
	Action disableAction;

	float antiClickWait;

	public static void SetWindow()
	{
		// For an active prefab, Instantiate runs Awake at once, so TF and FlashTF are set before
		// SetStart.
		var prefab = Instantiate(Resources.Load("Scenes/FarmScene/Prefab/NewShelf/NewShelfGet")) as GameObject;
		var tf = prefab.transform;
		tf.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		tf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		tf.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		prefab.GetComponent<NewShelfGetController>().SetStart();
	}

	public void Awake()
	{
		TF = transform;
		FlashTF = TF.Find("Flash");
	}

	public void Update()
	{
		// Counts down each frame from SetStart's 1.0, so taps do nothing for about a second. The
		// flash turns 30 degrees per second.
		antiClickWait -= Time.deltaTime;
		FlashTF.Rotate(0, 0, (-30) * Time.deltaTime);
	}

	public void SetStart()
	{
		antiClickWait = 1.0f;

        TF.Find("Alpha").GetComponent<ClickTargetController>().onClickAction = () => {
        	if (antiClickWait > 0) {return;}
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1.0f);
			Destroy(gameObject);
		};
	}

	public void OnDisable()
	{
	}
}
