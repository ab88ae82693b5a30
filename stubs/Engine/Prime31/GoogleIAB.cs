// Stand-in for Prime31's Google In-App Billing plug-in: no store; the SKUs asked for are on sale, and a purchase is
// unpaid unless a test has set sTestPaid.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId { get; set; }
	public string originalJson { get; set; }
	public string signature { get; set; }
}

public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string title { get; set; }
	public string price { get; set; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

	internal static void QuerySucceeded(List<GooglePurchase> iPurchases, List<GoogleSkuInfo> iSkus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(iPurchases, iSkus);
	}

	internal static void Purchased(GooglePurchase iPurchase)
	{
		if (purchaseCompleteAwaitingVerificationEvent != null)
			purchaseCompleteAwaitingVerificationEvent(iPurchase.originalJson, iPurchase.signature);
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(iPurchase);
	}

	internal static void PurchaseFailed(string iError, int iResponse) { if (purchaseFailedEvent != null) purchaseFailedEvent(iError, iResponse); }
	internal static void Consumed(GooglePurchase iPurchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(iPurchase); }
	internal static void ConsumeFailed(string iError) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(iError); }
}

public static class GoogleIAB
{
	// Set only by a test's own call: then purchases are paid.
	public static bool sTestPaid;

	// Bought and not yet consumed.
	static readonly List<GooglePurchase> sOwned = new List<GooglePurchase>();
	static int sOrder;

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	// The store answers on a later frame, as the plug-in's callbacks do.
	static void Later(Action iAnswer)
	{
		new UnityEngine.GameObject("GoogleIABManager").AddComponent<GoogleIABAnswer>().mAnswer = iAnswer;
	}

	// Every SKU asked for is on sale, titled "<sku> (Test)" and priced by its place in the list; the purchases
	// not yet consumed come with them.
	public static void queryInventory(string[] skus)
	{
		Later(() =>
		{
			var aSkus = new List<GoogleSkuInfo>();
			for (int i = 0; i < skus.Length; i++)
				aSkus.Add(new GoogleSkuInfo { productId = skus[i], title = skus[i] + " (Test)", price = (i + 1) + ".99" });
			GoogleIABManager.QuerySucceeded(new List<GooglePurchase>(sOwned), aSkus);
		});
	}

	public static void purchaseProduct(string sku)
	{
		Later(() => Answer(sku));
	}

	static void Answer(string sku)
	{
		if (!sTestPaid)
		{
			GoogleIABManager.PurchaseFailed("User cancelled. (response: 1:User canceled)", 1);
			return;
		}
		string aOrder = "TEST." + (++sOrder);
		GooglePurchase aPurchase = new GooglePurchase { productId = sku, signature = "" };
		aPurchase.originalJson = "{\"orderId\":\"" + aOrder + "\",\"productId\":\"" + sku + "\",\"purchaseState\":0,\"purchaseToken\":\"token." + aOrder + "\"}";
		sOwned.Add(aPurchase);
		GoogleIABManager.Purchased(aPurchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase aPurchase = sOwned.Find(x => x.productId == sku);
		if (aPurchase == null)
		{
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
			return;
		}
		sOwned.Remove(aPurchase);
		GoogleIABManager.Consumed(aPurchase);
	}
}

// Gives the store's answer on the frame after it was asked for, then goes.
class GoogleIABAnswer : UnityEngine.MonoBehaviour
{
	internal Action mAnswer;

	void Update()
	{
		Destroy(gameObject);
		mAnswer();
	}
}
