/*
 * Runs the game-mode menu scene. Awake hides every menu object and turns on an opaque fader. Start
 * fades it out, picks a scenario from saved player statistics, clears leftover cross-scene
 * objects, reveals the matching buttons in timed steps and reads whether today's present is still
 * due. The adventure and endless buttons record the chosen mode in a GameModeMessage. They then
 * open either the present scene, once per calendar day, or that mode's level store.
 */
using System;
using UnityEngine;
using System.Collections;


public class GameModeManager : MonoBehaviour {
	
	
	public GameModeScenario scenario;
	
	public SpriteRenderer faderSpriteRenderer;
	public GameObject googlePlayGamesButton;
	
	[Header("Objects")]
	public GameObject adventureButtonObject, endlessLockedButton, endlessButton, titleObject, offerObject;

	[Header("Unlocking Scenario Objects")]
	public GameObject unlockingScenarioObjects;
	public GameModeUnlockingScenario unlockingScenarioComponent;
	
	/// <summary>
	/// Set once in Start by ReadEverydayPresentDay and read by both mode buttons.
	/// </summary>
	private bool isTimeForEverydayPresent = false;
	
	/// <summary>
	/// Holds the calendar day of the last everyday present; joined to persistentDataPath.
	/// </summary>
	static string everydayPresentFilename = "/everyday_present";

	
	void Log(string _description){
		
		Debug.Log("GameModeManager: " + _description );
	}
	
	
	/// <summary>
	/// Hiding here, before the first frame, keeps menu objects from showing until StartScenario
	/// reveals them.
	/// </summary>
	void Awake () {
		
		Log("Awake");
		
		HideAllObjects();
		ShowTransitionFader();
	}
	
	
	void HideAllObjects(){

		adventureButtonObject.SetActive(false);
		endlessLockedButton.SetActive(false);
		titleObject.SetActive(false);
		offerObject.SetActive(false);
		endlessButton.SetActive(false);
		
		unlockingScenarioObjects.SetActive(false);
		
		googlePlayGamesButton.SetActive(false);
	}	
	
	void ShowTransitionFader(){
		
		faderSpriteRenderer.gameObject.SetActive(true);	
	}
	
	void Start () {
	
		PlayMusic();
		
		FadeOutTransition();
		
		ChooseGameModeScenario();
		DeleteExistingGameModeMessages();
		DeleteExistingSummaryMessages();
		DeleteExistingBookmarks();
		
		StartScenario();
		
		ReadEverydayPresentDay();
		
		SendAnalytics();
		EveryplayStopRecording();
		
		ShowGooglePlayGamesButton();
		
		CollectGarbage();
	}
	
	/// <summary>
	/// Runs at the end of Start, after the previous scene's leftovers are destroyed, so their
	/// memory and unused assets can be freed.
	/// </summary>
	void CollectGarbage(){
		
		Debug.Log("Collecting garbage");
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}	
	
	
	void SendAnalytics(){

		AnalyticsManager.SendAnalyticsNavigation("GameMode");
	}		
	
	void EveryplayStopRecording(){
		
		if ( Everyplay.IsRecordingSupported() ){
			
			EveryplayManager.EveryplayStopRecording();			
		}
	}
	
