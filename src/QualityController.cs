/*
 * Samples the frame rate while a round plays at normal speed and, when asked, steps the Unity
 * quality level down below 50 FPS or up above 55 FPS, leaving 50 to 55 unchanged. The first
 * instance survives scene loads and later copies destroy themselves, so the per-level averages in
 * fpsOfLevel persist between rounds. ProcessQuality uses the samples gathered since the last
 * OnRoundStart.
 */
using UnityEngine;

public class QualityController : MonoBehaviour
{
    private int _frameCount = 0;
    private float _dt = 0.0f;
    private float _fps = 0.0f;
    private float _updateRate;
    public float _totalFps = 0f;
    public int _totalValues = 0;

    /// <summary>
    /// One remembered average per quality level 0 to 5; 0 means the level has not been measured
    /// yet.
    /// </summary>
    public float[] fpsOfLevel;

    public int qualityLevel;

    private bool _isGatheringEnabled; // Is FPS gathering enabled at the moment

    public static QualityController instance;

    public void StopGathering()
    {
		_isGatheringEnabled = false;
    }

    public void ProcessQuality()
    {
		float averageFps = GetAverageFps();

    	RememberFpsOfCurrentLevel(averageFps);

		if (averageFps < 50)
		{
			DecreaseQualityLevel(averageFps);
		}
		else if (averageFps > 55)
		{
			IncreaseQualityLevel(averageFps);
		}
    }

    void RememberFpsOfCurrentLevel(float _fps)
    {
        fpsOfLevel[QualitySettings.GetQualityLevel()] = _fps;
    }

    float GetAverageFps()
    {
        // This is float division: with no samples, 0/0 gives NaN, which fails both threshold
        // tests, so the level stays the same.
        return (_totalFps / _totalValues);
    }

    float EmulateAverageFps()
    {
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                return 48;
            case 1:
                return 45;
            case 2:
                return 40;
            case 3:
                return 35;
            case 4:
                return 30;
            case 5:
                return 25;
            default:
                return (_totalFps / _totalValues);
        }
    }

	/// <summary>
	/// Example: at level 4 with 40 FPS it drops to 3; at level 3 with 47 FPS it drops to 2; at
	/// level 2 with 47 FPS it stays.
	/// </summary>
	void DecreaseQualityLevel(float _averageFps)
	{
        // Prevent quality level to be further decreased
		if (QualitySettings.GetQualityLevel() <= 1)
		{
			return;
		}

        // Prevent dropping below Good level when we have playable FPS
        if (QualitySettings.GetQualityLevel() < 3 && _averageFps > 45)
        {
            return;
        }

        // Do decrease
		QualitySettings.DecreaseLevel();
	}

	void IncreaseQualityLevel(float _averageFps)
	{
        int currentQuality = QualitySettings.GetQualityLevel();

        // If we have information in the next quality level
        if (currentQuality < fpsOfLevel.Length - 1)
        {
            // Get FPS at next quality level
            float nextLevelFps = fpsOfLevel[currentQuality + 1];

            // If we have information about it and this information is within limits - avoid increasing quality level
            if ((nextLevelFps != 0) && (nextLevelFps < 45))
            {
                return;
            }
        }

        QualitySettings.IncreaseLevel();
    }

    public int GetQualityLevel()
    {
        return QualitySettings.GetQualityLevel();
    }

    void Awake()
	{
        Singleton();
        InitializeFpsOfLevels();
    }

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;

			DontDestroyOnLoad (this.gameObject);

			OnRoundStart ();
		}
		else
		{
			DestroyImmediate (this.gameObject);
		}
	}

	public void OnRoundStart()
	{
		ResetValues ();
        SetQualityLabel();
	}

	void ResetValues()
	{
		_isGatheringEnabled = true;
		_frameCount = 0;
		_dt = 0.0f;
		_fps = 0.0f;
		_totalFps = 0f;
		_totalValues = 0;
		_updateRate = 4.0f;
    }

    void SetQualityLabel()
    {
        string qualityLabel = string.Empty;

        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                qualityLabel = "Fastest";
                break;
            case 1:
                qualityLabel = "Fast";
                break;
            case 2:
                qualityLabel = "Simple";
                break;
            case 3:
                qualityLabel = "Good";
                break;
            case 4:
                qualityLabel = "Beautiful";
                break;
            case 5:
                qualityLabel = "Fantastic";
                break;
        }

        // Holds the level read at the last OnRoundStart; later increases or decreases do not
        // update it.
        qualityLevel = QualitySettings.GetQualityLevel();
    }

    void InitializeFpsOfLevels()
    {
        fpsOfLevel = new float[6];
    }

	void Update() 
	{
		GatherSessionFps();
	}

	void GatherSessionFps()
	{
		// Skips frames while sampling is stopped, time is slowed or the game is paused, so none of
		// these distort the average.
		if ((_isGatheringEnabled == false) || (GameplayData.instance.GetGameSpeed() != 1) || (Time.timeScale == 0))
			return;

		_frameCount++;
		_dt += Time.deltaTime;

		// Each quarter second (_updateRate 4) becomes one sample: 16 frames in 0.26 s gives about
		// 61.5 FPS, and the 0.01 s overshoot carries into the next window.
		if (_dt > 1.0f / _updateRate)
		{
			_fps = _frameCount / _dt ;
			_frameCount = 0;
			_dt -= 1.0f / _updateRate;

			_totalFps += _fps;
			_totalValues++;
		}
	}

}
