/// <summary>
/// Enumerates five coin pack sizes, Smallest through Large, with ordinals 0 to 4.
/// </summary>
public enum CoinPack
{ 
    Smallest, 
    Small, 
    Middle, 
    Big, 
    Large 
}
