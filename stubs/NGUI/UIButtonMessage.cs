// Stand-in for NGUI's UIButtonMessage: on the NGUI messages OnClick / OnPress(bool) it sends
// functionName to target when its trigger matches (see the "NGUI clicks" contract in DESIGN.md).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnPressTrue, OnPressFalse }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	public void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	public void OnPress(bool isPressed)
	{
		if (enabled && (trigger == Trigger.OnPress || (isPressed ? trigger == Trigger.OnPressTrue : trigger == Trigger.OnPressFalse))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
