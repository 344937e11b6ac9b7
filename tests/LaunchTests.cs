/*
 * Builds the launch scene and steps it through its two parts by sending OnFinished to each
 * observer. It checks that storage and the character list exist and that scene A is removed as B's
 * camera turns on. A click then logs Finished while the fade transition is gone and the intro
 * stays.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchCountsStatisticsPlaysBothScenesAndStaysOnAnUnlicensedCopy()
	{
		LaunchScene scene = LaunchScene.Build();
		Engine.Frames(1);
		Assert.NotNull(CoinsStorage.instance);
		Assert.NotNull(CharactersList.instance);
		Assert.Equal(1, PlayerStatistics.GetData().GetAmountOfLaunches());
		Assert.True(scene.sceneA.sceneLight.activeInHierarchy);
		Assert.False(scene.sceneB.sceneCamera.activeInHierarchy);

		scene.observerA.gameObject.SendMessage("OnFinished");
		Engine.Frames(1);
		Assert.True(scene.sceneA == null);
		Assert.True(scene.sceneB.sceneCamera.activeInHierarchy);

		scene.observerB.gameObject.SendMessage("OnFinished");
		Engine.Click(new Vector3(100, 100, 0));
		Engine.Seconds(1);
		Assert.Contains("Finished.", Engine.Output);
		Assert.Null(GameObject.Find("prefabOfFadeTransition(Clone)"));
		Assert.True(scene.intro != null);
		Assert.Empty(Engine.Exceptions);

		NewRun();
		LaunchScene.Build();
		Engine.Frames(1);
		// A second build after NewRun reads 2, so the launch count persists between runs.
		Assert.Equal(2, PlayerStatistics.GetData().GetAmountOfLaunches());
	}
}
