/*
 * Owns the single persistent billing connection: on start it creates a BillingAdapter, registers
 * its callbacks and connects, and only once products are retrieved does it mark itself connected,
 * read prices and process refunds. Purchase methods open a progress popup when connected and ask
 * the adapter to buy a SKU; the adapter reports success, failure or refund back by SKU. A bought
 * coin pack adds its coins to CoinsStorage, saves them, refreshes any visible labels, adds the
 * same amount to a separate wealth file and is consumed through the adapter. The no-ads product
 * instead grants a one-time coin bonus and informs AdsManager.
 */
using UnityEngine;

namespace CylaLin
{
    public class BillingManager : MonoBehaviour
    {
        #region Variables

        // Singleton
        public static BillingManager instance;

        // Adapter
        BillingAdapter adapter;

        // Connectivity status
        bool isConnected;

        // Popups
        public GameObject purchasingProcessPopupPrefab;

        // Android SKUs
        const string android_item_noads = "no_ads_purchase";
        /// <summary>
        /// These Android SKU strings are passed in every adapter call and are the case labels in
        /// OnProductPurchased, so they must stay distinct.
        /// </summary>
        const string android_item_coinpack_smallest =
            "coinpack_smallest";
        const string android_item_coinpack_small = 
            "coinpack_small";
        const string android_item_coinpack_middle = "coinpack_middle";
        const string android_item_coinpack_big = 
            "coinpack_big";
        const string android_item_coinpack_large = 
            "coinpack_large";

        // Ios SKUs
        const string ios_item_noads = "Flippy_no_ads_purchase";
        const string ios_item_coinpack_smallest = "Flippy_coinpack_smallest";
        const string ios_item_coinpack_small = "Flippy_coinpack_small";
        const string ios_item_coinpack_middle = "Flippy_coinpack_middle";
        const string ios_item_coinpack_big = "Flippy_coinpack_big";
        const string ios_item_coinpack_large = "Flippy_coinpack_large";

        // Get prices from adapter on connect
        public float priceOfNoAds;
        /// <summary>
        /// Set by GatherPrices each time products are retrieved; the currency code is read from the
        /// no-ads product alone and is applied to every pack.
        /// </summary>
        public float priceOfCoinpackSmallest;
        public float priceOfCoinpackSmall;
        public float priceOfCoinpackMiddle;
        public float priceOfCoinpackBig;
        public float priceOfCoinpackLarge;
        public string currencyCode;

        #endregion

        #region CheckConnection

        public bool IsConnected()
        {
            return isConnected;
        }

        #endregion

        #region Functions

        public void RestorePurchases()
        {
            adapter.RestorePurchases();
        }

        /// <summary>
        /// No progress popup is opened for this product, unlike the coin packs, so the success and
        /// failure handlers act only on a popup that is already showing.
        /// </summary>
        public void PurchaseNoAds()
        { 
            adapter.PurchaseProductBySKU(android_item_noads);
        }

        public void PurchaseCoinpackSmallest()
        {
            OnPurchasingProcessStart();
            adapter.PurchaseProductBySKU(android_item_coinpack_smallest);
        }

        public void PurchaseCoinpackSmall()
        {
            OnPurchasingProcessStart();
            adapter.PurchaseProductBySKU(android_item_coinpack_small);
        }

        public void PurchaseCoinpackMiddle()
        {
            OnPurchasingProcessStart();
            adapter.PurchaseProductBySKU(android_item_coinpack_middle);
        }

        public void PurhcaseCoinpackBig()
        {
            OnPurchasingProcessStart();
            adapter.PurchaseProductBySKU(android_item_coinpack_big);
        }

        public void PurchaseCoinPackLarge()
        {
            OnPurchasingProcessStart();
            adapter.PurchaseProductBySKU(android_item_coinpack_large);
        }

