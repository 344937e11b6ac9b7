/*
 * Rotates level themes across scene loads. One persistent instance keeps the index, and each later
 * copy that wakes in a new scene calls OnLoad on it and then destroys itself. OnLoad finds the
 * scene's "BG" object, gives it the next background sprite and puts the matching texture on the
 * shared level material.
 */
using UnityEngine;

public class ColorSwither : MonoBehaviour {

	public Material shadedLevelMaterial;
	private SpriteRenderer spriteOfBackground;
	public Sprite[] backgrounds;
	public Texture[] shadedTextures;

	#region Singleton
	public static ColorSwither instance;
	private void Awake() {
		CreateSingletonInstance();
	}

	private void CreateSingletonInstance() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			OnLoad();
			OnFirstLoad();
		}
		else {
			instance.OnLoad();
			DestroyImmediate(gameObject);
		}
	}
	#endregion

	public void OnLoad() {
		GetBackgroundSpriteRenderer();
		ChangeLevelColor();
	}
	private void OnFirstLoad() {
	}
	
	public int index;
	public int interval;
	private int time;
	private void GetBackgroundSpriteRenderer() {
		GameObject obj = GameObject.Find("BG");
		spriteOfBackground = obj.GetComponent<SpriteRenderer>();
	}
	private void ChangeLevelColor() {
		AssignMaps();
		EvaluateTimer();
	}
	private void AssignMaps() {
		spriteOfBackground.sprite = backgrounds[index];
		shadedLevelMaterial.mainTexture = shadedTextures[index];
		index++;
		// Wrapping is judged by shadedTextures, so backgrounds needs at least as many entries.
		// With 3 textures, index 2 is used and then goes back to 0.
		if (index >= shadedTextures.Length) {
			index = 0;
		}
	}	
	private void AssignHardcoreMaps() {
		spriteOfBackground.sprite = backgrounds[0];
		shadedLevelMaterial.mainTexture = shadedTextures[0];
	}
	private void EvaluateTimer() {
		time++;		
		if (time > interval) {
			time = 0;
		}
	}
}
