// Plays the engine's part, on the stand-in stubs/UnityEngine.cs: builds the scene that the scripts look
// up, then runs their frames at 1/60 s, driven a line at a time from standard input (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One frame's time step, 1/60 s, used for every frame that Program and the tests run.
	/// </summary>
	public const float FrameTime = 1 / 60f;

	/// <summary>
	/// Player.NewScene clears the static scene first, so calling this again gives a fresh start.
	/// The names and tags set here are the ones Run, State and the tests look objects up by.
	/// </summary>
	public static void BuildScene()
	{
		Player.NewScene();
		new GameObject("Direksiyon").AddComponent<Direksiyon>().direksiyonTexture = new Texture2D();
		// The second argument is the tag; State finds the car by the tag "Car".
		new GameObject("Car", "Car").AddComponent<CarControl>();
		Transform com = new GameObject("Com", "Com").transform;
		Transform backCam = new GameObject("backCam", "backCam").transform;
		// Com starts 1 unit above the origin, and backCam 1 above and 2 behind it along z.
		com.position = new Vector3(0, 1, 0);
		backCam.position = new Vector3(0, 1, -2);
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<CamSmoothFollow>();
		// The subclass adds nothing, so the base type is enough to set its target, distance and
		// height.
		CamSmoothFollow second = camera.AddComponent<CamSmoothFollow_2>();
		second.target = com;
		second.distance = 6;
		second.height = 2;
		CamSmoothFollow third = camera.AddComponent<CamSmoothFollow_3>();
		third.target = backCam;
		third.distance = 4;
		third.height = 1;
		new GameObject("UI").AddComponent<UIControl>();
		new GameObject("Camera Control").AddComponent<cameraControl>();
	}

	public static void Main()
	{
		BuildScene();
		// This first frame runs every script's Start before any input, so the first printed state
		// already reflects them.
		Player.Frame(FrameTime);
		string line;
		// Each input line prints one line: the state after the command, or "cannot read:" with the
		// line when Run rejects it. The program ends at end of input.
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? State() : "cannot read: " + line);
	}

	/// <summary>
	/// Returns false before running any frame when the words do not parse, so a rejected line
	/// leaves the scene and the frame count unchanged.
	/// </summary>
	static bool Run(string[] words)
	{
		if (words.Length == 0)
			return false;
		if (words[0] == "touch")
		{
			// Enum.IsDefined is needed because TryParse also accepts a number such as "7", which
			// names no phase. Invariant culture makes "1.5" parse the same on every machine. For
			// example, "touch began 290 311.5714" gives a Began touch at (290, 311.5714).
			if (words.Length != 4 || !Enum.TryParse(words[1], true, out TouchPhase phase) || !Enum.IsDefined(phase)
				|| !float.TryParse(words[2], CultureInfo.InvariantCulture, out float x) || !float.TryParse(words[3], CultureInfo.InvariantCulture, out float y))
				return false;
			// This replaces any held finger with this single one. After the frame, Player.Frame
			// keeps it as Stationary unless it Ended or was Canceled.
			Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = new Vector2(x, y) } };
			Player.Frame(FrameTime);
			return true;
		}
		if (words[0] == "frames")
		{
			// "frames 0" is accepted and only prints the state; a negative count is rejected.
			if (words.Length != 2 || !int.TryParse(words[1], out int count) || count < 0)
				return false;
			for (int i = 0; i < count; i++)
				Player.Frame(FrameTime);
			return true;
		}
		// A button: a public method of UIControl or cameraControl, with true or false where it takes one.
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		// UIControl is searched first, so a name declared on both types resolves to UIControl.
		// DeclaredOnly keeps out inherited methods such as ToString.
		MethodInfo button = typeof(UIControl).GetMethod(words[0], flags) ?? typeof(cameraControl).GetMethod(words[0], flags);
		// For a one-word command, pressed stays null, which Invoke takes as no arguments.
		object[] pressed = words.Length == 2 && bool.TryParse(words[1], out bool value) ? new object[] { value } : null;
		// The word count must equal the parameter count plus one. A second word must be true or
		// false, so "Car_Gas true" passes and "Car_Gas yes" fails.
		if (button == null || words.Length != button.GetParameters().Length + 1 || (words.Length == 2 && pressed == null))
			return false;
		// The script sits on the object that BuildScene created for its type.
		object script = GameObject.Find(button.DeclaringType == typeof(UIControl) ? "UI" : "Camera Control").GetComponent(button.DeclaringType);
		button.Invoke(script, pressed);
		Player.Frame(FrameTime);
		return true;
	}

	static string State()
	{
		GameObject camera = GameObject.Find("Main Camera");
		CamSmoothFollow first = camera.GetComponent<CamSmoothFollow>();
		CarControl car = GameObject.FindGameObjectWithTag("Car").GetComponent<CarControl>();
		// Reports the first enabled follower in the order 1, 2, 3, or 0 when none is enabled.
		int mode = first.enabled ? 1 : camera.GetComponent<CamSmoothFollow_2>().enabled ? 2 : camera.GetComponent<CamSmoothFollow_3>().enabled ? 3 : 0;
		Vector3 at = camera.transform.position;
		// Invariant formatting keeps a point as the decimal separator, so the output reads the
		// same in any culture.
		return FormattableString.Invariant($"wheel {GameObject.Find("Direksiyon").GetComponent<Direksiyon>().EgimiAl():0.##} drawn {GUI.drawnMatrix.angle:0.##} alpha {GUI.drawnColor.a:0.##} steer {car.steerInput:0.###} motor {car.motorInput} brake {car.brakeInput} gear {car.gearInput} camera {mode} view {GameObject.Find("Camera Control").GetComponent<cameraControl>().camID} distance {first.distance:0.##} at {at.x:0.##} {at.y:0.##} {at.z:0.##}");
	}
}
