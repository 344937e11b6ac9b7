/*
 * Lays out an object and a text mesh side by side as one span whose width is the text's world
 * bounds width plus interval plus objectWidth. The span is anchored at this transform: centered on
 * it, ending at it (Right) or starting at it (Left). objectAlignment picks which end the object
 * takes, and the text fills the rest. Align runs on Start, every frame, or on demand, and can
 * remove this component after one pass. Gizmos draw the anchor, the bounds and the span.
 */
using UnityEngine;

public class AlignObjectWithTextMesh : MonoBehaviour 
{
	public Transform objectTransform;
	public MeshRenderer textObjectRenderer;

	public ObjectToTextAlignment objectAlignment;
	public HorizontalAlignment alignment;

	public float interval;
	public float objectWidth;

	public float objectVerticalOffset;

	public bool alignOnStart;

	public bool realtimeUpdate;

	/// <summary>
	/// Only this component is destroyed, not the aligned objects, so their positions stay as the
	/// last Align left them.
	/// </summary>
	public bool DestroyOnAlign;

	void Start()
	{
		if( alignOnStart )
		{
			Align ();
		}
	}

	void Update()
	{
		if( realtimeUpdate )
		{
			Align ();
		}
	}

	public void Align()
	{
		// Example: text width 2, interval 0.5, objectWidth 1 gives a span of 3.5.
		float wholeWidth = GetTextMeshWidth () + interval + objectWidth;
		
		switch( alignment )
		{
		case HorizontalAlignment.Center : AlignToCenter( wholeWidth ); break;
		case HorizontalAlignment.Right : AlignToRight( wholeWidth ); break;
		case HorizontalAlignment.Left : AlignToLeft( wholeWidth ); break;
		}

		if( DestroyOnAlign )
		{
			Destroy( this );
		}
	}

	void AlignToCenter( float _wholeWidth )
	{
		// With objectAlignment Left, the object takes the right end of the span and the text sits
		// to its left; otherwise the object takes the left end. Example with anchor x 0 and span
		// 3.5: the right edge is 1.75, the object center 1.25, and the text's right side 0.25, so
		// the text covers -1.75 to 0.25.
		if( objectAlignment == ObjectToTextAlignment.Left )
		{
			Vector3 objectTransformPosition = transform.position + Vector3.right * _wholeWidth / 2;

			SetObjectPositionByRightSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByRightSide( objectTransformPosition - new Vector3( objectWidth + interval, 0, 0 ) );
		}
		else
		{
			Vector3 objectTransformPosition = transform.position + Vector3.left * _wholeWidth / 2;

			SetObjectPositionByLeftSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByLeftSide( objectTransformPosition + new Vector3( objectWidth + interval, 0, 0 ) );
		}
	}

	void AlignToRight( float _wholeWidth )
	{
		// The span ends at this transform, so the right edge is the anchor itself.
		if( objectAlignment == ObjectToTextAlignment.Left )
		{
			Vector3 objectTransformPosition = transform.position;
			
			SetObjectPositionByRightSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByRightSide( objectTransformPosition - new Vector3( objectWidth + interval, 0, 0 ) );
		}
		else
		{
			// Shifting left by the whole span gives its left edge, where the object starts.
			Vector3 objectTransformPosition = transform.position + Vector3.left * _wholeWidth;
			
			SetObjectPositionByLeftSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByLeftSide( objectTransformPosition + new Vector3( objectWidth + interval, 0, 0 ) );
		}
	}

	void AlignToLeft( float _wholeWidth )
	{
		// The span starts at this transform; with objectAlignment Right the object takes that left
		// edge.
		if( objectAlignment == ObjectToTextAlignment.Right )
		{
			Vector3 objectTransformPosition = transform.position;
			
			SetObjectPositionByLeftSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByLeftSide( objectTransformPosition + new Vector3( objectWidth + interval, 0, 0 ) );
		}
		else
		{
			// Shifting right by the whole span gives the right edge, where the object ends.
			Vector3 objectTransformPosition = transform.position + Vector3.right * _wholeWidth;
			
			SetObjectPositionByRightSide( objectTransformPosition + Vector3.up * objectVerticalOffset );
			SetTextPositionByRightSide( objectTransformPosition - new Vector3( objectWidth + interval, 0, 0 ) );
		}
	}

