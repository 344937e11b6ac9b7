/*
 * Holds whether one character is purchased and reads or writes it through CylaLin.Serializer, one
 * file per filename under the app's persistent data folder.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSerializableData
{
    public bool _isPurchased;

    #region Read_Write

    // Load from file
    public static CharacterSerializableData Load(string _filename)
    {
        return CylaLin.Serializer.Deserialize
            <CharacterSerializableData>(Application.persistentDataPath +
                                        '/' +
                                        _filename
                                       );
    }

    // Save to file
    public static void Save(CharacterSerializableData _dataToSave,
        string _filename)
    {
        CylaLin.Serializer.Serialize<CharacterSerializableData>(_dataToSave,
                                                               Application.persistentDataPath +
                                                               '/' +
                                                               _filename);
    }

    #endregion

} // CharacterSerializableData class
