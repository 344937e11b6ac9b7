/*
 * A Button3D that shows its pressed state by swapping two GameObjects. PressingAction hides
 * defaultObject and shows pressedObject, and ReleasingAction reverses this.
 */
using UnityEngine;

public class Button3DSwapObject : Button3D
{
    [Header("Swaping Objects")]
    public GameObject defaultObject;
    public GameObject pressedObject;

    public override void PressingAction(){
        defaultObject.SetActive(false);
        pressedObject.SetActive(true);
    }
    
    public override void ReleasingAction(){
        defaultObject.SetActive(true);
        pressedObject.SetActive(false);
    }
}
