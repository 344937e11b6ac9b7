/*
 * Saves any object to a file and loads it back with BinaryFormatter, so T and everything it
 * references must be serializable. Deserialize does not throw for a missing or unreadable file; it
 * returns default(T), which callers must treat as no saved data.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

namespace CylaLin{
    public class Serializer{
        public static void Serialize<T>(T dataToSave, string filePath){
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream saveFile = File.Open(filePath, FileMode.OpenOrCreate);
            binaryFormatter.Serialize(saveFile, dataToSave);
            saveFile.Close();
        }

        //try to Deserialize data
        public static T Deserialize<T>(string filePath){
            // A missing file skips straight to default(T).
            if (File.Exists(filePath)){
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                FileStream saveFile = File.Open(filePath, FileMode.Open);
                T target;
                bool failed_flag = false;
                try{
                    target = (T)binaryFormatter.Deserialize(saveFile);
                    return target;
                }
                catch (System.Exception exception){
                    // Any read or cast failure is logged and turned into default(T). The finally
                    // block closes the stream before either return.
                    Debug.Log(exception);
                    failed_flag = true;
                }
                finally{
                    saveFile.Close();
                }

                if (failed_flag){
                    return default(T);
                }
            }
            return default(T);
        }
    }
}
