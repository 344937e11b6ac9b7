/*
 * Drives scene changes by playing a transition overlay first. SwitchScene stores the target scene,
 * disables input on the scene controller found by name in Awake, maps the scene to a Transition
 * value and instantiates the matching prefab. The spawned transition later calls
 * OnTransitionFinished through the static Instance, which saves and destroys the current scene
 * through the controller's optional interfaces, forces a garbage collection and loads the stored
 * scene, so SwitchScene must come first or Scenes.None is loaded.
 */
using UnityEngine;
using System;

public class TransitionController : MonoBehaviour {


    // THIS CLASS SHOW TRANSITIONS BETWEEN SCENES

    public static TransitionController Instance;

    /// <summary>
    /// Replaced in Awake by the object named "Scene Controller", so an Inspector value is not kept;
    /// its components are queried for the disable, save and destroy interfaces.
    /// </summary>
    [Header("Current scene controller")]
    public GameObject _sceneController; // Controls current scene

    /// <summary>
    /// Each prefab is spawned only when its Transition is chosen, so an unassigned one fails only
    /// at that moment, not at startup.
    /// </summary>
    [Header("Transition prefabs")]
    public GameObject prefabOfLogoInTransition;
    public GameObject prefabOfSlideTransition;
    public GameObject prefabOfRombTransition;
    public GameObject prefabOfFadeTransition;
    public GameObject prefabOfCharactersStoreTransition;
    public GameObject prefabOfEasyStoreTransition;
    public GameObject prefabOfHardcoreStoreTransition;
    public GameObject prefabOfCoinsStoreTransition;
    public GameObject prefabOfEndlessDebriefTransition;
    public GameObject prefabOfPassableDebriefTransition;
    public GameObject prefabOfGiftTransition;
    public GameObject prefabOfGameModeTransition;
    public GameObject prefabOfTutorialTransition;
    public GameObject prefabOfCanvasLogoTransition;
    public GameObject prefabOfGambleTransition;
    public GameObject prefabOfCalmPhoneTransition;

    /// <summary>
    /// Written by SwitchScene and read by OnTransitionFinished; a second SwitchScene before the
    /// first finishes overwrites it, so the last request is the one loaded.
    /// </summary>
    private Scenes _next_scene = Scenes.None;           // Next scene for assignment

	// ----------------------------------------------------

    private void Awake() {

        // Set before the lookup below, so Instance exists even if that lookup throws; with several
        // controllers the last one to wake wins.
        Instance = this;
        GetSceneControllerByName();
    }

    private void GetSceneControllerByName() {

        // Get scene controller

        _sceneController = GameObject.Find("Scene Controller");
        if (_sceneController == null) {
            throw new NotImplementedException("Object Scene Controller not found");
        }
    }

    /// <summary>
    /// The scene is stored before the prefab spawns because the prefab's completion callback reads
    /// it.
    /// </summary>
    public void SwitchScene(Scenes next_scene) {

        // Starts switching transition

        AssignNextScene(next_scene);
        DisableSceneControl();

        ShowProperTransition(next_scene);
    }

    private void AssignNextScene(Scenes next_scene) {

        // Assignment

        _next_scene = next_scene;
    }

    private void DisableSceneControl() {

        // Disable controll for current scene

        ISceneControllerDisableable disabler = _sceneController.GetComponent<ISceneControllerDisableable>();
        // A controller without the interface is left running during the transition.
        if (disabler != null) {
            disabler.DisableSceneControl();
        }
    }

    private void ShowProperTransition(Scenes next_scene) {

        // Show the transition corresponds the next scene
        Transition _transition = GetSceneProperTransition(next_scene);
        ShowTransition(_transition);
    }

