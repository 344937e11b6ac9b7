/*
 * Base for character abilities: four event hooks that each concrete ability must override.
 */
using UnityEngine;

public abstract class AbstractAbilities : MonoBehaviour {
    public abstract void OnStart();
    public abstract void OnJumping();
    public abstract void OnLanding();
    public abstract void OnCollectingCoin();
}
