/*
 * Stops the running Everyplay recording and plays it back when the button is pressed.
 */
using UnityEngine;

public class EveryplayFullDebriefButton : MonoBehaviour
{
	public void OnButtonReplayPressed()
	{
		Everyplay.StopRecording();
		Everyplay.PlayLastRecording();
	}
}
