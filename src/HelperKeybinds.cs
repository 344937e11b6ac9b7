/*
 * Each frame, runs the UnityEvent of every keybind whose key went down that frame, so holding a
 * key fires its action only once.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Keybind
{
	public string name;
	public KeyCode key;
	public UnityEvent action;

	public void Check()
	{
		if( Input.GetKeyDown( key ) && action != null )
		{
			action.Invoke();
		}
	}
}

public class HelperKeybinds : MonoBehaviour 
{
	#region Properties

	public Keybind[] keybinds;

	#endregion

	#region Monobehaviour API

	void Update() 
	{
		foreach( Keybind keybind in keybinds )
		{
			keybind.Check();
		}
	}

	#endregion	
}
