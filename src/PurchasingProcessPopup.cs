/*
 * Shows a spinning progress popup while a purchase runs; BillingManager creates it and, through
 * the shared instance, either plays the success sequence or removes it on failure. Only one exists
 * at a time, because a second copy destroys itself in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurchasingProcessPopup : MonoBehaviour
{
	#region Variables

	// Singleton
	public static PurchasingProcessPopup instance;

    // Spinner
    public GameObject spinnerIconObject;

    // Success message
    public GameObject successAnimatedIcon;

    // Fadeouts
    public Animator animatorComponent;

    #endregion

    #region Initialize

    public void DisplaySuccess()
    {
        StartCoroutine(Coroutine_Success());

    }

    /// <summary>
    /// Waits 0.5 s, shows the success icon and sound, holds for 1.5 s, fires the "close" trigger
    /// and allows 0.7 s for the fade before destruction, about 2.7 s in all;
    /// AudioController.instance must exist.
    /// </summary>
    IEnumerator Coroutine_Success()
    {
        yield return new WaitForSeconds(0.5f);

        ShowSuccessIcon();
        PlayPurchasingSuccessSound();

        yield return new WaitForSeconds(1.5f);

        AnimateFadeOut();

        yield return new WaitForSeconds(0.7f);

        EnableParentWindowControl();
        DestroyPopup();

        yield return null;
    }

    void ShowSuccessIcon()
    {
        successAnimatedIcon.SetActive(true);
    }

    void PlayPurchasingSuccessSound()
    {
        AudioController.instance.PlayCashPurchasingSuccess();
    }

    void AnimateFadeOut()
    {
        animatorComponent.SetTrigger("close");
    }

    public void DestroyPopup()
    {
        EnableParentWindowControl();
        Destroy(gameObject);
    }

    void EnableParentWindowControl()
    {
        EnableCharactersStoreControl();
    }

    void EnableCharactersStoreControl()
    {
    }

    #endregion

	#region Initialize

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		HideSuccessIcon();
		DisableParentWindowControl();
	}

    void DisableParentWindowControl()
    {
        DisableCharactersStoreControl();
    }

    void DisableCharactersStoreControl()
    {
    }

    void HideSuccessIcon()
    {
        successAnimatedIcon.SetActive(false);
    }
			
	#endregion
		
    #region Update

    void Update()
    {
        RotateSpinner();
    }

    void RotateSpinner()
    {
        // Turns the spinner 300 degrees per second in the negative z direction; scaling by
        // Time.deltaTime keeps the speed independent of frame rate.
        spinnerIconObject.transform.Rotate(0, 0, -300f * Time.deltaTime);
    }

    #endregion

} // PurchasingProcessPopup class
