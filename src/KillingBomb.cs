/*
 * Arms on a collision with a layer-8 object, switches its lighter to the charged look and starts a
 * timed detonation coroutine. When the timer ends, the stored object is hit if it is within
 * damageRange, and particles and a decal appear. The bomb then either frees its decal and audio
 * and destroys itself or only hides its graphics and collider, and the camera shakes. Reinitialize
 * cancels a pending detonation and restores the unarmed look.
 */
using System.Collections;
using UnityEngine;

public class KillingBomb : ReinitializableObject
{
	// Options
	public bool sleepForReinit = false;

	// Element properties
	public float damageRange;
	public float detonationTimer;
	public GameObject spriteOfDecal;
	public GameObject objectOfLighter;
	public GameObject objectOfIdleLighter;
	public AudioSource audioSource;
	private bool _isActivated = false;
	public AudioClip clipCharging;
	public AudioClip clipExplosion;
	public AudioClip[] clipDeadlyExplosion;
	public GameObject bombGraphics;
	public Collider bombCollider;

	public override void Reinitialize()
	{
		// A detonation still waiting on its timer is called off with the reset.
		StopAllCoroutines ();
		AwakeBomb ();
		_isActivated = false;
		ResetLighter ();
		HideDecal();
	}

	void OnCollisionEnter(Collision coll)
	{
		// The colliding object is kept and checked again at detonation time.
		if (coll.collider.gameObject.layer == 8)
		{
			Activate(coll.collider.gameObject);
		}
	}

	void Activate(GameObject _gameObject)
	{
		// _isActivated keeps repeated collisions from starting more timers.
		if (!_isActivated)
		{
			PlayChargingSound();
			_isActivated = true;
			StartCoroutine(Coroutine_Detonate(_gameObject));
		}
	}

	void PlayChargingSound()
	{
		if (AudioController.instance.IsSfxEnabled())
		{
			audioSource.clip = clipCharging;
			audioSource.Play();
		}
	}

	void PlayExplodeSound()
	{
		if(AudioController.instance.IsSfxEnabled())
		{
			audioSource.clip = clipExplosion;
			audioSource.Play();
		}
	}

	void PlayDeadlyExplosionSound()
	{
		if(AudioController.instance.IsSfxEnabled())
		{
			// Integer Random.Range excludes its upper bound, so for a non-empty array the index is
			// always valid.
			int randVal = Random.Range(0, clipDeadlyExplosion.Length);
			audioSource.clip = clipDeadlyExplosion[randVal];
			audioSource.Play();
		}
	}

	IEnumerator Coroutine_Detonate(GameObject _gameObject)
	{
		ChangeLighterToCharged();
		yield return new WaitForSeconds(detonationTimer);
		// Distance is measured after the wait, so an object that moved out of range takes no
		// damage.
		ExplodeCharacter(_gameObject);
		BurstParticles();
		ShowDecal();
		if(!sleepForReinit)
		{
			// Unparenting the decal and audio source keeps the scorch mark and explosion sound in
			// the scene after the bomb is destroyed.
			DropDecalOnGround();
			DropAudioObject();
			DestroyBomb();
		}
		else
		{
			SleepBomb();
		}
		Procedures.instance.ShakeCameraHard();
		yield return null;
	}

	void ChangeLighterToCharged()
	{
		objectOfIdleLighter.SetActive (false);
		objectOfLighter.SetActive (true);
	}

	void ResetLighter()
	{
		objectOfIdleLighter.SetActive (true);
		objectOfLighter.SetActive (false);
	}

	void ExplodeCharacter(GameObject _gameObject)
	{
		// Example: with damageRange 3, an object 2.5 units away explodes, while at 3.5 units only
		// the plain explosion sound plays.
		if (Vector3.Distance(_gameObject.transform.position, transform.position) <= damageRange)
		{
			// Within range but without a character component, no sound is played at all.
			AbstractPlayableCharacter characterComponent = _gameObject.GetComponent<AbstractPlayableCharacter>();
			if (characterComponent != null)
			{
				if(GameplayData.instance.isHeroAlive)
				{
					PlayDeadlyExplosionSound();
				}
				else
				{
					PlayExplodeSound();
				}
				characterComponent.Explode(transform.position);
			}
		}
		else
		{
			PlayExplodeSound();
		}
	}

	void BurstParticles()
	{
		Particles.instance.EmitExplosionParticles(transform.position);
	}

	void DropDecalOnGround()
	{
		spriteOfDecal.transform.parent = null;
	}

	void ShowDecal()
	{
		spriteOfDecal.SetActive (true);
	}

	void HideDecal()
	{
		spriteOfDecal.SetActive (false);
	}

	void DropAudioObject()
	{
		audioSource.gameObject.transform.parent = null;
	}

	void DestroyBomb()
	{
		Destroy(gameObject);
	}

	void SleepBomb()
	{
		bombGraphics.SetActive (false);
		bombCollider.enabled = false;
	}

	void AwakeBomb()
	{
		bombGraphics.SetActive(true);
		bombCollider.enabled = true;
	}

	// Editor methods
	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position, damageRange);
	}
}
