/*
 * Classifies single-finger gestures as a tap or one of four swipes and raises the matching
 * UnityEvents. Each frame User_Input reads the first touch into phase flags. Processing_Input
 * records where the touch began and where it is now. On lift it compares the distance travelled,
 * as a fraction of screen width, with minSwipeLength: short moves raise touch, and longer ones go
 * to Process_Swipe, which picks the dominant axis and the direction.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScreenInputManager : MonoBehaviour
{
    public UnityEvent touch;
    public UnityEvent swipeRight;
    public UnityEvent swipeLeft;
    public UnityEvent swipeUp;
    public UnityEvent swipeDown;

    /// <summary>
    /// Raised in addition to the direction event, and only for left and right swipes.
    /// </summary>
    public UnityEvent OnSwipeEvent;

    bool touch_hit;
    bool touch_down;
    bool touch_up;
    Vector2 position;

    /// <summary>
    /// A fraction of Screen.width, not pixels: 0.1 on a 1080-pixel-wide screen means 108 pixels.
    /// </summary>
    public float minSwipeLength;
    Vector2 startPosition;
    Vector2 endPosition;

    void Update(){
        Processing_Input();
    }

    void Processing_Input(){
        if (User_Input())
        {
            if (touch_hit){     //Mouse press
                startPosition = position;
            }

            if (touch_down){    //Button was pressed
                endPosition = position;
            }

            if (touch_up){      //Button was released
                endPosition = position;
            
                float swipeLength = Vector2.Distance(startPosition, endPosition);

                // For example, 216 pixels on a 1080-pixel screen gives 0.2, which counts as a
                // swipe when minSwipeLength is 0.1.
                float relativeSwipeLength = swipeLength / Screen.width;
                if (relativeSwipeLength < minSwipeLength)
                {
                    Process_Touch(startPosition);
                }
                else
                {
                    Process_Swipe(startPosition, endPosition);
                }
            }
        }
    }

    /// <summary>
    /// Reads the startPosition and endPosition fields rather than its parameters; the only caller
    /// passes those same fields. When the horizontal and vertical distances are equal, no event
    /// fires.
    /// </summary>
    void Process_Swipe(Vector2 start, Vector2 end){
        float deltaX = Mathf.Abs(endPosition.x - startPosition.x);
        float deltaY = Mathf.Abs(endPosition.y - startPosition.y);
        if (deltaX > deltaY)
        {
                //X swipe is more common
            if (startPosition.x < endPosition.x){
                RightSwipe();
                //Right Swipe action

            }else if (startPosition.x > endPosition.x){
                LeftSwipe();
                //Left Swipe action
            }

        }else if (deltaY > deltaX)
        {
            // Screen y grows upward, so a finger that ends lower than it started makes a down
            // swipe.
            if (startPosition.y > endPosition.y){
                DownSwipe();
                //Down Swipe
            }
            else if(endPosition.y > startPosition.y){
                UpSwipe();
                //Up Swipe
            }
        }
    }

    /// <summary>
    /// The position is not passed on, because the touch event takes no arguments.
    /// </summary>
    void Process_Touch(Vector2 position){
        //Simple touch
        Touch();
    }

    void Touch(){
        touch.Invoke(); //What to do if we touch the screen
    }

    void LeftSwipe(){
        swipeLeft.Invoke();
        OnSwipeEvent.Invoke();
    }

    void RightSwipe(){
        swipeRight.Invoke();
        OnSwipeEvent.Invoke();
    }

    void UpSwipe(){
        swipeUp.Invoke();
    }

    void DownSwipe(){
        swipeDown.Invoke();
    }

    bool User_Input(){
        bool status = false;

        touch_hit = false;
        touch_down = false;
        touch_up = false;

        if (Input.touches.Length > 0){//If touches collections greater then zero then something touched screen

            status = true;

            //Only first touch
            Touch touch = Input.touches[0];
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

        return status;
    }

    void OnDrawGizmos(){
        // Draws the last gesture in the scene view by projecting both screen points to 5 units in
        // front of the main camera.
        Vector3 pStart = Camera.main.ScreenToWorldPoint(new Vector3(startPosition.x, startPosition.y, 5));
        Vector3 pEnd = Camera.main.ScreenToWorldPoint(new Vector3(endPosition.x, endPosition.y, 5));
        Gizmos.DrawLine(pStart, pEnd);
    }
}
