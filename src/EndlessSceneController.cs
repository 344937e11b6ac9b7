/*
 * When the scene is torn down, asks Procedures to adjust the quality level.
 */
using UnityEngine;

public class EndlessSceneController : MonoBehaviour, ISceneControllerDestroyable {

	#region ISceneControllerDestroyable implementation
	public void DestroyScene () {
		Procedures.instance.TweakQualityLevel();
	}
	#endregion
}
