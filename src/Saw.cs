/*
 * Spins the mesh by angularVelocity degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Saw : MonoBehaviour {
    public Vector3 angularVelocity;
    public Transform meshTransform;

	void Update () {
        Turn();
	}

    void Turn()
    {
        meshTransform.Rotate(angularVelocity * Time.deltaTime);
    }
}
