/*
 * Spins the object about its local Z axis by speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotationGameObject : MonoBehaviour
{
    public float speed;

    void Update ()
    {
        transform.Rotate (0, 0, Time.deltaTime * speed);
    }
}
