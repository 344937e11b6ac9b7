/*
 * Checks scene changes made through TransitionController and the game mode menu. Each case builds
 * a small scene with a camera, the managers from LaunchScene and transitions, then calls the code
 * that switches scenes. The result is the scene name Host.Finish returns, where an empty string
 * means nothing loaded. Menu builds the game mode screen and runs one frame so its scenario is
 * chosen from saved statistics before a test inspects it.
 */
using CylaLin;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void EachTargetLoadsItsSceneWhenTheEffectEndsAndIntroAndNoneLoadNothing()
	{
		// Intro and None map to an empty name: no scene loads and, unlike the other targets, no
		// destroy and save output is written.
		var table = new (Scenes, string)[] {
			(Scenes.Gameplay, "plvl_long_line"), (Scenes.CharactersStore, "Characters store"),
			(Scenes.EasyLevelsStore, "PassableLevelsStore"), (Scenes.HardcoreLevelsStore, "HardcoreLevelsStore"),
			(Scenes.ArcadeLevelsStore, "ArcadeLevelsStore"), (Scenes.CoinsStore, "Coins Store"),
			(Scenes.EndlessDebriefFullscreen, "Debrief_Endless_Fullscreen"), (Scenes.PassableDebriefFullscreen, "Debrief_Passable_Fullscreen"),
			(Scenes.Gift, "Gift"), (Scenes.Gamble, "GambleMachine"), (Scenes.GameMode, "GameMode scene"),
			(Scenes.Tutorial, "Tutorial Screen"), (Scenes.CalmPhoneTutor, "CalmPhoneTutorial"),
			(Scenes.Intro, ""), (Scenes.None, "") };
		foreach (var (target, sceneName) in table)
		{
			NewRun();
			Engine.Build(() =>
			{
				Host.Camera();
				LaunchScene.BuildManagers();
				Host.Transitions(new GameObject("Scene Controller").AddComponent<SceneControllerLevelsStore>().gameObject);
			});
			// A level summary must exist before switching; the Gameplay entry expects the level it
			// names to be opened.
			LevelSummaryMessage.GenerateLevelSummaryMessage(LevelsSequence.GetEasyLevelsSequence()[1]);
			Engine.Frames(1);
			TransitionController.Instance.SwitchScene(target);
			Assert.Equal(sceneName, Host.Finish());
			Assert.Contains("Disabling control", Engine.Output);
			Assert.Equal(sceneName != "", Engine.Output.Contains("Destroying scene") && Engine.Output.Contains("Saving scene"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	GameModeManager Menu()
	{
		GameModeManager menu = null;
		Host.Scene(() =>
		{
			menu = Host.Add<GameModeManager>();
			// The unlocking scenario component goes on menu.unlockingScenarioObjects and is filled
			// before the first frame.
			menu.unlockingScenarioComponent = Engine.Fill(menu.unlockingScenarioObjects.AddComponent<GameModeUnlockingScenario>());
		});
		Engine.Frames(1);
		return menu;
	}

	[Fact]
	public void MenuUnlocksArcadeAfterSixLevelsAndItsButtonsOpenTheGiftOnceADayThenTheStores()
	{
		// Six finished levels saved beforehand make the menu choose UnlockingEndless and unlock
		// arcade mode.
		StatisticsSerializableData stats = new StatisticsSerializableData();
		stats.SetLevelsFinishedCount(6);
		PlayerStatistics.Save(stats);
		GameModeManager menu = Menu();
		Assert.Equal(GameModeScenario.UnlockingEndless, menu.scenario);
		Assert.True(PlayerStatistics.GetData().IsArcadeModeUnlocked());
		Assert.True(menu.googlePlayGamesButton.activeSelf);
		// After 1.6 seconds the unlocking scenario's endless button and button manager are shown.
		Engine.Seconds(1.6f);
		Assert.True(menu.unlockingScenarioComponent.endlessButton.activeInHierarchy);
		Assert.True(menu.unlockingScenarioComponent.buttonsManager.activeSelf);
		menu.OnRushFightButton();
		menu.OnFacebookButton();
		Assert.Contains("Open store page: https://play.google.com/store/apps/details?id=com.examplestudio.rushfight", Engine.Output);
		Assert.Contains("OpenURL: https://www.facebook.com/examplestudio/", Engine.Output);
		// The first mode button of the day opens the daily gift. The gift date is saved and
		// survives NewRun, so the next run goes straight to the store.
		menu.OnEndlessButton();
		Assert.Equal(GameMode.Endless, GameModeMessage.instance.currentGameMode);
		Assert.Equal("Gift", Host.Finish());

		NewRun();
		menu = Menu();
		Assert.Equal(GameModeScenario.Both, menu.scenario);
		Engine.Seconds(0.5f);
		Assert.True(menu.endlessButton.activeSelf && menu.adventureButtonObject.activeSelf);
		menu.OnAdventureButton();
		Assert.Equal(GameMode.Passable, GameModeMessage.instance.currentGameMode);
		Assert.Equal("PassableLevelsStore", Host.Finish());

		// Backdating the gift file to yesterday makes the adventure button open the gift again.
		Serializer.Serialize(System.DateTime.Today.AddDays(-1), DataFile("everyday_present"));
		NewRun();
		Menu().OnAdventureButton();
		Assert.Equal("Gift", Host.Finish());

		NewRun();
		Engine.Build(LaunchScene.BuildManagers);
		Engine.Frames(1);
		// Once game services are connected, the sign-in button is hidden; Escape on this menu
		// requests quit.
		ServicesManager.instance.Connect();
		menu = Menu();
		Assert.False(menu.googlePlayGamesButton.activeSelf);
		Engine.Key(KeyCode.Escape);
		Engine.Frames(1);
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PhoneTutorialAnswersThenStartsTheLevel()
	{
		PhoneTutorialMaster master = null;
		// The tutorial scene is registered as a builder that stores master, so the test can drive
		// it after the switch. The summary for the fifth easy level decides which level opens at
		// the end.
		Engine.RegisterScene("CalmPhoneTutorial", () =>
		{
			Host.Camera();
			Host.Transitions();
			master = Host.Add<PhoneTutorialMaster>();
		});
		Host.Scene(() =>
		{
			Host.Add<OpenSceneAfterFinished>().sceneToOpen = Scenes.CalmPhoneTutor;
		});
		LevelSummaryMessage.GenerateLevelSummaryMessage(LevelsSequence.GetEasyLevelsSequence()[4]);
		Engine.Frames(1);
		TransitionController.Instance.SwitchScene(OpenSceneAfterFinished.instance.sceneToOpen);
		Assert.Equal("CalmPhoneTutorial", Host.Finish());
		// A question timeout shows the next button. Pressing next fires success and answer and
		// hides the button; after the answer timeout, next starts the level.
		master.gameObject.SendMessage("OnQuestionTimeout");
		Assert.True(master.nextButton.activeSelf);
		master.OnNextButton();
		Assert.Contains("success", master.phoneAnimator.triggers);
		Assert.Contains("answer", master.canvasAnimator.triggers);
		Assert.False(master.nextButton.activeSelf);
		master.gameObject.SendMessage("OnAnswerTimeout");
		master.OnNextButton();
		Assert.Equal("plvl_calm_your_flip", Host.Finish());
		Assert.Empty(Engine.Exceptions);
	}
}
