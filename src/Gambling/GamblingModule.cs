/*
 * Decides the prize of a gambling round and reports it through delegateGamblingResult. Process
 * checks the shared CharactersList: with no list it reports the inspector's test result, and when
 * every character is owned it pays coins. Otherwise ProcessPrize draws a category from a
 * GambleBasicSequence saved on disk, then picks coins, an owned duplicate or a new character. Coin
 * and new-character draws are weighted: each entry is repeated as many times as its weight and a
 * uniform index is picked. Winning a character marks it owned and saves that to the character's
 * own file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Gambling {
public class GamblingModule : MonoBehaviour {

	public CommonResultType testCommonResult;
	public ConcreteResultType testConcreteResult;
	
	/// <summary>
	/// Invoked with no null check, so a handler must be assigned before Process runs.
	/// </summary>
	public GamblingResult delegateGamblingResult;
	
	public static GamblingModule instance;
	
	public List<ConcreteResult> listOfCoins;
	
	void Awake(){

		Singleton();
	}
	
	
	/// <summary>
	/// The first module to wake registers itself; later ones stay alive but are not registered.
	/// </summary>
	void Singleton(){
		
		if (instance == null){
			
			instance = this;
		}
	}
	
	
	void Start () {
		
		InitializeListOfCoins();
	}
	
	
	/// <summary>
	/// Weights 6, 3 and 1 out of 10 give few coins 60%, middle coins 30% and many coins 10%.
	/// </summary>
	void InitializeListOfCoins(){
		
		listOfCoins = new List<ConcreteResult>();
		listOfCoins.Add( new ConcreteResult(ConcreteResultType.CoinsFew, 6) );
		listOfCoins.Add( new ConcreteResult(ConcreteResultType.CoinsMiddle, 3) );
		listOfCoins.Add( new ConcreteResult(ConcreteResultType.CoinsMany, 1) );
	}
	
	
	public void Process(){
		
		if ( IsListOfCharactersExists() ){		
			
			if ( IsThereChickensToWin() ){
				
				ProcessPrize();
			}
			
			else {
				
				RewardCoins();
			}				
		}
		
		else {
			
			TestingResult();
		}
	}
	
	
	/// <summary>
	/// Returns true as soon as one character is not owned. An empty list gives false, which sends
	/// Process to coins.
	/// </summary>
	bool IsThereChickensToWin(){
		
		foreach(CharacterItem _i in CharactersList.instance.listOfCharacters){
			
			if (! _i.isOwned ){
				
				return true;
			}
		}
		
		return false;
	}
	
	
	bool IsListOfCharactersExists(){
		
		if ( CharactersList.instance != null ){
			
			return true;
		}
		
		return false;
	}
	
	
	void ProcessPrize(){
		
		BasicResult _result = GetRandomBasicResult();
		
		switch ( _result.resultType ){
			
			case CommonResultType.Coins:
			
			RewardCoins();
			break;
			
			case CommonResultType.Duplicate:
			
			RewardDuplicate();
			break;
			
			case CommonResultType.NewChicken:
			
			RewardNewChicken();
			break;
		}
	}
	
	
	/// <summary>
	/// Draws a category without replacement from the saved ten-entry sequence. When Load returns
	/// null, the first game always wins a new chicken and saves a fresh, fully unchecked sequence,
	/// so this first prize falls outside the ten. After that, Initialize refills the list once
	/// every entry is checked. Each cycle of ten rounds therefore yields five duplicates, four coin
	/// prizes and one new chicken.
	/// </summary>
	BasicResult GetRandomBasicResult(){
		
		GambleBasicSequence _sequence = GambleBasicSequence.Load();
		
		if ( _sequence == null ){
			
			_sequence = GambleBasicSequence.Create();
			print("first game!");
			
			GambleBasicSequence.Save(_sequence);
			
			return new BasicResult(CommonResultType.NewChicken);
		}
		
		_sequence.Initialize();
	
		int _target = UnityEngine.Random.Range(0, _sequence.basicResults.Count);
		
		// From a random start, the search steps forward and wraps to the first unchecked entry.
		// For example, with ten entries, a start of 8 and entries 8 and 9 checked, it lands on 0.
		while ( _sequence.basicResults[_target].isChecked ){
			_target++;
			
			if ( _target >= _sequence.basicResults.Count ){
				
				_target = 0;
			}
		}
		
		_sequence.basicResults[_target].isChecked = true;
		
		// Saved at once, so the next round, or the next session, sees this entry as used.
		GambleBasicSequence.Save(_sequence);
		
		return _sequence.basicResults[_target];
	}
	
	
	void RewardDuplicate(){
		
		CharacterItem _character = GetDuplicate();
		
		print("you got " + _character.concreteResultType.ToString());
		
		delegateGamblingResult(CommonResultType.Duplicate, _character.concreteResultType );		
	}
	
	
	void RewardCoins(){
		
		ConcreteResult _coins = GetRandomCoins();
		
		switch ( _coins.concreteResultType ){
			
			case ConcreteResultType.CoinsFew:
			
			RewardFewCoins();
			break;
			
			case ConcreteResultType.CoinsMiddle:
			
			RewardMiddleCoins();
			break;
			
			case ConcreteResultType.CoinsMany:
			
			RewardManyCoins();
			break;			
		}
	}
	
	
	void RewardFewCoins(){
		
		delegateGamblingResult(CommonResultType.Coins, ConcreteResultType.CoinsFew);
	}
	
	
	void RewardMiddleCoins(){
		
		delegateGamblingResult(CommonResultType.Coins, ConcreteResultType.CoinsMiddle);
		
		print("you got 50 coins!");
	}
	
	
	void RewardManyCoins(){
		
		delegateGamblingResult(CommonResultType.Coins, ConcreteResultType.CoinsMany);
	}
	
	
	/// <summary>
	/// Expands each coin entry by its weight into one list. With weights 6, 3 and 1 the list holds
	/// 10 items, and Random.Range(0, 10) gives 0 to 9: indices 0–5 are few, 6–8 middle and 9 many.
	/// </summary>
	ConcreteResult GetRandomCoins(){
		
		List<ConcreteResult> _list = new List<ConcreteResult>();

		foreach(ConcreteResult _c in listOfCoins){
			
			for ( int i =0; i<_c.probability; i++ ){
				
				_list.Add(_c);
			}
		}
		
		int _targetIndex = UnityEngine.Random.Range(0, _list.Count);
		
		return _list[_targetIndex];
	}
	
	
	void RewardNewChicken(){
		
		CharacterItem _result = GetNewCharacter();
		
		PurchaseCharacter(_result);
		
		print("YOU WIN " + _result.concreteResultType.ToString());
		
		delegateGamblingResult(CommonResultType.NewChicken, _result.concreteResultType );
	}
	
	
	/// <summary>
	/// Only unowned characters enter, each repeated by its rarity weight. For example, one unowned
	/// Regular, Rare and Epic give 15, 4 and 1 entries, that is 75%, 20% and 5%.
	/// </summary>
	CharacterItem GetNewCharacter(){
		
		List<CharacterItem> _list = new List<CharacterItem>();
		
		foreach( CharacterItem _c in CharactersList.instance.listOfCharacters ){
			
			if ( ! _c.isOwned ){
				
				for ( int i =0; i <_c.probability; i++ ){
					
					_list.Add(_c);
				}
			}
		}	

		int _targetIndex = UnityEngine.Random.Range(0, _list.Count);
		
		return _list[_targetIndex];
	}	
	
	
	/// <summary>
	/// Every owned character is equally likely here; rarity weights are not used.
	/// </summary>
	CharacterItem GetDuplicate(){
		
		List<CharacterItem> _list = new List<CharacterItem>();

		foreach( CharacterItem _c in CharactersList.instance.listOfCharacters ){
			
			if ( _c.isOwned ){

				_list.Add(_c);
			}
		}
		
		int _targetIndex = UnityEngine.Random.Range(0, _list.Count);
		
		return _list[_targetIndex];		
	}
	
	
	/// <summary>
	/// Matches by reference, so only this exact CharacterItem object from the list is marked owned
	/// and saved.
	/// </summary>
	void PurchaseCharacter(CharacterItem _character){
		
		foreach(CharacterItem _i in CharactersList.instance.listOfCharacters){
			
			if ( _i == _character ){
				
				_i.isOwned = true;
				_i.SavePurchasing();
			}
		}
	}
	
	
	void TestingResult(){

		delegateGamblingResult(testCommonResult, testConcreteResult);		
	}
}


[Serializable]
public class BasicResult{
	
	public CommonResultType resultType;
	
	public bool isChecked;
	
	public BasicResult(CommonResultType _resultType){
		
		resultType = _resultType;
		isChecked = false;
	}
}



[Serializable]
public class GambleBasicSequence{
	
	public static string filename = @"game";
	
	public List<BasicResult> basicResults;


	public static GambleBasicSequence Create(){
		
		GambleBasicSequence _sequence = new GambleBasicSequence();
		
		_sequence.basicResults = new List<BasicResult>();
		
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Duplicate) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Duplicate) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Duplicate) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Duplicate) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Duplicate) );
		
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Coins) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Coins) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Coins) );
		_sequence.basicResults.Add( new BasicResult(CommonResultType.Coins) );
		
		_sequence.basicResults.Add( new BasicResult(CommonResultType.NewChicken) );
		
		return _sequence;
	}	
	
	
	public static void Save(GambleBasicSequence _sequenceToSave){
		
		string _path = Application.persistentDataPath + "/" + filename;
	
		CylaLin.Serializer.Serialize<GambleBasicSequence>(_sequenceToSave, _path);		
	}
	
	
	public static GambleBasicSequence Load() {
		
		string _path = Application.persistentDataPath + "/" + filename;
		
		return CylaLin.Serializer.Deserialize<GambleBasicSequence>( _path );
	}
	
	
	/// <summary>
	/// Refills the list with a fresh set of ten once every entry is checked. This leaves at least
	/// one unchecked entry, so the forward search in GetRandomBasicResult ends.
	/// </summary>
	public void Initialize(){

		bool _allChecked = true;
		
		foreach(BasicResult _i in basicResults){
			
			if ( ! _i.isChecked ){
				
				_allChecked = false;
				break;
			}
		}
		
		if ( _allChecked ){
			
			basicResults = Create().basicResults;
		}
	}		
}



public class CharacterItem{
	
	
	public ConcreteResultType concreteResultType;
	public bool isOwned;
	public float probability;
	public string filename;

	public CharacterItem(ConcreteResultType _concreteResult, bool _isOwned, ChickenRarityType _rarity, string _filename){
		
		concreteResultType = _concreteResult;
		isOwned = _isOwned;
		probability = GetWeightFromRarityType(_rarity);
		filename = _filename;
	}
	
	
	/// <summary>
	/// Regular gives 15, Rare 4 and Epic 1. Any other rarity gives 0, so that character never
	/// enters GetNewCharacter's list.
	/// </summary>
	int GetWeightFromRarityType(ChickenRarityType _rarity){
		
		switch (_rarity){
			
			case ChickenRarityType.Regular:
			
			return 15;
			
			
			case ChickenRarityType.Rare:
			
			return 4;
			
			
			case ChickenRarityType.Epic:
			
			return 1;
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Loads the character's saved data by its filename, or starts new data when nothing loads. It
	/// then sets the purchased flag and writes the data back.
	/// </summary>
	public void SavePurchasing(){
		
		CharacterSerializableData _data = CharacterSerializableData.Load(filename);
		
		if ( _data == null ){
			_data = new CharacterSerializableData();
		}
		
		_data._isPurchased = true;
		
		CharacterSerializableData.Save(_data, filename);
	}	
}


public class ConcreteResult{
		
	public ConcreteResultType concreteResultType;
	public int probability;
	
	public ConcreteResult(ConcreteResultType _concreteResultType, int _probability){

		concreteResultType = _concreteResultType;
		probability = _probability;
	}
}
}
