// Stand-in for the Appodeal ads SDK (AppodealAds.Unity.Api.Appodeal, the listener interfaces and the
// Android client). No ad network is reached: ads of the initialised types count as loaded, and showing
// one calls the listener as a shown ad would. src/AppodealAds holds the SDK's other files.
using System.Collections.Generic;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
	public interface IAppodealAdsClient
	{
		void initialize(string appKey, int adTypes);
		void show(int adTypes);
		bool isLoaded(int adTypes);
		void setInterstitialCallbacks(IInterstitialAdListener listener);
		void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
		void disableNetwork(string network);
		void disableLocationPermissionCheck();
		void disableWriteExternalStoragePermissionCheck();
		void getUserSettings();
		void setAge(int age);
		void setGender(int gender);
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;
		static IAppodealAdsClient client;
		static Appodeal() { Engine.OnReset(() => client = null); }
		static IAppodealAdsClient Client { get { return client ?? (client = AppodealAdsClientFactory.GetAppodealAdsClient()); } }
		public static void initialize(string appKey, int adTypes) { Client.initialize(appKey, adTypes); }
		/// <summary>
		/// Returns nothing here, while the SDK's show returns whether an ad was shown.
		/// </summary>
		public static void show(int adTypes) { Client.show(adTypes); }
		public static bool isLoaded(int adTypes) { return Client.isLoaded(adTypes); }
		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { Client.setInterstitialCallbacks(listener); }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { Client.setRewardedVideoCallbacks(listener); }
		public static void disableNetwork(string network) { Client.disableNetwork(network); }
		public static void disableLocationPermissionCheck() { Client.disableLocationPermissionCheck(); }
		public static void disableWriteExternalStoragePermissionCheck() { Client.disableWriteExternalStoragePermissionCheck(); }
	}
}

namespace AppodealAds.Unity.Android
{
	public class AndroidAppodealClient : IAppodealAdsClient
	{
		int loadedTypes;
		/// <summary>For the host: no ad network answers, so nothing loads and a loaded ad expires.</summary>
		public static bool Offline;
		static AndroidAppodealClient() { Engine.OnReset(() => Offline = false); }
		IInterstitialAdListener interstitialListener;
		IRewardedVideoAdListener rewardedListener;
		readonly List<string> disabledNetworks = new List<string>();

		/// <summary>
		/// Marks the types loaded without ever calling onInterstitialLoaded or
		/// onRewardedVideoLoaded, which the SDK calls once an ad has cached.
		/// </summary>
		public void initialize(string appKey, int adTypes) { loadedTypes = Offline ? 0 : adTypes; }
		public bool isLoaded(int adTypes) { return !Offline && (loadedTypes & adTypes) == adTypes; }
		public void show(int adTypes)
		{
			if (!isLoaded(adTypes)) return;
			if (adTypes == Api.Appodeal.INTERSTITIAL && interstitialListener != null)
			{
				Debug.Log("Appodeal: interstitial shown");
				interstitialListener.onInterstitialShown();
				interstitialListener.onInterstitialClosed();
			}
			else if (adTypes == Api.Appodeal.REWARDED_VIDEO && rewardedListener != null)
			{
				Debug.Log("Appodeal: rewarded video shown");
				rewardedListener.onRewardedVideoShown();
				rewardedListener.onRewardedVideoFinished(1, "reward");
				rewardedListener.onRewardedVideoClosed();
			}
		}
		public void setInterstitialCallbacks(IInterstitialAdListener listener) { interstitialListener = listener; }
		public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedListener = listener; }
		public void disableNetwork(string network) { disabledNetworks.Add(network); }
		public void disableLocationPermissionCheck() { }
		public void disableWriteExternalStoragePermissionCheck() { }
		public void getUserSettings() { }
		public void setAge(int age) { }
		public void setGender(int gender) { }
	}
}
