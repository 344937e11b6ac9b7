using UnityEngine;

/// <summary>
/// Removes itself at Start without touching lightComponent.
/// </summary>
public class LightOptimizer : MonoBehaviour {
    public Light lightComponent;

    // Use this for initialization
    void Start () {
        Destroy(this);
    }	
}
