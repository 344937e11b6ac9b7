/*
 * Forwards a finish call to the subscribed intro scene, which then invokes that scene's callback.
 */
using UnityEngine;

public class IntroSceneObserver : MonoBehaviour
{
    public IntroScene subscriber;

    public void OnFinished ()
    {
        subscriber.NotifyOnFinished();
    }
}
