/*
 * A one-shot pit. The first collider to enter the trigger activates it. If the character is active
 * and the hero is alive at that moment, it reports a pit fall to Handles.
 */
using UnityEngine;
public class PitTrigger : MonoBehaviour {
    private bool isActivated = false;

    private void OnTriggerEnter(Collider coll){
		Activate();
    }
	
	private void Activate(){
		// Activation is permanent even when the player is not alive, so any later entry does
		// nothing.
		if (!isActivated) {
			isActivated = true;
			OnActivated();
		}
	}

	private void OnActivated(){
		if (IsPlayerAlive()) {
			Debug.Log("TRIGGERED");
			KillCharacter();
		}
	}

	private bool IsPlayerAlive(){
		if (AbstractPlayableCharacter.instance.IsCharacterActive && GameplayData.instance.isHeroAlive) {
			return true;
		}
		return false;
	}

	private void KillCharacter(){
		Handles.instance.OnPlayerFallIntoPit();
	}
}
