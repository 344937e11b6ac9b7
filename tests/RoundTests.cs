using CylaLin;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void EndlessRoundScoresJumpsAndCoinsAndANewBestOpensTheFullscreenDebrief()
	{
		GameplayScene s = GameplayScene.Build(GameMode.Endless);
		Engine.Frames(1);
		Assert.Equal(GameMode.Endless, Handles.instance.gamemode);
		Assert.NotNull(ScoresUI.instance);
		GameplayScene.TapRight();
		Assert.True(s.launcher == null);
		Assert.False(s.hero.rigidBodyComponent.isKinematic);
		Assert.Equal(1, GameplayData.instance.GetScore());
		s.Land();
		GameplayScene.TapRight();
		Assert.Equal(2, GameplayData.instance.GetScore());
		Assert.Equal("2", ScoresUI.instance.textComponent.text);
		s.Enter(s.coin.coinCollider);
		Assert.Equal(1, CoinsStorage.instance.GetCoins());
		Assert.Equal("1", CoinsUIGameplay.instance.coinsText.text);
		s.Contact(s.spikes);
		Assert.False(GameplayData.instance.isHeroAlive);
		Assert.True(System.IO.File.Exists(DataFile("coinsdata")));
		Assert.Equal("Debrief_Endless_Fullscreen", Host.FinishAfter(3.5f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PatternLoopMovesTheRearPatternAheadAndARoundBelowTheBestEndsInTheLiteDebrief()
	{
		GameplayScene s = GameplayScene.Build(GameMode.Endless, _highscore: 10);
		Engine.Frames(1);
		GameplayScene.TapRight();
		EndlessPattern rear = s.loop.next;
		CollectableCoin coin = (CollectableCoin)rear.reinitObjects[0];
		s.Enter(coin.coinCollider);
		Assert.False(coin.gameObject.activeSelf);
		s.hero.transform.position = new Vector3(s.loop.xTrigger + 1, 0, 0);
		Engine.Frames(1);
		Assert.Equal(1, s.loop.index);
		Assert.Same(rear, s.loop.current);
		Assert.Equal(40, rear.transform.position.x, 3);
		Assert.True(coin.gameObject.activeSelf);
		s.Contact(s.spikes);
		Engine.Seconds(2.5f);
		Assert.NotNull(DebriefEndlessLite.instance);
		Assert.True(DebriefEndlessLite.instance.buttons.TrueForAll(b => b.activeSelf));
		Assert.Equal("", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PassableFinishGradesTheCoinsLeftAndADeathShowsTheLiteDebrief()
	{
		foreach (var (collected, grade) in new[] { (2, PassableLevelResult.Best), (1, PassableLevelResult.Regular), (0, PassableLevelResult.Bad) })
		{
			NewRun();
			System.IO.File.Delete(DataFile("coinsdata"));
			GameplayScene s = GameplayScene.Build(GameMode.Passable, 2);
			Engine.Frames(1);
			GameplayScene.TapRight();
			for (int i = 0; i < collected; i++) s.Enter(GameplayScene.Coin("Coin " + i, null).coinCollider);
			s.finish.gameObject.SendMessage("OnTriggerEnter", s.ground);
			Assert.False(GameplayData.instance.isHeroAlive);
			Assert.Equal(40, s.finish.confettiParticles.emitted);
			Assert.Equal("Debrief_Passable_Fullscreen", Host.FinishAfter(3));
			Assert.Equal(grade, PassableDebriefingMessage.instance.coinsResult);
			Assert.Equal(1f, Time.timeScale);
			CoinsStorage.instance.Load();
			Assert.Equal(collected, CoinsStorage.instance.GetCoins());
		}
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
}
