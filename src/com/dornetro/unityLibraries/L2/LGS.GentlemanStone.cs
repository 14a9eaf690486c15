using System;
using System.Collections.Generic;
using System.Text.Json;

namespace com.dornetro.unityLibraries.L2 {
	public partial class LGS {
		// The dia (paid currency) account: a purchase from the store (IAP) is credited on the server only once it is paid.
		public static class GentlemanStone {
			// Paid and consumed purchases (product id, receipt) whose credit the server has not confirmed yet.
			private static readonly List<KeyValuePair<string, string>> notUpStones = new List<KeyValuePair<string, string>>();

			public static void PayAndroid(string userId, string productId, Action<string> successAction, Action errorAction) {
				IAP.purchaseProduct(productId, (receipt) => {
					IAP.consumeProduct(productId);
					UpStone(userId, productId, receipt, successAction, errorAction);
				}, (message) => {
					errorAction();
				});
			}

			// Paid purchases left unconsumed in the store are consumed and credited now.
			public static void RetryAndroidConsume(string userId, string[] productIds, Action<string> successAction) {
				foreach(string productId in productIds) {
					string receipt = IAP.getOwnedReceipt(productId);
					if(receipt == null) continue;
					IAP.consumeProduct(productId);
					UpStone(userId, productId, receipt, successAction, () => {});
				}
			}

			// Credits that did not reach the server are sent again; with none left, successAction runs at once.
			public static void RetryUpStone(string userId, Action<string> successAction) {
				if(notUpStones.Count == 0) {
					successAction("0");
					return;
				}
				List<KeyValuePair<string, string>> retries = new List<KeyValuePair<string, string>>(notUpStones);
				notUpStones.Clear();
				foreach(KeyValuePair<string, string> p in retries) {
					UpStone(userId, p.Key, p.Value, successAction, () => {});
				}
			}

			// "add" credits the product's dia count (the digits of its id, e.g. stone_120 -> 120) on the server.
			private static void UpStone(string userId, string productId, string receipt, Action<string> successAction, Action errorAction) {
				string json = JsonSerializer.Serialize(new Dictionary<string, string> {
					{ "user_id", userId }, { "mode", "add" }, { "amount", new string(Array.FindAll(productId.ToCharArray(), char.IsDigit)) },
					{ "product_id", productId }, { "receipt", receipt }
				});
				APIRequestStringDictionary("base_api/gentleman_stone.php", json, "w46m", "srtm", "5555", "8ws4", 2, 5f, (dic) => {
					if(dic.ContainsKey("result") && dic["result"] != "ok") {
						errorAction();
						return;
					}
					successAction("1");
				}, () => {
					notUpStones.Add(new KeyValuePair<string, string>(productId, receipt));
					errorAction();
				});
			}
		}
	}
}
