/*
 * Scatters a list of rigidbodies outward from a point and then removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicsBomb : MonoBehaviour
{
    public List<Rigidbody> rigidbodies;
    public float power;
    public float angular_force;

    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    //procedures
    public void Blast(Vector3 point)
    {
        // Moving to the blast point first makes each push point away from it and grow with
        // distance: a body 2 units away gets twice the force of one 1 unit away.
        transform.position = point;
            
        foreach(Rigidbody rb in rigidbodies)
        {
            // Bodies are made non-kinematic so that the forces act. Each one also gets a random
            // torque on each axis within plus or minus angular_force.
            rb.isKinematic = false;
            rb.AddForce((rb.transform.position - transform.position) * power);
            rb.AddTorque(new Vector3(Random.Range(-angular_force, angular_force), Random.Range(-angular_force, angular_force), Random.Range(-angular_force, angular_force)));
        }

        // Destroying this object also removes any of the listed bodies that are its children.
        Destroy(gameObject);
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
