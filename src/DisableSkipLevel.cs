/*
 * While an instance exists in the scene, the passable debrief offers no paid level skip.
 */
using UnityEngine;

public class DisableSkipLevel : MonoBehaviour {
    #region Singleton

    public static DisableSkipLevel instance;
    void Awake() {
        Singleton();
    }

    private void Singleton() {
        if (instance == null) {
            instance = this;
        }
    }

    #endregion
}
