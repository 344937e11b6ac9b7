/*
 * Builds the gameplay scene by instantiating controller and UI prefabs from serialized references,
 * then removes itself. Awake runs the creators in a fixed order. Most of them always spawn a fresh
 * copy. Gameplay data, audio, quality and the color switcher each first check their static
 * instance and spawn only when it is null, so copies that survive from an earlier scene are
 * reused. The coins, pause and tap-advice prefabs, and the scores prefab in Endless, are parented
 * to the main camera so they follow it. Start, which Unity runs after every Awake in the scene,
 * destroys this object and sends a navigation analytics event for the last level summary, if one
 * exists.
 */
using UnityEngine;

public class GameplayInstantiator : MonoBehaviour
{
    [SerializeField] public GameMode gamemode;
    [SerializeField] public GameObject transitionController;
    [SerializeField] public GameObject standaloneUserControl;
    [SerializeField] public GameObject mobileUserControl;
    [SerializeField] public GameObject procedures;
    [SerializeField] public GameObject handles;
    [SerializeField] public GameObject particles;
    [SerializeField] public GameObject gameplayData;
    [SerializeField] public GameObject sceneController;
    [SerializeField] public GameObject colorSwitcher;
    [SerializeField] public GameObject qualityController;
    [SerializeField] public GameObject coinsUIObject;
    [SerializeField] public GameObject audioController;
    [SerializeField] public GameObject scoresUIObject;
    [SerializeField] public GameObject pauseButtonObject;
    [SerializeField] public GameObject tapAdviceObject;
    [SerializeField] public GameObject HudCanvas;

    /// <summary>
    /// Instantiate runs each new object's Awake at once, so a static instance set there already
    /// exists when a later step in this sequence checks it.
    /// </summary>
    private void Awake()
    {
        InstantiateCoinsStorage();
        InstantiateSceneController();
        InstantiateTransitionController();
        InstantiateUserControl();
        InstantiateProcedures();
        InstantiateHandles();
        InstantiateParticles();
        InstantiateGameplayData();
        InstantiateColorSwitcher();
        InstantiateQualityController();
        InstantiateCoinsUI();
        InstantiatePauseButton();
        InstantiateScoresUI();
        InstantiateAudioController();
        InstantiateTapAdvice();
        InstantiateHudCanvas();
    }

    private void Start()
    {
        // Destroy only takes effect at the end of the frame, so SendAnalytics below still runs on
        // this object.
        DestroyInstantiator();
        SendAnalytics();
    }

    private void SendAnalytics()
    {
        // An event is sent only when a summary message from an earlier level is still alive; a
        // first load sends nothing.
        if(LevelSummaryMessage.instance != null)
        {
            AnalyticsManager.SendAnalyticsNavigation(LevelSummaryMessage.instance.summary.sceneName);
        }
    }

    private void InstantiateTransitionController()
    {
        GameObject go = Instantiate(transitionController, Vector3.zero, Quaternion.identity);
        go.name = "Transition Controller";
    }

    private void InstantiateUserControl()
    {
        Debug.Log("mobile user control");
        GameObject go = Instantiate(mobileUserControl, Vector3.zero, Quaternion.identity);
        go.name = "Mobile User Control";
    }

    private void InstantiateProcedures()
    {
        GameObject go = Instantiate(procedures, Vector3.zero, Quaternion.identity);
        go.name = "Procedures";
    }

    private void InstantiateHandles()
    {
        GameObject go = Instantiate(handles, Vector3.zero, Quaternion.identity);
        go.name = "Handles";

        // Handles receives this scene's game mode before its own Start, where it branches on the
        // mode to start the level and route player events.
        go.GetComponent<Handles>().gamemode = gamemode;
    }

    private void InstantiateParticles()
    {
        GameObject go = Instantiate(particles, Vector3.zero, Quaternion.identity);
        go.name = "Particles";
    }

    private void InstantiateGameplayData()
    {
        // A GameplayData kept from an earlier scene is reused; a new one is spawned only when none
        // exists, so reloading never makes two.
        if (GameplayData.instance == null)
        {
            GameObject go = Instantiate(gameplayData, Vector3.zero, Quaternion.identity);
            go.name = "Gameplay Data";
        }
    }

    private void InstantiateSceneController()
    {
        GameObject go = Instantiate(sceneController, Vector3.zero, Quaternion.identity);
        go.name = "Scene Controller";
    }

    private void InstantiateColorSwitcher()
    {
        // An existing switcher is told to reload through OnLoad instead of gaining a second copy.
        if(ColorSwither.instance != null)
        {
            ColorSwither.instance.OnLoad();
        }
        else
        {
            GameObject go = Instantiate(colorSwitcher, Vector3.zero, Quaternion.identity);
            go.name = "Color Switcher";
        }
        
    }

    private void InstantiateQualityController()
    {
        if (QualityController.instance == null)
        {
            GameObject go = Instantiate(qualityController, Vector3.zero, Quaternion.identity);
            go.name = "Quality Controller";
        }
        else
        {
            // An existing controller is restarted with OnRoundStart rather than replaced.
            QualityController.instance.OnRoundStart();
        }
    }

    private void InstantiateCoinsStorage()
    {
        CoinsStorage.Create();
    }

    private void InstantiateCoinsUI()
    {
        // Camera.main must exist at this point. The prefab is parented to the camera and its local
        // rotation and position are zeroed, so it sits exactly at the camera and moves with it.
        Transform camera = Camera.main.gameObject.transform;
        GameObject co = Instantiate(coinsUIObject, camera);
        co.transform.localEulerAngles = Vector3.zero;
        co.transform.localPosition = Vector3.zero;
    }

    private void InstantiatePauseButton()
    {
        Transform camera = Camera.main.gameObject.transform;
        GameObject co = Instantiate(pauseButtonObject, camera);
        co.transform.localEulerAngles = Vector3.zero;
        co.transform.localPosition = Vector3.zero;
    }

    private void InstantiateScoresUI()
    {
        // The scores UI is spawned only in Endless, the mode in which Handles adds score on each
        // jump.
        if(gamemode == GameMode.Endless)
        {
            Transform camera = Camera.main.gameObject.transform;
            GameObject co = Instantiate(scoresUIObject, camera);
            co.transform.localPosition = Vector3.zero;
            co.transform.localEulerAngles = Vector3.zero;
        }
    }

    private void InstantiateAudioController()
    {
        if (AudioController.instance == null)
        {
            GameObject go = Instantiate(audioController, Vector3.zero, Quaternion.identity);
            go.name = "AudioController";
        }
    }

    private void InstantiateTapAdvice()
    {
        Transform camera = Camera.main.gameObject.transform;
        GameObject co = Instantiate(tapAdviceObject, camera);
        co.transform.localEulerAngles = Vector3.zero;
        co.transform.localPosition = Vector3.zero;
    }

    private void InstantiateHudCanvas()
    {
        GameObject go = Instantiate(HudCanvas, Vector3.zero, Quaternion.identity);
        Canvas canvas = go.GetComponent<Canvas>();
        // The main camera is set as the canvas's world camera, so the canvas renders and takes
        // input through the gameplay camera.
        canvas.worldCamera = Camera.main;
    }

    private void DestroyInstantiator()
    {
        Destroy(gameObject);
    }
}
