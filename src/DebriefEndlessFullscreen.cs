/*
 * Runs the end-of-round screen for endless play. Awake hides every reveal object. Start checks,
 * stores, posts and shows the high score, then a chain of coroutines reveals the trophy, the coins
 * and the buttons. Without GameplayData a fixed debug value is shown instead. A rate-us popup may
 * come before the buttons, and while it or the navigation popup is open the buttons manager is off
 * until the popup's onDestroy callback turns it back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebriefEndlessFullscreen : MonoBehaviour 
{
	public GameObject transitionWithLogo;
	public GameObject everyplayReplayButton;
	public TextMesh highscoreText;
	public AlignWithTextMeshTwoPoint scoreAlignComponent;
	public Animation kubokAnimation;
	public Animation highscoreAnimation;
	public GameObject coinsAnimation;
	public GameObject navigationPopupPrefab;
	public SpriteRenderer spriteOfRedTape;
	public List<Animation> buttons;
	public GameObject buttonsManager;
	/// <summary>
	/// Stays false until the button reveal starts, so Escape does nothing during the opening
	/// animation.
	/// </summary>
	bool isBackButtonEnabled = false;

	[Header("Info Adverts")]
	public GameObject prefabOfRateUsPopup;

	void Awake()
	{
		// Hiding in Awake keeps these objects off screen until Start's coroutines turn them on in
		// order.
		HideAll();
	}

	void HideAll()
	{
		kubokAnimation.gameObject.SetActive(false);
		highscoreAnimation.gameObject.SetActive(false);
		coinsAnimation.SetActive(false);

		foreach (Animation btn in buttons)
		{
			btn.gameObject.SetActive(false);
		}
	}

	void Start()
	{
		ProcessRoundResults();
		SendAnalytics();
	}

	void ProcessRoundResults()
	{
		if(GameplayData.instance != null)
		{
			ProcessScores();
		}
		else
		{
			ProcessDebugScores();
		}
	}

	void SendAnalytics()
	{
         AnalyticsManager.SendAnalyticsNavigation("Debrief Arcade Fullscreen");
	}

	void ProcessScores()
	{
		if(GameplayData.instance != null)
		{
			// Only a round that passes the tap check updates, saves and posts the high score; the
			// label shows the stored high score either way.
			if(IsHacked() == false)
			{
				GameplayData.instance.SetHighScore(GameplayData.instance.GetScore());
				SaveHighscore();
				PostHighscore();
			}

			SetHighScore( GameplayData.instance.GetHighScore().ToString() );
			ShowNewHighscoreDebrief();
		}
	}

	void PostHighscore()
	{
		if(ServicesManager.instance != null)
		{
			ServicesManager.instance.PostHighscore(GameplayData.instance.GetHighScore());
		}
	}

	void ProcessDebugScores()
	{
		SetHighScore( "26");
		ShowNewHighscoreDebrief();
	}

	bool IsHacked()
	{
		// The tap count is made positive and compared with the score: 12 taps against a score of
		// 15 gives 12 < 15, so the round is flagged and nothing is saved, while 15 taps against 15
		// passes.
		int negativeTaps = Mathf.Abs (GameplayData.instance.GetNegativeAmountOfTaps());

		if(negativeTaps < GameplayData.instance.GetScore())
		{
			Debug.Log("HACKED");
			return true;
		}

		return false;
	}

	void SaveHighscore()
	{
		if(LevelSummaryMessage.instance != null)
		{
			// Loads the level file named by the current summary, replaces only its highscore
			// string and writes it back under the same name.
			EndlessLevelSerializableData _data = EndlessLevelSerializableData.Load( LevelSummaryMessage.instance.summary.filename );
			_data.highscore = GameplayData.instance.GetHighScore().ToString();
			EndlessLevelSerializableData.Save(_data, LevelSummaryMessage.instance.summary.filename);
		}
	}

	public void SetHighScore(string value)
	{
		highscoreText.text = value;

		// The tape width follows the digit count, from 6.35 for one digit to 9.36 for four; any
		// other length, such as five digits or an empty string, leaves the width unchanged.
		// Alignment runs after the text is set, so it sees the new length.
		FitTapeToScoreLength(highscoreText.text.Length);
		scoreAlignComponent.Align();
	}

	void FitTapeToScoreLength(int _length)
	{
		switch(_length)
		{
		case 1:
			SetRedTapeLength(6.35f);
			break;
		case 2:
			SetRedTapeLength(7.39f);
			break;
		case 3:
			SetRedTapeLength(8.21f);
			break;
		case 4:
			SetRedTapeLength(9.36f);
			break;
		}
	}

	void SetRedTapeLength(float _length)
	{
		spriteOfRedTape.size = new Vector2(_length, spriteOfRedTape.size.y);
	}

	public void ShowNewHighscoreDebrief()
	{
		StartCoroutine( ShowHighscore_Coroutine() );
	}

	void ShowLogoTransition()
	{
		Instantiate(transitionWithLogo, Camera.main.transform, false);
	}

	IEnumerator ShowHighscore_Coroutine()
	{
		highscoreAnimation.gameObject.SetActive(true);
		PlayNewHighscoreSound();

		yield return new WaitForSeconds(0.2f);

		kubokAnimation.gameObject.SetActive(true);
		coinsAnimation.SetActive(true);

		// Either the rate-us popup or the buttons come next, never both at once; the popup route
		// shows the buttons when it closes.
		if(IsRateAppConditions())
		{
			ShowRateUsPopup();
		}
		else
		{
			ShowButtons();
		}

		yield return null;
	}

	bool IsRateAppConditions()
	{
		if(IsPlayerAchievedHighscore() == true)
		{
			StatisticsSerializableData _statisticsData = PlayerStatistics.GetData();

			if(_statisticsData != null)
			{
				// Asks only if the app isn't rated and at least two launches have passed since the
				// last prompt: with RateAppShownAt at 3, five launches pass (5 > 4) but four do
				// not.
				if(_statisticsData.IsAppRated == false && _statisticsData.GetAmountOfLaunches() > (_statisticsData.RateAppShownAt + 1))
				{
					return true;
				}
			}
		}

		return false;
	}

	bool IsPlayerAchievedHighscore()
	{
		if(GameplayData.instance != null)
		{
			Debug.Log(GameplayData.instance.GetHighScore());
			// The check is strictly greater, so a high score of 16 counts and 15 does not; without
			// GameplayData the result is false.
			if(GameplayData.instance.GetHighScore() > 15)
			{
				return true;
			}
		}

		return false;
	}

	void ShowRateUsPopup()
	{
		// The buttons stay blocked while the popup is pending and while it is open; OnAdvertClosed
		// turns them back on.
		DisableDebriefControl();
		StartCoroutine( Coroutine_RateUsPopup() );
	}

	IEnumerator Coroutine_RateUsPopup()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject _obj = Instantiate(prefabOfRateUsPopup, Vector3.zero, Quaternion.identity);

		IDestroyingDelegate _delegate = _obj.GetComponent<IDestroyingDelegate>();

		if(_delegate != null)
		{
			// The callback is hooked only when the popup has an IDestroyingDelegate component.
			_delegate.onDestroy = OnAdvertClosed;
		}

		yield return null;
	}

	void OnAdvertClosed()
	{
		EnableDebriefControl();
		ShowButtons();
	}

	void DisableDebriefControl()
	{
		buttonsManager.SetActive(false);
	}

	void EnableDebriefControl()
	{
		buttonsManager.SetActive(true);
	}

	void ShowButtons()
	{
		StartCoroutine(Coroutine_ShowButtons());
	}

	IEnumerator Coroutine_ShowButtons()
	{
		yield return new WaitForSeconds(0.2f);
		isBackButtonEnabled = true;

		PlayButtonsPopupSound();

		ShowEveryplayButton();

		foreach (Animation btn in buttons)
		{
			btn.gameObject.SetActive(true);
			// Buttons appear one by one in list order, 0.1 seconds apart.
			yield return new WaitForSeconds(0.1f);
		}

		yield return null;
	}

	void ShowEveryplayButton()
	{
		if(Everyplay.IsRecording())
		{
			everyplayReplayButton.SetActive(true);
		}
	}

	public void OnReplay()
	{
		PlayButtonSound();
		TransitionController.Instance.SwitchScene( Scenes.Gameplay );
	}

	public void OnCharacters()
	{
		PlayButtonSound();
		TransitionController.Instance.SwitchScene( Scenes.CharactersStore );
	}

	public void OnLeaders()
	{
		PlayButtonSound();
		OpenLeaderboard();
	}

	void OpenLeaderboard()
	{
		ServicesManager.instance.ShowLeaderboards();
	}

	public void OnNavigation()
	{
		PlayButtonSound();
		DisableDebriefControl();

		GameObject _navigation = Instantiate(navigationPopupPrefab, Vector3.zero, Quaternion.identity);

		IDestroyingDelegate _delegate = _navigation.GetComponent<IDestroyingDelegate>();
		_delegate.onDestroy = OnNavigationClosed;
	}

	void OnNavigationClosed()
	{
		EnableDebriefControl();
	}

	public void OnMainMenu()
	{
		TransitionController.Instance.SwitchScene( Scenes.GameMode );
    }

    public void OnCoinsStore()
    {
		PlayButtonSound();
		TransitionController.Instance.SwitchScene( Scenes.CoinsStore );
    }

	public void OnLevels()
	{
		TransitionController.Instance.SwitchScene( Scenes.ArcadeLevelsStore );
	}

	void PlayTransitionSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}

	void PlayButtonSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}

	void PlayButtonsPopupSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayDebriefingPassableLitePopup();
		}
	}

	void PlayNewHighscoreSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayNewHighscore();
		}
	}

	void Update()
	{
		ExitByEscape();
	}

	void ExitByEscape()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if(isBackButtonEnabled == true)
			{
				// Escape is ignored while the settings ribbon or the navigation popup exists.
				if( SettingsRibbon.instance == null )
				{
					if(NavigationPopup.instance == null)
					{
                        OnLevels();
                    }
				}
			}
		}

	}
}
