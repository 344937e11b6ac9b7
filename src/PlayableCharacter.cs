/*
 * Defines the player character contract and its rigidbody implementation. The abstract base
 * publishes the latest awakened character as a static instance, exposes event delegates and
 * declares the jump, slowdown, death and avatar hooks. The concrete class spawns an avatar in
 * Start, then each frame ticks its timers and records the current and previous velocities.
 * Collisions and triggers drive ground contact, trampolines, coins, bombs and deaths, and each
 * death breaks the avatar into fragments and points the camera at the head. Jumping depends on
 * OnCollisionStay refilling the jump window while the body touches something.
 */
using UnityEngine;

public abstract class AbstractPlayableCharacter : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last character to awaken wins; the launchers reach the character
	/// through this.
	/// </summary>
	public static AbstractPlayableCharacter instance;
	protected bool _isCharacterActive = true;
	/// <summary>
	/// Divides jump force and torque, so a value of 0.5 doubles them.
	/// </summary>
	protected float _timeScale = 1f;

	void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// The delegates are null-checked and invoked directly, so listeners attach by assigning to
	/// them or combining with them.
	/// </summary>
	public CharacterDelegate onJump {get;set;}
	public CharacterDelegate onDeath {get;set;} 
	public CharacterDelegate onSlowdown {get;set;}
	public CharacterDelegate onDramaticDeath {get;set;}
	public CharacterDelegate onWeakDeathImpact {get;set;}
	public CharacterDelegate onHardDeathImpact {get;set;}
	public CharacterDelegate onCoinCollectedWhenGettingAltitude {get;set;}
	public CharacterDelegate onTrampolineJump {get;set;}
	public CharacterDelegate onCharacterCollides {get;set;}
	public CharacterDelegate onCharacterTriggers {get;set;}
	public CharacterDelegate onCharacterKilledBySaw {get;set;}
	public bool IsCharacterActive {
		get{ return _isCharacterActive; }
		set{ _isCharacterActive = value; }
	}
	public float TimeScale {
		get{ return _timeScale; }
		set{ _timeScale = value; }
	}
	public Vector3 Position{
		get{ return transform.position;	}
	}
	public abstract AbstractAbilities GetAbilities();
	
	public abstract void Jump ();
	
	public abstract void SlowdownRotation ();
	
	public abstract void MakeImmortal ();
	
	public abstract void Explode(Vector3 _bombPosition);
	
	public abstract int GetCollisionCount();
	
	public abstract void MakeActionFace();
}

public class PlayableCharacter : AbstractPlayableCharacter 
{
	public BoxCollider triggerCollider;
	public Animation parkourAnimation;
	public Transform parkourTransform;
	public Rigidbody rigidBodyComponent;
	public AbstractAvatar defaultAvatar;
	public float angle;
	private AbstractAbilities _abstractAbilities;
	private AbstractAvatar _abstractAvatar;
	/// <summary>
	/// _timerOfJump is the window in which a jump is allowed, refilled to 0.32 s on contact frames.
	/// _timerOfTap blocks jumps and ground detection for 0.17 s after a jump. _timerOfSkin returns
	/// the avatar to its default mesh 0.3 s after an action.
	/// </summary>
	private float _timerOfJump;
	private float _timerOfTap;
	private float _timerOfSkin;
	private float _durationOfSkin = 0.3f;
	private float _durationOfJump = 0.32f;
	private float _durationOfTap = 0.17f;
	/// <summary>
	/// Starts at 10 and grows by one on each collision while the character is active.
	/// </summary>
	private int _collisionCount = 10;
	/// <summary>
	/// Counts the jumps that keep the flipped pose before a jump turns the face forward.
	/// </summary>
	private int _backflipsLeft;
	private bool _isFlipped;
	private bool _isFront = true;
	/// <summary>
	/// Remembers a tap that came too early; it fires on a later contact frame if the 0.2 s wait has
	/// not run out.
	/// </summary>
	private bool _delayedJump;
	private float _delayedJumpTimer;
	private float _delayedJumpDuration = 0.2f;
	private bool _isTouchedGround = true;
	/// <summary>
	/// Velocities sampled in Update: the current pair and the previous frame's pair; death effects
	/// and trampoline bounces use the older pair.
	/// </summary>
	private Vector3 _velocity;
	private Vector3 _angularVelocity;
	private Vector3 _oldVelocity;
	private Vector3 _oldAngularVelocity;
	private bool _isDeath;

