/*
 * Persistent single instance that owns a list of character items, created empty on the first
 * Awake, and returns the first item whose concrete result type matches, or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharactersList : MonoBehaviour {

	public static CharactersList instance;

	public List<Gambling.CharacterItem> listOfCharacters;

	#region SINGLETON

	void Awake() {
		Singleton ();
	}

	void Singleton() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			InitializeListOfCharacters ();
		} else {
			// A second copy is destroyed at once, so only the first instance and its list survive
			// scene loads.
			DestroyImmediate(gameObject);
		}
	}

	void InitializeListOfCharacters(){
		listOfCharacters = new List<Gambling.CharacterItem> ();
	}

	#endregion

	#region PUBLIC

	public Gambling.CharacterItem GetCharacterItemByConcreteType(Gambling.ConcreteResultType _concreteResultType){
		foreach (Gambling.CharacterItem _item in listOfCharacters) {
			if (_item.concreteResultType == _concreteResultType) {
				return _item;
			}
		}

		return null;
	}

	#endregion
}
