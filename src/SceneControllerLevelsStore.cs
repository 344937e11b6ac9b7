/*
 * Implements the save, disable and destroy scene-controller interfaces with bodies that only write
 * a log message per call.
 */
using UnityEngine;

public class SceneControllerLevelsStore : MonoBehaviour, ISceneControllerSaveable, ISceneControllerDisableable, ISceneControllerDestroyable{
    public void SaveSceneData(){
        Debug.Log("Saving scene");
    }

    public void DisableSceneControl(){
        Debug.Log("Disabling control");
    }

    public void DestroyScene(){
        Debug.Log("Destroying scene");
    }
}
