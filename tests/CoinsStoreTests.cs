/*
 * Drives the coins store scene with a billing client that pays only when told to. CoinsStore
 * builds the managers and waits for billing to connect. It then lays out five pack kits with buy
 * buttons and returns the instantiated kits. Each test creates any messages the store reads before
 * calling it. The first test covers unpaid and paid purchases, the saved balance, and where Back
 * and Escape lead; the second walks the no-ads offer through declines, a paid purchase, a restore
 * and a refund.
 */
using CylaLin;
using UnityEngine;
using Xunit;

public class CoinsStoreTests : GameTest
{
	/// <summary>The launch managers, connected to billing, then the "Coins Store" scene with a kit per pack.</summary>
	static CoinsStoreKit[] CoinsStore()
	{
		Host.Scene();
		CoinsStorage.Create();
		// Three frames give the managers time to connect to billing before the store is built; the
		// first test asserts that the connection is up.
		Engine.Frames(3);
		Engine.Build(() =>
		{
			Host.Add<CoinsStore>().screenInputManager = new GameObject("Swipes").AddComponent<ScreenInputManager>();
			SlidingStore store = Host.Add<SlidingStore>();
			store.items = new SlidingStoreItem[5];
			for (int i = 0; i < 5; i++)
			{
				CoinsStoreKit kit = Host.Prefab<CoinsStoreKit>("Pack " + i);
				kit.coinpack = (CoinPack)i;
				kit.componentOfPurchaseButton = GameplayScene.Child(kit, "Buy").AddComponent<Button3DEmpty>();
				store.items[i] = new SlidingStoreItem { prefab = kit.gameObject };
			}
		});
		// One frame lets the sliding store instantiate the kit prefabs, and the kits returned are
		// those copies, not the prefabs.
		Engine.Frames(1);
		return Host.Children<CoinsStoreKit>(SlidingStore.instance);
	}

