/*
 * Plays the game's music and sound effects through a persistent singleton that holds the scene's
 * audio sources and clips, reached through instance. On Start it reads the saved music and effects
 * switches through AudioSerializableData, writing defaults with both on when nothing loads, and
 * applies them by activating or deactivating groups of source GameObjects. Effects assign a clip
 * to a shared source and play it, so a new clip on the same source cuts off the previous one.
 * Music and ambient loops fade through coroutines stored in fields, so each play or stop first
 * halts the fade already running on that source. AudioSerializableData keeps the two switches in
 * one file under the persistent data path.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys its own GameObject, so this stays
	/// the one long-lived controller.
	/// </summary>
	public static AudioController instance;

	/// <summary>
	/// In-memory copies of the saved switches, returned by IsSfxEnabled and IsMusicEnabled without
	/// reading the file.
	/// </summary>
	private bool _isSfxEnabled;
	private bool _isMusicEnabled;

	/// <summary>
	/// Sources are assigned in the scene; the switches act on their GameObjects, not on the
	/// AudioSource components.
	/// </summary>
	[Header("Sources")]
	public AudioSource characterSource;
	public AudioSource characterDeathSource;
	public AudioSource gameplayEvents;
	public AudioSource gameplayAmbientSource;
	public AudioSource coinsCollectingSource;
	public AudioSource gameplayTrampolineSource;
	public AudioSource uiTransitionSource;
	public AudioSource gameplaySawSource;
	public AudioSource introSource;
	public AudioSource dynamicMusicSource;
	public AudioSource uiButtonsSource;
	public AudioSource transitionSource;
	public AudioSource characterStoreSource;
	public AudioSource relaxMusicSource;
	public AudioSource amusementMusicSource;
	public AudioSource eggSource;
	public AudioSource UIPopupSource;

	[Header("Clips")]
	public AudioClip gamblingMusicLoop;
	public AudioClip gambleMachineVoice;
	public AudioClip gamblingMachineProcessing;
	public AudioClip gamblingPresentOpening;
	public AudioClip gamblingPresentDuplicate;
	public AudioClip gamblingPresentNewChicken;
	public AudioClip gamblingPunchCoin;
	public AudioClip noAdsPopupClip;
	public AudioClip noAdsOffer1Clip;
	public AudioClip noAdsOffer2Clip;
	public AudioClip hardmodeAdvertMusicClip;
	public AudioClip arcadeModeAdvertMusicClip;
	public AudioClip rewardCoinsPopupClip;
	public AudioClip rewardCoinsIncreaseClip;
	public AudioClip rewardCoinsEndClip;
	public AudioClip chickenStoreMusicClip;
	public AudioClip charactersStorePurchasingClip;
	public AudioClip purchasingLevelClip;
	public AudioClip notEnoughtCoinsClip;
	public AudioClip debriefingPassableFullPopupClip;
	public AudioClip debriefPassableFullStarRewardClip;
	public AudioClip debPassFullBtnsPopupClip;
	public AudioClip debriefingPassableLitePopupClip;
	public AudioClip tutorialTapClip;
	public AudioClip new_highscore_clip;
	public AudioClip tutorialMusicClip;
	public AudioClip coinsStoreSwipeClip;
	public AudioClip cashPurchasingSuccess;
	public AudioClip arcadeButtonUnlockingClip;
	public AudioClip uiSoftButtonClick;
	public AudioClip uiSwipeClip;
	public AudioClip transitionClip;
	public AudioClip uiButtonsClip;
	public AudioClip dynamicMusicClip;
	public AudioClip introMusicClip;
	public AudioClip introRecordScratchClip;
	public AudioClip uiTransitionWhooshClip;
	public AudioClip gameplayReplayWhooshClip;
	public AudioClip coinCollectingClip;
	public AudioClip finishingClip;
	public AudioClip sawDeath;
	public AudioClip eggCreatingClip;
	public AudioClip eggCrashClip;
	/// <summary>
	/// Played in order by PlayJump, wrapping back to the start.
	/// </summary>
	public AudioClip[] jumps;
	/// <summary>
	/// PlayTwist alternates between indexes 0 and 1, so this array needs at least two clips.
	/// </summary>
	public AudioClip[] twist;
	/// <summary>
	/// Each impact array needs at least five clips: PlayStandartDeath uses indexes 0 to 3 and
	/// PlaySlomoDeath always uses 4.
	/// </summary>
	public AudioClip[] impactsWeak;
	public AudioClip[] impactsNormal;
	public AudioClip[] impactsStrong;
	public AudioClip[] impactsHardest;
	public AudioClip[] gamblingPunch;
	private int indexOfJump;
	private int indexOfTwist;
	/// <summary>
	/// Public, so other code can set the next impact index; PlayStandartDeath reads it as given and
	/// resets it to 0 only after it exceeds limitOfFalls.
	/// </summary>
	public int indexOfFall;
	/// <summary>
	/// Inclusive upper bound for indexOfFall, giving the cycle 0, 1, 2, 3.
	/// </summary>
	private int limitOfFalls = 3;
	/// <summary>
	/// One handle per faded source; each Play or Stop method for that source stops the stored fade
	/// before starting a new one, so a new fade does not run alongside an old one on the same
	/// source.
	/// </summary>
	private System.Collections.IEnumerator coroutineGameplayAmbient;
	private System.Collections.IEnumerator coroutineDynamicMusic;
	private System.Collections.IEnumerator coroutineCharacterStoreMusic;
	private System.Collections.IEnumerator coroutineTutorMusic;
	private System.Collections.IEnumerator coroutineGamblingMusic;

	#region Singleton
	void Awake()
	{
		Singleton();
	}

	/// <summary>
	/// DestroyImmediate removes the duplicate before its Start can run, so saved settings are
	/// applied only by the surviving instance.
	/// </summary>
	void Singleton()
	{
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else 
		{
			DestroyImmediate (this.gameObject);
		}
	}
	#endregion


	void Start()
	{
		ProcessSavedData();
	}

	#region ProcessSavedData

	void ProcessSavedData ()
	{
		// A null result means no saved settings; defaults with both switches on are written so the
		// next launch finds a file.
		AudioSerializableData _data = AudioSerializableData.Load();

		if (_data == null) 
		{
			_data = new AudioSerializableData();
			_data.isMusicEbabled = true;
			_data.isSfxEnabled 	 = true;

			// On this first-run path the sources are not reconfigured, so they keep the active
			// state they have in the scene.
			_isMusicEnabled		 = true;
			_isSfxEnabled		 = true;

			AudioSerializableData.Save(_data);
		} 
		else 
		{
			_isMusicEnabled 	= _data.isMusicEbabled;
			_isSfxEnabled   	= _data.isSfxEnabled;

			// Applies the loaded switches by activating or deactivating the source GameObjects.
			ConfigureSfxSources (_isSfxEnabled);
			ConfigureMusicSources (_isMusicEnabled);
		}
	}

	#endregion

	#region Config

	#region Sfx

	public bool IsSfxEnabled()
	{
		return _isSfxEnabled;
	}

	public bool IsMusicEnabled()
	{
		return _isMusicEnabled;
	}

	/// <summary>
	/// Changes the switch for the session at once, but writes it to disk only when a saved file
	/// loads; if Load returns null nothing is written, and the next start writes defaults with both
	/// switches on.
	/// </summary>
	public void ConfigureSfx (bool _enabled)
	{
		_isSfxEnabled = _enabled;
		ConfigureSfxSources (_enabled);

		AudioSerializableData _data = AudioSerializableData.Load();
		if (_data != null) 
		{
			_data.isSfxEnabled = _enabled;

			AudioSerializableData.Save(_data);
		}
	}

	/// <summary>
	/// Deactivating a source's GameObject silences it; every field listed here must be assigned in
	/// the scene or this throws.
	/// </summary>
	private void ConfigureSfxSources (bool _enabled)
	{
		characterDeathSource.gameObject.SetActive				(_enabled);
		characterSource.gameObject.SetActive					(_enabled);
		gameplayEvents.gameObject.SetActive						(_enabled);
		gameplayAmbientSource.gameObject.SetActive				(_enabled);
		coinsCollectingSource.gameObject.SetActive				(_enabled);
		gameplayTrampolineSource.gameObject.SetActive			(_enabled);
		uiTransitionSource.gameObject.SetActive					(_enabled);
		gameplaySawSource.gameObject.SetActive					(_enabled);
		introSource.gameObject.SetActive						(_enabled);
		uiButtonsSource.gameObject.SetActive					(_enabled);
		transitionSource.gameObject.SetActive					(_enabled);
		eggSource.gameObject.SetActive							(_enabled);
		UIPopupSource.gameObject.SetActive						(_enabled);
	}

	/// <summary>
	/// Same flow as ConfigureSfx, applied to the music switch.
	/// </summary>
	public void ConfigureMusic (bool _enabled)
	{
		_isMusicEnabled = _enabled;
		ConfigureMusicSources (_enabled);

		AudioSerializableData _data = AudioSerializableData.Load();
		if (_data != null) 
		{
			_data.isMusicEbabled = _enabled;

			AudioSerializableData.Save(_data);
		}

	}

	/// <summary>
	/// Only these three sources follow the music switch; gameplayAmbientSource and introSource are
	/// grouped with the effects instead.
	/// </summary>
	private void ConfigureMusicSources (bool _enabled)
	{
		dynamicMusicSource.gameObject.SetActive					(_enabled);
		characterStoreSource.gameObject.SetActive				(_enabled);
		relaxMusicSource.gameObject.SetActive					(_enabled);
	}

	#endregion

	#endregion

	/// <summary>
	/// The gambling voice, processing, duplicate and new-present clips share characterSource with
	/// jumps and twists, and use whatever pitch SetCharacterPitch last set.
	/// </summary>
	public void PlayGambleMachineVoice()
	{
		characterSource.clip = gambleMachineVoice;
		characterSource.Play();
	}

	public void PlayGamblingMachineProcessing()
	{
		characterSource.clip = gamblingMachineProcessing;
		characterSource.Play();
	}

	public void PlayGamblingPresentOpening()
	{
		gameplayEvents.clip = gamblingPresentOpening;
		gameplayEvents.Play();
	}

	public void PlayGamblingPresentDuplicate()
	{
		characterSource.clip = gamblingPresentDuplicate;
		characterSource.Play();
	}

	public void PlayGamblingCoolPresent()
	{
		characterSource.clip = gamblingPresentNewChicken;
		characterSource.Play();
	}

	public void PlayGamblingPunch()
    {
        // Random.Range with integers excludes the upper bound, so any index from 0 to Length minus
        // 1 can be picked; an empty array makes the lookup throw.
        int _indexOfClip = Random.Range(0, gamblingPunch.Length);
        gameplayEvents.clip = gamblingPunch[_indexOfClip];
        gameplayEvents.Play();
	}

	public void PlayGamblingPunchCoin()
    {
        // coinsCollectingSource carries many reward and store clips, so the pitch from
        // SetCoinCollectingPitch applies to all of them.
        coinsCollectingSource.clip = gamblingPunchCoin;
        coinsCollectingSource.Play();
	}

	public void PlayCoinsStoreSwipe()
	{
		coinsCollectingSource.clip = coinsStoreSwipeClip;
		coinsCollectingSource.Play();
	}

	public void PlayCashPurchasingSuccess()
	{
		coinsCollectingSource.clip = cashPurchasingSuccess;
		coinsCollectingSource.Play();
	}

	public void PlayNoAdsPopup()
	{
		UIPopupSource.clip = noAdsPopupClip;
		UIPopupSource.Play();
	}

	public void PlayNoAdsOfferOne()
	{
		coinsCollectingSource.clip = noAdsOffer1Clip;
		coinsCollectingSource.Play();
	}

	public void PlayNoAdsOfferTwo()
	{
		UIPopupSource.clip = noAdsOffer2Clip;
		UIPopupSource.Play();
	}

	public void PlayNewHighscore()
	{
		coinsCollectingSource.clip = new_highscore_clip;
		coinsCollectingSource.Play();
	}

	public void PlayRewardCoinsPopup()
	{
		UIPopupSource.clip = rewardCoinsPopupClip;
		UIPopupSource.Play();
	}

	public void PlayRewardCoinsIncrease()
	{
		coinsCollectingSource.clip = rewardCoinsIncreaseClip;
		coinsCollectingSource.Play();
	}

	public void PlayRewardCoinsEnd()
	{
		UIPopupSource.clip = rewardCoinsEndClip;
		UIPopupSource.Play();
	}

	public void PlayAdvertHardmodeSound()
	{
		coinsCollectingSource.clip = hardmodeAdvertMusicClip;
		coinsCollectingSource.Play();
	}

	public void PlayAdvertArcadeModeSound()
	{
		coinsCollectingSource.clip = arcadeModeAdvertMusicClip;
		coinsCollectingSource.Play();
	}

    public void PlayArcadeButtonUnlocking()
	{
        coinsCollectingSource.clip = arcadeButtonUnlockingClip;
		coinsCollectingSource.Play();
	}

	public void PlayDebriefPassableFullPopup()
	{
		UIPopupSource.clip = debriefingPassableFullPopupClip;
		UIPopupSource.Play();
	}

	public void PlayDebriefPassableFullStarReward()
	{
		coinsCollectingSource.clip = debriefPassableFullStarRewardClip;
		coinsCollectingSource.Play();
	}

	public void PlayDebriefPassableButtonsPopup()
	{
		UIPopupSource.clip = debPassFullBtnsPopupClip;
		UIPopupSource.Play();
	}

	public void PlayDebriefingPassableLitePopup()
	{
		UIPopupSource.clip = debriefingPassableLitePopupClip;
		UIPopupSource.Play();
	}

	public void PlayTutorialTap()
	{
		uiButtonsSource.clip = tutorialTapClip;
		uiButtonsSource.Play();
	}

	public void PlayPurchasingCharacter()
	{
		uiButtonsSource.clip = charactersStorePurchasingClip;
		uiButtonsSource.Play();
	}

	public void PlayPurchasingLevel()
	{
		uiButtonsSource.clip = purchasingLevelClip;
		uiButtonsSource.Play();
	}
	
	public void PlayNotEnoughtCoins()
	{
		uiButtonsSource.clip = notEnoughtCoinsClip;
		uiButtonsSource.Play();
	}
	
	public void PlaySwipe()
	{
		transitionSource.clip = uiSwipeClip;
		transitionSource.Play();
	}
	
	public void PlayTransitionWhoosh()
	{
		transitionSource.clip = transitionClip;
		transitionSource.Play();
	}

	public void PlayUISoftButtonClick()
	{
		uiButtonsSource.clip = uiSoftButtonClick;
		uiButtonsSource.Play();
	}

	public void PlayUIButtonClick()
	{
		uiButtonsSource.clip = uiButtonsClip;
		uiButtonsSource.Play();
	}

	/// <summary>
	/// Stays true during a fade-out, since the fade stops the source only after its volume reaches
	/// zero.
	/// </summary>
	public bool IsDynamicMusicPlaying()
	{
		return dynamicMusicSource.isPlaying;
	}

    /// <summary>
    /// Volume is reset to 1 because a fade-out may have left it near zero; a fade still running
    /// would keep lowering it, so it is stopped before replaying.
    /// </summary>
    public void PlayDynamicMusic()
	{
		if (coroutineDynamicMusic != null)
		{
			StopCoroutine(coroutineDynamicMusic);
		}

		dynamicMusicSource.clip = dynamicMusicClip;
		dynamicMusicSource.volume = 1;
        dynamicMusicSource.Play();
	}

	/// <summary>
	/// Fades out instead of stopping at once; calling PlayDynamicMusic during the fade cancels it
	/// and restores full volume.
	/// </summary>
	public void StopDynamicMusic()
	{
		if (coroutineDynamicMusic != null)
		{
			StopCoroutine(coroutineDynamicMusic);
		}

		coroutineDynamicMusic = Coroutine_StopDynamicMusic();
		StartCoroutine(coroutineDynamicMusic);
	}

	/// <summary>
	/// Uses amusementMusicSource, which neither the music nor the effects switch deactivates.
	/// </summary>
	public void PlayGamblingMusic()
	{
		if (coroutineGamblingMusic != null)
		{
			StopCoroutine(coroutineGamblingMusic);
		}

		amusementMusicSource.clip = gamblingMusicLoop;
		amusementMusicSource.volume = 1;
		amusementMusicSource.Play();
	}

	/// <summary>
	/// Same fade-out as the dynamic music, driven by its own coroutine field.
	/// </summary>
	public void StopGamblingMusic()
	{
		if (coroutineGamblingMusic != null)
		{
			StopCoroutine(coroutineGamblingMusic);
		}

		coroutineGamblingMusic = Coroutine_StopGamblingMusic();
		StartCoroutine(coroutineGamblingMusic);
	}

	public void PlayCharacterStoreMusic()
	{
		if (coroutineCharacterStoreMusic != null)
		{
			StopCoroutine(coroutineCharacterStoreMusic);
		}

        characterStoreSource.clip = chickenStoreMusicClip;
		characterStoreSource.volume = 1;
        characterStoreSource.Play();
	}

	public void StopCharacterStoreMusic()
	{
		if (coroutineCharacterStoreMusic != null)
		{
			StopCoroutine(coroutineCharacterStoreMusic);
		}

		coroutineCharacterStoreMusic = Coroutine_StopCharacterStoreMusic();
		StartCoroutine(coroutineCharacterStoreMusic);
	}

	/// <summary>
	/// The tutorial track plays on relaxMusicSource, which follows the music switch.
	/// </summary>
	public void PlayTutorialMusic()
	{
		if (coroutineTutorMusic != null)
		{
			StopCoroutine(coroutineTutorMusic);
		}

		relaxMusicSource.clip = tutorialMusicClip;
		relaxMusicSource.volume = 1;
		relaxMusicSource.Play();
	}

	public void StopTutorialMusic()
	{
		if (coroutineTutorMusic != null)
		{
			StopCoroutine(coroutineTutorMusic);
		}

		coroutineTutorMusic = Coroutine_StopTutorialMusic();
		StartCoroutine(coroutineTutorMusic);
	}

	/// <summary>
	/// Lowers volume by the frame time each frame from its current level, so a source at 1 fades in
	/// about one second and one at 0.5 in about half that; Stop is called once the volume is no
	/// longer above zero.
	/// </summary>
	private System.Collections.IEnumerator Coroutine_StopGamblingMusic ()
	{
		float _volume = amusementMusicSource.volume;

		while (_volume > 0)
		{
			_volume -= Time.deltaTime;
			amusementMusicSource.volume = _volume;
			yield return null;
		}
		amusementMusicSource.Stop ();
		yield return null;
	}

	private System.Collections.IEnumerator Coroutine_StopTutorialMusic ()
	{
		float _volume = relaxMusicSource.volume;

		while (_volume > 0)
		{
			_volume -= Time.deltaTime;
			relaxMusicSource.volume = _volume;
			yield return null;
		}
		relaxMusicSource.Stop ();
		yield return null;
	}

    private System.Collections.IEnumerator Coroutine_StopDynamicMusic ()
	{
		float _volume = dynamicMusicSource.volume;

		while (_volume > 0)
		{
			_volume -= Time.deltaTime;
			dynamicMusicSource.volume = _volume;
			yield return null;
		}
		dynamicMusicSource.Stop ();
		yield return null;
	}

	/// <summary>
	/// Subtracts three times the frame time, so a source at full volume stops after about a third
	/// of a second.
	/// </summary>
	private System.Collections.IEnumerator Coroutine_StopCharacterStoreMusic ()
	{
		float _volume = characterStoreSource.volume;

		while (_volume > 0)
		{
			_volume -= Time.deltaTime*3;
			characterStoreSource.volume = _volume;
			yield return null;
		}
		characterStoreSource.Stop ();
		yield return null;
	}

	/// <summary>
	/// Intro music and the record scratch share introSource, so the scratch replaces the music when
	/// played.
	/// </summary>
	public void PlayIntroMusic()
	{
		introSource.clip = introMusicClip;
		introSource.Play();
	}

	public void StopIntroMusic()
	{
		introSource.Stop();
	}

	public void PlayIntroRecordScratch()
	{
		introSource.clip = introRecordScratchClip;
		introSource.Play();
	}

	public void PlayEggCreating()
	{
		eggSource.clip = eggCreatingClip;
		eggSource.Play();
	}

	public void PlayEggCrash()
	{
		eggSource.clip = eggCrashClip;
		eggSource.Play();
	}

	public void PlaySawDeath()
	{
		gameplaySawSource.clip = sawDeath; 
		gameplaySawSource.Play();
	}

	/// <summary>
	/// Pitch stays on the source until set again, so it also affects the next PlaySawDeath.
	/// </summary>
	public void SetGameplaySawSourcePitch(float _pitch)
	{
		gameplaySawSource.pitch = _pitch;
	}

	/// <summary>
	/// Plays whatever clip the source was given in the scene; no clip is assigned here.
	/// </summary>
	public void PlayTrampoline()
	{
		gameplayTrampolineSource.Play();
	}

	public void PlayUITransitionWhoosh()
	{
		uiTransitionSource.clip = uiTransitionWhooshClip;
		uiTransitionSource.Play();
	}

	public void PlayGameplayReplayWhoosh()
	{
		uiTransitionSource.clip = gameplayReplayWhooshClip;
		uiTransitionSource.Play();
	}
		
	public void SetGameplayAmbientVolume(float _volume)
	{
		gameplayAmbientSource.volume = _volume;
	}

	public void SetGameplayAmbientPitch(float _pitch)
	{
		gameplayAmbientSource.pitch = _pitch;
	}

	public void SetCharacterPitch(float _pitch)
	{
		characterSource.pitch = _pitch;
	}

	public void SetCoinCollectingPitch(float _pitch)
	{
		coinsCollectingSource.pitch = _pitch;
	}

	/// <summary>
	/// Restarts the fade-in from silence even if the ambient loop is already playing.
	/// </summary>
	public void PlayGameplayAmbient()
	{
		if (coroutineGameplayAmbient != null)
		{
			StopCoroutine(coroutineGameplayAmbient);
		}

		coroutineGameplayAmbient = Coroutine_GameplayAmbientStart();
		StartCoroutine(coroutineGameplayAmbient);
	}

	/// <summary>
	/// At 50 frames per second each step adds 0.02, reaching 1 after 50 frames, about one second;
	/// the clamp keeps the last step from overshooting 1.
	/// </summary>
	private System.Collections.IEnumerator Coroutine_GameplayAmbientStart ()
	{
		gameplayAmbientSource.volume = 0;
		gameplayAmbientSource.Play();

		float _volume = 0f;

		while (_volume < 1f)
		{
			_volume += Time.deltaTime;

			if (_volume > 1f)
			{
				_volume = 1f;
			}

			gameplayAmbientSource.volume = _volume;
			yield return null;
		}
		yield return null;

	}

	public void StopGameplayAmbient()
	{
		if (coroutineGameplayAmbient != null)
		{
			StopCoroutine(coroutineGameplayAmbient);
		}

		coroutineGameplayAmbient = Coroutine_GameplayAmbientStop();
		StartCoroutine(coroutineGameplayAmbient);
	}

	/// <summary>
	/// Sets the volume without stopping playback or the running fade; a fade in progress writes its
	/// own volume again on the next frame.
	/// </summary>
	public void MuteGameplayAmbient()
	{
		gameplayAmbientSource.volume = 0;
	}

	/// <summary>
	/// Fades down from the current volume, clamped at zero, then stops the source; after
	/// MuteGameplayAmbient the loop body never runs and the source stops at once.
	/// </summary>
	private System.Collections.IEnumerator Coroutine_GameplayAmbientStop ()
	{
		float _volume = gameplayAmbientSource.volume;

		while (_volume > 0)
		{
			_volume -= Time.deltaTime;

			if (_volume < 0)
			{
				_volume = 0;
			}

			gameplayAmbientSource.volume = _volume;
			yield return null;
		}
		gameplayAmbientSource.Stop ();
		yield return null;
	}

	public void PlayFinishing()
	{
		gameplayEvents.clip = finishingClip;
		gameplayEvents.Play();
	}

	public void PlayCoinCollecting ()
	{
		coinsCollectingSource.clip = coinCollectingClip;
		coinsCollectingSource.Play();
	}

	/// <summary>
	/// Index advances after playing and wraps: with three clips the order is 0, 1, 2, 0.
	/// </summary>
	public void PlayJump ()
	{
		characterSource.clip = jumps[indexOfJump];
		characterSource.Play();

		indexOfJump++;

		if(indexOfJump >= jumps.Length) 
		{
			indexOfJump = 0;
		}
	}

	public void PlayTwist ()
	{
		characterSource.clip = twist[indexOfTwist];
		characterSource.Play();

		// Toggles between 0 and 1: 0 becomes 1 and 1 becomes 0.
		indexOfTwist = -indexOfTwist + 1;
	}

	/// <summary>
	/// Power picks the set by strict thresholds: 45 uses hardest, exactly 40 uses strong, 20 uses
	/// normal and 15 uses weak; indexOfFall picks the clip within the set.
	/// </summary>
	public void PlayStandartDeath (float _power)
	{
		if (_power > 40)
		{
			characterDeathSource.clip = impactsHardest[indexOfFall];
		} 
		else if (_power > 30) 
		{
			characterDeathSource.clip = impactsStrong[indexOfFall];
		} 
		else if (_power > 15) 
		{
			characterDeathSource.clip = impactsNormal[indexOfFall];
		} 
		else 
		{
			characterDeathSource.clip = impactsWeak[indexOfFall];
		}
		
		characterDeathSource.Play();

		indexOfFall ++;

		// Resets only after passing limitOfFalls, so indexes 0 through 3 are used in turn.
		if (indexOfFall > limitOfFalls)
		{
			indexOfFall = 0;
		}
	}

	/// <summary>
	/// Uses the same thresholds but always clip index 4, and leaves indexOfFall unchanged.
	/// </summary>
	public void PlaySlomoDeath (float _power)
	{
		if (_power > 40)
		{
			characterDeathSource.clip = impactsHardest[4];
		} 
		else if (_power > 30) 
		{
			characterDeathSource.clip = impactsStrong[4];
		} 
		else if (_power > 15) 
		{
			characterDeathSource.clip = impactsNormal[4];
		} 
		else 
		{
			characterDeathSource.clip = impactsWeak[4];
		}

		characterDeathSource.Play();
	}
}

/// <summary>
/// Serializable holder for the two audio switches, read and written whole by AudioController.
/// </summary>
[System.Serializable]
public class AudioSerializableData
{
	/// <summary>
	/// Appended directly to Application.persistentDataPath, so the leading slash separates it from
	/// the folder.
	/// </summary>
	public static string filename = "/audio";
	public bool isMusicEbabled;
	public bool isSfxEnabled;

	/// <summary>
	/// Returns the serializer's result as is; AudioController treats null as no saved settings.
	/// </summary>
	public static AudioSerializableData Load()
	{
		return CylaLin.Serializer.Deserialize <AudioSerializableData> (Application.persistentDataPath + filename);
	}

	public static void Save (AudioSerializableData _dataToSave)
	{
		CylaLin.Serializer.Serialize <AudioSerializableData> (_dataToSave, Application.persistentDataPath + filename);
	}
}
