/*
 * Keeps one instance across scene loads, holding the Scenes value in sceneToOpen. Awake destroys
 * any later copy immediately, so the first instance's value is kept.
 */
using UnityEngine;

public class OpenSceneAfterFinished : MonoBehaviour
{
    public static OpenSceneAfterFinished instance;

    public Scenes sceneToOpen;

    void Awake ()
    {
        Singleton ();
    }

    void Singleton()
    {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad (gameObject);
        } else {
            DestroyImmediate (gameObject);
        }
    }
}
