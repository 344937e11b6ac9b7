/*
 * Enumerates the game's scenes and screens, ending with None as the value for no scene.
 */
using UnityEngine;

public enum Scenes
{
    Intro, 
    Gameplay,
    Tutorial,
    GameMode,
    EasyLevelsStore,
    HardcoreLevelsStore,
    ArcadeLevelsStore,
    CharactersStore,
    CoinsStore,
    EndlessDebriefFullscreen,
    PassableDebriefFullscreen,
    Gift,
    Gamble,
    CalmPhoneTutor,
    None
}
