/*
 * Declares a scene controller that can persist its scene data.
 */
using UnityEngine;

public interface ISceneControllerSaveable
{
    void SaveSceneData();
}
