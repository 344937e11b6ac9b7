/*
 * A popup that reveals its icon, message, try button and close button one at a time. The try
 * button switches to the game mode scene. Closing destroys the popup and runs the onDestroy
 * callback. Awake hides all four objects before Start plays the sounds and starts the timed
 * reveal, so nothing flashes early. Escape works like the close button. Each sound is skipped when
 * no AudioController instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdvertArcadeUnlockedPopup : MonoBehaviour, IDestroyingDelegate {
    public Callback onDestroy { get; set; }

    public GameObject animatedIconObject;
	public GameObject messageLabelObject;
	public GameObject tryButtonObject;
	public GameObject closeButtonObject;

    public void OnCloseButton(){
        PlayTransitionOutSound();
        // Unity defers Destroy until the end of the frame, so the callback below still runs in
        // this call.
        Destroy(gameObject);
		if (onDestroy != null) {
			onDestroy();
		}
    }

    public void OnTryButton(){
        PlayButtonClickSound();
        // This does not destroy the popup or invoke onDestroy; it only requests the scene switch.
        if (TransitionController.Instance != null){
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
	}

	private void PlayButtonClickSound(){
		if (AudioController.instance != null){
            AudioController.instance.PlayUIButtonClick();
        }
	}

	private void Awake(){
		HideAllObjects();
	}

	private void HideAllObjects(){
		animatedIconObject.SetActive(false);
		messageLabelObject.SetActive(false);
		tryButtonObject.SetActive(false);
		closeButtonObject.SetActive(false);
	}

	private void Start(){
        PlayTransitionInSound();
        PlayPopupSound();
		StartCoroutine(Coroutine_ShowObjects());
	}

	/// <summary>
	/// The waits add up to: icon at 0.3 s, message at 0.5 s, try button at 0.7 s, close button at
	/// 1.1 s after Start. They use scaled time, so a changed Time.timeScale stretches them.
	/// </summary>
	private IEnumerator Coroutine_ShowObjects(){
		yield return new WaitForSeconds(0.3f);
		animatedIconObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		messageLabelObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		tryButtonObject.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		closeButtonObject.SetActive(true);
		yield return null;
	}

    private void PlayTransitionInSound(){
        if (AudioController.instance != null){
            AudioController.instance.PlayTransitionWhoosh();
        }
    }

    private void PlayTransitionOutSound(){
        if (AudioController.instance != null){
            AudioController.instance.PlayGameplayReplayWhoosh();
        }
    }

    private void PlayPopupSound(){
        if (AudioController.instance != null){
            AudioController.instance.PlayAdvertArcadeModeSound();
        }
    }

    private void Update(){
        PauseByEscape();
    }

    private void PauseByEscape() {
        // Checked every frame while the popup exists, so Escape closes it even before the close
        // button is shown.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnCloseButton();
        }
    }
}
