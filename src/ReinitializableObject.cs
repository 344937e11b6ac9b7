/*
 * Base for components whose subclasses define how they reset through Reinitialize.
 */
using UnityEngine;

public abstract class ReinitializableObject : MonoBehaviour
{
    public abstract void Reinitialize();
}
