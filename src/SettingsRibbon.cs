/*
 * Settings panel. Start sets the sfx and music button sprites from AudioController; the sfx and
 * music buttons flip the matching setting and refresh the sprite, and restore forwards to
 * BillingManager. The back button and Escape only fire the animator's "close" trigger. The public
 * DestroySettingsPopup runs the onDestroy callback and then removes the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsRibbon : MonoBehaviour, IDestroyingDelegate
{
    public static SettingsRibbon instance;

    bool _isSoundEnabled = true;
	
    public Animator settingsAnimator;

    public Text labelSfx;
    public Text labelMusic;

    public Color labelOnColor;
    public Color labelOffColor;

    public Image sfxButton;
    public Image musicButton;

    public Sprite sfxDefaultSprite;
    public Sprite sfxDisabledSprite;

    public Sprite musicDefaultSprite;
    public Sprite musicDisabledSprite;

    void PlayButtonSound ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.PlayUIButtonClick ();
        }
    }

    public void OnBackButton ()
    {
        PlayButtonSound ();
        PopdownSettings ();
    }

    void PopdownSettings ()
    {
        settingsAnimator.SetTrigger ("close");
    }

    public void OnRestoreButton ()
    {
        PlayButtonSound ();
        CylaLin.BillingManager.instance.RestorePurchases ();
    }

    public void OnSfxButton ()
    {
        // The new value is the inverse of the current one, so enabled sfx becomes disabled; the
        // sprite is then refreshed from AudioController, not from a local copy.
        AudioController.instance.ConfigureSfx (!AudioController.instance.IsSfxEnabled ());
        ConfigureSfxLabel ();
        PlayButtonSound ();
    }

    public void OnMusicButton ()
    {
        PlayButtonSound ();
        AudioController.instance.ConfigureMusic (!AudioController.instance.IsMusicEnabled ());
        ConfigureMusicLabel ();
    }

    void Awake ()
    {
        Singleton ();
    }

    void Singleton ()
    {
        // Only the first ribbon registers, and a later one keeps running without being reachable
        // through instance. Once the first is destroyed it compares equal to null, so a new one
        // can register.
        if (instance == null) {
            instance = this;
        }
    }

    void Start ()
    {
        ProcessAudioSettings ();
    }

    void ProcessAudioSettings ()
    {
        ConfigureSfxLabel ();
        ConfigureMusicLabel ();
    }

    void ConfigureSfxLabel ()
    {
        // With no AudioController the sprite stays as set in the scene.
        if (AudioController.instance != null) {
            if (AudioController.instance.IsSfxEnabled ()) {
                sfxButton.sprite = sfxDefaultSprite;
            } else {
                sfxButton.sprite = sfxDisabledSprite;
            }
        }
    }

    void ConfigureMusicLabel ()
    {
        if (AudioController.instance.IsMusicEnabled ()) {
            musicButton.sprite = musicDefaultSprite;
        } else {
            musicButton.sprite = musicDisabledSprite;
        }
    }
    
    public Callback onDestroy
    {
        get;
        set;
    }

    public void DestroySettingsPopup ()
    {
        // The callback runs before Destroy, and Destroy waits until the end of the frame, so
        // listeners still see the ribbon in place.
        if (onDestroy != null) {
            onDestroy ();
        }
        Destroy (gameObject);
    }

    // Returns true if sound is enabled
    bool IsSoundEnabled ()
    {
        return _isSoundEnabled;
    }

    void Update ()
    {
        CloseByEscape ();
    }

    void CloseByEscape ()
    {
        // Escape only starts the close animation, like the back button; it does not destroy the
        // ribbon directly.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            OnBackButton ();
        }
    }

}
