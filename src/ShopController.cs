/*
 * Handles Google Play billing. Awake keeps one instance alive across scenes. Start subscribes to
 * the billing events once and initialises with the license key. When billing is supported, the
 * inventory is queried and each purchased item is consumed. A direct purchase is also consumed at
 * once. Rewards are granted only when consumption succeeds, so a reward depends on the consume
 * succeeding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopController : SingletonBehaviour<ShopController>
{
	public string[] productIdentifiers =
		new string[]{"coin_pack_1","coin_pack_2","coin_pack_3","coin_pack_4","remove_ads"};
	
	public bool debugMode;
	public string pendingProduct = String.Empty;
	public bool forcePromotionAll = false;
	private bool eventSet = false;
	public bool receivingProducts = false;
	public bool productsReceived = false;
	private static Dictionary<string, int> productCounts;
	/// <summary>
	/// Static, so it survives scene reloads. The first instance to Awake claims the singleton, and
	/// later copies destroy themselves.
	/// </summary>
	private static bool objectCreated = false;

	#region MonoBehaviour Methods
	void Awake()
	{
		if (!objectCreated)
		{
			objectCreated = true;
			instance_ = this;
			DontDestroyOnLoad(gameObject);			
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	void Start()
	{
		// Stops the handlers from being added more than once on this instance, which would grant
		// each reward several times.
		if(!eventSet)
		{
			// Listen to all purchase events
			GoogleIABManager.purchaseSucceededEvent += PurchaseSuccesful;
			GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABpurchaseCompleteAwaitingVerificationEvent;
				
			// Listen to consumable events
			GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent += GoogleIABconsumePurchaseFailedEvent;
			
			// Listen to billing support events
			GoogleIABManager.billingSupportedEvent += GoogleIABillingSupported;
			GoogleIABManager.billingNotSupportedEvent += GoogleIABillingNotSupported;
			
			// Listen to query inventory events
			GoogleIABManager.queryInventorySucceededEvent += GoogleIABQueryInventorySucceed;
			GoogleIABManager.queryInventoryFailedEvent += GoogleIABQueryInventoryFailed;

			// Turns on automatic signature checking before init, so it applies to all later
			// purchase results.
			GoogleIAB.setAutoVerifySignatures(true);
			
			GoogleIAB.init(PluginsConfig.googleKey);			
			
			eventSet = true;
		}
	}
	#endregion
	

	
	#region Store Purchases

	// This function queries all owned items on the user's account.
	public void RestorePurchases(){
		// Queries all five product IDs. The owned, purchased items that come back are consumed,
		// and their rewards are applied again through ConsumePurchaseSucceeded.
		GoogleIAB.queryInventory(productIdentifiers);
	}



	#endregion
	
	
	#region IAB Callbacks
	private void GoogleIABillingSupported()
	{
		Debug.Log("GoogleIAB: Billing supported");
		GoogleIAB.queryInventory(productIdentifiers);
	}
	
	private void GoogleIABillingNotSupported(string error)
	{
		Debug.Log("GoogleIAB: Billing not supported => " + error);
	}
	
	private void GoogleIABQueryInventorySucceed(List<GooglePurchase> googlePurchase, List<GoogleSkuInfo> googleSkuInfo)
	{
		Debug.Log("GoogleIAB: Query inventory succeed");
		Debug.Log("Pruchases: " + googlePurchase.Count + " Skuses: " + googleSkuInfo.Count );
		if(googlePurchase.Count > 0)
		{
			List<string> products = new List<string>();
			foreach(GooglePurchase purchase in googlePurchase)
			{
				// Only items in the Purchased state are consumed. If none qualify, the consume
				// call is skipped.
				if(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					products.Add(purchase.productId);
				}
			}
			
			if(products.Count > 0)
				GoogleIAB.consumeProducts(products.ToArray());
			
		}
	}
	
	private void GoogleIABQueryInventoryFailed(string error)
	{
		Debug.Log("GoogleIAB: Query inventory failed => " + error);
	}
	
	private void GoogleIABconsumePurchaseFailedEvent(string error)
	{
		Debug.Log("GoogleIAB: Consume error: " + error);
	}

	private void GoogleIABpurchaseCompleteAwaitingVerificationEvent(string info, string token)
	{
		Debug.Log("GoogleIABpurchaseCompleteAwaitingVerificationEvent");
		Debug.Log(info);
		Debug.Log(token);
	}
	#endregion
	
	#region Google Store Code
	private void ConsumePurchaseSucceeded(GooglePurchase trans)
	{
		// Each pack adds to the stored totals. For example, coin_pack_3 with "tg" at 1000 and "li"
		// at 0 leaves tg 26000, li 1, nu +2 and ni +1. An unknown product ID grants nothing.
		switch(trans.productId)
		{
		case "coin_pack_1":
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 12000);
			PanelCash.instance.UpdateStats();
			break;
		case "coin_pack_2":
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 18000);
			PanelCash.instance.UpdateStats();
			break;
		case "coin_pack_3":
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 25000);
			PlayerPrefs.SetInt("li", PlayerPrefs.GetInt("li", 0) + 1);
			PlayerPrefs.SetInt("nu", PlayerPrefs.GetInt("nu", 0) + 2);
			PlayerPrefs.SetInt("ni", PlayerPrefs.GetInt("ni", 0) + 1);
			PanelCash.instance.UpdateStats();
			break;
		case "coin_pack_4":
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 32000);
			PlayerPrefs.SetInt("li", PlayerPrefs.GetInt("li", 0) + 5);
			PlayerPrefs.SetInt("nu", PlayerPrefs.GetInt("nu", 0) + 5);
			PlayerPrefs.SetInt("ni", PlayerPrefs.GetInt("ni", 0) + 5);
			PanelCash.instance.UpdateStats();
			break;
		case "remove_ads":
			// Sets the "ra" flag that AdMobController.RemoveAds and PlayHavenController check
			// before showing ads, then hides the banner now on screen.
			PlayerPrefs.SetInt("ra",1);
			AdMobController.HideBanner();
			break;
		}

	}



	private void PurchaseFailed(string error)
	{
		Debug.Log("Purchase failed: " + error);
	}
	
	private void PurchaseSuccesful(GooglePurchase trans)
	{
		Debug.Log("Bought: " + trans.productId);
		// Consumes right after the purchase. The reward comes later, in ConsumePurchaseSucceeded.
		GoogleIAB.consumeProduct(trans.productId);
	}
	#endregion
}
