/*
 * Marks the scene as one where the egg ability skips its time warp. The first zone to wake becomes
 * the static instance; later ones leave it unchanged.
 */
using UnityEngine;

public class TimeWarpDisabledZone : MonoBehaviour {
    public static TimeWarpDisabledZone instance;

    private void Awake(){
        Singleton();
    }

    private void Singleton(){
        if (instance == null){
            instance = this;
        }
    }
}
