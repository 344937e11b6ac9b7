using UnityEngine;

public class MC_AutoRotate : MonoBehaviour {

	public Vector3 rotation;
	
	// Update is called once per frame
	void Update () {

		// rotation is in degrees per second; deltaTime makes the speed frame-rate independent.
		transform.Rotate(rotation * Time.deltaTime);
	
	}
}
