/*
 * Pays out a coin reward and animates it. The whole amount is added to storage and saved first.
 * The label then counts up from the old balance in step increments, with a pop and a sound per
 * tick, and the popup slides out and destroys itself, calling onDestroy first. Escape or a click
 * stops the count and starts the slide-out at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RewardCoinsAdvancedPopup : MonoBehaviour, IDestroyingDelegate
{
	public AlignObjectWithTextCanvas alignComponent;

	public Animation labelAnimation;
	public Animation canvasAnimation;
	public Animation descriptionAnimation;

	public Text coinsLabel;
	public Transform labelTransform;

	public int amountOfCoinsToReward;
	public int step;
	public float intervalOfIncrease;

	public Callback onDestroy { get; set; }

	IEnumerator coroutine;

	bool isSlidingOut;

	int uiCoinsValue;

	void Awake()
	{
		HideLabel ();
	}

	void HideLabel()
	{
		// Hidden at Awake so the label stays out of view during the opening delay.
		labelAnimation.gameObject.SetActive ( false );
	}

	void Start()
	{
		// The enumerator is kept in a field so CloseByEscape can stop this exact coroutine.
		coroutine = Coroutine_RewardCoins ();
		StartCoroutine ( coroutine );

		PlayTransitionSound ();
	}

	void PlayTransitionSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayTransitionWhoosh();
		}
	}

	void PlayPopupSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayRewardCoinsPopup();
		}
	}

	void PlayIncreaseSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayRewardCoinsIncrease();
		}
	}
	
	void PlayEndSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayRewardCoinsEnd();
		}
	}

	void PlayTransitionOutSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayGameplayReplayWhoosh();
		}
	}

	IEnumerator Coroutine_RewardCoins()
	{
		int _actualCoinsValue = CoinsStorage.instance.GetCoins();
		// The label starts from the balance read before the reward is added.
		uiCoinsValue = _actualCoinsValue;

		// Storage gets the whole amount at once and is saved, so skipping the animation cannot
		// lose the reward.
		AddCoinsToStorage ();

		yield return new WaitForSeconds ( 0.4f );

		SetActualValueToCoinsLabel ( _actualCoinsValue );
		ShowDescription ();

		ShowLabel ();
		PlayPopupSound ();

		yield return new WaitForSeconds ( 0.5f );

		// step must be positive, or the loop never ends. Example: amount 50 with step 10 gives
		// ticks at i 0, 10, 20, 30 and 40, so the label rises by 50 in five ticks.
		for( int i = 0; i < amountOfCoinsToReward; i += step )
		{
			IncreaseCoins();
			AnimateLabel();
			PlayIncreaseSound ();

			yield return new WaitForSeconds ( intervalOfIncrease );
		}

		PlayEndSound ();

		yield return new WaitForSeconds ( 0.6f );

		// Slide-out runs as a separate coroutine, so stopping the counting coroutine later does
		// not cut it short.
		StartCoroutine ( Coroutine_SlideOut () );
		
		yield return null;
	}

	IEnumerator Coroutine_SlideOut()
	{
		isSlidingOut = true;

		PlayTransitionOutSound ();
		PopdownLabel ();
		PopdownDescription ();

		yield return new WaitForSeconds ( 0.2f );

		SlideOutCanvas ();

		yield return new WaitForSeconds ( 0.5f );

		DestroyPopup ();

		yield return null;
	}

	void ShowLabel()
	{
		labelAnimation.gameObject.SetActive ( true );
	}

	void ShowDescription()
	{
		descriptionAnimation.gameObject.SetActive ( true );
	}

	void SetActualValueToCoinsLabel( int _value )
	{
		coinsLabel.text = _value.ToString();
		alignComponent.Align ();
	}

	void IncreaseCoins()
	{
		uiCoinsValue += step;
		coinsLabel.text = uiCoinsValue.ToString();
		alignComponent.Align ();
	}

	void AddCoinsToStorage()
	{
		CoinsStorage.instance.AddCoins ( amountOfCoinsToReward );
		Save ();
	}
	
	void AnimateLabel()
	{
		// Stopping first restarts the pop from its beginning on every tick, even if the last one
		// is still playing.
		labelAnimation.Stop ();
		labelAnimation.Play ( "veryshortpop" );
	}

	void Save()
	{
		CoinsStorage.instance.Save ();
	}

	void UpdateGameplayCoinsLabel()
	{
		CoinsUIGameplay.instance.UpdateUI ();
	}

	void PopdownLabel()
	{
		labelAnimation.Play ( "popdown" );
	}

	void PopdownDescription()
	{
		descriptionAnimation.Play ( "popdown" );
	}

	void SlideOutCanvas()
	{
		canvasAnimation.Play ( "slideout" );
	}

	void DestroyPopup()
	{
		if( onDestroy != null )
		{
			// The callback runs before Destroy, while this object is still intact.
			onDestroy();
		}
		
		Destroy( gameObject );
	}

	void Update()
	{
		CloseByEscape ();
	}
	
	void CloseByEscape()
	{
		// Any left mouse click counts as a skip too, not only Escape.
		if( Input.GetKeyDown ( KeyCode.Escape ) || Input.GetMouseButtonDown( 0 ) )
		{
			if( coroutine != null )
			{
				StopCoroutine( coroutine );
			}
			
			// isSlidingOut stops a second slide-out when one is already running, whether the tap
			// or the normal flow started it.
			if( isSlidingOut == false )
			{
				StartCoroutine ( Coroutine_SlideOut() );
			}
		}
	}
}
