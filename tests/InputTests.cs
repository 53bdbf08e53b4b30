using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	/// <summary>
	/// Steps one frame after setting the pointer, so input handlers see the change.
	/// </summary>
	private static void Mouse(float x, float y, bool pressed)
	{
		Host.SetMouse(new Vector2(x, y), pressed);
		Host.Step(Frame);
	}

	private static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		return touch;
	}

	/// <summary>
	/// The persistent objects get one frame to start before the menu loads.
	/// </summary>
	private void StartMenu()
	{
		Scenes.BuildPersistent();
		Host.Step(Frame);
		Application.LoadLevel("Menu");
		Host.Step(Frame);
	}

	/// <summary>
	/// The camera's lowest height over the seconds.
	/// </summary>
	private static float Lowest(float seconds)
	{
		float lowest = float.MaxValue;
		// Samples once per frame, so 0.6 s gives 36 samples.
		for (int frame = 0; frame < seconds * 60f; frame++)
		{
			Host.Step(Frame);
			lowest = Mathf.Min(lowest, Camera.main.transform.position.y);
		}
		return lowest;
	}

	[Fact]
	public void DeathCamera_FliesRoundThePlayerOnDeathAndOrbitsOnFatalDeath()
	{
		GameFacade game = StartGame(1);
		SwipeAndPinchZoom zoom = Camera.main.GetComponent<SwipeAndPinchZoom>();
		Seconds(2.1f);

		// Holding a nipper while taking a non-fatal hit makes its bonus icon show during the death
		// flight.
		game.player.bonuses.Add(new NipperBonus());
		game.playerController.hit(1);
		float lowest = Lowest(0.6f);
		Assert.True(zoom.PauseUpdate);
		Assert.Equal("dummy", Camera.main.transform.parent.name);
		Assert.NotNull(Named("bonusIcon"));
		lowest = Mathf.Min(lowest, Lowest(3f));
		Assert.Null(Named("bonusIcon"));
		Assert.False(zoom.PauseUpdate);
		Assert.Null(Camera.main.transform.parent);
		Assert.Null(Named("dummy"));
		Assert.Equal(52f, Camera.main.transform.eulerAngles.x, 3);
		// The flight must never go below ground, and it must end at least 3.5 high with the 52°
		// pitch that SmoothFollow sets.
		Assert.True(lowest > 0f);
		Assert.True(Camera.main.transform.position.y >= 3.5f);

		// Entering DeadState directly, twice, must not leave the camera under a dummy pivot.
		game.playerController.changeState(new DeadState(game.playerController), false);
		Seconds(2.5f);
		game.playerController.changeState(new DeadState(game.playerController), false);
		Seconds(4f);
		Assert.Null(Camera.main.transform.parent);
		Assert.Null(Named("dummy"));

		// A hit of 2 after the earlier hit of 1 is fatal, so the camera stays paused under an
		// orbiting dummy.
		game.playerController.hit(2);
		Seconds(5f);
		Assert.True(zoom.PauseUpdate);
		Transform dummy = Camera.main.transform.parent;
		float turned = dummy.eulerAngles.y;
		Seconds(1f);
		// The orbit turns 30° a second, wrapped into 0–360, so 345 becomes 15.
		Assert.Equal((turned + 30f) % 360f, dummy.eulerAngles.y, 0);
	}

	[Fact]
	public void CameraControl_DragPinchAndDoubleTapMoveTheCamera()
	{
		GameFacade game = StartGame(1);
		SwipeAndPinchZoom zoom = Camera.main.GetComponent<SwipeAndPinchZoom>();
		// Without smoothing, moves apply in the same frame, so positions can be asserted directly.
		zoom.smoothMotion = false;
		Seconds(0.3f);

		// A 50-pixel drag moves the camera 2 units, that is 25 pixels per unit.
		Mouse(640, 100, true);
		Mouse(650, 100, true);
		Mouse(690, 100, true);
		Assert.Equal(-2f, zoom.IdealMoveZ, 3);
		Assert.Equal(-2f, Camera.main.transform.position.x, 3);
		Seconds(0.2f);
		// isDrag outlasts the release for a short while, so that release is not taken as a tap
		// that walks the player.
		Mouse(690, 100, false);
		Assert.True(game.model.isDrag);
		Seconds(0.3f);
		Assert.False(game.model.isDrag);

		float height = Camera.main.transform.position.y;
		// The fingers spread from 200 to 240 pixels apart, and these 40 pixels lower the camera by
		// 0.2.
		Host.SetTouches(Finger(0, 500, 300, TouchPhase.Began), Finger(1, 700, 300, TouchPhase.Began));
		Host.Step(Frame);
		Host.SetTouches(Finger(0, 480, 300, TouchPhase.Moved), Finger(1, 720, 300, TouchPhase.Moved));
		Host.Step(Frame);
		Assert.True(game.model.isZooming);
		Assert.Equal(height - 0.2f, Camera.main.transform.position.y, 3);
		Host.SetTouches(Finger(0, 480, 300, TouchPhase.Ended), Finger(1, 720, 300, TouchPhase.Ended));
		Host.Step(Frame);
		Seconds(0.6f);
		Assert.False(game.model.isZooming);

		// Two quick clicks on one spot make a double tap that resets IdealMoveZ and sets
		// IdealMoveX to -4.
		Mouse(640, 100, true);
		Mouse(640, 100, false);
		Mouse(640, 100, true);
		Mouse(640, 100, false);
		Assert.Equal(0f, zoom.IdealMoveZ);
		Assert.Equal(-4f, zoom.IdealMoveX);

		// A disabled component must ignore drags.
		zoom.enabled = false;
		Seconds(0.3f);
		Mouse(640, 100, true);
		Mouse(650, 100, true);
		Mouse(690, 100, true);
		Assert.Equal(0f, zoom.IdealMoveZ);
	}

	[Fact]
	public void SwipePages_ADragMovesThePagesAndTheySettleOnAPage()
	{
		StartMenu();
		SwipeController pages = Find<SwipeController>();
		Seconds(0.3f);
		// The menu opens on page 2.
		Assert.Equal(2, pages.swipeCtrl.currentValue);

		Mouse(640, 600, true);
		Mouse(640, 400, true);
		// A 200-pixel drag moves page 1 to -57.5 × 0.6875 ≈ -39.53.
		Assert.Equal(-57.5f * (1.6875f - 1f), pages.obj[1].localPosition.y, 2);
		Mouse(640, 200, true);
		Mouse(640, 200, false);
		Seconds(2f);

		// After release the pages settle on page 1, with pages 57.5 apart.
		Assert.Equal(1, pages.swipeCtrl.currentValue);
		Assert.Equal(0f, pages.obj[1].localPosition.y, 1);
		Assert.Equal(57.5f, pages.obj[2].localPosition.y, 1);
	}

	private class Listener : IChangeSliderListener
	{
		public List<float> values = new List<float>();

		public void ChangeSliderValue(float value)
		{
			values.Add(value);
		}
	}

	[Fact]
	public void Slider_DragsTheDotClampedToTheLineAndTellsTheValue()
	{
		StartMenu();
		SliderController slider = Find<SliderController>();
		Listener listener = new Listener();
		slider.AddChangeSliderListener(listener);
		Host.Step(Frame);
		Assert.Equal(1f, slider.GetValue());
		Camera camera = Camera.main;

		// The line runs from x = -2 to 2. Pressing at -1 gives (-1 + 2) / 4 = 0.25, and x = 6
		// clamps to the end, giving 1.
		Vector3 press = camera.WorldToScreenPoint(new Vector3(-1f, -3f, 5f));
		Mouse(press.x, press.y, true);
		Assert.Equal(0.25f, slider.GetValue(), 3);
		Assert.Equal(-1f, slider.sliderDot.transform.position.x, 3);
		Vector3 beyond = camera.WorldToScreenPoint(new Vector3(6f, -3f, 5f));
		Mouse(beyond.x, beyond.y, true);
		Assert.Equal(1f, slider.GetValue(), 3);
		Assert.Equal(2f, slider.sliderDot.transform.position.x, 3);
		Mouse(beyond.x, beyond.y, false);
		// Moving without a press must report nothing, so the listener holds only the two dragged
		// values.
		Mouse(press.x, press.y + 200, false);
		Assert.Equal(new List<float> { 0.25f, 1f }, listener.values.ConvertAll(v => (float)System.Math.Round(v, 3)));
	}

	private class Receiver : MonoBehaviour
	{
		public List<bool> messages = new List<bool>();

		private void OnFire(bool pressed)
		{
			messages.Add(pressed);
		}
	}

	[Fact]
	public void GameButton_SendsTrueOnTouchAndFalseOnRelease()
	{
		GameObject cameraObject = new GameObject("camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		GameObject buttonObject = new GameObject("fire");
		buttonObject.transform.position = new Vector3(2f, 1f, 5f);
		buttonObject.AddComponent<tk2dSprite>();
		GameButton button = buttonObject.AddComponent<GameButton>();
		button.viewCamera = camera;
		button.target = receiver.gameObject;
		button.message = "OnFire";
		Host.Step(Frame);
		Vector2 on = camera.WorldToScreenPoint(buttonObject.transform.position);

		// A touch away from the button sends nothing.
		Host.SetTouches(Finger(3, 100, 100, TouchPhase.Began));
		Host.Step(Frame);
		Assert.Empty(receiver.messages);
		Host.SetTouches(Finger(4, on.x, on.y, TouchPhase.Began));
		Host.Step(Frame);
		// The button scales to 1.1 while held.
		Assert.Equal(1.1f, buttonObject.transform.localScale.x, 3);
		// An ending touch of another finger must not release the button. Only finger 4, which
		// pressed it, does.
		Host.SetTouches(Finger(5, on.x, on.y, TouchPhase.Ended));
		Host.Step(Frame);
		Host.SetTouches(Finger(4, on.x, on.y, TouchPhase.Ended));
		Host.Step(Frame);
		Assert.Equal(new List<bool> { true, false }, receiver.messages);
		Assert.Equal(1f, buttonObject.transform.localScale.x, 3);
	}

	[Fact]
	public void CameraPositing_PlacesAtAnEdgeOffsetOrAScreenFraction()
	{
		StartGame(1);
		Camera ui = GameFacade.instance.cameraUI.camera;
		// The screen is 1280 × 720, so the coin icon sits 40 pixels in from the top and right
		// edges.
		Assert.Equal(ui.ScreenToWorldPoint(new Vector3(1240f, 680f, 5f)), Named("coinIcon").transform.position);

		GameObject centred = new GameObject("centred");
		// The object stays inactive while fields are set, so CameraPositing places it on
		// activation with these values. 0.5, 0.5 is the screen centre (640, 360) at the object's
		// own depth of 7.
		centred.SetActive(false);
		centred.transform.position = new Vector3(0f, 0f, 7f);
		CameraPositing positing = centred.AddComponent<CameraPositing>();
		Host.Set(positing, "camera", ui);
		Host.Set(positing, "relativePositionX", 0.5f);
		Host.Set(positing, "relativePositionY", 0.5f);
		centred.SetActive(true);
		Host.Step(Frame);
		Assert.Equal(ui.ScreenToWorldPoint(new Vector3(640f, 360f, 7f)), centred.transform.position);
	}
}
