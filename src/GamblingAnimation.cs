/*
 * Scene single instance that GambleMaster and GamblePresent call for the gambling scene's visual
 * changes. It shows and hides the play, back and punch helper objects, fires the machine fade
 * triggers, bursts present particles and spawns refund coins. Spawned coins register themselves in
 * refundedCoins from their own Start, and CleanAllCoins destroys them and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamblingAnimation : MonoBehaviour {

	public static GamblingAnimation instance;

	public Animation buttonPlayAnimation;
	public Animator uiAnimator;

	public GameObject buttonBack;
	public GameObject punchHelper;

	public ParticleSystem presentParticles;

	public Transform coinRespawnPoint;
	public GameObject refundedCoinPrefab;
	public List<GameObject> refundedCoins;

	#region SINGLETON

	void Awake() {
		Singleton ();
	}

	void Singleton() {
		if (instance == null) {
			instance = this;
		} 
	}
	#endregion

	public void SpawnRefundedCoin() {
		// The coin is not listed here; RefundCoinLauncher adds it when its own Start runs.
		Instantiate (refundedCoinPrefab, coinRespawnPoint.position, Quaternion.identity);
	}

	public void CleanAllCoins() {
		foreach(GameObject _coin in refundedCoins) {
			// The null check skips coins already destroyed elsewhere.
			if (_coin != null) {
				Destroy (_coin);
			}
		}

		refundedCoins.Clear ();
	}

	public void BurstParticles() {
		presentParticles.Emit (30);
	}

	public void ButtonPlayPopdown() {
		buttonPlayAnimation.Play ("popdown");
	}

	public void ButtonPlayPopup() {

		buttonPlayAnimation.gameObject.SetActive(true);

		buttonPlayAnimation.Play ("popup_long");
	}

	public void ButtonPlayHide() {
		buttonPlayAnimation.gameObject.SetActive(false);
	}

	public void ButtonBackHide() {
		buttonBack.SetActive (false);
	}

	public void ButtonBackShow() {
		buttonBack.SetActive (true);
	}

	public void ShowPunchHelper() {
		punchHelper.SetActive (true);
	}

	public void HidePunchHelper() {
		punchHelper.SetActive (false);
	}

	public void FadeMachineIn() {
		uiAnimator.SetTrigger ("fadein");
	}

	public void FadeMachineOut() {
		uiAnimator.SetTrigger ("fadeout");
	}

}
