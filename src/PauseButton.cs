/*
 * Pauses gameplay from a 3D button or the Escape key. Pausing stops time, mutes the ambient audio
 * and opens a navigation popup. Unpausing happens only when that popup's onDestroy callback fires,
 * which restores time and audio and reactivates the button.
 */
using UnityEngine;
using ProBuilder2.Common;

public class PauseButton : MonoBehaviour
{
    public static PauseButton instance;

    public Button3D buttonComponent;
    public GameObject navigationCanvasPrefab;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    private void Update()
    {
        PauseByEscape();
    }

    private void PauseByEscape()
    {
        // Escape is ignored while any of these overlays exists, so a second popup is not opened on
        // top of one already showing.
        if(Input.GetKeyDown(KeyCode.Escape) &&
           NavigationPopup.instance == null &&
           OfflineInterstitial.instance == null &&
           InterstitialTransition.instance == null &&
           NoAdsOfferPopup.instance == null)
        {
            Pause();
        }
    }

    public void Pause()
    {
        DeactivateButton();
        SetPaused();
        ShowNavigationPopup();
    }

    private void SetPaused()
    {
        AudioController.instance.MuteGameplayAmbient();
        Time.timeScale = 0.0F;
    }

    private void SetUnpaused()
    {
        AudioController.instance.PlayGameplayAmbient();
        ActivateButton();
        Time.timeScale = 1.0F;
    }

    private void ShowNavigationPopup()
    {
        GameObject navigationCanvas = Instantiate(navigationCanvasPrefab, Vector3.zero, Quaternion.identity);
        IDestroyingDelegate destroyingDelegate = navigationCanvas.GetComponent<IDestroyingDelegate>();
        // The prefab must carry an IDestroyingDelegate component; otherwise GetComponent returns
        // null and this assignment throws.
        destroyingDelegate.onDestroy = SetUnpaused;
    }

    private void DeactivateButton()
    {
        buttonComponent.isActive = false;
    }

    private void ActivateButton()
    {
        buttonComponent.isActive = true;
    }
}
