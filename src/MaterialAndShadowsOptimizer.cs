/*
 * Lets a designer set the material and shadow behaviour of a group of mesh renderers for each
 * Unity quality level, through six Inspector presets. Start reads the level, passes the matching
 * preset to ConfigureMeshRenderers and removes the component, so the choice is made once per
 * object.
 */
using UnityEngine;

/// <summary>
/// Serializable, so each preset appears as editable fields on the optimizer in the Inspector.
/// </summary>
[System.Serializable]
public class RendererQualityLevel
{
    public Material material;
    public bool castShadows;
    /// <summary>
    /// Copied to Renderer.receiveShadows. Serialized values are keyed by this field name, so
    /// renaming it loses values already set in the Inspector.
    /// </summary>
    public bool recieveShadows;
}

public class MaterialAndShadowsOptimizer : MonoBehaviour
{
    public MeshRenderer[] meshRenderer;
    public RendererQualityLevel fastest;
    public RendererQualityLevel fast;
    public RendererQualityLevel simple;
    public RendererQualityLevel good;
    public RendererQualityLevel beautiful;
    public RendererQualityLevel fantastic;

    void Start()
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
        Destroy(this);
    }

    void OptimizeFastest()
    {
        ConfigureMeshRenderers(fastest);
    }
    void OptimizeFast()
    {
        ConfigureMeshRenderers(fast);
    }
    void OptimizeSimple()
    {
        ConfigureMeshRenderers(simple);
    }
    void OptimizeGood()
    {
        ConfigureMeshRenderers(good);
    }
    void OptimizeBeautiful()
    {
        ConfigureMeshRenderers(beautiful);
    }
    void OptimizeFantastic()
    {
        ConfigureMeshRenderers(fantastic);
    }

    /// <summary>
    /// Every renderer gets the same preset, and castShadows maps only to On or Off. A level outside
    /// 0 to 5 applies nothing.
    /// </summary>
    void ConfigureMeshRenderers(RendererQualityLevel _preset)
    {
        foreach (MeshRenderer renderer in meshRenderer)
        {
            renderer.material = _preset.material;
            renderer.receiveShadows = _preset.recieveShadows;
            if (_preset.castShadows)
            {
                renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }
    }
}