	[Fact]
	public void PacksPayOnlyWhenTheStorePaysAndBackReturnsToTheEntry()
	{
		CoinsStoreKit[] kits = CoinsStore();
		Assert.True(BillingManager.instance.IsConnected());
		Assert.Equal("0 ", kits[0].priceLabel.text);
		Assert.True(kits[0].objOfPurchaseButton.activeSelf);
		Assert.False(kits[1].objOfPurchaseButton.activeSelf);
		kits[0].OnPurchaseButton();
		Assert.NotNull(PurchasingProcessPopup.instance);
		Engine.Frames(2);
		// Unity's overloaded == counts a destroyed object as null, which Assert.Null would not.
		// The popup closes within two frames even though nothing was paid.
		Assert.True(PurchasingProcessPopup.instance == null);
		Assert.Equal(0, CoinsStorage.instance.GetCoins());

		int total = 0;
		// Each paid pack adds its coins to the running total, 500, 1500, 4300, 12300 and finally
		// 30300, and both the balance and the store's label must match it.
		foreach (var (kit, coins) in new[] { (kits[0], 500), (kits[1], 1000), (kits[2], 2800), (kits[3], 8000), (kits[4], 18000) })
		{
			AndroidInAppPurchaseManager.PayNextPurchase();
			kit.OnPurchaseButton();
			Engine.Frames(2);
			total += coins;
			Assert.Equal(total, CoinsStorage.instance.GetCoins());
			Assert.Equal(total.ToString(), global::CoinsStore.instance.coinsLabel.text);
			// After the coins are granted, no purchase is left in the client's inventory.
			Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
			global::CoinsStore.instance.OnBackButton();
			Engine.Seconds(3);
			Assert.True(PurchasingProcessPopup.instance == null && Application.loadedLevelName == "");
		}
		Assert.Equal(total, WealthSerializableData.Load().GetWealth());
		// Reading the balance back from disk must still give 30300, the sum of all five packs.
		CoinsStorage.instance.Load();
		Assert.Equal(30300, CoinsStorage.instance.GetCoins());

		foreach (var (entry, mode, scene) in new[] { (CoinsStoreEntry.Gamble, GameMode.Passable, "GambleMachine"), (CoinsStoreEntry.None, GameMode.Endless, "ArcadeLevelsStore") })
		{
			NewRun();
			// With no entry message the store falls back on the game mode, so in Endless mode
			// Escape leads to the arcade levels store.
			if (entry != CoinsStoreEntry.None) CoinsStoreMessage.CreateMessage(entry);
			GameModeMessage.Create(mode);
			CoinsStore();
			Engine.Key(KeyCode.Escape);
			Assert.Equal(scene, Host.Finish());
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NoAdsOfferStepsThroughDeclinesAndBoughtNoAdsPaysOnceStopsAdsAndEndsWithARefund()
	{
		GameplayScene.Build(GameMode.Passable);
		Engine.Frames(3);
		AdsManager.instance.ShowAbstractInterstitial();
		Assert.NotNull(InterstitialTransition.instance);
		InterstitialTransition.instance.OnCloseButton();
		Engine.Frames(1);
		Assert.True(InterstitialTransition.instance == null);
		Assert.NotNull(DebriefPassableLite.instance);
		Object.DestroyImmediate(DebriefPassableLite.instance.gameObject);
		AdsManager.instance.ShowAbstractInterstitial();
		NoAdsOfferPopup offer = NoAdsOfferPopup.instance;
		Engine.Frames(1);
		Assert.Equal("0 ", offer.priceLabel.text);
		offer.OnPurchaseButton();
		Engine.Frames(1);
		Assert.Equal(0, CoinsStorage.instance.GetCoins());
		Assert.False(AdsManager.instance.IsNoAdsPurchased());
		offer.OnCancelButton();
		offer.OnCancelButton();
		// Two declines step the offer's animation through the special and superspecial triggers;
		// only the third decline closes it, within 0.6 seconds.
		Assert.Equal(new[] { "special", "superspecial" }, offer.noadsAnimatorComponent.triggers);
		Assert.True(offer != null);
		offer.OnCancelButton();
		Engine.Seconds(0.6f);
		Assert.True(offer == null);

		Object.DestroyImmediate(DebriefPassableLite.instance.gameObject);
		offer = Object.Instantiate(AdsManager.instance.prefabOfNOADSInterstitial).GetComponent<NoAdsOfferPopup>();
		Engine.Frames(1);
		AndroidInAppPurchaseManager.PayNextPurchase();
		offer.OnPurchaseButton();
		Engine.Frames(1);
		Assert.Contains("purchased", offer.noadsAnimatorComponent.triggers);
		Assert.Equal(1000, CoinsStorage.instance.GetCoins());
		Assert.True(AdsManager.instance.IsNoAdsPurchased() && AdsSerializableData.Load().isNoAdsPurchased);
		Engine.Seconds(2);
		Assert.True(offer == null);
		BillingManager.instance.RestorePurchases();
		// Restoring reports the no-ads product but leaves the balance at 1000, so the purchase's
		// coins are not granted a second time.
		Assert.Equal(1000, CoinsStorage.instance.GetCoins());
		Assert.Contains("AndroidMessage: Product Restored: no_ads_purchase", Engine.Output);

		AndroidInAppPurchaseManager.MarkRefunded("no_ads_purchase");
		NewRun();
		Engine.Build(LaunchScene.BuildManagers);
		Engine.Frames(1);
		// Right after a fresh launch the saved flag still reports no-ads. Two frames later the
		// refund has cleared both the manager's flag and the saved one.
		Assert.True(AdsManager.instance.IsNoAdsPurchased());
		Engine.Frames(2);
		Assert.False(AdsManager.instance.IsNoAdsPurchased() || AdsSerializableData.Load().isNoAdsPurchased);
		Assert.Empty(Engine.Exceptions);
	}
}
