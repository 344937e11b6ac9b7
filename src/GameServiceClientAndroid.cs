using UnityEngine;
using System.Collections.Generic;

#if UNITY_ANDROID
using SA.Common.Pattern;
#endif	

public class GameServiceClientAndroid  : IGameServiceClient 
{
	#region Public Methods

	public void Initialize()
	{
		#if UNITY_ANDROID
		AssignCallbacks();
		HandleAlreadyConnected();
		#endif
	}

	private void HandleAlreadyConnected()
	{
		#if UNITY_ANDROID
		if( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED )
		{
			OnPlayerConnected();
		}
		#endif
	}
	
	private void AssignCallbacks()
	{
		#if UNITY_ANDROID
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
		#endif
	}

	#endregion

	#region Public Methods

	public void Connect()
	{
		#if UNITY_ANDROID
		if( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED )
		{
			OnPlayerConnected();
		}
		else
		{
			GooglePlayConnection.Instance.Connect();
		}
		#endif
	}
	
	public bool IsConnected()
	{
		#if UNITY_ANDROID
		if( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED )
		{
			return true;
		}
		#endif

		return false;
	}
	
	public void Disconnect()
	{
		#if UNITY_ANDROID
		GooglePlayConnection.Instance.Disconnect();
		#endif
	}

	public void OpenLeaderboardByID( string _id )
	{
		#if UNITY_ANDROID
		GooglePlayManager.Instance.ShowLeaderBoard( _id );
		#endif
	}

	public void RateApplication( string _url )
	{
		#if UNITY_ANDROID
		AndroidNativeUtility.OpenAppRatingPage( _url );
		#endif
	}

	public void PostScores( string _leaderboardId, int _value )
	{
		#if UNITY_ANDROID
		GooglePlayManager.Instance.SubmitScore( _leaderboardId, _value );
		#endif
	}

	public void OpenAchievements()
	{
		#if UNITY_ANDROID
		GooglePlayManager.Instance.ShowAchievementsUI();  
		#endif
	}

	public void UnlockAchievement( string _achievementId )
	{
		#if UNITY_ANDROID
		GooglePlayManager.Instance.UnlockAchievement( _achievementId );
		#endif
	}

	public void ResetAchievements()
	{
		#if UNITY_ANDROID
		GooglePlayManager.Instance.ResetAllAchievements();
		#endif
	}
	#endregion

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

	void OnPlayerLoginCanceled()
	{
		if( eventOnLoginCanceled != null )
		{
			eventOnLoginCanceled();
		}
	}

	#if UNITY_ANDROID
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) 
	{
		if(result.IsSuccess) 
		{
			Debug.Log("Connected!");
		} 
		else 
		{
			Debug.Log("Failed to connect!");

			if( eventOnConnectionFailed != null )
			{
				eventOnConnectionFailed();
			}

			if( result.code == GP_ConnectionResultCode.SIGN_IN_CANCELLED )
			{
				OnPlayerLoginCanceled();
			}
		}
	}

	void OnScoreSubmited(GP_LeaderboardResult result) 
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

	void ActionOAuthTokenLoaded (string token) 
	{
	}

	void ActionAvailableDeviceAccountsLoaded (List<string> accounts) 
	{
		string accountsList = "Device contains following google accounts:\n";
		foreach(string email in GooglePlayManager.Instance.deviceGoogleAccountList) 
		{
			accountsList += email + "\n"; 
		}
		
		AndroidDialog dialog =  AndroidDialog.Create("Accounts Loaded", accountsList, "Sign With Fitst one", "Do Nothing");
		dialog.ActionComplete += SighDialogComplete;
	}

	void SighDialogComplete( AndroidDialogResult res ) 
	{
		if( res == AndroidDialogResult.YES && GooglePlayManager.Instance.deviceGoogleAccountList.Count > 0 ) 
		{
			Singleton<GooglePlayConnection>.Instance.Connect(  GooglePlayManager.Instance.deviceGoogleAccountList[0]  );
		}
	}
	#endif
	#endregion
}
