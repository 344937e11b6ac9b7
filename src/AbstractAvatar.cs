/*
 * Abstract base for character avatars: callers swap faces, hide the body, scatter its parts by a
 * throw or an explosion, parent it, and reach its head.
 */
using UnityEngine;

public abstract class AbstractAvatar : MonoBehaviour {

	public abstract Transform GetHeadTransform();
	public abstract void SetDefaultAvatar();
	public abstract void SetActionAvatar();
	public abstract void HideAvatar();
	public abstract void UnhideAndThrowBodyParts(Vector3 _centerPosition, Vector3 _velocity, Vector3 _angularVelocity);
	public abstract void UnhideAndExplodeBodyParts(Vector3 _bombPosition, float power, float angularPower);
	public abstract void LinkToTransform(Transform _transform);
}
