// Stand-in for the Google Play billing plugin's event listener object; the stand-in store (IAP) answers directly, so it holds nothing.
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour {
}
