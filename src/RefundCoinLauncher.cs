/*
 * Throws a spawned refund coin. On Start it registers with GamblingAnimation for cleanup, picks a
 * random direction (sideways ±1.2, up 1 to 1.5, forward 0.5 to 1.5), pushes the coin by that times
 * multiplier, and adds a fixed spin.
 */
using UnityEngine;

public class RefundCoinLauncher : MonoBehaviour {

	public Vector3 velocity;
	public Rigidbody rigidbodyComponent;
	public float multiplier;

	// Use this for initialization
	void Start () {
		AddToList ();
		RandomizeVelocity ();
		rigidbodyComponent.AddForce (velocity*multiplier);
		AddTorque ();
	}

	void AddToList(){
		GamblingAnimation.instance.refundedCoins.Add (gameObject);
	}

	void RandomizeVelocity(){
		velocity = new Vector3 (Random.Range (-1.2f, 1.2f), Random.Range (1.0f, 1.5f), Random.Range (0.5f, 1.5f));
	}

	void AddTorque(){
		Vector3 _torque = new Vector3 (45f, 45f, 45f);
		rigidbodyComponent.AddTorque (_torque);
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnDrawGizmos(){
		Gizmos.DrawLine(transform.position, transform.position+velocity);
	}
}
