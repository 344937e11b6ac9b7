/*
 * Each physics step moves the object Time.deltaTime × speed of the remaining way to the target;
 * for example, 0.02 × 5 covers 10%.
 */
using UnityEngine;

public class FollowToObject : MonoBehaviour {

	public Transform targetObj;
	public float speed;

	private void FixedUpdate() {
		Follow();
	}

	private void Follow() {
		if (targetObj != null) {
			transform.position = Vector3.Lerp(transform.position, targetObj.position, Time.deltaTime * speed);
		}
	}
}
