/*
 * Same reveal flow as the arcade popup, but the try button opens the hardcore levels store.
 * Closing plays no sound, and Escape is not handled. Awake hides the four objects. Start begins
 * the timed reveal, then plays the whoosh and the hardmode advert sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdvertHardcoreUnlockedPopup : MonoBehaviour, IDestroyingDelegate {
    public Callback onDestroy { get; set; }
    
    public GameObject animatedIconObject;
	public GameObject messageLabelObject;
	public GameObject tryButtonObject;
	public GameObject closeButtonObject;
    
    public void OnCloseButton(){
        // Destroy is deferred to the end of the frame, so onDestroy below still runs.
        Destroy(gameObject);
		if (onDestroy != null) {
			onDestroy();
		}
    }

    public void OnTryButton(){
        PlayButtonClickSound();
        if (TransitionController.Instance != null){
            TransitionController.Instance.SwitchScene(Scenes.HardcoreLevelsStore);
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
		StartCoroutine(Coroutine_ShowObjects());
        PlayTransitionSound();
        PlayHardmodeAdvertMusic();
	}

    private void PlayTransitionSound(){
        // Unlike the arcade popup, these sound calls do not check AudioController.instance for
        // null.
        AudioController.instance.PlayTransitionWhoosh();
    }

    private void PlayHardmodeAdvertMusic(){
        AudioController.instance.PlayAdvertHardmodeSound();
    }

	/// <summary>
	/// Reveal times: icon 0.3 s, message 0.5 s, try 0.7 s, close 1.1 s after Start, in scaled time.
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
}
