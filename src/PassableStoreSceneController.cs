/*
 * Lets a passable store scene be disabled by deactivating its touch listener and buttons manager
 * objects.
 */
using UnityEngine;

public class PassableStoreSceneController : MonoBehaviour, ISceneControllerDisableable
{
    public GameObject touchListener;
    public GameObject buttonsManager;

    public void DisableSceneControl()
    {
        touchListener.SetActive(false);
        buttonsManager.SetActive(false);
    }
}
