/*
 * Raises an Image's alpha each frame and, once it passes 1, tells TransitionController the
 * transition is finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TransitionFadedSprite : MonoBehaviour {

    // Image with fading effect for transition

    public Image fadingSpriteObject;

    private bool _isComplete = false;


    void Update() {

        // FADING

        Color _color = fadingSpriteObject.color;

        if (!_isComplete) {
            if (_color.a > 1) {
                // Set before the callback so later frames never call OnTransitionFinished again.
                _isComplete = true;

                if (TransitionController.Instance != null) {
                    TransitionController.Instance.OnTransitionFinished();
                } else {
                    throw new System.Exception("TransitionAnimated: TransitionController not found");
                }
            } else {
                // At 60 fps each frame adds about 0.17, so from zero the threshold is crossed in
                // about seven frames.
                _color.a += Time.deltaTime * 10;
                fadingSpriteObject.color = _color;
            }
        }
    }
}
