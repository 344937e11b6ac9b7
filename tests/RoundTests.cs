/*
 * Each test builds a round with GameplayScene, drives it with taps, landings and collider
 * messages, and moves time forward with Engine.Frames or Engine.Seconds. It then checks the
 * singletons the game code updates, such as GameplayData, CoinsStorage, the score and coin labels
 * and the debrief instances. NewRun starts a fresh round inside one test, but saved files outlive
 * it, so some loops delete a data file first. Most tests end by checking Engine.Exceptions, so any
 * error raised during the simulated frames fails them.
 */
using CylaLin;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void EndlessRoundScoresJumpsAndCoinsAndANewBestOpensTheFullscreenDebrief()
	{
		// Build only sets the round up. The one frame lets its components start, and the first
		// right tap launches the hero: the launcher object is gone and the body is no longer
		// kinematic.
		GameplayScene s = GameplayScene.Build(GameMode.Endless);
		Engine.Frames(1);
		Assert.Equal(GameMode.Endless, Handles.instance.gamemode);
		Assert.NotNull(ScoresUI.instance);
		GameplayScene.TapRight();
		Assert.True(s.launcher == null);
		Assert.False(s.hero.rigidBodyComponent.isKinematic);
		// Each launch scores one point. The first tap gives 1; after Land puts the hero down, a
		// second tap gives 2, which the score label shows as text.
		Assert.Equal(1, GameplayData.instance.GetScore());
		s.Land();
		GameplayScene.TapRight();
		Assert.Equal(2, GameplayData.instance.GetScore());
		Assert.Equal("2", ScoresUI.instance.textComponent.text);
		// Entering the coin's collider adds one coin to storage, and the gameplay counter shows
		// the same number.
		s.Enter(s.coin.coinCollider);
		Assert.Equal(1, CoinsStorage.instance.GetCoins());
		Assert.Equal("1", CoinsUIGameplay.instance.coinsText.text);
		// Touching the spikes ends the round and writes the coin file at once. This round is
		// expected to count as a new best, so after 3.5 seconds the fullscreen endless debrief is
		// the scene that loads.
		s.Contact(s.spikes);
		Assert.False(GameplayData.instance.isHeroAlive);
		Assert.True(System.IO.File.Exists(DataFile("coinsdata")));
		Assert.Equal("Debrief_Endless_Fullscreen", Host.FinishAfter(3.5f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PatternLoopMovesTheRearPatternAheadAndARoundBelowTheBestEndsInTheLiteDebrief()
	{
		// A best of 10 keeps this round below it, which is what later selects the lite debrief
		// instead of the fullscreen one.
		GameplayScene s = GameplayScene.Launched(GameMode.Endless, _highscore: 10);
		// loop.next is the pattern behind the current one. Collecting its coin first shows that
		// recycling the pattern reactivates its objects.
		EndlessPattern rear = s.loop.next;
		CollectableCoin coin = (CollectableCoin)rear.reinitObjects[0];
		s.Enter(coin.coinCollider);
		Assert.False(coin.gameObject.activeSelf);
		// Placing the hero one unit past xTrigger makes the loop act on the next frame. Its index
		// goes to 1, the rear pattern becomes current and moves ahead to x = 40 (checked to three
		// decimals), and the coin is active again.
		s.hero.transform.position = new Vector3(s.loop.xTrigger + 1, 0, 0);
		Engine.Frames(1);
		Assert.Equal(1, s.loop.index);
		Assert.Same(rear, s.loop.current);
		Assert.Equal(40, rear.transform.position.x, 3);
		Assert.True(coin.gameObject.activeSelf);
		s.Contact(s.spikes);
		// After 2.5 seconds the lite debrief is up as an overlay in the same scene: all its
		// buttons are shown and no level name has been loaded.
		Engine.Seconds(2.5f);
		Assert.NotNull(DebriefEndlessLite.instance);
		Assert.True(DebriefEndlessLite.instance.buttons.TrueForAll(b => b.activeSelf));
		Assert.Equal("", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PassableFinishGradesTheCoinsLeftAndADeathShowsTheLiteDebrief()
	{
		// Each case collects that many extra coins made by GameplayScene.Coin and expects the
		// matching grade: 2 gives Best, 1 Regular, 0 Bad.
		foreach (var (collected, grade) in new[] { (2, PassableLevelResult.Best), (1, PassableLevelResult.Regular), (0, PassableLevelResult.Bad) })
		{
			// Saved data survives NewRun, so the coin file is deleted each time. This makes the
			// count start from zero and makes the reload at the end equal to collected.
			NewRun();
			System.IO.File.Delete(DataFile("coinsdata"));
			GameplayScene s = GameplayScene.Launched(GameMode.Passable, 2);
			for (int i = 0; i < collected; i++) s.Enter(GameplayScene.Coin("Coin " + i, null).coinCollider);
			// The finish reacts to OnTriggerEnter with s.ground as the collider. It ends the
			// round, emits 40 confetti particles and, after 3 seconds, loads the fullscreen
			// passable debrief with time back at normal speed.
			s.finish.gameObject.SendMessage("OnTriggerEnter", s.ground);
			Assert.False(GameplayData.instance.isHeroAlive);
			Assert.Equal(40, s.finish.confettiParticles.emitted);
			Assert.Equal("Debrief_Passable_Fullscreen", Host.FinishAfter(3));
			Assert.Equal(grade, PassableDebriefingMessage.instance.coinsResult);
			Assert.Equal(1f, Time.timeScale);
			CoinsStorage.instance.Load();
			Assert.Equal(collected, CoinsStorage.instance.GetCoins());
		}
		// A death before the finish gives the lite passable debrief instead, with its panel
		// animation shown.
		NewRun();
		GameplayScene round = GameplayScene.Build(GameMode.Passable);
		Engine.Frames(1);
		GameplayScene.TapRight();
		round.Contact(round.spikes);
		Engine.Seconds(2.5f);
		Assert.NotNull(DebriefPassableLite.instance);
		Assert.True(DebriefPassableLite.instance.panelAnimation.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TrampolineBouncesAndScoresAndASawKillsWithBlood()
	{
		GameplayScene s = GameplayScene.Launched(GameMode.Endless, _highscore: 50);
		// Engine.Fill is applied before use so the members read later, such as animation, are set.
		Trampoline trampoline = Engine.Fill(new GameObject("Trampoline") { layer = 18 }.AddComponent<Trampoline>());
		trampoline.verticalAcceleration = 1500;
		// The hero arrives falling at -12. After the bounce the test expects an upward velocity of
		// 30 and one extra point, which takes the score to 2.
		s.hero.rigidBodyComponent.velocity = new Vector3(6, -12, 0);
		s.Contact(trampoline.gameObject.AddComponent<BoxCollider>());
		Assert.Contains("trampoline_animation", trampoline.animation.played);
		Assert.Equal(30, s.hero.rigidBodyComponent.velocity.y, 3);
		Assert.Equal(2, GameplayData.instance.GetScore());
		// A saw contact kills at once: 20 blood particles, the saw death clip on the saw audio
		// source, and the hero marked dead.
		Saw saw = Engine.Fill(new GameObject("Saw") { layer = 17 }.AddComponent<Saw>());
		s.Contact(saw.gameObject.AddComponent<BoxCollider>());
		Assert.Equal(20, Particles.instance.saw_blood_particles.emitted);
		Assert.Same(AudioController.instance.sawDeath, AudioController.instance.gameplaySawSource.clip);
		Assert.False(GameplayData.instance.isHeroAlive);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BombsPitsAndPlatformsActOnTheHero()
	{
		GameplayScene s = GameplayScene.Launched(GameMode.Endless, _highscore: 50);
		// The crate starts kinematic and is in the blast's list. Entering the blast hands it to
		// physics, and the blast destroys itself within one frame.
		Rigidbody crate = new GameObject("Crate").AddComponent<Rigidbody>();
		crate.isKinematic = true;
		PhysicsBomb blast = new GameObject("Blast") { layer = 15 }.AddComponent<PhysicsBomb>();
		blast.rigidbodies.Add(crate);
		s.Enter(blast.gameObject.AddComponent<BoxCollider>());
		Engine.Frames(1);
		Assert.False(crate.isKinematic);
		Assert.True(blast == null);
		// A new platform with default settings moves about 4 units along x in one second.
		PlatformMovement platform = new GameObject("Platform").AddComponent<PlatformMovement>();
		Engine.Seconds(1);
		Assert.Equal(4, platform.transform.position.x, 1);

		// The first touch lights the fuse. Calling Reinitialize halfway through with
		// sleepForReinit set is expected to cancel it, so a second later the hero is alive and the
		// bomb graphics show again.
		KillingBomb bomb = Engine.Fill(new GameObject("Bomb").AddComponent<KillingBomb>());
		bomb.damageRange = 3;
		bomb.detonationTimer = 1;
		bomb.sleepForReinit = true;
		Collision touch = new Collision(s.hero.gameObject.AddComponent<BoxCollider>());
		bomb.gameObject.SendMessage("OnCollisionEnter", touch);
		Engine.Seconds(0.5f);
		bomb.Reinitialize();
		Engine.Seconds(1);
		Assert.True(GameplayData.instance.isHeroAlive && bomb.bombGraphics.activeSelf);
		// With sleepForReinit off, the next touch shows the lighter. The hero is still alive at
		// 0.5 seconds and dead by 1.5, with 15 blood particles emitted.
		bomb.sleepForReinit = false;
		bomb.gameObject.SendMessage("OnCollisionEnter", touch);
		Assert.True(bomb.objectOfLighter.activeSelf);
		Engine.Seconds(0.5f);
		Assert.True(GameplayData.instance.isHeroAlive);
		Engine.Seconds(1);
		Assert.False(GameplayData.instance.isHeroAlive);
		Assert.Equal(15, Particles.instance.bomb_blood_particles.emitted);
		// bomb == null uses Unity's destroyed-object comparison. The C# reference itself still
		// exists, so its decal field can be read, and the decal left in the scene stays active.
		Assert.True(bomb == null);
		Assert.True(bomb.spriteOfDecal != null && bomb.spriteOfDecal.activeSelf);

		NewRun();
		s = GameplayScene.Build(GameMode.Endless, _highscore: 50);
		Engine.Frames(1);
		PitTrigger pit = new GameObject("Pit").AddComponent<PitTrigger>();
		// The pit gets the same trigger twice, yet it kills once and logs TRIGGERED only once.
		pit.gameObject.SendMessage("OnTriggerEnter", s.ground);
		pit.gameObject.SendMessage("OnTriggerEnter", s.ground);
		Assert.False(GameplayData.instance.isHeroAlive);
		Assert.Single(Engine.Output.FindAll(l => l == "TRIGGERED"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EggAbilityDropsAnEggThatCracksAndTimeWarpFollowsItsZonesAndListeners()
	{
		GameplayScene s = GameplayScene.Build(GameMode.Endless, _highscore: 50);
		// The egg prefab is set on the ability before the first frame so the ability has it when
		// it spawns an egg.
		FallingEgg egg = Host.Prefab<FallingEgg>("Egg");
		s.hero.defaultAvatar.gameObject.AddComponent<Abilities_Egg>().eggPrefab = egg.gameObject;
		Engine.Frames(1);
		GameplayScene.TapRight();
		FallingEgg dropped = Object.FindObjectOfType<FallingEgg>();
		// The egg shows only after some jumps. The loop lands and jumps up to 12 times and stops
		// as soon as the renderer turns on.
		for (int jump = 0; jump < 12 && !dropped.eggRenderer.enabled; jump++)
		{
			s.Land();
			GameplayScene.TapRight();
		}
		Assert.True(dropped.eggRenderer.enabled);
		Assert.False(dropped.rb.isKinematic);
		// Once shown, the egg falls freely, and 0.3 seconds later time has slowed to 0.2.
		Engine.Seconds(0.3f);
		Assert.Equal(0.2f, Time.timeScale);
		// A ground contact with an upward normal cracks the egg: the renderer turns off and the
		// crash clip is set on the egg source.
		dropped.gameObject.SendMessage("OnCollisionEnter", new Collision(s.ground, new ContactPoint(Vector3.zero, Vector3.up)));
		Assert.False(dropped.eggRenderer.enabled);
		Assert.Same(AudioController.instance.eggCrashClip, AudioController.instance.eggSource.clip);

		// Holding the mouse while the dramatic death input listener is created brings time back to
		// 1 within one frame.
		Engine.HoldMouse(new Vector3(100, 100, 0));
		Procedures.instance.CreateDramaticDeathInputListener();
		Engine.Frames(1);
		Assert.Equal(1f, Time.timeScale);

		NewRun();
		s = GameplayScene.Build(GameMode.Endless, _highscore: 50);
		// With a TimeWarpDisabledZone in the scene, a launch and a coin pickup leave time at 1
		// after half a second, and the coin still counts.
		new GameObject("No slow motion").AddComponent<TimeWarpDisabledZone>();
		Engine.Frames(1);
		GameplayScene.TapRight();
		s.Enter(s.coin.coinCollider);
		Engine.Seconds(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, CoinsStorage.instance.GetCoins());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DistanceTriggerFiresOncePerCrossingAndCorpsesKeepTwelveParts()
	{
		GameplayScene s = GameplayScene.Build(GameMode.Endless);
		TriggerPlayerDistance zone = new GameObject("Zone").AddComponent<TriggerPlayerDistance>();
		// At x 29 the hero is 1 unit from the zone centre, inside radius 2; at x 40 it is 10 units
		// away. Three frames at each place must fire each event once, not once per frame.
		zone.transform.position = new Vector3(30, 0, 0);
		zone.radius = 2;
		int enters = 0, exits = 0;
		zone.onEnter.AddListener(() => enters++);
		zone.onExit.AddListener(() => exits++);
		Engine.Frames(1);
		s.hero.transform.position = new Vector3(29, 0, 0);
		Engine.Frames(3);
		s.hero.transform.position = new Vector3(40, 0, 0);
		Engine.Frames(3);
		Assert.Equal((1, 1), (enters, exits));

		// Thirteen parts go to one Corpses. When another Corpses appears, the first part is
		// destroyed on the next frame, 12 remain in bodyParts, and tempParts is emptied.
		Corpses corpses = new GameObject("Corpses").AddComponent<Corpses>();
		Rigidbody first = null;
		for (int i = 0; i < 13; i++)
		{
			Rigidbody part = new GameObject("Part " + i).AddComponent<Rigidbody>();
			part.gameObject.AddComponent<MeshRenderer>();
			first = first ?? part;
			corpses.AddPardToProcessing(part);
		}
		new GameObject("Corpses of the next round").AddComponent<Corpses>();
		Engine.Frames(1);
		Assert.True(first == null);
		Assert.Equal(12, System.Array.FindAll(corpses.bodyParts, p => p != null).Length);
		Assert.Empty(corpses.tempParts);
	}

	[Fact]
	public void PauseStopsTimeAndTheNavigationButtonsLeadOnOrResume()
	{
		GameplayScene s = GameplayScene.Build(GameMode.Passable);
		Engine.Frames(1);
		// Escape opens the navigation popup and stops time; the input object is hidden one frame
		// later.
		Engine.Key(KeyCode.Escape);
		Engine.Frames(1);
		NavigationPopup navigation = NavigationPopup.instance;
		Assert.NotNull(navigation);
		Assert.Equal(0f, Time.timeScale);
		Engine.Frames(1);
		Assert.False(MobileUserInput.instance.gameObject.activeSelf);
		// Opening settings and then pressing Chickens while the settings popup is up is expected
		// to keep time stopped.
		navigation.Settings();
		Engine.Frames(1);
		navigation.Chickens();
		Assert.Equal(0f, Time.timeScale);
		SettingsRibbon.instance.DestroySettingsPopup();
		// Closing only fires the close trigger. Time, the popup instance, input and the pause
		// button come back when OnPopdown arrives, which the test sends by hand.
		navigation.CloseNavigation();
		Assert.Contains("close", navigation.animatorComponent.triggers);
		navigation.gameObject.SendMessage("OnPopdown");
		Engine.Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(NavigationPopup.instance);
		Assert.True(MobileUserInput.instance.gameObject.activeSelf);
		Assert.True(PauseButton.instance.buttonComponent.isActive);

		PauseButton.instance.Pause();
		Engine.Frames(1);
		// From the pause menu, Chickens leads to the characters store.
		NavigationPopup.instance.Chickens();
		Assert.Equal("Characters store", Host.Finish());

		// Levels goes to the game mode scene unless a passable store bookmark exists, in which
		// case it opens the passable levels store. MainMenu in an endless round also opens the
		// game mode scene.
		foreach (var (bookmark, scene) in new[] { (false, "GameMode scene"), (true, "PassableLevelsStore") })
		{
			NewRun();
			GameplayScene.Build(GameMode.Passable);
			if (bookmark) PassableStoreBookmark.CreatePassableStoreBookmark(1, false, 88);
			Engine.Frames(1);
			PauseButton.instance.Pause();
			Engine.Frames(1);
			NavigationPopup.instance.Levels();
			Assert.Equal(scene, Host.Finish());
		}
		NewRun();
		GameplayScene.Build(GameMode.Endless);
		Engine.Frames(1);
		PauseButton.instance.Pause();
		Engine.Frames(1);
		NavigationPopup.instance.MainMenu();
		Assert.Equal("GameMode scene", Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TapAdviceBlinksUntilTheFirstJumpAndTheCalmHintSlowsTimeUntilTheSpinIsSlowed()
	{
		// TutorialCalmMessage exists before Build so the passable round finds it.
		// CalmYourFlipTutorial is driven by a distance zone at x 30 and by left and right taps.
		new GameObject("Tutor Message").AddComponent<TutorialCalmMessage>();
		GameplayScene s = GameplayScene.Build(GameMode.Passable);
		CalmYourFlipTutorial calm = Host.Add<CalmYourFlipTutorial>();
		TriggerPlayerDistance zone = new GameObject("Calm zone").AddComponent<TriggerPlayerDistance>();
		zone.transform.position = new Vector3(30, 0, 0);
		zone.radius = 2;
		zone.onEnter.AddListener(calm.OnEnter);
		OnPlayerTap taps = new GameObject("Taps").AddComponent<OnPlayerTap>();
		taps.onLeftTap.AddListener(calm.OnPlayerSlowdown);
		taps.onRightTap.AddListener(calm.OnPlayerJump);
		Engine.Frames(1);
		// TapAdvice blinks: the small icon shows first, the big one after 0.35 seconds, and the
		// first jump removes the advice.
		TapAdvice advice = Object.FindObjectOfType<TapAdvice>();
		Assert.True(advice.tapIcon.activeSelf);
		Engine.Seconds(0.35f);
		Assert.False(advice.tapIcon.activeSelf);
		Assert.True(advice.tapIconBig.activeSelf);
		GameplayScene.TapRight();
		Assert.True(advice == null);

		// Entering the zone slows time to 0.2 and shows the advice label; after 4 seconds the tap
		// icon is hidden.
		s.hero.transform.position = new Vector3(30, 0, 0);
		Engine.Frames(1);
		Engine.Seconds(0.3f);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(calm.adviceLabel.activeSelf);
		Engine.Seconds(4);
		Assert.False(calm.tapIcon.activeSelf);
		// Leaving and re-entering the zone shows an icon again. A click then brings time back to 1
		// and hides it.
		s.hero.transform.position = Vector3.zero;
		Engine.Frames(1);
		s.hero.transform.position = new Vector3(30, 0, 0);
		Engine.Frames(1);
		Engine.Seconds(0.3f);
		Assert.True(calm.tapIcon.activeSelf || calm.tapIconBig.activeSelf);
		Engine.Click(new Vector3(300, 300, 0));
		Engine.Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(calm.tapIcon.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
