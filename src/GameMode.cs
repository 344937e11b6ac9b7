/*
 * Enumerates the two game modes, Endless and Passable.
 */
using UnityEngine;

public enum GameMode
{ 
    Endless,
    Passable
}
