/*
 * Gameplay button that opens the gamble scene and is ignored while a navigation popup exists. It
 * starts hidden in Awake and appears 0.2 s after Start. A press disables the buttons manager
 * object, switches scene and stops the gameplay ambient sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GambleRibbon : MonoBehaviour {

	public static GambleRibbon instance;

	public GameObject gambleButtonObject;
	public GameObject buttonsManagerObject;

	public void OnGambleButton(){

		if (IsNavigationPopupActive () == false) {
			DisableControl ();
			GoToGamble ();
			StopGameplayAmbient ();
		}
	}

	bool IsNavigationPopupActive(){
		// Any existing NavigationPopup instance counts as active, whether or not it is visible.
		if (NavigationPopup.instance != null) {
			return true;
		}

		return false;
	}

	void GoToGamble(){
		TransitionController.Instance.SwitchScene (Scenes.Gamble);
	}

	void DisableControl(){
		buttonsManagerObject.SetActive(false);
	}

	void StopGameplayAmbient(){
		AudioController.instance.StopGameplayAmbient ();
	}

	#region SINGLETON

	void Awake() {
		Singleton ();
		HideButtons ();
	}

	void Singleton() {
		if (instance == null) {
			instance = this;
		} else {
			DestroyImmediate(gameObject);
		}
	}
	#endregion

	#region SWITCH

	void HideButtons() {
		gambleButtonObject.SetActive (false);
	}

	void ShowButtons() {
		gambleButtonObject.SetActive (true);
	}

	IEnumerator Coroutine_ShowButton() {
		yield return new WaitForSeconds (0.2f);
		ShowButtons ();
		yield return null;
	}

	void Start() {
		StartCoroutine (Coroutine_ShowButton ());
	}
	#endregion
}
