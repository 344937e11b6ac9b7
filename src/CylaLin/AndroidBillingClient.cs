using UnityEngine;

namespace CylaLin
{
	public class AndroidBillingClient : IBillingClient 
	{
		#region Properties

		public BillingDelegate eventOnDeffered { get; set; }
		public BillingDelegate eventOnConnected { get; set; }
		public BillingDelegate eventOnConnectionFailed { get; set; }
		public BillingDelegate eventOnProductsRetrieved { get; set; }

		public PurchasingDelegate eventOnProductPurchased { get; set; }
		public PurchasingDelegate eventOnProductPurchasingFailed { get; set; }
		public PurchasingDelegate eventOnProductRefunded { get; set; }

		#endregion

		#region Public Methods

		public void Connect()
		{
			#if ENABLE_BILLING
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;				
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			AndroidInAppPurchaseManager.Client.Connect ();
			#endif
		}

		public bool IsProductPurchased( string _sku )
		{
			#if ENABLE_BILLING
			return AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased( _sku );
			#else
			return false;
			#endif
		}

		public float GetProductPrice( string _sku )
		{
			#if ENABLE_BILLING
			return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails( _sku ).Price;
			#else
			return 0;
			#endif
		}

		public string GetCurrency( string _sku )
		{
			#if ENABLE_BILLING
			return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails( _sku ).PriceCurrencyCode;
			#else
			return string.Empty;
			#endif
		}

		private void MessageOnDeferred( string title, string message ) 
		{
			AndroidMessage.Create( title, message );
		}

		private void MessageOnPurchasingFailed( string title, string message )
		{
			AndroidMessage.Create( title, message );
		}

		public void PurchaseProductBySKU(string _sku)
		{
			#if ENABLE_BILLING
			AndroidInAppPurchaseManager.Client.Purchase( _sku );
			#endif
		}

		public void ConsumeProductBySKU( string _sku )
		{	
			#if ENABLE_BILLING
			AndroidInAppPurchaseManager.Client.Consume( _sku );
			#endif
		}

		public void RestorePurchases() 
		{
			#if ENABLE_BILLING
			foreach( GooglePurchaseTemplate gpt in AndroidInAppPurchaseManager.Client.Inventory.Purchases )
			{
				if( gpt.State == GooglePurchaseState.PURCHASED )
				{
					AndroidMessage.Create( "Product Restored", gpt.SKU );
					CallEventOnProductPurchased( gpt.SKU );
				}
			}
			#endif
		}

		public void ProcessRefunds() 
		{
			#if ENABLE_BILLING
			foreach( GooglePurchaseTemplate gpt in AndroidInAppPurchaseManager.Client.Inventory.Purchases )
			{
				if( gpt.State == GooglePurchaseState.REFUNDED )
				{
					AndroidMessage.Create( "Product Refunded", gpt.SKU );
					CallEventOnProductRefunded( gpt.SKU );
				}
			}
			#endif
		}

		#endregion

		#region Private Methods

		private void OnBillingConnected( BillingResult result )
		{
			#if ENABLE_BILLING
			AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
			
			if( result.IsSuccess ) 
			{
				AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
				AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
				CallEventOnConnected();
			} 
			else 
			{
				CallEventOnConnectionFailed();
			}
			#endif
		}

		private void CallEventOnConnected()
		{
			if( eventOnConnected != null )
			{
				eventOnConnected();	
			}
		}

		private void CallEventOnConnectionFailed()
		{
			if( eventOnConnectionFailed != null )
			{
				eventOnConnectionFailed();	
			}
		}

		private void OnRetriveProductsFinised( BillingResult result ) 
		{
			#if ENABLE_BILLING
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

			if( result.IsSuccess ) 
			{
				CallEventOnProductsRetrieved();
			} 
			#endif
		}

		private void CallEventOnProductsRetrieved()
		{
			if( eventOnProductsRetrieved != null )
			{
				eventOnProductsRetrieved();	
			}
		}

		private void OnProductPurchased( BillingResult result ) 
		{
			#if ENABLE_BILLING
			if( result.IsSuccess ) 
			{
				CallEventOnProductPurchased( result.Purchase.SKU );		
			} 
			else if( IsProductAlreadyOwned( result ) )
			{
				PurchaseAlreadyPurchasedProducts( result );
			} 
			else 
			{
				CallEventOnProductPurchaseFailed( result.Response.ToString() + " " + result.Message );
			}
			#endif
		}

		private bool IsProductAlreadyOwned( BillingResult result )
		{
			#if ENABLE_BILLING
			if( result.Response == 7 )
			{
				return true;
			}
			#endif

			return false;
		}

		private void PurchaseAlreadyPurchasedProducts( BillingResult result )
		{
			#if ENABLE_BILLING
			AndroidMessage.Create( "Product Restored", result.Purchase.SKU );
			CallEventOnProductPurchased( result.Purchase.SKU );
			#endif
		}

		private void CallEventOnProductPurchased( string _sku )
		{
			if( eventOnProductPurchased != null )
			{
				eventOnProductPurchased( _sku );
			}
		}

		private void CallEventOnProductPurchaseFailed( string _message )
		{
			if( eventOnProductPurchasingFailed != null )
			{
				eventOnProductPurchasingFailed( _message );
			}
		}

		private void CallEventOnProductRefunded( string _sku )
		{
			if( eventOnProductRefunded != null )
			{
				eventOnProductRefunded( _sku );
			}
		}

		#endregion
	}
}
