/*
 * Exercises the screens shown after a level: the full and lite debriefs for passable and endless
 * rounds, the rate-us popups, and the saved player statistics. Stats writes a statistics record
 * first, since the debriefs read launches and finished levels from it to choose notices and rating
 * prompts. PassableDebrief, EndlessDebrief and PassableLite each build a scene with the debrief
 * and its popup prefabs. They then create the messages the debrief reads at start and advance one
 * frame so it can run. The tests then wait out the debrief's timed steps and check saved data,
 * popups, coins, and the scene each button loads.
 */
using CylaLin;
using UnityEngine;
using Xunit;

public class DebriefTests : GameTest
{
	/// <summary>
	/// Level tables are read once and shared by every test: the easy and hardcore sequences, and
	/// the first endless level.
	/// </summary>
	static readonly LevelSummary[] easy = LevelsSequence.GetEasyLevelsSequence();
	static readonly LevelSummary[] hard = LevelsSequence.GetHardcoreLevelsSequence();
	static readonly LevelSummary arcade = LevelsSequence.GetEndlessLevelsSequence()[0];

	/// <summary>
	/// Each mode's unlocked and notified flags are set together, so a mode passed as unlocked
	/// counts as already announced and draws no notice.
	/// </summary>
	static void Stats(int _launches, int _finished, bool _arcade = false, bool _hardcore = false)
	{
		StatisticsSerializableData stats = new StatisticsSerializableData();
		stats.SetAmountOfLaunches(_launches);
		stats.SetLevelsFinishedCount(_finished);
		stats.IsArcadeModeUnlocked(_arcade);
		stats.IsPlayerNotifiedAboutArcadeMode(_arcade);
		stats.IsHardcoreModeUnlocked(_hardcore);
		stats.IsPlayerNotifiedAboutHardcoreMode(_hardcore);
		PlayerStatistics.Save(stats);
	}

	static DebriefPassableFullscreen PassableDebrief(PassableLevelResult _result, int _level, bool _hard = false)
	{
		LevelSummary[] levels = _hard ? hard : easy;
		DebriefPassableFullscreen debrief = null;
		// The debrief and its popup prefabs are laid out first. The coins storage and the three
		// messages are created after the scene but before the frame in which the debrief starts
		// and reads them.
		Host.Scene(() =>
		{
			debrief = Host.Add<DebriefPassableFullscreen>();
			RewardCoinsAdvancedPopup reward = Host.Prefab<RewardCoinsAdvancedPopup>();
			reward.alignComponent = Engine.Fill(GameplayScene.Child(reward, "Align").AddComponent<AlignObjectWithTextCanvas>());
			debrief.prefabOfRewardingPopup = reward.gameObject;
			debrief.prefabOfArcadeUnlockAdvert = Host.Prefab<AdvertArcadeUnlockedPopup>().gameObject;
			debrief.prefabOfHardcoreUnlockAdvert = Host.Prefab<AdvertHardcoreUnlockedPopup>().gameObject;
			debrief.prefabOfRateUsPopup = Host.Prefab<RateUsCanvasPopup>().gameObject;
		});
		CoinsStorage.Create();
		LevelSummaryMessage.GenerateLevelSummaryMessage(levels[_level]);
		// The round's result (Best, Regular or Bad) reaches the debrief through this message
		// object, not through the level summary.
		new GameObject("DebriefingMessageObject").AddComponent<PassableDebriefingMessage>().coinsResult = _result;
		PassableStoreBookmark.CreatePassableStoreBookmark(_level, _hard, levels.Length);
		Engine.Frames(1);
		return debrief;
	}

