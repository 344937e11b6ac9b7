/*
 * Applies this scene's intensity and color to a Light found in the scene, and its rotation only if
 * tweakTransform is set, then removes the component if destroyOnStart is set. The scene needs at
 * least one Light, and with several there is no set order for which one is found.
 */
using UnityEngine;

public class TweakLighting : MonoBehaviour {
	public bool destroyOnStart;

	public float intensity;
	public Color color;

	public bool tweakTransform;
	public Vector3 lightEulerAngles;

	private void Start () {
		Light light = FindObjectOfType(typeof(Light)) as Light;
		TweakLightIntensity(light);
		TweakLightColor(light);
		TweakLightEulerAngles(light.transform);
		if (destroyOnStart) {
			Destroy(this);
		}
	}

	private void TweakLightIntensity(Light _light) {
		_light.intensity = intensity;
	}

	private void TweakLightColor(Light _light) {
		_light.color = color;
	}

	private void TweakLightEulerAngles(Transform lightTransform) {
		if (tweakTransform) {
			lightTransform.localEulerAngles = lightEulerAngles;
		}
	}
}
