/*
 * Runs the endless mode's debrief panel in one scene. Awake hides every button, Show reveals them
 * one by one with set delays, and Hide stops the reveal and hides them again. Each button that
 * leaves the scene plays a click, tells Handles and asks TransitionController for a scene. It then
 * turns off buttonsManagerObject so no second press goes through during the switch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DebriefEndlessLite : MonoBehaviour {

	#region Singleton

	public static DebriefEndlessLite instance;
	private void Awake() {
		Singleton();
		Initialization();
	}
	private void Singleton() {
		if (instance == null) {
			instance = this;
		}
		else {
			DestroyImmediate(gameObject);
		}
	}

	#endregion

	public List<GameObject> buttons;
	public float intervalAfterPanel;
	public float intervalBetweenButtons;
	public GameObject buttonsManagerObject;
	public GameObject optionsPrefab;

	void Start() {
		PlayDebriefPopupSound();
	}

	private void PlayDebriefPopupSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayDebriefingPassableLitePopup();
		}
	}

	private void Initialization () {
		foreach (GameObject button in buttons) {
			button.SetActive(false);	
		}
	}

	public void EnableControl() {
		buttonsManagerObject.SetActive(true);
	}

	public void DisableControl() {
		buttonsManagerObject.SetActive(false);
	}

	/// <summary>
	/// Kept so Hide can stop the reveal that Show started.
	/// </summary>
	IEnumerator showingCoroutine;

	public void Show() {
		showingCoroutine = Showing_Coroutine();
		StartCoroutine(showingCoroutine);
	}

	IEnumerator Showing_Coroutine() {
		// Waits intervalAfterPanel before the first button, then intervalBetweenButtons after each
		// one. With 0.5 and 0.2, three buttons appear at 0.5, 0.7 and 0.9 seconds.
		yield return new WaitForSeconds(intervalAfterPanel);
		foreach (GameObject obj in buttons) {
			obj.SetActive(true);
			yield return new WaitForSeconds(intervalBetweenButtons);
		}
		// Calling Show twice runs two reveals at once; Hide stops only the latest.
		yield return null;
	}

	public void Hide() {
		if (showingCoroutine != null) {
			StopCoroutine(showingCoroutine);
		}
		foreach (GameObject button in buttons) {
			button.SetActive(false);	
		}
	}

	private void PlayButtonSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayUIButtonClick();
		}
	}

	private void StopGameplayAmbient() {
		if (AudioController.instance != null) {
			AudioController.instance.StopGameplayAmbient();
		}
	}

	public void OnReplay() {
		PlayButtonSound();
		TransitionController.Instance.SwitchScene(Scenes.Gameplay);
		if (Handles.instance != null) {
			Handles.instance.OnButtonReplay();
		}
		DisableControl();
	}
	
	public void OnHeroes() {
		PlayButtonSound();
		// Going to a store scene stops the gameplay ambient, while replay leaves it playing.
		StopGameplayAmbient();
		TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
		if (Handles.instance != null) {
			Handles.instance.OnButtonHeroes();
		}		
		DisableControl();
	}
	
	public void OnLevels() {
		PlayButtonSound();
		StopGameplayAmbient();
		if (Handles.instance != null) {
			Handles.instance.OnButtonLevels();
		}
		TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);
		DisableControl();
	}

	public void OnLeaders() {
		// Leaderboards open over this scene, so control stays enabled.
		PlayButtonSound();
		if (Handles.instance != null) {
			Handles.instance.OnButtonLeaders();
		}
		OpenLeaderboard();
	}

	private void OpenLeaderboard() {
		ServicesManager.instance.ShowLeaderboards();
	}

	private bool IsNavigationActive() {
		if (NavigationPopup.instance != null) {
			return true;
		}
		return false;
	}

	public void OnOptions() {
		PlayTransitionSound();
		PlayButtonSound();
		ShowSettingsRibbon();
	}

	private void PlayTransitionSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}

	private void ShowSettingsRibbon() {
		// Buttons stay off while the options prefab is open, and its IDestroyingDelegate hook
		// turns them back on when it is destroyed. Without that hook they stay off.
		DisableControl();
		GameObject go = Instantiate(optionsPrefab, Vector3.zero, Quaternion.identity);
		IDestroyingDelegate hook = go.GetComponent<IDestroyingDelegate>();
		if (hook != null) {
			hook.onDestroy = EnableControl;
		}
	}
}
