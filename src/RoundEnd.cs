/*
 * Maps the current score to a round ending: EndWith returns DebriefLite below 5 and DebriefDefault
 * from 5 up. The static instance is the last one awakened.
 */
using UnityEngine;

public class RoundEnd : MonoBehaviour
{
    public enum End
    {
        DebriefLite,
        DebriefHighScore,
        DebriefDefault,
        Interstitial,
        Prize
    }

    public static RoundEnd instance;

    void Awake()
    {
        instance = this;
    }

    public End EndWith()
    {
        if (GameplayData.instance.GetScore() < 5)
            return RoundEnd.End.DebriefLite;
        else
            return RoundEnd.End.DebriefDefault;
    }
}
