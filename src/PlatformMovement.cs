/*
 * Moves the object along its local x axis at 4 units per second, regardless of frame rate.
 */
using UnityEngine;

public class PlatformMovement : MonoBehaviour
{
    public Rigidbody rb;

	void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Translate(Time.deltaTime * 4, 0.0f, 0.0f);
    }
}