	public override AbstractAbilities GetAbilities ()
	{
		return _abstractAvatar.GetComponent<AbstractAbilities>();
	}

	public override int GetCollisionCount ()
	{
		return _collisionCount;
	}

	public override void MakeActionFace ()
	{
		SetAvatarToAction ();
	}

	public override void Jump ()
	{
		// A rejected tap is not dropped but queued as a delayed jump.
		if (IsJumpAllowed ()) {
			CallJumpingProcedure ();
		} else {
			StartDelayedJump ();
		}
	}

	void StartDelayedJump ()
	{
		_delayedJump = true;
		_delayedJumpTimer = _delayedJumpDuration;
	}

	void StopDelayedJump ()
	{
		_delayedJump = false;
	}

	bool IsJumpAllowed ()
	{
		// A pending delayed jump makes this false, so a second early tap only restarts the 0.2 s
		// wait. Example: on the ground with window time left, no tap lockout and a vertical speed
		// of 0.8, the jump runs; at a vertical speed of 2 it is queued.
		if (_isCharacterActive && _isTouchedGround && !_delayedJump && _timerOfJump > 0 && _timerOfTap <= 0) {
			if (rigidBodyComponent.velocity.y < 1.5f) {
				return true;
			}
		}
		return false;
	}

	void CallJumpingProcedure ()
	{
		// Clearing the delay and starting the tap lockout keep OnCollisionStay from firing a
		// second jump on the following contact frames.
		StopDelayedJump ();
		NotifyAboutJump ();
		TurnFaceForward ();
		ResetJumpingTimers ();
		JumpRigidbody ();
		SetAvatarToAction ();
		CallSpecialJumpAbilities ();
	}

	void NotifyAboutJump ()
	{
		if (!_isDeath && onJump != null) {
			onJump ();
		}
	}
	void AddSuperTorque ()
	{
		rigidBodyComponent.maxAngularVelocity = 100; 
		rigidBodyComponent.AddTorque (0, 0, -300);
	}

	void TurnFaceForward ()
	{
		if (_isFlipped) 
		{
			// After a backward flip, one jump is spent keeping the pose; the next jump plays the
			// forward half twist.
			if (_backflipsLeft < 1)
			{
				ParkourFlipForward ();
			}
			else
			{
				_backflipsLeft--;
			}
		}
	}

	void ResetJumpingTimers ()
	{
		_isTouchedGround = false;
		_timerOfTap = _durationOfTap;
		_timerOfJump = 0;
	}

	void JumpRigidbody ()
	{
		// At _timeScale 1, a normal jump adds 2000 up and -200 z torque, while a stuck body gets
		// 1000 up and +50.
		if (isPlayerStuck ()) {
			rigidBodyComponent.AddForce (new Vector3 (0f, 1000f / _timeScale, 0f));
			rigidBodyComponent.AddTorque (new Vector3 (0f, 0f, 50f / _timeScale));
		} else {
			rigidBodyComponent.AddTorque (new Vector3 (0f, 0f, -200f / _timeScale));
			rigidBodyComponent.AddForce (new Vector3 (0f, 2000f / _timeScale, 0f));
		}
	}
	bool isPlayerStuck ()
	{
		// Uses the velocities sampled in the last Update, not the rigidbody's current ones.
		float xVelocity = Mathf.Abs (_velocity.x);
		float zAngularVelocity = System.Math.Abs(_angularVelocity.z);
		if (xVelocity < 0.05f && zAngularVelocity < 0.05f){
			return true;
		}
		return false;
	}

