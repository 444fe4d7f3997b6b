// Stand-in for the in-app billing plug-in (IABAndroid): billing is supported but nothing is ever paid for.
using System;

public static class IABAndroid
{
	/// <summary>Takes the store's public key; there is no store to check it against.</summary>
	public static void init(string publicKey)
	{
	}

	/// <summary>Billing is supported: raises billingSupportedEvent(true) on the next frame.</summary>
	public static void startCheckBillingAvailableRequest()
	{
		PluginQueue.Later(() => IABAndroidManager.RaiseBillingSupported(true));
	}

	/// <summary>
	/// Prints the request and answers it unpaid: purchaseCancelledEvent on the next frame. Nothing
	/// here ever raises purchaseSucceededEvent.
	/// </summary>
	public static void purchaseProduct(string productId)
	{
		Console.WriteLine("[billing] purchase " + productId);
		PluginQueue.Later(() => IABAndroidManager.RaisePurchaseCancelled("purchase of " + productId + " cancelled: no payment can be made here"));
	}

	/// <summary>Prints the request; there are no earlier purchases, so nothing is restored or raised.</summary>
	public static void restoreTransactions()
	{
		Console.WriteLine("[billing] restore purchases: none to restore");
	}

	public static void stopBillingService()
	{
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	/// <summary>Raised with the product id of a purchase that went through.</summary>
	public static event Action<string> purchaseSucceededEvent;
	/// <summary>Raised with an error text.</summary>
	public static event Action<string> purchaseCancelledEvent;
	/// <summary>Raised with an error text. Every purchase is answered as cancelled, so nothing raises this.</summary>
#pragma warning disable 0067 // never raised: declared because the game subscribes to it
	public static event Action<string> purchaseFailedEvent;
#pragma warning restore 0067

	/// <summary>
	/// Only tests call this: it stands for a purchase that was paid for, raising
	/// purchaseSucceededEvent(productId) at once. The game and the host never call it.
	/// </summary>
	public static void TestPurchaseSucceeded(string productId)
	{
		purchaseSucceededEvent?.Invoke(productId);
	}

	internal static void RaiseBillingSupported(bool supported)
	{
		billingSupportedEvent?.Invoke(supported);
	}

	internal static void RaisePurchaseCancelled(string error)
	{
		purchaseCancelledEvent?.Invoke(error);
	}
}
