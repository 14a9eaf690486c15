using System;
using UnityEngine;

/// <summary>
/// Tap target on a collider: NGUI's OnClick runs onClickAction and the start of a press
/// (OnPress(true)) runs onPressAction. Either may be left null.
/// </summary>
public class ClickTargetController : MonoBehaviour {

	public Action onClickAction;
	public Action onPressAction;

	public void OnClick() {
		if(onClickAction != null) onClickAction();
	}

	public void OnPress(bool isPressed) {
		if(isPressed && onPressAction != null) onPressAction();
	}
}
