/*
 * Applies shadow settings to an avatar's plain and skinned mesh renderers once, based on the
 * current Unity quality level, then removes itself. Levels 0 and 1 turn casting and receiving off,
 * level 2 casts shadows without receiving them, and levels 3 to 5 do both. Any other level leaves
 * the renderers as they are.
 */
using UnityEngine;

public class AvatarOptimizer : MonoBehaviour
{
    public MeshRenderer[] avatarElements;
    public SkinnedMeshRenderer[] skinnedElements;

    void Start()
    {
        Optimize();
        // Destroy(this) removes only this component, so the settings stay on the renderers and the
        // per-level choice runs a single time.
        Destroy(this);
    }

    void Optimize()
    {
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, false);
                break;
            case 1:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, false);
                break;
            case 2:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.On, false);
                break;
            case 3:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.On, true);
                break;
            case 4:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.On, true);
                break;
            case 5:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.On, true);
                break;
        }
    }

    void OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode _shadowCastingMode, bool _receiveShadows)
    {
        foreach (MeshRenderer renderer in avatarElements)
        {
            renderer.shadowCastingMode = _shadowCastingMode;
            renderer.receiveShadows = _receiveShadows;
        }
        foreach (SkinnedMeshRenderer renderer in skinnedElements)
        {
            renderer.shadowCastingMode = _shadowCastingMode;
            renderer.receiveShadows = _receiveShadows;
        }
    }
}
