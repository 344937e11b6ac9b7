/*
 * Holds the fixed, ordered list of passable level names and answers lookups by index and by
 * successor. Each lookup returns null when no such level exists.
 */
using UnityEngine;


public static class PassableLevelsRegistry{   
    static string[] PassableLevels = { "PassableLevel01",
                                       "PassableLevel02",
                                       "PassableLevel03",
                                       "PassableLevel04",
						               "PassableLevel05"};

    public static string GetLevelByIndex(int _index){
        // Only the upper bound is checked, so the index must not be negative.
        if (_index < PassableLevels.Length){
            return PassableLevels[_index];
        }
        return null;
    }

    /// <summary>
    /// For PassableLevel02 this returns PassableLevel03. For the last level or an unknown name it
    /// returns null.
    /// </summary>
    public static string GetNextPassableLevel(string _current_level_name){
        for (int i = 0; i < PassableLevels.Length; i++){
            if(PassableLevels[i] == _current_level_name){
                if (i + 1 < PassableLevels.Length) {
                    return PassableLevels[i + 1];
                }
                return null;
            }
        }
        return null;
    }

    public static int GetLevelsLength(){
        return PassableLevels.Length;
    }
}
