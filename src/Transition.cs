/*
 * Enumerates transition kinds, several named after the scenes they lead into, with None last.
 */
using UnityEngine;

public enum Transition
{
    Logo,
    Tutorial,
    Romb,
    Slide,
    Fade,
    GameMode,
    CharactersStore,
    EasyLevelsStore,
    HardcoreLevelsStore,
    ArcadeLevelsStore,
    CoinsStore,
    EndlessDebrief,
    PassableDebrief,
    Gift,
    Gamble,
    CalmPhoneTutor,
    None
}
