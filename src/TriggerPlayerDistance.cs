/*
 * Checks every frame how far the character is from this object. It fires onEnter when the
 * character first comes strictly inside radius, and onExit when it moves back out. _isActivated
 * records whether the character is inside, so each crossing fires once.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerPlayerDistance : MonoBehaviour {
    // Activate event once player reaches particular radius around this trigger
    // When player leaves -> disable trigger
    
    public UnityEvent onEnter;
    public UnityEvent onExit;
    public float radius;

    private bool _isActivated;

    private void Update(){
        ProcessIntersection();
    }

    private void ProcessIntersection(){
        // With no character instance, the state is frozen and no exit fires.
        if (AbstractPlayableCharacter.instance != null) {
            var distance = Vector3.Distance(AbstractPlayableCharacter.instance.Position, transform.position);
            // Strict comparison: a distance exactly equal to radius counts as outside.
            if (distance < radius) {
                if (!_isActivated) {
                    _isActivated = true;
                    OnEnter();
                }
            } else {
                if (_isActivated) {
                    _isActivated = false;
                    OnExtit();
                }
            }
        }
    }

    private void OnEnter(){
        Debug.Log("On Enter");
        if (onEnter != null) onEnter.Invoke();
    }

    private void OnExtit(){
        if (onExit != null) onExit.Invoke();
    }

    private void OnDrawGizmos(){
        // Draws the radius in the editor so the trigger area is visible.
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
