/*
 * Turns touchscreen input into presses on world-space buttons each frame. Update polls every touch
 * into three phase flags and one position, then Buttons acts on them in this order: a new touch
 * presses buttons under the point, dragging off the held button cancels it, and lifting over the
 * held button releases it and fires its event. Hit tests project each button's rectangle to screen
 * pixels through cameraForProjection. Awake fills cameraForProjection in when it is left empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button3DManager : MonoBehaviour
{
    public Camera cameraForProjection;
    /// <summary>
    /// Must already be a list before RegisterButton adds to it.
    /// </summary>
    public List<Button3D> buttons;

    /// <summary>
    /// The button held by the current touch, or null when none is held. It is set only for buttons
    /// without eventOnTouch.
    /// </summary>
    Button3D pressedButton;

    Vector2 buttonLeftTopCorner;
    Vector2 buttonRightBottomCorner;
    Vector3 buttonPosition;

    /// <summary>
    /// Per-frame flags rebuilt by User_Input: touch_hit for a touch that began, touch_down for one
    /// that moved or stayed still, and touch_up for one that ended.
    /// </summary>
    bool touch_hit;
    bool touch_down;
    bool touch_up;
    /// <summary>
    /// Screen position of the last touch in Input.touches this frame. All three flag checks test
    /// this single point.
    /// </summary>
    Vector2 position;

    void Awake(){
        CameraSetup();
    }

    void Update(){
        Buttons();
    }

    public void CameraSetup(){
        if (cameraForProjection == null){//If no camera is set we search for it
            cameraForProjection = Camera.main;//we try to find main camera first
            if (cameraForProjection == null){//if we failed to find main camera then we search for any other camera
                cameraForProjection = Object.FindObjectOfType<Camera>();
            }
        }
    }

    public void RegisterButton(Button3D button){
        buttons.Add(button);
    }

    /// <summary>
    /// Returns true when any finger is on screen. The flags are cleared first, so a frame without
    /// touches leaves none set. With several fingers, each flag is set if any touch is in that
    /// phase.
    /// </summary>
    bool User_Input(){
        bool status = false;

        touch_hit = false;
        touch_down = false;
        touch_up = false;

        if (Input.touches.Length > 0){

            status = true;

            foreach(Touch touch in Input.touches){
                position = touch.position;
                if(touch.phase == TouchPhase.Began){
                    touch_hit = true;
                }
                if(touch.phase == TouchPhase.Ended){
                    touch_up = true;
                }
                if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
                    touch_down = true;
                }
            }
        }

        return status;
    }

    void Buttons(){
        if (User_Input()){
            
            if (touch_hit){
                // Every active, visible button under the point reacts, so overlapping buttons all
                // respond. Buttons with eventOnTouch fire at once and are not tracked.
                foreach(Button3D button in buttons){                //Looking for not processed buttons
                    if (button.gameObject.activeInHierarchy && (button.isActive) && Is_Button_Intersected(position, button)){
                        if (button.eventOnTouch){
                            button.StartEvent();
                        }
                        else{
                            button.Press();
                            pressedButton = button;
                        }
                    }
                }
            }

            // Sliding off the held button releases it and forgets it, so the later lift does not
            // fire its event.
            if (touch_down){        //if button was already pressed 
                if (pressedButton != null){
                    if (Is_Button_Intersected(position, pressedButton) == false){
                        pressedButton.Release();
                        pressedButton = null;
                    }
                }
            }

            if (touch_up){
                foreach(Button3D button in buttons){                //Looking for not processed buttons
                    // The event fires only when the finger lifts over the same button it went down
                    // on.
                    if (button.isActive){
                        if (Is_Button_Intersected(position, button)){
                            if (button == pressedButton){          //If current button is the same as the button, which was pressed before, then we just release it
                                button.Release();
                                pressedButton = null;
                                button.StartEvent();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the button's world rectangle from its transform position plus its position offset,
    /// using bounds as half-extents. It projects the two corners to screen pixels and tests whether
    /// the point lies strictly inside. For example, a button at x 0 with bounds.x 1 spans world x
    /// -1 to 1.
    /// </summary>
    bool Is_Button_Intersected(Vector2 pointer, Button3D button){
        
        buttonLeftTopCorner = cameraForProjection.WorldToScreenPoint(new Vector3(
            button.transform.position.x + button.position.x - button.bounds.x, 
            button.transform.position.y + button.position.y + button.bounds.y, 
            button.transform.position.z));

        buttonRightBottomCorner = cameraForProjection.WorldToScreenPoint(new Vector3(
            button.transform.position.x + button.position.x + button.bounds.x, 
            button.transform.position.y + button.position.y - button.bounds.y, 
            button.transform.position.z));
        
        // Screen y grows upward, so the top corner has the larger y.
        if (buttonLeftTopCorner.x < pointer.x && pointer.x < buttonRightBottomCorner.x){
            if (buttonLeftTopCorner.y > pointer.y && pointer.y > buttonRightBottomCorner.y){
                return true;
            }    
        }
        return false;
    }
}
