/*
 * Stores the total of purchased coins as a string in one file under the persistent data folder,
 * read and written through CylaLin.Serializer.
 */
using UnityEngine;

[System.Serializable]
public class WealthSerializableData
{
    /// <summary>
    /// The leading slash is part of the name, so Load and Save append it straight to the folder
    /// path without adding a separator.
    /// </summary>
    public static string filename = "/wealth";

    string wealth;

    #region ReadWrite

    /// <summary>
    /// TryParse leaves 0 for a null or non-numeric string, so a new object reads as 0 wealth.
    /// </summary>
    public int GetWealth()
    {
        int result = 0;
        int.TryParse(wealth, out result);
        return result;
    }

    public void SetWealth(int _value)
    {
        wealth = _value.ToString();
    }

    // Load from file
    public static WealthSerializableData Load()
    {
        return CylaLin.Serializer.Deserialize
            <WealthSerializableData>(Application.persistentDataPath +
                                    filename
                                    );
    }

    // Save to file
    public static void Save(WealthSerializableData _dataToSave)
    {
        CylaLin.Serializer.Serialize<WealthSerializableData>(_dataToSave,
                                                               Application.persistentDataPath +
                                                               filename);
    }

    #endregion

} // WealthSerializableData class
