// What the scripts do, run frame by frame through the example's scene. One class, as the stand-in's
// engine is static.
using System;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	// The wheel's centre in touch space at 1080 px high, and the parts of the scene.
	static readonly Vector2 centre = new Vector2(290, 1080 - 498.4286f - 270);
	readonly Direksiyon wheel;
	readonly CarControl car;
	readonly UIControl ui;
	readonly cameraControl view;
	readonly CamSmoothFollow[] modes;

	/// <summary>
	/// xUnit creates a new instance for each test, so every test rebuilds the scene. The frame run
	/// here lets each script's Start run before the test begins.
	/// </summary>
	public ScriptTests()
	{
		Program.BuildScene();
		wheel = GameObject.Find("Direksiyon").GetComponent<Direksiyon>();
		car = GameObject.Find("Car").GetComponent<CarControl>();
		ui = GameObject.Find("UI").GetComponent<UIControl>();
		view = GameObject.Find("Camera Control").GetComponent<cameraControl>();
		GameObject camera = GameObject.Find("Main Camera");
		modes = new[] { camera.GetComponent<CamSmoothFollow>(), camera.GetComponent<CamSmoothFollow_2>(), camera.GetComponent<CamSmoothFollow_3>() };
		Frames(1);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Player.Frame(Program.FrameTime);
	}

	/// <summary>
	/// Offsets are measured from the wheel's centre in touch space, where y points up. Its y,
	/// 311.5714, is 1080 minus the drawn rect's middle, 498.4286 + 270, in GUI space, where y
	/// points down.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches = new[] { new Touch { phase = phase, position = centre + new Vector2(x, y) } };
		Frames(1);
	}

	/// <summary>
	/// Gives the 1-based index of the first enabled follower, or 0 when none is enabled.
	/// </summary>
	int Mode() => Array.FindIndex(modes, m => m.enabled) + 1;

	[Fact]
	public void WheelTurnsUnderTheFingerAndEasesBack()
	{
		Assert.Equal(540, wheel.direksiyonEbat);
		Touch(TouchPhase.Began, 0, 100);
		Touch(TouchPhase.Moved, -100, 0);
		// The finger's vector from the centre turns from (0, 100) to (-100, 0), a quarter turn
		// anticlockwise, which the test expects as +90.
		Assert.Equal(90, wheel.EgimiAl(), 3);
		Touch(TouchPhase.Ended, -100, 0);
		Frames(1);
		// The release frame leaves the wheel at 90. The next frame eases it back by 200 degrees
		// per second times 1/60 s.
		Assert.Equal(90 - 200 / 60f, wheel.EgimiAl(), 3);
		Frames(27);
		// Twenty-seven easing frames take exactly 90 degrees; the 28th would overshoot, so this
		// checks that the wheel stops at 0 rather than turning past it.
		Assert.Equal(0, wheel.EgimiAl());
	}

	[Fact]
	public void WheelIsGrabbedOnlyOnItAndHeldToItsLimit()
	{
		// This touch starts 300 from the centre, beyond the 270 radius of the 540-wide wheel, so
		// the drag that follows must not turn it.
		Touch(TouchPhase.Began, 300, 0);
		Touch(TouchPhase.Moved, 0, -100);
		Assert.Equal(0, wheel.EgimiAl());
		Touch(TouchPhase.Began, 0, 100);
		// Each pass is a full clockwise circle in quarter steps, 720 degrees over both passes, far
		// beyond the limit the wheel is expected to hold.
		for (int turn = 0; turn < 2; turn++)
		{
			Touch(TouchPhase.Moved, 100, 0);
			Touch(TouchPhase.Moved, 1, -100);
			Touch(TouchPhase.Moved, -100, 0);
			Touch(TouchPhase.Moved, -1, 100);
		}
		Assert.Equal(-wheel.maksimumDonusAcisi, wheel.EgimiAl());
	}

	[Fact]
	public void WheelIsDrawnTurnedAboutItsCentre()
	{
		wheel.deltaPivot = new Vector2(5, 0);
		Touch(TouchPhase.Began, 0, 100);
		Touch(TouchPhase.Moved, 100, 0);
		// The rect's x of 20 is 290 minus half the 540 width, and 540 is direksiyonEbat.
		Assert.Equal((20, 498.429f, 540, 540), (GUI.drawnRect.x, MathF.Round(GUI.drawnRect.y, 3), GUI.drawnRect.width, GUI.drawnRect.height));
		Assert.Equal(90, GUI.drawnMatrix.angle, 3);
		// The pivot is the rect's centre shifted by deltaPivot: 290 + 5 across and 768.4286 down,
		// in GUI space.
		var pivot = new System.Numerics.Vector2(295, 768.4286f);
		Assert.True(System.Numerics.Vector2.Distance(pivot, System.Numerics.Vector2.Transform(pivot, GUI.drawnMatrix.m)) < 1e-3);
		Assert.Equal(0.47f, GUI.drawnColor.a);
		// The script is expected to restore GUI.matrix after drawing.
		Assert.Equal(System.Numerics.Matrix3x2.Identity, GUI.matrix.m);
	}

	[Fact]
	public void WheelSteersTheCar()
	{
		Touch(TouchPhase.Began, 0, 100);
		Touch(TouchPhase.Moved, 100, 0);
		// The steering input is expected to be the wheel angle over 200, so 90 degrees gives 0.45.
		Assert.Equal(90 / 200f, car.steerInput, 3);
	}

	[Fact]
	public void PedalsSetTheCarsInputs()
	{
		ui.Car_Reverse(true);
		ui.Car_Brake(true);
		Frames(1);
		Assert.Equal((1f, 1f, -1f), (car.motorInput, car.brakeInput, car.gearInput));
		ui.Car_Reverse(false);
		ui.Car_Brake(false);
		ui.Car_Gas(true);
		// No frame runs between the presses and this check, so the pedal calls are expected to set
		// the inputs at once.
		Assert.Equal((1f, 0f, 1f), (car.motorInput, car.brakeInput, car.gearInput));
		ui.Car_Gas(false);
		Assert.Equal(0, car.motorInput);
	}

	[Fact]
	public void GearToggleHoldsUntilToggledBack()
	{
		ui.Car_Gear();
		ui.Car_Gas(true);
		Frames(2);
		Assert.Equal(-1, car.gearInput);
		ui.Car_Gear();
		Frames(1);
		Assert.Equal(1, car.gearInput);
		// No car yet: the gear and the pedals wait for it.
		Program.BuildScene();
		GameObject.Find("Car").tag = "Untagged";
		Frames(1);
		GameObject.Find("UI").GetComponent<UIControl>().Car_Gas(true);
	}

	[Fact]
	public void CameraModesCycleAndTheStoredOneIsApplied()
	{
		Assert.Equal(1, Mode());
		foreach (int next in new[] { 2, 3, 1 })
		{
			ui.Camera_Change();
			Frames(1);
			Assert.Equal(next, Mode());
		}
		// A value stored under "Camera" is expected to take effect on the next frame.
		PlayerPrefs.SetInt("Camera", 3);
		Frames(1);
		Assert.Equal(3, Mode());
	}

	[Fact]
	public void CameraResetLasts()
	{
		ui.Camera_Change();
		ui.Camera_Change();
		ui.Camera_Reset();
		Frames(3);
		Assert.Equal(1, Mode());
	}

	[Fact]
	public void ViewpointsCycleOverTheTwoPivots()
	{
		Transform com = GameObject.FindGameObjectWithTag("Com").transform;
		Assert.Equal((0, com), (view.camID, modes[0].target));
		Assert.Equal(10 / 60f, modes[0].distance, 3);
		view.cameraButtonClick();
		Frames(1);
		Assert.Equal((1, com), (view.camID, modes[0].target));
		view.cameraButtonClick();
		Frames(1);
		Assert.Equal((2, GameObject.FindGameObjectWithTag("backCam").transform), (view.camID, modes[0].target));
		view.cameraButtonClick();
		Assert.Equal(0, view.camID);
		view.rotateCamera();
		// One call turns Com by 1 degree about y, so forward.x is sin 1°, about 0.01745, which
		// matches Deg2Rad to three places.
		Assert.Equal(Mathf.Deg2Rad, com.forward.x, 3);
	}

	[Fact]
	public void CameraFollowsBehindAndAboveItsTarget()
	{
		Transform com = GameObject.FindGameObjectWithTag("Com").transform;
		for (int i = 0; i < 90; i++)
			view.rotateCamera();
		// Each frame closes 1/60 of the gap, leaving (59/60)^1500, about e^-25, of it. Ninety
		// turns point Com's forward along +x, so the camera settles at Com's (0, 1, 0) moved 10
		// back along x and 5 up, at (-10, 6, 0).
		Frames(1500);
		Transform camera = modes[0].transform;
		Assert.Equal(-10, camera.position.x, 3);
		Assert.Equal(6, camera.position.y, 3);
		Assert.Equal(0, camera.position.z, 3);
		// Facing the target, 10 ahead and 5 below.
		Assert.Equal(2, camera.forward.x / -camera.forward.y, 3);
	}
}
