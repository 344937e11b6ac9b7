// Stand-in for the Android native plugin's sign-in, leaderboards, notifications, dialogs and store pages
// (GooglePlayConnection, GooglePlayManager, AndroidNotificationManager, AndroidMessage, AndroidDialog,
// AndroidNativeUtility) and the SA.Common helpers they share. Nothing leaves this machine: connecting
// signs in at once, scores are kept per leaderboard id, and what would open on a phone is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		static Singleton() { Engine.OnReset(() => instance = null); }
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

namespace SA.Common.Util
{
	public static class IdFactory
	{
		static int last;
		public static int NextId { get { return ++last; } }
	}
}

namespace SA.Common.Models
{
	public class Error
	{
		public Error(int _code, string _message) { Code = _code; Message = _message; }
		public int Code { get; private set; }
		public string Message { get; private set; }
	}
	public class Result
	{
		public Result() { }
		public Result(Error _error) { Error = _error; }
		public Error Error { get; private set; }
		public bool IsSucceeded { get { return Error == null; } }
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_CANCELLED }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GP_LeaderboardResult : SA.Common.Models.Result
{
	public GP_LeaderboardResult(SA.Common.Models.Error _error) : base(_error) { }
}

public class GK_LeaderboardResult : SA.Common.Models.Result { }

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;
	static bool cancelNext;
	static GooglePlayConnection()
	{
		Engine.OnReset(() => { State = GPConnectionState.STATE_DISCONNECTED; cancelNext = false; ActionPlayerConnected = null; ActionPlayerDisconnected = null; ActionConnectionResultReceived = null; });
	}
	/// <summary>For tests only: the player cancels the next sign-in.</summary>
	public static void CancelNextSignIn() { cancelNext = true; }

	public void Connect() { Connect(null); }
	public void Connect(string _account)
	{
		GooglePlayConnectionResult result = new GooglePlayConnectionResult { code = cancelNext ? GP_ConnectionResultCode.SIGN_IN_CANCELLED : GP_ConnectionResultCode.SUCCESS };
		cancelNext = false;
		State = result.IsSuccess ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
		if (result.IsSuccess && ActionPlayerConnected != null) ActionPlayerConnected();
	}
	public void Disconnect()
	{
		State = GPConnectionState.STATE_DISCONNECTED;
		if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;
	static GooglePlayManager()
	{
		Engine.OnReset(() => { ActionScoreSubmited = null; ActionOAuthTokenLoaded = null; ActionAvailableDeviceAccountsLoaded = null; });
	}
	public List<string> deviceGoogleAccountList = new List<string>();
	/// <summary>The best score posted to each leaderboard id.</summary>
	public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
	public readonly List<string> Unlocked = new List<string>();

	/// <summary>
	/// Here the result event fires before SubmitScore returns, while the plugin reports a
	/// submission later, once the device answers.
	/// </summary>
	public void SubmitScore(string _leaderboardId, long _score)
	{
		SA.Common.Models.Error error = null;
		if (string.IsNullOrEmpty(_leaderboardId)) error = new SA.Common.Models.Error(404, "No leaderboard id");
		else if (!Scores.ContainsKey(_leaderboardId) || Scores[_leaderboardId] < _score) Scores[_leaderboardId] = _score;
		if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_LeaderboardResult(error));
	}
	public void ShowLeaderBoard(string _leaderboardId) { Debug.Log("Google Play: leaderboard " + _leaderboardId); }
	public void ShowAchievementsUI() { Debug.Log("Google Play: achievements"); }
	public void UnlockAchievement(string _achievementId) { Unlocked.Add(_achievementId); }
	public void ResetAllAchievements() { Unlocked.Clear(); }
}

public class AndroidNotificationBuilder
{
	public AndroidNotificationBuilder(int _id, string _title, string _message, int _time) { Id = _id; Title = _title; Message = _message; Time = _time; }
	public int Id { get; private set; }
	public string Title { get; private set; }
	public string Message { get; private set; }
	public int Time { get; private set; }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	/// <summary>For the host: the id of the notification the game was launched from, -1 for none.</summary>
	public static int LaunchNotificationId = -1;
	static AndroidNotificationManager() { Engine.OnReset(() => LaunchNotificationId = -1); }
	public event Action<int> OnNotificationIdLoaded;
	public readonly List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();
	public void LocadAppLaunchNotificationId() { if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(LaunchNotificationId); }
	public void ScheduleLocalNotification(AndroidNotificationBuilder _builder) { Scheduled.Add(_builder); }
	public void CancelAllLocalNotifications() { Scheduled.Clear(); }
	/// <summary>
	/// Here this also drops every scheduled notification, as CancelAllLocalNotifications does. The
	/// plugin only clears notifications already shown.
	/// </summary>
	public void HideAllNotifications() { Scheduled.Clear(); }
}

public class AndroidMessage
{
	public static AndroidMessage Create(string _title, string _message)
	{
		Debug.Log("AndroidMessage: " + _title + ": " + _message);
		return new AndroidMessage();
	}
}

public enum AndroidDialogResult { YES, NO, CLOSED }

public class AndroidDialog
{
	public event Action<AndroidDialogResult> ActionComplete;
	/// <summary>For the host: the dialog on screen.</summary>
	public static AndroidDialog Shown { get; private set; }
	public static AndroidDialog Create(string _title, string _message, string _yes, string _no)
	{
		Debug.Log("AndroidDialog: " + _title + ": " + _message + " [" + _yes + "] [" + _no + "]");
		return Shown = new AndroidDialog();
	}
	/// <summary>For the host: the player answers the dialog.</summary>
	public void Answer(AndroidDialogResult _result) { if (ActionComplete != null) ActionComplete(_result); }
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string _url) { Debug.Log("Open store page: " + _url); }
}
