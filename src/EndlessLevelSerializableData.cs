/*
 * Holds an endless level's unlocked flag and its high score, kept as a string, and reads or writes
 * it through Serializer at persistentDataPath joined with the file name.
 */
using UnityEngine;
using CylaLin;

[System.Serializable]
public class EndlessLevelSerializableData {
	
	public bool isUnlocked;
	public string highscore;
	
	public static EndlessLevelSerializableData Load( string _filename ){

		return Serializer.Deserialize<EndlessLevelSerializableData>(Application.persistentDataPath + '/' + _filename );
		
	}//end Load
	
	public static void Save( EndlessLevelSerializableData _dataToSave, string _filename ){		
		Serializer.Serialize( _dataToSave, Application.persistentDataPath + '/' + _filename );	
	}//end Save
	
}//end EndlessLevelSerializableData
