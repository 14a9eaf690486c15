// Stand-in for the nend ad SDK's banner (NendUnityPlugin.AD.NendAdBanner): it shows no ad, it logs what it is asked.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Show()
		{
			Debug.Log("[nend] banner Show");
		}

		public void Hide()
		{
			Debug.Log("[nend] banner Hide");
		}
	}
}
