/*
 * Records the target transform's local position and rotation into seven curves, one key every
 * interval seconds, until F is pressed. It then writes the curves into the given clip. Position
 * and each quaternion component get their own curve. The empty path binds them to the clip's root
 * object.
 */
using UnityEngine;
using System.Collections;

public class RunTimeAnimationBaker : MonoBehaviour
{
	public AnimationClip _clip;
	public float interval;

	AnimationCurve _posX;
	AnimationCurve _posY;
	AnimationCurve _posZ;
	AnimationCurve _rotX;
	AnimationCurve _rotY;
	AnimationCurve _rotZ;
	AnimationCurve _rotW;

	float time;
	bool stop;

	public Transform targetTransform;

	void Start()
	{
		_posX = new AnimationCurve();
		_posY = new AnimationCurve();
		_posZ = new AnimationCurve();
		_rotX = new AnimationCurve();
		_rotY = new AnimationCurve();
		_rotZ = new AnimationCurve();
		_rotW = new AnimationCurve();

		StartCoroutine(Coroutine_Record());
	}

	private IEnumerator Coroutine_Record()
	{
		// stop is checked before each key, so no key is added after F is seen.
		while (!stop) {
			BakeKeysFromTargetTransform(time);
			// Key times add up by interval instead of reading the clock, so with interval 0.1 the
			// keys fall at 0, 0.1, 0.2 and so on, however late frames run.
			time += interval;

			yield return new WaitForSeconds(interval);
		}

		ApplyCurvesToClip();
		Debug.Log("curves applied");

		yield return null;
	}

	private void BakeKeysFromTargetTransform(float _time)
	{
		AddTransformKey(_time, targetTransform.localPosition, targetTransform.localRotation);
	}

	private void AddTransformKey(float _time, Vector3 _position, Quaternion rotation)
	{
		_posX.AddKey(_time, _position.x);
		_posY.AddKey(_time, _position.y);
		_posZ.AddKey(_time, _position.z);
		_rotX.AddKey(_time, rotation.x);
		_rotY.AddKey(_time, rotation.y);
		_rotZ.AddKey(_time, rotation.z);
		_rotW.AddKey(_time, rotation.w);
	}

	void Update()
	{
		StopRecordOnKey();
	}

	private void StopRecordOnKey()
	{
		if (Input.GetKeyDown(KeyCode.F)) {
			Debug.Log("Stop initiated");
			stop = true;
		}
	}

	private void ApplyCurvesToClip()
	{
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", _posX);
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", _posY);
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", _posZ);
		_clip.SetCurve(string.Empty, typeof(Transform), "localRotation.x", _rotX);
		_clip.SetCurve(string.Empty, typeof(Transform), "localRotation.y", _rotY);
		_clip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", _rotZ);
		_clip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", _rotW);
	}
}
