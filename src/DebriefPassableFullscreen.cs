/*
 * Runs the debrief after a level that awards stars. Start reads the summary and debriefing
 * messages, turns the coins result into a star count, updates the level's saved record and the
 * player statistics, and decides which follow-up popup to show. It then destroys the debriefing
 * message and starts the reveal. Coroutines show the star slots, award stars with particles and
 * sound, and may show a one-time coin reward; then ProcessAfterRewardingAction picks an unlock
 * notice, a rate-us popup or the buttons, and each popup's onDestroy leads to the buttons.
 */
using UnityEngine;
using System.Collections;

public class DebriefPassableFullscreen : MonoBehaviour 
{
	[Header("Stars objects")]
	public GameObject starOnePlace;
	public GameObject starTwoPlace;
	public GameObject starThreePlace;

	public GameObject starOne;
	public GameObject starTwo;
	public GameObject starThree;

	[Header("Elements")]
	public GameObject objOfReplayButton;
	public GameObject objOfLevelsButton;
	public GameObject objOfNextButton;
	public GameObject objOfNavigationButton;
	public GameObject objOfUiCoins;
	public GameObject everyplayReplayButton;

	[Header("Achievements")]
	public bool isFinishReached;
	public bool isCoinsCollected;
	public bool isTimeReached;
	public PassableLevelResult levelResult;
	/// <summary>
	/// Star one is always awarded; these two are set from the coins result in RewardStars and read
	/// by the reveal and by the rate-app check.
	/// </summary>
	bool isStarTwoAchieved = false;
	bool isStarThreeAchieved = false;

	[Header("Labels")]
	public TextMesh levelName;
	public TextMesh claimLabel;
	public GameObject labelRewardCoins;

	[Header("Phrazes")]
	public string[] oneStarPhrazes;
	public string[] twoStarsPhrazes ;
	public string[] threeStarsPhrazes;
	public GameObject prefabOfRewardingPopup;

	[Header("Particles")]
	public ParticleSystem starParticles;

	[Header("Info Adverts")]
	public GameObject prefabOfArcadeUnlockAdvert;
	public GameObject prefabOfHardcoreUnlockAdvert;
	public GameObject prefabOfRateUsPopup;
	[Header("Navigation")]
	public GameObject navigationPopupPrefab;
	public GameObject buttonsManager;
	/// <summary>
	/// Set during Start by ProcessAdvertsConditions and ProcessRateAppConditions, and read by
	/// ProcessAfterRewardingAction once the stars are shown.
	/// </summary>
	bool notifyAboutArcadeMode = false;
	bool notifyAboutHardcoreMode = false;
	bool askPlayerToRateApp = false;
	/// <summary>
	/// True when the saved record already had three stars; this skips the coin reward, so it is
	/// given only for the first three-star finish.
	/// </summary>
	bool isBestResultAchievedBefore = false;
	bool isBackButtonEnabled = false;

	public void OnReplay()
	{
		PlayButtonClickSound();
		ReplayUsingLevelSummaryMessage();
	}

	public void OnHeroes()
	{
		PlayButtonClickSound();
		Debug.Log("OnHeroes");
		TransitionController.Instance.SwitchScene( Scenes.CharactersStore );
	}

	public void OnLevels()
	{
		PlayButtonClickSound();
		
		if(TransitionController.Instance != null)
		{
            GoToPassableLevelsStore();
		}
	}

	public void OnNext()
	{
		PlayButtonClickSound();
		
		// Null means there is no next level in the sequence, or no bookmark, so the player goes to
		// the levels store instead.
		LevelSummary _summaryNext = GetNextLevelSummary();		
		
		if(_summaryNext != null)
		{
			// DestroyImmediate removes the old summary object at once rather than at the end of
			// the frame, so it is gone before the summary for the next level is generated.
			DeleteExistingSummaryMessage();
			LevelSummaryMessage.GenerateLevelSummaryMessage( _summaryNext, false);
			MoveBookmarkToNextItem();
			
			// An OpenSceneAfterFinished object overrides the gameplay scene, and it is destroyed
			// once the switch is requested.
			if(OpenSceneAfterFinished.instance != null)
			{
				TransitionController.Instance.SwitchScene( OpenSceneAfterFinished.instance.sceneToOpen );
				Destroy(OpenSceneAfterFinished.instance.gameObject);
			}
			else
			{
				TransitionController.Instance.SwitchScene( Scenes.Gameplay );
			}
		}
		else
		{
			if(TransitionController.Instance != null)
			{
                GoToPassableLevelsStore();
			}
		}
	}

