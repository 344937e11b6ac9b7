/*
 * Drives one character slot in the sliding character store. Initialize loads the saved purchase
 * flag, prices the slot by rarity, and registers it with CharactersStore and CharactersList.
 * Select and Deselect are driven from outside and show the buttons for either the purchased or the
 * locked state. A coins purchase saves the flag per character, charges the shared CoinsStorage and
 * blinks the mesh. The play button queues the chosen avatar and switches scene. The tutorial scene
 * is chosen if the saved statistics say the tutorial is unwatched.
 */
using UnityEngine;
using System.Collections;

public class CharactersStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem{
	
	/// <summary>
	/// Can be preset in the inspector, and then ProcessSavedData skips loading the saved file.
	/// </summary>
	public bool isPurchased = false;
	/// <summary>
	/// Picks the character's save file and its entry in CharactersList.
	/// </summary>
	public Gambling.ConcreteResultType gamblingConcreteResult;
	/// <summary>
	/// Chooses the coin price in GetCoinsPriceDependRarity.
	/// </summary>
	public Gambling.ChickenRarityType rarity;
	/// <summary>
	/// Only read by OnDrawGizmos.
	/// </summary>
	bool isSelected = false;

	//components
	public Animation shrinkGrowAnimation;
	public Animation characterTurnAnimation;

	public GameObject PurchaseButtonAnimation;
	public GameObject gambleButtonAnimation;
	public GameObject purchaseForCoinsButton;
	public GameObject tapAnimatedObject;
	public GameObject AcceptButtonAnimation;

	public TextMesh priceText;
	public TextMesh coinsPriceLabel;
	public AlignObjectWithTextMesh coinsPriceAlignment;

	public AbstractAvatar avatarPrefab;
	public MeshRenderer itemMesh;

	public Material lockedMaterial;
	public Material defaultMaterial;
	public Material highlightMaterial;

	//private
	private int price;




	/* BUTTON ONLY */
	public void OnPurchaseForCoinsButton(){
		PlayButtonSound ();

		// The check uses the live CoinsStorage balance. For example, 450 coins against a Rare
		// price of 500 goes to the not-enough-coins path.
		if (CoinsStorage.instance.GetCoins() >= price) {
			PurchaseForCoins();
		}else{
			OnNotEnoughtCoins();
		}
	}

	void PurchaseForCoins(){
		// Purchase runs before SpendCoins, so the owned flag is already saved before the balance
		// changes.
		Purchase ();
		SpendCoins ();
		PlayPurchasingSound();
		StartCoroutine(Coroutine_BlinkCharacterMesh());
	}

	/// <summary>
	/// Swaps materials six times, 0.1 s apart: highlight, default, highlight, and so on, about 0.6
	/// s in all. It then forces the default material so the mesh never stays highlighted.
	/// </summary>
	IEnumerator Coroutine_BlinkCharacterMesh(){
		int _times = 6;
		bool _material = true;

		while (_times > 0) {
			if (_material)
				itemMesh.material = highlightMaterial;
			else
				itemMesh.material = defaultMaterial;
		
			_material = !_material;
			_times--;

			yield return new WaitForSeconds(0.1f);
		}

		itemMesh.material = defaultMaterial;
		yield return null;
	}

	void SpendCoins(){
		// CoinsStorage.SpendCoins also saves the new balance. UpdateCoinsLabel then refreshes the
		// store's coin display.
		CoinsStorage.instance.SpendCoins (price);
		UpdateCoinsLabel ();
	}

	void PlayButtonSound(){
		AudioController.instance.PlayUIButtonClick ();
	}




	/* PURCHASING */
	public void Purchase(){
		isPurchased = true;
		Save();
		UpdateInfoInCharactersList();
		HideButtons();
		HideTapAnimated ();
		ShowPurchasedButtons();
		ShowPurchasedGraphics();
	}

	void Save(){
		// Writes a fresh record with only the purchased flag, to the file named after this
		// character's result type.
		CharacterSerializableData _data = new CharacterSerializableData ();
		_data._isPurchased = true;
		CharacterSerializableData.Save (_data, CharactersFiles.GetFilenameByConcreteResultType (gamblingConcreteResult));
	}

