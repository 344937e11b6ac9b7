/*
 * Saves and loads StatisticsSerializableData as a file named by filename under persistentDataPath.
 * GetData reads storage on every call, so callers change the returned object and pass it back to
 * Save.
 */
using UnityEngine;
using CylaLin;

public class PlayerStatistics
{
    public static string filename = "stat";

    public static void Save (StatisticsSerializableData _dataToSave)
    {
        Serializer.Serialize<StatisticsSerializableData> (_dataToSave, Application.persistentDataPath + '/' + filename);
    }

    static StatisticsSerializableData Load ()
    {
        return Serializer.Deserialize<StatisticsSerializableData> (Application.persistentDataPath + '/' + filename);
    }

    public static StatisticsSerializableData GetData ()
    {
        return Load ();
    }
}
