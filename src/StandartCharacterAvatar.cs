/*
 * Drives an avatar with a default mesh, an action mesh, a head transform and detachable body
 * fragments. The character switches between the two meshes for its poses. On death it hides both
 * meshes and releases each fragment as a free rigidbody, either thrown with the body's motion or
 * blasted away from a bomb position.
 */
using UnityEngine;

public class StandartCharacterAvatar : AbstractAvatar
{
	// Character game configuration data
	[Header("Character meshes")] public GameObject mesh_avatar_default = null;
	public GameObject mesh_avatar_action = null;
	public Transform headOfAvatar = null;
	public Rigidbody[] breakingBodyFragments = null;

	public override void SetDefaultAvatar()
	{
		mesh_avatar_action.SetActive (false);
		mesh_avatar_default.SetActive (true);
	}

	public override void SetActionAvatar()
	{
		mesh_avatar_action.SetActive (true);
		mesh_avatar_default.SetActive (false);
	}

	public override void HideAvatar()
	{
		// Renderers are disabled as well, so a later SetDefaultAvatar or SetActionAvatar
		// reactivates the meshes still invisible.
		mesh_avatar_default.GetComponent<Renderer>().enabled = false;
		mesh_avatar_action.GetComponent<Renderer>().enabled = false;
		mesh_avatar_action.SetActive(false);
		mesh_avatar_default.SetActive(false);
	}
	
	public override void UnhideAndThrowBodyParts(Vector3 _centerPosition, Vector3 _velocity, Vector3 _angularVelocity)
	{
		float force_min = 50f;
		float force_max = 100f;
		float torque_min = 50f;
		float torque_max = 100f;
		foreach(Rigidbody body_fragment in breakingBodyFragments)
		{
			body_fragment.gameObject.SetActive(true);
			body_fragment.GetComponent<Renderer>().enabled = true;
			// Unparenting keeps each fragment in the world, independent of the avatar hierarchy.
			body_fragment.transform.parent = null;
			body_fragment.isKinematic = false;
			// Each fragment gets the VAlgorithms velocity for its own position, scaled by a random
			// 50 to 100, and the passed spin scaled the same way as torque.
			body_fragment.AddForce(VAlgorithms.GetPointCentrifugalVelocity(transform.position, _velocity, _angularVelocity, body_fragment.transform.position, 0.12f) * Random.Range(force_min, force_max));
			body_fragment.AddTorque(_angularVelocity * Random.Range(torque_min, torque_max));
		}
	}

	public override void UnhideAndExplodeBodyParts(Vector3 _bombPosition, float power, float angularPower)
	{
		Vector3 torqueAxis = new Vector3 (0, 0, 1);
		int min_for_random = 500;
		int max_for_random = 1500;
		int min_for_torque = -300;
		int max_for_torque = 300;
		foreach(Rigidbody body_fragment in breakingBodyFragments)
		{
			body_fragment.gameObject.SetActive(true);
			body_fragment.GetComponent<Renderer>().enabled = true;
			body_fragment.transform.parent = null;
			body_fragment.isKinematic = false;
			// Example: a fragment 1 unit to the right of the bomb is pushed along (1, 0, 0) with a
			// random integer strength from 500 to 1499.
			Vector3 normalizedForce = (body_fragment.transform.position - _bombPosition).normalized;
			normalizedForce *= Random.Range(min_for_random, max_for_random);
			// Each fragment gets its own random spin about torqueAxis.
			Vector3 fragmentTorque = torqueAxis * Random.Range(min_for_torque, max_for_torque);
			body_fragment.AddForce(normalizedForce);
			body_fragment.AddTorque(fragmentTorque);
		}
	}

	public override void LinkToTransform (Transform _transform)
	{
		this.transform.parent = _transform;
	}

	public override Transform GetHeadTransform()
	{
		return headOfAvatar;
	}
}
