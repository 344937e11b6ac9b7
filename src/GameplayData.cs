/*
 * Holds the running values in one persistent instance: score, coins and highscore as strings, plus
 * hero state, game speed, collision count, a tap counter and the last slow-motion time.
 * ResetValues prepares a new run by setting score to "0" and, in endless mode, loading the level's
 * saved highscore.
 */
using UnityEngine;

public class GameplayData : MonoBehaviour {

	#region Singleton

	public static GameplayData instance;
	private void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			DestroyImmediate(gameObject);
		}
	}

	#endregion

	private void Start() {
		SaveSceneNameForDebugBuild();
		// Starting one hour in the past makes GetSlomoTimeSpan report at least an hour before the
		// first SetSlomoLastUseTime.
		_timeOfLastSlomo = System.DateTime.Now - new System.TimeSpan(1, 0, 0);
	}

	private void SaveSceneNameForDebugBuild() {
			// Runs only in the first instance's Start, because copies are destroyed in Awake and
			// this object survives loads. So it keeps the name of the scene it was first loaded
			// in.
			sceneName = Application.loadedLevelName;
	}

	private string score;
	private string coins;
	private string highscore;
	public bool isHeroAlive;
	private string sceneName;
	private float gameSpeed;
	private System.DateTime _timeOfLastSlomo;
	private int collisionCount;
	private int negativeAmountOfTaps;

	public int GetNegativeAmountOfTaps() {
		return negativeAmountOfTaps;
	}

	public string GetSceneName() {
		return sceneName;
	}

	public float GetGameSpeed() {
		return gameSpeed;
	}

	public void SetGameSpeed(float _value) {
		gameSpeed = _value;
	}

	public int GetScore() {
		int resultingValue = 0;
		// TryParse leaves 0 when the string is null or not a number, so an unset score reads as 0.
		int.TryParse(score, out resultingValue);
		return resultingValue;
	}

	public string GetScoreAsString() {
		return score;
	}

	public int GetCoins() {
		int resultingValue = 0;
		int.TryParse(coins, out resultingValue);
		return resultingValue;
	}

	public int GetHighScore() {
		int resultingValue = 0;
		int.TryParse(highscore, out resultingValue);
		return resultingValue;
	}

	public string GetHighScoreAsString() {
		return highscore;
	}

	public int GetCollisionCount() {
		return collisionCount;
	}

	public void DecreaseAmountOfTaps() {
		negativeAmountOfTaps--;
	}

	public void SetScore(int _value) {
		score = _value.ToString();
	}

	public void SetCoins(int _value) {
		coins = _value.ToString();
	}

	public void SetHighScore(int _value) {
		highscore = _value.ToString();
	}

	public void SetCollisionCount(int _value) {
		collisionCount = _value;
	}

	private void LoadHighscore() {
		// The highscore is loaded only in endless mode with a summary message present; otherwise
		// the previous value stays.
		if (GameModeMessage.instance != null && GameModeMessage.instance.currentGameMode == GameMode.Endless) {
			if (LevelSummaryMessage.instance != null) {
				EndlessLevelSerializableData data = EndlessLevelSerializableData.Load(LevelSummaryMessage.instance.summary.filename);
				highscore = data.highscore;
			}
		}
	}

	public void ResetValues() {
		ResetAmountOfTaps();
		isHeroAlive = true;
		score = "0";
		LoadHighscore();
	}

	private void ResetAmountOfTaps() {
		negativeAmountOfTaps = 0;
	}

	public void ResetGameSpeed() {
		gameSpeed = 1f;
	}

	public void SetSlomoLastUseTime() {
		_timeOfLastSlomo = System.DateTime.Now;
	}

	public System.TimeSpan GetSlomoTimeSpan() {
		return System.DateTime.Now - _timeOfLastSlomo;
	}
}