    /// <summary>
    /// Scenes can borrow transitions: Scenes.GameMode returns Transition.Fade, so it plays the fade
    /// prefab, and any unlisted scene, including None, returns Transition.None.
    /// </summary>
    private Transition GetSceneProperTransition(Scenes scene) {

        // Returns proper transition according to scene
        switch (scene) {
            // Logo is rendered by the canvas logo prefab in ShowTransition, not by the
            // camera-parented TransitionLogo.
            case Scenes.Gameplay: return Transition.Logo;
            case Scenes.CharactersStore: return Transition.CharactersStore;
            case Scenes.EasyLevelsStore: return Transition.EasyLevelsStore;
            case Scenes.HardcoreLevelsStore: return Transition.HardcoreLevelsStore;
            case Scenes.ArcadeLevelsStore: return Transition.ArcadeLevelsStore;
            case Scenes.CoinsStore: return Transition.CoinsStore;
            case Scenes.EndlessDebriefFullscreen: return Transition.EndlessDebrief;
            case Scenes.PassableDebriefFullscreen: return Transition.PassableDebrief;
            case Scenes.Gift: return Transition.Gift;
            case Scenes.Gamble: return Transition.Gamble;
            case Scenes.GameMode: return Transition.Fade;
            case Scenes.Tutorial: return Transition.Tutorial;
            case Scenes.CalmPhoneTutor: return Transition.CalmPhoneTutor;
        }
        // Transition.None matches no case in ShowTransition, so nothing is spawned and no prefab
        // triggers OnTransitionFinished.
        return Transition.None;
    }

    private void ShowTransition(Transition _transition) {

        // Shows particular transition
        switch (_transition) {
            case Transition.Logo: TransitionLogoCanvasIn(); break;
            case Transition.Slide: TransitionSlide(); break;
            case Transition.Romb: TransitionRomb(); break;
            case Transition.Fade: TransitionFade(); break;
            case Transition.CharactersStore: TransitionCharactersStore(); break;
            case Transition.EasyLevelsStore: TransitionEasyLevelsStore(); break;
            case Transition.HardcoreLevelsStore: TransitionHardcoreLevelsStore(); break;
            case Transition.CoinsStore: TransitionCoinsStore(); break;
            case Transition.EndlessDebrief: TransitionEndlessDebrief(); break;
            case Transition.PassableDebrief: TransitionPassableDebrief(); break;
            case Transition.Gift: TransitionGift(); break;
            case Transition.ArcadeLevelsStore: TransitionAdventureLevelsStore(); break;
            case Transition.GameMode: TransitionGameMode(); break;
            case Transition.Tutorial: TransitionTutorial(); break;
            case Transition.Gamble: TransitionGamble(); break;
            case Transition.CalmPhoneTutor: TransitionCalmPhoneTutorial(); break;
        }
    }

    private void TransitionGamble()
    {
        // Unparented at the world origin with identity rotation, like the store and debrief
        // prefabs.
        Instantiate(prefabOfGambleTransition, Vector3.zero, Quaternion.identity); // Create transition
    }

    private void TransitionCalmPhoneTutorial()
    {
        Instantiate(prefabOfCalmPhoneTransition, Vector3.zero, Quaternion.identity); // Create transition
    }

    private void TransitionLogo() {

        // TRANSITION LOGO

        var transition = Instantiate(prefabOfLogoInTransition, Camera.main.transform);   // Create transition
        // Instantiate with a parent keeps the prefab's local transform, so zeroing angles and
        // position here centers the overlay on the main camera wherever it is; with no main camera
        // Camera.main is null and this throws.
        transition.transform.localEulerAngles = Vector3.zero;       // Assign ...
        transition.transform.localPosition = Vector3.zero;
        AudioController.instance.PlayGameplayReplayWhoosh();
    }

    private void TransitionLogoCanvasIn()
    {
        // The prefab must carry a CanvasLogoTransition, or GetComponent returns null and FadeIn
        // throws.
        var transition = Instantiate(prefabOfCanvasLogoTransition, Vector3.zero, Quaternion.identity); // Create transition
        CanvasLogoTransition script = transition.GetComponent<CanvasLogoTransition>();
        script.FadeIn(true);
        // The whoosh is skipped when no AudioController exists, so this path also works in scenes
        // without one.
        if(AudioController.instance != null)
        {
            AudioController.instance.PlayGameplayReplayWhoosh();
        }
    }

    private void TransitionSlide()        {

        // TRANSITION SLIDE

        var transition = Instantiate(prefabOfSlideTransition, Camera.main.transform);   // Create transition
        transition.transform.localEulerAngles = Vector3.zero;       // Assign ...
        transition.transform.localPosition = Vector3.zero;

    }

    private void TransitionRomb()         {     

        // TRANSITION ROMB

        var transition = Instantiate(prefabOfRombTransition, Camera.main.transform);     // Create transition
        transition.transform.localEulerAngles = Vector3.zero;       // Assign ...
        transition.transform.localPosition = Vector3.zero;

    }

     private void TransitionFade()         {         

        // TRANSITION FADE

        Instantiate(prefabOfFadeTransition, Vector3.zero, Quaternion.identity);     // Create transition

    }

