/*
 * SlideOut plays the "slideout" clip and destroys the object after a fixed one second, whatever
 * the clip's length.
 */
using UnityEngine;
using System.Collections;

public class TransitionLogoOut : MonoBehaviour
{
    public Animation animationComponent;

    public void SlideOut ()
    {
        StartCoroutine (Slideout_Coroutine());
    }

    IEnumerator Slideout_Coroutine()
    {
        animationComponent.Play ("slideout");
        yield return new WaitForSeconds(1.0f);
        Destroy (gameObject);
        yield return null;
    }

}
