/*
 * Sets an orthographic camera's size from the detected device aspect ratio, taking the size for
 * each ratio from the public fields set in the Inspector. The size is applied either at once in
 * Start or by easing over several frames in a coroutine. When the eased resize reaches its target,
 * the component removes itself while the camera and its object remain.
 */
using System.Collections;
using UnityEngine;

public class CameraSizeBasedOnAspect : MonoBehaviour {

	public Camera cameraComponent;

	public bool smoothResize = false;
	
	public float ratio_5x4;
	public float ratio_4x3;
	public float ratio_3x2;
	public float ratio_16x10;
	public float ratio_5x3;
	public float ratio_17x10;
	public float ratio_71x40;

	public float ratio_16x9;
	public float ratio_18x9;

	private void Start()
	{
		var aspectRatio = AspectRatio.GetAspectRatio ();
		// 4.8 stays as the size when the detected ratio matches none of the cases below.
		var endSize = 4.8f;

		switch (aspectRatio) 
		{
			case DeviceAspectRatio.ratio_18x9:
				endSize = ratio_18x9;
				break;
			case DeviceAspectRatio.ratio_16x10:
				endSize = ratio_16x10;
				break;
			case DeviceAspectRatio.ratio_16x9:
				endSize = ratio_16x9;
				break;
			case DeviceAspectRatio.ratio_17x10:
				endSize = ratio_17x10;
				break;
			case DeviceAspectRatio.ratio_3x2:
				endSize = ratio_3x2;
				break;
			case DeviceAspectRatio.ratio_4x3:
				endSize = ratio_4x3;
				break;
			case DeviceAspectRatio.ratio_5x3:
				endSize = ratio_5x3;
				break;
			case DeviceAspectRatio.ratio_5x4:
				endSize = ratio_5x4;
				break;
			case DeviceAspectRatio.ratio_71x40:
				endSize = ratio_71x40;
				break;
		}

		if (smoothResize == false) 
		{
			cameraComponent.orthographicSize = endSize;
		} 
		else 
		{
			// The coroutine starts from whatever size the camera has now, so its Inspector value
			// is the starting point of the ease.
			StartCoroutine (Coroutine_ResizingCamera (endSize));
		}
	}

	IEnumerator Coroutine_ResizingCamera(float _size)
	{
		float _currentSize = cameraComponent.orthographicSize;
		while (Mathf.Abs (_currentSize - _size) > 0.001f) 
		{
			// Each frame closes a deltaTime*5 share of the remaining gap. At 60 fps that is about
			// 8% per frame. The last thousandth is set at once, since the share of it can round away.
			_currentSize = Mathf.Lerp (_currentSize, _size, Time.deltaTime * 5f);
			cameraComponent.orthographicSize = _currentSize;
			yield return null;
		}
		// Snaps to the exact target, because the loop stops within 0.001 of it.
		cameraComponent.orthographicSize = _size;
		// Only this component is destroyed, so the resize runs once per scene load.
		Destroy (this);
		yield return null;
	}
}
