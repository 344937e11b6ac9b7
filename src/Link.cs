/*
 * Copies the target's local position and rotation onto this object every frame.
 */
using UnityEngine;

public class Link : MonoBehaviour
{
	public Transform target;

	void Start()
	{

	}

	void Update()
	{
		Follow();
	}

	private void Follow()
	{
		transform.localPosition = target.localPosition;
		transform.localEulerAngles = target.localEulerAngles;
	}
}
