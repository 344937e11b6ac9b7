/*
 * An ability that, every few jumps, relaunches one reused egg from the character's position and
 * slows time. Start picks an interval of 4, 6, 8 or 10 jumps and creates the egg once. Each
 * OnJumping counts down. When the count hits zero it picks a new interval, drops the egg and warps
 * time.
 */
using UnityEngine;

public class Abilities_Egg : AbstractAbilities {
    public GameObject eggPrefab;

    private FallingEgg eggComponent;
	private int _jumpsBeforeThrowEgg;

	private void Start(){
		GenerateRandomEggInterval();
		InstantiateEgg();
	}

	private void GenerateRandomEggInterval(){
		switch (Random.Range(0, 4)) {
			case 0:
				_jumpsBeforeThrowEgg = 4;
			break;

			case 1:
				_jumpsBeforeThrowEgg = 6;
			break;

			case 2:
				_jumpsBeforeThrowEgg = 8;
			break;

			case 3:
				_jumpsBeforeThrowEgg = 10;
			break;
		}
	}

	private void InstantiateEgg(){
		// The egg is created only here; DropEgg reuses this one object through SpawnAndDrop.
		var _egg = Object.Instantiate(eggPrefab, transform.position, transform.rotation);
		eggComponent = _egg.GetComponent<FallingEgg>();
	}

	public override void OnJumping(){
		if (_jumpsBeforeThrowEgg == 0) {
			GenerateRandomEggInterval();
			DropEgg();
			WarpTime();
		}

		// This also runs right after a new interval is picked, so N becomes N-1. With 4, the egg
		// drops on the fifth jump after the last drop.
		_jumpsBeforeThrowEgg--;
	}

    private void WarpTime(){
        // Time warp is skipped whenever any TimeWarpDisabledZone has registered itself as
        // instance.
        if (TimeWarpDisabledZone.instance == null){
            Procedures.instance.WarpTime(0.3f);
        }
    }

	private void DropEgg(){
		// The egg passes this to AddForce, so it acts as a force, pushing up and toward negative
		// x.
		var velocity = Vector3.up * 2000f + Vector3.right * -300f;
		var torque = new Vector3(0, 0, 100);
		
		eggComponent.SpawnAndDrop(transform.position, transform.rotation, velocity, torque);

		AudioController.instance.PlayEggCreating();
	}

	override public void OnLanding(){}

	override public void OnStart(){}
	
	override public void OnCollectingCoin(){}
}
