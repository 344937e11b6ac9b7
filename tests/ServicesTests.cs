/*
 * Exercises the ad, video reward, game service, replay, notification, analytics, connectivity and
 * billing code against platform clients that record their calls as lines in Engine.Output. Tests
 * set switches on those clients, such as AndroidAppodealClient.Offline or PayNextPurchase, before
 * acting. They then check the output text, saved data reloaded from disk and the singletons the
 * game code updates. endless holds the endless level sequence so a test can pick the level whose
 * leaderboard is used.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CylaLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
	static readonly LevelSummary[] endless = LevelsSequence.GetEndlessLevelsSequence();

	[Fact]
	public void InterstitialTransitionShowsTheAdAndItsCloseLeadsToTheLiteDebriefAndTheSecondRequestIsTheOffer()
	{
		// IsInterstitialIntervalReached is false at the start, yet ShowAbstractInterstitial is
		// still expected to show the transition.
		GameplayScene s = GameplayScene.Launched(GameMode.Endless, _highscore: 50);
		Assert.False(AdsManager.instance.IsInterstitialIntervalReached());
		AdsManager.instance.ShowAbstractInterstitial();
		Assert.NotNull(InterstitialTransition.instance);
		// The close button appears after 5.1 seconds. Finishing the transition shows the ad and
		// opens the lite debrief with its score summary.
		Engine.Seconds(5.1f);
		Assert.True(InterstitialTransition.instance.closeButtonObject.activeSelf);
		InterstitialTransition.instance.gameObject.SendMessage("OnFinished");
		Engine.Frames(1);
		Assert.Contains("Appodeal: interstitial shown", Engine.Output);
		Assert.True(InterstitialTransition.instance == null);
		Assert.NotNull(DebriefEndlessLite.instance);
		Assert.NotNull(Object.FindObjectOfType<ScoresUISummary>());
		Object.DestroyImmediate(DebriefEndlessLite.instance.gameObject);
		// Requests are counted. The second shows the offer with no transition, the third to fifth
		// show transitions only, and the sixth shows one again. The seventh brings the offer back,
		// five requests after the first offer.
		AdsManager.instance.ShowAbstractInterstitial();
		Assert.NotNull(NoAdsOfferPopup.instance);
		Assert.True(InterstitialTransition.instance == null);
		Object.DestroyImmediate(NoAdsOfferPopup.instance.gameObject);
		for (int request = 3; request <= 5; request++)
		{
			AdsManager.instance.ShowAbstractInterstitial();
			Assert.True(NoAdsOfferPopup.instance == null);
			Object.DestroyImmediate(InterstitialTransition.instance.gameObject);
		}
		AdsManager.instance.ShowAbstractInterstitial();
		// Going offline after the transition has started still ends in the lite debrief.
		AppodealAds.Unity.Android.AndroidAppodealClient.Offline = true;
		InterstitialTransition.instance.gameObject.SendMessage("OnFinished");
		Engine.Frames(1);
		Assert.True(InterstitialTransition.instance == null);
		Assert.NotNull(DebriefEndlessLite.instance);
		AdsManager.instance.ShowAbstractInterstitial();
		Assert.NotNull(NoAdsOfferPopup.instance);

		NewRun();
		// Offline from the start, a passable round gets the offline interstitial. After it
		// finishes and 1.1 seconds pass, its enter button opens a store page, destroys it and
		// shows the lite passable debrief.
		AppodealAds.Unity.Android.AndroidAppodealClient.Offline = true;
		GameplayScene.Build(GameMode.Passable);
		Engine.Frames(1);
		AdsManager.instance.ShowAbstractInterstitial();
		OfflineInterstitial offline = OfflineInterstitial.instance;
		Assert.NotNull(offline);
		offline.gameObject.SendMessage("OnFinished");
		Engine.Seconds(1.1f);
		offline.OnEnterButton();
		Engine.Frames(1);
		Assert.Contains("Open store page: https://play.google.com/store/apps/details?id=com.examplestudio.rushfight", Engine.Output);
		Assert.True(offline == null);
		Assert.NotNull(DebriefPassableLite.instance);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RewardedVideoFromTheRibbonPaysThirtyCoinsAndGivesTheControlsBack()
	{
		// After the death and 2.5 seconds, a rewarded video is loaded; the ribbon's video button
		// shows 0.3 seconds after the ribbon is called.
		GameplayScene s = GameplayScene.Launched(GameMode.Endless, _highscore: 50);
		s.Contact(s.spikes);
		Engine.Seconds(2.5f);
		Assert.True(AdsManager.instance.IsRewardedVideoLoaded());
		s.gameplayCamera.ShowVideoRibbon();
		Engine.Seconds(0.3f);
		Assert.True(VideoRibbon.instance.videoButtonObject.activeSelf);
		// Showing the video hides the debrief buttons and removes the ribbon. Six seconds later 30
		// coins are paid, shown in the counter and saved, so a reload still reads 30. The buttons
		// return with no reward popup left.
		VideoRibbon.instance.OnVideoButton();
		Assert.Contains("Appodeal: rewarded video shown", Engine.Output);
		Assert.False(DebriefEndlessLite.instance.buttonsManagerObject.activeSelf);
		Engine.Frames(1);
		Assert.True(VideoRibbon.instance == null);
		Engine.Seconds(6);
		Assert.Equal(30, CoinsStorage.instance.GetCoins());
		Assert.Equal("30", CoinsUIGameplay.instance.coinsText.text);
		Assert.True(DebriefEndlessLite.instance.buttonsManagerObject.activeSelf);
		CoinsStorage.instance.Load();
		Assert.Equal(30, CoinsStorage.instance.GetCoins());
		Assert.Null(Object.FindObjectOfType<RewardCoinsPopup>());
	}

	[Fact]
	public void SignInKeepsTheAutoLoginFlagAndLeaderboardsFollowTheLevel()
	{
		GameObject button = null;
		Engine.Build(() =>
		{
			LaunchScene.BuildManagers();
			button = new GameObject("Play Games");
			button.AddComponent<PlayGamesButton>();
		});
		Engine.Frames(1);
		// Auto-login starts enabled and is stored in GameServiceSerializableData.
		Assert.True(ServicesManager.instance.IsAutoLoginEnabled());
		Assert.True(GameServiceSerializableData.Load().enableLoginOnStart);
		// CancelNextSignIn makes the sign-in that ShowAchievements starts fail: the service stays
		// disconnected, auto-login is turned off and the button is shown. The next call connects
		// and hides the button; only the third call shows achievements.
		GooglePlayConnection.CancelNextSignIn();
		ServicesManager.instance.ShowAchievements();
		Assert.False(ServicesManager.instance.IsConnected() || ServicesManager.instance.IsAutoLoginEnabled());
		Assert.True(button.activeSelf);
		ServicesManager.instance.ShowAchievements();
		Assert.True(ServicesManager.instance.IsConnected());
		Assert.False(button.activeSelf);
		ServicesManager.instance.ShowAchievements();
		Assert.Contains("Google Play: achievements", Engine.Output);
		// The level in the summary picks the leaderboard: with the fourth endless level, score 42
		// goes to leaderboard_groovy_trip.
		LevelSummaryMessage.GenerateLevelSummaryMessage(endless[3]);
		ServicesManager.instance.PostHighscore(42);
		ServicesManager.instance.ShowLeaderboards();
		Assert.Equal(42, GooglePlayManager.Instance.Scores["leaderboard_groovy_trip"]);
		Assert.Contains("Google Play: leaderboard leaderboard_groovy_trip", Engine.Output);
	}

	[Fact]
	public void ReplaysRecordWhenSwitchedOnAndAreTaggedWithTheLevel()
	{
		EveryplayGameplayComponent replays = null;
		// _more adds the replay component to the round while it is built.
		GameplayScene s = GameplayScene.Build(GameMode.Endless, _highscore: 50, _more: () => replays = Host.Add<EveryplayGameplayComponent>());
		Engine.Frames(1);
		Assert.True(replays.recordButton.activeSelf && replays.disabledButtonSprite.activeSelf);
		Assert.False(EveryplaySerializableData.Load().isActivated);
		// Pressing the button saves isActivated, switches the sprite and starts a recording tagged
		// with the level name.
		replays.OnButtonPressed();
		Assert.True(EveryplaySerializableData.Load().isActivated && replays.activeButtonSprite.activeSelf);
		Assert.True(Everyplay.IsRecording());
		Assert.Equal("THE LONG WALK", Everyplay.Metadata["level_name"]);
		GameplayScene.TapRight();
		s.Contact(s.spikes);
		Engine.Seconds(2.5f);
		// After the death and 2.5 seconds the replay button shows; playing the replay stops
		// recording and uses the same metadata.
		Assert.True(replays.replayButton.activeSelf && !replays.activeButtonSprite.activeSelf);
		replays.OnReplayButtonPressed();
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("Everyplay: playing last recording {level_name=THE LONG WALK}", Engine.Output);

		NewRun();
		// Activation was saved, so the next round records at once; building a characters store
		// scene stops it.
		GameplayScene.Build(GameMode.Endless, _more: () => Host.Add<EveryplayGameplayComponent>());
		Engine.Frames(1);
		Assert.True(Everyplay.IsRecording());
		Engine.Build(() => Host.Add<CharactersStore>().coinsTextAligner = Engine.Fill(new GameObject("Align").AddComponent<AlignObjectWithTextMesh>()));
		Engine.Frames(1);
		Assert.False(Everyplay.IsRecording());
	}

	[Fact]
	public void NotificationsRewardALaunchFromANotificationAndScheduleCancelAndHide()
	{
		// A launch id set before the managers start makes them post the reward gift message; the
		// second run is expected to post nothing.
		AndroidNotificationManager.LaunchNotificationId = 7;
		Engine.Build(LaunchScene.BuildManagers);
		Engine.Frames(1);
		Assert.Contains("AndroidMessage: Flippy: Reward gift", Engine.Output);
		// Scheduling twice gives two notifications with different ids, the first at time 60.
		// Cancel and hide each empty the list.
		NotificationsManager.instance.CreateSheduledNotifications();
		NotificationsManager.instance.CreateSheduledNotifications();
		var scheduled = AndroidNotificationManager.Instance.Scheduled;
		Assert.Equal(2, scheduled.Count);
		Assert.NotEqual(scheduled[0].Id, scheduled[1].Id);
		Assert.Equal(60, scheduled[0].Time);
		NotificationsManager.instance.CancelAllSheduledNotifications();
		Assert.Empty(scheduled);
		NotificationsManager.instance.CreateSheduledNotifications();
		NotificationsManager.instance.HideAllNotifications();
		Assert.Empty(scheduled);

		NewRun();
		Engine.Build(LaunchScene.BuildManagers);
		Engine.Frames(1);
		Assert.DoesNotContain("AndroidMessage: Flippy: Reward gift", Engine.Output);
	}

	[Fact]
	public void AnalyticsEventsCarryTheirData()
	{
		// Each send adds one output line, in call order, with its data in braces.
		AnalyticsManager.SendAnalyticsNavigation("Gift");
		AnalyticsManager.SendAnalyticsLevelPassed("plvl_abyss");
		AnalyticsManager.SendAnalyticsPurchase("coinpack_big");
		AnalyticsManager.SendAnalyticsRefund("no_ads_purchase");
		AnalyticsManager.SendAnalyticsEvent("ads video");
		AnalyticsManager.SendAnalyticsPurchasingLevels("plvl_hiking");
		Assert.Equal(new[] {
			"Analytics: navigation {scene=Gift}", "Analytics: LevelPassed {level=plvl_abyss}", "Analytics: purchasing {product=coinpack_big}",
			"Analytics: refunding {product=no_ads_purchase}", "Analytics: event {specify=ads video}", "Analytics: purchasing level {level=plvl_hiking}" },
			Engine.Output.FindAll(l => l.StartsWith("Analytics:")));
	}

	[Fact]
	public void InternetCheckIsTrueWhileTheServerAnswersAndFalseWhenItIsDown()
	{
		// The default web proxy is global, so it is saved here and restored in finally for the
		// other tests.
		IWebProxy system = WebRequest.DefaultWebProxy;
		// Port 0 lets the system pick a free loopback port, which is read back from LocalEndpoint.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int port = ((IPEndPoint)server.LocalEndpoint).Port;
		// The thread answers one request only. It reads what the client sent, writes a full HTTP
		// 200 reply and closes. Content-Length equals the page length because ASCII gives one byte
		// per character.
		Thread answer = new Thread(() =>
		{
			using (TcpClient client = server.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				byte[] buffer = new byte[4096];
				stream.Read(buffer, 0, buffer.Length);
				string page = "<html><body>A page from this machine</body></html>";
				byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n" + page);
				stream.Write(reply, 0, reply.Length);
			}
		});
		answer.Start();
		try
		{
			// Pointing the default proxy at the listener sends requests made through it to this
			// thread instead of the network.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
			Assert.True(InternetService.CheckInternetConnection());
			// Join waits up to 5 seconds for the reply to be written. Once the listener stops, the
			// next check cannot connect and returns false.
			answer.Join(5000);
			server.Stop();
			Assert.False(InternetService.CheckInternetConnection());
		}
		finally
		{
			// Stop runs again here so the listener is closed even when an assertion throws.
			server.Stop();
			WebRequest.DefaultWebProxy = system;
		}
	}

	[Fact]
	public void StorePagesOpenThroughTheNativeUtility()
	{
		// Each call writes exactly one store page line, and nothing else reaches the output.
		AppPageViewer.OpenRushFightAppPage();
		AppPageViewer.OpenFlippyHillsAppPage();
		Assert.Equal(new[] { "Open store page: https://play.google.com/store/apps/details?id=com.examplestudio.rushfight", "Open store page: https://play.google.com/store/apps/details?id=com.examplestudio.FlippyHills" }, Engine.Output);
	}

	[Fact]
	public void TestScreensRunTheirButtonsAgainstTheStandIns()
	{
		// Online, the ads screen reports a closed interstitial, a finished video and the test
		// message, and its services button loads the services scene.
		AdsTEST ads = new GameObject("Ads test").AddComponent<AdsTEST>();
		Engine.Frames(1);
		ads.OnShowInterstitial();
		ads.OnShowRewardedVideo();
		ads.OnShowMessage();
		Assert.Contains("AndroidMessage: Interstitial delegate: Ads closed", Engine.Output);
		Assert.Contains("AndroidMessage: Rewarded video delegate: Finished", Engine.Output);
		Assert.Contains("AndroidMessage: Message: Test message", Engine.Output);
		ads.OnServices();
		Engine.Frames(1);
		Assert.Equal("services test scene", Application.loadedLevelName);

		NewRun();
		// Offline, both ad kinds report that they are not loaded.
		AppodealAds.Unity.Android.AndroidAppodealClient.Offline = true;
		ads = new GameObject("Ads test").AddComponent<AdsTEST>();
		Engine.Frames(1);
		ads.OnShowInterstitial();
		ads.OnShowRewardedVideo();
		Assert.Contains("AndroidMessage: Ads info: Interstitial is not loaded", Engine.Output);
		Assert.Contains("AndroidMessage: Ads info: Rewarded Video is not loaded", Engine.Output);

		// The services screen starts disconnected, and a second connect reports already connected.
		// The typed 77 is sent to leaderboard_highscore.
		GameServicesTEST services = Engine.Fill(new GameObject("Services test").AddComponent<GameServicesTEST>());
		Engine.Frames(1);
		Assert.Equal("Status: Disconnected", services.status.text);
		services.OnConnect();
		Assert.Equal("Status: Connected", services.status.text);
		services.OnConnect();
		Assert.Contains("AndroidMessage: Game Service: You are already connected", Engine.Output);
		services.valueText.text = "77";
		services.OnSendScore();
		services.OnLeaderboard();
		services.OpenPage();
		Assert.Equal(77, GooglePlayManager.Instance.Scores["leaderboard_highscore"]);
		Assert.Contains("Google Play: leaderboard leaderboard_highscore", Engine.Output);
		Assert.Contains("Open store page: https://play.google.com/store/apps/details?id=com.example.app", Engine.Output);
		services.OnAds();
		Engine.Frames(1);
		Assert.Equal("ads test scene", Application.loadedLevelName);
	}

	[Fact]
	public void IOSBillingConnectsBuysOnlyWhenPaidAndRestores()
	{
		// Events append to one string so their order is checked. Connect and retrieval come first,
		// and a purchase before PayNextPurchase fails with code 2 and shows a popup. The paid
		// purchase succeeds, and restore reports the product bought again.
		IOSBillingClient client = new IOSBillingClient();
		string events = "";
		client.eventOnConnected = () => events += "connected ";
		client.eventOnProductsRetrieved = () => events += "retrieved ";
		client.eventOnProductPurchased = sku => events += "bought " + sku + " ";
		client.eventOnProductPurchasingFailed = message => events += "failed " + message + " ";
		client.Connect();
		Engine.Frames(1);
		Assert.Equal(0, client.GetProductPrice("Flippy_no_ads_purchase"));
		client.PurchaseProductBySKU("Flippy_no_ads_purchase");
		Engine.Frames(1);
		SA.IOSNative.StoreKit.PaymentManager.PayNextPurchase();
		client.PurchaseProductBySKU("Flippy_no_ads_purchase");
		Engine.Frames(1);
		client.RestorePurchases();
		Engine.Frames(1);
		Assert.Equal("connected retrieved failed 2 Unpaid bought Flippy_no_ads_purchase bought Flippy_no_ads_purchase ", events);
		Assert.Contains("iOS popup: Transaction Failed: Error code: 2\nError description:Unpaid", Engine.Output);
	}
}
