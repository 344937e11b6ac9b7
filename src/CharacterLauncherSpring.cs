/*
 * While the mouse button is held, the horizontal axis winds an angle that tilts a pivot. On
 * release the player is placed at the launching pivot, unfrozen and thrown with force and torque
 * scaled by that angle, and this launcher deactivates itself.
 */
using UnityEngine;

public class CharacterLauncherSpring : MonoBehaviour 
{
	public Transform rotationalPivot;
	private float angle;
	public PlayableCharacter playerComponent;
	public Rigidbody playerPhysics;
	public Transform launchingPivot;

	void Start()
	{
	}
	
	void Update()
	{
		if (Input.GetMouseButton (0))
		{
			Springing ();
		}
		if(Input.GetMouseButtonUp(0))
		{
			Debug.Log ("Launch!");
			LaunchPlayer ();
		}
	}

	void Springing()
	{
		// A positive axis lowers the angle, and the clamps below keep it within 0 to 66 degrees.
		angle -= (Input.GetAxis ("Horizontal")/10);
		Debug.Log (angle);
		if (angle > 66f) 
		{
			angle = 66f;
		}
		if (angle < 0) 
		{
			angle = 0;
		}
		rotationalPivot.transform.eulerAngles = new Vector3 (0, 0, angle);
	}

	void LaunchPlayer()
	{
		playerComponent.gameObject.SetActive(true);
		playerPhysics.transform.position = launchingPivot.position;
		playerPhysics.transform.rotation = launchingPivot.rotation;
		playerPhysics.isKinematic = false;
		launchingPivot.gameObject.SetActive (false);
		Vector3 force = new Vector3 (30, 50, 0);
		// Example: an angle of 30 gives a force of (900, 1500, 0) and a z torque of -1200.
		playerPhysics.AddForce (force * angle);
		playerPhysics.AddTorque (0, 0, (-angle) * 40);
		gameObject.SetActive(false);
	}
}
