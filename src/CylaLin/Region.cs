/*
 * Decides which RegionLanguage the game shows. A live RegionEmulator wins outright, so a language
 * can be forced. Otherwise the device's system language is mapped to a RegionLanguage.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CylaLin{
    public class Region
    {
        static  Dictionary<string, int> df;

        public static RegionLanguage GetRegionLanguage(){
            if (RegionEmulator.instance != null){
                return RegionEmulator.instance.language;
            }
            // Matches on the enum value's name as text. Belarusian and Ukrainian fall back to
            // Russian, generic Chinese goes to traditional Chinese, and every unlisted language
            // goes to English.
            switch(Application.systemLanguage.ToString()){
                case "Belarusian":
                    return RegionLanguage.Russian;
                case "Chinese":
                    return RegionLanguage.ChineseTraditional;
                case "French":
                    return RegionLanguage.French;
                case "German":
                    return RegionLanguage.German;
                case "Japanese":
                    return RegionLanguage.Japanese;
                case "Korean":
                    return RegionLanguage.Korean;
                case "Portuguese":
                    return RegionLanguage.Portugeese;
                case "Russian":
                    return RegionLanguage.Russian;
                case "Spanish":
                    return RegionLanguage.Spain;
                case "Ukrainian":
                    return RegionLanguage.Russian;
                case "ChineseSimplified":
                    return RegionLanguage.EasyChinese;
                case "ChineseTraditional":
                    return RegionLanguage.ChineseTraditional;
                default:
                    return RegionLanguage.English;
            }
        }
    }
}
