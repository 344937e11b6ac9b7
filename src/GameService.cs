using UnityEngine;

public class GameService : MonoBehaviour 
{
	#region Properties

	public static GameService instance;

	private IGameServiceClient client;

	#endregion

	#region Monobehaviour API

	void Awake()
	{
		Singleton();
		InitializeClient();
	}

	#endregion

	#region Private Methods

	void Singleton()
	{
		if( instance == null )
		{
			instance = this;
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			DestroyImmediate( gameObject );
		}
	}

	private void InitializeClient()
	{
		#if UNITY_ANDROID
		client = new GameServiceClientAndroid();
		#elif UNITY_IOS 
		client = new GameServiceClientIOS();
		#endif

		if( client != null )
		{
			client.Initialize();
		}
	}

	#endregion

	#region Public Methods

	public static void Create()
	{
		if( instance == null )
		{
			GameObject go = new GameObject();
			go.AddComponent<GameService>();
			go.name = "GameService";
		}
	}
	
	public void Connect()
	{
		if( client != null )
		{
			client.Connect();
		}
	}

	public bool IsConnected()
	{
		if( client != null )
		{
			return client.IsConnected();
		}

		return false;
	}

	public void Disconnect()
	{
		if( client != null )
		{
			client.Disconnect();
		}
	}

	public void OpenLeaderboardByID( string _id )
	{
		if( client != null )
		{
			client.OpenLeaderboardByID( _id );
		}
	}

	public void RateApplication( string _url )
	{
		if( client != null )
		{
			client.RateApplication( _url );
		}
	}

	public void PostScores( string _leaderboardId, int _value )
	{
		if( client != null )
		{
			client.PostScores( _leaderboardId, _value );
		}
	}

	public void OpenAchievements()
	{
		if( client != null )
		{
			client.OpenAchievements();
		}
	}

	public void UnlockAchievement( string _achievementId )
	{
		if( client != null )
		{
			client.UnlockAchievement( _achievementId );
		}
	}

	public void ResetAchievements()
	{
		if( client != null )
		{
			client.ResetAchievements();
		}
	}

	public void SetHandleOnConnected( GameServiceDelegate _delegate )
	{
		if( client != null )
		{
			client.eventOnConnected = _delegate;
		}
	}

	public void SetHandleOnDisconnected( GameServiceDelegate _delegate )
	{
		if( client != null )
		{
			client.eventOnDisconnected = _delegate;
		}
	}

	public void SetHandleOnConnectionFailed( GameServiceDelegate _delegate )
	{
		if( client != null )
		{
			client.eventOnConnectionFailed = _delegate;
		}
	}

	public void SetHandleOnScoreSubmitFailed( GameServiceDelegate _delegate )
	{
		if( client != null )
		{
			client.eventOnScoreSubmitFailed = _delegate;
		}
	}

	public void SetHandleOnLoginCanceled( GameServiceDelegate _delegate )
	{
		if( client != null )
		{
			client.eventOnLoginCanceled = _delegate;
		}
	}

	#endregion
}
