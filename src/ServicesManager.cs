/*
 * Owns the game service connection for the whole run. Create builds a host object whose Awake
 * keeps one persistent instance, and Start creates the GameService client and binds its connected,
 * failed, canceled and disconnected callbacks. These callbacks keep a cached connected flag, and
 * on cancel or disconnect they turn off login on start in GameServiceSerializableData.
 * Achievements and leaderboards open when the player is connected and otherwise start a
 * connection. Scores go to a leaderboard picked from the current level summary's debrief name.
 */
using UnityEngine;

public class ServicesManager : MonoBehaviour
{
    public static ServicesManager instance;

    /// <summary>
    /// Set only by the GameService callbacks, while ShowAchievements and ShowLeaderboards ask
    /// GameService.IsConnected directly.
    /// </summary>
    bool _isConnected;

    static string android_leaderboard_highscore_Id = "leaderboard_highscore";
    
    /// <summary>
    /// These IDs are returned by GetProperLeaderboardID, matched on the level's debrief name.
    /// </summary>
    static string android_leaderboard_long_walk_id = "leaderboard_the_long_walk";
    static string android_leaderboard_unexpectable_journey_id = "leaderboard_unexpectable_journey";
    static string android_leaderboard_jump_around_id = "leaderboard_jump_around";
    static string android_leaderboard_groovy_trip_id = "leaderboard_groovy_trip";
    static string android_leaderboard_watch_your_flip_id = "leaderboard_watch_your_flip";
    static string android_leaderboard_if_you_brave_enought_id = "leaderboard_if_you_brave_enought";
    static string android_leaderboard_clean_your_way_id = "leaderboard_clean_your_way";
    static string android_leaderboard_true_chickens_path_id = "leaderboard_true_chickens_path";

    static string ios_leaderboard_highscore_Id = "leaderboard_highscore";
    
    static string ios_leaderboard_long_walk_id = "YOUR_LEADERBOARD_ID_LONG_WALK";
    static string ios_leaderboard_unexpectable_journey_id = "YOUR_LEADERBOARD_ID_UNEXPECTABLE_JOURNEY";
    static string ios_leaderboard_jump_around_id = "YOUR_LEADERBOARD_ID_JUMP_AROUND";
    static string ios_leaderboard_groovy_trip_id = "YOUR_LEADERBOARD_ID_GROOVY_TRIP";
    static string ios_leaderboard_watch_your_flip_id = "YOUR_LEADERBOARD_ID_WATCH_YOUR_FLIP";
    static string ios_leaderboard_if_you_brave_enought_id = "YOUR_LEADERBOARD_ID_IF_YOU_BRAVE_ENOUGHT";
    static string ios_leaderboard_clean_your_way_id = "YOUR_LEADERBOARD_ID_CLEAN_YOUR_WAY";
    static string ios_leaderboard_true_chickens_path_id = "YOUR_LEADERBOARD_ID_TRUE_CHICKENS_PATH";

    #region initialization and lifecyle

    public static void Create ()
    {
        var obj = new GameObject ("Services Manager");
        // AddComponent runs Awake at once, so if a manager already exists, this new object is
        // destroyed before Create returns.
        obj.AddComponent<ServicesManager> ();
    }

    void Awake ()
    {
        Singleton ();
    }

