/*
 * Tears down the intro's two scene objects while keeping the animated camera, then forces garbage
 * collection and unloads assets that are no longer referenced.
 */
using UnityEngine;
using System;


public class SceneControllerIntro : MonoBehaviour, ISceneControllerDestroyable
{
    public GameObject sceneA;
    public GameObject sceneB;
    public GameObject animatedCamera;

    public void DestroyScene()
    {
        DestroyScenes();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        Debug.Log("Unload intro sources");
    }

    private void DestroyScenes()
    {
        // The camera is detached first, so destroying its former parent does not destroy the
        // camera too.
        animatedCamera.transform.parent = null;
        animatedCamera.SetActive(true);

        DestroyImmediate(sceneA);
        DestroyImmediate(sceneB);

        sceneA = null;
        sceneB = null;
    }
}
