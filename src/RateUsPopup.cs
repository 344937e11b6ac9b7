/*
 * Rate-us window. Every element starts hidden in Awake, and Start reveals the offer, description,
 * stars and buttons on a timed coroutine. Cancel fires the pop-down animations, hides stars and
 * buttons at once, removes the 3D button manager's object and destroys the window 0.6 seconds
 * later. The rate handler only writes a debug log.
 */
using UnityEngine;
using System.Collections;

public class RateUsPopup : MonoBehaviour
{
    /// <summary>
    /// Revealed in array order, one every 0.1 seconds.
    /// </summary>
    public GameObject[] objOfStar;
    public GameObject objOfRateButton;
    public GameObject objOfCancelButton;
    public GameObject objOfOfferText;
    public GameObject objOfDescriptionText;
    public Animator faderAnimatorController;
    public Animator characterAnimatorController;
    public Animation _offerScaleAnimation;
    public Animation _descriptionScaleAnimation;
    public Button3DManager buttonInputManager;

    void Awake ()
    {
        HideAllElements ();
    }

    void HideAllElements ()
    {
        HideStars ();
        HideButtons ();
        HideOffer ();
    }

    void HideStars ()
    {
        foreach (GameObject starObj in objOfStar) {
            starObj.SetActive (false);
        }
    }

    void HideButtons ()
    {
        objOfRateButton.SetActive (false);
        objOfCancelButton.SetActive (false);
    }

    void HideOffer ()
    {
        objOfDescriptionText.SetActive (false);
        objOfOfferText.SetActive (false);
    }

    void Start ()
    {
        ShowElements ();
    }

    void ShowElements ()
    {
        StartCoroutine (Coroutine_ShowElements ());
    }

    IEnumerator Coroutine_ShowElements ()
    {
        // With five stars the timing runs: offer at 0 s, description at 0.2 s, stars from 0.2 to
        // 0.6 s, rate button at 0.8 s and cancel button at 1.0 s.
        objOfOfferText.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        objOfDescriptionText.SetActive (true);
        foreach (GameObject obj in objOfStar) {
            obj.SetActive (true);
            yield return new WaitForSeconds (0.1f);
        }
        yield return new WaitForSeconds (0.1f);
        objOfRateButton.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        objOfCancelButton.SetActive (true);
        yield return null;
    }

    #region events

    public void OnRatePressed ()
    {
        Debug.Log (" on rate pressed ");
    }

    public void OnCancelPressed ()
    {
        StartCoroutine (Coroutine_DestroyWindow ());
    }

    IEnumerator Coroutine_DestroyWindow ()
    {
        PopdownWindow ();
        // Removes the Button3DManager's whole object before the 0.6 second wait, so it is already
        // gone while the window animates out.
        DisableWindowControl ();
        yield return new WaitForSeconds (0.6f);
        DestroyWindow ();
        yield return null;
    }

    void PopdownWindow ()
    {
        FadeoutFader ();
        PopdownCharacter ();
        PopdownOfferText ();
        // Stars and buttons are hidden instantly rather than animated like the offer text.
        HideStars ();
        HideButtons ();
    }

    void DisableWindowControl ()
    {
        Destroy (buttonInputManager.gameObject);
    }

    void DestroyWindow ()
    {
        Destroy (gameObject);
    }

    void FadeoutFader ()
    {
        faderAnimatorController.SetTrigger ("close");
    }

    void PopdownCharacter ()
    {
        characterAnimatorController.SetTrigger ("out");
    }

    void PopdownOfferText ()
    {
        _offerScaleAnimation.Play ("popdown_fast");
        _descriptionScaleAnimation.Play ("popdown_fast");
    }

    #endregion events
}