	LevelSummary GetNextLevelSummary()
	{
		if(PassableStoreBookmark.instance != null)
		{
			LevelSummary[] _summaries = GetCorrectLevelSequence();
			
			// Requires LevelSummaryMessage.instance whenever the bookmark exists.
			string _campaignFilename = LevelSummaryMessage.instance.summary.filename;
			int _iterator = 0;
			int _currentIndex = 0;
			
			// The next level is the one after the current file. With five levels and the current
			// one at index 4, _currentIndex becomes 5, which is not below Length, so null is
			// returned. If the file isn't found, _currentIndex stays 0 and the first level is
			// returned.
			foreach (LevelSummary currentSummary in _summaries) 
			{
				if(currentSummary.filename == _campaignFilename)
				{
					_currentIndex = _iterator + 1;
					break;
				}
				
				_iterator++;
			}
			
			if(_summaries.Length > _currentIndex)
			{
				return _summaries[_currentIndex];
			}
		}
		
		return null;
	}

	LevelSummary[] GetCorrectLevelSequence()
	{
		if(PassableStoreBookmark.instance.isHardMode)
		{
			return CylaLin.LevelsSequence.GetHardcoreLevelsSequence();
		}
		return CylaLin.LevelsSequence.GetEasyLevelsSequence();
	}

	void DeleteExistingSummaryMessage()
	{
		if(LevelSummaryMessage.instance != null)
		{
			DestroyImmediate(LevelSummaryMessage.instance.gameObject);
		}
	}

	void MoveBookmarkToNextItem()
	{
		if(PassableStoreBookmark.instance != null)
		{
			PassableStoreBookmark.instance.GoNextItem();
		}     
	}

	public void OnHome()
	{
		PlayButtonClickSound();
		
		if(TransitionController.Instance != null)
		{
			TransitionController.Instance.SwitchScene( Scenes.GameMode );
		}
	}

	public void OnNavigation()
	{
		DisableDebriefControl();

		GameObject _navigation = Instantiate(navigationPopupPrefab, Vector3.zero, Quaternion.identity);

		IDestroyingDelegate _delegate = _navigation.GetComponent<IDestroyingDelegate>();
		// OnNavigationClosed turns the buttons manager back on when the popup is destroyed.
		_delegate.onDestroy = OnNavigationClosed;
	}

	void OnNavigationClosed()
	{
		EnableDebriefControl();
	}

