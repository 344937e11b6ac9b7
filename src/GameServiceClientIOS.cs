using UnityEngine;

public class GameServiceClientIOS : IGameServiceClient 
{
	#region Public Methods

	public void Initialize()
	{
		#if UNITY_IOS
		AssignCallbacks();
		HandleAlreadyConnected();
		#endif
	}

	private void HandleAlreadyConnected()
	{
		#if UNITY_IOS
		if( GameCenterManager.IsPlayerAuthenticated )
		{
			OnPlayerConnected();
		}
		#endif
	}
	
	private void AssignCallbacks()
	{
		#if UNITY_IOS
		GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
		GameCenterManager.OnAuthFinished += OnAuthFinished;
		#endif
	}

	#endregion

	#region Public Methods

	public void Connect()
	{
		#if UNITY_IOS
		if( GameCenterManager.IsPlayerAuthenticated )
		{
			OnPlayerConnected();
		}
		else
		{	
			GameCenterManager.Init();
		}
		#endif
	}

	private void OnAuthFinished( SA.Common.Models.Result res )
	{
		if( res.IsSucceeded )
		{
			OnPlayerConnected();
		}
		else
		{
			Debug.Log("Failed to connect!");
			if( eventOnConnectionFailed != null )
			{
				eventOnConnectionFailed();
			}
		}
	}
	
	public bool IsConnected()
	{
		#if UNITY_IOS
		return GameCenterManager.IsPlayerAuthenticated;
		#else
		return false;
		#endif
	}
	
	public void Disconnect()
	{

	}

	public void OpenLeaderboardByID( string _id )
	{
		#if UNITY_IOS
		GameCenterManager.ShowLeaderboard( _id );
		#endif
	}

	public void RateApplication( string _url )
	{
		#if UNITY_IOS
		IOSNativeUtility.RedirectToAppStoreRatingPage();
		#endif
	}

	public void PostScores( string _leaderboardId, int _value )
	{	
		#if UNITY_IOS		
		long longValue = _value;
		GameCenterManager.ReportScore( longValue, _leaderboardId );
		#endif
	}

	public void OpenAchievements()
	{
		#if UNITY_IOS
		GameCenterManager.ShowAchievements();  
		#endif
	}

	public void UnlockAchievement( string _achievementId )
	{
		#if UNITY_IOS 
		GameCenterManager.SubmitAchievement( 100f, _achievementId ); 
		#endif
	}

	public void ResetAchievements()
	{
	}

	#region Properties

	public GameServiceDelegate eventOnConnected
	{
		get;
		set;
	}

	public GameServiceDelegate eventOnDisconnected
	{
		get;
		set;
	}

	public GameServiceDelegate eventOnConnectionFailed
	{
		get;
		set;
	}

	public GameServiceDelegate eventOnScoreSubmitFailed
	{
		get;
		set;
	}

	public GameServiceDelegate eventOnLoginCanceled
	{
		get;
		set;
	}
	#endregion

	#endregion

	#region Private Methods

	void OnPlayerConnected()
	{
		if( eventOnConnected != null )
		{
			eventOnConnected();
		}
	}
	
	void OnPlayerDisconnected()
	{
		if( eventOnDisconnected != null )
		{
			eventOnDisconnected();
		}
	}

	void OnScoreSubmitted(GK_LeaderboardResult result) 
	{
		if(result.IsSucceeded) 
		{
		} 
		else 
		{
			if( eventOnScoreSubmitFailed != null )
			{
				eventOnScoreSubmitFailed();
			}
		}
	}
	#endregion
}