	/// <summary>
	/// The button appears only when the services manager exists and reports no connection; pressing
	/// it calls Connect.
	/// </summary>
	void ShowGooglePlayGamesButton(){
		
		if ( ServicesManager.instance != null ){
			
			Log("ServicesManager.instance != null");
			
			if ( ! ServicesManager.instance.IsConnected() ){
				
				Log ("!ServicesManager.instance.IsConnected()");
				
				googlePlayGamesButton.SetActive(true);
			}
		}
	}

	
	void DeleteExistingBookmarks(){
		
		if ( PassableStoreBookmark.instance != null ){
			
			Destroy(PassableStoreBookmark.instance.gameObject);
		}
		
		
		if ( ArcadeStoreBookmark.instance != null ){
			
			Destroy(ArcadeStoreBookmark.instance.gameObject);
		}		
	}
	
	
	/// <summary>
	/// Music starts only when it is not already playing, so it carries on across returns to this
	/// menu.
	/// </summary>
	void PlayMusic () {
	
		if ( AudioController.instance != null ){
			
			if (! AudioController.instance.IsDynamicMusicPlaying() ) {
				
				AudioController.instance.PlayDynamicMusic();
			}
		}
	}

	
	void FadeOutTransition(){

		StartCoroutine( Coroutine_FadeOutTransition() );
	}
	
	
	/// <summary>
	/// Alpha drops by 5 per second, so a fully opaque fader clears in about 0.2 s. The loop stops
	/// once alpha is at or below zero.
	/// </summary>
	IEnumerator Coroutine_FadeOutTransition(){
		
		Color _color = faderSpriteRenderer.color;
		
		float speed = 5f;
	
		while ( _color.a > 0 ){
			
			_color.a -= speed * Time.deltaTime;
			
			faderSpriteRenderer.color = _color;
			
			yield return null;
		}
		
		yield return null;		
	}
	
	
	/// <summary>
	/// A null statistics record leaves scenario at its inspector value and saves nothing.
	/// </summary>
	void ChooseGameModeScenario(){
		
		StatisticsSerializableData _statistics = PlayerStatistics.GetData();
		
		if ( _statistics != null ){
			
			SelectScenario( _statistics );
			SaveStatistics( _statistics );
			
		} else {
			
			Debug.LogError("Statistics not found");
		}
	}
	
	
	/// <summary>
	/// If arcade is already unlocked, both modes are shown. Reaching the level count for the first
	/// time runs the unlocking scenario and sets the unlocked flag. ChooseGameModeScenario then
	/// saves that flag, so the next visit shows both modes.
	/// </summary>
	void SelectScenario(StatisticsSerializableData _statistics){
		
		if ( _statistics.IsArcadeModeUnlocked() ){
			
			scenario = GameModeScenario.Both;
			
		} else if( _statistics.IsFinishedLevelsEnoughtForArcadeMode() ) {
			
			scenario = GameModeScenario.UnlockingEndless;
			_statistics.IsArcadeModeUnlocked(true);
			
		
		} else {
			
			scenario = GameModeScenario.Passable;
		}
	}
	
	
	void SaveStatistics(StatisticsSerializableData _statistics){
		
		PlayerStatistics.Save( _statistics );	
	}
	
	
	/// <summary>
	/// DestroyImmediate removes the object at once. Unity's overloaded null check then treats the
	/// static instance as null, so the next GameModeMessage.Create can register a new one.
	/// </summary>
	void DeleteExistingGameModeMessages(){
		
		if ( GameModeMessage.instance != null ){
			
			DestroyImmediate( GameModeMessage.instance.gameObject );
		}		
	}
	
	
	void StartScenario () {
	
		switch (scenario){
				
			case GameModeScenario.Passable:
				ShowOnlyPassableMode();
				break;
			
			case GameModeScenario.Both:
				ShowBothModes();
				break;
			
			case GameModeScenario.UnlockingEndless:
				ShowUnlockingEndless();
				break;			
		}
	}
	
	
	void DeleteExistingSummaryMessages(){

		if ( LevelSummaryMessage.instance != null ){
			
			Debug.Log("Delete Existing SummaryMessage");
			LevelSummaryMessage.instance.DeleteInstance();
			
		}
		
		if ( LevelSummaryMessage.instance != null ){
			
			Debug.Log("Delete Existing SummaryMessage");
			LevelSummaryMessage.instance.DeleteInstance();
		}
	}
			

	
	void ShowOnlyPassableMode () {
	
		StartCoroutine( Coroutine_ShowOnlyPassableMode() );
		
	}
	
	
	IEnumerator Coroutine_ShowOnlyPassableMode () {
		
		offerObject.SetActive(true);
		titleObject.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		
		adventureButtonObject.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		endlessLockedButton.SetActive(true);
		
		yield return null;
	}
	
	
	void ShowBothModes(){
		
		StartCoroutine( Coroutine_ShowBothModes() );
	}
	
	
	IEnumerator Coroutine_ShowBothModes(){
		
		offerObject.SetActive(true);
		titleObject.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		endlessButton.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		adventureButtonObject.SetActive(true);
		
		yield return null;		
	}
	
	
	void ShowUnlockingEndless(){
		
		StartCoroutine( Coroutine_ShowUnlockingEndless() );
	}
	
	
	/// <summary>
	/// Shows the unlocking objects and hands control to GameModeUnlockingScenario; nothing here
	/// reveals the regular buttons.
	/// </summary>
	IEnumerator Coroutine_ShowUnlockingEndless(){
		
		ShowFakeObjects();
		
		yield return null;
	}
	
	
	void ShowFakeObjects(){
		
		unlockingScenarioObjects.SetActive(true);
		unlockingScenarioComponent.StartUnlockingScenario();
	}
	
	
	void Update () {
		
		ExitByEscapeButton();
	}
	
	
	/// <summary>
	/// Escape, which is also Android's back key, quits the application.
	/// </summary>
	void ExitByEscapeButton(){
		
		if( Input.GetKeyDown(KeyCode.Escape) ){
			
			Application.Quit();
		}
	}	

			
		
