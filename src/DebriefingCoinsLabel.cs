using UnityEngine;
using System.Collections;

/// <summary>
/// Coins counter on the debrief screen; the first instance to wake becomes the shared one.
/// </summary>
public class DebriefingCoinsLabel : MonoBehaviour
{
	public static DebriefingCoinsLabel instance;
	public TextMesh coinsLabel;
	public AlignWithTextMeshTwoPoint plusIconAlign;

	int value = 0;

	void Awake()
	{
		Singleton();
	}
		
	void Singleton()
	{
		// Later copies do not replace the first one, so instance keeps pointing at the earliest
		// label.
		if(instance == null)
		{
			instance = this;
		}
	}

	public void OnCoinsButton()
	{
		TransitionController.Instance.SwitchScene( Scenes.CoinsStore );

	}

	public void AddAnimated(int _value, int _step)
	{
		StartCoroutine( Coroutine_AddingAnimated(_value, _step) );	
	}

	IEnumerator Coroutine_AddingAnimated(int _value, int _step)
	{
		// The counter counts up in steps and the last step is clamped to the target. For example,
		// going from 10 toward 25 in steps of 10 shows 20 and then 25.
		while (value < _value) 
		{
			value += _step;
			if (value > _value)
			{
				value = _value;
			}
			coinsLabel.text = value.ToString();
			AudioController.instance.PlayRewardCoinsIncrease();

			yield return new WaitForSeconds(0.1f);
		}

		yield return null;
	}

	void Start()
	{
		UpdateCoinsLabel();
	}

	public void UpdateCoinsLabel()
	{
		// Resets the displayed value to the stored total, so any animated count still running
		// continues from here.
		value = ReadCoinsData();
		coinsLabel.text = value.ToString();
		plusIconAlign.Align();
	}

	int ReadCoinsData()
	{
		if(CoinsStorage.instance != null)
		{
			return CoinsStorage.instance.GetCoins();
		}

		return 0;
	}
}
