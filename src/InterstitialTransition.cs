/*
 * Screen shown before an interstitial: its close button stays hidden until the screen is more than
 * 5 seconds old. After that, the button or Escape forwards the close to AdsManager, which destroys
 * this object. OnFinished hands control to AdsManager to show the ad itself.
 */
using UnityEngine;

public class InterstitialTransition : MonoBehaviour 
{
	public static InterstitialTransition instance;

	public GameObject closeButtonObject;

	float age;
	bool isCloseEnabled;

	float timeOfCloseButtonActivation = 5;

	void Awake()
	{
		Singleton ();
		HideCloseButton ();
	}

	void Singleton()
	{
		// instance is not cleared here, but a destroyed Unity object compares equal to null, so a
		// later transition can take the slot.
		if( instance == null )
		{
			instance = this;
		}
		else
		{
			DestroyImmediate( gameObject );
		}
	}

	void HideCloseButton()
	{
		closeButtonObject.SetActive ( false );
	}

	void Update()
	{
		ActivationCloseButton ();
		CloseByEscape ();
	}

	void ActivationCloseButton()
	{
		// age grows by scaled delta time, so a time scale of 0 keeps the close button hidden.
		age += Time.deltaTime;
		
		// isCloseEnabled makes the button activation happen once, and it also gates Escape.
		if( isCloseEnabled == false && age > timeOfCloseButtonActivation )
		{
			isCloseEnabled = true;
			
			closeButtonObject.SetActive ( true );
		}
	}

	void CloseByEscape()
	{
		if( Input.GetKeyDown ( KeyCode.Escape ) && isCloseEnabled == true )
		{
			OnCloseButton();
		}
	}

	public void OnFinished()
	{
		if( AdsManager.instance != null )
		{
			AdsManager.instance.OnInterstitialTransitionFinished();
		}
	}

	public void OnCloseButton()
	{
		if( AdsManager.instance != null )
		{
			AdsManager.instance.OnInterstitialClosed();
		}
	}

	void DestroyTransition()
	{
		Destroy( gameObject );
	}
}