	void PlayTransitionSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}

	void PlayButtonClickSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}

	void DisableDebriefControl()
	{
		buttonsManager.SetActive(false);
	}

	void EnableDebriefControl()
	{
		buttonsManager.SetActive(true);
	}

	void ReplayUsingLevelSummaryMessage()
	{
		if(LevelSummaryMessage.instance != null)
		{
			TransitionController.Instance.SwitchScene( Scenes.Gameplay );
		}
		else
		{
			// Without a summary message, the scene GameplayData names is loaded directly, without
			// the transition controller.
			Application.LoadLevel( GameplayData.instance.GetSceneName() );
		}
	}

	void GoToPassableLevelsStore()
	{
		if(TransitionController.Instance != null && PassableStoreBookmark.instance != null)
		{
            // The bookmark's mode chooses the store; with no bookmark or no transition controller,
            // nothing happens.
            if (PassableStoreBookmark.instance.isHardMode)
            {
                TransitionController.Instance.SwitchScene(Scenes.HardcoreLevelsStore);
            }
            else
            {
                TransitionController.Instance.SwitchScene(Scenes.EasyLevelsStore);
            }
		}
	}

	void Awake()
	{
        // Star slots, buttons and the coins label start hidden so the coroutines can reveal them
        // in order.
        ObjectsHideAll();
	}

	void ObjectsHideAll()
	{
        starTwoPlace.SetActive(false);
        starOnePlace.SetActive(false);
        starThreePlace.SetActive(false);

		objOfReplayButton.SetActive( false );
		objOfLevelsButton.SetActive( false );
		objOfNextButton.SetActive( false );
		objOfNavigationButton.SetActive( false );
		objOfUiCoins.SetActive( false );
	}

	void Start()
	{
		// Order matters here. Stars must be known, and ProcessPlayerData must set the unlock
		// flags, before the rate-app check. Every step that reads the debriefing message runs
		// before DestroyMessageObject.
		PlayPopupSound();
		AssignLevelNameLabel();
		RewardStars();
		ShowComplimentMessage();
		ProcessPlayerData();
		ProcessRateAppConditions();
		DestroyMessageObject();
        ShowDebriefing();
        SendAnalytics();
	}

	void PlayPopupSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayDebriefPassableFullPopup();
		}
	}

	void AssignLevelNameLabel()
	{
		if(LevelSummaryMessage.instance != null)
		{
			ShowLevelNameLabel(LevelSummaryMessage.instance.summary.debriefName);
		}
	}

	void ShowLevelNameLabel(string _name)
	{
		levelName.text = _name;
	}

	void RewardStars()
	{
		if(PassableDebriefingMessage.instance != null)
		{
			RewardStarsUsingMessageObject();
		}
		else
		{
			// Without a debriefing message, all three stars are awarded.
			RewardDefaultStars();
		}
	}

	void RewardStarsUsingMessageObject()
	{
		// Bad gives one star, Regular two and Best three; an unlisted value leaves both flags
		// false, the same as Bad.
		switch (PassableDebriefingMessage.instance.coinsResult)
		{
		case PassableLevelResult.Bad:
			isStarTwoAchieved = false;
			isStarThreeAchieved = false;
			break;
		case PassableLevelResult.Regular:
			isStarTwoAchieved = true;
			isStarThreeAchieved = false;
			break;
		case PassableLevelResult.Best:
			isStarTwoAchieved = true;
			isStarThreeAchieved = true;
			break;
		}
	}

	void RewardDefaultStars()
	{
		isStarTwoAchieved = true;
		isStarThreeAchieved = true;
	}

	void ShowComplimentMessage()
	{
	}

	void ProcessPlayerData()
	{
		// Both message objects are needed; without either one, nothing is saved and the statistics
		// stay as they are.
		if(IsLinkingMessagesExist())
		{
			string _filename = LevelSummaryMessage.instance.summary.filename;
			AdventureLevelSerializableData _data = AdventureLevelSerializableData.Load( _filename );
			AdventureLevelSerializableData _dataToChange = new AdventureLevelSerializableData();

			// попытка не первая
			if(_data != null)
			{
				// Read before the record is updated, so it reflects earlier attempts only.
				isBestResultAchievedBefore = IsBestResultAchievedBefore(_data);

				AddFinishedLevelToPlayerStatistics(_data);
				_dataToChange = UpdateSerializableData(_data);
			}
			// первая попытка
			else
			{
				// On a first attempt, the statistics step runs on a fresh record before the real
				// one is built from this round.
				AddFinishedLevelToPlayerStatistics(_dataToChange);
				_dataToChange = CreateSerializableData();
			}

			// In both cases the record is written back under the same filename.
			AdventureLevelSerializableData.Save (_dataToChange, _filename);
		}
	}

	bool IsLinkingMessagesExist()
	{
		if((LevelSummaryMessage.instance != null) && (PassableDebriefingMessage.instance != null))
			return true;
		
		return false;
	}

	bool IsBestResultAchievedBefore( AdventureLevelSerializableData _levelData )
	{
		// GetRoundResultStarsCount never gives more than 3, so a value above 2 means a full result
		// was saved earlier.
		if(_levelData.starsAchieved > 2)
		{
			return true;
		}

		return false;
	}

	void AddFinishedLevelToPlayerStatistics(AdventureLevelSerializableData _levelData)
	{
		// попытка прохождения без полного завершения ранее
		if(_levelData.starsAchieved == 0)
		{
			// This runs only while the saved record has zero stars. Every save stores at least one
			// star, so a level counts once toward finished levels.
			AnalyticsManager.SendAnalyticsLevelPassed(LevelSummaryMessage.instance.summary.filename);
			EditPlayerStatistics();
		}
	}

	void EditPlayerStatistics()
	{
		StatisticsSerializableData _statisticsData = PlayerStatistics.GetData();
		
		if (_statisticsData != null) 
		{
			// Increments the finished count and checks unlock notices on the same object, so the
			// one Save writes both changes.
			_statisticsData.SetLevelsFinishedCount( _statisticsData.GetLevelsFinishedCount() + 1 );
			ProcessAdvertsConditions(_statisticsData);
			PlayerStatistics.Save( _statisticsData );
		} 
		else 
		{
			Debug.Log ("Player Statistics Data not found");
		}
	}

	void ProcessAdvertsConditions(StatisticsSerializableData _statisticsData)
	{
		// condition for arcade mode
		if(_statisticsData.IsArcadeModeUnlocked() == false)	// arcade is not open
		{
			if(_statisticsData.IsFinishedLevelsEnoughtForArcadeMode() == true)  // but levels achieved
			{
				if(_statisticsData.IsPlayerNotifiedAboutArcadeMode() == false) // and player hasn't been notified before
				{
					notifyAboutArcadeMode = true; // so we need notification now

					// Setting the notified flag on the statistics object, which the caller then
					// saves, means this notice is raised only once.
					_statisticsData.IsPlayerNotifiedAboutArcadeMode(true);
						
					// Returning here raises at most one notice per finished level, so the hardcore
					// check waits for a later finish.
					return;
				}
			}
		}
		// condition for hardcore mode
		if(_statisticsData.IsHardcoreModeUnlocked() == false)
		{
			if(_statisticsData.IsFinishedLevelsEnoughtForHardcoreMode() == true)
			{
				if(_statisticsData.IsPlayerNotifiedAboutHardcoreMode() == false)
				{
					notifyAboutHardcoreMode = true;
					_statisticsData.IsPlayerNotifiedAboutHardcoreMode(true);
					// Unlike arcade, hardcore is unlocked here as well as announced.
					_statisticsData.IsHardcoreModeUnlocked(true);
				}
			}
		}
	}

	 AdventureLevelSerializableData UpdateSerializableData(AdventureLevelSerializableData _dataForUpdate)
	{
		AdventureLevelSerializableData _result = _dataForUpdate;
		int _roundResultStarsCount = GetRoundResultStarsCount();
		
		_result.isUnlocked = true;
		
		// Stars only go up: a saved 3 with a two-star round stays 3, and a saved 1 with a
		// three-star round becomes 3.
		if (_roundResultStarsCount > _result.starsAchieved)
			_result.starsAchieved = _roundResultStarsCount;

		return _result;
	}

	 AdventureLevelSerializableData CreateSerializableData()
	{
		AdventureLevelSerializableData _result = new AdventureLevelSerializableData ();

		_result.isUnlocked = true;
		_result.starsAchieved = 1;
		
		int _roundResultStarsCount = GetRoundResultStarsCount();
		
		// The 1 set above is replaced by the round's count, which is never below 1.
		_result.starsAchieved = _roundResultStarsCount;
		
		return _result;
	}

    int GetRoundResultStarsCount()
    {
        switch(PassableDebriefingMessage.instance.coinsResult)
        {
            case PassableLevelResult.Bad:
                return 1;

            case PassableLevelResult.Regular:
                return 2;

            case PassableLevelResult.Best:
                return 3;
        }

        // Any value not listed falls back to one star.
        return 1;
    }

	void ProcessRateAppConditions()
	{
		// Only asked after a three-star round, and only when no unlock notice is pending.
		if(IsPlayerGotBestResult())
		{
			if(IsNoOtherAdverts())
			{
				StatisticsSerializableData _statisticsData = PlayerStatistics.GetData();
				
				if(_statisticsData != null)
				{
					// Needs an unrated app and at least two launches since the last prompt: with
					// RateAppShownAt at 3, it takes five launches.
					if(_statisticsData.IsAppRated == false && _statisticsData.GetAmountOfLaunches() > (_statisticsData.RateAppShownAt + 1))
					{
						askPlayerToRateApp = true;
					}
				}
			}
		}
	}

	bool IsPlayerGotBestResult()
	{
		if(isStarThreeAchieved == true)
			return true;
		
		return false;
	}

	bool IsNoOtherAdverts()
	{
		// The unlock notices take priority, and only one popup is shown per debrief.
		if(notifyAboutArcadeMode == false && notifyAboutHardcoreMode == false)
			return true;

		return false;
	}

	void DestroyMessageObject()
	{
		// Runs after every earlier Start step that reads the message.
		if(PassableDebriefingMessage.instance != null)
			Destroy(PassableDebriefingMessage.instance.gameObject);
	}

	void ShowDebriefing()
	{
		StartCoroutine( Coroutine_ShowDebriefing() );  
	}

    void SendAnalytics()
    {
        AnalyticsManager.SendAnalyticsNavigation("Debrief Passable Fullscreen");
    }

	IEnumerator Coroutine_ShowDebriefing()
	{
        // The three empty star slots appear 0.1 seconds apart before the earned stars are placed
        // on them.
        float _interval_of_stars = 0.1f;
        yield return new WaitForSeconds(_interval_of_stars);

        starOnePlace.SetActive(true);

        yield return new WaitForSeconds(_interval_of_stars);

        starTwoPlace.SetActive(true);

        yield return new WaitForSeconds(_interval_of_stars);

        starThreePlace.SetActive(true);

        // Star awarding runs as a separate coroutine once all three slots are visible.
        StartCoroutine(Coroutine_RewardStars());
        yield return null;
	}

	IEnumerator Coroutine_RewardStars()
	{
		// Star one always appears; stars two and three follow 0.3 seconds apart, and only if
		// earned.
		yield return new WaitForSeconds(0.5f);

		starOne.SetActive(true);
		BurstParticles(starOne.transform.position);
		
		PlayStarRewardSound();

        float _interval = 0.3f;

        if (isStarTwoAchieved)
		{
			yield return new WaitForSeconds( _interval );

			starTwo.SetActive(true);
			BurstParticles(starTwo.transform.position);

			PlayStarRewardSound();
		}

		if (isStarThreeAchieved)
		{
			yield return new WaitForSeconds( _interval);

			starThree.SetActive(true);
			BurstParticles(starThree.transform.position);

			PlayStarRewardSound();

			// The first three-star finish shows the coin reward and then stops the coroutine, so
			// ProcessAfterRewardingAction runs from the popup's onDestroy instead of below.
			if(isBestResultAchievedBefore == false)
			{
				yield return new WaitForSeconds(_interval);

				ShowCoinsRewardingLabel();
				PlayCoinsRewardingSound();

				yield return new WaitForSeconds(0.5f);

				ShowRewardCoinsPopup();

				yield return new WaitForSeconds(1.0f);

				// The label hides 1 second after the popup appears, even if the popup is still
				// open.
				HideCoinsRewardingLabel();

				yield break;
			}
		}
		
		ProcessAfterRewardingAction();

		yield return null;
	}

	void ShowCoinsRewardingLabel()
	{
		labelRewardCoins.SetActive(true);
	}

	void HideCoinsRewardingLabel()
	{
		labelRewardCoins.SetActive(false);
	}

	void PlayCoinsRewardingSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayNewHighscore();
		}
	}

	void ShowRewardCoinsPopup()
	{
		GameObject _popup = Instantiate(prefabOfRewardingPopup, Vector3.zero, Quaternion.identity);

		RewardCoinsAdvancedPopup _rewarding = _popup.GetComponent<RewardCoinsAdvancedPopup>();
		// These fields are set right after Instantiate, which has already run the popup's Awake
		// but not yet its Start.
		_rewarding.amountOfCoinsToReward = 30;
		_rewarding.step = 2;
		_rewarding.intervalOfIncrease = 0.05f;

		IDestroyingDelegate _delegate = _popup.GetComponent<IDestroyingDelegate>();
		_delegate.onDestroy = OnPopupDestroyed;
	}

	void OnPopupDestroyed()
	{
		ProcessAfterRewardingAction();
	}

	void PlayStarRewardSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayDebriefPassableFullStarReward();
		}
	}

	void BurstParticles(Vector3 position)
	{
		// A single particle system is moved to each star and emits 15 particles there, so every
		// burst comes from the same emitter.
		starParticles.transform.position = position;
		starParticles.Emit(15);
	}

	void ProcessAfterRewardingAction()
	{
		// Priority is the arcade notice, then the hardcore notice, then rate-us, then the buttons;
		// only one popup is shown, and its onDestroy shows the buttons.
		if(notifyAboutArcadeMode == true)
		{
			ShowAdvertArcadeUnlocked();
			return;
		}
		if(notifyAboutHardcoreMode == true)
		{
			ShowAdvertHardcoreUnlocked();
			return;
		}

		if(askPlayerToRateApp == true)
		{
			ShowRateUsPopup();
			return;
		}

		ShowDefaultButtons();
	}

	void ShowAdvertArcadeUnlocked()
	{
		StartCoroutine( Coroutine_ShowArcadeAdvert() );
	}

	IEnumerator Coroutine_ShowArcadeAdvert()
	{
		yield return new WaitForSeconds(0.5f);

		GameObject _obj = Instantiate(prefabOfArcadeUnlockAdvert, Vector3.zero, Quaternion.identity);
		
		IDestroyingDelegate _delegate = _obj.GetComponent<IDestroyingDelegate>();

		if(_delegate != null)
		{
			_delegate.onDestroy = ShowDefaultButtons;
		}

		yield return null;
	}

	void ShowAdvertHardcoreUnlocked()
	{
		StartCoroutine( Coroutine_ShowHardcoreAdvert() );
	}

	IEnumerator Coroutine_ShowHardcoreAdvert()
	{
		yield return new WaitForSeconds(0.5f);

		GameObject _obj = Instantiate(prefabOfHardcoreUnlockAdvert, Vector3.zero, Quaternion.identity);
		
		IDestroyingDelegate _delegate = _obj.GetComponent<IDestroyingDelegate>();
		
		if(_delegate != null)
		{
			_delegate.onDestroy = ShowDefaultButtons;
		}

		yield return null;
	}

	void ShowRateUsPopup()
	{
		StartCoroutine( Coroutine_RateUsPopup() );
	}

	IEnumerator Coroutine_RateUsPopup()
	{
		yield return new WaitForSeconds(0.5f);
		
		GameObject _obj = Instantiate(prefabOfRateUsPopup, Vector3.zero, Quaternion.identity);
		
		IDestroyingDelegate _delegate = _obj.GetComponent<IDestroyingDelegate>();
		
		if(_delegate != null)
		{
			_delegate.onDestroy = ShowDefaultButtons;
		}

		yield return null;
	}

	void ShowDefaultButtons()
	{
		StartCoroutine( Coroutine_ShowDefaultButtons() );
	}

	IEnumerator Coroutine_ShowDefaultButtons()
	{
		// Set before the first wait, so Escape works while the buttons are still appearing.
		isBackButtonEnabled = true;

		yield return new WaitForSeconds(0.2f);

		ShowCoinsLabel();
		
		yield return new WaitForSeconds(0.05f);

		objOfNavigationButton.SetActive( true );

		PlayButtonsPopupSound();

		float _interval = 0.1f;

		objOfNextButton.SetActive( true );
		// The replay-recording button appears only while Everyplay is recording.
		ShowEveryplayButton();

		yield return new WaitForSeconds(_interval);

		objOfReplayButton.SetActive( true );

		yield return new WaitForSeconds(_interval);
		
		objOfLevelsButton.SetActive( true );
		
		yield return null;
	}

	void ShowEveryplayButton()
	{
		if(Everyplay.IsRecording())
		{
			everyplayReplayButton.SetActive(true);
		}
	}

	void ShowCoinsLabel()
	{
		objOfUiCoins.SetActive(true);
	}

	void PlayButtonsPopupSound()
	{
		if(AudioController.instance != null)
		{
			AudioController.instance.PlayDebriefPassableButtonsPopup();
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
				if( SettingsRibbon.instance == null )
				{
					if(NavigationPopup.instance == null)
					{
						// Escape goes to the levels store only once the buttons are showing and
						// neither the settings ribbon nor the navigation popup exists.
						OnLevels();
                    }
                }
			}
		}
		
	}
	
}
