/*
 * A persistent counter that the tutorial uses to decide whether to show the hint; the tutorial is
 * allowed while times is positive.
 */
using UnityEngine;

public class TutorialCalmMessage : MonoBehaviour 
{
	public static TutorialCalmMessage instance;
	public int times = 1;

	private void Awake()
	{
		Singleton();
	}

	private void Singleton()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	public void IncreaseTimes()
	{
		times += 1;
	}

	public bool IsTutorAllowed()
	{
		if (times > 0) {
			return true;
		}

		return false;
	}
}
