/*
 * Shows the coin balance in the main menu, spends coins, and plays a camera shake with a blinking
 * counter when coins run short. The balance lives in CoinsStorage: reading creates that storage if
 * it is missing, while spending subtracts, saves and redraws. The last instance to wake becomes
 * the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProBuilder2.Common;

public class MainMenuCoins : MonoBehaviour
{
    public TextMesh coinsTextMesh;
    public Animation cameraAnimation;
    public MeshRenderer coinsUIMeshRenderer;
    public SpriteRenderer coinIconSpriteRenderer;
    public static MainMenuCoins instance;

    private void Awake()
    {
        instance = this;
    }

    void Start ()
    {
        UpdateCoinsUI(ReadCoinsData());
    }

    private int ReadCoinsData()
    {
        int coinsValue = 0;

        if(CoinsStorage.instance != null)
        {
            coinsValue = CoinsStorage.instance.GetCoins();
        }
        else
        {
            // SpendCoins later reads CoinsStorage.instance without a null check, so it relies on
            // this path having created the storage.
            CoinsStorage.Create();
            coinsValue = CoinsStorage.instance.GetCoins();
        }

        return coinsValue;
    }

    private void UpdateCoinsUI(int _value)
    {
        coinsTextMesh.text = _value.ToString();
    }

    public void SpendCoins(int _value)
    {
        int coins = CoinsStorage.instance.GetCoins();
        // The result is not clamped: 100 minus 30 stores 70, and 20 minus 30 would store -10.
        coins -= _value;

        WriteCoinsData(coins);
        UpdateCoinsUI(coins);
    }

    private void WriteCoinsData(int _value)
    {
        if(CoinsStorage.instance != null)
        {
            CoinsStorage.instance.SetCoins(_value);
                CoinsStorage.instance.Save();
        }
    }

    public void OnNotEnoughtCoins()
    {
        cameraAnimation.Play("strong");
        StartCoroutine(Coroutine_FlickCoinsUI());
    }

    IEnumerator Coroutine_FlickCoinsUI()
    {
        bool switcher = false;

        // Six toggles, starting from false, give hidden, shown, hidden, shown, hidden, shown, each
        // 0.1 seconds apart in scaled time.
        for(int i = 0; i < 6; i++)
        {
            switcher = !switcher;
            ShowCoinsUI(switcher);

            yield return new WaitForSeconds(0.1F);
        }

        ShowCoinsUI(true);

        yield return null;
    }

    private void ShowCoinsUI(bool _enabled)
    {
        coinsUIMeshRenderer.enabled = _enabled;
        coinIconSpriteRenderer.enabled = _enabled;
    }
}
