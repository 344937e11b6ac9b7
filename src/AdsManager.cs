using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that schedules interstitials, rewarded videos and periodic offers to buy ad removal,
/// and keeps the purchase flag.
/// </summary>
public class AdsManager : MonoBehaviour 
{
	public static AdsManager instance;

	public GameObject prefabOfInterstitialTransition;
	public GameObject prefabOfRushFightInterstitial;
	public GameObject prefabOfNOADSInterstitial;
	public GameObject prefabOfRewardPopup;

	TimeInterval _interstitialInterval;
	TimeInterval _rewardedVideoInterval;

	bool isNoAdsPurchased;

	int intervalOfNoAdsOffer = 4;
	int indexOfNoAdsOffer;

	int noAdsOfferStartsAfter = 1;
	bool isFirstLaunch;
	
	System.DateTime timeOfFirstLaunch;
	System.TimeSpan firstLaunchNoAdsDuration = new System.TimeSpan (0, 5, 0);

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if( instance == null )
		{
			instance = this; DontDestroyOnLoad( gameObject );
		}
		else
		{
			// A duplicate from a reloaded scene destroys itself at once, so only the first
			// instance survives.
			DestroyImmediate( gameObject );
		}
	}

	void Start()
	{
		AssignAdsTimeIntervals ();
		AssignIndexOfNoAdsOffer ();
		InstantiateAdsService ();

		ProcessPlayerData ();
	}

	void AssignAdsTimeIntervals()
	{
		int launches = GetAmountOfLaunches ();
		
		// On the first launch interstitials wait 55 seconds; on any other count, including 0 when
		// stats are missing, they wait 45 seconds.
		switch( launches )
		{
        case 1: 
			_interstitialInterval = new TimeInterval( new System.TimeSpan( 0, 0, 55 ) ); 
			_rewardedVideoInterval = new TimeInterval( new System.TimeSpan( 0, 1, 30 ) ); 
			break;
			
		default:
            _interstitialInterval = new TimeInterval( new System.TimeSpan( 0, 0, 45 ) );
            _rewardedVideoInterval = new TimeInterval( new System.TimeSpan( 0, 1, 30 ) );
			break;
		}
	}

	void AssignIndexOfNoAdsOffer()
	{
		// Puts the counter close to the threshold so the first offer comes early. Example: 4 - 1 +
		// 1 = 4, so the check after one more interstitial gives 5 > 4.
		indexOfNoAdsOffer = intervalOfNoAdsOffer - noAdsOfferStartsAfter + 1;
	}

	int GetAmountOfLaunches()
	{
		StatisticsSerializableData stats = PlayerStatistics.GetData ();

		if( stats != null )
		{
			return stats.GetAmountOfLaunches();
		}

		// Missing statistics count as zero launches and fall into the default intervals.
		return 0;
	}

	void InstantiateAdsService()
	{
		AdsService.Create ();
		AdsService.instance.SetHandleOnInterstitialClosed( new AdsDelegate( OnInterstitialClosed ) );
		AdsService.instance.SetHandleOnRewardedVideoFinished( new AdsDelegate( OnRewardedVideoFinished ) );
		AdsService.instance.SetHandleOnInterstitialLoaded( new AdsDelegate( OnInterstitialLoaded ) );
		AdsService.instance.SetHandleOnRewardedVideoLoaded( new AdsDelegate( OnRewardedVideoLoaded ) );
	}

	void ProcessPlayerData()
	{
		AdsSerializableData data = AdsSerializableData.Load ();

		// No saved ads file means a new player; the file is created and a grace period with no
		// interstitials starts.
		if( data == null )
		{
			data = new AdsSerializableData();
			data.isNoAdsPurchased = false;
			isNoAdsPurchased = false;

			AdsSerializableData.Save( data );

			OnFirstLaunch(); // for offer
		}
		else
		{
			isNoAdsPurchased = data.isNoAdsPurchased;
		}
	}

	void OnFirstLaunch()
	{
		isFirstLaunch = true;
		timeOfFirstLaunch = System.DateTime.Now;

		Debug.Log ("Ads first launch procedure");
	}

	bool IsNoAdsForNewPlayerFinished()
	{
		System.DateTime timeNow = System.DateTime.Now;
		System.TimeSpan spanOfEnjoyingNoAds = timeNow - timeOfFirstLaunch;

		// The grace period ends after five minutes of wall-clock time since this session's first
		// launch.
		if( spanOfEnjoyingNoAds >= firstLaunchNoAdsDuration )
		{
			return true;
		}

		return false;
	}

	//**
	//---public
	//This method is called to find out whether there is the rewarded video to watch
	//**

	public bool IsRewardedVideoLoaded()
	{
		return AdsService.instance.IsRewardedVideoLoaded();
	}

	//**
	//---public
	//This method is called to find out whether the player bought NO ADS
	//**

	public bool IsNoAdsPurchased()
	{
		return isNoAdsPurchased;
	}

	//**
	//---public
	//This method is called when the player purchased NO ADS
	//**

	public void PurchaseNoAds()
	{
		AdsSerializableData data = AdsSerializableData.Load ();

		if( data == null )
		{
			data = new AdsSerializableData();
		}

		data.isNoAdsPurchased = true;
		isNoAdsPurchased = true;

		AdsSerializableData.Save( data );
	}

	public void RefundNoAds()
	{
		AdsSerializableData data = AdsSerializableData.Load ();
		
		if( data == null )
		{
			data = new AdsSerializableData();
		}
		
		data.isNoAdsPurchased = false;
		isNoAdsPurchased = false;
		
		AdsSerializableData.Save( data );
	}

	//**
	//---public
	//This method is called when the player clicks the video ribbon of rewarded video
	//**

	public void ShowRewardedVideo()
	{
		// The rewarded timer is reset before showing, so the ribbon interval restarts even if the
		// video fails to play.
		ResetRewardedTimer ();
		AdsService.instance.ShowRewardedVideo ();

		AnalyticsManager.SendAnalyticsEvent( "ads video" );
	}

	//**
	//---public
	//This method is called when the game requests interstitial ad to be shown
	//If the interstitial is not loaded from the network, 
	//		the offline interstitial will be shown 
	//**

	public void ShowAbstractInterstitial()
	{
		if( AdsService.instance.IsInterstitialLoaded() )
		{
			ShowOnlineInterstitial();
		}
		else
		{
			ShowOfflineInterstitial();
		}

		// The counter grows on every interstitial request, online or offline, so offers come by
		// request count.
		IncreaseIndexOfNoAdsOffer();
	}

	void ShowOnlineInterstitial()
	{
		if( IsItTimeForNoAdsOffer() )
		{
			ShowNoAdsOfferInterstitial();
			AnalyticsManager.SendAnalyticsEvent( "ads offer" );
		}
		else
		{
			CreateInterstitialTransition();
			AnalyticsManager.SendAnalyticsEvent( "ads interstitial" );
		}
	}

	void ShowOfflineInterstitial()
	{
		if( IsItTimeForNoAdsOffer() )
		{
			ShowNoAdsOfferInterstitial();
		}
		else
		{
			ShowRushFightInterstitial();
		}
	}

	void CreateInterstitialTransition()
	{
		Instantiate( prefabOfInterstitialTransition, Vector3.zero, Quaternion.identity );
	}

	void ShowRushFightInterstitial()
	{
		Instantiate( prefabOfRushFightInterstitial, Vector3.zero, Quaternion.identity );
	}

	void ShowNoAdsOfferInterstitial()
	{
		Instantiate( prefabOfNOADSInterstitial, Vector3.zero, Quaternion.identity );
	}

	bool IsItTimeForNoAdsOffer()
	{
		if( isNoAdsPurchased == false && indexOfNoAdsOffer > intervalOfNoAdsOffer )
		{
			// Resetting to 0 means the next offer needs five more requests, since the index must
			// exceed 4.
			indexOfNoAdsOffer = 0;
			return true;
		}

		return false;
	}

	void IncreaseIndexOfNoAdsOffer()
	{
		indexOfNoAdsOffer++;
	}

	//**
	//---public
	//All intervals methods
	//**

	//**
	//---public
	//This method is called to notify about finished animation 
	//of InterstitialTransition prefab. Here we want to show 
	//interstitial immediately and we want to do it through the
	//event system, so we call this method from animation event.
	//**

	public void OnInterstitialTransitionFinished()
	{
		// Shown only if still loaded when the transition animation ends; otherwise it is handled
		// as closed, so the transition goes and the game goes on.
		if( AdsService.instance.IsInterstitialLoaded() )
		{
            Debug.Log("SHOW INTERSTITIAL");
			AdsService.instance.ShowInterstitial();
		}
		else
		{
			OnInterstitialClosed();
		}
	}

	//**
	//---public
	//Interstitial timer
	//**
	
	public void StartInterstitialTimer()
	{
		_interstitialInterval.StartTimer ();
	}
	
	public void PauseInterstitialTimer()
	{
		_interstitialInterval.PauseTimer ();
	}
	
	public bool IsInterstitialIntervalReached()
	{
		// During a new player's grace period the interval is never reported as reached, whatever
		// the timer holds.
		if( isFirstLaunch && IsNoAdsForNewPlayerFinished() == false )
		{
			return false;
		}

		return _interstitialInterval.IsReached ();
	}

	public void ResetInterstitialTimer()
	{
		_interstitialInterval.Reset ();
	}


	//**
	//---public
	//RewardedVideo timer
	//**
	
	public void StartRewardedTimer()
	{
		_rewardedVideoInterval.StartTimer ();
	}
	
	public void PauseRewardedTimer()
	{
		_rewardedVideoInterval.PauseTimer ();
	}
	
	public bool IsRewardedIntervalReached()
	{
		return _rewardedVideoInterval.IsReached ();
	}
	
	public void ResetRewardedTimer()
	{
		_rewardedVideoInterval.Reset ();
	}
	
	//**
	//---public
	//This method is called when interstitial is closed,
	//irrespective of what interstitial it is 
	//(network-handled interstitial or offline interstitial
	//is determined within the called methods)
	//**

	public void OnInterstitialClosed() 
	{
		DestroyExistingTransition ();
		NotifyGameAboutEndOfInterstitial ();
	}

	//**
	//---public
	//Ads service network handled methods
	//**

	public void OnRewardedVideoFinished() 
	{
		DestroyVideoRibbon ();
		DisableDebriefControl ();

		// The popup is created after a delay, once the ribbon is gone and debrief input is
		// disabled.
		RewardCoins ();
	}

	void DisableDebriefControl()
	{
		if( DebriefEndlessLite.instance != null )
		{
			DebriefEndlessLite.instance.DisableControl ();
		}

		if( DebriefPassableLite.instance != null )
		{
			DebriefPassableLite.instance.DisableControl ();
		}
	}
	
	void DestroyExistingTransition()
	{
		if( InterstitialTransition.instance != null )
		{
			Destroy( InterstitialTransition.instance.gameObject );
		}
	}

	void NotifyGameAboutEndOfInterstitial()
	{
		Handles.instance.OnInterstitialClosed ();
	}

	void DestroyVideoRibbon()
	{
		if( VideoRibbon.instance != null )
		{
			VideoRibbon.instance.DestroyRibbon();
		}
	}

	void RewardCoins()
	{
		StartCoroutine( Coroutine_RewardCoins() );
	}

	IEnumerator Coroutine_RewardCoins()
	{
		// Half a second passes before the popup appears, after the video has closed.
		yield return new WaitForSeconds( 0.5f );

		RewardCoinsPopup ();

		yield return null;
	}

	void RewardCoinsPopup()
	{
		Instantiate( prefabOfRewardPopup, Vector3.zero, Quaternion.identity );
	}

	void Update()
	{
		#if UNITY_EDITOR
		if( Input.GetKeyDown( KeyCode.Alpha0 ) )
		{
			RewardCoins();
		}
		#endif
	}

	public void OnInterstitialLoaded()
	{

	}

	public void OnRewardedVideoLoaded()
	{

	}
}
