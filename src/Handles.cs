/*
 * Routes gameplay events to Procedures, AudioController, GameplayData and coin storage, branching
 * on the game mode that GameplayInstantiator sets. Start begins the round, runs the mode-specific
 * level start, and then binds its handlers into the playable character's delegate fields. For that
 * reason, Procedures and the character must already exist when Start runs. Other scripts call the
 * public handlers for finishing, pits, coins and closed interstitials. The isFinished flag is set
 * once the hero finishes alive, and from then on collisions and triggers no longer cancel warped
 * time.
 */
using UnityEngine;

public class Handles : MonoBehaviour
{
    [SerializeField] public static Handles instance;
    [SerializeField] public GameMode gamemode;

    private bool isFinished = false;

    private void Awake()
    {
        isFinished = false;
        instance = this;
    }

	void Start ()
    {
        OnRoundStart();
        InitializeGameModeSpecifics();

        HandleAbstractCharacterDelegates();
	}
	
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Procedures.instance.WarpTimeImmediate(1.0f);
        }
    }

    private void OnRoundStart()
    {
        Procedures.instance.RoundStart();
    }

    private void InitializeGameModeSpecifics()
    {
        // A mode that is neither Endless nor Passable skips every mode-specific step here and in
        // the other branches.
        if (gamemode == GameMode.Endless)
        {
            Procedures.instance.Level_Start_Endless();
        }
        else if(gamemode == GameMode.Passable)
        {
            Procedures.instance.Level_Start_Passable();
        }
    }

    private void HandleAbstractCharacterDelegates()
    {
        // Each assignment replaces whatever handler was there before rather than adding to it, so
        // this Handles becomes the sole receiver of these character events.
        AbstractPlayableCharacter.instance.onJump = OnPlayerJump;
        AbstractPlayableCharacter.instance.onDeath = OnPlayerLose;
        AbstractPlayableCharacter.instance.onSlowdown = OnPlayerSlowdown;
        AbstractPlayableCharacter.instance.onDramaticDeath = OnPlayerDeathDramatic;
        AbstractPlayableCharacter.instance.onWeakDeathImpact = OnPlayerImpactWeak;
        AbstractPlayableCharacter.instance.onHardDeathImpact = OnPlayerImpactHard;
        AbstractPlayableCharacter.instance.onCoinCollectedWhenGettingAltitude = OnCoinCollectedWhenGettingAltitude;
        AbstractPlayableCharacter.instance.onTrampolineJump = OnPlayerTrampolineJump;

        AbstractPlayableCharacter.instance.onCharacterCollides = OnCharacterCollides;
        AbstractPlayableCharacter.instance.onCharacterTriggers = OnCharacterTriggers;

        AbstractPlayableCharacter.instance.onCharacterKilledBySaw = OnPlayerKilledBySaw;
    }

    public void OnBulletTimeStart()
    {
    }

    public void OnBulletTimeEnd()
    {
    }
    
    public void OnInterstitialClosed()
    {
        if(gamemode == GameMode.Endless)
        {
            Procedures.instance.OnInterstitialClosedInEndless();
        }
        else if(gamemode == GameMode.Passable)
        {
            Procedures.instance.OnInterstitialClosedInPassable();
        }
    }

    public void OnPlayerFinished()
    {
        // A finish counts only while the hero is alive. A finish after death does nothing, and
        // isFinished stays false.
        if (GameplayData.instance.isHeroAlive)
        {
            isFinished = true;

            Procedures.instance.OnPlayerFinished();
        }
    }

    public void OnPlayerJump()
    {
        // Every jump uses up one tap and, in Endless, adds 1 to the score. Trampoline jumps come
        // through here too, so three jumps of either kind add 3.
        GameplayData.instance.DecreaseAmountOfTaps();

        AudioController.instance.PlayJump();

        if (gamemode == GameMode.Endless)
        {
            Procedures.instance.AddScore(1);
            Procedures.instance.RedrawScore();
        }
    }

    private void OnPlayerDeathDramatic()
    {
        // Any existing warp is cleared before the 0.3 warp is applied, after the dramatic-death
        // input listener is created.
        Procedures.instance.CreateDramaticDeathInputListener();
        Procedures.instance.UnwarpWarpedTime();
        Procedures.instance.WarpTime(0.3f);
    }


    private void OnPlayerLose()
    {
        // Shared loss handling runs first, then the mode-specific loss.
        Procedures.instance.PlayerLoseCommon();

        OnPlayerLoseDependGamemode();
    }

    void OnPlayerLoseDependGamemode()
    {
        if (gamemode == GameMode.Endless)
        {
            Procedures.instance.Player_Lose_Endless();
        }
        else if (gamemode == GameMode.Passable)
        {
            Procedures.instance.Player_Lose_Passable();
        }
    }

    public void OnPlayerFallIntoPit()
    {
        // A pit fall skips PlayerLoseCommon and runs the pit procedure in its place, then the same
        // mode-specific loss.
        Procedures.instance.OnPlayerFallIntoPit();
        OnPlayerLoseDependGamemode();
    }

    void OnPlayerTrampolineJump()
    {
        Debug.Log("on trampoline jump");

        OnPlayerJump();
    }

    void OnPlayerKilledBySaw()
    {
        AudioController.instance.PlaySawDeath();
    }

    void OnPlayerSlowdown()
    {
        AudioController.instance.PlayTwist();
    }

    void OnPlayerImpactWeak()
    {
        Procedures.instance.ShakeCameraWeak();
    }

    void OnPlayerImpactHard()
    {
        Procedures.instance.ShakeCameraHard();
    }

    public void OnCoinCollected()
    {
        AudioController.instance.PlayCoinCollecting();

        // Each receiver is null-checked, so the coin sound still plays when storage, the coins UI
        // or the passable parameters are absent. In Passable, the level's remaining-coin count
        // drops by one.
        if(CoinsStorage.instance != null)
        {
            CoinsStorage.instance.AddCoins(1);
        }

        if(CoinsUIGameplay.instance != null)
        {
            CoinsUIGameplay.instance.UpdateUI();
        }

        if (gamemode == GameMode.Passable)
        {
            if (PassableParametersObject.instance != null)
            {
                PassableParametersObject.instance.DecreaseCoins();
            }
        }
    }

    void OnCoinCollectedWhenGettingAltitude()
    {
        // Time is warped only when no TimeWarpDisabledZone instance is alive.
        if (TimeWarpDisabledZone.instance == null)
        {
            Procedures.instance.WarpTime(0.3f);
        }
    }

    void OnCharacterCollides()
    {
        // After a finish, collisions and triggers leave warped time untouched.
        if (isFinished == false)
        {
            Procedures.instance.UnwarpWarpedTime();
        }
    }

    void OnCharacterTriggers()
    {
        if (isFinished == false)
        {
            Procedures.instance.UnwarpWarpedTime();
        }
    }

    public void OnButtonReplay()
    {

    }

    public void OnButtonHeroes()
    {

    }

    public void OnButtonLevels()
    {

    }

    public void OnButtonLeaders()
    {

    }

    public void OnButtonSound()
    {

    }
}
