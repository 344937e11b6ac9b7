/*
 * A reusable egg that stays hidden and kinematic until launched. On its first hit with a
 * Default-layer collider, it breaks into two shell pieces and a liquid splash. Awake creates the
 * pieces once and puts the egg and pieces to sleep. SpawnAndDrop resets and launches the egg.
 * OnCollisionEnter places the pieces at the egg's pose with random push and spin, sets the liquid
 * at the contact point, and hides the egg again. isCracked allows one break per launch, and
 * SpawnAndDrop clears it.
 */
using UnityEngine;

public class FallingEgg : MonoBehaviour {
    public Renderer eggRenderer;
    public Rigidbody eggCrack1;
    public Rigidbody eggCrack2;
    public GameObject eggLiquid;
    public Rigidbody rb;

	/// <summary>
	/// Set on the first valid hit; cleared again by SpawnAndDrop.
	/// </summary>
	private bool isCracked = false;
    
	private Rigidbody _crack01Rigidbody;
	private Rigidbody _crack02Rigidbody;
	private GameObject _liquidObject;

    public Material materialShaded;
    public Material materialUnlit;
    
	private MeshRenderer _crack01Renderer;
	private MeshRenderer _crack02Renderer;
	private MeshRenderer _liquidRenderer;

    private void Awake(){
        InstantiateObjects();
        Sleep();
        SleepParts();
    }
	
	private void InstantiateObjects(){
		// The pieces are instantiated once, with no parent, and reused for every break, so they
		// move independently of the egg.
		_crack01Rigidbody = Object.Instantiate(eggCrack1, transform.position, transform.rotation);
		_crack02Rigidbody = Object.Instantiate(eggCrack2, transform.position, transform.rotation);
		_liquidObject = Object.Instantiate(eggLiquid, transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Hides the egg by turning off its renderer and freezing its physics; the GameObject itself
	/// stays active.
	/// </summary>
	private void Sleep(){
		rb.isKinematic = true;
		eggRenderer.enabled = false;
	}

	private void SleepParts(){
		_crack01Rigidbody.isKinematic = true;
		_crack01Rigidbody.gameObject.SetActive(false);

		_crack02Rigidbody.isKinematic = true;
		_crack02Rigidbody.gameObject.SetActive(false);

		_liquidObject.SetActive(false);
	}

	public void SpawnAndDrop(Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 torque){
        // Clearing the motion first makes each launch start from rest, so only the given force and
        // torque apply.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
		rb.transform.position = position;
		rb.transform.rotation = rotation;
		// The body must be non-kinematic before AddForce, or the force and torque have no effect.
		rb.isKinematic = false;

		rb.AddForce(velocity);
		rb.AddTorque(torque);

		isCracked = false;
		eggRenderer.enabled = true;
	}

	private void OnCollisionEnter(Collision coll){
		// Layer 0 is Unity's Default layer. Hits on other layers are ignored, and the egg keeps
		// flying.
		if (isCracked == false && coll.collider.gameObject.layer == 0) {
			isCracked = true;
			SpawnParts(coll);
			AudioController.instance.PlayEggCrash();
			// Sleep comes after SpawnParts, which copies the egg's current transform to the
			// pieces.
			Sleep();
		}
	}

	private void SpawnParts(Collision coll){
		// Each force and torque component is drawn from -1500 to 1500, so the two pieces fly off
		// in independent random directions.
		var rndForceLimit = 1500f;
		
		_crack01Rigidbody.velocity = Vector3.zero;
		_crack01Rigidbody.transform.position = transform.position;
		_crack01Rigidbody.transform.rotation = transform.rotation;
		// Each piece is made non-kinematic and active before its force is added, so the push takes
		// effect.
		_crack01Rigidbody.isKinematic = false;
		_crack01Rigidbody.gameObject.SetActive(true);
		_crack01Rigidbody.AddForce(new Vector3(Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit)));
		_crack01Rigidbody.AddTorque(new Vector3(Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit)));
		
		_crack02Rigidbody.velocity = Vector3.zero;
		_crack02Rigidbody.transform.position = transform.position;
		_crack02Rigidbody.transform.rotation = transform.rotation;
		_crack02Rigidbody.isKinematic = false;
		_crack02Rigidbody.gameObject.SetActive(true);
		_crack02Rigidbody.AddForce(new Vector3(Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit)));
		_crack02Rigidbody.AddTorque(new Vector3(Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit), 
			Random.Range(-rndForceLimit, rndForceLimit)));
		
		// Uses only the first contact: the liquid sits 0.2 units off the surface along the contact
		// normal and faces along it.
		_liquidObject.transform.position = coll.contacts[0].point + coll.contacts[0].normal *0.2f;
        _liquidObject.transform.rotation = Quaternion.LookRotation(coll.contacts[0].normal);
        _liquidObject.transform.Rotate(0, 0, 0, Space.Self);
        _liquidObject.SetActive(true);
	}
}
