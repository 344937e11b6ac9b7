/*
 * Sends press and release to two UnityEvents set in the inspector, so each state change can run
 * its own handlers.
 */
using UnityEngine;
using UnityEngine.Events;

public class Button3DActionSwap : Button3D 
{
	[Header("Swap Actions")]
	public UnityEvent pressingAction;
	public UnityEvent releasingAction;

	#region Public Methods
	
	public override void PressingAction()
	{
		pressingAction.Invoke();
	}

	public override void ReleasingAction()
	{
		releasingAction.Invoke();
	}
	#endregion	
}