	void SetAvatarToAction ()
	{
		_abstractAvatar.SetActionAvatar();
		_timerOfSkin = _durationOfSkin;
	}

	void CallSpecialJumpAbilities()
	{
		// Abilities run only on fast forward motion, above 4 units per second in x.
		if (rigidBodyComponent.velocity.x > 4f && _abstractAbilities != null)
		{
			_abstractAbilities.OnJumping();
		}
	}

	void ParkourFlipForward()
	{
		parkourAnimation.Play ("half_twist2");
		_isFlipped = false;
		_backflipsLeft = 0;
	}

	public override void SlowdownRotation()
	{
		if(!rigidBodyComponent.isKinematic)
		{
			NotifyAboutSlowdown();
			SlowdownPhysicsAngularVelocity();
			MakeSlowdownParkourTwist();
			SetAvatarToAction();
		}
	}

	void NotifyAboutSlowdown ()
	{
		if (onSlowdown != null) {
			onSlowdown ();
		}
	}

	void SlowdownPhysicsAngularVelocity ()
	{
		// Halves spin on each call, so two slowdowns leave a quarter.
		rigidBodyComponent.angularVelocity = rigidBodyComponent.angularVelocity * 0.5f;
	}

	void MakeSlowdownParkourTwist()
	{
		// A twist already playing is not interrupted; otherwise the pose toggles between flipped
		// and forward.
		if (!parkourAnimation.isPlaying) {
			if (!_isFlipped) {
				ParkourFlipBackward ();
			} else {
				ParkourFlipForward ();
			}
		}
	
	}

	void ParkourFlipBackward()
	{	
		parkourAnimation.Play ("half_twist");
		_isFlipped = true;
		_backflipsLeft = 1;
	}

	public override void MakeImmortal()
	{
		triggerCollider.enabled = false;
	}

	void Start()
	{ 
		HideGizmo ();
		InstantiateAvatar ();
		LinkAvatarToCharacter ();
		GetAvatarSpecialAbilities ();
	}

	void HideGizmo()
	{
		// Hides this object's own renderer; the instantiated avatar supplies the visuals.
		gameObject.GetComponent<Renderer> ().enabled=false;
	}

	void InstantiateAvatar ()
	{
		if(AvatarMessage.instance!=null){
			// An avatar prefab chosen through AvatarMessage wins over the default avatar.
			_abstractAvatar = Instantiate(AvatarMessage.instance.avatarPrefab, transform.position, transform.rotation);
		}
		else{
			_abstractAvatar = Instantiate(defaultAvatar, transform.position, transform.rotation);
		}
	}

	void LinkAvatarToCharacter ()
	{
		_abstractAvatar.LinkToTransform(parkourTransform);
	}

	void GetAvatarSpecialAbilities ()
	{
		_abstractAbilities = _abstractAvatar.GetComponent<AbstractAbilities>();
		if (_abstractAbilities == null) {
			Debug.Log ("Special abilities not found");
		}
	}

	void Update()
	{
		// Stores the quaternion's z component, not an angle in degrees.
		angle = transform.rotation.z;
		UpdateTimers ();
		UpdateLateVelocity ();
	}
	
	void UpdateTimers()
	{
		UpdateTimerOfSkin();
		UpdateTimerOfTap();
		UpdateTimerOfJump();
		UpdateDelayedJumpTimer ();
	}

	void UpdateTimerOfJump ()
	{
		// While the jump window is open, the body gets a steady z torque of -850 per second.
		if (_isCharacterActive && _timerOfJump > 0) {
			_timerOfJump -= Time.deltaTime;
			AddConstantPhysicsRotation ();
		}
	}

	void UpdateTimerOfTap ()
	{
		if (_timerOfTap > 0) {
			_timerOfTap -= Time.deltaTime;
		}
	}

