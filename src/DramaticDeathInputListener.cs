/*
 * While the left mouse button is held, asks Procedures every frame to undo any time warp.
 */
using UnityEngine;

public class DramaticDeathInputListener : MonoBehaviour {
    void Start(){
        Debug.Log("Dramatic death input listener created");
    }

    void Update(){
        ListenInput();
    }

    private void ListenInput(){
        // Uses GetMouseButton, not GetMouseButtonDown, so the call repeats on every held frame.
        if (Input.GetMouseButton(0)){
            Procedures.instance.UnwarpWarpedTime();
        }
    }
}
