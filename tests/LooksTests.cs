/*
 * Checks layout and look helpers against fixed numbers: text aligners, aspect-ratio detection and
 * the components that pick positions and camera sizes from it. It also covers camera animation and
 * shake, quality-based optimizers and level colour tweaks. Components are filled by Engine.Fill,
 * then either aligned by an explicit call or given one frame to act. Several then remove
 * themselves, which the tests check with == null.
 */
using CylaLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LooksTests : GameTest
{
	[Fact]
	public void AlignersPlaceObjectsBesideTheirText()
	{
		AlignObjectWithTextMesh mesh = Engine.Fill(new GameObject("Coins").AddComponent<AlignObjectWithTextMesh>());
		mesh.textObjectRenderer.gameObject.AddComponent<TextMesh>().text = "1234";
		mesh.interval = 0.5f;
		mesh.objectWidth = 1;
		mesh.objectAlignment = ObjectToTextAlignment.Left;
		mesh.DestroyOnAlign = true;
		// For text 1234 with gap 0.5 and object width 1, the default text alignment puts the
		// object at 1.25 and the text at −0.75, 2 apart. DestroyOnAlign then removes the aligner
		// after a frame.
		mesh.Align();
		Assert.Equal(1.25f, mesh.objectTransform.position.x, 3);
		Assert.Equal(-0.75f, mesh.textObjectRenderer.transform.position.x, 3);
		Engine.Frames(1);
		Assert.True(mesh == null);
		mesh = Engine.Fill(new GameObject("Price").AddComponent<AlignObjectWithTextMesh>());
		mesh.textObjectRenderer.gameObject.AddComponent<TextMesh>().text = "1234";
		mesh.interval = 0.5f;
		mesh.objectWidth = 1;
		mesh.objectAlignment = ObjectToTextAlignment.Left;
		// Left text alignment shifts both by 1.75, to 3 and 1, keeping the 2-unit spacing.
		mesh.alignment = HorizontalAlignment.Left;
		mesh.Align();
		Assert.Equal(3f, mesh.objectTransform.position.x, 3);
		Assert.Equal(1f, mesh.textObjectRenderer.transform.position.x, 3);

		AlignObjectWithTextCanvas canvas = Engine.Fill(new GameObject("Label").AddComponent<AlignObjectWithTextCanvas>());
		canvas.text.text = "abcd";
		canvas.text.fontSize = 10;
		canvas.interval = 10;
		canvas.imageWidth = 40;
		// For abcd at font size 10, with gap 10 and image width 40, the text goes to −25 and the
		// image to 17.
		canvas.Align();
		Assert.Equal(-25, canvas.text.rectTransform.anchoredPosition.x, 3);
		Assert.Equal(17, canvas.image.rectTransform.anchoredPosition.x, 3);

		AlignWithTextMeshTwoPoint two = Engine.Fill(new GameObject("Score").AddComponent<AlignWithTextMeshTwoPoint>());
		two.meshRenderer.gameObject.AddComponent<TextMesh>().text = "12";
		// With text 12 placed at x = 3, the pivots land one unit apart at 2.5 and 3.5.
		two.meshRenderer.transform.position = new Vector3(3, 0, 0);
		two.Align();
		Assert.Equal(2.5f, two.leftPivot.position.x, 3);
		Assert.Equal(3.5f, two.rightPivot.position.x, 3);

		AlignWithTextCanvasTwoPoint marks = Engine.Fill(new GameObject("Marks").AddComponent<AlignWithTextCanvasTwoPoint>());
		marks.transform.position = new Vector3(100, 50, 0);
		marks.text.text = "abcd";
		marks.text.fontSize = 10;
		// abcd at size 10 puts the pivots at anchored x −12 and 12.
		marks.Align();
		Assert.Equal(new Vector2(-12, 0), marks.leftPivot.anchoredPosition);
		Assert.Equal(new Vector2(12, 0), marks.rightPivot.anchoredPosition);
	}

	[Fact]
	public void AspectRatioPicksPositionsAndCameraSizes()
	{
		Camera camera = Host.Camera();
		// The default screen reads as 16x9 and 2160 × 1080 as 18x9. A square 1000 × 1000 falls
		// back to 16x9, and 1024 × 768 reads as 4x3.
		Assert.Equal(DeviceAspectRatio.ratio_16x9, AspectRatio.GetAspectRatio());
		Screen.SetResolution(2160, 1080, true);
		Assert.Equal(DeviceAspectRatio.ratio_18x9, AspectRatio.GetAspectRatio());
		Screen.SetResolution(1000, 1000, true);
		Assert.Equal(DeviceAspectRatio.ratio_16x9, AspectRatio.GetAspectRatio());
		Screen.SetResolution(1024, 768, true);
		Assert.Equal(DeviceAspectRatio.ratio_4x3, AspectRatio.GetAspectRatio());
		PositionDependAspect place = new GameObject("Logo").AddComponent<PositionDependAspect>();
		place.ratio_4x3 = new Vector3(1, 2, 3);
		CameraSizeBasedOnAspect size = camera.gameObject.AddComponent<CameraSizeBasedOnAspect>();
		size.cameraComponent = camera;
		size.ratio_4x3 = 6.5f;
		size.smoothResize = true;
		// One frame at 4x3 moves the logo to its ratio_4x3 position and removes the component. The
		// camera then eases to size 6.5 within three seconds.
		Engine.Frames(1);
		Assert.Equal(new Vector3(1, 2, 3), place.transform.position);
		Assert.True(place == null);
		Engine.Seconds(3);
		Assert.Equal(6.5f, camera.orthographicSize, 2);

		CameraTwoKeyAnimator keys = camera.gameObject.AddComponent<CameraTwoKeyAnimator>();
		keys.giftCamera = camera;
		keys.key1Zoom = 5;
		keys.key2Position = new Vector3(0, 4, 0);
		keys.key2Zoom = 3;
		// Animate moves the camera to the second key, y = 4 and size 3, within two seconds.
		keys.Animate();
		Engine.Seconds(2);
		Assert.Equal(4, camera.transform.position.y, 1);
		Assert.Equal(3, camera.orthographicSize, 1);
		CameraControl shake = Engine.Fill(camera.gameObject.AddComponent<CameraControl>());
		CameraControl.instance.ShakeCameraStrong();
		CameraControl.instance.ShakeCameraWeak();
		// Shakes are recorded in call order.
		Assert.Equal(new[] { "strong", "weak" }, shake.shakingAnimation.played);
	}

	[Fact]
	public void OptimizersChooseShadowsAndMaterialsByQualityLevel()
	{
		// Level 1 must pick the low settings and level 4 the high ones, and NewRun gives each
		// level a clean scene.
		foreach (int level in new[] { 1, 4 })
		{
			NewRun();
			QualitySettings.SetQualityLevel(level);
			AvatarOptimizer avatar = new GameObject("Avatar").AddComponent<AvatarOptimizer>();
			avatar.avatarElements = new[] { new GameObject("Body").AddComponent<MeshRenderer>() };
			CoinOptimizer coin = Engine.Fill(new GameObject("Coin").AddComponent<CoinOptimizer>());
			LevelMeshOptimizer mesh = new GameObject("Level").AddComponent<LevelMeshOptimizer>();
			mesh.meshRenders = new[] { new GameObject("Ground").AddComponent<MeshRenderer>() };
			MaterialAndShadowsOptimizer presets = new GameObject("Rock").AddComponent<MaterialAndShadowsOptimizer>();
			presets.meshRenderer = new[] { new GameObject("Rock mesh").AddComponent<MeshRenderer>() };
			presets.fast.material = new Material();
			presets.beautiful.material = new Material();
			presets.beautiful.castShadows = true;
			Engine.Frames(1);
			bool high = level == 4;
			Assert.Equal(high, avatar.avatarElements[0].receiveShadows);
			Assert.Equal(high ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off, avatar.avatarElements[0].shadowCastingMode);
			Assert.Same(high ? coin.materialHigh : coin.materialLow, coin.coin.material);
			Assert.Equal(high, mesh.meshRenders[0].receiveShadows);
			Assert.Same(high ? presets.beautiful.material : presets.fast.material, presets.meshRenderer[0].material);
			Assert.Equal(high, presets.meshRenderer[0].shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On);
			// Every optimizer removes itself after applying its choice in the first frame.
			Assert.True(avatar == null && coin == null && mesh == null && presets == null);
		}
	}

	[Fact]
	public void LevelTweaksAndTheColourSwitcherRecolourEachLevel()
	{
		Camera camera = Host.Camera();
		Light light = new GameObject("Sun").AddComponent<Light>();
		TweakLevelColors colors = Engine.Fill(new GameObject("Colors").AddComponent<TweakLevelColors>());
		colors.backgroundColor = Color.red;
		TweakLighting lighting = new GameObject("Lighting").AddComponent<TweakLighting>();
		lighting.intensity = 0.5f;
		lighting.color = Color.yellow;
		lighting.tweakTransform = true;
		lighting.lightEulerAngles = new Vector3(50, 30, 0);
		MeshRenderLayer layer = Engine.Fill(new GameObject("Text").AddComponent<MeshRenderLayer>());
		layer.sortingLayer = "UI";
		// In one frame the level material gets its texture and the camera the red background. The
		// light gets its intensity, colour and angles, and the text renderer the UI sorting layer.
		Engine.Frames(1);
		Assert.Same(colors.levelTexture, colors.levelMaterial.mainTexture);
		Assert.Equal(Color.red, camera.backgroundColor);
		Assert.Equal(0.5f, light.intensity);
		Assert.Equal(Color.yellow, light.color);
		Assert.Equal(50, light.transform.localEulerAngles.x, 3);
		Assert.Equal(30, light.transform.localEulerAngles.y, 3);
		Assert.Equal("UI", layer.renderer.sortingLayerName);

		SpriteRenderer background = new GameObject("BG").AddComponent<SpriteRenderer>();
		ColorSwither switcher = Engine.Prefab("Color Switcher").AddComponent<ColorSwither>();
		switcher.shadedLevelMaterial = new Material();
		switcher.backgrounds = new[] { new Sprite(), new Sprite() };
		switcher.shadedTextures = new[] { new Texture(), new Texture() };
		// Each new copy of the switcher steps to the next background and shaded texture: the first
		// copy uses index 0 and the second index 1. OnLoad on the current instance returns to
		// index 0.
		Object.Instantiate(switcher.gameObject);
		Assert.Same(switcher.backgrounds[0], background.sprite);
		Assert.Same(switcher.shadedTextures[0], ColorSwither.instance.shadedLevelMaterial.mainTexture);
		Object.Instantiate(switcher.gameObject);
		Assert.Same(switcher.backgrounds[1], background.sprite);
		ColorSwither.instance.OnLoad();
		Assert.Same(switcher.backgrounds[0], background.sprite);
		Assert.Empty(Engine.Exceptions);
	}
}
