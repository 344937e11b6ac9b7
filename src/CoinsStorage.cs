/*
 * Keeps the player's coin balance in one persistent object that survives scene loads. The balance
 * is held as a string and saved to a file in persistentDataPath. Every read parses it back to an
 * int. Other scenes reach it through the static instance.
 */
using UnityEngine;
using CylaLin;


[System.Serializable]
public class CoinsSerializableData{
	public string value;
}


public class CoinsStorage : MonoBehaviour {

	public static CoinsStorage instance;
	public string filename = "coinsdata";

	/// <summary>
	/// Stored as text, so GetCoins must parse it every time.
	/// </summary>
	string coinsAmount = "0";


	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			// Loads once, when the first instance claims the singleton. Later copies are destroyed
			// at once.
			Load();		
		} else {
			DestroyImmediate(this.gameObject);
		}
	}

	/// <summary>
	/// Does not clamp at zero, so callers check the balance first. It saves straight away.
	/// </summary>
	public void SpendCoins(int _coinsToSpend){
		int _value = GetCoins ();
		_value = _value - _coinsToSpend;
		SetCoins (_value);
		Save ();
	}

	public int GetCoins(){
		int _coins;
		// An unparsable saved value makes TryParse give 0, so a corrupt file reads as zero coins.
		int.TryParse (coinsAmount, out _coins);
		return _coins;
	}

	public void SetCoins(int _value){
		coinsAmount = _value.ToString();
	}

	/// <summary>
	/// Clamps the result at 0: a balance of 100 with AddCoins(-250) gives 0. It does not save, so
	/// callers must call Save to keep the change.
	/// </summary>
	public void AddCoins(int _value){
		int _coins = GetCoins();
		_coins += _value;
		
		if (_coins < 0)
			_coins = 0;

        SetCoins (_coins);
	}

     

    #region SerializeManagement
    public void Save(){
		CoinsSerializableData _data = new CoinsSerializableData ();
		_data.value = coinsAmount;
		Serializer.Serialize (_data, Application.persistentDataPath
		              + '/' + filename);
	}
	
	public void Load(){
		CoinsSerializableData _data = Serializer.Deserialize<CoinsSerializableData> 
			(Application.persistentDataPath + '/' + filename);
		
		if (_data != null) {
			coinsAmount= _data.value;
		}else{
			coinsAmount = "0";
		}
	}
    #endregion

    /// <summary>
    /// AddComponent runs Awake straight away, which sets instance and loads the saved balance.
    /// </summary>
    public static void Create(){
		if (instance == null) {
			GameObject _obj=new GameObject("Coins Storage");
			_obj.AddComponent<CoinsStorage>();
		}
	}

}
