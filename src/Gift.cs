/*
 * Drives the gift box visuals through named clips on one Animation component. It can open the box,
 * make it jump with or without spawning a coin, and show or hide the coins inside.
 */
using UnityEngine;

public class Gift : MonoBehaviour {
	public GameObject spawningCoinPrefab;
	public Transform coinSpawnPoint;
	public Animation prizeAnimation;
	public GameObject insideCoinsObj;

	public void Fall(){
		
	}

	public void Open(){
		// Stop halts whatever clip is running before the named clip plays.
		prizeAnimation.Stop();
		prizeAnimation.Play("prize_open");
	}

	public void JumpWithCoin(){
		prizeAnimation.Stop();
		prizeAnimation.Play("prize_jump");
		SpawnCoin();
	}

	public void JumpEmpty(){
		prizeAnimation.Stop();
		prizeAnimation.Play("prize_jump");
	}

	public void HideInsideCoins(){
		insideCoinsObj.SetActive(false);
	}

	public void ShowInsideCoins(){
		insideCoinsObj.SetActive(true);
	}

	void SpawnCoin(){
		float r = 0.5f;
		// The coin lands within ±0.5 of the spawn point on x and z; y is unchanged.
		Vector3 rndOffset = new Vector3(Random.Range(-r, r), 0, Random.Range(-r, r));
		Instantiate(spawningCoinPrefab, coinSpawnPoint.position + rndOffset, coinSpawnPoint.rotation);
	}
}
