/*
 * Holds one adventure level's unlocked flag and star count, and loads or saves that record through
 * Serializer at persistentDataPath, a slash, then the given file name.
 */
using UnityEngine;
using CylaLin;

[System.Serializable]
public class AdventureLevelSerializableData{

	public bool isUnlocked;
	public int starsAchieved;

	public static AdventureLevelSerializableData Load( string _filename ){
		
		return Serializer.Deserialize<AdventureLevelSerializableData>(Application.persistentDataPath + '/' + _filename );
		
	}//end Load
	
	public static void Save( AdventureLevelSerializableData _dataToSave, string _filename ){
		Serializer.Serialize( _dataToSave, Application.persistentDataPath + '/' + _filename );
	}//end Save
	
}//end AdventureLevelSerializableData
