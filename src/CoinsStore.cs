/*
 * Runs the coins store scene. Awake reads which screen opened the store from CoinsStoreMessage,
 * then destroys the message. The back button, or Escape, uses that entry to pick the return scene.
 * If there is no entry, it falls back to the game mode message, and then to the game mode scene.
 * Two buttons feed a rolling eight-character a/b sequence, and two set sequences add coins or buy
 * no-ads.
 */
using UnityEngine;

public class CoinsStore : MonoBehaviour {

	public static CoinsStore instance;

	public TextMesh coinsLabel;
	public ScreenInputManager screenInputManager;

	public string cheatcode;

	/// <summary>
	/// Stays None if no CoinsStoreMessage existed, which leads to the game mode fallback in
	/// LoadSceneUsingEntryMessage.
	/// </summary>
	CoinsStoreEntry entry = CoinsStoreEntry.None;



	void Awake(){
		Singleton ();
		ProcessEntryMessage ();
		// The message is destroyed after it is read, so a later visit to the store without a new
		// message falls back to None.
		DestroyEntryMessage ();
	}

	void Singleton(){
		if (instance == null)
			instance = this;
		else
			DestroyImmediate (this.gameObject);
	}

	void ProcessEntryMessage(){
		if (CoinsStoreMessage.instance != null) {
			entry = CoinsStoreMessage.instance.entry;
		}
	}

	void DestroyEntryMessage(){
		if (CoinsStoreMessage.instance != null) {
			Destroy(CoinsStoreMessage.instance.gameObject);
		}
	}

	void Start(){
		UpdateCoinsLabelValue ();
		PlayMusic ();
		SendAnalytics ();
	}

	void PlayMusic(){
		if(AudioController.instance!=null){
			AudioController.instance.PlayTutorialMusic();
		}
	}

	public void UpdateCoinsLabelValue(){
		if (CoinsStorage.instance != null) {
			coinsLabel.text = CoinsStorage.instance.GetCoins ().ToString ();
		}
	}

	void SendAnalytics(){
		AnalyticsManager.SendAnalyticsNavigation ("Coins store");
	}

	public void PlaySwipeSound(){
		if (AudioController.instance != null) {
			AudioController.instance.PlayCoinsStoreSwipe();
		}
	}



	public void OnBackButton(){
		// Ignored while a purchase popup is open, so the player cannot leave during a billing
		// flow.
		if (PurchasingProcessPopup.instance == null) {
			StopStoreMusic ();
			PlayButtonSound ();
			LoadSceneUsingEntryMessage ();
		}
	}

	void PlayButtonSound(){
		if(AudioController.instance!=null){
			AudioController.instance.PlayUIButtonClick ();
		}
	}

	void StopStoreMusic(){
		if(AudioController.instance!=null){
			AudioController.instance.StopTutorialMusic();
		}
	}

	void LoadSceneUsingEntryMessage(){
		switch (entry) {
		case CoinsStoreEntry.ArcadeLevelsStore:
			TransitionController.Instance.SwitchScene (Scenes.ArcadeLevelsStore);
			break;
			
		case CoinsStoreEntry.HardcoreLevelsStore:
			TransitionController.Instance.SwitchScene (Scenes.HardcoreLevelsStore);
			break;
			
		case CoinsStoreEntry.PassableLevelsStore:
			TransitionController.Instance.SwitchScene (Scenes.EasyLevelsStore);
			break;
			
		case CoinsStoreEntry.CharactersStore:
			TransitionController.Instance.SwitchScene (Scenes.CharactersStore);
			break;
			
		case CoinsStoreEntry.Gamble:
			TransitionController.Instance.SwitchScene (Scenes.Gamble);
			break;

		default:
			LoadSceneUsingGameModeMessage();
			break;
		}
	}

	/// <summary>
	/// If the game mode message exists but holds any mode other than Endless or Passable, no scene
	/// switch happens.
	/// </summary>
	void LoadSceneUsingGameModeMessage(){
		if (GameModeMessage.instance != null) {
			switch (GameModeMessage.instance.currentGameMode) {
			case GameMode.Endless:
				TransitionController.Instance.SwitchScene (Scenes.ArcadeLevelsStore);
				break;

			case GameMode.Passable:
				TransitionController.Instance.SwitchScene (Scenes.EasyLevelsStore);
				break;
			}
		} else {
			TransitionController.Instance.SwitchScene (Scenes.GameMode);
		}
	}

	public void OnButtonA(){
		AddItemToCheatcode ('a');
	}

	public void OnButtonB(){
		AddItemToCheatcode ('b');
	}

	void AddItemToCheatcode(char _character){
		cheatcode = cheatcode + _character;
		CheckCheatcode ();
	}

	/// <summary>
	/// Keeps only the last eight presses. On a ninth press the oldest character is dropped, so a
	/// match can end on any press.
	/// </summary>
	void CheckCheatcode(){
		if (cheatcode.Length > 8)
			cheatcode = cheatcode.Substring (1); 
		
		if (cheatcode == "aabbabab")
			OnCheatcodeEntered ();

		if (cheatcode == "ababaabb")
			OnAdsCheatEntered ();
	}

	void OnCheatcodeEntered(){
		// Clears the sequence so the same code must be typed again in full.
		cheatcode = string.Empty;

		if (CoinsStorage.instance != null) {
			// Adds 1000 coins and saves at once, since SetCoins alone does not persist.
			CoinsStorage.instance.SetCoins (CoinsStorage.instance.GetCoins () + 1000);
			CoinsStorage.instance.Save();
			UpdateCoinsLabelValue();
			AudioController.instance.PlayRewardCoinsEnd();
		}
	}

	void OnAdsCheatEntered(){
		cheatcode = string.Empty;
		AdsManager.instance.PurchaseNoAds ();
		AudioController.instance.PlayAdvertHardmodeSound ();
	}

	void Update(){
		PauseByEscape ();
	}

	void PauseByEscape(){
		// Escape follows the same route as the back button, including the popup guard.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackButton ();
		}
	}
}
