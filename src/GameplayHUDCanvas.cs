/*
 * Gives other code one scene-wide reference to anchor transforms at the HUD's corners, edges and
 * center. The first instance registers, and later ones stay but are not registered.
 */
using UnityEngine;

public class GameplayHUDCanvas : MonoBehaviour {

	#region Singleton

	public static GameplayHUDCanvas instance;
	private void Awake() {
		Singleton();
	}

	private void Singleton() {
		if (instance == null) {
			instance = this;
		}
	}

	#endregion

	public Transform leftBottomPoint;
	public Transform rightBottomPoint;
	public Transform leftMiddlePoint;
	public Transform rightMiddlePoint;
	public Transform middleTopPoint;
	public Transform centerPoint;
}
