/*
 * Wraps the Appodeal SDK behind IAdsClient for interstitial and rewarded video ads. Initialize
 * configures and starts the SDK, then registers this object as the listener for both ad types, so
 * it must run before the SDK can report events here. Each SDK callback is forwarded to the
 * matching AdsDelegate property when one is assigned and ignored otherwise, so the owner can
 * attach handlers at any time after construction.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsClientAppodeal : IAdsClient, IInterstitialAdListener, IRewardedVideoAdListener {

	/// <summary>
	/// Handlers invoked from the listener callbacks below; each holds only the last delegate
	/// assigned, and a null one means the event is dropped.
	/// </summary>
	public AdsDelegate eventOnRewardedVideoLoaded {get; set;}
	public AdsDelegate eventOnInterstitialLoaded {get; set;}
	public AdsDelegate eventOnInterstitialFailedToLoad {get; set;}
	public AdsDelegate eventOnInterstitialShown {get; set;}
	public AdsDelegate eventOnInterstitialClosed {get; set;}
	public AdsDelegate eventOnInterstitialClicked {get; set;}
	public AdsDelegate eventOnRewardedVideoFailedToLoad {get; set;}
	public AdsDelegate eventOnRewardedVideoShown {get; set;}
	public AdsDelegate eventOnRewardedVideoClosed {get; set;}
	public AdsDelegate eventOnRewardedVideoFinished {get; set;}

	public void Initialize ()
	{
		string _id = "YOUR_APPODEAL_APP_KEY";

		// Permission checks and the named networks are turned off first, then initialize is called
		// once with both ad types combined as a bitmask.
		Appodeal.disableLocationPermissionCheck();
		Appodeal.disableWriteExternalStoragePermissionCheck();	
		Appodeal.disableNetwork("ogury");
		Appodeal.disableNetwork("inmobi");
		Appodeal.disableNetwork("yandex");
		Appodeal.disableNetwork("amazon_ads");		
		Appodeal.disableNetwork("flurry");
		Appodeal.disableNetwork("facebook");
		Appodeal.initialize(_id, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		// Registering this object routes the SDK's interstitial and rewarded callbacks into the
		// listener methods of this class.
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);
	}

	/// <summary>
	/// Show does not check readiness itself; callers can ask isInterstitialLoaded or
	/// isRewardedVideoLoaded first.
	/// </summary>
	public void ShowInterstitial ()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
	}

	public void ShowRewardedVideo ()
	{
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public bool isInterstitialLoaded ()
	{
		return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
	}

	public bool isRewardedVideoLoaded ()
	{
		return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
	}

	#region Listeners

	public void onInterstitialLoaded ()
	{
		if (eventOnInterstitialLoaded != null)
		{
			eventOnInterstitialLoaded();
		}
	}

	public void onInterstitialFailedToLoad ()
	{
		if (eventOnInterstitialFailedToLoad != null)
		{
			eventOnInterstitialFailedToLoad();
		}	}

	public void onInterstitialShown ()
	{

		if (eventOnInterstitialShown != null)
		{
			eventOnInterstitialShown();
		}
	}

	public void onInterstitialClosed ()
	{
		if (eventOnInterstitialClosed != null)
		{
			eventOnInterstitialClosed();
		}
	}

	public void onInterstitialClicked ()
	{
		if (eventOnInterstitialClicked != null)
		{
			eventOnInterstitialClicked();
		}
	}

	public void onRewardedVideoLoaded ()
	{
		if (eventOnRewardedVideoLoaded != null)
		{
			eventOnRewardedVideoLoaded();
		}
	}

	public void onRewardedVideoFailedToLoad ()
	{
		if (eventOnRewardedVideoFailedToLoad != null)
		{
			eventOnRewardedVideoFailedToLoad();
		}
	}

	public void onRewardedVideoShown ()
	{
		if (eventOnRewardedVideoShown != null)
		{
			eventOnRewardedVideoShown();
		}
	}

	public void onRewardedVideoClosed ()
	{
		if (eventOnRewardedVideoClosed != null)
		{
			eventOnRewardedVideoClosed();
		}
	}
	/// <summary>
	/// The reward amount and name passed by the SDK are dropped, because the delegate takes no
	/// arguments, so handlers only learn that a video finished.
	/// </summary>
	public void onRewardedVideoFinished (int amount, string name)
	{
		if (eventOnRewardedVideoFinished != null)
		{
			eventOnRewardedVideoFinished();
		}
	}

	#endregion
}
