/*
 * Runs the intro as two scenes in sequence and then moves to the game mode scene. Awake compares
 * the application identifier with a stored one. Start increments the launch count in the player
 * statistics and starts scene A with a finish callback that destroys A and starts B. A mouse
 * click, Escape, or B finishing each call OnTouch, and isTouched stops input and B's finish from
 * calling it again.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    public IntroScene sceneA;
    public IntroScene sceneB;
    public GameObject screenInputManager;
    bool isTouched;
    /// <summary>
    /// Set when the identifiers differ. LoadNextScene then returns early, so the intro does not
    /// move to the next scene.
    /// </summary>
    bool _isPirateCopy;

    string packageIdentifier = "com.CylaLin.FlippyHills";



    void Awake()
    {
        IOSTargetFramerate();
        CheckLicense();
    }

    void CheckLicense ()
    {
        string currentIdentifier = Application.identifier;

        if (currentIdentifier == packageIdentifier)
        {
            // Continue as usual. All good.
            Debug.Log("legal");
        }
        else
        {
            _isPirateCopy = true;
        }
    }

    void Start()
    {
        ProcessPlayerStatistics();
        StartSceneA();
        AudioController.instance.PlayIntroMusic();
    }

	void IOSTargetFramerate ()
	{
	}
	
    void ProcessPlayerStatistics ()
    {
        // With no saved statistics, a new record is saved instead, so the first launch writes a
        // record without incrementing.
        StatisticsSerializableData statistics = PlayerStatistics.GetData();

        if (statistics != null)
        {
            IncreaseAmountOfLaunches(statistics);
            SaveStatistics(statistics);
        }
        else
        {
            CreatePlayerStatistics();
        }
    }

    void IncreaseAmountOfLaunches (StatisticsSerializableData _statistics)
    {
        // Reads the count, adds one and writes it back: 4 stored launches become 5, which
        // SaveStatistics then persists.
        _statistics.SetAmountOfLaunches(_statistics.GetAmountOfLaunches() + 1);
    }

    void SaveStatistics (StatisticsSerializableData _statistics)
    {
        PlayerStatistics.Save(_statistics);
    }

    void CreatePlayerStatistics ()
    {
        StatisticsSerializableData statistics = new StatisticsSerializableData();
        PlayerStatistics.Save(statistics);
    }

    void Update()
    {
        CancelIntroByUser();
    }

    void CancelIntroByUser()
    {
        if (!isTouched)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnTouch();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnTouch();
            }
        }
    }



    public void StartSceneA()
    {
        sceneA.Initialize();
        // The callback is assigned after Initialize but before Play, so the scene's finish
        // notification reaches OnSceneAFinished.
        sceneA.OnFinished = new IntroCallback(OnSceneAFinished);
        sceneA.Play();
    }

    public void StartSceneB()
    {
        sceneB.Initialize();
        sceneB.OnFinished = new IntroCallback(OnSceneBFinished);
        sceneB.Play();
    }

    public void OnSceneAFinished()
    {
        sceneA.Destroy();
        StartSceneB();
    }

    public void OnSceneBFinished()
    {
        Debug.Log("Finished.");
        // A skip during scene B has already requested the next scene, so the natural finish does
        // nothing in that case.
        if (!isTouched)
        {
            OnTouch();
        }
    }

    /// <summary>
    /// Reached once, from a skip or when sceneB finishes, whichever comes first. Without a
    /// TransitionController nothing happens, and the music keeps playing.
    /// </summary>
    void LoadNextScene()
    {
        if (_isPirateCopy)
        {
            return;
        }

        if (TransitionController.Instance != null)
        {
            AudioController.instance.StopIntroMusic();
            AudioController.instance.PlayIntroRecordScratch();
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
    }

    public void OnTouch()
    {
        // Setting the flag first stops Update from calling OnTouch again on later frames while the
        // transition runs.
        DisableControl();
        LoadNextScene();
    }

    void DisableControl()
    {
        isTouched = true;
    }
}
