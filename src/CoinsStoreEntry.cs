/*
 * Enumerates coin store entry points, with None as the value for no entry point.
 */
using UnityEngine;

public enum CoinsStoreEntry
{
    PassableLevelsStore,
    HardcoreLevelsStore,
    ArcadeLevelsStore,
    CharactersStore,
    Gamble,
    None
}
