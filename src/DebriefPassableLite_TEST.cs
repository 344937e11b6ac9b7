/*
 * Key 1 shows the assigned passable debrief and Space hides it, so the reveal can be tried
 * directly.
 */
using UnityEngine;

public class DebriefPassableLite_TEST : MonoBehaviour {
	public DebriefPassableLite debriefObject;

	private void Start () {
	}

	private void Update () {
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			debriefObject.Show();
		}
		if (Input.GetKeyDown(KeyCode.Space)) {
			debriefObject.Hide();
		}
	}
}
