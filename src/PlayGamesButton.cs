/*
 * Registers the first instance in a static field; later ones are ignored.
 */
using UnityEngine;

public class PlayGamesButton : MonoBehaviour {

	public static PlayGamesButton instance;
	
	void Awake(){

		Singleton();
	}
	
	
	void Singleton(){
		
		if (instance == null){
			
			instance = this;
		}
	}
}
