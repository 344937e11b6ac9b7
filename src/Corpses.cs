/*
 * Keeps ragdoll pieces alive across scene loads and shows them as decoration. Pieces are queued in
 * tempParts and marked to survive loads. When a new scene brings a second Corpses, that copy
 * destroys itself and calls OnRestart on the persistent one. OnRestart moves the queue into a
 * 12-slot ring and sets the pieces' shadows from the quality level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Corpses : MonoBehaviour {

	#region Singleton

	public static Corpses instance;
	private int index;

	private void Awake() {
		Singleton();
	}

	private void Singleton() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			InitializeList();
		}
		else {
			DestroyImmediate(gameObject);
			instance.OnRestart();
		}
	}

	#endregion

	public GameObject[] bodyParts;
	public List<Rigidbody> tempParts;

	private void InitializeList() {
		bodyParts = new GameObject[12];
		tempParts = new List<Rigidbody>();
	}

	public void CleanAndDestroy() {
		Debug.Log("Clean and destroy");
		foreach (GameObject part in bodyParts) {
			if (part != null) {
				Destroy(part);
			}
		}
		foreach (Rigidbody rigidbody in tempParts) {
			if (rigidbody != null) {
				Destroy(rigidbody.gameObject);
			}
		}
		Destroy(gameObject);
	}

	public void OnRestart() {
		Debug.Log("restart");
		foreach (Rigidbody rigidbody in tempParts) {
			AddPartToDecoration(rigidbody.gameObject);	
		}
		OptimizeMeshes();
		tempParts.Clear();
	}
		
	private void OptimizeMeshes() {
		var shadowCasting = UnityEngine.Rendering.ShadowCastingMode.On;
		// Quality levels below 4 get no shadows on decoration, and every stored part needs a
		// MeshRenderer.
		if (QualitySettings.GetQualityLevel() < 4) {
			shadowCasting = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		foreach (GameObject bodyPart in bodyParts) {
			if (bodyPart != null) {
				bodyPart.GetComponent<MeshRenderer>().shadowCastingMode = shadowCasting;
			}
		}
	}

	public void AddPardToProcessing(Rigidbody _rigidbodyToAdd) {
		DontDestroyOnLoad(_rigidbodyToAdd.gameObject);
		tempParts.Add(_rigidbodyToAdd);
	}

	public void AddPartToDecoration(GameObject _partToAdd) {
		// The ring wraps here: the 13th part goes back to slot 0 and destroys the part stored
		// there, so at most 12 stay.
		if (index >= bodyParts.Length) {
			index = 0;
		}

		if (bodyParts[index] != null) {
			Destroy(bodyParts[index].gameObject);
		}
		bodyParts[index] = _partToAdd;
		index++;
	}

}
