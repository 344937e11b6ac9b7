/*
 * Carries a chosen LevelSummary across scene loads on an object reachable through the static
 * instance. AddComponent runs Awake at once. If an instance already exists, the new object
 * destroys itself immediately, and the summary is written into the existing instance instead.
 */
using UnityEngine;

public class LevelSummaryMessage : MonoBehaviour 
{
    public static LevelSummaryMessage instance;

    public LevelSummary summary;

    public static void GenerateLevelSummaryMessage(LevelSummary _summary, bool _launchHardMode = false)
    {

        GameObject gameObject = new GameObject();
        gameObject.name = "Level Summary Message";
        gameObject.AddComponent<LevelSummaryMessage>();
        instance.summary = _summary;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    public void DeleteInstance ()
    {
        Destroy(this.gameObject);
    }

}
