/*
 * Plays the gift and gamble-machine scenes through taps, button handlers and animation messages,
 * then checks coins, ownership and which scene loads next. Gift builds the gift scene and returns
 * its manager. Tap sends one press and release at a single point, which ScreenInputManager reports
 * as a tap. Machine launches with a coin count and registers every character kit, leaving the
 * chosen ones unowned. It then builds the gamble scene and returns a list that fills with each
 * result the module reports, and Pull drives one full pull. Tests share Host and Engine state, and
 * NewRun or NewPlayer is called before a second scene is set up in the same test.
 */
using System.Collections.Generic;
using Gambling;
using UnityEngine;
using Xunit;

public class GiftGambleTests : GameTest
{
	static GiftManager Gift()
	{
		GiftManager gift = null;
		Engine.Build(() =>
		{
			gift = Host.Add<GiftManager>();
			gift.gift = Engine.Fill(GameplayScene.Child(gift, "Gift").AddComponent<Gift>());
			gift.gift.spawningCoinPrefab = Host.Prefab<GiftJumpingCoin>("Coin").gameObject;
			// Every jumping coin spawned from this prefab gets a life of 1; the first test waits
			// four seconds and then expects no GiftJumpingCoin left.
			gift.gift.spawningCoinPrefab.GetComponent<GiftJumpingCoin>().life = 1;
			gift.cameraAnimator = Engine.Fill(GameplayScene.Child(gift, "Camera").AddComponent<GiftCameraAnimator>());
			ScreenInputManager taps = new GameObject("Taps").AddComponent<ScreenInputManager>();
			taps.minSwipeLength = 0.1f;
			// Taps reach the manager only through this listener, so Tap below both opens the gift
			// and collects coins.
			taps.touch.AddListener(gift.Tap);
		});
		Engine.Frames(1);
		return gift;
	}

	static void Tap()
	{
		// Began and Ended land at the same point with a frame after each; with no Moved step,
		// ScreenInputManager fires touch and no swipe.
		Engine.Touch(TouchPhase.Began, new Vector2(900, 500));
		Engine.Frames(1);
		Engine.Touch(TouchPhase.Ended, new Vector2(900, 500));
		Engine.Frames(1);
	}

	[Fact]
	public void GiftPaysTenTapsOfTwentyFiveThenShowsTheWayBack()
	{
		Host.Launch(100);
		GameModeMessage.Create(GameMode.Endless);
		GiftManager gift = Gift();
		// Before any tap the gift is shown, the way back is hidden and the label shows the 100
		// launch coins.
		Assert.True(gift.gift.gameObject.activeSelf && !gift.backButtonAnimation.activeSelf);
		Assert.Equal("100", gift.coinsTextMesh.text);
		// The first tap only opens the gift: prize_open plays and the coins animation appears.
		Tap();
		Assert.Contains("prize_open", gift.gift.prizeAnimation.played);
		Assert.True(gift.coinsAnimation.activeSelf);
		// Ten more taps pay 25 each, so 100 + 10 × 25 = 350. The total is already stored while
		// jumping coins are still in the scene.
		for (int i = 0; i < 10; i++) Tap();
		Assert.NotNull(Object.FindObjectOfType<GiftJumpingCoin>());
		Assert.Equal(350, CoinsStorage.instance.GetCoins());
		Assert.False(gift.gift.insideCoinsObj.activeSelf);
		Assert.False(gift.backButtonAnimation.activeSelf);
		// After one extra tap and four seconds, the coins are gone, the label reaches 350 and the
		// back button shows.
		Tap();
		Engine.Seconds(4);
		Assert.Null(Object.FindObjectOfType<GiftJumpingCoin>());
		Assert.Equal(350, CoinsStorage.instance.GetCoins());
		Assert.Equal("350", gift.coinsTextMesh.text);
		Assert.True(gift.backButtonAnimation.activeSelf);
		// Loading the storage again still gives 350, so the payout was saved.
		CoinsStorage.instance.Load();
		Assert.Equal(350, CoinsStorage.instance.GetCoins());
		gift.CloseGiftScene();
		Assert.Equal("ArcadeLevelsStore", Host.Finish());

		// Second run in Passable mode with no coins: Escape is pressed before the gift opens and
		// again after eleven taps and 0.4 s, and the scene that loads is PassableLevelsStore.
		NewRun();
		Host.Launch(0);
		GameModeMessage.Create(GameMode.Passable);
		gift = Gift();
		Engine.Key(KeyCode.Escape);
		Engine.Frames(1);
		for (int i = 0; i < 11; i++) Tap();
		Engine.Seconds(0.4f);
		Engine.Key(KeyCode.Escape);
		Assert.Equal("PassableLevelsStore", Host.Finish());
	}

