/*
 * A coin with its own simple physics. Each frame it adds gravity to its velocity, moves in world
 * space and spins. It destroys itself once life, counted down in seconds, drops below zero.
 */
using UnityEngine;

public class GiftJumpingCoin : MonoBehaviour {
    public float life;
    public Vector3 gravity;

    public Vector3 velocity;
    public Vector3 rotation;

    private void Update(){
        Physics_Procedure();
        Life();
    }

    private void Physics_Procedure(){
        // Velocity is updated before the move, so this frame's gravity already shows in this
        // frame's step.
        velocity += gravity * Time.deltaTime;
        transform.Translate(velocity * Time.deltaTime, Space.World);
        transform.Rotate(rotation * Time.deltaTime);
    }

    private void Life(){
        life -= Time.deltaTime;
        // Strictly below zero, so a life of 0 lasts one more frame.
        if (life < 0) {
            Destroy(gameObject);
        }
    }
}