	void UpdateCoinsLabel(){
		CharactersStore.instance.UpdateCoinsUI ();
	}

	void OnNotEnoughtCoins(){
		CharactersStore.instance.OnNotEnoughtCoins();
	}

	void PlayPurchasingSound(){
		AudioController.instance.PlayPurchasingCharacter ();
	}




	/* SELECTION BUTTONS AND BEHAVIOURS */
	public void OnPlayButton(){
		// The avatar message is created before the scene switch, so the next scene can read the
		// chosen prefab and the slider index.
		ProcessSoundOnPlayButton ();
		CreateAvatarMessage ();
		LoadNextScene ();
	}

	void ProcessSoundOnPlayButton(){
		if (AudioController.instance != null) {
			AudioController.instance.PlayUIButtonClick ();
			AudioController.instance.StopCharacterStoreMusic ();
		}
	}

	void CreateAvatarMessage(){
		AvatarMessage.CreateMessage (avatarPrefab, SlidingStore.instance.GetCurrentIndex ());
	}

	void LoadNextScene(){
		if (IsTutorialWatched ())
			LoadLevelUsingLevelSummaryMessage ();
		else
			ShowTutorial ();
	}

	/// <summary>
	/// Missing statistics count as watched, so a player with no saved data goes to gameplay, not to
	/// the tutorial.
	/// </summary>
	bool IsTutorialWatched(){
		StatisticsSerializableData _statistics = PlayerStatistics.GetData ();
		
		if (_statistics != null)
			return _statistics.IsTutorialWatched ();
		else{
			Debug.Log ("*Statistics not found*");
			return true;
		}
	}

	void LoadLevelUsingLevelSummaryMessage(){
		// The switch to gameplay happens only while a LevelSummaryMessage exists. Without one, the
		// play button changes no scene.
		if (LevelSummaryMessage.instance != null) 
			TransitionController.Instance.SwitchScene(Scenes.Gameplay);
	}

	void ShowTutorial(){
		TransitionController.Instance.SwitchScene (Scenes.Tutorial);
	}

	public void OnGambleButton(){
		CharactersStore.instance.OnGambleButton ();
	}




	/* INITIALIZATION */
	void Awake(){
		// Hides both action buttons until Select shows the right one.
		HideButtons ();
	}

	void HideButtons(){
		AcceptButtonAnimation.SetActive (false);  
		purchaseForCoinsButton.SetActive(false);
	}

	/// <summary>
	/// ProcessSavedData must run first, because the graphics, the CharactersList entry and the
	/// buttons all read isPurchased.
	/// </summary>
	public void Initialize(){
		ProcessSavedData();
		ShowProperGraphics();
		AddCharacterToGambleListOfCharacters();
		RegisterInStoreList();
		CoinsPriceAssign ();
	}

	void CoinsPriceAssign(){
		PriceLabelAssign ();
		AlignCoinsPriceWithIcon ();
	}

	void PriceLabelAssign(){
		price = GetCoinsPriceDependRarity ();
		coinsPriceLabel.text = (price).ToString ();
	}

	/// <summary>
	/// Reads the three prices from RemoteSettings. Any value that is 0, whether missing, set to 0
	/// or lost to an exception, becomes 700, 500 or 300 for Epic, Rare or Regular. For example, an
	/// Epic character with no remote value costs 700.
	/// </summary>
	int GetCoinsPriceDependRarity(){
		int _priceOfEpicChicken=0, _priceOfRareChicken=0, _priceOfRegularChicken=0;

		try{
			_priceOfEpicChicken = RemoteSettings.GetInt("priceOfEpicChicken");
			_priceOfRareChicken = RemoteSettings.GetInt("priceOfRareChicken");
			_priceOfRegularChicken = RemoteSettings.GetInt("priceOfRegularChicken");
		}catch(System.Exception e){
			Debug.Log(e);
		}

		if(_priceOfEpicChicken == 0)
			_priceOfEpicChicken = 700;

		if (_priceOfRareChicken == 0)
			_priceOfRareChicken = 500;

		if (_priceOfRegularChicken == 0)
			_priceOfRegularChicken = 300;


		switch (rarity) {
		case Gambling.ChickenRarityType.Epic:
			return _priceOfEpicChicken;

		case Gambling.ChickenRarityType.Rare:
			return _priceOfRareChicken;

		case Gambling.ChickenRarityType.Regular:
			return _priceOfRegularChicken;
		}

		// Reached only for a rarity outside the three cases, and gives a price of 0.
		return 0;
	}

