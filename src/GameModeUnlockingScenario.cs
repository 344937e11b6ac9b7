/*
 * Stages the unlocking of the endless mode button. Start shows the title, the passable button and
 * the locked button, and disables the buttons manager. StartUnlockingScenario runs two coroutines
 * side by side. After one second the locked button gives way to the endless button, which flashes
 * between two sprites. Control returns at 1.5 seconds, while the flashing is still under way.
 */
using System.Collections;
using UnityEngine;

public class GameModeUnlockingScenario : MonoBehaviour {

	public GameObject buttonsManager;

	public GameObject title;
	public GameObject passableButton;
	public GameObject lockedButton;

	public GameObject endlessButton;
	public SpriteRenderer endlessButtonSpriteRenderer;
	public Sprite endlessDefaultSprite;
	public Sprite endlessHighlightedSprite;

	void Start()
	{
		Initialize ();
	}

	void Initialize()
	{
		title.SetActive (true);
		passableButton.SetActive (true);
		lockedButton.SetActive (true);
		endlessButton.SetActive (false);

		DisableControl ();
	}

	void DisableControl()
	{
		buttonsManager.SetActive (false);
	}

	void EnableControl()
	{
		buttonsManager.SetActive (true);
	}

	public void StartUnlockingScenario()
	{
		StartCoroutine (Coroutine_UnlockingScenario ());
		// This runs in parallel with the flashing coroutine, not after it, so buttons work before
		// the flashing ends.
		StartCoroutine (Coroutine_EnableControl ());
	}

	IEnumerator Coroutine_UnlockingScenario()
	{
		yield return new WaitForSeconds (1f);

		PlayUnlockingSound ();

		lockedButton.SetActive (false);
		endlessButton.SetActive (true);

		endlessButtonSpriteRenderer.sprite = endlessHighlightedSprite;

		// 15 toggles at 0.1 s each make about 1.5 s of flashing, ending near 2.5 s after the
		// start.
		int i = 15;
		bool _sprite = false;

		while (i > 0) 
		{
			if (_sprite) 
			{
				endlessButtonSpriteRenderer.sprite = endlessHighlightedSprite;
			} 
			else 
			{
				endlessButtonSpriteRenderer.sprite = endlessDefaultSprite;
			}

			i--;
			_sprite = !_sprite;

			yield return new WaitForSeconds (0.1f);
		}	

		// Leaves the endless button on its default sprite once the flashing is over.
		endlessButtonSpriteRenderer.sprite = endlessDefaultSprite;

		yield return null;
	}

	IEnumerator Coroutine_EnableControl()
	{
		yield return new WaitForSeconds (1.5f);

		EnableControl ();

		yield return null;
	}

	void PlayUnlockingSound()
	{
		AudioController.instance.PlayArcadeButtonUnlocking ();
	}
}
