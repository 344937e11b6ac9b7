/*
 * Serializable record of the Everyplay toggle state, read and written with CylaLin's Serializer at
 * a fixed file under Application.persistentDataPath.
 */
using UnityEngine;
using System;
using CylaLin;

[Serializable]
public class EveryplaySerializableData{

	/// <summary>
	/// The leading slash joins the name onto the persistent data directory.
	/// </summary>
	public static string filename = "/everyplay";
	public bool isActivated;

	public static EveryplaySerializableData Load(){
		return Serializer.Deserialize<EveryplaySerializableData> (Application.persistentDataPath + filename);
	}

	public static void Save(EveryplaySerializableData _dataToSave){
		Serializer.Serialize (_dataToSave, Application.persistentDataPath + filename);
	}
}
