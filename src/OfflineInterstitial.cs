/*
 * Shows a self-made interstitial whose close button stays hidden until OnFinished starts a 1 s
 * delay. Closing it by button, by Escape or through the enter button destroys it and tells
 * AdsManager that the interstitial has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OfflineInterstitial : MonoBehaviour
{
    // Instance
    public static OfflineInterstitial instance;

    // Buttons
    public GameObject closeButtonObject;

    // Control
    bool isCloseEnabled;
			
	#region Initialization

	void Awake()
    {
        closeButtonObject.SetActive(false);
        Singleton();
    }

    void Singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
			
	#endregion 

	#region Buttons
			
    /// <summary>
    /// The app page is opened first, then the interstitial closes the same way as with the close
    /// button.
    /// </summary>
    public void OnEnterButton()
    {
        AppPageViewer.OpenRushFightAppPage();
        OnCloseButton();
    }

    public void OnCloseButton()
    {
        DestroyInterstitial();
        NotifyAdsManagerAboutInterstitialEnd();
    }

    void DestroyInterstitial()
    {
        Destroy(gameObject);
    }

    void NotifyAdsManagerAboutInterstitialEnd()
    {
        if (AdsManager.instance != null)
        {
            AdsManager.instance.OnInterstitialClosed();
        }
    }

    void OnFinished()
    {
        StartCoroutine(Coroutine_ShowOffer());
    }

    IEnumerator Coroutine_ShowOffer()
    {
        yield return new WaitForSeconds(1f);

        isCloseEnabled = true;
        closeButtonObject.SetActive(true);

        yield return null;
    }
			
    #endregion 

    #region UpdateFunctions
			
    void Update()
    {
        CloseByEscape();
    }

    void CloseByEscape()
    {
        // Escape does nothing until the delayed close is enabled, which matches the hidden close
        // button.
        if (Input.GetKeyDown(KeyCode.Escape) && isCloseEnabled)
        {
            OnCloseButton();
        }
    }
			
    #endregion 

} // OfflineInterstitial class
