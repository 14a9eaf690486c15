// Stand-in for NGUI's UIInput: holds the typed value (the player or a test sets it).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
