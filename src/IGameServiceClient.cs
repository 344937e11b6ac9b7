/*
 * Defines a game-service client covering connection, leaderboards, score posting, app rating and
 * achievements. Connection changes and failures are reported through assignable parameterless
 * delegates, and IsConnected is the only method that returns a status directly.
 */
using UnityEngine;

public delegate void GameServiceDelegate();

public interface IGameServiceClient
{
    GameServiceDelegate eventOnConnected { get; set; }
    GameServiceDelegate eventOnDisconnected { get; set; }
    GameServiceDelegate eventOnConnectionFailed { get; set; }
    GameServiceDelegate eventOnScoreSubmitFailed { get; set; }
    GameServiceDelegate eventOnLoginCanceled { get; set; }

    void Initialize();
    void Connect();
    bool IsConnected();
    void Disconnect();
    void OpenLeaderboardByID(string _id);
    void RateApplication(string _url);
    void PostScores(string _leaderboardId, int _value);

    void OpenAchievements();
    void UnlockAchievement(string _achievementId);
    void ResetAchievements();
}
