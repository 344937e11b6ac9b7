/*
 * Carries the chosen game mode across scene loads as a single kept instance.
 */
using UnityEngine;

public class GameModeMessage : MonoBehaviour {
	
	public static GameModeMessage instance = null;
	public GameMode currentGameMode;
	

	void Awake(){
		
		Singleton();
	}
	
	
	void Singleton(){
		
		if (instance == null){
			
			instance = this;
			DontDestroyOnLoad(gameObject);
			
		} else {
			
			DestroyImmediate(gameObject);	
		}
	}

	/// <summary>
	/// AddComponent runs Awake at once. If an instance already exists, the new object is destroyed
	/// and the existing one receives the mode.
	/// </summary>
	public static void Create(GameMode currentMode){
		
		GameObject _gameObject = new GameObject();
		_gameObject.name = "GameModeMessage";
		
		_gameObject.AddComponent<GameModeMessage>();
		
		instance.currentGameMode = currentMode;
	}
}
