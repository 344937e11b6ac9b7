/*
 * Draws two editor-only gizmo rectangles centred on the object, one sized by bounds and one by
 * boundsCenter, each in its own colour.
 */
using UnityEngine;

public class HelperCentering : MonoBehaviour 
{
	#region Properties

	public Vector2 bounds;
	public Vector2 boundsCenter;
	public Color color = Color.white;
	public Color colorCenter = Color.white;

	#endregion

	#region Monobehaviour API

	void OnDrawGizmos()
	{
		DrawRectangle( bounds, color );
		DrawRectangle( boundsCenter, colorCenter );
	}

	#endregion	

	#region Private Methods

	/// <summary>
	/// Edges sit _bounds.x left and right and _bounds.y up and down from the position, so (2,1)
	/// gives a 4 by 2 box in world XY that ignores rotation and scale.
	/// </summary>
	void DrawRectangle( Vector2 _bounds, Color _color )
	{
		Gizmos.color = _color;

		Gizmos.DrawLine( transform.position + Vector3.up * _bounds.y + Vector3.left * _bounds.x, transform.position + Vector3.up * _bounds.y + Vector3.right * _bounds.x  );
		Gizmos.DrawLine( transform.position + Vector3.down * _bounds.y + Vector3.left * _bounds.x, transform.position + Vector3.down * _bounds.y + Vector3.right * _bounds.x  );
		Gizmos.DrawLine( transform.position + Vector3.up * _bounds.y + Vector3.left * _bounds.x, transform.position + Vector3.down * _bounds.y + Vector3.left * _bounds.x  );
		Gizmos.DrawLine( transform.position + Vector3.up * _bounds.y + Vector3.right * _bounds.x, transform.position + Vector3.down * _bounds.y + Vector3.right * _bounds.x  );
	}

	#endregion	
}
