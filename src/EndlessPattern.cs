/*
 * Resets a pattern by calling Reinitialize on each listed object, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessPattern : MonoBehaviour {

	public List<ReinitializableObject> reinitObjects;

	public void Reinitialize()
	{
		foreach (ReinitializableObject _object in reinitObjects) 
		{
			_object.Reinitialize ();
		}
	}
}
