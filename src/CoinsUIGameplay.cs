/*
 * Shows the coin count held by CoinsStorage in a TextMesh, once on Start and again whenever
 * UpdateUI is called. The first instance registers itself and any later copy is destroyed.
 */
using UnityEngine;

public class CoinsUIGameplay : MonoBehaviour {

	#region Singleton

	public static CoinsUIGameplay instance;
	private void Awake() {
		if (instance == null) {
			instance = this;
		}
		else {
			DestroyImmediate(gameObject);
		}
	}

	#endregion

	public TextMesh coinsText;

	private void Start() {
		UpdateUI();
	}

	public void UpdateUI() {
		if (CoinsStorage.instance != null) {
			coinsText.text = CoinsStorage.instance.GetCoins().ToString();
		}
	}
}
