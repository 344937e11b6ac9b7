/*
 * Shows a rewarded-video button shortly after the ribbon appears. When pressed, it disables the
 * other buttons and asks AdsManager to play a rewarded video. Only the first instance survives;
 * later ones destroy their GameObject during Awake. Presses are ignored while a navigation popup
 * exists.
 */
using UnityEngine;
using System.Collections;

public class VideoRibbon : MonoBehaviour
{
    public static VideoRibbon instance;

    public GameObject videoButtonObject;
    public GameObject buttonsManagerObject; 

    private void Awake()
    {
        Singleton();
        HideButtons();
    }

	private void Singleton()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    private void HideButtons()
    {
        videoButtonObject.SetActive(false);
    }

    private void ShowButtons()
    {
        videoButtonObject.SetActive(true);
    }

    void Start ()
    {
        StartCoroutine(Coroutine_ShowButton());
    }

    IEnumerator Coroutine_ShowButton()
    {
        // WaitForSeconds uses scaled time, so the button stays hidden while Time.timeScale is
        // zero.
        yield return new WaitForSeconds(0.2F);

        ShowButtons();

        yield return null;
    }

    public void OnVideoButton()
    {
        if(!IsNavigationPopupActive())
        {
           DisableControl();
           ShowVideo();
        }
    }

    private bool IsNavigationPopupActive()
    {
        if(NavigationPopup.instance != null)
        {
            return true;
        }
        return false;
    }

    public void DestroyRibbon()
    {
        Destroy(this.gameObject);
    }

    private void ShowVideo()
    {
        if(AdsManager.instance != null)
        {
            AdsManager.instance.ShowRewardedVideo();
        }
    }

    private void DisableControl()
    {
        // Nothing in this class re-enables the buttons manager after this.
        buttonsManagerObject.SetActive(false);
    }
}