	void UpdateDelayedJumpTimer ()
	{
		if (_delayedJumpTimer > 0) {
			_delayedJumpTimer -= Time.deltaTime;
			// An expired delayed jump is cancelled, so a later contact does not fire it.
			if (_delayedJumpTimer <= 0) {
				StopDelayedJump ();
			}
		}
	}
	void UpdateLateVelocity()
	{
		_oldVelocity = _velocity;
		_oldAngularVelocity = _angularVelocity;
		_velocity = rigidBodyComponent.velocity;
		_angularVelocity = rigidBodyComponent.angularVelocity;
	}

	void Death()
	{
		_isDeath = true;
		BreakCharacterIntoPeaces ();
		// Strength is the magnitude VAlgorithms returns for the point one unit above the character
		// along its local up axis, given the older velocity doubled and the older spin times 1.5;
		// above 25 counts as a hard impact.
		float strong = VAlgorithms.GetPointCentrifugalVelocity(transform.position, _oldVelocity*2f, _oldAngularVelocity*1.5f, transform.TransformPoint(Vector3.up), 0.12f ).magnitude;
		NotifyAboutImpactPower(strong);
		NotifyAboutDeath ();
		NotifyAboutDramaticDeath (strong);
		LinkCameraToHead ();
	}

	void DeathOnTranpoline (GameObject _trampolineObject)
	{
		_isDeath = true;
		Debug.Log ("Trampoline death");
		Trampoline _trampolineComponent = _trampolineObject.GetComponent<Trampoline> ();
		_trampolineComponent.Animate ();
		AudioController.instance.PlayTrampoline ();
		Death();
	}

	void BreakCharacterIntoPeaces()
	{
		HideCharacterAvatar();
		UnhideAndThrowBodyParts();
	}

	void NotifyAboutImpactPower(float _strong)
	{
		if(Mathf.Abs(_strong)>25f)
		{
			NotifyAboutHardImpact();
		}
		else
		{
			NotifyAboutWeakImpact();
		}
	}

	void NotifyAboutDeath()
	{
		// Death is announced only while the character is active.
		if (IsCharacterActive && onDeath != null) {
			onDeath ();
		}
	}

	void NotifyAboutDramaticDeath(float _strong)
	{
		// Example: an older speed of 9 exceeds 8, so the death counts as dramatic even with no
		// spin.
		if(_oldAngularVelocity.magnitude>6f || _oldVelocity.magnitude>8f)
		{
			if(Procedures.instance.IsTimeWarpAvailable())
			{
				AudioController.instance.PlaySlomoDeath(_strong);
			}
			else
			{
				AudioController.instance.PlayStandartDeath(_strong);
			}
			if (onDramaticDeath != null)
			{
				onDramaticDeath();
			}
		}
		else
		{
			AudioController.instance.PlayStandartDeath(_strong);
		}
	}

	void HideCharacterAvatar()
	{
		_abstractAvatar.HideAvatar();
	}
	
	void UnhideAndThrowBodyParts()
	{
		_abstractAvatar.UnhideAndThrowBodyParts(transform.position, _oldVelocity*2f, _oldAngularVelocity*1.5f);
	}
	
	void NotifyAboutHardImpact()
	{
		if(onHardDeathImpact!=null)
		{
			onHardDeathImpact();
		}
	}
	
	void NotifyAboutWeakImpact()
	{
		if (onWeakDeathImpact != null) {
			onWeakDeathImpact();
		}
	}

	void LinkCameraToHead ()
	{
		// Finds the camera rig by name; without that object the camera target stays unchanged.
		GameObject cameraTransformObj = GameObject.Find ("CameraTransform");
		if (cameraTransformObj != null) {
			FollowToObject followComponent = cameraTransformObj.GetComponent<FollowToObject>();
			followComponent.targetObj = _abstractAvatar.GetHeadTransform();
		}
	}

