/*
 * Names three level kinds, which as plain enum values are 0, 1 and 2 in order.
 */
namespace CylaLin
{
    public enum LevelsType
    {
        Chicken,
        Hardcore,
        Arcade
    }
}
