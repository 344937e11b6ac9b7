/*
 * Raises UnityEvents for each new press. onAnyTap fires for every press. Presses in the lower 80%
 * also fire onRightTap or onLeftTap, split at half the screen width.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnPlayerTap : MonoBehaviour {
    public UnityEvent onAnyTap;
	public UnityEvent onLeftTap;
	public UnityEvent onRightTap;

    private int _height;
    private int _width;

    /// <summary>
    /// Screen size is cached once here, so a later resolution or orientation change is not picked
    /// up.
    /// </summary>
    void Start(){
        _height = Screen.height;
        _width = Screen.width;
    }

    private void OnAnyTap(){
        if (onAnyTap != null) onAnyTap.Invoke();
    }

	private void OnLeftTap(){
		if (onLeftTap != null) onLeftTap.Invoke();
	}

	private void OnRightTap(){
		if (onRightTap != null) onRightTap.Invoke();
	}

	private void Update () {
		if( Input.GetMouseButtonDown(0) ){
            // Fires before the position check, so presses in the top band still raise onAnyTap.
            OnAnyTap();

			float tapX = Input.mousePosition.x;
			float tapY = Input.mousePosition.y;
			if (tapY < _height * 0.8f) {
				if (tapX > _width / 2) {
					OnRightTap();
				} else {
					OnLeftTap();
				}
			}
		}
	}
}
