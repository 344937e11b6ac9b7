/*
 * Plays jump, landing and finish clips through one AudioSource. Each call swaps the source's clip
 * and restarts playback, so a new sound cuts off any clip still playing.
 */
using UnityEngine;

public class SoundComponent : MonoBehaviour{
    public AudioSource source;
    public AudioClip jump;
    public AudioClip landing;
    public AudioClip finish;

	void Start () {
	}
	
	void Update () {
	}

    public void PlayJump(){
        source.clip = jump;
        source.Play();
    }

    public void PlayLanding() {
        source.clip = landing;
        source.Play();
    }

    public void PlayFinish() {
        source.clip = finish;
        source.Play();
    }
}