    void Singleton ()
    {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad (gameObject);
        } else {
            DestroyImmediate (gameObject);
        }
    }

    void Start ()
    {
        // The client must exist before the bind calls, which all go through GameService.instance.
        CreateGameServiceClient ();
        BindCallbackOnConnected ();
        BindCallbackOnConnectionFailed ();
        BindCallbackOnLoginCanceled ();
        BindCallbackOnLogout ();
    }

    #endregion initialization and lifecyle

    #region intitialize

    void CreateGameServiceClient ()
    {
        GameService.Create ();
    }

    void BindCallbackOnConnected ()
    {
        GameService.instance.SetHandleOnConnected (OnConnected);
    }

    void BindCallbackOnConnectionFailed ()
    {
        GameService.instance.SetHandleOnConnectionFailed (OnConnectionFailed);
    }

    void BindCallbackOnLoginCanceled ()
    {
        GameService.instance.SetHandleOnLoginCanceled (OnLoginCanceled);
    }

    void BindCallbackOnLogout ()
    {
        GameService.instance.SetHandleOnDisconnected (OnDisconnected);
    }


    #endregion intitialize

    #region interface

    public void Connect ()
    {
        if (GameService.instance != null) {
            GameService.instance.Connect ();
        }
    }

    public bool IsAutoLoginEnabled ()
    {
        // On a first run with nothing saved, a record with login on start enabled is written and
        // true is returned. After a canceled login or a disconnect, this returns false.
        var data = GameServiceSerializableData.Load ();
        if (data == null) {
            data = new GameServiceSerializableData ();
            data.enableLoginOnStart = true;
            GameServiceSerializableData.Save (data);
        }

        return data.enableLoginOnStart;
    }

    public bool IsConnected()
    {
        return _isConnected;
    }

    public void ShowAchievements ()
    {
        if (GameService.instance != null) {
            // When not connected, this starts a connection instead of opening the achievements.
            if (GameService.instance.IsConnected ()) {
                GameService.instance.OpenAchievements ();
            } else {
                GameService.instance.Connect ();
            }
        }
    }

    public void ShowLeaderboards ()
    {
        if (GameService.instance != null) {
            if (GameService.instance.IsConnected ()) {
                OpenProperLeaderBoard ();
            } else {
                GameService.instance.Connect ();
            }
        }
    }

    public void PostHighscore (int _highscore)
    {
        PostToProperLeaderboard (_highscore);
    }

    void PostToProperLeaderboard (int _highscore)
    {
        // With no matching level name the ID is null, and it is passed to GameService unchanged.
        GameService.instance.PostScores (GetProperLeaderboardID (), _highscore);
    }

    void OpenProperLeaderBoard ()
    {
        GameService.instance.OpenLeaderboardByID (GetProperLeaderboardID ());
    }

    static string GetProperLeaderboardID ()
    {
        if (LevelSummaryMessage.instance != null) {
            // Matching is exact and case-sensitive: "GROOVY TRIP" maps to
            // "leaderboard_groovy_trip", while "Groovy Trip" or any other name falls through to
            // the null return.
            switch (LevelSummaryMessage.instance.summary.debriefName) {
            case "THE LONG WALK":
                return  android_leaderboard_long_walk_id;

            case "UNEXPECTABLE JOURNEY":
                return android_leaderboard_unexpectable_journey_id;

            case "JUMP AROUND":
                return android_leaderboard_jump_around_id;

            case "GROOVY TRIP":
                return android_leaderboard_groovy_trip_id;

            case "WATCH YOUR FLIP":
                return android_leaderboard_watch_your_flip_id;

            case "IF YOU BRAVE ENOUGHT":
                return android_leaderboard_if_you_brave_enought_id;

            case "CLEAN YOUR WAY":
                return android_leaderboard_clean_your_way_id;

            case "TRUE CHICKEN'S PATH":
                return android_leaderboard_true_chickens_path_id;
            }
        }
        return null;
    }

    #endregion interface

    #region callbacks

    void OnConnected ()
    {
        _isConnected = true;
        // Hides the Play Games sign-in button if one is present.
        HidePlayGamesButton ();
    }

    void HidePlayGamesButton ()
    {
        if (PlayGamesButton.instance != null) {
            PlayGamesButton.instance.gameObject.SetActive (false);
        }
    }

    void OnConnectionFailed ()
    {
        // A failed connection leaves the saved login-on-start setting as it was, unlike cancel and
        // disconnect below.
        _isConnected = false;
    }

    void OnLoginCanceled ()
    {
        _isConnected = false;
        DisableAndroidLoginOnStart ();
    }

    void OnDisconnected ()
    {
        _isConnected = false;
        DisableAndroidLoginOnStart ();
    }

    #endregion callbacks

    #region savingandloading

    void DisableAndroidLoginOnStart ()
    {
        SetAutoLogin (false);
    }

    /// <summary>
    /// Load-or-create keeps the write working on a first run; only enableLoginOnStart is changed
    /// before saving, and it is only ever called here with false.
    /// </summary>
    void SetAutoLogin (bool _enabled)
    {
        var data = GameServiceSerializableData.Load ();
        if (data == null) {
            data = new GameServiceSerializableData ();
        }
        data.enableLoginOnStart = _enabled;
        GameServiceSerializableData.Save (data);
    }

    #endregion savingandloading
}
