/*
 * Button3D whose press and release do nothing beyond toggling IsPressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class Button3DEmpty : Button3D 
{
	#region Public Methods
	
	public override void PressingAction()
	{

	}

	public override void ReleasingAction()
	{

	}
	#endregion	
}
