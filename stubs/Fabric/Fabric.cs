// Stand-in for the Fabric SDK (Fabric.Runtime.Fabric and Fabric Answers analytics): it sends nothing, it logs what it is asked.
using UnityEngine;

namespace Fabric.Runtime
{
	public static class Fabric
	{
		public static void Initialize()
		{
			Debug.Log("[Fabric] Initialize");
		}
	}
}

namespace Fabric.Answers
{
	public static class Answers
	{
		public static void LogSignUp(string method = null)
		{
			Debug.Log("[Answers] LogSignUp " + method);
		}

		public static void LogPurchase(decimal? price, string currency, bool? success, string itemName, string itemType, string itemId)
		{
			Debug.Log("[Answers] LogPurchase " + price + " " + currency + " " + success + " " + itemName + " " + itemType + " " + itemId);
		}
	}
}
