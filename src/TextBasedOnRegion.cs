/*
 * Localizes a UI Text and a TextMesh, whichever are assigned, on Start from the LocalizedText
 * entries matching Region.GetRegionLanguage. Each matching entry sets the text, scales the whole
 * object uniformly when size is positive, and swaps the font when one is given. If several entries
 * match, the last one wins.
 */
using CylaLin;
using UnityEngine;
using UnityEngine.UI;

public class TextBasedOnRegion : MonoBehaviour
{
    public RegionLanguage editorLanguage;
    public Text text;
    public TextMesh textmesh;
    public LocalizedText[] localizedText;

    void Start()
    {
        Initialize();
    }

    void Initialize(){
        AssignText(Region.GetRegionLanguage());
        AssignTextMesh(Region.GetRegionLanguage());
    }

    void AssignText(RegionLanguage _language){
        if (text != null){
            foreach (var locale in localizedText){
                if (locale.language == _language) {
                    text.text = locale.text;
                    // Size scales this object's transform, not the font size: 1.5 gives a scale of
                    // (1.5, 1.5, 1.5), and zero or less leaves the scale untouched.
                    if (locale.size > 0){
				        transform.localScale = new Vector3(locale.size, locale.size, locale.size);
			        }
                    if (locale.font != null){
                        text.font = locale.font;
                    }
                }
            }
        }
    }

    void AssignTextMesh(RegionLanguage _language){
        if (textmesh != null){
            foreach (var locale in localizedText){
                if (locale.language == _language){
                    textmesh.text = locale.text;
                    if (locale.size > 0){
                        transform.localScale = new Vector3(locale.size, locale.size, locale.size);
                    }
                    if (locale.font != null){
                        textmesh.font = locale.font;
                        // The TextMesh renderer's material is switched to the new font's material
                        // along with the font.
                        textmesh.GetComponent<MeshRenderer>().material = locale.font.material;
                    }
                }
            }
        }
    }
}

/// <summary>
/// One inspector entry: a language with its text, an optional scale and an optional font.
/// </summary>
[System.Serializable]
public class LocalizedText{
    public string name;
    public RegionLanguage language;
    public string text;
    public float size;
    public Font font;
}