	public override void Explode(Vector3 _bombPosition)
	{
		_isDeath = true;
		ExplodeCharacterIntoPeaces (_bombPosition);
		// Emit Particles
		EmitBombBloodParticles(transform.position);
		NotifyAboutDeath ();
		LinkCameraToHead ();
	}

	void EmitBombBloodParticles(Vector3 _position)
	{
		Particles.instance.EmitBombBloodParticles (_position);
	}

	void ExplodeCharacterIntoPeaces(Vector3 _position)
	{
		HideCharacterAvatar ();
		UnhideAndExplodeBodyParts (_position);
	}

	void UnhideAndExplodeBodyParts(Vector3 _position)
	{
		_abstractAvatar.UnhideAndExplodeBodyParts (_position, 1f, 1f);
	}

	void AddConstantPhysicsRotation()
	{
		rigidBodyComponent.AddTorque (new Vector3 (0, 0, -850) * Time.deltaTime);
	}

	void UpdateTimerOfSkin()
	{
		if (_timerOfSkin > 0) {
			_timerOfSkin -= Time.deltaTime;
			if (_timerOfSkin <= 0) {
				SetAvatarToDefault ();
			}
		}
	}

	void SetAvatarToDefault ()
	{
		_abstractAvatar.SetDefaultAvatar();
	}

	void ParkourFullTurnOpposite()
	{
		parkourAnimation.Play ("twist opposite");
		_isFlipped = false;
	}

	void OnCollisionEnter (Collision coll)
	{
		// Inactive characters ignore collisions entirely.
		if(_isCharacterActive)
		{
			IncreaseCollisionCount();
			EnableAngularVelocityLimit();
			NotifyAboutCollision();
			UseTrampoline(coll);
			ReactToKillingObjects(coll);
			// Runs last, so a trampoline bounce, which has just restarted the tap lockout, does
			// not count as touching ground.
			DetectGroundContact();
		}
	}

	void DetectGroundContact()
	{
		if(_timerOfTap<=0)
		{
			_isTouchedGround = true;
		}
	}

	void IncreaseCollisionCount ()
	{
		_collisionCount++;
	}

	void UseTrampoline(Collision coll)
	{
		// A layer-18 collision bounces, but the same layer reached as a trigger kills.
		if(coll.gameObject.layer == 18)
		{
			Trampoline trampoline = coll.collider.gameObject.GetComponent<Trampoline>();
			trampoline.Animate();
			AudioController.instance.PlayTrampoline();
			StopDelayedJump();
			ResetJumpingTimers();
			AddTrampolineImpulseToRigidbody(trampoline);
			SetAvatarToAction();
			NotifyAboutTrampolineJump();
			TurnFaceForward();
			CallSpecialJumpAbilities();
		}
	}

	void ReactToKillingObjects(Collision coll)
	{
		if(coll.collider.gameObject.layer == 17)
		{
			// Any layer-17 object kills; a saw also sprays blood at the first contact point and
			// raises its own event.
			if(coll.collider.gameObject.GetComponent<Saw>()!=null)
			{
				EmitSawBloodParticles(coll.contacts[0].point);
				NotifyAboutDeathBySaw();
			}	
			Death();
		}
	}

	void AddTrampolineImpulseToRigidbody (Trampoline _trampoline)
	{
		Vector3 velocityVector = rigidBodyComponent.velocity;
		// Vertical speed and spin are cleared so each bounce starts from the same vertical state,
		// and horizontal speed is restored from the older sample.
		velocityVector.x = _oldVelocity.x;
		velocityVector.y = 0;
		rigidBodyComponent.velocity = velocityVector;
		rigidBodyComponent.angularVelocity = Vector3.zero;
		rigidBodyComponent.AddTorque(new Vector3(0, 0, _trampoline.angularAcceleration));
		rigidBodyComponent.AddForce(new Vector3(0, _trampoline.verticalAcceleration, 0));
		DisableAngularVelocityLimit();
	}