        /// <summary>
        /// The popup is created only while connected, so a purchase tried before products are
        /// retrieved shows no spinner; PurchasingProcessPopup's own singleton destroys a second
        /// popup if one is already open.
        /// </summary>
        void OnPurchasingProcessStart()
        {
            if (isConnected)
            {
                InstantiatePurchasingProcessPopup();
            }
        }

        /// <summary>
        /// Both handlers act on whatever popup is current and do nothing when there is none:
        /// success plays the popup's timed success sequence, and failure removes it at once.
        /// </summary>
        void OnPurchasingProcessFinished()
        {
            if(PurchasingProcessPopup.instance != null)
            {
                PurchasingProcessPopup.instance.DisplaySuccess();
            }
        }

        void OnPurchasingProcessFailed()
        {
            if (PurchasingProcessPopup.instance != null)
            {
                PurchasingProcessPopup.instance.DestroyPopup();
            }
        }

        void InstantiatePurchasingProcessPopup()
        {
            Instantiate(purchasingProcessPopupPrefab,
                Vector3.zero,
                Quaternion.identity);
        }

        /// <summary>
        /// Each consume call matches one coin pack and is made right after that pack's coins are
        /// granted.
        /// </summary>
        public void ConsumeCoinpackSmallest()
        {
            adapter.ConsumeProductBySKU(android_item_coinpack_smallest);
        }

        public void ConsumeCoinpackSmall()
        {
            adapter.ConsumeProductBySKU(android_item_coinpack_small);
        }

        public void ConsumeCoinpackMiddle()
        {
            adapter.ConsumeProductBySKU(android_item_coinpack_middle);
        }

        public void ConsumeCoinpackBig()
        {
            adapter.ConsumeProductBySKU(android_item_coinpack_big);
        }

        public void ConsumeCoinpackLarge()
        {
            adapter.ConsumeProductBySKU(android_item_coinpack_large);
        }
			
		#endregion 

		#region Initialization

		void Awake()
		{
			Singleton();
		}

