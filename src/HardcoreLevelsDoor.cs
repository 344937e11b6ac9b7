/*
 * Asks the transition controller to switch to the hardcore levels store scene whenever
 * OpenHardcoreLevelsStore is called.
 */
using UnityEngine;

public class HardcoreLevelsDoor : MonoBehaviour {

	public void OpenHardcoreLevelsStore(){
		TransitionController.Instance.SwitchScene( Scenes.HardcoreLevelsStore );
	}//end OpenHardcoreLevelsStore

}//end HardcoreLevelsDoor
