/*
 * Turns a new press into gameplay commands. Presses in the lower 80% of the screen jump on the
 * right half and slow rotation on the left. Presses in the top 20% are ignored. Awake stores this
 * as the static instance, so the last one to wake wins.
 */
using UnityEngine;

public class MobileUserInput : MonoBehaviour {
	public static MobileUserInput instance;

	private void Awake(){
		instance = this;
	}

	private void Update () {
		ProcessTouchInput();
	}

	#region Production Input

	private void ProcessTouchInput(){
		if( Input.GetMouseButtonDown(0) ){
            float tapX = Input.mousePosition.x;
            float tapY = Input.mousePosition.y;
            int _height = Screen.height;
            int _width = Screen.width;
            // With a height of 1000, only presses below y = 800 count.
            if (tapY < _height*0.8f)
            {
                // Integer division: a width of 1081 gives 540, so a press at x = 540 counts as
                // left.
                if (tapX > _width / 2)
                {
                    Jump();
                }
                else
                {
                    Slowdown();
                }
            }
		}
	}

	private void Jump(){
		Procedures.instance.CharacterJump();
	}

	private void Slowdown(){
		Procedures.instance.CharacterSlowdownRotation();
	}
	#endregion
}
