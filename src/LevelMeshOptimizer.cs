/*
 * Sets shadow options on level meshes from the Unity quality level at start, then removes itself.
 * Shadow casting stays off at every level. Receiving shadows is off at levels 0 and 1 and on from
 * level 2 up.
 */
using UnityEngine;

public class LevelMeshOptimizer : MonoBehaviour
{
    public MeshRenderer[] meshRenders;
    public MeshRenderer[] decorations;

    void Start()
    {
        Optimize();
        Destroy(this);
    }

    void Optimize()
    {
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, false, true);
                break;
            case 1:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, false, true);
                break;
            case 2:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, true, true);
                break;
            case 3:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, true, true);
                break;
            case 4:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, true, true);
                break;
            case 5:
                OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode.Off, true, true);
                break;
        }
    }

    /// <summary>
    /// The shadow values go to every entry of meshRenders, while decorations are only ever touched
    /// to be hidden.
    /// </summary>
    void OptimizeMeshRenderer(UnityEngine.Rendering.ShadowCastingMode _shadowCastingMode, bool _receiveShadows, bool _hasDecoration)
    {
        foreach (MeshRenderer renderer in meshRenders)
        {
            renderer.shadowCastingMode = _shadowCastingMode;
            renderer.receiveShadows = _receiveShadows;
        }

        // Decorations are disabled only when the third argument is false; with true, their
        // renderers keep their current enabled state.
        if (!_hasDecoration)
        {
            foreach (MeshRenderer renderer in decorations)
            {
                renderer.enabled = false;
            }
        }
    }
}
