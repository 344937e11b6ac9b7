/*
 * Fires the Animator's punch trigger.
 */
using UnityEngine;

public class HandAnimated : MonoBehaviour {
    public Animator animatorComponent;

	public void Punch(){
		animatorComponent.SetTrigger("punch");
	}
}
