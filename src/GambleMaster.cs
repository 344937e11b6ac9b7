/*
 * Drives the gambling scene. A play press costs 100 coins and asks the gambling module for a
 * prize, and the result comes back through a delegate registered in Start. The result handler
 * charges coins, spawns the present, credits coin prizes, sets up a refund paid one coin at a time
 * by punching the machine, and hides the buttons. Later callbacks move the present to the camera
 * and open it; once the gift is shown, the back button restarts the round instead of leaving. A
 * three-value state decides whether punches and the back button do anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GambleMaster : MonoBehaviour {

	public static GambleMaster instance;

	public Text labelOfCoins;

	public GameObject prefabOfPresent;

	private GamblePresent presentComponent;

	#region STATES
	private enum Statement{
		Idle,
		Playing,
		Present
	}

	/// <summary>
	/// Starts as Idle, the enum default. DelegateGamblingResult sets Playing, ShowButtonBack sets
	/// Present, and RestartGambling returns to Idle.
	/// </summary>
	private Statement state;
	#endregion

	/// <summary>
	/// Coins still owed for the last result; punchesBeforeCoin counts the punches left before the
	/// next coin drops.
	/// </summary>
	public int coinsToRefund;
	public int punchesBeforeCoin;

	/// <summary>
	/// Value shown on the label, which can lag behind stored coins while the count-up coroutine
	/// runs.
	/// </summary>
	public int coinsOnUi;

	#region SINGLETON

	void Awake(){
		Singleton ();
	}

	void Singleton(){
		if (instance == null) {
			instance = this;
		}
	}

	#endregion

	#region START
	void Start(){

		HandleGamblingModuleResult ();
		UpdateCoinsLabel ();

		PlayTransitionSound ();

		PlayMusic ();

		SendAnalytics ();

		EveryplayStopRecording ();
	}

	void EveryplayStopRecording() {
		EveryplayManager.EveryplayStopRecording ();
	}

	void PlayTransitionSound(){
		AudioController.instance.PlayTransitionWhoosh ();
	}

	void HandleGamblingModuleResult(){
		// Assignment, not +=, so this scene's handler replaces any earlier receiver on the module.
		Gambling.GamblingModule.instance.delegateGamblingResult = new Gambling.GamblingResult (DelegateGamblingResult);
	}

	void UpdateCoinsLabel(){
		if (CoinsStorage.instance != null) {
			coinsOnUi = CoinsStorage.instance.GetCoins ();
			labelOfCoins.text = coinsOnUi.ToString ();
		}
	}

	public void GainCoinsLabel(int _value, int _step){
		coroutine_gainCoins = Coroutine_GainUiCoins (_value, _step);
		StartCoroutine (coroutine_gainCoins);
	}
	IEnumerator coroutine_gainCoins;
	IEnumerator Coroutine_GainUiCoins(int _value, int _step){

		// The target is fixed at the start. With 40 shown, value 50 and step 5, the label reads
		// 45, 50 … 90 over ten ticks 0.1 s apart. With 0 shown, value 10 and step 3, it reads 3,
		// 6, 9, then 12 is clamped to 10.
		int _target = coinsOnUi + _value;

		while (coinsOnUi < _target) {

			coinsOnUi += _step;

			AudioController.instance.PlayRewardCoinsIncrease ();

			if (coinsOnUi > _target) {
				coinsOnUi = _target;
			}

			labelOfCoins.text = coinsOnUi.ToString ();
			yield return new WaitForSeconds (0.1f);
		}

		yield return null;
	}

	void PlayMusic(){
		if (AudioController.instance != null) {
			AudioController.instance.PlayGamblingMusic ();
		}
	}

	void SendAnalytics(){
		AnalyticsManager.SendAnalyticsNavigation ("Gambling");
	}

	#endregion

	#region PUNCH

	public void OnPunch(){
		HidePunchHeler ();

		if (state == Statement.Idle) {
			// Punches act only in Idle, and only when the machine allows them.
			if (GamblingMachine.instance.isPunchAllowed) {
				GamblingMachine.instance.PlayPunched ();
				SpawnRefundedCoin ();
			}
		}
	}

	void SpawnRefundedCoin(){
		if (coinsToRefund > 0) {
			// At zero a coin is paid and the counter is reset to 1, 2 or 3, because the int
			// Random.Range excludes 4. Each later coin therefore takes 2 to 4 punches.
			// ProcessRefund zeroes the counter, so the first punch after a result pays.
			if (punchesBeforeCoin == 0) {

				AudioController.instance.PlayGamblingPunchCoin ();

				GamblingAnimation.instance.SpawnRefundedCoin ();
				AddCoin ();
				punchesBeforeCoin = Random.Range (1, 4);
				coinsToRefund--;
			} else {

				AudioController.instance.PlayGamblingPunch ();

				punchesBeforeCoin--;
			}
		} else {
			
			AudioController.instance.PlayGamblingPunch ();
		}
	}

	void AddCoin(){
		if (CoinsStorage.instance != null) {
			CoinsStorage.instance.SetCoins (CoinsStorage.instance.GetCoins () + 1);
			CoinsStorage.instance.Save ();
		}
		UpdateCoinsLabel ();
	}

	#endregion

	#region PLAY_BUTTON

	public void OnPlayButton(){

		if (IsCounsEnought()) {
			Play ();
			AudioController.instance.PlayUIButtonClick ();
		} else {
			OnNotEnoughtCoins ();
			AudioController.instance.PlayUIButtonClick ();
		}
	}

	bool IsCounsEnought(){
		if (CoinsStorage.instance != null) {
			// Play needs at least 100 stored coins; without a CoinsStorage instance there are
			// never enough.
			if (CoinsStorage.instance.GetCoins () >= 100) {
				return true;
			}
		} else {
		}

		return false;
	}

	void OnNotEnoughtCoins() {
		StartCoroutine (Coroutine_NotEnoughtCoins ());
	}
	IEnumerator Coroutine_NotEnoughtCoins(){

		int _i = 0;
		// Six toggles of the label's active flag blink it three times over about 0.6 s and leave
		// it as it started, then the coin store opens.
		while (_i < 6) {
			_i += 1;
			labelOfCoins.gameObject.SetActive (!labelOfCoins.gameObject.activeInHierarchy);
			yield return new WaitForSeconds (0.1f);
		}

		OpenCoinsStore ();

		yield return null;
	}

	void OpenCoinsStore(){
		StopMusic ();
		GenerateCoinsStoreMessage ();
		TransitionController.Instance.SwitchScene (Scenes.CoinsStore);
	}

	void GenerateCoinsStoreMessage(){
		CoinsStoreMessage.CreateMessage (CoinsStoreEntry.Gamble);
	}

	#endregion

	#region PLAY_LOGIC

	void Play(){
		HidePunchHeler ();
		ProcessPrize ();
	}

	void HidePunchHeler(){
		GamblingAnimation.instance.HidePunchHelper ();
	}

	void ProcessPrize(){
		Gambling.GamblingModule.instance.Process ();
	}

	#endregion

	#region RESULT

	void DelegateGamblingResult(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType){

		// A count-up still running from an earlier prize is stopped, and the label is snapped to
		// the stored total before the new charge.
		StopIncreasingCoins ();

		SpendCoins ();

		state = Statement.Playing;

		InstantiatePresentPrefab (_commonResultType,_concreteResultType);

		// Coin prizes reach storage here at once. The label only catches up when the present later
		// calls GainCoinsLabel.
		RewardCoins (_commonResultType, _concreteResultType);

		ProcessRefund (_commonResultType, _concreteResultType);

		MachineStartAction();

		HidePlayButton ();

		HideBackButton ();
	}

	void StopIncreasingCoins(){
		if (coroutine_gainCoins != null) {
			StopCoroutine (coroutine_gainCoins);

			coinsOnUi = CoinsStorage.instance.GetCoins ();
			labelOfCoins.text = coinsOnUi.ToString ();

			Debug.Log ("CONFLICT!");
		}
	}

	void SpendCoins(){
		if (CoinsStorage.instance != null) {
			int _value = CoinsStorage.instance.GetCoins ();
			// The fixed cost of 100 matches the threshold in IsCounsEnought.
			_value -= 100;
			CoinsStorage.instance.SetCoins (_value);
			CoinsStorage.instance.Save ();
			UpdateCoinsLabel ();
		}
	}

	void InstantiatePresentPrefab(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType){
		// The present is parented to the machine's present anchor and zeroed locally, so it sits
		// exactly on it.
		GameObject _displayedPresent = GameObject.Instantiate (prefabOfPresent, GamblingMachine.instance.GetPresentTransform ());
		_displayedPresent.transform.localPosition = Vector3.zero;
		_displayedPresent.transform.localEulerAngles = Vector3.zero;

		presentComponent = _displayedPresent.GetComponent<GamblePresent> ();
		presentComponent.Initialize (_commonResultType, _concreteResultType);
	}

	void MachineStartAction(){
		GamblingMachine.instance.PlayAction ();
	}

	void HidePlayButton(){
		GamblingAnimation.instance.ButtonPlayHide ();
	}

	void HideBackButton(){
		GamblingAnimation.instance.ButtonBackHide ();
	}

	void ProcessRefund(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType){

		// The refund is reset every round: 15 coins for a duplicate, 12 for CoinsFew, 5 for
		// CoinsMiddle, and none for other results.
		coinsToRefund = 0;
		punchesBeforeCoin = 0;

		if (_commonResultType == Gambling.CommonResultType.Duplicate) {
			coinsToRefund = 15;
		} else if (_commonResultType == Gambling.CommonResultType.Coins) {
			if (_concreteResultType == Gambling.ConcreteResultType.CoinsFew) {
				coinsToRefund = 12;
			} else if (_concreteResultType == Gambling.ConcreteResultType.CoinsMiddle) {
				coinsToRefund = 5;
			}
		}
	}
	#endregion
		
	#region COINS_REWARD
	void RewardCoins(Gambling.CommonResultType _commonType, Gambling.ConcreteResultType _concreteResultType){
		if (_commonType == Gambling.CommonResultType.Coins) {
			int _value = 0;
			// The values 10, 50 and 200 match what GamblePresent displays and counts up; any other
			// concrete type adds 0.
			switch (_concreteResultType) {
			case Gambling.ConcreteResultType.CoinsFew:
				_value = 10;
				break;
			case Gambling.ConcreteResultType.CoinsMiddle:
				_value = 50;
				break;
			case Gambling.ConcreteResultType.CoinsMany:
				_value = 200;
				break;
			}

			if (CoinsStorage.instance != null) {
				CoinsStorage.instance.SetCoins (CoinsStorage.instance.GetCoins () + _value);
				CoinsStorage.instance.Save ();
			}
		}
	}
	#endregion

	#region REFUNDED COINS
	void ClearAllRefundedCoins(){
		GamblingAnimation.instance.CleanAllCoins ();
	}
	#endregion

	#region MODEL
	public void OnPresentDroped(){
		BringPresentToCamera();
	}

	void BringPresentToCamera(){
		StartCoroutine (Coroutine_BringPresentToCamera ());
	}

	IEnumerator Coroutine_BringPresentToCamera(){
		// Half-second pause after the drop before the machine fades in and the present flight
		// plays.
		yield return new WaitForSeconds (0.5f);
		GamblingAnimation.instance.FadeMachineIn ();
		GamblingMachine.instance.PlayPresentFlight ();
		yield return null;
	}

	public void OnPresentReachedCamera(){
		OpenPresent ();
		ClearAllRefundedCoins ();
	}

	void OpenPresent(){
		StartCoroutine (Coroutine_OpenPresent ());
	}

	IEnumerator Coroutine_OpenPresent(){
		yield return new WaitForSeconds (0.3f);
		GamblingMachine.instance.PlayPresentOpen ();
		ActivatePresentObject ();
		yield return null;
	}

	void ActivatePresentObject(){
		if(presentComponent!=null){
			presentComponent.Action ();
		}
	}

	public void OnGiftShowed(){
		ShowButtonBack ();
	}

	void ShowButtonBack(){
		state = Statement.Present;
		GamblingAnimation.instance.ButtonBackShow ();
	}
	#endregion

	#region BACK_BUTTON

	public void OnBackButton(){
		AudioController.instance.PlayUIButtonClick();

		// Back does nothing while Playing, so the scene cannot be left between a play and the
		// shown gift.
		switch (state) {
		case Statement.Idle:
			GoBack ();
			break;
		case Statement.Present:
			RestartGambling ();
			break;
		}
	}

	void GoBack(){
		StopMusic ();
		TransitionController.Instance.SwitchScene (Scenes.CharactersStore);
	}

	void StopMusic(){
		if (AudioController.instance != null) {
			AudioController.instance.StopGamblingMusic ();
		}
	}

	void RestartGambling(){
		// Back to Idle lets punches and a new play work again. Refund counters are not reset here,
		// so unpaid refund coins can still be punched out after a restart.
		state = Statement.Idle;

		GamblingMachine.instance.PlayIdle ();

		if (presentComponent != null) {
			Destroy (presentComponent.gameObject);
		}

		GamblingAnimation.instance.FadeMachineOut ();
		GamblingAnimation.instance.ButtonPlayPopup ();
	}

	#endregion
}
