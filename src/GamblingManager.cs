/*
 * Gambling scene UI: shows the stored coin count once at Start and returns to the characters store
 * on Back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamblingManager : MonoBehaviour {

	public Text coinsLabel;
	
	// Use this for initialization
	void Start () {
		
		UpdateCoins();
	}
	
	void UpdateCoins(){

		string _coins = CoinsStorage.instance.GetCoins().ToString();
		coinsLabel.text = _coins;
		
	}
	
	public void OnBackButton(){

		TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
	}
	
	public void OnCoinsButton(){
		
		Debug.Log("OnCoinsButton");
	}		
}
