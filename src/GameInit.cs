/*
 * At Start, creates the coin storage and, unless one already exists, a new object carrying the
 * CharactersList.
 */
using UnityEngine;

public class GameInit : MonoBehaviour {
	
	void Start () {
		
		InstantiateCoinsStorage();
		InstantiateListOfCharacters();
	}
	
	void InstantiateCoinsStorage(){
		
		CoinsStorage.Create();	
	}
	
	
	void InstantiateListOfCharacters(){
		
		if ( CharactersList.instance == null ){
			
			GameObject _gameObject = new GameObject("Characters list");
			_gameObject.AddComponent<CharactersList>();
		}
	}
}
