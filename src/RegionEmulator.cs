/*
 * Keeps one emulator alive across scene loads; Region.GetRegionLanguage returns its language
 * instead of the system language. Any later copy destroys its own GameObject in Awake.
 */
using CylaLin;
using UnityEngine;

public class RegionEmulator : MonoBehaviour
{
    public static RegionEmulator instance;
    public RegionLanguage language;

    void Awake()
    {
        Singleton();
    }

    void Singleton(){
        if (instance == null){
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else{
            DestroyImmediate(gameObject);
        }
    }
}
