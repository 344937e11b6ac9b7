/*
 * Enumerates three scenario values: Passable, Both and UnlockingEndless.
 */
using UnityEngine;

public enum GameModeScenario
{ 
    Passable, 
    Both, 
    UnlockingEndless 
}
