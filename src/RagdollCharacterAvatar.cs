/*
 * Ragdoll avatar built from a head rigidbody, two face meshes and breakable body fragments. The
 * action face swaps meshes and spins the head. Hiding turns off the skin objects. The throw and
 * explode calls detach every fragment, make it physical and push it away.
 */
using System;
using UnityEngine;


public class RagdollCharacterAvatar : AbstractAvatar {
	
	[Header("Character meshes")]
	public MeshRenderer defaultFace;
	public MeshRenderer actionFace;
	public Transform headOfAvatar;
	
	public Rigidbody[] breakingBodyFragments;
	
	public GameObject[] skinObjects;
	
	public Rigidbody headRigidBody;
	
	void Start () {
		
		// Raised so large torques are not capped at a low spin rate.
		headRigidBody.maxAngularVelocity = 100;
	}
	
	public override void SetDefaultAvatar () {
		
		DefaultFace();
	}

	
	public override void SetActionAvatar () {
		
		ActionFace();
		RagdollAction();
	}
	
	
	void ActionFace(){
		
		defaultFace.enabled = false;
		actionFace.enabled = true;
	}
	
	
	void DefaultFace(){
		
		defaultFace.enabled = true;
		actionFace.enabled = false;
	}
	
	
	void RagdollAction(){
		
		headRigidBody.AddTorque(0,0,-5);
	}

	
	void Update () {
	
		// Pressing A replays the head spin at any time.
		if ( Input.GetKeyDown( KeyCode.A ) ){
			
			RagdollAction();
		}
	}
	
	public override void HideAvatar(){
		
		foreach (GameObject _gameObject in skinObjects){
			
			_gameObject.SetActive(false);
		}
	}
	
	
	public override void UnhideAndThrowBodyParts(Vector3 _centerPosition, Vector3 _velocity, Vector3 _angularVelocity) {
		
		float _minBodyPartSpeed = 50f;
		float _maxBodyPartSpeed = 100f;
		
		float _minAngularVelocity = 50f;
		float _maxAngularVelocity = 100f;
		
		
		foreach(Rigidbody _partRigibody in breakingBodyFragments){
			
			// Unparented so the part moves free of the avatar and of whatever it is linked to;
			// made non-kinematic so the physics engine moves it.
			_partRigibody.gameObject.SetActive(true);
			_partRigibody.GetComponent<Renderer>().enabled = true;
			_partRigibody.transform.parent = null;
			
			_partRigibody.isKinematic = false;
			
			// The force is the vector from VAlgorithms.GetPointCentrifugalVelocity for this part's
			// position relative to the avatar, scaled by a random 50 to 100.
			_partRigibody.AddForce ( VAlgorithms.GetPointCentrifugalVelocity( transform.position, _velocity, _angularVelocity, _partRigibody.transform.position, 0.12f ) *  UnityEngine.Random.Range(_minBodyPartSpeed, _maxBodyPartSpeed) );
			
			// Spin follows the given angular velocity, scaled by a random 50 to 100 per part.
			_partRigibody.AddTorque( _angularVelocity * UnityEngine.Random.Range(_minAngularVelocity, _maxAngularVelocity) );
		}		
	}

	public override void UnhideAndExplodeBodyParts(Vector3 _bombPosition, float power, float angularPower){
		
		Vector3 _torqueAxis = new Vector3(0,0,1);
		
		int _minNormVelocity = 500;
		int _maxNormVelocity = 1500;
		
		int _minAxisPower = -300;
		int _maxAxisPower = 300;
		
		foreach(Rigidbody _partRigibody in breakingBodyFragments){
			
			_partRigibody.gameObject.SetActive(true);
			_partRigibody.GetComponent<Renderer>().enabled = true;
			_partRigibody.transform.parent = null;
			
			_partRigibody.isKinematic = false;
			
			// Pushes each part straight away from the bomb. The integer Random.Range gives a scale
			// of 500 to 1499.
			Vector3 _velocity = (_partRigibody.transform.position - _bombPosition).normalized;
			
			_velocity *= UnityEngine.Random.Range(_minNormVelocity, _maxNormVelocity);
			
			// Each part gets its own random spin about the axis.
			Vector3 _partTorque = _torqueAxis * UnityEngine.Random.Range(_minAxisPower, _maxAxisPower);
			
			_partRigibody.AddForce(_velocity);
			_partRigibody.AddTorque(_partTorque);
		}	
	}
	
	
	public override void LinkToTransform(Transform _transform){
		
		transform.parent = _transform;
	}
	
	public override Transform GetHeadTransform(){
		
		return this.headOfAvatar;
	}
}
