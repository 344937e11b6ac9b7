/*
 * Shows a short blinking tap hint for a tutorial when the player enters a zone, with game time
 * slowed to half speed. Start decides once whether the hint is enabled, using the persistent
 * TutorialCalmMessage object. OnEnter restarts the blink coroutine. OnPlayerSlowdown stops it,
 * hides the icons and restores time. Once OnPlayerJump has been seen, the next slowdown also turns
 * the hint off for the rest of this component's life.
 */
using UnityEngine;
using System.Collections;

public class CalmYourFlipTutorial : MonoBehaviour
{
	public GameObject tapIcon;
	public GameObject tapIconBig;
	public GameObject adviceLabel;

	IEnumerator coroutine;
	bool _enabled;
	bool _falsestart;
	bool _onplayerjump;

	void Start()
	{
		_enabled = IsTimeForTutorial();
		coroutine = Coroutine_StartTutorial();
	}

	public void OnEnter()
	{
		ShowTutorial();
	}

	private bool IsTimeForTutorial()
	{
		// With no counter object present, one is created here and false is returned. The hint
		// therefore stays off on the run that creates the counter.
		if (TutorialCalmMessage.instance != null) {
			if (TutorialCalmMessage.instance.IsTutorAllowed()) {
				return true;
			} else {
				TutorialCalmMessage.instance.IncreaseTimes();
			}
		} else {
			GameObject obj = new GameObject("Tutor Message");
			obj.AddComponent<TutorialCalmMessage>();
		}

		return false;
	}

	private void ShowTutorial()
	{
		if (_enabled) {
			Procedures.instance.WarpTimeImmediate(0.5f);
			// The running blink is stopped before a fresh one starts, so repeated entries never
			// run two blink loops at once.
			StopCoroutine(coroutine);
			coroutine = Coroutine_StartTutorial();
			StartCoroutine(coroutine);
		}
	}

	public void OnPlayerSlowdown()
	{
		if (_onplayerjump)
		{
			Debug.Log("slowdown");
			_enabled = false;
		}

		StopCoroutine(coroutine);
		HideIcons();
		Procedures.instance.UnwarpTimeImmediate();
		Debug.Log("stop coroutine");
	}

	public void OnPlayerJump()
	{
		_onplayerjump = true;
	}

	private IEnumerator Coroutine_StartTutorial()
	{
		Debug.Log("start coroutine");

		yield return new WaitForSeconds(0.2f);

		ShowIcon();
		ShowAdvice();

		int times = 8;

		while (times > 0) {
			yield return new WaitForSeconds(0.05f);
			tapIcon.SetActive(!tapIcon.activeInHierarchy);
			// tapIcon has just been flipped, so the big icon takes the opposite state and the two
			// alternate. Eight steps of 0.05 s give about 0.4 s of blinking before both are
			// hidden.
			tapIconBig.SetActive(!tapIcon.activeInHierarchy);
			times --;
		}

		HideIcons();

		yield return null;
	}

	private void ShowIcon()
	{
		tapIcon.SetActive(true);
	}

	private void HideIcons()
	{
		tapIcon.SetActive(false);
		tapIconBig.SetActive(false);
	}

	private void ShowAdvice()
	{
		adviceLabel.SetActive(true);
	}

	public void OnExit()
	{
		
	}
}