	void DisableAngularVelocityLimit ()
	{
		// Raises the spin cap to 10 for the bounce; the next collision sets it back to 7.
		rigidBodyComponent.maxAngularVelocity = 10f;
	}

	void EnableAngularVelocityLimit ()
	{
		rigidBodyComponent.maxAngularVelocity = 7f;
	}

	void NotifyAboutTrampolineJump()
	{
		if(onTrampolineJump!=null)
		{
			onTrampolineJump();
		}
	}

	void NotifyAboutDeathBySaw()
	{
		if (onCharacterKilledBySaw != null) {
			onCharacterKilledBySaw ();
		}
	}

	void EmitSawBloodParticles(Vector3 _position)
	{
		Particles.instance.EmitSawBloodParticles(_position);
	}

	void OnCollisionStay(Collision coll)
	{
		// Any ongoing contact refills the jump window to 0.32 s, so a jump requires recent contact
		// with something.
		_timerOfJump = _durationOfJump;
		if (_isCharacterActive && _delayedJump && _timerOfTap <= 0) {
			CallJumpingProcedure ();
		}
	}

	void OnTriggerEnter (Collider coll)
	{
		if(_isCharacterActive)
		{
			NotifyAboutTriggering();
			// Layer 14 is a coin, 15 a physics bomb, 18 a deadly trampoline trigger, 21 is ignored
			// and 0 kills; other layers only raise the trigger event.
			switch (coll.gameObject.layer) 
			{
				case 14:
				CollectCoin(coll.gameObject);
				break;
				case 15:
				coll.gameObject.GetComponent<PhysicsBomb>().Blast(transform.position);
				break;
				case 18:
				DeathOnTranpoline(coll.gameObject);
				break;
				case 21:
				break;
				case 0:
				Death();
				break;
			}
		}
	}

	void CollectCoin(GameObject collided_coin)
	{
		CollectableCoin coin = collided_coin.GetComponent<CollectableCoin>();
		InteractCollectedCoin(coin);
		// Coins marked TimeWarpDisabled are still collected but skip the parkour move.
		if(!IsCoinTimeWarpDisabled(coin))
		{
			MakeCollectingParkour();
		}
	}
	bool IsCoinTimeWarpDisabled(CollectableCoin coin)
	{
		return coin.TimeWarpDisabled;
	}
	void MakeCollectingParkour()
	{
		if (!IsParkourAnimating()) 
		{
			// While rising, the altitude event always fires, and a full twist plays when time warp
			// is available. While falling and unflipped, the backward half twist plays.
			if (IsCharacterGettingAltitude ()) 
			{
				if(Procedures.instance.IsTimeWarpAvailable())
				{
					ParkourFullTurn();
				}
				NotifyAboutCoinCollectedWhenGettingAltitude();
			}
			else if (!_isFlipped)
			{
				ParkourFlipBackward();
			}
		}
	}

	void InteractCollectedCoin (CollectableCoin collided_coin)
	{
		collided_coin.InteractWithCharacter();
	}

	bool IsParkourAnimating ()
	{
		if(parkourAnimation.isPlaying)
		{
			return true;
		}
		return false;
	}

	bool IsCharacterGettingAltitude ()
	{
		if(rigidBodyComponent.velocity.y>=0)
		{
			return true;
		}	
		return false;
	}
	
	void ParkourFullTurn()
	{
		if(!_isFlipped)
		{
			parkourAnimation.Play ("twist");
			_isFlipped = false;
		}
		else
		{
			ParkourFlipForward();
		}
	}

	void NotifyAboutCoinCollectedWhenGettingAltitude ()
	{
		if (onCoinCollectedWhenGettingAltitude != null) {
			onCoinCollectedWhenGettingAltitude ();
		}
	}

	void NotifyAboutCollision()
	{
		if(onCharacterCollides!=null)
		{
			onCharacterCollides();
		}
	}
	void NotifyAboutTriggering()
	{
		if(onCharacterTriggers!=null)
		{
			onCharacterTriggers();
		}
	}
}
