/*
 * Places two marker RectTransforms at the left and right ends of a UI Text's preferred width. They
 * are centered on alignRectTransform's anchored x and set at the text's anchored y. Either marker
 * may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlignWithTextCanvasTwoPoint : MonoBehaviour 
{
	public RectTransform alignRectTransform;
	public Text text;
	public RectTransform leftPivot;
	public RectTransform rightPivot;
	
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
			leftPivot.anchoredPosition = GetLeftPosition();
		}
		if( rightPivot != null )
		{
			rightPivot.anchoredPosition = GetRightPosition();
		}
	}
	
	Vector2 GetRightPosition()
	{
		float alignRectTransformPosition = alignRectTransform.anchoredPosition.x;
		// Half the preferred width times the text's x scale. Example: preferredWidth 200 at scale
		// 0.5 gives 50, so the markers land 50 units either side of the center x.
		float textRight = ( text.preferredWidth * text.rectTransform.localScale.x ) / 2;

		// Marker y follows the text's anchored y, and the result is written to the markers'
		// anchored position, so both are in the same space.
		return new Vector2( alignRectTransformPosition + textRight, text.rectTransform.anchoredPosition.y );
	}
	
	Vector2 GetLeftPosition()
	{
		float alignRectTransformPosition = alignRectTransform.anchoredPosition.x;
		float textRight = ( text.preferredWidth * text.rectTransform.localScale.x ) / 2;

		return new Vector2( alignRectTransformPosition - textRight, text.rectTransform.anchoredPosition.y );
	}
	
	void OnDrawGizmos()
	{
		if( drawGimzos )
		{
			// The gizmo spheres take the anchored coordinates as world points.
			Gizmos.DrawWireSphere( GetRightPosition(), 0.1f );
			Gizmos.DrawWireSphere( GetLeftPosition(), 0.1f );
		}
	}
}
