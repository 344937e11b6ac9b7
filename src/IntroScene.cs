/*
 * Base class for an intro scene. The host sets OnFinished, and NotifyOnFinished invokes it if one
 * is set, which lets a subclass or a relay report completion.
 */
using UnityEngine;

public delegate void IntroCallback ();

public abstract class IntroScene : MonoBehaviour
{
    public IntroCallback OnFinished { get; set; }

    public abstract void Initialize();

    public abstract void Play();

    public abstract void Destroy();



    public void NotifyOnFinished ()
    {
        if (OnFinished != null)
        {
            OnFinished();
        }
    }
}