	static readonly ConcreteResultType[] regulars = { ConcreteResultType.ChickenClassic, ConcreteResultType.ChickenPale, ConcreteResultType.ChickenHuman, ConcreteResultType.ChickenZelda, ConcreteResultType.ChickenSuperman, ConcreteResultType.ChickenCop, ConcreteResultType.ChickenBlondy, ConcreteResultType.ChickenDumb, ConcreteResultType.ChickenBatman, ConcreteResultType.ChickenHypno };
	static readonly ConcreteResultType[] newcomers = { ConcreteResultType.ChickenRambo, ConcreteResultType.ChickenGreenish, ConcreteResultType.ChickenKid, ConcreteResultType.ChickenUfo, ConcreteResultType.ChickenPinky };

	/// <summary>The "GambleMachine" scene; the characters list holds every kit, as the characters store registers them.</summary>
	static List<(CommonResultType, ConcreteResultType)> Machine(int _coins, params ConcreteResultType[] _unowned)
	{
		Host.Launch(_coins);
		// Every value below CoinsFew is registered as a character kit, owned unless it is listed
		// in _unowned.
		foreach (ConcreteResultType c in System.Enum.GetValues(typeof(ConcreteResultType)))
			if (c < ConcreteResultType.CoinsFew)
				CharactersList.instance.listOfCharacters.Add(new CharacterItem(c, System.Array.IndexOf(_unowned, c) < 0, ChickenRarityType.Regular, CharactersFiles.GetFilenameByConcreteResultType(c)));
		Engine.Build(() =>
		{
			GambleMaster master = Host.Add<GambleMaster>();
			master.prefabOfPresent = Host.Prefab<GamblePresent>("Present").gameObject;
			new GameObject("Module").AddComponent<GamblingModule>();
			GamblingMachine machine = Host.Add<GamblingMachine>();
			// The machine's three animation events are routed to the master. Pull fires them by
			// SendMessage, so these listeners are how the master learns each stage.
			machine.onPresentDroped.AddListener(master.OnPresentDroped);
			machine.onPresentFlied.AddListener(master.OnPresentReachedCamera);
			machine.onGiftShowed.AddListener(master.OnGiftShowed);
			GamblingAnimation animation = Host.Add<GamblingAnimation>();
			animation.refundedCoinPrefab = Host.Prefab<RefundCoinLauncher>("Refund coin").gameObject;
		});
		Engine.Frames(1);
		List<(CommonResultType, ConcreteResultType)> results = new List<(CommonResultType, ConcreteResultType)>();
		GamblingResult shown = GamblingModule.instance.delegateGamblingResult;
		// The result delegate is wrapped: each result is added to the returned list first and then
		// passed to the previous delegate, so the list gains one entry per pull in draw order.
		GamblingModule.instance.delegateGamblingResult = (c, k) => { results.Add((c, k)); shown(c, k); };
		return results;
	}

	/// <summary>One pull played to the end: the machine's animation events, then Back to idle.</summary>
	static void Pull()
	{
		GambleMaster.instance.OnPlayButton();
		Assert.False(GamblingAnimation.instance.buttonBack.activeSelf);
		// The events are sent in the order dropped, flied, gift showed, with waits of 0.6 s and
		// 0.8 s between them. The back button stays hidden until the last one.
		GamblingMachine.instance.gameObject.SendMessage("OnPresentDroped");
		Engine.Seconds(0.6f);
		GamblingMachine.instance.gameObject.SendMessage("OnPresentFlied");
		Engine.Seconds(0.8f);
		GamblingMachine.instance.gameObject.SendMessage("OnGiftShowed");
		Assert.True(GamblingAnimation.instance.buttonBack.activeSelf);
		GambleMaster.instance.OnBackButton();
		Engine.Seconds(3);
	}

