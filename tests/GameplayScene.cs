/*
 * Builds the gameplay scene that the gameplay tests play in, with no physics engine behind it.
 * Build lays out the managers, the camera and its debrief prefabs, the hero, a launcher, the
 * ground, spikes and a coin. An endless round also gets a pattern loop, and a passable round gets
 * level parameters and a finish trigger. Build then sets up the instantiator that creates the
 * gameplay objects and posts the game mode and level summary messages. Tests then advance frames
 * and stand in for physics by sending collision and trigger messages to the hero through Contact,
 * Touching, Enter and Land.
 */
using CylaLin;
using UnityEngine;

/// <summary>
/// The host's part for a gameplay scene: the GameplayInstantiator with its prefabs, the camera with its
/// debrief prefabs, the hero with its avatar, its launcher, and the level's objects. The physics engine's
/// part (contacts and triggers) is played by the tests through SendMessage.
/// </summary>
public class GameplayScene
{
	public PlayableCharacter hero;
	public CharacterLauncherSimple launcher;
	public GameplayCamera gameplayCamera;
	public PatternLoop loop;
	public CollectableCoin coin;
	public FinishTrigger finish;
	public PassableParametersObject parameters;
	public Collider ground, spikes;

	/// <summary>Endless rounds play the first arcade level; passable ones the second easy level with the given coins.</summary>
	public static GameplayScene Build(GameMode _mode, int _levelCoins = 2, int _highscore = 0, System.Action _more = null)
	{
		if (_mode == GameMode.Endless)
		{
			LevelSummary level = LevelsSequence.GetEndlessLevelsSequence()[0];
			// For Endless, the level's saved record is written before the scene is built, so the
			// round starts with the given highscore on file.
			EndlessLevelSerializableData.Save(new EndlessLevelSerializableData { isUnlocked = true, highscore = _highscore.ToString() }, level.filename);
		}
		GameplayScene s = new GameplayScene();
		Engine.Build(() =>
		{
			LaunchScene.BuildManagers();
			Camera camera = Host.Camera();
			Engine.Fill(camera.gameObject.AddComponent<CameraControl>());
			s.gameplayCamera = Camera(camera);
			new GameObject("BG").AddComponent<SpriteRenderer>();
			s.hero = Hero();
			s.launcher = new GameObject("Launcher").AddComponent<CharacterLauncherSimple>();
			s.launcher.playerPhysics = s.hero.rigidBodyComponent;
			s.ground = new GameObject("Ground").AddComponent<BoxCollider>();
			s.spikes = new GameObject("Spikes") { layer = 17 }.AddComponent<BoxCollider>();
			s.coin = Coin("Coin", null);
			// Only one branch is taken, so an endless scene's finish and parameters stay null and
			// a passable scene's loop stays null.
			if (_mode == GameMode.Endless) s.loop = Loop();
			else
			{
				s.parameters = new GameObject("Parameters").AddComponent<PassableParametersObject>();
				s.parameters.amountOfCoins = _levelCoins;
				s.finish = Engine.Fill(new GameObject("Finish").AddComponent<FinishTrigger>());
				s.finish.gameObject.AddComponent<BoxCollider>();
			}
			Instantiator(_mode);
			// _more lets a test add its own objects inside the same build, after everything else
			// is in place.
			if (_more != null) _more();
		});
		// The messages are posted after the build, ahead of the frame in which the instantiator
		// runs and reads them.
		if (_mode == GameMode.Endless) GameModeMessage.Create(GameMode.Endless);
		else GameModeMessage.Create(GameMode.Passable);
		LevelSummaryMessage.GenerateLevelSummaryMessage(_mode == GameMode.Endless ? LevelsSequence.GetEndlessLevelsSequence()[0] : LevelsSequence.GetEasyLevelsSequence()[1]);
		return s;
	}

	/// <summary>A round built, started, and launched by the first tap.</summary>
	public static GameplayScene Launched(GameMode _mode, int _levelCoins = 2, int _highscore = 0)
	{
		GameplayScene s = Build(_mode, _levelCoins, _highscore);
		// One frame lets the scene start before the first tap launches the hero.
		Engine.Frames(1);
		TapRight();
		return s;
	}

