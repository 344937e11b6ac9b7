/*
 * Lets the endless button be locked with S and unlocked with W, and starts a camera animation with
 * E.
 */
using UnityEngine;

public class EndlessGameButton : MonoBehaviour {

	public GameObject lockedGraphics;
	public GameObject defaultGraphics;
	public Animation popupAnimationComponent;
	public CameraTwoKeyAnimator cameraAnimator;

	void Update()
	{
		Keybinds ();
	}

	void Keybinds()
	{
		if (Input.GetKeyDown (KeyCode.W))
		{
			UnlockEndlessButton ();
		}

		if (Input.GetKeyDown (KeyCode.S))
		{
			LockEndlessButton ();
		}

		if (Input.GetKeyDown (KeyCode.E))
		{
			cameraAnimator.Animate ();
		}
	}

	void UnlockEndlessButton()
	{
		lockedGraphics.SetActive (false);

		defaultGraphics.SetActive (true);

		// Stop rewinds any playing clip, so popup_long starts again from its first frame.
		popupAnimationComponent.Stop ();
		popupAnimationComponent.Play ("popup_long");
	}

	void LockEndlessButton()
	{
		lockedGraphics.SetActive (true);

		defaultGraphics.SetActive (false);
	}
}