    private void TransitionCharactersStore()
    {

        // CHARACTERS STORE TRANSITION

        Instantiate(prefabOfCharactersStoreTransition, Vector3.zero, Quaternion.identity); // Create transition
    }

    private void TransitionEasyLevelsStore()
    {
        // EASY LEVELS STORE TRANSITION

        Instantiate(prefabOfEasyStoreTransition, Vector3.zero, Quaternion.identity);       // Create transition

    }

    private void TransitionHardcoreLevelsStore()
    {

        // HARDCORE LEVELS STORE TRANSITION

        Instantiate(prefabOfHardcoreStoreTransition, Vector3.zero, Quaternion.identity); // Create transition
    }

    private void TransitionCoinsStore()
    {

        // COINS STORE TRANSITION

        Instantiate(prefabOfCoinsStoreTransition, Vector3.zero, Quaternion.identity); // Create transition

    }

    /// <summary>
    /// Unlike the canvas logo path, the sound call here is unguarded and needs
    /// AudioController.instance to exist.
    /// </summary>
    private void TransitionEndlessDebrief() {

        // ENDLESS RUN DEBRIEF TRANSITION

        AudioController.instance.PlayUITransitionWhoosh();
        Instantiate(prefabOfEndlessDebriefTransition, Vector3.zero, Quaternion.identity); // Create transition
    }

    private void TransitionPassableDebrief() {

        // PASSABLE RUN DEBRIEF TRANSITION

        AudioController.instance.PlayUITransitionWhoosh();
        Instantiate(prefabOfPassableDebriefTransition, Vector3.zero, Quaternion.identity); // Create transition
    }
                    
    private void TransitionGift()                      {

        // GIFT TRANSITION

        Instantiate(prefabOfGiftTransition, Vector3.zero, Quaternion.identity); // Create transition

    }

    private void TransitionAdventureLevelsStore() {

        // ADVENTURE LEVELS STORE TRANFORMATON

        var transition = Instantiate(prefabOfEasyStoreTransition, Camera.main.transform);       // Create transition
        transition.transform.localEulerAngles = Vector3.zero;       // Assign ...
        transition.transform.localPosition = Vector3.zero;

    }


    private void TransitionTutorial() {

        // TUTORIAL TRANSITION

        Instantiate(prefabOfTutorialTransition, Vector3.zero, Quaternion.identity);       // Create transition

    }

    private void TransitionGameMode()
    {
        // Game mode TRANSITION
        Instantiate(prefabOfGameModeTransition, Vector3.zero, Quaternion.identity);       // Create transition
    }

    /// <summary>
    /// Falls back to a search by name when Camera.main is null, which happens when no enabled
    /// camera is tagged MainCamera; if neither is found, reading transform throws.
    /// </summary>
    private Transform GetCameraTransform() {

        Transform _transform;
        if (Camera.main != null) {
            _transform = Camera.main.gameObject.transform;
        } else {
            _transform = GameObject.Find("Main Camera").transform;
        }
        return _transform;
    }

    /// <summary>
    /// Save runs before destroy so the controller still holds its data, collection follows
    /// destruction so released objects can be reclaimed, and the load comes last.
    /// </summary>
    public void OnTransitionFinished() {

        // On transition finished
        // Save current scene data
        SaveSceneData();

        // Destroy current scene
        DestroySceneObjects();

        // Clear memmory
        CleanupMemory();

        // Load new scene
        LoadNextAssignedScene();
    }

    private void SaveSceneData() {

        // SAVING CURRENT SCENE DATA

        ISceneControllerSaveable saver = _sceneController.GetComponent<ISceneControllerSaveable>();
        // Controllers without the save or destroy interface are skipped silently at these steps.
        if (saver != null) {
            saver.SaveSceneData();
        }
    }

    private void DestroySceneObjects() {

        ISceneControllerDestroyable destroyer = _sceneController.GetComponent<ISceneControllerDestroyable>();
        if (destroyer != null) {
            destroyer.DestroyScene();
        }
    }

    private void CleanupMemory() {
        // Forces a full blocking collection on the calling frame, while the transition overlay is
        // still shown.
        System.GC.Collect();
    }

    /// <summary>
    /// If SwitchScene was never called this passes Scenes.None to SceneLoader.
    /// </summary>
    private void LoadNextAssignedScene() {

        // Loading assigned scene
        SceneLoader.LoadScene(_next_scene);
    }  
}
