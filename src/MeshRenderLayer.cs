/*
 * Applies the named sortingLayer to the assigned MeshRenderer once, on Start.
 */
using UnityEngine;

public class MeshRenderLayer : MonoBehaviour
{
    public MeshRenderer renderer;
    public string sortingLayer;

    void Awake(){
        
    }

    void Start()
    {
        renderer.sortingLayerName = sortingLayer;
    }

    
}
