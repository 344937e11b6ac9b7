/*
 * Rate-us popup on a canvas. Awake hides its four parts; Start records the launch at which it was
 * shown, plays a whoosh and reveals the parts one by one. Close, rate and Escape all end in
 * DestroyPopup, which calls onDestroy. The rate path first marks the app as rated in player
 * statistics and opens the app page.
 */
using UnityEngine;
using System.Collections;

public class RateUsCanvasPopup : MonoBehaviour, IDestroyingDelegate
{
    public GameObject animatedIconObject;
    public GameObject messageLabelObject;
    public GameObject rateButtonObject;
    public GameObject closeButtonObject;

    public Callback onDestroy
    {
        get;
        set;
    }

    public void OnCloseButton ()
    {
        PlayButtonClickSound ();
        DestroyPopup ();
    }

    void DestroyPopup ()
    {
        // Destroy takes effect only at the end of the frame, so the callback below still runs on a
        // live object.
        Destroy (gameObject);
        if (onDestroy != null) {
            onDestroy ();
        }
    }

    public void OnRateButton ()
    {
        PlayButtonClickSound ();
        TurnOffRateUsNotifications ();
        // The app page opens only when a TransitionController exists; the popup closes either way.
        if (TransitionController.Instance != null) {
            AppPageViewer.OpenFlippyHillsAppPage ();
        }
        DestroyPopup ();
    }

    void TurnOffRateUsNotifications ()
    {
        StatisticsSerializableData data = PlayerStatistics.GetData ();
        
        // If no statistics could be loaded, nothing is saved and the rated flag is not recorded.
        if (data != null) {
            data.IsAppRated = true;
            PlayerStatistics.Save (data);
        }
    }

    void PlayButtonClickSound ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.PlayUIButtonClick ();
        }
    }

    void Awake ()
    {
        HideAllObjects ();
    }

    void HideAllObjects ()
    {
        animatedIconObject.SetActive (false);
        messageLabelObject.SetActive (false);
        rateButtonObject.SetActive (false);
        closeButtonObject.SetActive (false);
    }

    void Start ()
    {
        RememberLastShownLaunch ();
        PlayTransitionInSound ();
        StartCoroutine (Coroutine_ShowObjects ());
    }

    void PlayTransitionInSound ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.PlayTransitionWhoosh ();
        }
    }

    void PlayTransitionOutSound ()
    {
        AudioController.instance.PlayGameplayReplayWhoosh ();
    }

    IEnumerator Coroutine_ShowObjects ()
    {
        // The delays add up: icon at 0.3 s, message at 0.5 s, rate button at 0.7 s and close
        // button at 1.1 s after Start.
        yield return new WaitForSeconds (0.3f);
        animatedIconObject.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        messageLabelObject.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        rateButtonObject.SetActive (true);
        yield return new WaitForSeconds (0.4f);
        closeButtonObject.SetActive (true);
        yield return null;
    }

    void RememberLastShownLaunch ()
    {
        StatisticsSerializableData data = PlayerStatistics.GetData ();
        
        if (data != null) {
            // Stores the current launch count; for example, on the 7th launch RateAppShownAt
            // becomes 7.
            data.RateAppShownAt = data.GetAmountOfLaunches ();
            PlayerStatistics.Save (data);
        }
    }
    // Update is called once per frame
    void Update ()
    {
        PauseByEscape ();
    }

    void PauseByEscape ()
    {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            // Escape behaves exactly like the close button: click sound, callback, destroy.
            OnCloseButton ();
        }
    }
}
