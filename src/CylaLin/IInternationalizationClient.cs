using UnityEngine;

namespace CylaLin
{
    public enum LevelsType
    {
        Chicken,
        Hardcore,
        Arcade
    }

    /// <summary>
    /// English is first, so it is the default value.
    /// </summary>
    public enum RegionLanguage
    {
        English,
        ChineseTraditional,
        EasyChinese,
        Spain,
        Portugeese,
        Russian,
        Japanese,
        Korean,
        French,
        German
    }
}
