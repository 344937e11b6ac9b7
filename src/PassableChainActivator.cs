/*
 * Hides the hard-mode, home, coins, page-label and arrow objects on Awake, then reveals them in
 * timed steps and destroys its own GameObject. The hard button is shown only when the player
 * statistics say hardcore is unlocked. With no statistics data it stays hidden.
 */
using UnityEngine;
using System.Collections;
using CylaLin;

public class PassableChainActivator : MonoBehaviour {

	//GameObjects for activating
	//---
	public GameObject hardButton;
	public GameObject homeButton;
	public GameObject coinsLabel;
	public GameObject numberOfPagesLabel;
	public GameObject leftArrow;
	public GameObject rightArrow;
	//---



	//for detecting whether hard button shows
	//---
	private bool isHardcoreUnlocked;
	//---

//---first hide all and run activation sequence
	void Awake(){
		HideAll();
		
		GetHardcoreUnlocked();
	}//end Awake
	
	private void GetHardcoreUnlocked(){
		
		// When GetData returns null, isHardcoreUnlocked keeps its default of false.
		StatisticsSerializableData _data = PlayerStatistics.GetData();
		
		if( _data != null ){
			isHardcoreUnlocked = _data.IsHardcoreModeUnlocked();
		}
		
	}//end GetHardcoreUnlocked
	
	private void HideAll(){
		hardButton.SetActive( false );
		homeButton.SetActive( false );
		coinsLabel.SetActive( false );
		numberOfPagesLabel.SetActive( false );
		leftArrow.SetActive( false );
		rightArrow.SetActive( false );
	}//end HideAll
	
	void Start () {
		
		StartCoroutine( Coroutine_ChainActivation() );
		
	}//end Start
//---

	

	

	//activation sequence
	//--
	IEnumerator Coroutine_ChainActivation(){
		
		// The timing shifts with hardcore: unlocked gives 0.2 s then 0.1 s before the label and
		// arrows, otherwise only 0.1 s. The home button and coins follow 0.1 s after that.
		if( isHardcoreUnlocked ){
			yield return new WaitForSeconds( 0.2f );
			hardButton.SetActive( true );
		}		
		yield return new WaitForSeconds( 0.1f );
		
		numberOfPagesLabel.SetActive( true );
		leftArrow.SetActive( true );
		rightArrow.SetActive( true );		
		yield return new WaitForSeconds( 0.1f );		
		
		homeButton.SetActive( true );
		coinsLabel.SetActive( true );
		
		// Destroying the GameObject ends the sequence; any object left hidden at this point stays
		// hidden.
		Destroy( this.gameObject );
	
		yield return null;
		
	}//end Coroutine_ChainActivation
//--

}//end PassableChainActivator
