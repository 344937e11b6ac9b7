/*
 * On Start, shows only the entries whose language matches Region.GetRegionLanguage. Every entry is
 * hidden first and matching ones are re-enabled, so several can show, or none when nothing
 * matches. RegionGameObject is the inspector entry pairing a language with its object.
 */
using CylaLin;
using UnityEngine;

public class RegionBasedGameObject : MonoBehaviour
{
    public RegionLanguage editorLanguage;
    public RegionGameObject[] objects;

    void Start(){
        ShowGameObjectByRegion(Region.GetRegionLanguage());
    }

    void ShowGameObjectByRegion(RegionLanguage _language){
        foreach (var region_object in objects){
            region_object.gameObject.SetActive(false);
            if (region_object.language == _language){
                region_object.gameObject.SetActive(true);
            }
        }
    }
}

[System.Serializable]
public class RegionGameObject{
    public string name;
    public RegionLanguage language;
    public GameObject gameObject;
}
