/*
 * Defines gambling outcome categories, chicken rarities and concrete outcomes, plus the delegate
 * that reports one result.
 */
using UnityEngine;

namespace Gambling
{  
    public enum CommonResultType
    {
        NewChicken,
        Duplicate,
        Coins
    }

    public enum ChickenRarityType
    {
        Regular,
        Rare,
        Epic
    }

    public enum ConcreteResultType
    {
        ChickenClassic,
        ChickenPale,
        ChickenHuman,
        ChickenZelda,
        ChickenSuperman,
        ChickenCop,
        ChickenBlondy,
        ChickenDumb,
        ChickenBatman,
        ChickenHypno,
        ChickenRambo,
        ChickenGreenish,
        ChickenKid,
        ChickenUfo,
        ChickenPinky,
        CoinsFew,
        CoinsMiddle,
        CoinsMany
    }

    /// <summary>
    /// Carries both the broad category and the specific outcome; nothing in these types ties a
    /// concrete value to a matching category.
    /// </summary>
    public delegate void GamblingResult(CommonResultType _commonResultType, ConcreteResultType _concreteResultType);
}
