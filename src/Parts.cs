/*
 * Spins each rigidbody in parts by adding angularVelocity as a mass-independent velocity change
 * about the body's own local axes.
 */
using UnityEngine;

public class Parts : MonoBehaviour
{
    public Rigidbody[] parts;

    public void Init(Vector3 position, Vector3 force, Vector3 angularVelocity)
    {
        foreach(Rigidbody rb in parts)
        {
            rb.AddRelativeTorque(angularVelocity, ForceMode.VelocityChange);
        }
    }
}