	void SetObjectPositionByRightSide( Vector3 _position )
	{
		// The object's pivot is treated as its center, so it moves half objectWidth inward from
		// the given edge.
		objectTransform.position = _position + Vector3.left * objectWidth / 2;
	}

	void SetObjectPositionByLeftSide( Vector3 _position )
	{
		objectTransform.position = _position + Vector3.right * objectWidth / 2;
	}

	void SetTextPositionByRightSide( Vector3 _position )
	{
		// lagVector is how far the visible bounds center sits from the text's pivot. Subtracting
		// it makes the visible center, not the pivot, land on the target. Example: the pivot at x
		// 0 with bounds centered at 0.4 moves an extra 0.4 to the left.
		Vector3 lagVector = GetTextMeshCenter () - textObjectRenderer.transform.position;
		textObjectRenderer.transform.position = _position - lagVector + Vector3.left * GetTextMeshWidth () / 2;
	}

	void SetTextPositionByLeftSide( Vector3 _position )
	{
		Vector3 lagVector = GetTextMeshCenter () - textObjectRenderer.transform.position;
		textObjectRenderer.transform.position = _position - lagVector + Vector3.right * GetTextMeshWidth () / 2;
	}


	// gizmos

	void OnDrawGizmos()
	{
		// The small sphere marks the anchor that every alignment mode measures from.
		Gizmos.DrawWireSphere( transform.position, 0.1f );
		DrawTextGizmo ();
		DrawObjectGizmo ();
		DrawWidthLine ();
	}

	void DrawWidthLine()
	{
		// The span is computed the same way as in Align, so the line shows the extent the objects
		// will fill.
		float wholeWidth = objectWidth + interval + GetTextMeshWidth ();

		Vector3 from = transform.position;
		Vector3 to = transform.position;

		switch( alignment )
		{
		case HorizontalAlignment.Center : from += Vector3.right * wholeWidth / 2; to += Vector3.left * wholeWidth / 2; break;
		case HorizontalAlignment.Left   : to += Vector3.right * wholeWidth; break;
		case HorizontalAlignment.Right  : from += Vector3.left * wholeWidth; break;
		}

		Gizmos.DrawLine( from, to );
	}

	void DrawTextGizmo()
	{
		// The null check keeps gizmos drawing in the editor before a renderer is assigned.
		if( textObjectRenderer != null )
		{
			Vector3 textMeshCenter = GetTextMeshCenter ();
			
			Gizmos.DrawWireCube( textMeshCenter , new Vector3( GetTextMeshWidth(), GetTextMeshHeight(), 0 ) );

			// Red marks the text pivot and yellow the bounds center; the gap between them is the
			// offset that SetTextPosition corrects. The color is not reset, so the object cube
			// drawn next is yellow too.
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere( textObjectRenderer.transform.position, 0.1f );
			
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere( GetTextMeshCenter(), 0.1f );
		}
	}

	void DrawObjectGizmo()
	{
		if( objectTransform != null )
		{
			// The object box borrows the text height, since only a width is configured for the
			// object.
			Gizmos.DrawWireCube( objectTransform.transform.position, new Vector3( objectWidth, GetTextMeshHeight(), 0 ) );
		}
	}

	Vector3 GetTextMeshCenter()
	{
		// Renderer bounds are a world-space axis-aligned box, so these sizes include scale and
		// rotation.
		return textObjectRenderer.bounds.center;
	}

	float GetTextMeshWidth()
	{
		return textObjectRenderer.bounds.size.x;
	}

	float GetTextMeshHeight()
	{
		return textObjectRenderer.bounds.size.y;
	}
}
