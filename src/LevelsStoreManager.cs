/*
 * Runs a levels store scene through a static instance. On start it plays the transition whoosh,
 * starts the dynamic music if it is not already playing, shows the coin count, reports the screen
 * to analytics and stops Everyplay recording. From here the player can go to the coins store, back
 * to the game mode scene, or open a settings ribbon while store input is turned off.
 */
using UnityEngine;
using System.Collections;
using CylaLin;

public class LevelsStoreManager : MonoBehaviour {

	public static LevelsStoreManager instance;

	public CylaLin.LevelsType typeOfLevels;

	public GameObject settingsRibbonPrefab;

	public ScreenInputManager screenInputManager;
	public Button3DManager buttonsManager;	

	public TextMesh coinsLabel;
	public AlignObjectWithTextMesh coinsLabelAlignComponent;
	
	public GameObject coinsParentObject;
	
	private void Awake(){	
		Singleton();
	}//end Awake

	/// <summary>
	/// The first instance wins. A later one destroys its whole GameObject at once, which takes any
	/// other components on that object with it.
	/// </summary>
	private void Singleton(){
		if( instance == null ){
			instance = this;
		}else{
			DestroyImmediate( this.gameObject );
		}
	}//end Singleton

	private void Start(){
		PlayTransitionSound();
		PlayMusic();

		UpdateCoinsLabel();
		
		SendAnalytics();

		EveryplayStopRecording();
	}//end Start

	private void EveryplayStopRecording(){
		EveryplayManager.EveryplayStopRecording();
	}//end EveryplayStopRecording

	private void PlayTransitionSound(){
		if( AudioController.instance != null ){
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}//end PlayTransitionSound
	
	private void PlayMusic(){
		if( AudioController.instance != null ){
			if( ! AudioController.instance.IsDynamicMusicPlaying() ){
				AudioController.instance.PlayDynamicMusic();
			}
		}
	}//end PlayMusic
	
	/// <summary>
	/// Align runs after the text is set so that it works from the new text.
	/// </summary>
	public void UpdateCoinsLabel(){
		coinsLabel.text = CoinsStorage.instance.GetCoins().ToString();
		coinsLabelAlignComponent.Align();
	}//end UpdateCoinsLabel
	
	private void SendAnalytics(){
		AnalyticsManager.SendAnalyticsNavigation( "Levels store " + typeOfLevels.ToString() );
	}//end SendAnalytics
	
	//when button in label cliked to open coins store
	//------------------------------------------------------------------------
	public void OnCoinsButton(){
		PlayButtonSound();
		GoToCoinsStore();
	}//end OnCoinsButton
	
	private void StopStoreMusic(){
		AudioController.instance.StopDynamicMusic();
	}//end StopStoreMusic
	
	private void PlayButtonSound(){
		AudioController.instance.PlayUIButtonClick();
	}//end PlayButtonSound
	
	/// <summary>
	/// Music stops and the entry message is created before the scene switch is requested. The
	/// whoosh is then played on top of the transition.
	/// </summary>
	private void GoToCoinsStore(){
		StopStoreMusic();
		GenerateCoinsStoreEntryMessage();
		TransitionController.Instance.SwitchScene( Scenes.CoinsStore );
		AudioController.instance.PlayUITransitionWhoosh();
	}//end GoToCoinsStore
	//------------------------------------------------------------------------
	
	//method for not enought coins situation
	//-------------------------------------------------------------------------------
	public void OnNotEnoughtCoins(){		
		PlayNotEnoughtCoinsSound();
		StartCoroutine( Coroutine_NotEnoughtCoins() );
	}//end OnNotEnoughtCoins
	
	private void PlayNotEnoughtCoinsSound(){
		if( AudioController.instance != null ){
			AudioController.instance.PlayNotEnoughtCoins();
		}
	}//end PlayNotEnoughtCoinsSound
	
	private IEnumerator Coroutine_NotEnoughtCoins(){
		
		// Six toggles 0.1 s apart make about 0.6 s of blinking. Starting visible, the object goes
		// hidden, shown, hidden, shown, hidden, shown.
		int _times = 6;
		for ( int i = 0; i < _times; i++ ) {
			coinsParentObject.SetActive( ! coinsParentObject.activeInHierarchy );
			yield return new WaitForSeconds( 0.1f );
		}
		// Forced back on so the coins never stay hidden, whatever state the toggles left them in.
		coinsParentObject.SetActive( true );
		
		GoToCoinsStore();
		
		yield return null;
	}//end Coroutine_NotEnoughtCoins
	//-------------------------------------------------------------------------------
	
	private void GenerateCoinsStoreEntryMessage(){
		
		// Any other levels type creates no entry message.
		switch( typeOfLevels ){
			
		case CylaLin.LevelsType.Arcade: CoinsStoreMessage.CreateMessage( CoinsStoreEntry.ArcadeLevelsStore ); break;
		case CylaLin.LevelsType.Hardcore: CoinsStoreMessage.CreateMessage( CoinsStoreEntry.HardcoreLevelsStore ); break;
		case CylaLin.LevelsType.Chicken: CoinsStoreMessage.CreateMessage( CoinsStoreEntry.PassableLevelsStore ); break;
			
		}
		
	}//end GenerateCoinsStoreEntryMessage()
	
//---on exit by escape button-------------
	void Update(){
		BackOnEscapeButton();
	}//end Update
	
	/// <summary>
	/// Escape leaves only while no settings ribbon exists, so pressing it while the ribbon is open
	/// does not switch scenes.
	/// </summary>
	private void BackOnEscapeButton(){
		if( Input.GetKeyDown( KeyCode.Escape ) ){
			if (SettingsRibbon.instance == null) {
				OnGameModeButton();
			}
		}
	}//end BackOnEscapeButton
	
	public void OnSettingsButton(){		
		PlayTransitionSound();
		PlayButtonSound();
		ShowSettingsRibbon();
	}//end OnSettingsButton
	
	public void OnGameModeButton(){
		PlayButtonSound();
		OpenMainMenu();
	}//end OnGameModeButton

	private void OpenMainMenu(){
		
		if( TransitionController.Instance != null ){
			TransitionController.Instance.SwitchScene( Scenes.GameMode );
		}
		
	}//end OpenMainMenu

//----manipulations with settings ribbon------
	private void ShowSettingsRibbon(){
		
		// Store input is switched off before the ribbon appears. It comes back only through the
		// ribbon's onDestroy callback, so a prefab without an IDestroyingDelegate leaves input
		// switched off.
		ControlDisable();

		GameObject _game_object = Instantiate( settingsRibbonPrefab, Vector3.zero, Quaternion.identity );
		IDestroyingDelegate _destroyingDelegate = _game_object.GetComponent<IDestroyingDelegate>();

		if( _destroyingDelegate != null ){
			_destroyingDelegate.onDestroy = new Callback( ControlEnable );
		}	
		
	}//end ShowSettingsRibbon

	private void ControlEnable(){
		Debug.Log( "Enabling control" );
		screenInputManager.gameObject.SetActive( true );
		buttonsManager.gameObject.SetActive( true );
		// PlayMusic restarts the music only if it is not already playing, so closing the ribbon
		// does not restart a track that is running.
		PlayMusic();
	}//end ControlEnable

	private void ControlDisable(){
		Debug.Log( "Disabling control" );
		screenInputManager.gameObject.SetActive( false );
		buttonsManager.gameObject.SetActive( false );
	}//end ControlDisable
	
}//end LevelsStoreManager