	/// <summary>
	/// GameModeMessage survives scene loads, so the mode chosen here reaches whichever scene opens
	/// next.
	/// </summary>
	public void OnAdventureButton(){
		
		PlayButtonSound();
		
		GeneratePassableGameModeMessage();
		
		if ( IsTimeForEverydayPresent() ){
			
			OpenEverydayPresentScene();
			
		}else {
			TransitionController.Instance.SwitchScene (Scenes.EasyLevelsStore);
		}
	}

	
	public void OnEndlessButton(){
		
		PlayButtonSound();
		
		GenerateEndlessGameModeMessage();
		
		if ( IsTimeForEverydayPresent() ){
			
			OpenEverydayPresentScene();
			
		}else {
			
			TransitionController.Instance.SwitchScene (Scenes.ArcadeLevelsStore);
		}
	}
	
	
	bool IsTimeForEverydayPresent(){
		
		return isTimeForEverydayPresent;
	}
	
	
	void ReadEverydayPresentDay(){
		
		// A missing or unreadable file reads as no day at all, so it is time for the present.
		isTimeForEverydayPresent = CylaLin.Serializer.Deserialize<DateTime>( Application.persistentDataPath + everydayPresentFilename ) != DateTime.Today;
	}
	
	
	/// <summary>
	/// Today's date is written before switching, so a later read on the same day finds the present
	/// already given.
	/// </summary>
	void OpenEverydayPresentScene(){
		
		CylaLin.Serializer.Serialize( DateTime.Today, Application.persistentDataPath + everydayPresentFilename );
		TransitionController.Instance.SwitchScene (Scenes.Gift);
	}
	

	public void OnRushFightButton(){
		
		AppPageViewer.OpenRushFightAppPage();
	}

	
	public void OnFacebookButton(){
		
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
	}
	
	
	public void OnGooglePlayGamesButton(){
		
		ServicesManager.instance.Connect();
	}		
	
	
	void PlayButtonSound(){
		
		if (AudioController.instance != null ){
			AudioController.instance.PlayUIButtonClick();	
		}
	}
	

	void GeneratePassableGameModeMessage(){
		
		GameModeMessage.Create( GameMode.Passable );
	}
	
	void GenerateEndlessGameModeMessage(){
		
		GameModeMessage.Create( GameMode.Endless );
	}	
}
