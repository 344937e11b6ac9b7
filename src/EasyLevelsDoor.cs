/*
 * Asks the transition controller to switch to the easy levels store scene.
 */
using UnityEngine;

public class EasyLevelsDoor : MonoBehaviour {

	public void OpenEasyLevelsStore(){
		TransitionController.Instance.SwitchScene( Scenes.EasyLevelsStore );
	}//end OpenEasyLevelsStore

}//end EasyLevelsDoor