	[Fact]
	public void PassableDebriefSavesStarsPaysTheFirstThreeAndShowsTheHardcoreNoticeOnce()
	{
		Stats(1, 1);
		DebriefPassableFullscreen debrief = PassableDebrief(PassableLevelResult.Best, 1);
		// A Best result saves three stars for the level, keyed by its filename.
		Assert.Equal(3, AdventureLevelSerializableData.Load(easy[1].filename).starsAchieved);
		StatisticsSerializableData stats = PlayerStatistics.GetData();
		// One finished level saved beforehand plus this one makes two, which is enough to unlock
		// hardcore mode and mark the player notified at once.
		Assert.Equal(2, stats.GetLevelsFinishedCount());
		Assert.True(stats.IsHardcoreModeUnlocked() && stats.IsPlayerNotifiedAboutHardcoreMode());
		Engine.Seconds(6);
		// After six seconds the reward has paid 30 coins.
		Assert.Equal(30, CoinsStorage.instance.GetCoins());
		AdvertHardcoreUnlockedPopup notice = Object.FindObjectOfType<AdvertHardcoreUnlockedPopup>();
		Assert.NotNull(notice);
		// Next stays hidden while the hardcore notice is open; closing the notice brings back both
		// Next and Levels within a second.
		Assert.False(debrief.objOfNextButton.activeSelf);
		notice.OnCloseButton();
		Engine.Seconds(1);
		Assert.True(debrief.objOfNextButton.activeSelf && debrief.objOfLevelsButton.activeSelf);
		debrief.OnNext();
		Assert.Equal(easy[2].sceneName, Host.Finish());
		// Going on to level 2 also moves the store bookmark to that level.
		Assert.Equal(2, PassableStoreBookmark.instance.item);

		NewRun();
		debrief = PassableDebrief(PassableLevelResult.Regular, 1);
		// A Regular replay of the same level keeps the three stars instead of lowering them, and
		// the finished count stays at 2.
		Assert.Equal(3, AdventureLevelSerializableData.Load(easy[1].filename).starsAchieved);
		Assert.Equal(2, PlayerStatistics.GetData().GetLevelsFinishedCount());
		Engine.Seconds(6);
		Assert.Null(Object.FindObjectOfType<AdvertHardcoreUnlockedPopup>());
		Assert.Null(Object.FindObjectOfType<RewardCoinsAdvancedPopup>());
		Assert.True(debrief.objOfNextButton.activeSelf);
		// No reward popup appears on the replay, so the balance stays at the 30 coins paid the
		// first time.
		Assert.Equal(30, CoinsStorage.instance.GetCoins());

		NewRun();
		debrief = PassableDebrief(PassableLevelResult.Regular, 0, true);
		// A Regular hardcore result gives two stars, saved under the level's filename; nothing is
		// written under its scene name.
		Assert.Equal(2, AdventureLevelSerializableData.Load(hard[0].filename).starsAchieved);
		Assert.Null(AdventureLevelSerializableData.Load(hard[0].sceneName));
		Engine.Seconds(6);
		debrief.OnNext();
		Assert.Equal(hard[1].sceneName, Host.Finish());
		// Next on a hardcore level loads the following hardcore scene and replaces the level
		// summary with that level's.
		Assert.Equal(hard[1].filename, LevelSummaryMessage.instance.summary.filename);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SixthLevelShowsTheArcadeNoticeAndABestResultLaterAsksForARating()
	{
		Stats(1, 5);
		// Five saved finishes plus this level make six. Even a Bad result then brings up the
		// arcade notice and marks the player notified, without a hardcore notice.
		PassableDebrief(PassableLevelResult.Bad, 7);
		Assert.True(PlayerStatistics.GetData().IsPlayerNotifiedAboutArcadeMode());
		Engine.Seconds(2);
		AdvertArcadeUnlockedPopup notice = Object.FindObjectOfType<AdvertArcadeUnlockedPopup>();
		Assert.NotNull(notice);
		Assert.Null(Object.FindObjectOfType<AdvertHardcoreUnlockedPopup>());
		notice.OnTryButton();
		// The notice's Try button leads to the game mode scene.
		Assert.Equal("GameMode scene", Host.Finish());

		NewRun();
		Stats(5, 8, true, true);
		// With five launches and both modes already announced, a Best result leads to a rating
		// prompt after seven seconds, and the launch count 5 is recorded as the launch it was
		// shown at.
		PassableDebrief(PassableLevelResult.Best, 9);
		Engine.Seconds(7);
		Assert.NotNull(Object.FindObjectOfType<RateUsCanvasPopup>());
		Assert.Equal(5, PlayerStatistics.GetData().RateAppShownAt);
		Assert.Empty(Engine.Exceptions);
	}

	static DebriefEndlessFullscreen EndlessDebrief(int _score, int _taps)
	{
		// The saved highscore starts at "3", a string like every stored endless highscore, so
		// tests can tell whether the new score replaced it.
		EndlessLevelSerializableData.Save(new EndlessLevelSerializableData { isUnlocked = true, highscore = "3" }, arcade.filename);
		GameplayData data = new GameObject("Gameplay Data").AddComponent<GameplayData>();
		data.SetScore(_score);
		// Each call lowers the round's tap count once, so _taps is the number of taps taken.
		for (int i = 0; i < _taps; i++) data.DecreaseAmountOfTaps();
		LevelSummaryMessage.GenerateLevelSummaryMessage(arcade);
		DebriefEndlessFullscreen debrief = null;
		Host.Scene(() =>
		{
			debrief = Host.Add<DebriefEndlessFullscreen>();
			debrief.scoreAlignComponent = Engine.Fill(GameplayScene.Child(debrief, "Align").AddComponent<AlignWithTextMeshTwoPoint>());
			debrief.buttons.Add(GameplayScene.Child(debrief, "Replay").AddComponent<Animation>());
			debrief.buttons.Add(GameplayScene.Child(debrief, "Levels").AddComponent<Animation>());
			debrief.prefabOfRateUsPopup = Host.Prefab<RateUsCanvasPopup>().gameObject;
		});
		Engine.Frames(1);
		return debrief;
	}

	[Fact]
	public void EndlessDebriefSavesAndPostsTheBestAsksForARatingAndRefusesAHackedScore()
	{
		Stats(3, 0);
		DebriefEndlessFullscreen debrief = EndlessDebrief(20, 20);
		// A score of 20 reached over 20 taps beats the saved 3: it is saved, shown, and posted to
		// the level's leaderboard.
		Assert.Equal("20", EndlessLevelSerializableData.Load(arcade.filename).highscore);
		Assert.Equal("20", debrief.highscoreText.text);
		Assert.Equal(20, GooglePlayManager.Instance.Scores["leaderboard_the_long_walk"]);
		Engine.Seconds(1.3f);
		Assert.NotNull(Object.FindObjectOfType<RateUsCanvasPopup>());
		// While the rating prompt is open the debrief's buttons stay hidden; closing it shows
		// every button within half a second.
		Assert.False(debrief.buttonsManager.activeSelf);
		Object.FindObjectOfType<RateUsCanvasPopup>().OnCloseButton();
		Engine.Seconds(0.5f);
		Assert.True(debrief.buttonsManager.activeSelf && debrief.buttons.TrueForAll(b => b.gameObject.activeSelf));

		NewRun();
		debrief = EndlessDebrief(20, 5);
		// The same score of 20 with only 5 taps is rejected with a HACKED log. The saved highscore
		// stays "3", nothing reaches the leaderboard, and no rating prompt appears.
		Assert.Contains("HACKED", Engine.Output);
		Assert.Equal("3", EndlessLevelSerializableData.Load(arcade.filename).highscore);
		Assert.False(GooglePlayManager.Instance.Scores.ContainsKey("leaderboard_the_long_walk"));
		Engine.Seconds(0.5f);
		Assert.Null(Object.FindObjectOfType<RateUsCanvasPopup>());
		Assert.True(debrief.buttons.TrueForAll(b => b.gameObject.activeSelf));
		Engine.Key(KeyCode.Escape);
		Assert.Equal("ArcadeLevelsStore", Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EndlessLiteButtonsLeadOnAndOptionsAndLeadersKeepTheScene()
	{
		// Each case presses one of the lite endless debrief's buttons and names the scene it must
		// load.
		foreach (var (press, scene) in new (System.Action<DebriefEndlessLite>, string)[] {
			(d => d.OnReplay(), arcade.sceneName), (d => d.OnHeroes(), "Characters store"), (d => d.OnLevels(), "ArcadeLevelsStore") })
		{
			NewRun();
			DebriefEndlessLite lite = null;
			Host.Scene(() =>
			{
				lite = Host.Add<DebriefEndlessLite>();
				lite.optionsPrefab = Host.Prefab<SettingsRibbon>().gameObject;
			});
			LevelSummaryMessage.GenerateLevelSummaryMessage(arcade);
			Engine.Frames(1);
			lite.OnOptions();
			// Opening options hides the debrief's buttons until the settings popup is destroyed.
			Assert.False(lite.buttonsManagerObject.activeSelf);
			SettingsRibbon.instance.DestroySettingsPopup();
			Assert.True(lite.buttonsManagerObject.activeSelf);
			lite.OnLeaders();
			// Pressing Leaders twice in a row must neither throw nor stop the leaderboard from
			// opening.
			lite.OnLeaders();
			Assert.Contains("Google Play: leaderboard leaderboard_the_long_walk", Engine.Output);
			press(lite);
			// Every leading button hides the button panel before the scene changes.
			Assert.False(lite.buttonsManagerObject.activeSelf);
			Assert.Equal(scene, Host.Finish());
		}
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>The lite debrief of the second adventure level, or of the last hardcore one.</summary>
	static DebriefPassableLite PassableLite(int _coins, bool _finished, bool _noSkipping = false, bool _hard = false)
	{
		LevelSummary[] levels = _hard ? hard : easy;
		// The second easy level is used unless _hard is set, in which case it is the last hardcore
		// level.
		int level = _hard ? hard.Length - 1 : 1;
		// A finished level is saved as unlocked with one star, which makes Next free.
		if (_finished) AdventureLevelSerializableData.Save(new AdventureLevelSerializableData { isUnlocked = true, starsAchieved = 1 }, levels[level].filename);
		DebriefPassableLite lite = null;
		Host.Scene(() =>
		{
			lite = Host.Add<DebriefPassableLite>();
			lite.priceLabelAlignment = Engine.Fill(GameplayScene.Child(lite, "Price").AddComponent<AlignObjectWithTextMesh>());
			lite.nextButtonComponent = Engine.Fill(GameplayScene.Child(lite, "Next button").AddComponent<Button3DSwapObject>());
			if (_noSkipping) new GameObject("No skipping").AddComponent<DisableSkipLevel>();
		});
		CoinsStorage.Create();
		// The balance is set after Create so that the coins under test replace whatever was
		// loaded.
		CoinsStorage.instance.SetCoins(_coins);
		LevelSummaryMessage.GenerateLevelSummaryMessage(levels[level]);
		PassableStoreBookmark.CreatePassableStoreBookmark(level, _hard, levels.Length);
		Engine.Frames(1);
		return lite;
	}

	[Fact]
	public void PassableLiteNextIsFreeBoughtOrLocked()
	{
		DebriefPassableLite lite = PassableLite(0, true);
		Assert.Same(lite.activeNextSprite, lite.nextBtnSpriteRenderer.sprite);
		Assert.False(lite.priceLabelAlignment.gameObject.activeSelf);
		lite.OnNext();
		Assert.Equal(easy[2].sceneName, Host.Finish());

		NewPlayer();
		lite = PassableLite(100, false);
		// Unfinished with 100 coins, Next stays active and shows a price of 50.
		Assert.True(lite.nextButtonComponent.isActive);
		Assert.Equal("50", lite.priceLabel.text);
		lite.OnNext();
		Assert.True(lite.confirmButtonAnimation.activeSelf);
		lite.OnConfirmPurchaseLevelButton();
		// Confirming spends the price: 100 minus 50 leaves 50. The purchase also unlocks easy[2]
		// and loads it, and the 50 left is read back from disk.
		Assert.Equal(50, CoinsStorage.instance.GetCoins());
		Assert.True(AdventureLevelSerializableData.Load(easy[2].filename).isUnlocked);
		Assert.Equal(easy[2].sceneName, Host.Finish());
		CoinsStorage.instance.Load();
		Assert.Equal(50, CoinsStorage.instance.GetCoins());

		// Ten coins cannot cover the price of 50, and DisableSkipLevel locks Next even with 100
		// coins; in both cases the button is inactive with no price shown.
		foreach (var (coins, noSkipping) in new[] { (10, false), (100, true) })
		{
			NewPlayer();
			lite = PassableLite(coins, false, noSkipping);
			Assert.False(lite.nextButtonComponent.isActive);
			Assert.Same(lite.inactiveNextSprite, lite.nextBtnSpriteRenderer.sprite);
			Assert.False(lite.priceLabelAlignment.gameObject.activeSelf);
		}

		NewPlayer();
		// On the last hardcore level Next has no following level, so it logs that and returns to
		// the hardcore levels store.
		PassableLite(0, true, false, true).OnNext();
		Assert.Contains("This level is the last", Engine.Output);
		Assert.Equal("HardcoreLevelsStore", Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RateUsRemembersItsLaunchAndOpensThePageAndTheOldPopupOnlyLogs()
	{
		Stats(4, 0);
		RateUsCanvasPopup rate = null;
		Host.Scene(() =>
		{
			rate = Host.Add<RateUsCanvasPopup>();
		});
		bool closed = false;
		// The callback tells whether the popup's destroy callback ran, separately from the object
		// being gone.
		rate.onDestroy = () => closed = true;
		Engine.Frames(1);
		// At start the popup records the current launch count, 4 here, as the launch it was shown
		// at.
		Assert.Equal(4, PlayerStatistics.GetData().RateAppShownAt);
		Engine.Seconds(1.2f);
		Assert.True(rate.closeButtonObject.activeSelf && rate.rateButtonObject.activeSelf);
		rate.OnRateButton();
		Engine.Frames(1);
		Assert.True(PlayerStatistics.GetData().IsAppRated);
		Assert.Contains("Open store page: https://play.google.com/store/apps/details?id=com.examplestudio.FlippyHills", Engine.Output);
		// Rating marks the app rated, opens the store page, runs the destroy callback, and
		// destroys the popup within a frame.
		Assert.True(closed && rate == null);

		RateUsPopup old = Host.Add<RateUsPopup>();
		old.objOfStar = new[] { GameplayScene.Child(old, "Star 1"), GameplayScene.Child(old, "Star 2") };
		old.buttonInputManager = GameplayScene.Child(old, "Buttons").AddComponent<Button3DManager>();
		Engine.Seconds(1);
		Assert.True(old.objOfCancelButton.activeSelf && old.objOfStar[1].activeSelf);
		// The older popup's rate button only writes a log line.
		old.OnRatePressed();
		Assert.Contains(" on rate pressed ", Engine.Output);
		old.OnCancelPressed();
		Engine.Frames(1);
		// Cancel destroys the button manager within a frame, while the popup itself lingers until
		// it closes about 0.7 seconds later.
		Assert.True(old.buttonInputManager == null && old != null);
		Engine.Seconds(0.7f);
		Assert.True(old == null);
	}

	[Fact]
	public void StatisticsStartAsAFirstLaunchAndKeepEveryField()
	{
		// Nothing is saved before the first Save, so GetData returns null.
		Assert.Null(PlayerStatistics.GetData());
		StatisticsSerializableData stats = new StatisticsSerializableData();
		// A fresh record counts one launch, one launch at which rating was shown, and no finished
		// levels.
		Assert.Equal((1, 1, 0), (stats.GetAmountOfLaunches(), stats.RateAppShownAt, stats.GetLevelsFinishedCount()));
		stats.SetAmountOfLaunches(7);
		stats.SetLevelsFinishedCount(2);
		stats.IsTutorialWatched(true);
		stats.IsAppRated = true;
		stats.RateAppShownAt = 6;
		stats.IsArcadeModeUnlocked(true);
		stats.IsPlayerNotifiedAboutHardcoreMode(true);
		PlayerStatistics.Save(stats);
		NewRun();
		StatisticsSerializableData loaded = PlayerStatistics.GetData();
		Assert.Equal((7, 2, true, true, 6), (loaded.GetAmountOfLaunches(), loaded.GetLevelsFinishedCount(), loaded.IsTutorialWatched(), loaded.IsAppRated, loaded.RateAppShownAt));
		Assert.True(loaded.IsArcadeModeUnlocked() && loaded.IsPlayerNotifiedAboutHardcoreMode());
		// Flags set on their own stay independent: the unlocked and notified flags of each mode
		// are stored separately.
		Assert.False(loaded.IsHardcoreModeUnlocked() || loaded.IsPlayerNotifiedAboutArcadeMode());
		// Two finished levels are enough for hardcore mode but not for arcade mode.
		Assert.True(loaded.IsFinishedLevelsEnoughtForHardcoreMode() && !loaded.IsFinishedLevelsEnoughtForArcadeMode());
	}
}
