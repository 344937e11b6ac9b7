/*
 * On Start, sets the shared level material's texture and the main camera's background color, then
 * removes this component if destroyOnStart is set.
 */
using UnityEngine;

public class TweakLevelColors : MonoBehaviour {
	public Material levelMaterial;
	public Texture levelTexture;
	public Color backgroundColor;
	public bool destroyOnStart;

	private void Start() {
		TweakLevelMaterial();
		TweakBackgroundColor();
		if (destroyOnStart) {
			Destroy(this);
		}
	}

	private void TweakLevelMaterial() {
		levelMaterial.mainTexture = levelTexture;
	}

	private void TweakBackgroundColor() {
		Camera.main.backgroundColor = backgroundColor;
	}

}
