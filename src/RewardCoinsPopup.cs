/*
 * Plays a reward popup that counts the player's coins up by 30, one at a time, then saves them,
 * refreshes the gameplay coins label, slides away and re-enables whichever debrief screen is
 * present. Everything runs from one coroutine started in Start, and it relies on AudioController,
 * CoinsStorage and CoinsUIGameplay instances existing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardCoinsPopup : MonoBehaviour
{
	// Align
	public AlignObjectWithTextCanvas alignComponent;

	// Animations
	public Animation labelAnimation;
	public Animation canvasAnimation;

	// UI
	public Text coinsLabel;
	public Transform labelTransform;

	#region Initialize

	void Awake()
	{
		HideLabel();
	}

	void Start()
	{
		StartCoroutine(Coroutine_RewardCoins());

		PlayTransitionSound();
	}

	#endregion

	#region Audio

	void PlayTransitionSound()
	{
		AudioController.instance.PlayTransitionWhoosh();
	}

	void PlayPopupSound()
	{
		AudioController.instance.PlayRewardCoinsPopup();
	}

	void PlayIncreaseSound()
	{
		AudioController.instance.PlayRewardCoinsIncrease();
	}
		
	void PlayEndSound()
	{
		AudioController.instance.PlayRewardCoinsEnd();
	}
		
	void PlayTransitionOutSound()
	{
		AudioController.instance.PlayGameplayReplayWhoosh();
	}

	#endregion

	#region Reward

	void HideLabel()
	{
		labelAnimation.gameObject.SetActive(false);
	}

	/// <summary>
	/// With 120 stored coins, the label shows 120 at 0.4 s, climbs to 150 over 30 steps 0.1 s
	/// apart, and the popup is gone about 5.4 s after Start.
	/// </summary>
	IEnumerator Coroutine_RewardCoins()
	{
		yield return new WaitForSeconds(0.4f);

		SetActualValueToCoinsLabel();
		ShowLabel();
		PlayPopupSound();

		yield return new WaitForSeconds(0.7f);
		
		int _coinsLeft = 30;

		for (int i = 0; i < _coinsLeft; ++i)
		{
			IncreaseCoins();
			AnimateLabel();
            PlayIncreaseSound();

            yield return new WaitForSeconds(0.1f);
		}

		// Each increment goes to CoinsStorage in memory, but storage is saved only here, after the
		// last step.
		Save();
		PlayEndSound();

		yield return new WaitForSeconds(0.6f);

		PlayTransitionOutSound();
		PopdownLabel();
		yield return new WaitForSeconds(0.2f);

		// The gameplay label is refreshed only after the save and the popdown, so it jumps
		// straight to the final total.
		UpdateGameplayCoinsLabel();
		SlideOutCanvas();
		EnableDebriefControl();

		yield return new WaitForSeconds(0.5f);

		DestroyPopup();

		yield return null;
	}

	void ShowLabel()
	{
		labelAnimation.gameObject.SetActive(true);
	}

	void SetActualValueToCoinsLabel()
	{
		coinsLabel.text = CoinsStorage.instance.GetCoins().ToString();
		alignComponent.Align();
	}

	void IncreaseCoins()
	{
		int _coins = CoinsStorage.instance.GetCoins();
		_coins += 1;

		CoinsStorage.instance.SetCoins(_coins);
		coinsLabel.text = _coins.ToString();
		alignComponent.Align();
	}

	void AnimateLabel()
	{
		labelAnimation.Stop();
		labelAnimation.Play("veryshortpop");
	}

	void Save()
	{
		CoinsStorage.instance.Save();
	}

	void UpdateGameplayCoinsLabel()
	{
		CoinsUIGameplay.instance.UpdateUI();
	}

	void PopdownLabel()
	{
		labelAnimation.Play("popdown");
	}

	void SlideOutCanvas()
	{
		canvasAnimation.Play("slideout");
	}

	void EnableDebriefControl()
	{
		if (DebriefEndlessLite.instance != null)
		{
			DebriefEndlessLite.instance.EnableControl();
		}

		if (DebriefPassableLite.instance != null)
		{
			DebriefPassableLite.instance.EnableControl();
		}
	}

	void DestroyPopup()
	{
		Destroy(gameObject);
	}

	#endregion

} // RewardCoinsPopup class
