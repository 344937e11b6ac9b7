using UnityEngine;
using SA.IOSNative.StoreKit;

namespace CylaLin
{	
	public class IOSBillingClient : IBillingClient 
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
			PaymentManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			PaymentManager.OnTransactionComplete += OnTransactionComplete;
			PaymentManager.Instance.LoadStore( false );
			Debug.Log( "Billing connection" );
			#endif
		}

		public bool IsProductPurchased( string _sku )
		{
			#if ENABLE_BILLING
			return false;
			#else
			return false;
			#endif
		}

		public float GetProductPrice( string _sku )
		{
			#if ENABLE_BILLING
			return PaymentManager.Instance.GetProductById( _sku ).Price;
			#else
			return 0;
			#endif
		}

		public string GetCurrency( string _sku )
		{
			#if ENABLE_BILLING
			return PaymentManager.Instance.GetProductById( _sku ).CurrencyCode;
			#else
			return string.Empty;
			#endif
		}

		public void PurchaseProductBySKU(string _sku)
		{
			#if ENABLE_BILLING
			PaymentManager.Instance.BuyProduct( _sku );
			#endif
		}

		public void ConsumeProductBySKU(string _sku)
		{				
		}

		public void RestorePurchases() 
		{			
			#if ENABLE_BILLING
			PaymentManager.Instance.RestorePurchases();
			#endif
		}

		public void ProcessRefunds()
		{			
		}

		private void CallEventOnProductRefunded( string _sku )
		{
			if( eventOnProductRefunded != null )
			{
				eventOnProductRefunded( _sku );
			}
		}
		#endregion

		#region Private Methods

		private void OnTransactionComplete( PurchaseResult result )
		{
			#if ENABLE_BILLING
			ISN_Logger.Log( "OnTransactionComplete: " + result.ProductIdentifier );
			ISN_Logger.Log( "OnTransactionComplete: state: " + result.State );
			switch( result.State )
			{
			case PurchaseState.Purchased:
			case PurchaseState.Restored:
				CallEventOnProductPurchased( result.ProductIdentifier );
				break;
			case PurchaseState.SuspendedViaDeferred:
				CallEventOnProductDeffered( result.ProductIdentifier );
				break;
			case PurchaseState.Failed:
				CallEventOnProductPurchaseFailed( result.Error.Code.ToString() + " " + result.Error.Message );
				ISN_Logger.Log( "Transaction failed with error, code: "+ result.Error.Code );
				ISN_Logger.Log( "Transaction failed with error, description: "+ result.Error.Message );
				break;		
			}
			if( result.State == PurchaseState.Failed )
			{
				IOSNativePopUpManager.showMessage( "Transaction Failed", "Error code: " + result.Error.Code + "\nError description:" + result.Error.Message );
			}
			else
			{
			}
			#endif
		}

		private void CallEventOnProductPurchased( string _sku )
		{
			Debug.Log( "product " + _sku + " was purchased" );
			if( eventOnProductPurchased != null )
			{
				eventOnProductPurchased( _sku );
			}
			if( NavigationPopup.instance != null )
			{
				Debug.Log( "product " + _sku + " was restored" );
				IOSNativePopUpManager.showMessage( "Restoring products", "product " + _sku + " was restored" );
			}
		}

		private void CallEventOnProductPurchaseFailed( string _message )
		{
			if( eventOnProductPurchasingFailed != null )
			{
				eventOnProductPurchasingFailed( _message );
			}
		}

		private void CallEventOnProductDeffered( string _sku )
		{
			if( eventOnDeffered != null )
			{
				eventOnDeffered();
			}
		}

		private void OnStoreKitInitComplete( SA.Common.Models.Result result )
		{
			#if ENABLE_BILLING
			if( result.IsSucceeded )
			{
				CallEventOnConnected();
				CallEventOnProductsRetrieved();
			}
			else
			{
				CallEventOnConnectionFailed();
			}
			#endif
		}

		private void CallEventOnConnected()
		{
			Debug.Log( "Billing on connected" );
			if( eventOnConnected != null )
			{
				eventOnConnected();	
			}
		}

		private void CallEventOnProductsRetrieved()
		{
			if( eventOnProductsRetrieved != null )
			{
				eventOnProductsRetrieved();	
			}
		}

		private void CallEventOnConnectionFailed()
		{
			if( eventOnConnectionFailed != null )
			{
				eventOnConnectionFailed();	
			}
		}

		#endregion
	}
}
