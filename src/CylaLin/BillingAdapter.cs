namespace CylaLin
{
	public class BillingAdapter
	{
		#region Properties

		private IBillingClient client;

		#endregion

		#region Constructors

		public BillingAdapter ()
		{
			InitializeBillingClient();
		}

		private void InitializeBillingClient()
		{
			#if UNITY_ANDROID
			client = new AndroidBillingClient();
			#elif UNITY_IOS
			client = new IOSBillingClient();
			#else
			#endif
		}

		#endregion

		#region Public Methods

		public void Connect()
		{
			if( client != null )
			{
				client.Connect();
			}
		}

		public bool IsProductPurchased( string _sku )
		{
			if( client != null )
			{
				return client.IsProductPurchased( _sku );
			}
			else
			{
				return false;
			}
		}

		public float GetProductPrice( string _sku )
		{
			if( client != null )
			{
				return client.GetProductPrice( _sku );
			}
			else
			{
				return -1;
			}
		}

		public string GetCurrency( string _sku )
		{
			if( client != null )
			{
				return client.GetCurrency( _sku );
			}
			else
			{
				return string.Empty;
			}
		}

		public void PurchaseProductBySKU( string _sku )
		{
			if( client != null )
			{
				client.PurchaseProductBySKU( _sku );
			}
		}

		public void ConsumeProductBySKU( string _sku  )
		{
			if( client != null )
			{
				client.ConsumeProductBySKU( _sku );
			}
		}

		public void RestorePurchases() 
		{
			if( client != null )
			{
				client.RestorePurchases();
			}
		}

		public void ProcessRefunds() 
		{
			if( client != null )
			{
				client.ProcessRefunds();
			}
		}

		public void SetHandleOnConnected( BillingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnConnected = _delegate;
			}
		}

		public void SetHandleOnConnectionFailed( BillingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnConnectionFailed = _delegate;
			}
		}

		public void SetHandleOnProductsRetrieved( BillingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnProductsRetrieved = _delegate;
			}
		}

		public void SetHandleOnProductPurchased( PurchasingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnProductPurchased = _delegate;
			}
		}

		public void SetHandleOnProductPurchasingFailed( PurchasingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnProductPurchasingFailed = _delegate;
			}
		}

		public void SetHandleOnProductRefunded( PurchasingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnProductRefunded = _delegate;
			}
		}

		public void SetHandleOnProductDeffered( BillingDelegate _delegate )
		{
			if( client != null )
			{
				client.eventOnDeffered = _delegate;
			}
		}

		#endregion
	}
}
