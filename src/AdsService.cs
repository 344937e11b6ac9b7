/*
 * Keeps one persistent ads object that owns an IAdsClient, here an AdsClientAppodeal, and gives
 * the rest of the game null-guarded calls to show ads, query readiness and attach event handlers.
 * Create builds the object on demand; its Awake makes it the singleton and initializes the client,
 * so handlers can only be set after that has happened.
 */
using UnityEngine;

public class AdsService : MonoBehaviour 
{
	public static AdsService instance;
	private IAdsClient client;

	void Awake()
	{
		Singleton();
		// A duplicate has already been destroyed by Singleton, so only the surviving instance
		// creates and initializes a client.
		if (instance == this)
		{
			InitializeClient();
		}
	}

	void Singleton()
	{
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else 
		{
			DestroyImmediate (this.gameObject);
		}
	}

	void InitializeClient ()
	{
		client = new AdsClientAppodeal();
		client.Initialize();
	}

	public void ShowInterstitial ()
	{
		if (client != null)
		{
			client.ShowInterstitial();
		}
		else
		{
			Debug.Log("Ads error: Ads Client is null");
		}
	}

	public void ShowRewardedVideo ()
	{
		if (client != null)
		{
			client.ShowRewardedVideo();
		}
		else
		{
			Debug.Log("Ads error: Ads Client is null");
		}
	}

	public bool IsInterstitialLoaded ()
	{
		if (client != null)
		{
			return client.isInterstitialLoaded();
		}

		return false;
	}

	public bool IsRewardedVideoLoaded ()
	{
		if (client != null)
		{
			return client.isRewardedVideoLoaded();
		}

		return false;
	}

	/// <summary>
	/// AddComponent runs Awake at once, so instance and the client exist by the time Create
	/// returns.
	/// </summary>
	public static void Create()
	{
		if (instance == null) 
		{
			GameObject _gameObject = new GameObject();
			_gameObject.AddComponent<AdsService>();
			_gameObject.name = "Ads";
		}
	}

	#region SET HANDLES

	/// <summary>
	/// Each setter replaces the previous handler rather than adding to it, and does nothing while
	/// the client is null.
	/// </summary>
	public void SetHandleOnRewardedVideoFinished (AdsDelegate _delegate)
	{
		if (client != null)
		{
			client.eventOnRewardedVideoFinished = _delegate;
		}
	}

	public void SetHandleOnInterstitialLoaded (AdsDelegate _delegate)
	{
		if (client != null)
		{
			client.eventOnInterstitialLoaded = _delegate;
		}
	}

	public void SetHandleOnInterstitialClosed (AdsDelegate _delegate)
	{
		if (client != null)
		{
			client.eventOnInterstitialClosed = _delegate;
		}
	}

	public void SetHandleOnRewardedVideoLoaded (AdsDelegate _delegate)
	{
		if (client != null)
		{
			client.eventOnRewardedVideoLoaded = _delegate;
		}
	}

	#endregion
}
