/*
 * Plain data record for one level: save filename, store display name, scene and debrief names, and
 * coin price. The constructor takes the price as its second argument, which differs from the field
 * order.
 */
using UnityEngine;

public class LevelSummary 
{
    public string filename;
    public string storeName;
    public string sceneName;
    public string debriefName;
    public int price;

    public LevelSummary (string _filename, int _price, string _storeName, string _sceneName, string _debriefName)
    {
        filename = _filename;
        storeName = _storeName;
        sceneName = _sceneName;
        price = _price;
        debriefName = _debriefName;
    }
}
