// Stand-in for the Google Play in-app billing plugin (IAP): a store that answers unpaid.
// A purchase fails as cancelled unless a test's own code has set testPurchaseResult.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAP {
	// Only tests set this; when true, the next purchases are paid and owned until consumed.
	public static bool testPurchaseResult = false;

	private static readonly Dictionary<string, string> ownedReceipts = new Dictionary<string, string>();
	private static int orderCount = 0;

	public static void init(string publicKey) {
		Debug.Log("IAP.init");
	}

	public static void purchaseProduct(string productId, Action<string> purchaseSucceeded, Action<string> purchaseFailed) {
		Debug.Log("IAP.purchaseProduct " + productId);
		if(!testPurchaseResult) {
			purchaseFailed("cancelled");
			return;
		}
		string receipt = "paid." + (++orderCount) + "." + productId;
		ownedReceipts[productId] = receipt;
		purchaseSucceeded(receipt);
	}

	// The receipt of a paid purchase not yet consumed, or null.
	public static string getOwnedReceipt(string productId) {
		string receipt;
		return ownedReceipts.TryGetValue(productId, out receipt) ? receipt : null;
	}

	public static void consumeProduct(string productId) {
		Debug.Log("IAP.consumeProduct " + productId);
		ownedReceipts.Remove(productId);
	}
}
