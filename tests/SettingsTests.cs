/*
 * Covers region language selection, quality changes driven by frame rate, sound switches and their
 * saved state, purchase restore and music fades. Tests set Engine.SystemLanguage or a frame time,
 * advance time, and check what the managers chose. Saved settings outlive NewRun, so some tests
 * start a new run to see them applied at launch.
 */
using CylaLin;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void RegionFollowsTheSystemLanguageOrTheEmulatorAndPicksObjectsAndTexts()
	{
		// Ukrainian maps to Russian, Simplified Chinese to EasyChinese and Portuguese to
		// Portugeese, while Italian falls back to English.
		foreach (var (system, region) in new[] { (SystemLanguage.Ukrainian, RegionLanguage.Russian), (SystemLanguage.ChineseSimplified, RegionLanguage.EasyChinese), (SystemLanguage.Portuguese, RegionLanguage.Portugeese), (SystemLanguage.Italian, RegionLanguage.English) })
		{
			Engine.SystemLanguage = system;
			Assert.Equal(region, Region.GetRegionLanguage());
		}
		// With German, the region objects keep only the German logo. The title takes the German
		// text, its font (whose material also goes on the renderer) and its size 0.8 as the x
		// scale.
		Engine.SystemLanguage = SystemLanguage.German;
		RegionBasedGameObject logos = new GameObject("Logos").AddComponent<RegionBasedGameObject>();
		logos.objects = new[] {
			new RegionGameObject { language = RegionLanguage.English, gameObject = new GameObject("Logo en") },
			new RegionGameObject { language = RegionLanguage.German, gameObject = new GameObject("Logo de") } };
		TextBasedOnRegion title = Engine.Fill(new GameObject("Title").AddComponent<TextBasedOnRegion>());
		title.textmesh.gameObject.AddComponent<MeshRenderer>();
		Font gothic = new Font();
		title.localizedText = new[] {
			new LocalizedText { language = RegionLanguage.English, text = "PLAY" },
			new LocalizedText { language = RegionLanguage.German, text = "SPIELEN", size = 0.8f, font = gothic } };
		Engine.Frames(1);
		Assert.False(logos.objects[0].gameObject.activeSelf);
		Assert.True(logos.objects[1].gameObject.activeSelf);
		Assert.Equal("SPIELEN", title.text.text);
		Assert.Equal("SPIELEN", title.textmesh.text);
		Assert.Same(gothic, title.textmesh.font);
		Assert.Same(gothic.material, title.textmesh.GetComponent<MeshRenderer>().material);
		Assert.Equal(0.8f, title.transform.localScale.x, 3);

		// A RegionEmulator in the scene overrides the system language.
		new GameObject("Region Emulator").AddComponent<RegionEmulator>().language = RegionLanguage.Japanese;
		Assert.Equal(RegionLanguage.Japanese, Region.GetRegionLanguage());
	}

	[Fact]
	public void QualityStepsDownOnSlowEndlessRoundsAndUpOnFastOnesLeavingPausesOut()
	{
		// Each case runs an endless round at a fixed frame time. 30 fps steps quality down to 2
		// and 120 fps steps it up to 4. The 40 fps case keeps the 120 fps run's state and steps
		// from 4 down to 3. The six paused seconds are left out of the count.
		foreach (var (frame, level, launch) in new[] { (1f / 30f, 2, true), (1f / 120f, 4, true), (1f / 40f, 3, false) })
		{
			if (launch) NewRun();
			GameplayScene.Build(GameMode.Endless);
			Engine.Frames(1);
			Engine.Seconds(1, frame);
			PauseButton.instance.Pause();
			Engine.Seconds(6, frame);
			NavigationPopup.instance.gameObject.SendMessage("OnPopdown");
			Engine.Seconds(1, frame);
			TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);
			Assert.Equal("ArcadeLevelsStore", Host.Finish());
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
		// After these steps, level 3 is recorded as faster than 55 fps; at game speed 0.2 no new
		// samples are taken.
		Assert.True(QualityController.instance.fpsOfLevel[3] > 55);
		GameplayData.instance.SetGameSpeed(0.2f);
		int samples = QualityController.instance._totalValues;
		Engine.Seconds(1);
		Assert.Equal(samples, QualityController.instance._totalValues);
	}

	[Fact]
	public void SoundSwitchesAreSavedAndAppliedOnTheNextLaunchAndRestorePaysAnUnconsumedPackOnce()
	{
		SettingsRibbon ribbon = null;
		Engine.Build(() =>
		{
			LaunchScene.BuildManagers();
			CoinsStorage.Create();
			ribbon = Host.Add<SettingsRibbon>();
		});
		Engine.Frames(2);
		AudioController audio = AudioController.instance;
		Assert.Same(ribbon.musicDefaultSprite, ribbon.musicButton.sprite);
		// Both switches turn off their sources and show disabled sprites; the choices are saved
		// and read at the next launch.
		ribbon.OnSfxButton();
		ribbon.OnMusicButton();
		Assert.False(audio.uiButtonsSource.gameObject.activeSelf);
		Assert.False(audio.dynamicMusicSource.gameObject.activeSelf);
		Assert.Same(ribbon.sfxDisabledSprite, ribbon.sfxButton.sprite);
		Assert.Same(ribbon.musicDisabledSprite, ribbon.musicButton.sprite);
		// No ads is paid for and bought, and a smallest coin pack is added as purchased but not
		// consumed. The first restore reports no ads restored. After the second, coins total 1500
		// and only the no ads purchase remains, so the pack is paid once.
		AndroidInAppPurchaseManager.PayNextPurchase();
		CylaLin.BillingManager.instance.PurchaseNoAds();
		Engine.Frames(1);
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = "coinpack_smallest", State = GooglePurchaseState.PURCHASED });
		ribbon.OnRestoreButton();
		Assert.Contains("AndroidMessage: Product Restored: no_ads_purchase", Engine.Output);
		Engine.Frames(1);
		ribbon.OnRestoreButton();
		Assert.Equal(1500, CoinsStorage.instance.GetCoins());
		Assert.Equal("no_ads_purchase", Assert.Single(AndroidInAppPurchaseManager.Client.Inventory.Purchases).SKU);
		ribbon.OnBackButton();
		Assert.Contains("close", ribbon.settingsAnimator.triggers);

		NewRun();
		Engine.Build(LaunchScene.BuildManagers);
		// At the next launch, music and effects are off, as are the relax music and character
		// sources, while amusement music stays active.
		Engine.Frames(1);
		Assert.False(AudioController.instance.IsMusicEnabled());
		Assert.False(AudioController.instance.IsSfxEnabled());
		Assert.False(AudioController.instance.relaxMusicSource.gameObject.activeSelf);
		Assert.False(AudioController.instance.characterSource.gameObject.activeSelf);
		Assert.True(AudioController.instance.amusementMusicSource.gameObject.activeSelf);
	}

	[Fact]
	public void MusicStartedAgainWhileItFadesOutKeepsPlaying()
	{
		Engine.Build(LaunchScene.BuildManagers);
		Engine.Frames(1);
		AudioController audio = AudioController.instance;
		// For each music kind, starting it again two frames into its fade keeps it playing at full
		// volume two seconds later.
		foreach (var (stop, play, source) in new (System.Action, System.Action, AudioSource)[] {
			(audio.StopDynamicMusic, audio.PlayDynamicMusic, audio.dynamicMusicSource),
			(audio.StopTutorialMusic, audio.PlayTutorialMusic, audio.relaxMusicSource),
			(audio.StopCharacterStoreMusic, audio.PlayCharacterStoreMusic, audio.characterStoreSource),
			(audio.StopGamblingMusic, audio.PlayGamblingMusic, audio.amusementMusicSource) })
		{
			play();
			stop();
			Engine.Frames(2);
			play();
			Engine.Seconds(2);
			Assert.True(source.isPlaying);
			Assert.Equal(1, source.volume);
		}
	}
}
