/*
 * Persists one login-on-start flag to a file under Application.persistentDataPath through the
 * CylaLin Serializer. ServicesManager reads this flag and writes it back when a login is canceled
 * or the player disconnects.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using CylaLin;


[Serializable]
public class GameServiceSerializableData
{
    /// <summary>
    /// Starts with a slash because it is appended straight to persistentDataPath with no separator
    /// added.
    /// </summary>
    public static string filename = "/google_gs";

    public bool enableLoginOnStart;

    public static GameServiceSerializableData Load ()
    {
        return Serializer.Deserialize<GameServiceSerializableData> (Application.persistentDataPath + filename);
    }

    public static void Save (GameServiceSerializableData _dataToSave)
    {
        Serializer.Serialize<GameServiceSerializableData> (_dataToSave, Application.persistentDataPath + filename);
    }
}