	static GameplayCamera Camera(Camera _camera)
	{
		GameplayCamera c = _camera.gameObject.AddComponent<GameplayCamera>();
		c.prefabOfCanvasLogoTransition = Host.Prefab<CanvasLogoTransition>().gameObject;
		DebriefEndlessLite endless = Host.Prefab<DebriefEndlessLite>();
		endless.buttons.Add(Child(endless, "Replay"));
		endless.buttons.Add(Child(endless, "Heroes"));
		// Both waits of each lite debrief are cut to 0.1 seconds, so its buttons come up within a
		// few tenths of a second of test time.
		endless.intervalAfterPanel = endless.intervalBetweenButtons = 0.1f;
		c.prefabOfDebriefEndlessLite = endless.gameObject;
		DebriefPassableLite passable = Host.Prefab<DebriefPassableLite>();
		passable.buttons.Add(Child(passable, "Next"));
		passable.intervalAfterPanel = passable.intervalBetweenButtons = 0.1f;
		passable.priceLabelAlignment = Engine.Fill(Child(passable, "Price").AddComponent<AlignObjectWithTextMesh>());
		passable.nextButtonComponent = Engine.Fill(Child(passable, "Next button").AddComponent<Button3DSwapObject>());
		c.prefabObDebriefPassableLite = passable.gameObject;
		c.prefabOfVideoRibbon = Host.Prefab<VideoRibbon>().gameObject;
		c.prefabOfGambleRibbon = Host.Prefab<GambleRibbon>().gameObject;
		return Engine.Fill(c);
	}

	public static GameObject Child(Component _parent, string _name)
	{
		GameObject go = new GameObject(_name);
		// With worldPositionStays false the child keeps a zero local position, so it sits exactly
		// on its parent.
		go.transform.SetParent(_parent.transform, false);
		return go;
	}

	static PlayableCharacter Hero()
	{
		GameObject go = new GameObject("Hero") { layer = 8 };
		go.AddComponent<MeshRenderer>();
		PlayableCharacter hero = go.AddComponent<PlayableCharacter>();
		hero.rigidBodyComponent = go.AddComponent<Rigidbody>();
		// A kinematic rigidbody is not moved by gravity or forces, so the hero stays where the
		// tests place it.
		hero.rigidBodyComponent.isKinematic = true;
		Engine.Fill(hero);
		StandartCharacterAvatar avatar = Host.Prefab<StandartCharacterAvatar>("Avatar");
		avatar.mesh_avatar_default.AddComponent<MeshRenderer>();
		avatar.mesh_avatar_action.AddComponent<MeshRenderer>();
		Rigidbody part = Child(avatar, "Wing").AddComponent<Rigidbody>();
		part.gameObject.AddComponent<MeshRenderer>();
		// The avatar has a single breakable fragment, a wing with its own rigidbody and renderer.
		avatar.breakingBodyFragments = new[] { part };
		hero.defaultAvatar = avatar;
		return hero;
	}

	public static CollectableCoin Coin(string _name, Transform _parent)
	{
		GameObject go = new GameObject(_name) { layer = 14 };
		go.transform.SetParent(_parent, false);
		CollectableCoin coin = go.AddComponent<CollectableCoin>();
		coin.coinCollider = go.AddComponent<BoxCollider>();
		// The coin's own object is the one it destroys when collected.
		coin.objToDestroy = go;
		return Engine.Fill(coin);
	}

	static PatternLoop Loop()
	{
		PatternLoop loop = Engine.Fill(new GameObject("Pattern Loop").AddComponent<PatternLoop>());
		EndlessPattern pattern = Engine.Prefab("Pattern").AddComponent<EndlessPattern>();
		CollectableCoin coin = Coin("Pattern coin", pattern.transform);
		// The pattern prefab carries one coin registered for reinitialisation, so each spawned
		// copy of the pattern resets that coin.
		coin.sleepForReinit = true;
		pattern.reinitObjects.Add(coin);
		loop.prefabOfPattern = pattern.gameObject;
		loop.current = new GameObject("First pattern").AddComponent<EndlessPattern>();
		loop.patternsOffset = new Vector3(20, 0, 0);
		loop.startPoint = new Vector3(20, 0, 0);
		loop.xTriggerOffset = 10;
		return loop;
	}

