/*
 * Maps each chicken variant of Gambling.ConcreteResultType to the short name of its character
 * file; the class is a MonoBehaviour, but the mapping is a static method that needs no instance or
 * scene.
 */
using UnityEngine;

public class CharactersFiles : MonoBehaviour
{
    /// <summary>
    /// Every listed variant gives a distinct "chr_" name; a value not in the switch falls through
    /// and yields "error", which is returned like a real name, so callers get no exception for an
    /// unmapped value.
    /// </summary>
    public static string GetFilenameByConcreteResultType(Gambling.ConcreteResultType _concreteResultType)
    {
        switch (_concreteResultType)
        {
            case Gambling.ConcreteResultType.ChickenClassic:
                return "chr_classic";

            case Gambling.ConcreteResultType.ChickenPale:
                return "chr_pale";

            case Gambling.ConcreteResultType.ChickenZelda:
                return "chr_zelda";

            case Gambling.ConcreteResultType.ChickenHuman:
                return "chr_human";

            case Gambling.ConcreteResultType.ChickenSuperman:
                return "chr_superman";
                
            case Gambling.ConcreteResultType.ChickenCop:
                return "chr_cop";

            case Gambling.ConcreteResultType.ChickenBlondy:
                return "chr_blondy";

            case Gambling.ConcreteResultType.ChickenDumb:
                return "chr_dumb";

            case Gambling.ConcreteResultType.ChickenHypno:
                return "chr_hypno";
                
            case Gambling.ConcreteResultType.ChickenBatman:
                return "chr_batman";

            case Gambling.ConcreteResultType.ChickenGreenish:
                return "chr_greenish";

            case Gambling.ConcreteResultType.ChickenKid:
                return "chr_kid";

            case Gambling.ConcreteResultType.ChickenPinky:
                return "chr_pinky";

            case Gambling.ConcreteResultType.ChickenRambo:
                return "chr_rambo";

            case Gambling.ConcreteResultType.ChickenUfo:
                return "chr_ufo";
		  }

        return "error";
    }
}
