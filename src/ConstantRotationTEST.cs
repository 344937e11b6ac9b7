/*
 * Spins a rigidbody about negative Z with torque each frame, either scaled by frame time or fixed.
 */
using UnityEngine;

public class ConstantRotationTEST : MonoBehaviour {

	public bool deltaTime = false;
	public Rigidbody rb;
	public float value;

	void Start()
	{
		// Caps frame rate at 60, so the fixed torque per frame gives a steadier spin.
		Application.targetFrameRate = 60;
	}

	void Update () 
	{
		if (deltaTime) 
		{
			rb.AddTorque(new Vector3 (0f, 0f, -value * Time.deltaTime));
		}
		else
		{
			rb.AddTorque(new Vector3 (0f, 0f, -15f));
		}
	}
}
