/*
 * Enumerates three grades for a passable level result, from Bad to Best.
 */
using UnityEngine;

public enum PassableLevelResult
{
    Bad,
    Regular,
    Best
}
