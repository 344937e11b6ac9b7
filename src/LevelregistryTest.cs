/*
 * Logs the registry's level count, its last level and the level after PassableLevel01, currently
 * 5, PassableLevel05 and PassableLevel02.
 */
using UnityEngine;

public class LevelregistryTest : MonoBehaviour
{
	void Start()
    {
        Debug.Log(PassableLevelsRegistry.GetLevelsLength().ToString());
        Debug.Log(PassableLevelsRegistry.GetLevelByIndex(PassableLevelsRegistry.GetLevelsLength() - 1));
        Debug.Log(PassableLevelsRegistry.GetNextPassableLevel("PassableLevel01"));

    }
}
