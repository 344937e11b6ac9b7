/*
 * Tests drive the characters store, the sliding carousel, the tutorial hand-off and the chicken,
 * arcade and hardcore level stores by building each scene in code, tapping its buttons and
 * checking coins, saved data and the next scene that loads. Two builders, CharactersStore and
 * LevelsStore, both go through Open, which launches with a coin balance, builds the scene and
 * steps one frame. Tests that need a second setup call NewRun before building again. Each test
 * ends by asserting that no exceptions were logged.
 */
using CylaLin;
using Gambling;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// Easy level summaries shared by every test; indexes into it match item indexes in the chicken
	/// store and in bookmarks.
	/// </summary>
	static readonly LevelSummary[] easy = LevelsSequence.GetEasyLevelsSequence();

	/// <summary>The launch's storages and managers, then a store scene built by the given action.</summary>
	static void Open(System.Action _scene, int _coins)
	{
		// The coin balance is set at launch, before the scene exists, so the store reads it when
		// its components start.
		Host.Launch(_coins);
		Engine.Build(_scene);
		// One frame lets the new components initialise before the caller inspects them.
		Engine.Frames(1);
	}

	static CharactersStoreKit[] CharactersStore(int _coins, System.Action<SlidingStore> _sliding = null)
	{
		Open(() =>
		{
			CharactersStore store = Host.Add<CharactersStore>();
			store.coinsTextAligner = Engine.Fill(GameplayScene.Child(store, "Align").AddComponent<AlignObjectWithTextMesh>());
			SlidingStore sliding = Host.Add<SlidingStore>();
			var characters = new[] { (ConcreteResultType.ChickenClassic, ChickenRarityType.Regular), (ConcreteResultType.ChickenPale, ChickenRarityType.Rare), (ConcreteResultType.ChickenBatman, ChickenRarityType.Epic) };
			sliding.items = new SlidingStoreItem[characters.Length];
			for (int i = 0; i < characters.Length; i++)
			{
				// Each kit prefab is named after its concrete result type, and each gets its own
				// avatar prefab, which later identifies the chosen character.
				CharactersStoreKit kit = Host.Prefab<CharactersStoreKit>(characters[i].Item1.ToString());
				(kit.gamblingConcreteResult, kit.rarity) = characters[i];
				kit.coinsPriceAlignment = Engine.Fill(GameplayScene.Child(kit, "Align").AddComponent<AlignObjectWithTextMesh>());
				kit.avatarPrefab = Host.Prefab<StandartCharacterAvatar>("Avatar " + i);
				sliding.items[i] = new SlidingStoreItem { prefab = kit.gameObject };
			}
			// The optional callback runs inside the scene build, so carousel settings changed
			// there are in place before the first frame lays out the items.
			if (_sliding != null) _sliding(sliding);
		}, _coins);
		return Host.Children<CharactersStoreKit>(SlidingStore.instance);
	}

	[Fact]
	public void CharactersAreBoughtWithCoinsPlayedOrLeadToTheCoinsStore()
	{
		// Classic is saved as purchased before the store opens, so the store loads it as owned and
		// shows its accept animation.
		CharacterSerializableData.Save(new CharacterSerializableData { _isPurchased = true }, "chr_classic");
		CharactersStoreKit[] kits = CharactersStore(600);
		Assert.Equal(new[] { "300", "500", "700" }, System.Array.ConvertAll(kits, k => k.coinsPriceLabel.text));
		Assert.Equal(3, CharactersList.instance.listOfCharacters.Count);
		Assert.True(CharactersList.instance.GetCharacterItemByConcreteType(ConcreteResultType.ChickenClassic).isOwned);
		Assert.True(kits[0].AcceptButtonAnimation.activeSelf);
		SlidingStore.instance.SwipeLeft();
		Assert.True(kits[1].purchaseForCoinsButton.activeSelf && !kits[0].AcceptButtonAnimation.activeSelf);
		// Pale costs 500 of the 600 coins, leaving 100, which both the storage and the coins label
		// show.
		kits[1].OnPurchaseForCoinsButton();
		Assert.Equal(100, CoinsStorage.instance.GetCoins());
		Assert.True(CharacterSerializableData.Load("chr_pale")._isPurchased);
		Assert.True(CharactersList.instance.GetCharacterItemByConcreteType(ConcreteResultType.ChickenPale).isOwned);
		Assert.Equal("100", global::CharactersStore.instance.coinsUI.text);
		Assert.True(kits[1].AcceptButtonAnimation.activeSelf);
		// Marking the tutorial watched and setting a level summary lets Play go straight to that
		// level instead of the tutorial screen.
		StatisticsSerializableData watched = new StatisticsSerializableData();
		watched.IsTutorialWatched(true);
		PlayerStatistics.Save(watched);
		LevelSummaryMessage.GenerateLevelSummaryMessage(easy[3]);
		// Playing with kit 0 and then kit 1 checks that the last choice wins: the avatar message
		// holds kit 1's avatar and index 1.
		SlidingStore.instance.SwipeRight();
		kits[0].OnPlayButton();
		SlidingStore.instance.SwipeLeft();
		kits[1].OnPlayButton();
		Assert.Same(kits[1].avatarPrefab, AvatarMessage.instance.avatarPrefab);
		Assert.Equal(1, AvatarMessage.instance.index);
		Assert.Equal(easy[3].sceneName, Host.Finish());

		NewRun();
		kits = CharactersStore(100);
		SlidingStore.instance.SwipeLeft();
		SlidingStore.instance.SwipeLeft();
		// Batman costs 700 but only 100 coins are held, so the purchase fails and nothing is saved
		// for it.
		kits[2].OnPurchaseForCoinsButton();
		// After 0.3 s the coins panel is hidden, and the Coins Store loads 0.5 s later, tagged as
		// entered from the characters store.
		Engine.Seconds(0.3f);
		Assert.False(global::CharactersStore.instance.coinsParentObject.activeSelf);
		Assert.Equal("Coins Store", Host.FinishAfter(0.5f));
		Assert.Equal(CoinsStoreEntry.CharactersStore, CoinsStoreMessage.instance.entry);
		Assert.Null(CharacterSerializableData.Load("chr_batman"));

		// Each exit runs in a fresh store. Gamble opens the gamble machine. Home goes to the
		// arcade levels store in endless mode and to the game mode scene otherwise.
		foreach (var (leave, scene) in new (System.Action, string)[] {
			(() => global::CharactersStore.instance.OnGambleButton(), "GambleMachine"),
			(() => { GameModeMessage.Create(GameMode.Endless); global::CharactersStore.instance.OnHomeButton(); }, "ArcadeLevelsStore"),
			(() => global::CharactersStore.instance.OnHomeButton(), "GameMode scene") })
		{
			NewRun();
			CharactersStore(0);
			leave();
			Assert.Equal(scene, Host.Finish());
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SlidingStoreSpacesItemsFromItsPlaceAndTurnsTheCameraBackWhenShownAgain()
	{
		// The carousel is placed at x = 5 with items 10 apart. A sliding speed of 10 and a small
		// snap distance let one second of movement settle on the target.
		CharactersStoreKit[] kits = CharactersStore(0, _s =>
		{
			_s.transform.position = new Vector3(5, 0, 0);
			_s.ItemsDistance = 10;
			_s.ItemsSlidingSpeed = 10;
			_s.movingSnapDistance = 0.01f;
		});
		// Positions are compared with 3 decimal places, so float layout error does not fail the
		// spacing check.
		Assert.Equal(10, kits[1].transform.position.x - kits[0].transform.position.x, 3);
		Assert.Equal(10, kits[2].transform.position.x - kits[1].transform.position.x, 3);
		SlidingStore.instance.SwipeLeft();
		Engine.Seconds(1);
		Assert.Equal(kits[1].transform.position, SlidingStore.instance.cameraPivot.position);
		// Disabling and re-enabling the store returns the camera pivot to the first kit, even
		// though the carousel was left on the second.
		SlidingStore.instance.gameObject.SetActive(false);
		SlidingStore.instance.gameObject.SetActive(true);
		Engine.Seconds(1);
		Assert.Equal(kits[0].transform.position, SlidingStore.instance.cameraPivot.position);
	}

	[Fact]
	public void NewPlayersPlayShowsTheTutorialScreenWhichMarksItWatchedAndStartsTheLevel()
	{
		TutorialManager tutorial = null;
		// The tutorial scene is registered with a camera and transitions so the load from Play can
		// complete and expose its manager.
		Engine.RegisterScene("Tutorial Screen", () =>
		{
			Host.Camera();
			Host.Transitions();
			tutorial = Host.Add<TutorialManager>();
		});
		CharactersStoreKit[] kits = CharactersStore(0);
		// Fresh statistics mean the tutorial has not been watched, so Play opens the tutorial
		// screen first.
		PlayerStatistics.Save(new StatisticsSerializableData());
		LevelSummaryMessage.GenerateLevelSummaryMessage(easy[0]);
		kits[0].OnPlayButton();
		Assert.Equal("Tutorial Screen", Host.Finish());
		// The tutorial is marked watched as soon as its screen opens, before the player closes it.
		Assert.True(PlayerStatistics.GetData().IsTutorialWatched());
		Assert.False(tutorial.closeButton.activeSelf);
		// The close button stays hidden for about the first second; after 1.1 s it is shown, and a
		// touch then loads the chosen level.
		Engine.Seconds(1.1f);
		Assert.True(tutorial.closeButton.activeSelf);
		tutorial.OnTouch();
		Assert.Equal(easy[0].sceneName, Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Builds a levels store of the given type on a 4 × 2 grid per page. Arcade uses arcade items
	/// and post-processing. Chicken and hardcore share passable items, and hardcore sets the
	/// hard-level flag.
	/// </summary>
	static LevelsStoreManager LevelsStore(LevelsType _type, int _coins)
	{
		LevelsStoreManager manager = null;
		Open(() =>
		{
			manager = Host.Add<LevelsStoreManager>();
			manager.typeOfLevels = _type;
			manager.screenInputManager = GameplayScene.Child(manager, "Swipes").AddComponent<ScreenInputManager>();
			manager.buttonsManager = GameplayScene.Child(manager, "Buttons").AddComponent<Button3DManager>();
			manager.coinsLabelAlignComponent = Engine.Fill(GameplayScene.Child(manager, "Align").AddComponent<AlignObjectWithTextMesh>());
			Host.Add<PageViewer>();
			LevelsStoreInstantiator instantiator = new GameObject("Instantiator").AddComponent<LevelsStoreInstantiator>();
			instantiator.typeOfLevels = _type;
			instantiator.columns = 4;
			instantiator.rows = 2;
			instantiator.pageSpace = 20;
			AbstractLevelsStoreItem item;
			if (_type == LevelsType.Arcade)
			{
				ArcadeLevelsStorePostProcess post = new GameObject("Postprocess").AddComponent<ArcadeLevelsStorePostProcess>();
				instantiator.postprocessEvent.AddListener(post.PostprocessItems);
				ArcadeLevelsStoreItem arcade = Host.Prefab<ArcadeLevelsStoreItem>();
				arcade.labelPriceAlignmentComponent = Engine.Fill(GameplayScene.Child(arcade, "Align").AddComponent<AlignObjectWithTextMesh>());
				arcade.highscoreAlignment = Engine.Fill(GameplayScene.Child(arcade, "Score align").AddComponent<AlignWithTextMeshTwoPoint>());
				item = arcade;
			}
			else
			{
				PassableLevelStorePostprocess post = new GameObject("Postprocess").AddComponent<PassableLevelStorePostprocess>();
				instantiator.postprocessEvent.AddListener(post.PostprocessItems);
				PassableLevelsStoreItem passable = Host.Prefab<PassableLevelsStoreItem>();
				passable.isHardLevelItem = _type == LevelsType.Hardcore;
				passable.labelPriceAlignmentComponent = Engine.Fill(GameplayScene.Child(passable, "Align").AddComponent<AlignObjectWithTextMesh>());
				passable.stars = new[] { GameplayScene.Child(passable, "Star").AddComponent<SpriteRenderer>() };
				item = passable;
			}
			// The item prefab is assigned last, after its alignment and star children are
			// attached, so every instantiated copy carries them.
			instantiator.prefabOfItem = item.gameObject;
		}, _coins);
		return manager;
	}
	/// <summary>
	/// Reads a passable item by its index in the post-processed list, in level order.
	/// </summary>
	static PassableLevelsStoreItem Passable(int _i) { return PassableLevelStorePostprocess.instance.passableItems[_i]; }

	[Fact]
	public void PassableStoreUnlocksSellsAndSelectsLevelsAndTheBookmarkStopsAtTheLastOne()
	{
		// Only the first easy level is saved as unlocked (2 stars). The asserts show item 1
		// unlocked and selected, item 2 for sale and item 3 not yet offered.
		AdventureLevelSerializableData.Save(new AdventureLevelSerializableData { isUnlocked = true, starsAchieved = 2 }, easy[0].filename);
		LevelsStore(LevelsType.Chicken, 60);
		Assert.Equal(11, PageViewer.instance.pages.Count);
		Assert.Equal(easy.Length, LevelItemsObserver.instance.items.Count);
		Assert.Equal("1 / 11", PageViewer.instance.labelPages.text);
		Assert.True(Passable(1).isUnlocked && Passable(1).isSelected);
		Assert.True(Passable(2).isAvailable && !Passable(2).isUnlocked);
		Assert.False(Passable(3).isAvailable);
		Passable(2).SelectWithTap();
		// Item 2 costs 50, taking 60 coins to 10, and unlocking it makes item 3 available.
		Passable(2).OnPurchaseButton();
		Assert.True(Passable(2).isUnlocked && AdventureLevelSerializableData.Load(easy[2].filename).isUnlocked);
		Assert.Equal(10, CoinsStorage.instance.GetCoins());
		Assert.Equal("10", LevelsStoreManager.instance.coinsLabel.text);
		Assert.True(Passable(3).isAvailable);
		// Item 3 cannot be bought with the 10 coins left, so it stays locked and the Coins Store
		// opens after 0.6 s.
		Passable(3).OnPurchaseButton();
		Assert.False(Passable(3).isUnlocked);
		Assert.Equal("Coins Store", Host.FinishAfter(0.6f));
		Assert.Equal(CoinsStoreEntry.PassableLevelsStore, CoinsStoreMessage.instance.entry);

		NewRun();
		// A saved unlock of easy[9] shows item 5 unlocked with its new icon, while the selection
		// remains on item 1.
		AdventureLevelSerializableData.Save(new AdventureLevelSerializableData { isUnlocked = true }, easy[9].filename);
		LevelsStore(LevelsType.Chicken, 0);
		Assert.True(Passable(5).isUnlocked && Passable(5).newIcnObject.activeSelf);
		Assert.True(Passable(1).isSelected);
		PageViewer.instance.GoRight();
		Assert.Equal("2 / 11", PageViewer.instance.labelPages.text);
		Passable(4).OnPlayButton();
		Assert.Equal(easy[4].filename, LevelSummaryMessage.instance.summary.filename);
		// Playing item 4 stores its summary and a bookmark of item 4, normal mode, and the
		// sequence length, then goes to the characters store.
		Assert.Equal((4, false, easy.Length), (PassableStoreBookmark.instance.item, PassableStoreBookmark.instance.isHardMode, PassableStoreBookmark.instance.length));
		Assert.Equal("Characters store", Host.Finish());

		PassableStoreBookmark.CreatePassableStoreBookmark(easy.Length - 1, false, easy.Length);
		// Going past the last item keeps the bookmark on the last index.
		PassableStoreBookmark.instance.GoNextItem();
		Assert.Equal(easy.Length - 1, PassableStoreBookmark.instance.item);
		NewRun();
		PassableStoreBookmark.CreatePassableStoreBookmark(easy.Length - 1, false, easy.Length);
		PassableStoreBookmark.instance.GoNextItem();
		// A bookmark on the last level opens the store on page index 10, the last of 11 pages.
		LevelsStore(LevelsType.Chicken, 0);
		Assert.Equal(10, PageViewer.instance.currentIndex);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ArcadeStoreShowsHighScoresOffersTheNextLevelAndSignsIn()
	{
		LevelSummary[] endless = LevelsSequence.GetEndlessLevelsSequence();
		// Two endless levels are unlocked. A high score of "0" is shown as "-", and item 2 is the
		// next one offered.
		EndlessLevelSerializableData.Save(new EndlessLevelSerializableData { isUnlocked = true, highscore = "25" }, endless[0].filename);
		EndlessLevelSerializableData.Save(new EndlessLevelSerializableData { isUnlocked = true, highscore = "0" }, endless[1].filename);
		LevelsStore(LevelsType.Arcade, 100);
		ArcadeLevelsStoreItem[] items = ArcadeLevelsStorePostProcess.instance.arcadeItems.ToArray();
		Assert.Equal(8, items.Length);
		Assert.Equal(("25", "-"), (items[0].labelScore.text, items[1].labelScore.text));
		Assert.True(items[2].isAvailable && !items[3].isAvailable);
		// Opening the arcade store leaves the Google Play connection in the connected state.
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
		items[2].OnPurchaseButton();
		// Item 2 costs 60, taking 100 coins to 40.
		Assert.Equal(40, CoinsStorage.instance.GetCoins());
		Assert.True(EndlessLevelSerializableData.Load(endless[2].filename).isUnlocked);
		Assert.True(items[3].isAvailable);
		items[2].OnPlayButton();
		Assert.Equal(2, ArcadeStoreBookmark.instance.item);
		Assert.Equal("Characters store", Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HardcoreStoreOpensOnItsEightLevelsWithTheFirstForSaleAndItsItemsReturnThere()
	{
		LevelsStore(LevelsType.Hardcore, 200);
		Assert.Equal(8, LevelItemsObserver.instance.items.Count);
		// Hardcore items use the hlvl scenes, and their save files carry a "hardcore_" prefix.
		Assert.Equal(("hlvl_smashy_wall", "hardcore_hlvl_smashy_wall"), (Passable(0).summary.sceneName, Passable(0).summary.filename));
		Assert.Equal("hlvl_momentum", Passable(7).summary.sceneName);
		Assert.True(Passable(0).isAvailable && !Passable(0).isUnlocked && Passable(0).isSelected);
		Passable(0).OnPurchaseButton();
		Assert.True(Passable(0).isUnlocked);
		// The first hardcore level costs 180, taking 200 coins to 20.
		Assert.Equal(20, CoinsStorage.instance.GetCoins());
		Passable(0).OnPlayButton();
		Assert.True(PassableStoreBookmark.instance.isHardMode);
		Assert.Equal("Characters store", Host.Finish());
		// Without NewRun, the hard-mode bookmark from the play is still present, and Home from the
		// characters store in passable mode returns to the hardcore store.
		GameModeMessage.Create(GameMode.Passable);
		CharactersStore(0);
		global::CharactersStore.instance.OnHomeButton();
		Assert.Equal("HardcoreLevelsStore", Host.Finish());

		NewRun();
		LevelsStore(LevelsType.Chicken, 0);
		// In a fresh chicken store exactly one item is unlocked, so the hardcore purchase did not
		// unlock a chicken level.
		Assert.Single(PassableLevelStorePostprocess.instance.passableItems, i => i.isUnlocked);
		Assert.Empty(Engine.Exceptions);
	}
}
