/*
 * Carries the coins store entry point across a scene load. CreateMessage is called before
 * switching to the coins store. CoinsStore reads the entry in Awake and destroys the object.
 */
using UnityEngine;

public class CoinsStoreMessage : MonoBehaviour {

	public static CoinsStoreMessage instance;

	public CoinsStoreEntry entry;

	void Awake () {
		Singleton ();
	}

	void Singleton(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
		}
	}



	public static void CreateMessage(CoinsStoreEntry _entry){
		GameObject _obj = new GameObject ("Coins store message");
		_obj.AddComponent<CoinsStoreMessage> ();
		// AddComponent runs Awake at once, so instance is set here. If an instance already
		// existed, the new object is destroyed and the entry overwrites the existing message.
		instance.entry = _entry;
	}
}
