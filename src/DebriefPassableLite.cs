/*
 * Runs the level-based mode's debrief panel and decides what its Next button does. On Start the
 * button is unlocked if the current level has stars or the next one is already unlocked. Otherwise
 * it is locked; when skipping is allowed and the coins cover the next level's price, the price is
 * shown and the button becomes pressable as a purchase. OnNext then asks for confirmation, and
 * OnConfirmPurchaseLevelButton spends the coins, saves the unlock and loads that level. The next
 * level comes from the easy or hardcore sequence chosen by PassableStoreBookmark.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DebriefPassableLite : MonoBehaviour {
	#region Singleton

	public static DebriefPassableLite instance;
	private void Awake() {
		Singleton();
		ObjectsHideAll();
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

	[Header("Objects")]
	public GameObject confirmButtonAnimation;
    public AlignObjectWithTextMesh priceLabelAlignment;
	public TextMesh priceLabel;
	public Animation panelAnimation;
	public List<GameObject> buttons;
	public GameObject buttonsManagerObject;
	public GameObject optionsPrefab;

	[Header("Time intervals")]
	public float intervalAfterPanel;
	public float intervalBetweenButtons;

	[Header("Next button")]
	public SpriteRenderer nextBtnSpriteRenderer;
	public Button3DSwapObject nextButtonComponent;
	public Sprite activeNextSprite;
	public Sprite inactiveNextSprite;
	private int priceForNextLevel;
	/// <summary>
	/// Set only by TryAssignPriceForNextLevel once the price is affordable. It turns OnNext into a
	/// purchase prompt instead of a direct load.
	/// </summary>
	private bool allowPurchaseNextLevel;
    
	void Start () {
		PlayDebriefPopupSound();
		ConfigureNextButton();
	}

	private void ConfigureNextButton() {
		// A level counts as finished once its saved data has at least one star, and either check
		// alone opens Next for free.
		if (IsLevelFinished() || IsNextLevelUnlocked()) {
			UnlockNextButton();
			HidePriceLabel();
		} else {
			LockNextButton();
			// Skipping is allowed only while no DisableSkipLevel exists in the scene.
			if (IsSkipLevelEnabled()) {
			    TryAssignPriceForNextLevel();
            } else {
                HidePriceLabel();
            }
		}
	}

    private bool IsSkipLevelEnabled() {
        if (DisableSkipLevel.instance == null) {
            return true;
        } else {
            Debug.Log("skipping level disabled");
            return false;
        }
    }

	private void TryAssignPriceForNextLevel() {
		LevelSummary nextLevelSummary = GetNextLevelSummary();
		if (nextLevelSummary != null) {
			priceForNextLevel = nextLevelSummary.price;
			// Equal counts pass: with a price of 50 and 50 coins, the skip is offered.
			if (CoinsStorage.instance.GetCoins() >= priceForNextLevel) {
				ShowPriceLabel(priceForNextLevel.ToString());
				allowPurchaseNextLevel = true;
				// Only isActive changes here, so the button stays drawn with inactiveNextSprite
				// while it can be pressed.
				ActivateNextButton();
				return;
			}
		}
		// Reached when there is no next level or too few coins, and the button stays locked.
		HidePriceLabel();
	}

	private void HidePriceLabel() {
        priceLabelAlignment.gameObject.SetActive(false);
	}

	private void ShowPriceLabel(string _price) {
        AssignPriceToLabel(_price);
        AlignPriceLabelWithIcon();
	}

    private void AssignPriceToLabel(string _price) {
        priceLabel.text = _price;
    }

    private void AlignPriceLabelWithIcon() {
        priceLabelAlignment.Align();
    }

	private void ActivateNextButton() {
		nextButtonComponent.isActive = true;
	}

	private bool IsLevelFinished() {
		if (LevelSummaryMessage.instance != null) {
			// Reads the saved record under the current level's filename. With no summary message
			// or no record, the level counts as unfinished.
			AdventureLevelSerializableData data = AdventureLevelSerializableData.Load(LevelSummaryMessage.instance.summary.filename);
			if (data != null) {
				if (data.starsAchieved > 0) {
					return true;
				}
			}
		}
		return false;
	}

	private bool IsNextLevelUnlocked() {
		LevelSummary nextLevelSummary = GetNextLevelSummary();
		if (nextLevelSummary != null) {
			AdventureLevelSerializableData data = AdventureLevelSerializableData.Load(nextLevelSummary.filename);
			if (data != null) {
				if (data.isUnlocked) {
					return true;
				}
			}
		}
		return false;
	}

	private void UnlockNextButton() {
		nextBtnSpriteRenderer.sprite = activeNextSprite;
		nextButtonComponent.isActive = true;
	}

	private void LockNextButton() {
		nextBtnSpriteRenderer.sprite = inactiveNextSprite;
		nextButtonComponent.isActive = false;
	}

	private void PlayDebriefPopupSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayDebriefingPassableLitePopup();
		}
	}

	private void ObjectsHideAll() {
		panelAnimation.gameObject.SetActive(false);
		foreach (GameObject button in buttons) {
			button.SetActive(false);	
		}
	}

	private IEnumerator show_common_coroutine;
	public void Show() {
		show_common_coroutine = Showing_Coroutine();
		StartCoroutine(show_common_coroutine);
	}

	IEnumerator Showing_Coroutine() {
		// Unlike the buttons, the panel appears at once, before the first delay.
		panelAnimation.gameObject.SetActive(true);
		yield return new WaitForSeconds(intervalAfterPanel);
		foreach (GameObject obj in buttons) {
			obj.SetActive(true);
			yield return new WaitForSeconds(intervalBetweenButtons);
		}
		yield return null;
	}

	public void EnableControl() {
		buttonsManagerObject.SetActive(true);
	}

	public void DisableControl() {
		buttonsManagerObject.SetActive(false);
	}

	public void Hide() {
		if (show_common_coroutine != null) {
			StopCoroutine(show_common_coroutine);
		}

		panelAnimation.gameObject.SetActive(false);
		foreach (GameObject button in buttons) {
			button.SetActive(false);	
		}

	}

	private LevelSummary _nextLevelSummary;
	public void OnNext() {
		PlayButtonSound();
		_nextLevelSummary = GetNextLevelSummary();
		// No next level means the current one is the last, so the player goes to the levels store.
		if (_nextLevelSummary != null) {
			if (allowPurchaseNextLevel) {
				ShowConfirmButton();
			}
			else {
				LoadNextLevel();
			}
		}
		else {
			Debug.Log("This level is the last");
			GoToPassableLevelsStore();
		}
	}

	private void ShowConfirmButton() {
		confirmButtonAnimation.SetActive(true);
	}

	public void OnConfirmPurchaseLevelButton() {
		// Relies on _nextLevelSummary being set by the OnNext call that showed the confirm button.
		// The coins are spent and the unlock is saved before the scene switch starts.
		SpendCoins(_nextLevelSummary.price);
		UnlockNextLevel(_nextLevelSummary);
		PlayPurchasingSound();
		LoadNextLevel();
		DisableControl();
	}

	private void LoadNextLevel() {
		// The old message is destroyed immediately, not at frame end, so it is gone before the
		// message for the next level is generated.
		DeleteExistingSummaryMessage();
		LevelSummaryMessage.GenerateLevelSummaryMessage(_nextLevelSummary, false);
		TransitionController.Instance.SwitchScene(Scenes.Gameplay);
		MoveBookmarkToNextItem();
	}
	
	private void SpendCoins(int _coinsToSpend) {
		CoinsStorage.instance.SpendCoins(_coinsToSpend);
		UpdateUiCoins();
	}

	private void UpdateUiCoins() {
		if (CoinsUIGameplay.instance != null) {
			CoinsUIGameplay.instance.UpdateUI();
		}
	}

	private void UnlockNextLevel(LevelSummary _level) {
		// Builds a fresh record with only isUnlocked set and saves it under the next level's
		// filename, which IsNextLevelUnlocked reads on later debriefs.
		AdventureLevelSerializableData personalData = new AdventureLevelSerializableData();
		personalData.isUnlocked = true;
		AdventureLevelSerializableData.Save(personalData, _level.filename);
	}

	private void PlayPurchasingSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayCashPurchasingSuccess();
		}
	}

	/// <summary>
	/// Finds the current level by filename in the active sequence and returns the entry after it.
	/// With levels A, B, C and current B it returns C; with current C the index 3 is out of range
	/// and null comes back. If no filename matches, nextLevelIndex stays 0 and the first level is
	/// returned. Without a bookmark the result is null, and with one, LevelSummaryMessage.instance
	/// must exist.
	/// </summary>
	private LevelSummary GetNextLevelSummary() {
		if (PassableStoreBookmark.instance != null) {
			LevelSummary[] levels = GetCorrectLevelSequence();
			string currentLevelFileName = LevelSummaryMessage.instance.summary.filename;

			int currentLevelIndex = 0;
			int nextLevelIndex = 0;
			foreach (LevelSummary level in levels) {
				if (level.filename == currentLevelFileName) {
					Debug.Log("this level index is: " + currentLevelIndex);
					Debug.Log("name is: " + levels[currentLevelIndex].debriefName);
					nextLevelIndex = currentLevelIndex + 1;
					break;
				}
				currentLevelIndex++;
			}
			if (levels.Length > nextLevelIndex) {
				return levels[nextLevelIndex];
			}
		}
		return null;
	}

	private LevelSummary[] GetCorrectLevelSequence() {
		// Hard mode picks the hardcore sequence, and GoToPassableLevelsStore follows the same
		// bookmark flag when it chooses a store.
		if (PassableStoreBookmark.instance.isHardMode) {
			return CylaLin.LevelsSequence.GetHardcoreLevelsSequence();
		}
		return CylaLin.LevelsSequence.GetEasyLevelsSequence();
	}

	private void DeleteExistingSummaryMessage() {
		if (LevelSummaryMessage.instance != null) {
			DestroyImmediate(LevelSummaryMessage.instance.gameObject);
		}
	}

	private void MoveBookmarkToNextItem() {
		if (PassableStoreBookmark.instance != null) {
			PassableStoreBookmark.instance.GoNextItem();
		}
	}
	public void OnReplay() {
		AudioController.instance.PlayUIButtonClick();
		NotifyHandlesAboutReplay();
		RestartSceneUsingLevelSummaryMessage();
		DisableControl();
	}

	private void NotifyHandlesAboutReplay() {
		if (Handles.instance != null) {
			Handles.instance.OnButtonReplay();
		}
	}

	private void RestartSceneUsingLevelSummaryMessage() {
		// With a summary message present, the Gameplay scene is switched to through the
		// transition. Otherwise the currently loaded scene is reloaded directly by its index.
		if (LevelSummaryMessage.instance != null) {
			TransitionController.Instance.SwitchScene(Scenes.Gameplay);
		} else {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void OnHeroes() {
		AudioController.instance.PlayUIButtonClick();
		NotifyHandlesAboutCharactersStore();
		GoToCharactersStore();
		DisableControl();
	}

	private void NotifyHandlesAboutCharactersStore() {
		if (Handles.instance != null) {
			Handles.instance.OnButtonHeroes();
		}
	}

	private void GoToCharactersStore() {
		if (TransitionController.Instance != null) {
			TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
		}
	}

	public void OnLevels() {
		AudioController.instance.PlayUIButtonClick();
		NotifyHandlesAboutLevelsStore();
		GoToPassableLevelsStore();
		DisableControl();
	}

	private void NotifyHandlesAboutLevelsStore() {
		if (Handles.instance != null) {
			Handles.instance.OnButtonLevels();
		}
	}

	private void GoToPassableLevelsStore() {
		// Picking a store needs both the transition controller and the bookmark, and if either is
		// missing nothing loads.
		if (TransitionController.Instance != null && PassableStoreBookmark.instance != null) {
			if (PassableStoreBookmark.instance.isHardMode) {
				TransitionController.Instance.SwitchScene(Scenes.HardcoreLevelsStore);
			}
			else {
				TransitionController.Instance.SwitchScene(Scenes.EasyLevelsStore);
			}
		}
	}

	public void OnOptions() {
		PlayTransitionSound();
		PlayButtonSound();
		ShowSettingsRibbon();
	}

	private void PlayButtonSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayUIButtonClick();
		}
	}

	private void PlayTransitionSound() {
		if (AudioController.instance != null) {
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}

	private void ShowSettingsRibbon() {
		// Control stays off while the options prefab exists and comes back through its destroy
		// hook.
		DisableControl();
		GameObject go = Instantiate(optionsPrefab, Vector3.zero, Quaternion.identity);
		IDestroyingDelegate hook = go.GetComponent<IDestroyingDelegate>();
		if (hook != null) {
			hook.onDestroy = EnableControl;
		}
	}

	public void OnAchievements() {
		// Achievements open over the panel, so control is left enabled.
		AudioController.instance.PlayUIButtonClick();
		ServicesManager.instance.ShowAchievements();
	}
}
