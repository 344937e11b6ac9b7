/*
 * Keeps a single bookmark object alive across scene loads, holding an item index and an item
 * count. CreateArcadeStoreBookmark destroys any previous bookmark immediately, so the new
 * component's Awake finds instance null and takes over as the instance.
 */
using UnityEngine;
using CylaLin;

public class ArcadeStoreBookmark : MonoBehaviour 
{
    public static ArcadeStoreBookmark instance;
    public int item;
    public int length;

    public static void CreateArcadeStoreBookmark(int _currentItemIndex, int _itemsLength)
    {
        // firstly destroing present code 
        if (instance != null)
        {
            DestroyImmediate(instance.gameObject);
        }

        GameObject bookmarkObject = new GameObject("Bookmark arcade store");
        ArcadeStoreBookmark bookmark = bookmarkObject.AddComponent<ArcadeStoreBookmark>();
        bookmark.item = _currentItemIndex;
        bookmark.length = _itemsLength;
    }

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
            // Keeping the object across scene loads lets the store read the bookmark later, in
            // SelectItemFromBookmark.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
