/*
 * Counts the coins left in a Passable level. The count starts from the inspector amount in Awake
 * and is exposed through a static instance and a read-only property.
 */
using UnityEngine;

public class PassableParametersObject : MonoBehaviour
{
    public int amountOfCoins;
    private int coinsLeft;
    public bool isFinished;
    public static PassableParametersObject instance;

    public int CoinsLeft
    {
        get
        {
            return coinsLeft;
        }
    }
    
    private void Awake()
    {
        instance = this;
        coinsLeft = amountOfCoins;
    }

    public void DecreaseCoins()
    {
        // Each collected coin lowers the count by one, clamped at zero. For example, with
        // amountOfCoins 5, collecting 6 coins leaves 0.
        coinsLeft -= 1;

        //prevent negative amounts.
        if (coinsLeft < 0)
        {
            coinsLeft = 0;
        }
    }
}
