/*
 * Declares selection, initialization and ID assignment for a sliding store item.
 */
using UnityEngine;

public interface INTERFACE_SlidingStoreItem
{ 
    void Select();
    void Deselect();
    void Initialize();
    void SetID(int id);
}
