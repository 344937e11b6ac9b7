/*
 * Desktop keyboard and mouse controls. R at any time notifies Handles of a replay and restarts the
 * level. While the cursor is in the lower 80% of the screen, left click jumps and right click
 * slows rotation. Awake stores this as the static instance.
 */
using UnityEngine;

public class StandaloneUserInput : MonoBehaviour {
    public static StandaloneUserInput instance;

    private void Awake(){
        instance = this;
    }

    private void Update(){
        HardResetLevel();

        // Only the cursor position is checked here; each method below checks its own mouse button,
        // so both can fire in the same frame.
        if (IsMouseInArea()) {
            JumpCharacter();
            SlowdownCharacterRotation();
        }

        Pause();
    }

    private bool IsMouseInArea(){
        float height = Input.mousePosition.y;
        int _height = Screen.height;
        // With a screen height of 1000, clicks below y = 800 count.
        if (height < _height * 0.8f) {
            return true;
        }
        return false;
    }
    
    private void HardResetLevel(){
        if (Input.GetKeyDown(KeyCode.R)) {
            // Handles is notified before the restart and is skipped when absent; Procedures has no
            // null check.
            NotifyHandlesAboutReplay();
            Procedures.instance.Restart_Level();

        }
    }

    private void NotifyHandlesAboutReplay(){
        if (Handles.instance != null){
            Handles.instance.OnButtonReplay();
        }
    }

    private void JumpCharacter(){
        if (Input.GetMouseButtonDown(0)){
            Procedures.instance.CharacterJump();
        }
    }

    private void SlowdownCharacterRotation(){
        if (Input.GetMouseButtonDown(1)){
            Procedures.instance.CharacterSlowdownRotation();
        }
    }

    private void Pause() {
    }
}
