/*
 * Carries a PassableLevelResult across scene loads; the first instance persists and later copies
 * are destroyed at once.
 */
using UnityEngine;

public class PassableDebriefingMessage : MonoBehaviour {
	public PassableLevelResult coinsResult;

	#region Singleton

	public static PassableDebriefingMessage instance;
	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			DestroyImmediate(gameObject);
		}
	}
	#endregion
	
	void Start () {
	
	}
}
