/*
 * Shows the no-ads purchase offer. On start it fills the price label from BillingManager and plays
 * a sound; each cancel or Escape press then escalates the offer through animator triggers until
 * the third decline closes it. A purchase press sends one request to BillingManager and swaps the
 * price for a spinner, while the public ClosePurchased plays the purchased animation. Both closing
 * paths mark the popup Closed, destroy it after a delay and tell AdsManager the interstitial has
 * ended.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CylaLin;

public class NoAdsOfferPopup : MonoBehaviour
{
    public Text priceLabel;
    /// <summary>
    /// Static handle to the live popup; Singleton sets it and destroys any second popup created
    /// while one exists.
    /// </summary>
    public static NoAdsOfferPopup instance;
    public Animator noadsAnimatorComponent;
    public GameObject spinner;
    public Animation buttonAnimation;

    /// <summary>
    /// Each decline moves one step along Standart, Special, SuperSpecial; only a decline in
    /// SuperSpecial closes the popup. Once Closed, declines are ignored.
    /// </summary>
    enum State
    {
        Standart,
        Special,
        SuperSpecial,
        Closed
    }

    State _state;
    /// <summary>
    /// Guards against repeated purchase requests: it is cleared on the first accepted press, and
    /// nothing in this class sets it back.
    /// </summary>
    bool _isPurchaseButtonEnabled = true;

    #region initialization

    void Awake ()
    {
        _state = State.Standart;
        Singleton ();
    }

    void Singleton()
    {
        // A destroyed earlier popup compares equal to null under Unity's overloaded equality, so a
        // new popup can take the slot once the old one is gone.
        if (instance == null) {
            instance = this;
        } else {
            // DestroyImmediate in Awake removes the duplicate before its Start can run, so no
            // second price lookup or popup sound happens.
            DestroyImmediate (gameObject);
        }
    }

    void Start()
    {
        AssignPrice ();
        PlayPopupSound();
    }

    void AssignPrice ()
    {
        // Without a BillingManager the label keeps whatever text it had in the scene.
        if (BillingManager.instance != null) {
            if (BillingManager.instance.IsConnected ()) {
                priceLabel.text = BillingManager.instance.priceOfNoAds + " " + BillingManager.instance.currencyCode;
            } else {
                priceLabel.text = "NO CONNECTION!";
            }
        } 
    }

    void PlayPopupSound ()
    {
        AudioController.instance.PlayNoAdsPopup();
    }

    #endregion initialization

    #region purchasing

    public void OnPurchaseButton ()
    {
        // When billing is disconnected the press is ignored and the flag stays true, so the
        // purchase can be tried again later.
        if (_isPurchaseButtonEnabled && BillingManager.instance.IsConnected ()) {
            _isPurchaseButtonEnabled = false;

            BillingManager.instance.PurchaseNoAds();
            HideButtonLabel ();
            ShowSpinner ();
            StopButtonAnimation ();
            PlayButtonSound ();
        }
    }

    void HideButtonLabel ()
    {
        priceLabel.gameObject.SetActive (false);
    }

    void ShowSpinner ()
    {
        spinner.SetActive (true);
    }

    void StopButtonAnimation ()
    {
        buttonAnimation.Stop ();
    }

    public void ClosePurchased ()
    {
        // Setting Closed first means cancel or Escape presses during the remaining 1.8 seconds no
        // longer change the state.
        _state = State.Closed;
        PlayPurchasingAnimation ();
        // The object stays alive 1.8 seconds after the purchased trigger, against 0.5 seconds on a
        // plain close.
        StartCoroutine (Destroying_Coroutine (1.8f));
        NotifyAdsManagerAboutInterstitialEnd ();
    }

    void PlayPurchasingAnimation ()
    {
        PlayPurchasingSound ();
        noadsAnimatorComponent.SetTrigger ("purchased");
    }

    void PlayPurchasingSound ()
    {
        AudioController.instance.PlayCashPurchasingSuccess ();
    }

    #endregion purchasing

    #region cancel

    public void OnCancelButton ()
    {
        ProcessingClose ();
    }

    void ProcessingClose ()
    {
        // Example: three presses on a fresh popup go from Standart to Special (special trigger,
        // first offer sound), then from Special to SuperSpecial (superspecial trigger, second
        // sound), and the third press closes.
        switch (_state) {
        case State.Standart:
            _state = State.Special;
            PlaySpecialOfferAnimation ();
            break;
        case State.Special:
            _state = State.SuperSpecial;
            PlaySuperSpecialOfferAnimation ();
            break;
        case State.SuperSpecial:
            Close ();
            break;
        }
    }

    void PlaySpecialOfferAnimation ()
    {
        noadsAnimatorComponent.SetTrigger ("special");
        PlayOfferOneSound ();
    }

    void PlaySuperSpecialOfferAnimation ()
    {
        noadsAnimatorComponent.SetTrigger ("superspecial");
        PlayOfferTwoSound ();
    }

    void PlayOfferOneSound ()
    {
        AudioController.instance.PlayNoAdsOfferOne ();
    }

    void PlayOfferTwoSound ()
    {
        AudioController.instance.PlayNoAdsOfferTwo ();
    }

    void PlayButtonSound ()
    {
        AudioController.instance.PlayUIButtonClick ();
    }

    void PlayTransitionOutSound ()
    {
        AudioController.instance.PlayGameplayReplayWhoosh ();
    }

    void Close ()
    {
        // As in ClosePurchased, the state is set before the delayed destroy, so further declines
        // in the remaining half second fall through the switch.
        _state = State.Closed;
        PlayTransitionOutSound ();
        PlayButtonSound();
        PlayHidingAnimation ();
        StartCoroutine (Destroying_Coroutine (0.5f));
        NotifyAdsManagerAboutInterstitialEnd ();
    }

    void PlayHidingAnimation ()
    {
        noadsAnimatorComponent.SetTrigger ("close");
    }

    /// <summary>
    /// Waits the given number of seconds, then destroys the whole popup object.
    /// </summary>
    IEnumerator Destroying_Coroutine (float _delay)
    {
        yield return new WaitForSeconds (_delay);
        Destroy (gameObject);
        yield return null;
    }

    #endregion cancel

    void NotifyAdsManagerAboutInterstitialEnd ()
    {
        // Skipped without error when no AdsManager exists.
        if (AdsManager.instance != null) {
            AdsManager.instance.OnInterstitialClosed ();
        }
    }

    #region drawing

    void Update ()
    {
        // Escape is read every frame and treated as a decline, so it follows the same state walk
        // as the cancel button.
        CloseByEscape ();
    }

    void CloseByEscape ()
    {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            OnCancelButton ();
        }
    }

    #endregion drawing
}
