/*
 * Moves two transforms to the left and right edges of a mesh renderer's world bounds, at the
 * height and depth of the bounds center.
 */
using UnityEngine;

public class AlignWithTextMeshTwoPoint : MonoBehaviour 
{
	public MeshRenderer meshRenderer;
	public Transform leftPivot;
	public Transform rightPivot;

	public bool alignOnStart;
	public bool drawGimzos;
	
	void Start()
	{
		if( alignOnStart )
		{
			Align ();
		}
	}

	public void Align()
	{
		if( leftPivot != null )
		{
			leftPivot.position = GetLeftPosition();
		}
		if( rightPivot != null )
		{
			rightPivot.position = GetRightPosition();
		}
	}

	Vector3 GetRightPosition()
	{
		// Example: bounds center x 1 and width 4 put the right pivot at x 3 and the left pivot at
		// x -1.
		return meshRenderer.bounds.center + Vector3.right * meshRenderer.bounds.size.x / 2;
	}

	Vector3 GetLeftPosition()
	{
		return meshRenderer.bounds.center - Vector3.right * meshRenderer.bounds.size.x / 2;
	}

	void OnDrawGizmos()
	{
		if( drawGimzos )
		{
			Gizmos.DrawWireSphere( GetRightPosition(), 0.1f );
			Gizmos.DrawWireSphere( GetLeftPosition(), 0.1f );
		}
	}
}
