/*
 * Picks a coin's material from the Unity quality level when it starts, then removes the component.
 * Levels 0 to 2 get materialLow and levels 3 to 5 get materialHigh. Every level turns shadow
 * casting and receiving off, so only the material differs between levels.
 */
using UnityEngine;

public class CoinOptimizer : MonoBehaviour {

    public MeshRenderer coin;
    public Material materialHigh;
    public Material materialLow;

    void Start ()
    {
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                OptimizeFastest();
                break;
            case 1:
                OptimizeFast();
                break;
            case 2:
                OptimizeSimple();
                break;
            case 3:
                OptimizeGood();
                break;
            case 4:
                OptimizeBeautiful();
                break;
            case 5:
                OptimizeFantastic();
                break;
        }
        // This runs after the switch for any level, so a level outside 0 to 5 leaves the coin
        // unchanged but still removes this component.
        Destroy(this);
    }

    /// <summary>
    /// The six methods differ only in which material they assign; each one writes the same three
    /// renderer properties.
    /// </summary>
    void OptimizeFastest()
    {
        coin.material = materialLow;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
    void OptimizeFast()
    {
        coin.material = materialLow;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
    void OptimizeSimple()
    {
        coin.material = materialLow;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
    void OptimizeGood()
    {
        coin.material = materialHigh;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
    void OptimizeBeautiful()
    {
        coin.material = materialHigh;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
    void OptimizeFantastic()
    {
        coin.material = materialHigh;
        coin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        coin.receiveShadows = false;
    }
}
