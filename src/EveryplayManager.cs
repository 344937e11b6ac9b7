/*
 * Persistent single instance that, on devices where Everyplay is supported, tags each started
 * recording with the current level summary's debrief name. It also offers a static helper that
 * stops a recording in progress.
 */
using UnityEngine;

public class EveryplayManager : MonoBehaviour {
    public static EveryplayManager instance;

    public bool isSupported;
    public bool isActivated;
    public bool isRecordingStarted;

    #region SINGLLETON

    void Awake()
    {
        Singleton();
        // Only the surviving instance adds the handler; a duplicate is already destroyed.
        if (instance == this)
        {
            HandleEveryplayCallbacks();
        }
    }

    void Singleton()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Initialize();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    #endregion

    #region CALLBACKS

    void HandleEveryplayCallbacks()
    {
        if (Everyplay.IsSupported())
        {
            Everyplay.RecordingStarted += OnRecordingStarted;
        }
    }

    void OnRecordingStarted()
    {
        AttachSummary();
    }

    void AttachSummary()
    {
        if (LevelSummaryMessage.instance != null)
        {
            // Metadata is set only if a LevelSummaryMessage instance exists when recording starts;
            // otherwise the recording gets no level name.
            string level_name = LevelSummaryMessage.instance.summary.debriefName;
            Everyplay.SetMetadata("level_name", level_name);
        }
    }

    #endregion

    #region INITIALIZE

    void Initialize()
    {
        isRecordingStarted = false;
    }

    #endregion

    #region INTERFACE

    public void OnRoundEnd()
    {

    }

    public static void EveryplayStopRecording()
    {
        // Support is checked first, so IsRecording is queried only on supported devices.
        if (Everyplay.IsSupported() && Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }

    #endregion
}
