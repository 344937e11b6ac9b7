/*
 * Shows the assigned endless debrief on start; A shows it again and D hides it.
 */
using UnityEngine;

public class DebriefEndlessLite_TEST : MonoBehaviour {
	public DebriefEndlessLite debrief;
	private void Start () {
		debrief.Show();
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.A)) {
			debrief.Show();
		}
		if (Input.GetKeyDown(KeyCode.D)) {
			debrief.Hide();
		}
	}
}
