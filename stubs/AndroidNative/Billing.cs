// Stand-in for the Android native plugin's in-app billing (AndroidInAppPurchaseManager, its client and
// inventory). No store is reached: products have no price (0, no currency), and a purchase answers
// unpaid (a failed result) unless a test's own call to PayNextPurchase set it to pay. Paid products stay
// in the store account's inventory until consumed, across launches; only a test marks one refunded.
// As the store does, a consume takes effect on a later frame, like purchases and product details.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GooglePurchaseState { PURCHASED, CANCELED, REFUNDED }

public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseState State;
}

public class GoogleProductTemplate
{
	public string SKU;
	public float Price;
	public string PriceCurrencyCode = string.Empty;
}

public class BillingResult
{
	public BillingResult(int _response, string _message, GooglePurchaseTemplate _purchase = null) { Response = _response; Message = _message; Purchase = _purchase; }
	public int Response { get; private set; }
	public string Message { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }
	public bool IsSuccess { get { return Response == 0; } }
}

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
	readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
	public bool IsProductPurchased(string _sku) { return Purchases.Exists(p => p.SKU == _sku && p.State == GooglePurchaseState.PURCHASED); }
	public GoogleProductTemplate GetProductDetails(string _sku)
	{
		GoogleProductTemplate p;
		if (!products.TryGetValue(_sku, out p)) products[_sku] = p = new GoogleProductTemplate { SKU = _sku };
		return p;
	}
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	static AndroidInAppPurchaseManager client;
	static bool payNext;
	static AndroidInAppPurchaseManager()
	{
		Engine.OnReset(() => { client = null; payNext = false; ActionProductPurchased = null; ActionBillingSetupFinished = null; ActionRetrieveProducsFinished = null; });
	}
	public static AndroidInAppPurchaseManager Client { get { return client ?? (client = new AndroidInAppPurchaseManager()); } }
	/// <summary>The store account's purchases outlive a launch of the game.</summary>
	static readonly AndroidInventory inventory = new AndroidInventory();
	public AndroidInventory Inventory { get { return inventory; } }

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void PayNextPurchase() { payNext = true; }
	/// <summary>For tests only: the store reports this owned product as refunded.</summary>
	public static void MarkRefunded(string _sku) { Client.Inventory.Purchases.FindAll(p => p.SKU == _sku).ForEach(p => p.State = GooglePurchaseState.REFUNDED); }

	public void Connect()
	{
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(0, "Setup successful."));
	}
	public void RetrieveProducDetails()
	{
		Engine.Later(() => { if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(0, "Products retrieved.")); });
	}
	public void Purchase(string _sku)
	{
		bool paid = payNext;
		payNext = false;
		Engine.Later(() =>
		{
			BillingResult result;
			if (paid)
			{
				GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = _sku, State = GooglePurchaseState.PURCHASED };
				Inventory.Purchases.Add(p);
				result = new BillingResult(0, "Purchased", p);
			}
			else result = new BillingResult(1, "Unpaid", new GooglePurchaseTemplate { SKU = _sku, State = GooglePurchaseState.CANCELED });
			if (ActionProductPurchased != null) ActionProductPurchased(result);
		});
	}
	public void Consume(string _sku) { Engine.Later(() => Inventory.Purchases.RemoveAll(p => p.SKU == _sku)); }
}
