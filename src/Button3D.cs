/*
 * Keeps a button's event, rectangular hit area and pressed state, and leaves what pressing and
 * releasing do to subclasses. Awake sizes the area from world scale, then Start finds a manager
 * object by name and registers with it. The editor draws the area as a gizmo. Press and Release
 * flip isPressed, so each subclass action runs once per change of state.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Button3D : MonoBehaviour 
{
	#region Properties

	[Header("Event")]
	public UnityEvent someEvent;

	[Header("Rectangle")]
	public Vector2 bounds;
	/// <summary>
	/// Offset of the rectangle's centre from the transform, in world X and Y.
	/// </summary>
	public Vector2 position;
	public bool boundsBasedOnScale;
	public float xSizeMultiplier;
	public float ySizeMultiplier;

	[Header("Tapping way")]
	public bool eventOnTouch;
	public bool isActive;
	protected bool isPressed;

	[Header("Auto registering in manager")]
	public string managerName;

	#endregion

	#region Abstract API

	public abstract void PressingAction();

	public abstract void ReleasingAction();

	#endregion

	#region Getter/Setters

	public bool IsPressed
	{
		get
		{
			return isPressed;
		}
		set
		{
			isPressed = value;
		}
	}

	#endregion

	#region Public Methods

	public void StartEvent()
	{
		if( someEvent != null )
		{
			someEvent.Invoke();
		}
	}

	#endregion	

	#region Monobehaviour API

	void Start()
	{
		RegisterButtonInManager();
	}
	
	void Awake() 
	{
		FitBoundsToScale();
	}

	#endregion	

	#region Private Methods

	void FitBoundsToScale()
	{
		if( boundsBasedOnScale )
		{
			// For example, lossyScale.x 2 and xSizeMultiplier 0.5 give bounds.x 1, which draws a
			// rectangle 2 units wide.
			bounds.x = transform.lossyScale.x * xSizeMultiplier;
			bounds.y = transform.lossyScale.y * ySizeMultiplier;
		}
	}

	void RegisterButtonInManager()
	{
		// An empty name, no object with that name, or no Button3DManager on it each leave the
		// button unregistered without error.
		if( managerName != string.Empty )
		{
			GameObject someGo = GameObject.Find( managerName );
			
			if( someGo != null )
			{
				Button3DManager btnManager = someGo.GetComponent<Button3DManager>();
				
				if( btnManager != null )
				{
					btnManager.RegisterButton( this );
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		Draw();
	}

	void Draw()
	{
		float xCenter = transform.position.x + position.x;
		float yCenter = transform.position.y + position.y;
		float zCenter = transform.position.z;
		
		Gizmos.DrawLine( 
			new Vector3( xCenter - bounds.x, yCenter + bounds.y, zCenter ), 
			new Vector3( xCenter + bounds.x, yCenter + bounds.y, zCenter ) 
		);

		Gizmos.DrawLine( 
			new Vector3( xCenter - bounds.x, yCenter - bounds.y, zCenter ), 
			new Vector3( xCenter + bounds.x, yCenter - bounds.y, zCenter ) 
		);

		Gizmos.DrawLine( 
			new Vector3( xCenter - bounds.x, yCenter + bounds.y, zCenter ), 
			new Vector3( xCenter - bounds.x, yCenter - bounds.y, zCenter ) 
		);

		Gizmos.DrawLine( 
			new Vector3( xCenter + bounds.x, yCenter + bounds.y, zCenter ), 
			new Vector3( xCenter + bounds.x, yCenter - bounds.y, zCenter ) 
		);		
	}

	/// <summary>
	/// Calls made while already pressed are ignored. Setting IsPressed directly skips the actions
	/// and changes which of Press or Release takes effect next.
	/// </summary>
	public void Press()
	{
		if( isPressed == false )
		{
			PressingAction();
			isPressed = true;
		}
	}

	public void Release()
	{
		if( isPressed == true )
		{
			ReleasingAction();
			isPressed = false;
		}
	}
	#endregion	
}
