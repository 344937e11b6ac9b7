/*
 * Player progress record persisted by PlayerStatistics. It holds the launch count, finished
 * levels, tutorial and rating flags, the launch at which the rate popup was last shown, and the
 * mode unlock and notification flags. Fields are private and reached through properties or paired
 * methods, where the overload taking a bool writes and the one without reads.
 */
using System;
using UnityEngine;

[Serializable]
public class StatisticsSerializableData
{
    int _amountOfLaunches;
    bool _isTutorialWatched;
    bool _isAppRated;
    int _levelsFinishedCount;
    int _rateAppShownAt;
    bool _isArcadeModeUnlocked;
    bool _isHardcoreModeUnlocked;
    bool _isPlayerNotifiedAboutArcadeMode;
    bool _isPlayerNotifiedAboutHardcoreMode;

    public StatisticsSerializableData ()
    {
        // A fresh record counts the current launch as the first and treats the rate popup as shown
        // at launch 1.
        _rateAppShownAt = 1;
        _amountOfLaunches = 1;
        _levelsFinishedCount = 0;
        _isTutorialWatched = false;
        _isAppRated = false;
        _isArcadeModeUnlocked = false;
        _isHardcoreModeUnlocked = false;
        _isPlayerNotifiedAboutArcadeMode = false;
        _isPlayerNotifiedAboutHardcoreMode = false;
    }

    public bool IsAppRated
    {
        get
        {
            return _isAppRated;
        }
        set
        {
            _isAppRated = value;
        }
    }

    public int RateAppShownAt
    {
        get
        {
            return _rateAppShownAt;
        }
        set
        {
            _rateAppShownAt = value;
        }
    }

    /// <summary>
    /// More than 5 means 6 or more finished levels; for example, a count of 3 qualifies for
    /// hardcore but not for arcade.
    /// </summary>
    public bool IsFinishedLevelsEnoughtForArcadeMode ()
    {
        if (_levelsFinishedCount > 5) {
            return true;
        }
        return false;
    }

    public bool IsFinishedLevelsEnoughtForHardcoreMode ()
    {
        // Needs 2 or more finished levels, a lower bar than arcade.
        if (_levelsFinishedCount > 1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The unlock flags are stored separately from the count checks above, and nothing in this
    /// class sets them from the count.
    /// </summary>
    public bool IsHardcoreModeUnlocked ()
    {
        return _isHardcoreModeUnlocked;
    }

    public void IsHardcoreModeUnlocked (bool _isUnlocked)
    {
        _isHardcoreModeUnlocked = _isUnlocked;
    }

    public bool IsArcadeModeUnlocked ()
    {
        return _isArcadeModeUnlocked;
    }

    public void IsArcadeModeUnlocked (bool _isUnlocked)
    {
        _isArcadeModeUnlocked = _isUnlocked;
    }

    public bool IsPlayerNotifiedAboutHardcoreMode ()
    {
        return _isPlayerNotifiedAboutHardcoreMode;
    }

    public void IsPlayerNotifiedAboutHardcoreMode (bool _isNotified)
    {
        _isPlayerNotifiedAboutHardcoreMode = _isNotified;
    }

    public bool IsPlayerNotifiedAboutArcadeMode ()
    {
        return _isPlayerNotifiedAboutArcadeMode;
    }

    public void IsPlayerNotifiedAboutArcadeMode (bool _isNotified)
    {
        _isPlayerNotifiedAboutArcadeMode = _isNotified;
    }

    public int GetLevelsFinishedCount ()
    {
        return _levelsFinishedCount;
    }

    /// <summary>
    /// No range check is made, so any int, including a negative one, is stored.
    /// </summary>
    public void SetLevelsFinishedCount (int _value)
    {
        _levelsFinishedCount = _value;
    }

    public int GetAmountOfLaunches ()
    {
        return _amountOfLaunches;
    }

    public void SetAmountOfLaunches (int _value)
    {
        _amountOfLaunches = _value;
    }


    public bool IsTutorialWatched ()
    {
        return _isTutorialWatched;
    }

    public void IsTutorialWatched (bool _isWatched)
    {
        _isTutorialWatched = _isWatched;
    }
}
