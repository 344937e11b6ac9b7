/*
 * Runs the characters store scene: on start it plays store audio, opens the sliding store at the
 * index left in AvatarMessage, shows the stored coin count and reveals the coins and back button
 * in steps. Buttons and the Escape key leave for the gamble, coins or previous store scene through
 * TransitionController, which picks the target from GameModeMessage and PassableStoreBookmark.
 * When a purchase lacks coins, the coins display blinks and the player is sent to the coins store.
 * AudioController is checked for null on most paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharactersStore : MonoBehaviour
{
    #region Variables

    // Singleton
    public static CharactersStore instance;

    // Coins
    public TextMesh coinsUI;
    /// <summary>
    /// Both animated objects start hidden in Awake and are switched on later by ShowUI_Coroutine.
    /// </summary>
    public GameObject animatedBackButtonObject;
    public GameObject animatedCoinsObject;
    public AlignObjectWithTextMesh coinsTextAligner;
    public GameObject coinsParentObject;

    // Characters
    public List<CharactersStoreKit> characterKits;

    // Miscs
    public GameObject buttonsManager;
    public GameObject swipesManager;

    #endregion

    #region Control

    /// <summary>
    /// Switching off both input managers blocks taps and swipes until EnableControl turns them back
    /// on; nothing counts calls, so one Enable undoes any number of Disables.
    /// </summary>
    public void DisableControl()
    {
        buttonsManager.SetActive(false);
        swipesManager.SetActive(false);
    }

    public void EnableControl()
    {
        buttonsManager.SetActive(true);
        swipesManager.SetActive(true);
    }

    #endregion

    #region Initialize

    void Awake()
    {
        animatedBackButtonObject.SetActive(false);
        animatedCoinsObject.SetActive(false);

        Singleton();
    }

    void Singleton()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// ApplyBookmark must run before DestroyAvatarMessage, because it reads the index from the
    /// message object that the next call destroys; the coin text is set at once, while the coins
    /// object itself appears 0.2 s later.
    /// </summary>
    void Start()
    {
        ProcessAudioOnCharaterStoreStart();
        ApplyBookmark();
        DestroyAvatarMessage();

        StartCoroutine(ShowUI_Coroutine());
        UpdateCoinsUI();

        SendAnalytics();
        EveryplayStopRecording();
    }

    /// <summary>
    /// Asks BillingManager to reconnect while IsConnected is still false, which lasts until its
    /// products are retrieved; BillingManager.instance must exist here.
    /// </summary>
    void CheckBillingManager()
    {
        if(CylaLin.BillingManager.instance.IsConnected() == false)
        {
            CylaLin.BillingManager.instance.TryReconnect();
        }
    }

    #endregion 

    #region Analytics

    void SendAnalytics()
    {
        AnalyticsManager.SendAnalyticsNavigation("Characters Store");
    }

    void EveryplayStopRecording()
    {
        EveryplayManager.EveryplayStopRecording();
    }
			
    #endregion 

    #region Audio

    void ProcessAudioOnCharaterStoreStart()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.PlayTransitionWhoosh();
            AudioController.instance.PlayCharacterStoreMusic();
        }
    }
			
    #endregion 

    #region Bookmark

    void ApplyBookmark()
    {
        if(AvatarMessage.instance != null)
        {
            // A message left by another scene makes the sliding store open at that index; without
            // one, the store keeps its default position.
            SlidingStore.instance.GoToIndex(AvatarMessage.instance.index);
        }
    }

    void DestroyAvatarMessage()
    {
        if(AvatarMessage.instance != null)
        {
            Destroy(AvatarMessage.instance.gameObject);
        }
    }
			
    #endregion 

    #region UI

    /// <summary>
    /// Creates CoinsStorage first when the scene has none, so opening this store directly still
    /// shows a number.
    /// </summary>
    int ReadCoinsData()
    {
        int coins = 0;

        if (CoinsStorage.instance != null)
        {
            coins = CoinsStorage.instance.GetCoins();
        }
        else
        {
            CoinsStorage.Create();
            coins = CoinsStorage.instance.GetCoins();
        }

        return coins;
    }

    public void UpdateCoinsUI()
    {
        int coins = ReadCoinsData();
        coinsUI.text = coins.ToString();
        coinsTextAligner.Align();
    }

    void AlignCoinsText()
    {
        coinsTextAligner.Align();
    }

    public void OnNotEnoughtCoins()
    {
        StartCoroutine(Coroutine_NotEnoughtCoins());
    }

    /// <summary>
    /// Toggles the coins display six times, 0.1 s apart, for about 0.6 s of blinking; an even count
    /// returns it to its starting state, and it is then forced on before the jump to the coins
    /// store.
    /// </summary>
    IEnumerator Coroutine_NotEnoughtCoins()
    {
        int _times = 6;

        for(int i = 0; i < _times; ++i)
        {
            coinsParentObject.SetActive(!coinsParentObject.activeInHierarchy);
            yield return new WaitForSeconds(0.1f);
        }

        coinsParentObject.SetActive(true);
        GoToCoinsStore();

        yield return null;
    }

    #endregion

    #region Buttons
			
    /// <summary>
    /// The click sound plays before the switch; ProcessSoundOnExit then plays a second click and
    /// stops the store music.
    /// </summary>
    public void OnGambleButton()
    {
        Debug.Log("going to gamble");
        ButtonClickSound();
        TransitionController.Instance.SwitchScene(Scenes.Gamble);
        ProcessSoundOnExit();
    }

    public void OnHomeButton()
    {
        LoadStoreUsingGameModeMessage();
        ProcessSoundOnExit();
    }

    public void OnCoinsButton()
    {
        GoToCoinsStore();
    }

    /// <summary>
    /// Leaves a CoinsStoreMessage naming this store as the entry point before switching scenes, so
    /// the coins store knows where the player came from.
    /// </summary>
    void GoToCoinsStore()
    {
        ButtonClickSound();
        StopCharactersStoreMusic();
        CoinsStoreMessage.CreateMessage(CoinsStoreEntry.CharactersStore);
        TransitionController.Instance.SwitchScene(Scenes.CoinsStore);
    }

    #endregion

    #region Audio

    void ButtonClickSound()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.PlayUIButtonClick();
        }
    }

    void StopCharactersStoreMusic()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.StopCharacterStoreMusic();
        }
    }

    void ProcessSoundOnExit()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.PlayUIButtonClick();
            AudioController.instance.StopCharacterStoreMusic();
        }
    }

    #endregion

    #region BackButton
        
    /// <summary>
    /// Passable mode goes on to OpenPassableLevelsStore and Endless to the arcade levels store; any
    /// other mode switches no scene, and with no GameModeMessage the game mode screen is used.
    /// </summary>
    void LoadStoreUsingGameModeMessage()
    {
        if (GameModeMessage.instance != null)
        {
            if (GameModeMessage.instance.currentGameMode == GameMode.Passable)
            {
                OpenPassableLevelsStore();
            }
            else if (GameModeMessage.instance.currentGameMode == GameMode.Endless)
            {
                TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);
            }
        }
        else
        {
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
    }

    /// <summary>
    /// PassableStoreBookmark picks between the hardcore and easy level stores; without a bookmark
    /// the fallback is again the game mode screen.
    /// </summary>
    void OpenPassableLevelsStore()
    {
        if (PassableStoreBookmark.instance != null)
        {
            if (PassableStoreBookmark.instance.isHardMode)
            {
                TransitionController.Instance.SwitchScene(Scenes.HardcoreLevelsStore);
            }
            else
            {
                TransitionController.Instance.SwitchScene(Scenes.EasyLevelsStore);
            }
        }
        else
        {
            TransitionController.Instance.SwitchScene(Scenes.GameMode);
        }
    }

    #endregion

    #region Audio
			
    /// <summary>
    /// Unlike the other audio helpers, this one does not check AudioController.instance, so an
    /// AudioController must be present.
    /// </summary>
    public void OnSwipeSound()
    {
        AudioController.instance.PlaySwipe();
    }

    #endregion

    #region UI

    /// <summary>
    /// Staggers the reveal: coins appear 0.2 s after start and the back button 0.3 s after that,
    /// 0.5 s in total.
    /// </summary>
    IEnumerator ShowUI_Coroutine()
    {
        yield return new WaitForSeconds(0.2f);
        ShowCoins();

        yield return new WaitForSeconds(0.3f);
        ShowBackButton();

        yield return null;
    }

    void ShowBackButton()
    {
        animatedBackButtonObject.SetActive(true);
    }

    void ShowCoins()
    {
        animatedCoinsObject.SetActive(true);
    }
			
    #endregion 

    #region UpdateFunctions

    void Update()
    {
        BackByEscapeButton();
    }

    // Handle escape button to go back to home screen
    void BackByEscapeButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnHomeButton();
        }
    }
			
    #endregion 

} // CharactersStore class