	void AlignCoinsPriceWithIcon(){
		coinsPriceAlignment.Align ();
	}

	void RegisterInStoreList(){
		CharactersStore.instance.characterKits.Add(this);
	}

	void ProcessSavedData(){
		// The saved file can only turn the flag on. A missing file leaves isPurchased false.
		if (isPurchased == false) {
			CharacterSerializableData _data = CharacterSerializableData.Load (CharactersFiles.GetFilenameByConcreteResultType (gamblingConcreteResult));
			
			if (_data == null) {
				_data = new CharacterSerializableData();
				_data._isPurchased = false;
			}else{
				isPurchased = _data._isPurchased;
			}
		}
	}

	void ShowProperGraphics(){
		if (isPurchased == true)
			ShowPurchasedGraphics ();
		else
			ShowLockedGraphics ();
	}

	void ShowPurchasedGraphics(){
		HideTapAnimated ();
		itemMesh.material = defaultMaterial;
	}

	void ShowLockedGraphics(){
		ShowTapAnimated();
		itemMesh.material = lockedMaterial;
	}

	void ShowTapAnimated(){
		tapAnimatedObject.SetActive(true);
	}

	void HideTapAnimated(){
		tapAnimatedObject.SetActive(false);
	}

	void AddCharacterToGambleListOfCharacters(){
		if (CharactersList.instance != null)
			UpdateInfoInCharactersList ();
		else
			Debug.Log ("Characters list not found");
	}

	/// <summary>
	/// Adds a CharactersList entry the first time. Later calls only refresh the owned flag and the
	/// file name, so repeated calls never add a duplicate.
	/// </summary>
	void UpdateInfoInCharactersList(){
		Gambling.CharacterItem  _item = CharactersList.instance.GetCharacterItemByConcreteType (gamblingConcreteResult);
		string _filename = CharactersFiles.GetFilenameByConcreteResultType (gamblingConcreteResult);
		if (_item == null)
			CharactersList.instance.listOfCharacters.Add (new Gambling.CharacterItem (gamblingConcreteResult, isPurchased, rarity, _filename));
		else {
			_item.isOwned = isPurchased;
			_item.filename = _filename;
		}
	}




	/* SELECTION */
	public void Select(){
		// Called by the sliding store when this slot becomes current. isSelected only affects the
		// editor gizmo.
		ShowProperButtons ();
		Grow ();
		PlayTurningAnimation ();
		isSelected = true;
	}

	void ShowProperButtons(){
		if (isPurchased == true)
			ShowPurchasedButtons ();
		else
			ShowLockedButtons ();
	}

	void ShowPurchasedButtons(){
		AcceptButtonAnimation.SetActive (true);  
		purchaseForCoinsButton.SetActive (false);
	}

	void ShowLockedButtons(){
		AcceptButtonAnimation.SetActive (false);  
		purchaseForCoinsButton.SetActive (true);
	}

	void Grow(){
		shrinkGrowAnimation.Play ("130_grow");
	}

	void PlayTurningAnimation(){
		characterTurnAnimation.Play ("turning");
	}




	/* DESELECTION */
	public void Deselect(){
		HideButtons ();
		Shrink ();
		StopTurningAnimation ();
		isSelected = false;
	}

	void Shrink(){
		shrinkGrowAnimation.Play ("130_shrink");
	}

	void StopTurningAnimation(){
		characterTurnAnimation.Stop ();
	}



	public void SetID(int id){}



	/* VISUAL HELP */
	void OnDrawGizmos(){
		Gizmos.DrawWireCube (transform.position, transform.lossyScale*5f);
		
		if (isSelected == true) {
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube (transform.position, transform.lossyScale*5.1f);
		}
	}
}
