/*
 * Tests the logo transition prefab from the keyboard. W spawns a copy that fades in and S spawns
 * one that fades out, each at the world origin. Both pass false, so each copy destroys itself when
 * its animation finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoTransitionTester : MonoBehaviour
{
	public GameObject transition;

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.W))
		{
			TransitionIn ();
		}

		if (Input.GetKeyDown (KeyCode.S))
		{
			TransitionOut ();
		}
	}

	void TransitionIn()
	{
		GameObject instance = Instantiate (transition, Vector3.zero, Quaternion.identity);
		CanvasLogoTransition transitionComponent = instance.GetComponent<CanvasLogoTransition> ();
		transitionComponent.FadeIn (false);
	}

	void TransitionOut()
	{
		GameObject instance = Instantiate (transition, Vector3.zero, Quaternion.identity);
		CanvasLogoTransition transitionComponent = instance.GetComponent<CanvasLogoTransition> ();
		transitionComponent.FadeOut (false);
	}
}
