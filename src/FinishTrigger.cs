/*
 * Reports the finish once: the first collider to enter disables this box trigger and tells Handles
 * the player finished. Confetti moves one particle system between two points and emits 20
 * particles at each.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {

	#region Singleton
	
	public static FinishTrigger instance;
	
	#endregion

	public Transform pointOfParticles1;
	public Transform pointOfParticles2;
	public ParticleSystem confettiParticles;

	public void Confetti() {
		confettiParticles.gameObject.SetActive(true);
		confettiParticles.transform.position = pointOfParticles1.position;
		confettiParticles.Emit(20);
		confettiParticles.transform.position = pointOfParticles2.position;
		confettiParticles.Emit(20);
	}

	private void Awake() {
		// Each new FinishTrigger overwrites instance, so it refers to the most recently awakened
		// one.
		instance = this;
	}
	
	private void OnTriggerEnter(Collider _coll) {
		BoxCollider triggerToSwitchOff = gameObject.GetComponent<BoxCollider>();
		triggerToSwitchOff.enabled = false;

		if (Handles.instance != null) {
			Handles.instance.OnPlayerFinished();
		}
	}
}
