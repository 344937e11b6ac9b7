// Stand-in for the iOS native plugin's StoreKit payments (SA.IOSNative.StoreKit.PaymentManager) and its
// logger and popups. No App Store is reached: products have no price, and a purchase fails as unpaid
// unless a test's own call to PayNextPurchase set it to pay; restore returns what was bought.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;

namespace SA.IOSNative.StoreKit
{
	public enum PurchaseState { Purchased, Restored, Deferred, Failed, SuspendedViaDeferred }

	public class PurchaseResult : Result
	{
		public PurchaseResult(string _productIdentifier, PurchaseState _state, Error _error = null) : base(_error) { ProductIdentifier = _productIdentifier; State = _state; }
		public string ProductIdentifier { get; private set; }
		public PurchaseState State { get; private set; }
	}

	public class Product
	{
		public string Id;
		public float Price;
		public string CurrencyCode = string.Empty;
	}

	public class PaymentManager : SA.Common.Pattern.Singleton<PaymentManager>
	{
		public static event Action<Result> OnStoreKitInitComplete;
		public static event Action<PurchaseResult> OnTransactionComplete;
		static bool payNext;
		static PaymentManager() { Engine.OnReset(() => { payNext = false; OnStoreKitInitComplete = null; OnTransactionComplete = null; }); }
		readonly List<string> owned = new List<string>();
		readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

		/// <summary>For tests only: the next purchase is paid.</summary>
		public static void PayNextPurchase() { payNext = true; }

		public void LoadStore(bool _forceLoad) { Engine.Later(() => { if (OnStoreKitInitComplete != null) OnStoreKitInitComplete(new Result()); }); }
		public Product GetProductById(string _id)
		{
			Product p;
			if (!products.TryGetValue(_id, out p)) products[_id] = p = new Product { Id = _id };
			return p;
		}
		public void BuyProduct(string _id)
		{
			bool paid = payNext;
			payNext = false;
			if (paid) owned.Add(_id);
			Complete(paid ? new PurchaseResult(_id, PurchaseState.Purchased) : new PurchaseResult(_id, PurchaseState.Failed, new Error(2, "Unpaid")));
		}
		public void RestorePurchases() { foreach (string id in owned.ToArray()) Complete(new PurchaseResult(id, PurchaseState.Restored)); }
		void Complete(PurchaseResult _result) { Engine.Later(() => { if (OnTransactionComplete != null) OnTransactionComplete(_result); }); }
	}
}

public static class ISN_Logger
{
	public static void Log(string _message) { Debug.Log("ISN: " + _message); }
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string _title, string _message) { Debug.Log("iOS popup: " + _title + ": " + _message); }
}
