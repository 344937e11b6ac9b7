/*
 * Moves a decorative chicken between store positions with a two-state machine. While Idle, a
 * target whose x differs from the chicken's starts a coroutine. After delay, that coroutine
 * switches to Chasing. Chasing moves toward the target at 8 units per second and snaps to it once
 * within 0.1 units, then goes back to Idle.
 */
using UnityEngine;
using System.Collections;

public class CoinsStoreChicken : MonoBehaviour {

	public float delay;
	public Animator animatorComponent;
	public Transform target;

	enum Statement{
		Chasing,
		Idle
	}
	Statement state = Statement.Idle;
	/// <summary>
	/// Blocks further PrepareToGo coroutines while one is waiting, so the delay is not restarted
	/// every frame.
	/// </summary>
	bool coroutine;

	void Start () {
	
	}
	
	void Update () {
		Behaviour();
	}

	void Behaviour(){
		switch (state) {
		case Statement.Chasing:
			Chase();
			break;


		case Statement.Idle:
			Targeting();
			break;
		}
	}

	void Chase(){
		// Only x is compared, so a target that differs only in y or z does not move the chicken.
		if (target.position.x != transform.position.x) {
			Vector3 _direction=target.position-transform.position;
			transform.Translate(_direction.normalized*Time.deltaTime*8f);
			Catching();
		}
	}

	void Catching(){
		if(Vector3.Distance(target.position, transform.position)<0.1f){
            // Snapping removes the small leftover gap, so the exact-x test in Targeting sees no
            // difference and the chicken stays idle.
            transform.position = target.position;
			SetIdleState();
		}
	}

	void SetIdleState(){
		animatorComponent.SetTrigger ("idle");
		state = Statement.Idle;
	}
	
	void Targeting(){
		if (target.position.x != transform.position.x)
			if(!coroutine)
				StartCoroutine(PrepareToGo());
	}

	void SetChasingState(){
		animatorComponent.SetTrigger ("chase");
		state = Statement.Chasing;
	}

	IEnumerator PrepareToGo(){
		coroutine = true;
		yield return new WaitForSeconds (delay);
		SetChasingState ();
		yield return null;
		// Cleared one frame after the state change, when the chicken is already chasing, so
		// Targeting cannot start another wait.
		coroutine = false;
	}

	public void ChangeTarget(){
		Debug.Log ("change target");
	}
}
