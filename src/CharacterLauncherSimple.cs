/*
 * Waits for a left click on the right half of the screen while no navigation popup exists, then
 * unfreezes the player's rigidbody, pushes it with either inspector-set or fixed force and torque,
 * switches the face to action and destroys itself, so the launch happens once.
 */
using UnityEngine;

public class CharacterLauncherSimple : MonoBehaviour
{
	public Rigidbody playerPhysics;
	public bool specialValues;
	public bool disableTorqueLimit;
	public Vector3 force;
	public Vector3 torque;
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0)) {
			if (Input.mousePosition.x > Screen.width / 2 && ! IsNavigationPopapActive()) {
				Handles.instance.OnPlayerJump();
				LaunchCharacterRigidbody();
				DestroyLauncher();
			}
		}
	}

	bool IsNavigationPopapActive(){
		if (NavigationPopup.instance != null) {
			return true;
		}
		else{
			return false;
		}
	} 

	public void LaunchCharacterRigidbody()
	{
		playerPhysics.isKinematic = false;
		if (specialValues) {
			if (disableTorqueLimit) {
				Debug.Log ("disable torque limit");
				// Raising the cap lets the inspector torque spin the body faster than the default
				// angular limit.
				playerPhysics.maxAngularVelocity = 1000f;
			}
			playerPhysics.AddForce (force);
			playerPhysics.AddTorque (torque);
		} else {
			// Fixed launch: 700 to the right and 2000 up, with a negative z torque.
			playerPhysics.AddForce(new Vector3(700, 2000, 0));
			playerPhysics.AddTorque(new Vector3(0, 0, -600));
		}
		AbstractPlayableCharacter.instance.MakeActionFace ();
	}
	
	void DestroyLauncher()
	{
		Destroy(gameObject);
	}
}
