/*
 * Plays a logo transition through Animator triggers. When the animation ends, OnFinished either
 * reports to the transition controller or destroys the transition's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasLogoTransition : MonoBehaviour
{
	Vector3 outPoint = new Vector3(820f, 0f, 0f);
	Vector3 inPoint = Vector3.zero;

	public RectTransform pivotRectTransform;
	public Animator animationController;
	
	bool _isComplete = false;
	bool isCalledByTransitionController = false;

	public void FadeIn (bool _isCalledByTransitionController)
	{
		isCalledByTransitionController = _isCalledByTransitionController;
		animationController.SetTrigger ("in");
	}

	public void FadeOut (bool _isCalledByTransitionController)
	{
		isCalledByTransitionController = _isCalledByTransitionController;
		animationController.SetTrigger ("out");
	}

	public void OnFinished()
	{
		// The flag comes from the most recent FadeIn or FadeOut call, so that caller decides how
		// the transition ends.
		if (isCalledByTransitionController) 
		{
			TransitionController.Instance.OnTransitionFinished ();
		}
		else
		{
			Destroy (this.gameObject);
		}
	}



}
