// Amazon in-app purchase plugin stand-in: no store is reached. The item data that the game asks for is all
// available, unless the device is offline, and a purchase answers unpaid unless a test's own call sets paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AmazonItem {
	public string sku;
}

public class AmazonReceipt {
	public string sku;

	public override string ToString() {
		return "receipt for " + sku;
	}
}

public static class AmazonIAPManager {
	public static Action itemDataRequestFailedEvent;
	public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static Action purchaseFailedEvent;
	public static Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static Action purchaseUpdatesRequestFailedEvent;
	public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static Action<bool> onSdkAvailableEvent;
	public static Action<string> onGetUserIdResponseEvent;
	public static Action itemAlreadyPurchased;
}

public static class AmazonIAP {
	public static bool paid = false;
	static HashSet<string> bought = new HashSet<string>();

	public static void initiateItemDataRequest(string[] skus) {
		if (Application.internetReachability == NetworkReachability.NotReachable) AmazonIAPManager.itemDataRequestFailedEvent?.Invoke();
		else AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList());
	}

	public static void initiatePurchaseRequest(string sku) {
		if (!paid) AmazonIAPManager.purchaseFailedEvent?.Invoke();
		else if (!bought.Add(sku)) AmazonIAPManager.itemAlreadyPurchased?.Invoke();
		else AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(new AmazonReceipt { sku = sku });
	}
}
