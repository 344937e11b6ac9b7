/*
 * Stores the ad-removal purchase flag in a file under the app's persistent data path through the
 * CylaLin Serializer.
 */
using UnityEngine;

using CylaLin;

[System.Serializable]
public class AdsSerializableData
{
	/// <summary>
	/// The leading slash is needed because the path is joined by plain string concatenation.
	/// </summary>
	static public string filename = "/ads";

	public bool isNoAdsPurchased;

	static public AdsSerializableData Load()
	{
		return Serializer.Deserialize<AdsSerializableData> ( Application.persistentDataPath + filename );
	}

	static public void Save( AdsSerializableData _dataToSave )
	{
		Serializer.Serialize<AdsSerializableData> ( _dataToSave, Application.persistentDataPath + filename );
	}
}
