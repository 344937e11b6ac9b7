/*
 * Feeds touches, clicks and keys through Engine and checks how the input components turn them into
 * events. The cases are 3D buttons hit-tested through the main camera, taps and swipes from
 * ScreenInputManager, and left, right and any-tap events that steer the hero in a gameplay scene.
 * Every touch or click is followed by a frame so the components see it in their update.
 */
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	[Fact]
	public void ButtonManagerHitTestsTouchesThroughTheCamera()
	{
		Button3DSwapObject swap = null;
		Button3DSwapSprite sprite = null;
		Button3DEmpty instant = null;
		Engine.Build(() =>
		{
			// The camera sits 10 units back on z, and three 1 × 1 buttons registered with the
			// Buttons manager sit at x = 0, 4 and −4.
			Host.Camera().transform.position = new Vector3(0, 0, -10);
			new GameObject("Buttons").AddComponent<Button3DManager>();
			swap = Engine.Fill(new GameObject("Play").AddComponent<Button3DSwapObject>());
			sprite = Engine.Fill(new GameObject("Back").AddComponent<Button3DSwapSprite>());
			sprite.transform.position = new Vector3(4, 0, 0);
			instant = new GameObject("Coins").AddComponent<Button3DEmpty>();
			instant.transform.position = new Vector3(-4, 0, 0);
			// eventOnTouch makes the Coins button fire on Began alone, with no release.
			instant.eventOnTouch = true;
			foreach (Button3D b in new Button3D[] { swap, sprite, instant })
			{
				b.bounds = new Vector2(1, 1);
				b.isActive = true;
				b.managerName = "Buttons";
			}
		});
		int played = 0, coins = 0;
		swap.someEvent.AddListener(() => played++);
		instant.someEvent.AddListener(() => coins++);
		Engine.Frames(1);
		// The point (960, 540) hits Play at the origin: the press shows the pressed object, and
		// the release restores the default and fires once.
		Engine.Touch(TouchPhase.Began, new Vector2(960, 540));
		Engine.Frames(1);
		Assert.True(swap.pressedObject.activeSelf && !swap.defaultObject.activeSelf);
		Engine.Touch(TouchPhase.Ended, new Vector2(960, 540));
		Engine.Frames(1);
		Assert.True(swap.defaultObject.activeSelf && !swap.pressedObject.activeSelf);
		Assert.Equal(1, played);
		Vector3 back = Camera.main.WorldToScreenPoint(sprite.transform.position);
		Engine.Touch(TouchPhase.Began, back);
		Engine.Frames(1);
		Assert.Same(sprite.pressedSprite, sprite.spriteRenderer.sprite);
		// Moving off Back to (10, 10) restores its default sprite.
		Engine.Touch(TouchPhase.Moved, new Vector2(10, 10));
		Engine.Frames(1);
		Assert.Same(sprite.defaultSprite, sprite.spriteRenderer.sprite);
		Engine.Touch(TouchPhase.Began, Camera.main.WorldToScreenPoint(instant.transform.position));
		Engine.Frames(1);
		Assert.Equal(1, coins);
		// A press and release at (960, 100) hit no button, so played stays at 1.
		Engine.Touch(TouchPhase.Began, new Vector2(960, 100));
		Engine.Touch(TouchPhase.Ended, new Vector2(960, 100));
		Engine.Frames(1);
		Assert.Equal(1, played);
	}

	[Fact]
	public void ScreenInputReportsTapsAndSwipesAndATapEndsWhereItIsReleased()
	{
		ScreenInputManager input = new GameObject("Swipes").AddComponent<ScreenInputManager>();
		input.minSwipeLength = 0.1f;
		string seen = "";
		input.touch.AddListener(() => seen += "T");
		input.swipeLeft.AddListener(() => seen += "L");
		input.swipeRight.AddListener(() => seen += "R");
		input.swipeUp.AddListener(() => seen += "U");
		input.swipeDown.AddListener(() => seen += "D");
		void Gesture(Vector2 _from, Vector2 _to, bool _moved)
		{
			Engine.Touch(TouchPhase.Began, _from);
			Engine.Frames(1);
			if (_moved) { Engine.Touch(TouchPhase.Moved, _to); Engine.Frames(1); }
			Engine.Touch(TouchPhase.Ended, _to);
			Engine.Frames(1);
		}
		// Unmoved gestures give T, and 600 px left gives L. Right gives R, y rising from 200 to
		// 900 gives U and falling gives D.
		Gesture(new Vector2(800, 500), new Vector2(800, 500), false);
		Gesture(new Vector2(800, 500), new Vector2(200, 500), true);
		Gesture(new Vector2(800, 500), new Vector2(800, 500), false);
		Gesture(new Vector2(200, 500), new Vector2(900, 500), true);
		Gesture(new Vector2(500, 200), new Vector2(500, 900), true);
		Gesture(new Vector2(500, 900), new Vector2(500, 200), true);
		Assert.Equal("TLTRUD", seen);
	}

	[Fact]
	public void TapsSplitIntoHalvesBelowTheTopFifthAndDriveTheHero()
	{
		OnPlayerTap tap = new GameObject("Taps").AddComponent<OnPlayerTap>();
		string seen = "";
		tap.onAnyTap.AddListener(() => seen += "A");
		tap.onLeftTap.AddListener(() => seen += "L");
		tap.onRightTap.AddListener(() => seen += "R");
		Engine.Frames(1);
		// (1500, 300) gives A then R, and (300, 300) gives A then L. (1500, 1000), high on the
		// screen, gives only A.
		foreach (Vector3 p in new[] { new Vector3(1500, 300), new Vector3(300, 300), new Vector3(1500, 1000) })
		{
			Engine.Click(p);
			Engine.Frames(1);
		}
		Assert.Equal("ARALA", seen);

		NewRun();
		GameplayScene s = GameplayScene.Launched(GameMode.Passable);
		// The hero spins at −6 on z. A tap high on the screen leaves it unchanged, and a left tap
		// halves it to −3.
		s.hero.rigidBodyComponent.angularVelocity = new Vector3(0, 0, -6);
		Engine.Click(new Vector3(1500, 1000));
		Engine.Frames(1);
		Assert.Equal(-6, s.hero.rigidBodyComponent.angularVelocity.z, 3);
		Engine.Click(new Vector3(300, 300));
		Engine.Frames(1);
		Assert.Equal(-3, s.hero.rigidBodyComponent.angularVelocity.z, 3);
		// With mobile input off and desktop input added, a click with button 1 halves it again, to
		// −1.5.
		MobileUserInput.instance.gameObject.SetActive(false);
		new GameObject("Desktop input").AddComponent<StandaloneUserInput>();
		Engine.Frames(1);
		Engine.Click(new Vector3(300, 300), 1);
		Engine.Frames(1);
		Assert.Equal(-1.5f, s.hero.rigidBodyComponent.angularVelocity.z, 3);
		// After landing, a tap sets vertical velocity to 40, and R removes the hero.
		s.Land();
		Engine.Click(new Vector3(300, 300));
		Engine.Frames(1);
		Assert.Equal(40, s.hero.rigidBodyComponent.velocity.y, 3);
		Engine.Key(KeyCode.R);
		Engine.Frames(1);
		Assert.True(s.hero == null);
		Assert.Empty(Engine.Exceptions);
	}
}
