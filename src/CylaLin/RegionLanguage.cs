/*
 * Enumerates ten display languages, with English first at ordinal zero.
 */
using UnityEngine;

namespace CylaLin
{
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
