/*
 * Coordinates a round's life cycle by turning game events into calls on other singletons: start
 * sounds, ad timers, finishing, deaths, the endless and passable losing flows, score updates and
 * camera shakes. Round endings wait in coroutines before showing a debrief view, an interstitial
 * ad or a debrief scene. Slow motion runs in one tracked coroutine, which every warp or normalize
 * call stops before it changes the time scale.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class Procedures : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every Awake with no duplicate check, so other code reaches the most recently
    /// awakened instance.
    /// </summary>
    public static Procedures instance;

    /// <summary>
    /// Holds the running slow-motion coroutine so a new warp or a normalize can stop it; otherwise
    /// a stale coroutine would later reset the time scale in the middle of a newer warp.
    /// </summary>
    IEnumerator slowmo_enumerator;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Pause();
        }
    }

    void Pause()
    {
        // Toggles only between 0 and 1, so pressing P twice during slow motion leaves time at 1,
        // not at 0.2.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0f;
        }
    }

    void Awake()
    {
        instance = this;

        LimitFramerateOnStandalone();
    }

    static void LimitFramerateOnStandalone()
    {
    }

    public void CreateDramaticDeathInputListener()
    {
        GameObject gameObjectDramaticDeathListener = new GameObject("Dramatic Death input listener");
        gameObjectDramaticDeathListener.AddComponent<DramaticDeathInputListener>();
    }

    public void RoundStart()
    {
        PlayRoundStartSounds();
        StartAdsTimers();
        ResetTimeScale();
    }

    void StartAdsTimers()
    {
        // The ads manager may be absent, and every AdsManager call in this class is guarded, so
        // rounds still work without it.
        if (AdsManager.instance != null)
        {
            AdsManager.instance.StartInterstitialTimer();
            AdsManager.instance.StartRewardedTimer();
        }
    }

    void PlayRoundStartSounds()
    {
        AudioController.instance.PlayTransitionWhoosh();
        AudioController.instance.PlayGameplayAmbient();
    }

    void ResetTimeScale()
    {
        GameplayData.instance.ResetGameSpeed();
    }

    public void OnPlayerFinished()
    {
        // Finishing stops FPS sampling, makes the hero passive so jump and rotation input stop,
        // slows time for 0.3 s without the 20 s cooldown, and begins the fullscreen debrief, which
        // normalizes time before switching scene.
        QualityController.instance.StopGathering();

        AudioController.instance.PlayFinishing();
        HeroPassive();
        WarpTimeImmediate(0.3f);
        FireConfetty();
        Debrief_Passable_Fullscreen_Show();
    }

    public void OnPlayerFallIntoPit()
    {
        CommonPlayerKillingProcedures();
    }

    public void PlayerLoseCommon()
    {
        CommonPlayerKillingProcedures();
        EmitCharacterDeathParticles();
    }

    void EmitCharacterDeathParticles()
    {
        Particles.instance.EmitDustParticles(AbstractPlayableCharacter.instance.Position);
    }

    void CommonPlayerKillingProcedures()
    {
        // Order: stop FPS sampling, save coins, mark the hero dead so CharacterJump and
        // CharacterSlowdownRotation ignore input, restore normal time if it is slowed, then
        // deactivate the character.
        QualityController.instance.StopGathering();
        SaveCoins();
        GameplayData.instance.isHeroAlive = false;
        UnwarpWarpedTime();
        DeactivateCharacter();
    }

    void EveryplayRoundEnd()
    {
        if (EveryplayGameplayComponent.instance != null)
        {
            EveryplayGameplayComponent.instance.OnRoundEnd();
        }
    }

    public void Player_Lose_Endless()
    {
        SendCollisionCountToGameData();
        PauseAdsTimers();
        ProcessEndlessLoseScenario();
        PostHighscore();
    }

    void PostHighscore()
    {
        if (ServicesManager.instance != null)
        {
            ServicesManager.instance.PostHighscore(GameplayData.instance.GetHighScore());
        }
    }

    public void Player_Lose_Passable()
    {
        PauseAdsTimers();
        ProcessPassableLoseScenario();
    }

    void PauseAdsTimers()
    {
        if (AdsManager.instance != null)
        {
            AdsManager.instance.PauseInterstitialTimer();
            AdsManager.instance.PauseRewardedTimer();
        }
    }

    void ProcessPassableLoseScenario()
    {
        // An interstitial needs an ads manager, no purchased no-ads option and an elapsed
        // interstitial interval; otherwise the lite debrief appears after 0.6 s. When the ad is
        // shown, the debrief comes from OnInterstitialClosedInPassable instead.
        if ((AdsManager.instance != null) &&
            (AdsManager.instance.IsNoAdsPurchased() == false) &&
            (IsAdsIntervalReached()))
        {
            ShowInterstitial();
        }
        else
        {
            ShowPassableDebriefLite();
        }
    }
    void ProcessEndlessLoseScenario()
    {
        // Same ad test as the passable flow, plus no ad on a new high score. Example: a score of
        // 12 over a high score of 10 skips the ad and, because IsEndlessFullDebriefAvailable uses
        // the same test, switches to the fullscreen debrief after 1.5 s; a score of 8 with the
        // interval reached shows the interstitial.
        if ((AdsManager.instance != null) &&
            (AdsManager.instance.IsNoAdsPurchased() == false) &&
            (IsAdsIntervalReached()) &&
            (IsNewHighscoreRewarded() == false))
        {
            ShowInterstitial();
        }
        else
        {
            if (IsEndlessFullDebriefAvailable())
                ShowEndlessDebriefFullDelayed();
            else
                ShowEndlessDebriefLiteDelayed();
        }
    }

    bool IsNewHighscoreRewarded()
    {
        if (GameplayData.instance.GetScore() > GameplayData.instance.GetHighScore()) return true;
        else return false;
    }

    bool IsAdsIntervalReached()
    {
        if (AdsManager.instance != null)
            return AdsManager.instance.IsInterstitialIntervalReached();
        else
            return false;
    }

    void ShowInterstitial()
    {
        StartCoroutine(Coroutine_ShowInterstitial());
    }

    public void ShowPassableDebriefLite()
    {
        StartCoroutine(Coroutine_Debrief_Passable_Lite_Show());
    }

    IEnumerator Coroutine_Debrief_Passable_Lite_Show()
    {
        // WaitForSeconds counts scaled time, so this delay and the other debrief delays stretch
        // while time is slowed and never finish while it is paused at scale 0.
        yield return new WaitForSeconds(0.6f);

        PassableDebriefLite();


        yield return null;
    }

    IEnumerator Coroutine_ShowInterstitial()
    {
        yield return new WaitForSeconds(0.6f);

        // Shows the ad and restarts its interval; no debrief follows here, because the matching
        // OnInterstitialClosed method supplies it.
        if (AdsManager.instance != null)
        {
            AdsManager.instance.ShowAbstractInterstitial();
            AdsManager.instance.ResetInterstitialTimer();
        }


        yield return null;
    }

    public void OnInterstitialClosedInPassable()
    {
        PassableDebriefLite();
    }

    public void OnInterstitialClosedInEndless()
    {
        EndlessDebriedLite();
    }

    bool IsEndlessFullDebriefAvailable()
    {
        if (GameplayData.instance.GetScore() > GameplayData.instance.GetHighScore())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool IsRewardedVideoAvailable()
    {
        if ((AdsManager.instance != null) &&
            (AdsManager.instance.IsRewardedVideoLoaded()) &&
            (AdsManager.instance.IsRewardedIntervalReached()))
            return true;
        else
            return false;
    }

    bool IsCoinsEnoughtForGambling()
    {
        if (CoinsStorage.instance.GetCoins() >= 100) return true;
        else return false;
    }

    public void ShowEndlessDebriefLiteDelayed()
    {
        StartCoroutine(Coroutine_Debrief_Endless_Lite_Show());
    }

    IEnumerator Coroutine_Debrief_Endless_Lite_Show()
    {
        yield return new WaitForSeconds(0.6f);

        EndlessDebriedLite();


        yield return null;
    }

    public void ShowEndlessDebriefFullDelayed()
    {
        AudioController.instance.StopGameplayAmbient();
        StartCoroutine(Coroutine_Debrief_Endless_Fullscreen_Show());
    }

    IEnumerator Coroutine_Debrief_Endless_Fullscreen_Show()
    {
        yield return new WaitForSeconds(1.5f);

        EndlessDebriefFull();


        yield return null;
    }

    void EndlessDebriefFull()
    {
        TransitionController.Instance.SwitchScene(Scenes.EndlessDebriefFullscreen);
    }

    void EndlessDebriedLite()
    {
        // The lite endless debrief stays in the current scene: the camera moves to the debrief
        // view, the live score label hides, a summary shows the score and high score, then the
        // video ribbon and EveryplayRoundEnd follow.
        GameplayCamera.instance.Debrief_Endless_Lite_Show();
        ProcessScoreUI();
        ShowVideoRibbon();
        EveryplayRoundEnd();
    }

    void ProcessScoreUI()
    {
        ScoresUI.instance.Hide();

        ScoresUI.instance.InstantiateSummary(
            GameplayData.instance.GetScoreAsString(),
            GameplayData.instance.GetHighScoreAsString());
    }

    void PassableDebriefLite()
    {
        GameplayCamera.instance.Debrief_Passable_Lite_Show();
        ShowVideoRibbon();
        EveryplayRoundEnd();
    }

    void ShowVideoRibbon()
    {
        // The ribbon needs both an elapsed rewarded interval and a loaded video.
        if ((AdsManager.instance != null) &&
            (AdsManager.instance.IsRewardedIntervalReached()))
        {
            if (AdsManager.instance.IsRewardedVideoLoaded())
            {
                GameplayCamera.instance.ShowVideoRibbon();
            }
        }
    }

    void ShowGambleRibbon()
    {
        if (IsCoinsEnoughtForGambling())
        {
            GameplayCamera.instance.ShowGambleRibbon();
        }
    }

    public void StopAmbientClip()
    {
        AudioController.instance.StopGameplayAmbient();
    }

    public void SaveCoins()
    {
        // Skipped when no coin store exists; this runs both on death and, after the finish delay,
        // before the passable debrief scene.
        if (CoinsStorage.instance != null)
            CoinsStorage.instance.Save();
    }

    public void TweakQualityLevel()
    {
        QualityController.instance.ProcessQuality();
    }

    public void ActivateCharacter()
    {
        AbstractPlayableCharacter.instance.IsCharacterActive = true;
    }

    public void DeactivateCharacter()
    {
        AbstractPlayableCharacter.instance.IsCharacterActive = false;
    }

    public void CharacterJump()
    {
        if (GameplayData.instance.isHeroAlive)
        {
            AbstractPlayableCharacter.instance.Jump();
        }
    }

    public void CharacterSlowdownRotation()
    {
        if (GameplayData.instance.isHeroAlive)
        {
            AbstractPlayableCharacter.instance.SlowdownRotation();
        }
    }

    public void Restart_Level()
    {
        // Time.timeScale and fixedDeltaTime are global and survive a scene load, so they are reset
        // and any slow-motion coroutine is stopped before the current level reloads.
        NormalizeTimeScale();
        RestartSameLevel();
    }

    void RestartSameLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
	
	public void AddScore(int value)
	{
		// Reads, adds and writes back through GameplayData, so a negative value lowers the score.
		// The label is not updated here; RedrawScore does that.
		int score = GameplayData.instance.GetScore();
		score += value;
		GameplayData.instance.SetScore(score);
	}

    public void RedrawScore()
    {
        ScoresUI.instance.SetScoreLabel(GameplayData.instance.GetScore().ToString());
        ScoresUI.instance.Shake();
    }

    public void ShakeCameraHard()
    {
        CameraControl.instance.ShakeCameraStrong();
    }

    public void ShakeCameraWeak()
    {
        CameraControl.instance.ShakeCameraWeak();
    }

    public void NormalizeTimeScale()
    {
        // Unlike UnwarpWarpedTime, this stops the coroutine and resets time unconditionally, even
        // at normal speed.
        if (slowmo_enumerator != null)
        {
            StopCoroutine(slowmo_enumerator);
        }

        SetDefaultTimeScale();
    }

    public void WarpTime(float _duration)
    {
        // Honours the 20 s cooldown. WarpTimeImmediate skips that check but still records the use
        // time, so a finish also starts a new cooldown.
        if (IsTimeWarpAvailable())
        {
            Handles.instance.OnBulletTimeStart();
            GameplayData.instance.SetSlomoLastUseTime();

            if (slowmo_enumerator != null)
            {
                StopCoroutine(slowmo_enumerator);
            }

            this.slowmo_enumerator = WarpTime_Coroutine(_duration);

            StartCoroutine(slowmo_enumerator);
        }
    }

    public void WarpTimeImmediate(float _duration)
    {
        Handles.instance.OnBulletTimeStart();
        GameplayData.instance.SetSlomoLastUseTime();

        if (slowmo_enumerator != null)
        {
            StopCoroutine(slowmo_enumerator);
        }

        this.slowmo_enumerator = WarpTime_Coroutine(_duration);

        StartCoroutine(slowmo_enumerator);
    }

    public bool IsTimeWarpAvailable()
    {
        // TimeSpan(0, 0, 20) is 20 seconds; exactly 20 s since the last use already counts as
        // available.
        return (GameplayData.instance.GetSlomoTimeSpan() >= new TimeSpan(0, 0, 20));
    }

    IEnumerator WarpTime_Coroutine(float time)
    {
        // The first 0.2 s passes at normal speed; the second wait runs at scale 0.2, so a duration
        // of 0.3 lasts 1.5 real seconds.
        yield return new WaitForSeconds(0.2f);

        SetWarpedTimeScale();

        yield return new WaitForSeconds(time);

        SetDefaultTimeScale();
        Handles.instance.OnBulletTimeEnd();

        yield return null;
    }

    void SetWarpedTimeScale()
    {
        float scale = 0.2f;

        AbstractPlayableCharacter.instance.TimeScale = scale;
        GameplayData.instance.SetGameSpeed(scale);
        Time.timeScale = scale;
        // The physics step is scaled with time: 0.2 × 0.02 = 0.004 s of game time keeps 50 physics
        // steps per real second while slowed, whereas leaving it at 0.02 would give only 10.
        Time.fixedDeltaTime = scale * 0.02f;

        // Audio is slowed to match, and SetDefaultTimeScale must restore each of these five
        // settings.
        AudioController.instance.SetGameplayAmbientPitch(0.1f);
        AudioController.instance.SetGameplayAmbientVolume(0.4f);
        AudioController.instance.SetCharacterPitch(0.3f);
        AudioController.instance.SetCoinCollectingPitch(0.7f);
        AudioController.instance.SetGameplaySawSourcePitch(0.7f);
    }

    void SetDefaultTimeScale()
    {
        float scale = 1.0f;

        AbstractPlayableCharacter.instance.TimeScale = scale;
        GameplayData.instance.SetGameSpeed(scale);
        Time.timeScale = scale;
        Time.fixedDeltaTime = 0.02f;

        AudioController.instance.SetGameplayAmbientPitch(1f);
        AudioController.instance.SetGameplayAmbientVolume(1f);
        AudioController.instance.SetCharacterPitch(1f);
        AudioController.instance.SetCoinCollectingPitch(1f);
        AudioController.instance.SetGameplaySawSourcePitch(1f);
    }

    public void UnwarpWarpedTime()
    {
        // Acts only once SetWarpedTimeScale has lowered the game speed below 1; at normal speed it
        // leaves everything as it is.
        if (GameplayData.instance.GetGameSpeed() < 1)
        {
            if (slowmo_enumerator != null)
            {
                StopCoroutine(slowmo_enumerator);
            }

            SetDefaultTimeScale();
        }
    }

    public void UnwarpTimeImmediate()
    {
        if (slowmo_enumerator != null)
        {
            StopCoroutine(slowmo_enumerator);
        }

        SetDefaultTimeScale();
    }

    public void Level_Start_Endless()
    {
        GameplayData.instance.ResetValues();
    }

    void SendCollisionCountToGameData()
    {
        GameplayData.instance.SetCollisionCount(AbstractPlayableCharacter.instance.GetCollisionCount());
    }

    public void Level_Start_Passable()
    {
        // Revives the hero for the new passable level and removes the debrief message left from
        // the last finish.
        GameplayData.instance.isHeroAlive = true;
        DestroyPassableDebriefingMessage();
    }

    void DestroyPassableDebriefingMessage()
    {
        if (PassableDebriefingMessage.instance != null)
        {
            Destroy(PassableDebriefingMessage.instance.gameObject);
            Debug.Log("Destroying Passable Debriefing Message object");
        }
    }

    public void Debrief_Passable_Fullscreen_Show()
    {
        AudioController.instance.StopGameplayAmbient();

        StartCoroutine(Coroutine_DebriefPassableFullscreen());
    }

    IEnumerator Coroutine_DebriefPassableFullscreen()
    {
        yield return new WaitForSeconds(0.5f);

        // Order: save coins, build the debrief message, restore normal time, then switch to the
        // passable fullscreen debrief scene.
        SaveCoins();
        CreatePassableDebriefMessage();
        NormalizeTimeScale();
        TransitionController.Instance.SwitchScene(Scenes.PassableDebriefFullscreen);

        yield return null;
    }

    public void CreatePassableDebriefMessage()
    {
        // Marks the level finished, then attaches a new PassableDebriefingMessage to a fresh
        // object and fills in its coin result.
        PassableParametersObject.instance.isFinished = true;

        GameObject DebriefingMessageObject = new GameObject();
        DebriefingMessageObject.name = "DebriefingMessageObject";
        PassableDebriefingMessage DebriefingMessage = DebriefingMessageObject.AddComponent<PassableDebriefingMessage>();
        ConfigurePassableDebriefMessage(DebriefingMessage);
    }

    void ConfigurePassableDebriefMessage(PassableDebriefingMessage message)
    {
        int totalCoin = PassableParametersObject.instance.amountOfCoins;
        int coinsLeft = PassableParametersObject.instance.CoinsLeft;

        // With a total of 10 coins, 0 left is Best, 4 left is Regular and 10 left is Bad. With a
        // total of 0, 0 left matches the first branch and is Best. Values below 0 or above the
        // total match no branch and leave coinsResult unchanged.
        if (coinsLeft == 0)
        {
            message.coinsResult = PassableLevelResult.Best;
        }

        else if ((coinsLeft > 0) && (coinsLeft < totalCoin))
        {
            message.coinsResult = PassableLevelResult.Regular;
        }

        else if (coinsLeft == totalCoin)
        {
            message.coinsResult = PassableLevelResult.Bad;
        }
    }

    public void HeroPassive()
    {
        // Marks the hero dead so the input handlers ignore it and, when a character exists, makes
        // it immortal.
        GameplayData.instance.isHeroAlive = false;
        if (AbstractPlayableCharacter.instance != null)
        {
            AbstractPlayableCharacter.instance.MakeImmortal();
        }
    }

    public void FireConfetty()
    {
        FinishTrigger.instance.Confetti();
    }
}
