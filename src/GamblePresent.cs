/*
 * Present object spawned by GambleMaster for one gambling result. Initialize stores the general
 * and specific result, hides every label and banner, and places the matching character or coin
 * prefab under the pivot. Action runs once the present reaches the camera: it detaches the
 * present, triggers the turning animation and plays a sound for the result. After a short delay it
 * bursts particles for top prizes and shows the result's banner. Coin results also start
 * GambleMaster's label count-up, and every result except CoinsMany shows the punch helper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamblePresent : MonoBehaviour {

	[Header("Characters prefabs")]
	public GameObject characterClassic;
	public GameObject characterPale;
	public GameObject characterZelda;
	public GameObject characterHuman;
	public GameObject characterSuperman;
	public GameObject characterCop;
	public GameObject characterBlondy;
	public GameObject characterDumb;
	public GameObject characterHypno;
	public GameObject characterBatman;
	public GameObject characterRambo;
	public GameObject characterGreenish;
	public GameObject characterKid;
	public GameObject characterUfo;
	public GameObject characterPinky;

	[Header("Coins prefabs")]
	public GameObject coinsFew;
	public GameObject coinsMiddle;
	public GameObject coinsMany;

	[Header("Misc")]
	public GameObject graphicsNewCharacter;
	public GameObject graphicsDuplicate;
	public GameObject graphicsCoins;

	public Animator animatorComponent;
	public Transform pivotForPresent;
	public TextMesh labelCoinsValue;
	public GameObject labelChangeObject;

	/// <summary>
	/// Set only by Initialize; later methods read these fields rather than taking the result as
	/// parameters.
	/// </summary>
	private Gambling.CommonResultType commonResultType;
	private Gambling.ConcreteResultType concreteResultType;

	// Use this for initialization
	public void Initialize(Gambling.CommonResultType _commonType, Gambling.ConcreteResultType _concreteResultType){

		this.commonResultType = _commonType;
		this.concreteResultType = _concreteResultType;

		HideElements ();
		InstantiateModel ();
	}

	void HideElements(){
		HideCoinsFewLabel ();
		graphicsNewCharacter.SetActive (false);
		graphicsDuplicate.SetActive(false);
		graphicsCoins.SetActive(false);
	}

	void InstantiateModel(){

		GameObject _go = GameObject.Instantiate (GetProperPrefab(concreteResultType), pivotForPresent);
		_go.transform.localPosition = Vector3.zero;
		_go.transform.localEulerAngles = Vector3.zero;
		// The prefab's own root scale is replaced by 1 under the pivot.
		_go.transform.localScale = new Vector3(1, 1, 1);

	}

	GameObject GetProperPrefab(Gambling.ConcreteResultType _concreteResultType){
		// Switches on the field, not the argument; both hold the same value after Initialize.
		switch (concreteResultType) {
		case Gambling.ConcreteResultType.CoinsFew:
			return coinsFew;
		case Gambling.ConcreteResultType.CoinsMiddle:
			return coinsMiddle;
		case Gambling.ConcreteResultType.CoinsMany:
			return coinsMany;
		case Gambling.ConcreteResultType.ChickenClassic:
			return characterClassic;
		case Gambling.ConcreteResultType.ChickenPale:
			return characterPale;
		case Gambling.ConcreteResultType.ChickenZelda:
			return characterZelda;
		case Gambling.ConcreteResultType.ChickenHuman:
			return characterHuman;
		case Gambling.ConcreteResultType.ChickenSuperman:
			return characterSuperman;
		case Gambling.ConcreteResultType.ChickenCop:
			return characterCop;
		case Gambling.ConcreteResultType.ChickenBlondy:
			return characterBlondy;
		case Gambling.ConcreteResultType.ChickenDumb:
			return characterDumb;
		case Gambling.ConcreteResultType.ChickenHypno:
			return characterHypno;
		case Gambling.ConcreteResultType.ChickenBatman:
			return characterBatman;
		case Gambling.ConcreteResultType.ChickenRambo:
			return characterRambo;
		case Gambling.ConcreteResultType.ChickenGreenish:
			return characterGreenish;
		case Gambling.ConcreteResultType.ChickenKid:
			return characterKid;
		case Gambling.ConcreteResultType.ChickenUfo:
			return characterUfo;
		case Gambling.ConcreteResultType.ChickenPinky:
			return characterPinky;
		}

		return null;
	}

	public void Action() {
		UnlinkFromParent ();
		PlayTurningAnimation ();
		ShowGraphics ();
		PlaySoundDependOnPresent ();
	}

	void UnlinkFromParent(){
		// After this the present no longer follows the machine anchor and stays until GambleMaster
		// destroys it.
		transform.parent = null;
	}

	void PlayTurningAnimation(){
		animatorComponent.SetTrigger ("turning");
	}

	void ShowGraphics() {
		StartCoroutine (Coroutine_ShowGraphics ());
	}
	IEnumerator Coroutine_ShowGraphics(){
		// 0.2 s to the particle burst and another 0.2 s to the banner, so banners appear about 0.4
		// s after Action, while the sound plays at once.
		yield return new WaitForSeconds (0.2f);

		if (IsPresentCool()) {
			GamblingAnimation.instance.BurstParticles ();
		}

		yield return new WaitForSeconds (0.2f);

		switch (commonResultType) {
		case Gambling.CommonResultType.NewChicken:
			ShowGraphicsNewCharacter (concreteResultType);
			break;
		case Gambling.CommonResultType.Duplicate:
			ShowGraphicsDuplacate (concreteResultType);
			break;
		case Gambling.CommonResultType.Coins:
			ShowGraphicsCoins (concreteResultType);
			break;
		}

		yield return null;
	}



	/// <summary>
	/// Only a new character or CoinsMany counts; duplicates and smaller coin prizes get no
	/// particles.
	/// </summary>
	bool IsPresentCool(){
		if (commonResultType == Gambling.CommonResultType.NewChicken) {
			return true;
		} else if(commonResultType == Gambling.CommonResultType.Coins && concreteResultType == Gambling.ConcreteResultType.CoinsMany) {
			return true;
		}

		return false;
	}
	void ShowGraphicsNewCharacter(Gambling.ConcreteResultType _concreteType){
		graphicsNewCharacter.SetActive (true);
	}
	void ShowGraphicsCoins(Gambling.ConcreteResultType _concreteType){

		// Count-up pacing: 10 by 1 and 50 by 5 are each ten 0.1 s ticks, while 200 by 10 is
		// twenty. CoinsMany leaves labelChangeObject hidden and shows no punch helper, matching
		// its zero refund in GambleMaster.
		switch (_concreteType) {
		case Gambling.ConcreteResultType.CoinsFew:
			ShowCoinsFewLabel ();
			AssignLabelCoinsValue ("10");
			GambleMaster.instance.GainCoinsLabel (10, 1);
			GamblingAnimation.instance.ShowPunchHelper ();
			break;
		case Gambling.ConcreteResultType.CoinsMiddle:
			ShowCoinsFewLabel ();
			AssignLabelCoinsValue ("50");
			GambleMaster.instance.GainCoinsLabel (50, 5);
			GamblingAnimation.instance.ShowPunchHelper ();
			break;
		case Gambling.ConcreteResultType.CoinsMany:
			AssignLabelCoinsValue ("200");
			GambleMaster.instance.GainCoinsLabel (200, 10);
			break;
		}

		graphicsCoins.SetActive (true);
	}
	void AssignLabelCoinsValue(string _newLabel){
		labelCoinsValue.text = _newLabel;
	}
	void HideCoinsFewLabel(){
		labelChangeObject.SetActive (false);
	}
	void ShowCoinsFewLabel(){
		labelChangeObject.SetActive (true);
	}
	void ShowGraphicsDuplacate(Gambling.ConcreteResultType _concreteType){
		GamblingAnimation.instance.ShowPunchHelper ();
		graphicsDuplicate.SetActive (true);
	}

	void PlaySoundDependOnPresent(){
		switch (commonResultType) {
		case Gambling.CommonResultType.Coins:
			PlaySoundOnCoins ();
			break;
		case Gambling.CommonResultType.Duplicate:
			PlaySoundOnDuplicate ();
			break;
		case Gambling.CommonResultType.NewChicken:
			PlaySoundOnNewCharacter ();
			break;
		}
	}

	void PlaySoundOnCoins(){
		// CoinsFew and CoinsMiddle share the plain reward sound; CoinsMany uses the same sound as
		// a new character.
		switch (concreteResultType) {
		case Gambling.ConcreteResultType.CoinsFew:
		case Gambling.ConcreteResultType.CoinsMiddle:
			PlaySoundFewCoins ();
			break;
		case Gambling.ConcreteResultType.CoinsMany:
			PlaySoundManyCoins ();
			break;
		}
	}

	void PlaySoundOnDuplicate(){
		AudioController.instance.PlayGamblingPresentDuplicate ();
	}

	void PlaySoundOnNewCharacter(){
		AudioController.instance.PlayGamblingCoolPresent ();
	}

	void PlaySoundFewCoins(){
		AudioController.instance.PlayRewardCoinsEnd();
	}

	void PlaySoundManyCoins(){

		AudioController.instance.PlayGamblingCoolPresent();
	}
}
