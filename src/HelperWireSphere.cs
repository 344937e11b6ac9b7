/*
 * Draws an editor gizmo wire sphere of the set radius and colour at the object's position.
 */
using UnityEngine;

public class HelperWireSphere : MonoBehaviour 
{
	#region Properties

	public float radius;
	public Color color = Color.white;

	#endregion

	#region Monobehaviour API

	void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawWireSphere( transform.position, radius );
	}

	#endregion	
}
