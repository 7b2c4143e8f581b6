// Stand-in for the Prime31 Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo) and its cross-platform IAP class: billing is supported and the inventory lists the
// products asked for, but there is no store here: every purchase answers unpaid (false).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Prime31;

public class GooglePurchase
{
	public string productId { get; set; }
}


public class GoogleSkuInfo
{
	public string productId { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }

	public GoogleSkuInfo(string productId, string title, string description, string price)
	{
		this.productId = productId;
		this.title = title;
		this.description = description;
		this.price = price;
	}
}


public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		ManagerHost.later(() => GoogleIABManager.billingSupported());
	}

	// One GoogleSkuInfo per sku, in order, and no purchases.
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			string name = sku.Substring(sku.LastIndexOf('.') + 1);
			skuInfos.Add(new GoogleSkuInfo(sku, name, name + " for the game", priceOf(name)));
		}
		ManagerHost.later(() => GoogleIABManager.queryInventorySucceeded(purchases, skuInfos));
	}

	// The number in the product's name, less a cent, in dollars ("2hints" → "1.99 USD"); no number: "0.99 USD".
	private static string priceOf(string name)
	{
		string digits = string.Empty;
		foreach (char c in name)
		{
			if (char.IsDigit(c))
				digits += c;
		}
		int units = digits == string.Empty ? 1 : int.Parse(digits);
		return (units - 0.01).ToString("0.00", CultureInfo.InvariantCulture) + " USD";
	}
}


public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void billingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}
}


public static class IAP
{
	public static void init(string androidPublicKey)
	{
	}

	public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler)
	{
		Debug.Log("IAP purchase of " + productId + ": no store here, not paid");
		answerUnpaid(completionHandler);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool> completionHandler)
	{
		Debug.Log("IAP purchase of " + productId + ": no store here, not paid");
		answerUnpaid(completionHandler);
	}

	private static void answerUnpaid(Action<bool> completionHandler)
	{
		ManagerHost.later(() => {
			if (completionHandler != null)
				completionHandler(false);
		});
	}
}
