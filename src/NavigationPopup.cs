/*
 * A navigation popup that pauses play while open. Start plays a whoosh and turns off player input
 * and debrief controls; OnPopdown restores them, clears the static instance and destroys the
 * popup. Its buttons reset time scale and switch scenes. They work only while isActive is set.
 * isActive is cleared when the settings ribbon opens and set again through the ribbon's onDestroy
 * callback. Closing only fires the animator's close trigger; teardown happens in OnPopdown.
 */
using UnityEngine;
using UnityEngine.Events;

public class NavigationPopup : MonoBehaviour, IDestroyingDelegate
{
	public static NavigationPopup instance;
	public UnityEvent onDestroyed;
	public Animator animatorComponent;
	public GameObject settingsCanvasRibbon;

	/// <summary>
	/// Gate for every button and for Escape. It is false only while the settings ribbon is open.
	/// </summary>
	private bool isActive = true;

	public Callback onDestroy { get; set; }

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		PlayTransitionInSound();
		DisableGameControl();
	}

	private void DisableGameControl()
	{
		DisableGameplayControl();
		DisablePassableLiteControl();
		DisableEndlessLiteControl();
	}

	private void DisableGameplayControl()
	{
		if (MobileUserInput.instance != null) {
			MobileUserInput.instance.gameObject.SetActive(false);
		}

		if (StandaloneUserInput.instance != null) {
			StandaloneUserInput.instance.gameObject.SetActive(false);
		}
	}

	private void DisablePassableLiteControl()
	{
		if (DebriefPassableLite.instance != null) {
			DebriefPassableLite.instance.DisableControl();
		}
	}

	private void DisableEndlessLiteControl()
	{
		if (DebriefEndlessLite.instance != null) {
			DebriefEndlessLite.instance.DisableControl();
		}
	}

	private void EnableGameControl()
	{
		EnableGameplayControl();
		EnablePassableLiteControl();
		EnableEndlessLiteControl();
	}

	private void EnableGameplayControl()
	{
		if (MobileUserInput.instance != null) {
			MobileUserInput.instance.gameObject.SetActive(true);
		}

		if (StandaloneUserInput.instance != null) {
			StandaloneUserInput.instance.gameObject.SetActive(true);
		}
	}

	private void EnablePassableLiteControl()
	{
		if (DebriefPassableLite.instance != null) {
			DebriefPassableLite.instance.EnableControl();
		}
	}

	private void EnableEndlessLiteControl()
	{
		if (DebriefEndlessLite.instance != null) {
			DebriefEndlessLite.instance.EnableControl();
		}
	}

    public void Levels()
    {
		if (isActive == true) {
			// Time scale is reset before leaving, so the next scene does not start at the scale
			// used while the popup was open.
			Time.timeScale = 1;
			LoadStoreUsingGameModeMessage();
			PlayButtonSound();
			Debug.Log("levels");
		}
    }

    private void LoadStoreUsingGameModeMessage()
    {
        // With no mode message, the game mode scene opens. A mode other than passable or endless
        // switches no scene, though the click still sounds.
        if (GameModeMessage.instance != null) {
            if (GameModeMessage.instance.currentGameMode == GameMode.Passable) {
                OpenPassableLevelsStore();
            } else if (GameModeMessage.instance.currentGameMode == GameMode.Endless) {

                    TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);

            }
        } else {
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
    }

    private void OpenPassableLevelsStore()
    {
        // A bookmark left by the play button decides between the hard and easy stores. Without
        // one, the player picks the mode again.
        if (PassableStoreBookmark.instance != null) {

            // Load previous mode.
            if (PassableStoreBookmark.instance.isHardMode) {
                TransitionController.Instance.SwitchScene(Scenes.HardcoreLevelsStore);
            } else {
                TransitionController.Instance.SwitchScene(Scenes.EasyLevelsStore);
            }
        } else {

            // Chose mode.
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
    }

	public void Chickens()
	{
		if (isActive == true) {
			Time.timeScale = 1;
			TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
			PlayButtonSound();
			Debug.Log ("Chickens");
		}
	}

	void Update()
	{
		PauseByEscape();
	}

	private void PauseByEscape()
	{
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // CloseNavigation checks isActive itself, so Escape does nothing while the settings
            // ribbon is open.
            CloseNavigation();
        }
	}

	public void Settings()
	{
		if (isActive == true) {
			ShowSettingsRibbon();
			PlayButtonSound();
			Debug.Log ("Settings");
		}
	}

    private void ShowSettingsRibbon()
    {
        // Buttons are locked before the ribbon appears. They come back only when the ribbon calls
        // the onDestroy callback given to it below.
        DisableControl();
            GameObject ribbon = Instantiate(settingsCanvasRibbon, Vector3.zero, Quaternion.identity);
            IDestroyingDelegate destroyDelegate = ribbon.GetComponent<IDestroyingDelegate>();

            if (destroyDelegate != null) {
                destroyDelegate.onDestroy = EnableControl;
            }
    }

    private void DisableControl()
    {
        isActive = false;
    }

    private void EnableControl()
    {
        isActive = true;
    }

    public void MainMenu()
	{
		if (isActive == true) {
			// Warped gameplay time is undone before the scale is set to 1 and the scene is
			// switched.
			ResetGameplayTimescale();
			Time.timeScale = 1;
			TransitionController.Instance.SwitchScene(Scenes.GameMode);
			PlayButtonSound();
			Debug.Log ("Main menu");
		}
	}

	private void ResetGameplayTimescale()
	{
		if (Procedures.instance != null) {
			Procedures.instance.UnwarpWarpedTime();
		}
	}

	public void CloseNavigation()
	{
		if (isActive == true) {
			PlayButtonSound();
			animatorComponent.SetTrigger("close");
		}
	}

	public void OnPopdown()
	{
		// The popup's own destroy callback runs first, then input and debrief controls are
		// restored before the object goes away.
		if (onDestroy != null) {
			onDestroy();
		}

		instance = null;
		EnableGameControl();
		Destroy(gameObject);
	}

	private void PlayButtonSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayUIButtonClick();
		}
	}

	private void PlayTransitionInSound()
	{
		if (AudioController.instance != null) {
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}
}
