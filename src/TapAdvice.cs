/*
 * A tap hint that blinks between a small and a big icon every 0.3 s until the player jumps, then
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TapAdvice : MonoBehaviour {
    public GameObject tapIcon;
	public GameObject tapIconBig;

    /// <summary>
    /// Kept so OnPlayerJump can stop this exact coroutine.
    /// </summary>
    private IEnumerator coroutine;

	public void OnPlayerJump(){
		StopCoroutine(coroutine);
		Destroy(gameObject);
	}

	private void Start(){
		coroutine = Coroutine_TapAdvice();
		StartCoroutine(coroutine);
	}
    
	private IEnumerator Coroutine_TapAdvice(){
		ShowIcon();
		// Runs forever; it ends only when stopped or when the object is destroyed.
		for (int i = 8; true; i--) {
            yield return new WaitForSeconds(0.3f);
            tapIcon.SetActive(!tapIcon.activeInHierarchy);
			// Set opposite to the small icon's new state, so the two alternate while their parents
			// are active.
			tapIconBig.SetActive(!tapIcon.activeInHierarchy);
		}
	}

	private void ShowIcon(){
		tapIcon.SetActive(true);
	}
}