	static void Instantiator(GameMode _mode)
	{
		GameplayInstantiator g = new GameObject("Gameplay Instantiator").AddComponent<GameplayInstantiator>();
		g.gamemode = _mode;
		g.transitionController = Host.TransitionsPrefab().gameObject;
		g.standaloneUserControl = Host.Prefab<StandaloneUserInput>().gameObject;
		g.mobileUserControl = Host.Prefab<MobileUserInput>().gameObject;
		g.procedures = Host.Prefab<Procedures>().gameObject;
		g.handles = Host.Prefab<Handles>().gameObject;
		g.particles = Host.Prefab<Particles>().gameObject;
		g.gameplayData = Host.Prefab<GameplayData>().gameObject;
		// Endless rounds use the endless scene controller, while passable rounds get a plain
		// prefab named "Scene Controller".
		g.sceneController = _mode == GameMode.Endless ? Host.Prefab<EndlessSceneController>().gameObject : Engine.Prefab("Scene Controller");
		g.colorSwitcher = Host.Prefab<ColorSwither>().gameObject;
		g.qualityController = Host.Prefab<QualityController>().gameObject;
		g.coinsUIObject = Host.Prefab<CoinsUIGameplay>().gameObject;
		g.audioController = Host.Prefab<AudioController>().gameObject;
		ScoresUI scores = Engine.Prefab("Scores UI").AddComponent<ScoresUI>();
		scores.textComponent = Child(scores, "Score").AddComponent<TextMesh>();
		scores.textComponent.gameObject.AddComponent<MeshRenderer>();
		ScoresUISummary summary = Host.Prefab<ScoresUISummary>("Score summary");
		summary.alignComponent = Engine.Fill(Child(summary, "Align").AddComponent<AlignWithTextMeshTwoPoint>());
		scores.ScoreSummary = summary.gameObject;
		g.scoresUIObject = Engine.Fill(scores).gameObject;
		PauseButton pause = Engine.Prefab("Pause").AddComponent<PauseButton>();
		pause.buttonComponent = Child(pause, "Button").AddComponent<Button3DEmpty>();
		NavigationPopup navigation = Host.Prefab<NavigationPopup>();
		navigation.settingsCanvasRibbon = Host.Prefab<SettingsRibbon>().gameObject;
		pause.navigationCanvasPrefab = navigation.gameObject;
		g.pauseButtonObject = pause.gameObject;
		TapAdvice advice = Host.Prefab<TapAdvice>();
		OnPlayerTap tap = advice.gameObject.AddComponent<OnPlayerTap>();
		// The tap advice reacts to right-side taps by calling its OnPlayerJump.
		tap.onRightTap.AddListener(advice.OnPlayerJump);
		g.tapAdviceObject = advice.gameObject;
		GameObject hud = Engine.Prefab("HUD");
		hud.AddComponent<Canvas>();
		Engine.Fill(hud.AddComponent<GameplayHUDCanvas>());
		g.HudCanvas = hud;
	}

	#region Physics engine's part
	/// <summary>
	/// The collision carries one contact point at the hero's position with an upward normal, as if
	/// the hero touched the surface from above.
	/// </summary>
	public void Contact(Collider _other) { hero.gameObject.SendMessage("OnCollisionEnter", new Collision(_other, new ContactPoint(hero.transform.position, Vector3.up))); }
	/// <summary>
	/// A stay message without contact points keeps the hero touching the collider after Contact.
	/// </summary>
	public void Touching(Collider _other) { hero.gameObject.SendMessage("OnCollisionStay", new Collision(_other)); }
	public void Enter(Collider _trigger) { hero.gameObject.SendMessage("OnTriggerEnter", _trigger); }
	/// <summary>The hero lands on the ground and stays there: it may jump again.</summary>
	public void Land()
	{
		// A quarter-second wait comes before the landing, and a forward velocity of 5 along x is
		// set before the contact messages.
		Engine.Seconds(0.25f);
		hero.rigidBodyComponent.velocity = new Vector3(5, 0, 0);
		Contact(ground);
		Touching(ground);
	}
	/// <summary>A tap on the right half of the screen, in the lower part where gameplay input listens.</summary>
	public static void TapRight() { Engine.Click(new Vector3(1500, 300, 0)); Engine.Frames(1); }
	#endregion
}
