/*
 * Drives a game service test screen. Start creates the service, registers a connected handler and
 * sets the status label from the current connection state. UI buttons then connect, post the typed
 * score, open the fixed leaderboard or load the ads test scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameServicesTEST : MonoBehaviour
{
    public Text status;
    public Text valueText;

    static string leaderboardId = "leaderboard_highscore";

    void Start ()
    {
        // Create has to run first, since the next line and CheckConnected both go through
        // GameService.instance.
        GameService.Create ();
        GameService.instance.SetHandleOnConnected (OnPlayerConnected);
        // Covers the case where the service was already connected before the handler was
        // registered.
        CheckConnected ();
    }

    void CheckConnected ()
    {
        if (GameService.instance.IsConnected ()) {
            SetConnectedStatusLabel ();
        } else {
            SetDisconnectedStatusLabel ();
        }
    }

    void SetDefaultStatusLabel ()
    {
        status.text = "Status: Disconnected";
    }

    void SetConnectedStatusLabel ()
    {
        status.text = "Status: Connected";
    }

    void SetDisconnectedStatusLabel ()
    {
        status.text = "Status: Disconnected";
    }

    public void OpenPage ()
    {
        AndroidNativeUtility.OpenAppRatingPage ("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void OnConnect ()
    {
        if (GameService.instance != null) {
            if (GameService.instance.IsConnected ()) {
                AndroidMessage.Create ("Game Service", "You are already connected");
            } else {
                GameService.instance.Connect ();
            }
        }
    }

    public void OnSendScore ()
    {
        // TryParse sets value to 0 when the text is not a whole number, so "42" posts 42 while
        // "abc" or an empty field posts 0.
        int value = 0;
        int.TryParse (valueText.text, out value);
        GameService.instance.PostScores (leaderboardId, value);
    }

    public void OnLeaderboard ()
    {
        GameService.instance.OpenLeaderboardByID (leaderboardId);
    }

    public void OnAds ()
    {
        SceneManager.LoadScene("ads test scene");
    }

    void OnPlayerConnected ()
    {
        SetConnectedStatusLabel ();
    }
}
