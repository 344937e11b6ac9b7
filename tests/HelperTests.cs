/*
 * Drives small helper and harness components with key presses, frames and timed waits, then checks
 * what each leaves behind: fired events, vertex colours, baked clip curves, log lines, shown or
 * hidden UI pieces, rotations and copied transforms. Press sends one key and steps a single frame
 * so the component sees it in its update. Each test builds its own objects, and several step one
 * or two frames first so the component can set itself up before input arrives.
 */
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	static void Press(KeyCode _key) { Engine.Key(_key); Engine.Frames(1); }

	[Fact]
	public void KeybindsFireTheirActions()
	{
		HelperKeybinds helper = new GameObject("Keys").AddComponent<HelperKeybinds>();
		int pressed = 0;
		Keybind k = new Keybind { key = KeyCode.K, action = new UnityEngine.Events.UnityEvent() };
		// Only K is bound; J has no keybind, so two presses give one call.
		k.action.AddListener(() => pressed++);
		helper.keybinds = new[] { k };
		Engine.Frames(1);
		Press(KeyCode.K);
		Press(KeyCode.J);
		Assert.Equal(1, pressed);
	}

	[Fact]
	public void NearestFaceTurnsBlueAndThePreviousOneWhite()
	{
		Host.Camera();
		HighlightNearestFace mover = new GameObject("Mover").AddComponent<HighlightNearestFace>();
		// After two frames the mover has created a plane with 26 × 26 faces.
		Engine.Frames(2);
		pb_Object plane = Object.FindObjectOfType<pb_Object>();
		Assert.Equal(26 * 26, plane.faces.Length);
		for (int i = 0; i < 3; i++)
		{
			// Every three seconds, exactly four vertex colours must be blue. The first blue vertex
			// must lie within 2.5 units of the mover's position, taken into the plane's local
			// space with y set to 0.
			Engine.Seconds(3);
			Vector3 local = plane.transform.InverseTransformPoint(mover.transform.position);
			int blue = System.Array.FindAll(plane.colors, c => c == Color.blue).Length;
			Assert.Equal(4, blue);
			int nearest = System.Array.FindIndex(plane.colors, c => c == Color.blue);
			Assert.True(Vector3.Distance(new Vector3(local.x, 0, local.z), plane.vertices[nearest]) < 2.5f);
		}
	}

	[Fact]
	public void BakerWritesTheLocalSamplesIntoTheClipOnF()
	{
		RunTimeAnimationBaker baker = new GameObject("Baker").AddComponent<RunTimeAnimationBaker>();
		baker._clip = new AnimationClip();
		baker.interval = 0.1f;
		baker.targetTransform = new GameObject("Wing").transform;
		// The parent is turned 90° about Y, so world and local rotation differ. The baked
		// localRotation.y must stay 0, which shows the local values are sampled.
		baker.targetTransform.SetParent(new GameObject("Body") { transform = { rotation = Quaternion.Euler(0, 90, 0) } }.transform, false);
		Engine.Frames(1);
		// After 0.45 s of sampling at 0.1 s, F writes the clip. The localPosition.x curve must
		// then hold five keys among seven curves.
		Engine.Seconds(0.45f);
		Press(KeyCode.F);
		Engine.Seconds(0.2f);
		Assert.Equal(7, baker._clip.curves.Count);
		Assert.Equal(5, baker._clip.curves["/Transform.localPosition.x"].keys.Count);
		Assert.All(baker._clip.curves["/Transform.localRotation.y"].keys, k => Assert.Equal(0f, k.Value));
	}

	[Fact]
	public void FrameAndTimeTimersFinishWhileWIsHeld()
	{
		IntToFloatTimers timers = new GameObject("Timers").AddComponent<IntToFloatTimers>();
		// Durations are three frames and 0.1 s. W is held for eight frames, and each timer must
		// log Finished exactly once; the component also sets the target frame rate to 60.
		timers.intDuration = 3;
		timers.floatDuration = 0.1f;
		Engine.Frames(1);
		for (int i = 0; i < 8; i++) { Engine.HoldKey(KeyCode.W); Engine.Frames(1); }
		Assert.Single(Engine.Output.FindAll(l => l.StartsWith("Int Finished")));
		Assert.Single(Engine.Output.FindAll(l => l.StartsWith("Float Finished")));
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecond()
	{
		// Game speed is reset before counting, and one second of 1/50 s frames must read between
		// 45 and 51.
		new GameObject("Data").AddComponent<GameplayData>().ResetGameSpeed();
		FPSCounter counter = Engine.Fill(new GameObject("FPS").AddComponent<FPSCounter>());
		Engine.Seconds(1, 1f / 50f);
		Assert.InRange(int.Parse(counter.fpsTextMesh.text), 45, 51);
	}

	[Fact]
	public void LogoTesterSpawnsTransitionsThatRemoveThemselves()
	{
		LogoTransitionTester tester = new GameObject("Tester").AddComponent<LogoTransitionTester>();
		tester.transition = Host.Prefab<CanvasLogoTransition>().gameObject;
		Engine.Frames(1);
		// W spawns a transition with the in trigger. Its OnFinished message removes it within a
		// frame, and S then spawns one with the out trigger.
		Press(KeyCode.W);
		CanvasLogoTransition logo = Object.FindObjectOfType<CanvasLogoTransition>();
		Assert.Contains("in", logo.animationController.triggers);
		logo.gameObject.SendMessage("OnFinished");
		Engine.Frames(1);
		Assert.True(logo == null);
		Press(KeyCode.S);
		Assert.Contains("out", Object.FindObjectOfType<CanvasLogoTransition>().animationController.triggers);
	}

	[Fact]
	public void EndlessButtonPreviewLocksAndUnlocks()
	{
		EndlessGameButton button = Engine.Fill(new GameObject("Endless").AddComponent<EndlessGameButton>());
		button.cameraAnimator = Engine.Fill(new GameObject("Camera keys").AddComponent<CameraTwoKeyAnimator>());
		// The second camera key is at y = 5, and E must move the camera there within two seconds.
		button.cameraAnimator.key2Position = new Vector3(0, 5, 0);
		Engine.Frames(1);
		// W shows the default graphics and plays popup_long; S swaps to the locked graphics.
		Press(KeyCode.W);
		Assert.True(button.defaultGraphics.activeSelf && !button.lockedGraphics.activeSelf);
		Assert.Contains("popup_long", button.popupAnimationComponent.played);
		Press(KeyCode.S);
		Assert.True(button.lockedGraphics.activeSelf && !button.defaultGraphics.activeSelf);
		Press(KeyCode.E);
		Engine.Seconds(2);
		Assert.Equal(5, button.cameraAnimator.giftCamera.transform.position.y, 1);
	}

	[Fact]
	public void AdsRibbonHarnessShowsEachLayoutAndHides()
	{
		AdsRibbon ribbon = null;
		Engine.Build(() =>
		{
			ribbon = Host.Add<AdsRibbon>();
			new GameObject("Harness").AddComponent<AdsRibbon_TEST>().adsRibbon = ribbon;
		});
		Engine.Frames(1);
		// Alpha3 shows both the noads and video buttons, with noads at the left point, and Space
		// hides the panel and both buttons. Alpha2 then shows only the video buttons and Alpha1
		// only noads, each checked after a short wait.
		Press(KeyCode.Alpha3);
		Engine.Seconds(0.5f);
		Assert.True(ribbon.objOfNoadsButton.activeSelf && ribbon.objOfVideoButtons.activeSelf);
		Assert.Equal(ribbon.pointOfLeftAds.position, ribbon.objOfNoadsButton.transform.position);
		Press(KeyCode.Space);
		Assert.False(ribbon.objOfAdsPanel.activeSelf || ribbon.objOfNoadsButton.activeSelf || ribbon.objOfVideoButtons.activeSelf);
		Press(KeyCode.Alpha2);
		Engine.Seconds(0.3f);
		Assert.True(ribbon.objOfVideoButtons.activeSelf && !ribbon.objOfNoadsButton.activeSelf);
		Press(KeyCode.Alpha1);
		Engine.Seconds(0.3f);
		Assert.True(ribbon.objOfNoadsButton.activeSelf && !ribbon.objOfVideoButtons.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EndlessDebriefHarnessShowsAndHides()
	{
		DebriefEndlessLite debrief = null;
		Engine.Build(() =>
		{
			debrief = Host.Add<DebriefEndlessLite>();
			// One button is added so showing and hiding can be seen: it is visible 0.1 s after
			// start, D hides it and A shows it again.
			debrief.buttons.Add(GameplayScene.Child(debrief, "Replay"));
			new GameObject("Harness").AddComponent<DebriefEndlessLite_TEST>().debrief = debrief;
		});
		Engine.Frames(1);
		Engine.Seconds(0.1f);
		Assert.True(debrief.buttons[0].activeSelf);
		Press(KeyCode.D);
		Assert.False(debrief.buttons[0].activeSelf);
		Press(KeyCode.A);
		Engine.Seconds(0.1f);
		Assert.True(debrief.buttons[0].activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PassableDebriefHarnessShowsAndHides()
	{
		DebriefPassableLite debrief = null;
		Engine.Build(() =>
		{
			debrief = Host.Add<DebriefPassableLite>();
			debrief.buttons.Add(GameplayScene.Child(debrief, "Next"));
			// The passable debrief also needs a price aligner and a next button, and the next
			// button starts inactive.
			debrief.priceLabelAlignment = Engine.Fill(GameplayScene.Child(debrief, "Price").AddComponent<AlignObjectWithTextMesh>());
			debrief.nextButtonComponent = Engine.Fill(GameplayScene.Child(debrief, "Next button").AddComponent<Button3DSwapObject>());
			new GameObject("Harness").AddComponent<DebriefPassableLite_TEST>().debriefObject = debrief;
		});
		Engine.Frames(1);
		Assert.False(debrief.nextButtonComponent.isActive);
		// Alpha1 shows the panel and the Next button, and Space hides both.
		Press(KeyCode.Alpha1);
		Engine.Seconds(0.1f);
		Assert.True(debrief.panelAnimation.gameObject.activeSelf && debrief.buttons[0].activeSelf);
		Press(KeyCode.Space);
		Assert.False(debrief.panelAnimation.gameObject.activeSelf || debrief.buttons[0].activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CharacterTesterLogsAPhraseEvery301Frames()
	{
		new GameObject("Tester").AddComponent<CharacterTesterScript>();
		// After 300 quiet frames, the 301st adds exactly one log line.
		Engine.Frames(300);
		int before = Engine.Output.Count;
		Engine.Frames(1);
		Assert.Equal(before + 1, Engine.Output.Count);
	}

	[Fact]
	public void LevelRegistryTestLogsTheRegistry()
	{
		new GameObject("Registry").AddComponent<LevelregistryTest>();
		Engine.Frames(1);
		// One frame must log exactly these three lines and nothing else.
		Assert.Equal(new[] { "5", "PassableLevel05", "PassableLevel02" }, Engine.Output);
	}

	[Fact]
	public void ConstantRotationAddsTorqueEveryFrame()
	{
		ConstantRotationTEST spin = new GameObject("Spin").AddComponent<ConstantRotationTEST>();
		spin.rb = spin.gameObject.AddComponent<Rigidbody>();
		// Three frames with default settings leave z angular velocity at −0.9.
		Engine.Frames(3);
		Assert.Equal(-0.9f, spin.rb.angularVelocity.z, 3);
		// With deltaTime on and value 600, one 0.05 s frame must lower it by 600 × 0.05 × 0.02 =
		// 0.6, to −1.5.
		spin.deltaTime = true;
		spin.value = 600;
		Engine.Frames(1, 0.05f);
		Assert.Equal(-0.9f - 600 * 0.05f * 0.02f, spin.rb.angularVelocity.z, 3);
	}

	[Fact]
	public void AutoRotateTurnsByItsDegreesPerSecond()
	{
		MC_AutoRotate auto = new GameObject("Auto").AddComponent<MC_AutoRotate>();
		auto.rotation = new Vector3(0, 0, 90);
		// 90° per second on z for one second ends at 90°.
		Engine.Seconds(1);
		Assert.Equal(90, auto.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void RotationGameObjectTurnsAroundZByItsSpeed()
	{
		RotationGameObject rotation = new GameObject("Rotation").AddComponent<RotationGameObject>();
		rotation.speed = -45;
		Engine.Seconds(1);
		// −45° per second for one second reads as 315, since eulerAngles reports angles between 0
		// and 360.
		Assert.Equal(315, rotation.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void LinkCopiesItsTargetsLocalPose()
	{
		Link link = new GameObject("Follower").AddComponent<Link>();
		link.target = new GameObject("Leader").transform;
		link.target.localPosition = new Vector3(1, 2, 3);
		link.target.localEulerAngles = new Vector3(0, 0, 30);
		// Within two frames the follower copies the leader's local position and its 30° local z
		// rotation.
		Engine.Frames(2);
		Assert.Equal(new Vector3(1, 2, 3), link.transform.localPosition);
		Assert.Equal(30, link.transform.localEulerAngles.z, 3);
	}
}
