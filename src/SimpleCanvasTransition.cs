/*
 * Reports a finished transition to the TransitionController singleton whenever OnFinished is
 * invoked.
 */
using UnityEngine;

public class SimpleCanvasTransition : MonoBehaviour
{
    public void OnFinished ()
    {
        TransitionController.Instance.OnTransitionFinished ();
    }
}
