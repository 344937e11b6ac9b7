/*
 * Publishes the most recently awakened instance as a static handle and plays one of two named
 * shake clips on an Animation.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public Animation shakingAnimation;
	// Singleton Proccess
	public static CameraControl instance;
	void Awake()
	{
		instance = this;
	}
	public void ShakeCameraStrong()
	{
		shakingAnimation.Play ("strong");
	}
	public void ShakeCameraWeak()
	{
		shakingAnimation.Play ("weak");
	}
}
