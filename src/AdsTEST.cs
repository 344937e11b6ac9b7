/*
 * Drives a test scene: it registers its own ad callbacks with AdsService and shows an Android
 * message for each ad event, or when a show request finds nothing loaded. Start creates the
 * service before any button handler reads AdsService.instance. These handlers are not connected to
 * AdsManager, so its timers, offers and coin rewards play no part here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsTEST : MonoBehaviour 
{
	void Start()
	{
		AdsService.Create ();
		AdsService.instance.SetHandleOnInterstitialClosed( new AdsDelegate( OnInterstitialClosed ) );
		AdsService.instance.SetHandleOnRewardedVideoFinished( new AdsDelegate( OnRewardedVideoFinished ) );
		AdsService.instance.SetHandleOnInterstitialLoaded( new AdsDelegate( OnInterstitialLoaded ) );
		AdsService.instance.SetHandleOnRewardedVideoLoaded( new AdsDelegate( OnRewardedVideoLoaded ) );
	}

	public void OnShowInterstitial()
	{
		// Checking the loaded state first turns a missing ad into a visible message instead of a
		// silent no-op.
		if( AdsService.instance.IsInterstitialLoaded() )
		{
			AdsService.instance.ShowInterstitial();
		}
		else
		{
			AndroidMessage.Create( "Ads info", "Interstitial is not loaded" );
		}
	}

	public void OnShowRewardedVideo()
	{
		if( AdsService.instance.IsRewardedVideoLoaded() )
		{
			AdsService.instance.ShowRewardedVideo();
		}
		else
		{
			AndroidMessage.Create( "Ads info", "Rewarded Video is not loaded" );
		}
	}

	public void OnShowMessage()
	{
		AndroidMessage.Create ( "Message", "Test message" );
	}

	public void OnServices()
	{
		// Loading by name needs this scene to be in the build settings.
		SceneManager.LoadScene ( "services test scene" );
	}

	public void OnInterstitialClosed() 
	{
		AndroidMessage.Create( "Interstitial delegate", "Ads closed" );
	}
	
	public void OnRewardedVideoFinished() 
	{ 
		AndroidMessage.Create( "Rewarded video delegate", "Finished" );
	}

	public void OnInterstitialLoaded()
	{
		AndroidMessage.Create( "Interstitial delegate", "Loaded" );
	}
	
	public void OnRewardedVideoLoaded()
	{
		AndroidMessage.Create( "Rewarded video delegate", "Loaded" );
	}
}
