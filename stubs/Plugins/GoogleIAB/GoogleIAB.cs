// Stand-in for Prime31's GoogleIAB (Google in-app billing plug-in), not the real plug-in.
// Billing is supported but nothing is ever paid: a purchase fails through
// purchaseFailedEvent unless a test itself sets StandInPurchaseSucceeds.
using System.Collections.Generic;

public static class GoogleIAB
{
	public const int BillingResponseUserCanceled = 1;

	// Stand-in only: for a test's own use; the program never sets it.
	public static bool StandInPurchaseSucceeds;

	public static void init(string publicKey)
	{
		if (GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	public static void enableLogging(bool shouldEnable)
	{
	}

	public static void queryInventory(string[] skus)
	{
		// Nothing is owned: a successful test purchase is not kept.
		if (GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!StandInPurchaseSucceeds)
		{
			if (GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent("Purchase not paid: " + sku, BillingResponseUserCanceled);
			return;
		}
		if (GoogleIABManager.purchaseSucceededEvent != null)
			GoogleIABManager.purchaseSucceededEvent(new GooglePurchase(sku, developerPayload));
	}

	public static void consumeProduct(string sku)
	{
		if (GoogleIABManager.consumePurchaseFailedEvent != null)
			GoogleIABManager.consumePurchaseFailedEvent("Item not owned: " + sku);
	}
}
