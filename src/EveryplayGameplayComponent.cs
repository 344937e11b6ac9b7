/*
 * Shows an Everyplay record toggle during gameplay, keeps its on/off choice in a saved file, and
 * starts or stops recording to match. Awake checks recording support; if that check throws, no
 * button is shown or hidden. On supported devices the saved setting is loaded, or created as off,
 * and the toggle sprite reflects it. Start then begins recording when the setting is on and a
 * playable character is active. Pressing the toggle flips and saves the setting and starts or
 * stops recording. At round end an activated toggle is swapped for the replay button.
 */
using UnityEngine;
using System;

public class EveryplayGameplayComponent : MonoBehaviour {
	public static EveryplayGameplayComponent instance;

	public GameObject recordButton;
	public GameObject replayButton;

	public GameObject activeButtonSprite;
	public GameObject disabledButtonSprite;

	public bool 	isSupported;
	public bool 	isActivated;

	#region SINGLETON

	void Awake(){

		Singleton ();

		bool isEveryplaySupported = false;
		bool isInvokeExeption = false;

		//проверка на возможность записи
		try
		{
			isEveryplaySupported = Everyplay.IsRecordingSupported ();
		}
		catch (Exception e)
		{
			Debug.Log (e.Message);
			isInvokeExeption = true;
		}
			
		//кнопка создавая только если девайс поддерживает запись
		if (!isInvokeExeption) {
			if (isEveryplaySupported) {
				ShowRecordButton ();

				isSupported = true;

				LoadSettings ();
				HideReplayButton ();
			} else {
				isSupported = false;
				HideSettingButton ();
				HideReplayButton ();
			}
		}
	}

	/// <summary>
	/// A later instance is left alive and does not replace the static reference.
	/// </summary>
	void Singleton() {
		if (instance == null) {
			instance = this;
		} 
	}

	#endregion

	#region RECORD_BUTTON

	void ShowRecordButton(){
		recordButton.SetActive (true);
	}

	void HideReplayButton(){
		replayButton.SetActive (false);
	}

	#endregion

	#region EVENTS

	public void OnRoundEnd(){
		// Only an activated toggle is replaced; with the setting off the toggle stays visible
		// after the round.
		if (isActivated) {
			HideSettingButton ();
			ShowReplayButton ();
		}
	}

	public void SwitchScene(){
		if (Everyplay.IsRecording ()) {
			Everyplay.StopRecording ();
		}
	}

	#endregion

	#region REPLAY_BUTTON

	public void OnReplayButtonPressed(){
		Everyplay.StopRecording ();
		Everyplay.PlayLastRecording ();
	}

	void StopRecording(){
		Everyplay.StopRecording ();
		Debug.Log ("stop recording");
	}

	void ShowReplayButton(){
		replayButton.SetActive (true);
	}

	#endregion

	#region SETTINGS

	void LoadSettings(){

		bool _isActivated = false;

		EveryplaySerializableData _loadedData = EveryplaySerializableData.Load ();

		// A null load is treated as no saved setting, and a record set to off is written at once.
		// SwitchRecordingMode ignores presses when nothing can be loaded, so it depends on this
		// write.
		if (_loadedData != null) {
			_isActivated = _loadedData.isActivated;
		} else {
			_loadedData = new EveryplaySerializableData ();
			_loadedData.isActivated = false;
			EveryplaySerializableData.Save (_loadedData);
		}

		ShowButton (_isActivated);

		isActivated = _isActivated;
	}

	void ShowButton(bool _isActivated){
		if (_isActivated) {
			activeButtonSprite.SetActive (true);
			disabledButtonSprite.SetActive (false);
		} else {
			activeButtonSprite.SetActive (false);
			disabledButtonSprite.SetActive (true);
		}
	}

	void HideSettingButton(){
		activeButtonSprite.SetActive (false);
		disabledButtonSprite.SetActive (false);
	}

	void Start(){
		if (IsActivated ()) {
			TryStartRecording ();
		}
	}

	bool IsActivated(){
		return isActivated;
	}

	public void OnButtonPressed(){
		
		// On devices without recording support, presses do nothing.
		if (isSupported) {
			SwitchRecordingMode ();
		}
	}

	void SwitchRecordingMode(){
		
		EveryplaySerializableData _dataToSave = EveryplaySerializableData.Load ();

		if (_dataToSave != null) {

			// The saved value is flipped, not the field, so the file stays the source of the
			// toggle state.
			_dataToSave.isActivated = !_dataToSave.isActivated;

			ShowButton (_dataToSave.isActivated);
			isActivated = _dataToSave.isActivated;

			EveryplaySerializableData.Save (_dataToSave);

			if (_dataToSave.isActivated) {
				TryStartRecording ();
			} else {
				Everyplay.StopRecording ();
			}
		}
	}

	void TryStartRecording(){
		if (IsPlayerAlive ()) {
			Debug.Log ("StartRecording");
			StartRecording ();
		}
	}

	bool IsPlayerAlive(){
		// Recording begins only while an AbstractPlayableCharacter instance exists and reports
		// IsCharacterActive.
		if (AbstractPlayableCharacter.instance != null && AbstractPlayableCharacter.instance.IsCharacterActive) {
			return true;
		}

		return false;
	}

	void StartRecording(){
		if (Everyplay.IsReadyForRecording ()) {
			// Any recording already running is stopped first, so a new recording starts from this
			// point.
			Everyplay.StopRecording ();
			Everyplay.StartRecording ();
		}
	}

	#endregion

}
