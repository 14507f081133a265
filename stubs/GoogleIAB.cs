// Stand-in for the in-app billing plug-in. It answers unpaid: the store owns no purchase unless a
// test adds one to purchases. Each call writes one log line of what it was asked.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase {
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo {
	public string productId;
}

public static class GoogleIABManager {
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
}

public static class GoogleIAB {
	// What the account owns.
	public static List<GooglePurchase> purchases = new List<GooglePurchase>();

	public static void init(string publicKey){
		Debug.Log("GoogleIAB.init " + publicKey);
		if (GoogleIABManager.billingSupportedEvent != null) GoogleIABManager.billingSupportedEvent();
	}

	public static void setAutoVerifySignatures(bool shouldVerify){ Debug.Log("GoogleIAB.setAutoVerifySignatures " + shouldVerify); }

	public static void queryInventory(string[] skus){
		Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
		// In this stub, results are raised inside the call, before it returns, and with no handler
		// attached the call throws. The plug-in raises them later, when the device's billing
		// service answers.
		GoogleIABManager.queryInventorySucceededEvent(purchases.ToList(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	}

	public static void consumeProduct(string sku){
		Debug.Log("GoogleIAB.consumeProduct " + sku);
		GooglePurchase purchase = purchases.FirstOrDefault(p => p.productId == sku);
		if (purchase == null){
			GoogleIABManager.consumePurchaseFailedEvent(sku + " is not owned");
			return;
		}
		purchases.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceededEvent(purchase);
	}

	public static void consumeProducts(string[] skus){
		Debug.Log("GoogleIAB.consumeProducts " + string.Join(",", skus));
		foreach (string sku in skus) consumeProduct(sku);
	}
}
