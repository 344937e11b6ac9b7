/*
 * Runs the gift scene as a three-state tap machine. The first tap opens the box, shows the coin
 * counter and starts the camera blend. Each later tap makes a coin jump, adds 25 coins to storage,
 * saves, and counts down ten taps. After the tenth such tap the box empties, and 0.3 s later the
 * back button appears and closing is allowed. The counter text climbs one coin at a time toward
 * the stored total. Closing, by button or Escape, opens a levels store chosen by game mode, and
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftManager : MonoBehaviour {
	public Gift gift;
	public GameObject coinsAnimation;
	public TextMesh coinsTextMesh;
	public GameObject backButtonAnimation;
	public GiftCameraAnimator cameraAnimator;

	private int uiCoinValue;
	private enum State { Closed, Opened, Empty }
	private State state;
	/// <summary>
	/// Holds the running counter coroutine, so a new tap can stop it before starting a fresh one.
	/// </summary>
	private System.Collections.IEnumerator increase_coins_coroutine;
	/// <summary>
	/// Set when a scene switch is requested, so repeated close calls do not switch twice.
	/// </summary>
	private bool isClosed;
	/// <summary>
	/// Stays false until the gift is emptied and the back button is shown, so early close requests
	/// are ignored.
	/// </summary>
	private bool isClosingEnabled;
	
    /// <summary>
    /// 10 rewarded taps × 25 coins gives 250 coins in total.
    /// </summary>
    private int amountOfTaps = 10;
	private int coinsPerTap = 25;

	/// <summary>
	/// The total the counter climbs to. It is loaded from storage and raised by each reward, even
	/// when no storage exists.
	/// </summary>
	private int coinsData;

	private void Awake(){
		state = State.Closed;
		HideGiftAnimation();
		HideBackButton();
		LoadUICoinsValue();
	}

	private void Start(){
		StartCoroutine(StartGiftScene_Coroutine());
	}

    private void Update(){
        ExitByEscapeButton();
    }

	#region Logic

	private void ExitByEscapeButton(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseGiftScene();
		}
	}

	public void CloseGiftScene() {
        // For any other game mode, or with no GameModeMessage, nothing happens and isClosed stays
        // false.
        if (isClosingEnabled && !isClosed && GameModeMessage.instance != null) { 
            switch (GameModeMessage.instance.currentGameMode) {
                case GameMode.Endless:
                OpenEndlessLevels();
                    break;

                case GameMode.Passable:
                OpenPassableLevels();
                    break;
            }
        }
	}

	private void OpenEndlessLevels() {
		isClosed = true;
        TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);
    }

	private void OpenPassableLevels() {
		isClosed = true;
        TransitionController.Instance.SwitchScene(Scenes.EasyLevelsStore);
    }

	private IEnumerator StartGiftScene_Coroutine(){
		ShowGiftAnimation();
		yield return null;
	}

	private IEnumerator ShowButtons_Coroutine(){
		yield return new WaitForSeconds(0.3f);
		ShowBackButton();
		isClosingEnabled = true;
		yield return null;
	}

	private IEnumerator IncreaseUICoins_Coroutine() {
		// One coin per step. WaitForSeconds resumes on a frame, so at 60 fps a 25-coin reward
		// takes about 25 frames, about 0.42 s.
		while (uiCoinValue < coinsData) {
			uiCoinValue++;
			UpdateUICoinsValue();
			yield return new WaitForSeconds(0.01f);
		}
		yield return null;
	}

	#endregion

	#region Events

	public void Tap(){
		switch (state) {
			case State.Closed:
				OnTapClosed();
			break;

			case State.Opened:
				OnTapOpened();
			break;

			case State.Empty:
				OnTapEmpty();
			break;
		}
    }

    private void OnGiftTaken()
    {
        StartCoroutine(ShowButtons_Coroutine());
    }

    /// <summary>
    /// The opening tap gives no coins; only taps in the Opened state reward.
    /// </summary>
    private void OnTapClosed(){
		gift.Open();
		state = State.Opened;
		ShowCoinsUIText();
		cameraAnimator.Animate();
	}

	private void OnTapOpened(){
		gift.JumpWithCoin();
		RewardCoinsToPlayerData();
		StartIncreasingCoinsUI();
		// SpendCoin runs after the reward, so the tenth tap still pays out before the state turns
		// Empty.
		SpendCoin();
	}

    private void OnTapEmpty(){
		gift.JumpEmpty();
	}
	
    private void RewardCoinsToPlayerData() {
		coinsData += coinsPerTap;
        if (CoinsStorage.instance != null){
		    CoinsStorage.instance.AddCoins(coinsPerTap);
            CoinsStorage.instance.Save();
        }
    }

	private void ShowBackButton(){
		backButtonAnimation.SetActive(true);
	}

	private void HideBackButton(){
		backButtonAnimation.SetActive(false);
	}

	private void SpendCoin() {
		amountOfTaps--;
		// Starting from 10, the tenth rewarded tap brings this to 0, which shows the buttons and
		// empties the gift.
		if (amountOfTaps <= 0){
            OnGiftTaken();
			StateEmpty();
		}
	}

	private void StateEmpty(){
		state = State.Empty;
		gift.HideInsideCoins();
	}

	private void HideGiftAnimation(){
		gift.gameObject.SetActive(false);
	}

    private void HideCoinsUIText() {
        coinsAnimation.SetActive(false);
    }

    private void ShowCoinsUIText() {
        coinsAnimation.SetActive(true);
    }

    private void ShowGiftAnimation(){
		gift.gameObject.SetActive(true);
	}

	private void LoadUICoinsValue() {
        if (CoinsStorage.instance != null){
            coinsData = CoinsStorage.instance.GetCoins();
        }
		// Without storage, coinsData stays 0 and the counter starts at 0.
		uiCoinValue = coinsData;
        coinsTextMesh.text = uiCoinValue.ToString();
	}

    private void UpdateUICoinsValue() {
        coinsTextMesh.text = uiCoinValue.ToString();
    }

	private void StartIncreasingCoinsUI(){
		// The new coroutine continues from the current uiCoinValue, so restarting never moves the
		// number backwards.
		if (increase_coins_coroutine != null) {
            StopCoroutine(increase_coins_coroutine);
        }
        increase_coins_coroutine = IncreaseUICoins_Coroutine();
        StartCoroutine(increase_coins_coroutine);
	}

	#endregion
}