	[Fact]
	public void PullsSpendAHundredAndDrawANewCharacterThenTheSavedSequenceWithItsPrizes()
	{
		// 2000 coins pay for eleven pulls of 100, and three kits are left unowned.
		var results = Machine(2000, ConcreteResultType.ChickenPale, ConcreteResultType.ChickenKid, ConcreteResultType.ChickenUfo);
		// The first pull must give one of the unowned kits, saved as purchased and marked owned,
		// and it costs 100, leaving 2000 − 100 = 1900.
		Pull();
		Assert.Equal(CommonResultType.NewChicken, results[0].Item1);
		Assert.True(CharacterSerializableData.Load(CharactersFiles.GetFilenameByConcreteResultType(results[0].Item2))._isPurchased);
		Assert.True(CharactersList.instance.GetCharacterItemByConcreteType(results[0].Item2).isOwned);
		Assert.Equal(1900, CoinsStorage.instance.GetCoins());
		int expected = 1900;
		for (int i = 0; i < 10; i++)
		{
			int before = CoinsStorage.instance.GetCoins();
			Pull();
			var (common, concrete) = results[results.Count - 1];
			// Prize by result: CoinsFew 10, CoinsMiddle 50, CoinsMany 200, anything else 0. For
			// example, a CoinsMiddle pull from 1900 leaves 1900 − 100 + 50 = 1850.
			int prize = concrete == ConcreteResultType.CoinsFew ? 10 : concrete == ConcreteResultType.CoinsMiddle ? 50 : concrete == ConcreteResultType.CoinsMany ? 200 : 0;
			Assert.Equal(before - 100 + prize, CoinsStorage.instance.GetCoins());
			Assert.Equal(common == CommonResultType.Coins, prize > 0);
			expected += prize - 100;
			// After the prize the master may still hold coins to refund. Punches 0.35 s apart, at
			// most 60, run until that reaches zero, and the balance must then match the running
			// total.
			int refund = GambleMaster.instance.coinsToRefund;
			for (int punch = 0; punch < 60 && GambleMaster.instance.coinsToRefund > 0; punch++)
			{
				GambleMaster.instance.OnPunch();
				Engine.Seconds(0.35f);
			}
			expected += refund;
			Assert.Equal(expected, CoinsStorage.instance.GetCoins());
		}
		// The ten pulls after the first must split into five duplicates, four coin prizes and one
		// new character.
		var counts = results.GetRange(1, 10).ConvertAll(r => r.Item1);
		Assert.Equal((5, 4, 1), (counts.FindAll(c => c == CommonResultType.Duplicate).Count, counts.FindAll(c => c == CommonResultType.Coins).Count, counts.FindAll(c => c == CommonResultType.NewChicken).Count));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EachOfTheLaterCharactersShowsItsModel()
	{
		// Each newcomer gets a fresh player with 100 coins and only that kit unowned, so the
		// single pull must draw it.
		foreach (ConcreteResultType character in newcomers)
		{
			NewPlayer();
			var results = Machine(100, character);
			GambleMaster.instance.OnPlayButton();
			Assert.Equal((CommonResultType.NewChicken, character), results[0]);
			GamblePresent present = Object.FindObjectOfType<GamblePresent>();
			Assert.Equal(1, present.pivotForPresent.childCount);
			// The present holds one model named from the enum with Chicken replaced by character;
			// for example, ChickenRambo gives characterRambo(Clone).
			Assert.Equal(character.ToString().Replace("Chicken", "character") + "(Clone)", present.pivotForPresent.GetChild(0).name);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinsStoreAndBackLeavesForTheCharactersStore()
	{
		// 50 coins is below the 100 a pull costs.
		Machine(50);
		GambleMaster.instance.OnPlayButton();
		Engine.Seconds(0.3f);
		// 0.3 s after Play the coins label is hidden, and 0.4 s later the Coins Store loads with
		// the Gamble entry. No coins are spent.
		Assert.False(GambleMaster.instance.labelOfCoins.gameObject.activeSelf);
		Assert.Equal("Coins Store", Host.FinishAfter(0.4f));
		Assert.Equal(CoinsStoreEntry.Gamble, CoinsStoreMessage.instance.entry);
		Assert.Equal(50, CoinsStorage.instance.GetCoins());

		// In a fresh run, pressing Back instead leaves for the Characters store.
		NewRun();
		Machine(50);
		GambleMaster.instance.OnBackButton();
		Assert.Equal("Characters store", Host.Finish());
	}
}
