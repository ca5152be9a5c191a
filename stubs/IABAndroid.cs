// Google Play in-app billing plugin stand-in: no store is reached. Billing is supported, and a purchase answers
// unpaid unless a test's own call sets paid; a restore gives back what was bought while the program runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroidManager {
	public static Action<bool> billingSupportedEvent;
	public static Action<string, string> purchaseSignatureVerifiedEvent;
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseCancelledEvent;
	public static Action<string> purchaseRefundedEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionRestoreFailedEvent;
}

public static class IABAndroid {
	public static bool paid = false;
	static List<string> bought = new List<string>();

	public static void init(string publicKey) {
		IABAndroidManager.billingSupportedEvent?.Invoke(true);
	}

	public static void purchaseProduct(string productId) {
		if (!paid) {
			IABAndroidManager.purchaseFailedEvent?.Invoke(productId);
			return;
		}
		bought.Add(productId);
		IABAndroidManager.purchaseSucceededEvent?.Invoke(productId);
	}

	public static void restoreTransactions() {
		Debug.Log("restoring " + bought.Count + " purchases");
		foreach (string productId in bought) IABAndroidManager.purchaseSucceededEvent?.Invoke(productId);
		IABAndroidManager.transactionsRestoredEvent?.Invoke();
	}
}
