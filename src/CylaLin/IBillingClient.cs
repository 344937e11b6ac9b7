/*
 * Defines an in-app billing client that connects, reports price and currency per SKU, buys,
 * consumes, restores purchases and processes refunds. Outcomes arrive through assignable delegate
 * properties rather than return values, so handlers should be set before the calls whose results
 * they report.
 */
using UnityEngine;


namespace CylaLin 
{
    public delegate void BillingDelegate();
    /// <summary>
    /// Purchase events pass a string argument, while the connection and retrieval events take none.
    /// </summary>
    public delegate void PurchasingDelegate(string _value);

    public interface IBillingClient
    {
        BillingDelegate eventOnDeffered { get; set; }
        BillingDelegate eventOnConnected { get; set; }
        BillingDelegate eventOnConnectionFailed { get; set; }
		BillingDelegate eventOnProductsRetrieved { get; set; }
        PurchasingDelegate eventOnProductPurchased { get; set; }
        PurchasingDelegate eventOnProductPurchasingFailed { get; set; }
        PurchasingDelegate eventOnProductRefunded { get; set; }

        void Connect();
        bool IsProductPurchased(string _sku);
        float GetProductPrice(string _sku);
        string GetCurrency(string _sku);
        void PurchaseProductBySKU(string _sku);
        void ConsumeProductBySKU(string _sku);
        void RestorePurchases();
        void ProcessRefunds();
    }
}