		/// <summary>
		/// Keeps the first BillingManager across scene loads; a duplicate from a later scene
		/// destroys itself during Awake, before its Start could create a second adapter.
		/// </summary>
		void Singleton()
		{
			if (instance == null)
			{
				instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		/// <summary>
		/// Callbacks are registered before Connect, so the adapter has every handler in place
		/// before it can report anything.
		/// </summary>
		void Start()
		{
            InitializeAdapter();
            HandleAdapterCallbacks();
            ConnectAdapter();
        }

        void InitializeAdapter()
        {
            adapter = new BillingAdapter();
        }

        void HandleAdapterCallbacks()
        {
            // Connecting
            adapter.SetHandleOnConnected(OnBillingConnected);

            // Retrieving
            adapter.SetHandleOnProductsRetrieved(OnRetriveProductsFinished);

            // Purchasing
            adapter.SetHandleOnProductPurchased(OnProductPurchased);
            adapter.SetHandleOnProductPurchasingFailed(OnProductPurchasingFailed);

            // Refunding
            adapter.SetHandleOnProductRefunded(OnProductRefunded);
        }

        void ConnectAdapter()
        {
            adapter.Connect();
        }

        void DisplayWealthInfo()
        {
            WealthSerializableData wealthData = 
                WealthSerializableData.Load();

            if (wealthData != null)
            {
                Debug.Log("wealth: " + wealthData.GetWealth());
            }
            else
            {
                Debug.Log("wealth not found");
            }
        }

        /// <summary>
        /// Creates a fresh adapter and connects it again; CharactersStore calls this while
        /// IsConnected is still false.
        /// </summary>
        public void TryReconnect()
        {
            InitializeAdapter();
            ConnectAdapter();
        }
			
		#endregion 

		#region Billing Callbacks

		void OnBillingConnected()
		{
		}

        /// <summary>
        /// Product retrieval, not the connect callback, is what marks billing as ready; prices are
        /// read first, then the adapter is asked to process refunds.
        /// </summary>
        void OnRetriveProductsFinished()
        {
            isConnected = true;
            GatherPrices();
            ProcessRefunds();
        }

        void GatherPrices()
        {
            currencyCode = adapter.GetCurrency(android_item_noads);
            priceOfNoAds = adapter.GetProductPrice(android_item_noads);
            priceOfCoinpackSmallest = adapter.GetProductPrice(android_item_coinpack_smallest);
            priceOfCoinpackSmall = adapter.GetProductPrice(android_item_coinpack_small);
            priceOfCoinpackMiddle = adapter.GetProductPrice(android_item_coinpack_middle);
            priceOfCoinpackBig = adapter.GetProductPrice(android_item_coinpack_big);
            priceOfCoinpackLarge = adapter.GetProductPrice(android_item_coinpack_large);
        }

        void ProcessRefunds()
        {
            adapter.ProcessRefunds();
        }

        void MessageProductsInfo()
        {
            string currency = " " + adapter.GetCurrency(android_item_noads);

            AndroidMessage.Create("Products Retrieved",
                                  "\nNoAds price: " +
                                  adapter.GetProductPrice(android_item_noads) +
                                  currency +
                                  "\nSmallest price: " +
                                  adapter.GetProductPrice(android_item_coinpack_smallest) +
                                  currency +
                                  "\nSmall price: " +
                                  adapter.GetProductPrice(android_item_coinpack_small) +
                                  currency +
                                  "\nMiddle price: " +
                                  adapter.GetProductPrice(android_item_coinpack_middle) +
                                  currency +
                                  "\nBig price: " +
                                  adapter.GetProductPrice(android_item_coinpack_big) +
                                  currency +
                                  "\nLarge price: " +
                                  adapter.GetProductPrice(android_item_coinpack_large) +
                                  currency
                                 );
        }

        /// <summary>
        /// Grants the product for a known SKU; then, for any SKU including an unknown one, it
        /// finishes the popup and sends a purchase analytics event with that SKU.
        /// </summary>
        void OnProductPurchased(string _sku)
        {
            switch(_sku)
            {
                case android_item_noads:
                    OnNoAdsPurchased();
                    break;
                case android_item_coinpack_smallest:
                    OnCoinpackSmallestPurchased();
                    break;
                case android_item_coinpack_small:
                    OnCoinpackSmallPurchased();
                    break;
                case android_item_coinpack_middle:
                    OnCoinpackMiddlePurchased();
                    break;
                case android_item_coinpack_big:
                    OnCoinpackBigPurchased();
                    break;
                case android_item_coinpack_large:
                    OnCoinpackLargePurchased();
                    break;
            }

            OnPurchasingProcessFinished();

            AnalyticsOnPurchasing(_sku);
        }

        /// <summary>
        /// Only the no-ads product is revoked on refund; other SKUs only produce the analytics
        /// event.
        /// </summary>
        void OnProductRefunded(string _sku)
        {
            switch(_sku)
            {
                case android_item_noads:
                    OnNoAdsRefunded();
                    break;
            }

            AnalyticsOnRefund(_sku);
        }

        void OnProductDeffered(string _sku)
        {
        }

        /// <summary>
        /// Runs only when AdsManager exists. The 1000-coin bonus is given only if no-ads was not
        /// already owned, and this is checked before PurchaseNoAds records it, so a repeated
        /// purchase callback adds no more coins. These coins are saved but not added to the wealth
        /// file.
        /// </summary>
        void OnNoAdsPurchased()
        {
            if (AdsManager.instance != null)
            {
                if (NoAdsOfferPopup.instance != null)
                {
                    NoAdsOfferPopup.instance.ClosePurchased();
                }

                if (CoinsStorage.instance != null)
                {
                    if (AdsManager.instance.IsNoAdsPurchased() == false)
                    {
                        CoinsStorage.instance.AddCoins(1000);
                        CoinsStorage.instance.Save();
                        RefreshCoinsUI();
                    }
                }

                AdsManager.instance.PurchaseNoAds();
            }
        }

        /// <summary>
        /// Refreshes each coins label that may be on screen; each one is skipped when its instance
        /// is absent.
        /// </summary>
        void RefreshCoinsUI()
        {
            RefreshGameplayCoinsUI();
            RefreshStoreCoinsUI();
            RefreshDebriefCoinsUI();
        }

        void RefreshGameplayCoinsUI()
        {
            if (CoinsUIGameplay.instance != null)
            {
                CoinsUIGameplay.instance.UpdateUI();
            }
        }

        void RefreshStoreCoinsUI()
        {
            if (LevelsStoreManager.instance != null)
            {
                LevelsStoreManager.instance.UpdateCoinsLabel();
            }
        }

        void RefreshDebriefCoinsUI()
        {
            if (DebriefingCoinsLabel.instance != null)
            {
                DebriefingCoinsLabel.instance.UpdateCoinsLabel();
            }
        }

        void OnNoAdsRefunded()
        {
            if (AdsManager.instance != null)
            {
                AdsManager.instance.RefundNoAds();
            }
        }

        /// <summary>
        /// Pack sizes: smallest 500, small 1000, middle 2800, big 8000 and large 18000 coins.
        /// </summary>
        void OnCoinpackSmallestPurchased()
        {
            AddCoins(500);
            ConsumeCoinpackSmallest();
        }

        void OnCoinpackSmallPurchased()
        {
            AddCoins(1000);
            ConsumeCoinpackSmall();
        }

        void OnCoinpackMiddlePurchased()
        {
            AddCoins(2800);
            ConsumeCoinpackMiddle();
        }

        void OnCoinpackBigPurchased()
        {
            AddCoins(8000);
            ConsumeCoinpackBig();
        }

        void OnCoinpackLargePurchased()
        {
            AddCoins(18000);
            ConsumeCoinpackLarge();
        }

        /// <summary>
        /// CoinsStorage.instance must exist. For example, buying the middle pack with 300 coins
        /// stored leaves 3100 in CoinsStorage and adds 2800 to the wealth total.
        /// </summary>
        void AddCoins(int _coins)
        {
            CoinsStorage.instance.AddCoins(_coins);
            CoinsStorage.instance.Save();
            UpdateCoinsLabelInStore();
            BackupCoins(_coins);
        }

        void AddCoinsForNoAds(int _coins)
        {
            CoinsStorage.instance.AddCoins(_coins);
            CoinsStorage.instance.Save();
            UpdateGameplayCoinsLabel();
            BackupCoins(_coins);
        }

        void UpdateCoinsLabelInStore()
        {
            if(CoinsStore.instance != null)
            {
                CoinsStore.instance.UpdateCoinsLabelValue();
            }
        }

        void UpdateGameplayCoinsLabel()
        {
            if (CoinsUIGameplay.instance != null)
            {
                CoinsUIGameplay.instance.UpdateUI();
            }
        }

        /// <summary>
        /// Keeps a running total of purchased coins apart from the spendable balance: when Load
        /// returns null it starts from 0, so a first 500-coin pack writes 500 and a later 1000-coin
        /// pack makes it 1500.
        /// </summary>
        void BackupCoins(int _coins)
        {
            WealthSerializableData wealth = WealthSerializableData.Load();

            if (wealth == null)
            {
                wealth = new WealthSerializableData();
                wealth.SetWealth(0);
            }

            int currentWealth = wealth.GetWealth() + _coins;
            wealth.SetWealth(currentWealth);
            WealthSerializableData.Save(wealth);
        }

        /// <summary>
        /// The failure message is ignored; the popup is simply removed.
        /// </summary>
        void OnProductPurchasingFailed(string _message)
        {
            OnPurchasingProcessFailed();
        }

        void AnalyticsOnPurchasing(string _product)
        {
            AnalyticsManager.SendAnalyticsPurchase(_product);
        }

        void AnalyticsOnRefund(string _product)
        {
            AnalyticsManager.SendAnalyticsRefund(_product);
        }

        #endregion

    } // BillingManager class

} // CylaLin namespace
