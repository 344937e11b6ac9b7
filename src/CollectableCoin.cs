/*
 * Handles a coin that counts once per life. The first character contact emits particles and tells
 * the game handles. It then either destroys its object or, when kept for reinitialization, hides
 * it and disables its collider until Reinitialize turns both back on.
 */
using UnityEngine;

public class CollectableCoin : ReinitializableObject {

	public Collider coinCollider;
	public bool sleepForReinit = false;
	public bool TimeWarpDisabled = false;
	public GameObject objToDestroy;
	public Animation animationComponent;
	
	private bool _isActive = true;
	
	public override void Reinitialize()
	{
		AwakeCoin();
	}
	public void InteractWithCharacter()
	{
		// _isActive stops a second contact in the same life from counting the coin twice.
		if (_isActive) 
		{
			_isActive = false;
			Particles.instance.EmitCoinCollectingParticles(transform.position);
			NotifyGameAboutCoinCollected();
			if(!sleepForReinit)
				DestroyCoin();
			else
				SleepCoin();
		}
	}

	void NotifyGameAboutCoinCollected()
	{	
		if (Handles.instance != null) {
			Handles.instance.OnCoinCollected ();
		}
	}

	void DestroyCoin()
	{
		Destroy(objToDestroy);
	}

	void SleepCoin()
	{
		coinCollider.enabled = false;
		// The collider is disabled separately because it may sit outside objToDestroy.
		objToDestroy.SetActive(false);
	}

	void AwakeCoin()
	{
		_isActive = true;
		coinCollider.enabled = true;
		objToDestroy.SetActive(true);
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere (transform.position, 0.5f);
	}
}
