/*
 * Plays its Animation on Start and polls it each frame. On the first frame it is no longer
 * playing, it reports to TransitionController once, or throws if no controller exists.
 */
using System;
using UnityEngine;

public class TransitionAnimated : MonoBehaviour
{
    public Animation animatedObject;

    /// <summary>
    /// Limits the report to one call, since isPlaying stays false after the clip ends.
    /// </summary>
    bool _isComplete;

    void Start()
    {
        animatedObject.Play ();
    }

    void Update ()
    {
        if (!_isComplete && !animatedObject.isPlaying) {
            _isComplete = true;
            if (TransitionController.Instance != null) {
                TransitionController.Instance.OnTransitionFinished ();
            } else {
                throw new Exception ("TransitionAnimated: TransitionController not found");
            }
        }
    }
}
