/*
 * Declares a scene controller that can disable its scene's controls.
 */
using UnityEngine;

public interface ISceneControllerDisableable
{
    void DisableSceneControl();
}
