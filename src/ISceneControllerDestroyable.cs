/*
 * Declares a scene controller that can tear down its scene.
 */
using UnityEngine;

public interface ISceneControllerDestroyable
{
    void DestroyScene();
}
