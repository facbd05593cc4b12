/*
 * Console driver for the built level: Main takes an optional mode name, control factor and level
 * number (defaults NORMALMODE, 2, 1), builds the scene, runs one frame and prints a state line
 * from Show. Each later input line goes to Run, which advances frames, sets the tilt or calls a
 * HUD or steering-wheel method by reflection. A failing line prints its exception message, the
 * loop carries on, and the state is reprinted after every line.
 */
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static string Show(HUDMenuEventListner hud)
	{
		GameplayScript gameplay = SingeltonGameplay<GameplayScript>.Instance;
		EVP.VehicleCameraController camera = gameplay.vehicleCameraController;
		Vector3 view = hud.CarEmptyBody ? hud.CarEmptyBody.transform.localEulerAngles : Vector3.zero;
		string popup = hud.TutorialContainer.gameObject.activeSelf ? "tutorial" : hud.LevelObjectivesContainer.gameObject.activeSelf ? "objectives" : "none";
		return string.Format("{0} | timer {1} | hits {2} | zones {3} | instruction '{4}' | throttle {5:0.00} brake {6:0.00} steer {7:0.00} | camera {8} distance {9} height {10} angles ({11}, {12}) | precision {13} {14} | popup {15} | music {16:0.00}",
			SingeltonBase<GameManager>.Instance.GetCurrentGameState(), hud.timerLabel.text, hud.numberOfHits.text, hud.ZoneLbl.text, hud.instructionLbl.enabled ? hud.instructionLbl.text : "",
			hud.target.throttleInput, hud.target.brakeInput, hud.target.steerInput, camera.mode, camera.smoothFollow.distance, camera.smoothFollow.height, view.x, view.y,
			hud.lblPrecisionValue.enabled ? hud.lblPrecisionValue.text : "off", hud.lblPrecisionValue.color, popup, GameObject.Find("SoundManager").GetComponent<AudioSource>().volume);
	}

	static void Run(HUDMenuEventListner hud, string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 0;
		// A blank line runs no frames and only reprints the state; a whole-line number such as 5
		// runs five frames, and a negative number runs none.
		if (words.Length == 0 || int.TryParse(line, out frames))
		{
			Engine.RunFrames(frames);
			return;
		}
		if (words[0] == "tilt")
		{
			Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
			return;
		}
		// The HUD is searched first, so a public method with the same name on both goes to the
		// HUD.
		foreach (object target in new object[] { hud, hud.steeringWheel })
		{
			MethodInfo method = target.GetType().GetMethod(words[0]);
			if (method == null)
			{
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			int next = 1;
			for (int i = 0; i < parameters.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (type == typeof(bool))
				{
					// A missing bool word means true: OnPress calls OnPress(true), and OnPress
					// false passes false.
					values[i] = next >= words.Length || bool.Parse(words[next++]);
				}
				else if (type == typeof(Vector2))
				{
					// A Vector2 takes two words, as in OnDrag 30 0.
					values[i] = new Vector2(float.Parse(words[next++]), float.Parse(words[next++]));
				}
				else if (type.IsPrimitive || type == typeof(string))
				{
					values[i] = Convert.ChangeType(words[next++], type);
				}
			}
			// DoNotWrapExceptions lets Main print the method's own exception message instead of a
			// TargetInvocationException's.
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
			return;
		}
		Console.WriteLine("No such line: type a number of frames, 'tilt X', or a method of the HUD or the steering wheel.");
	}

	public static void Main(string[] args)
	{
		Constants.GAME_MODE mode = args.Length > 0 ? Enum.Parse<Constants.GAME_MODE>(args[0]) : Constants.GAME_MODE.NORMALMODE;
		HUDMenuEventListner hud = Level.Build(mode, args.Length > 1 ? int.Parse(args[1]) : 2, args.Length > 2 ? int.Parse(args[2]) : 1);
		// One frame lets every Start run, so levelData is set and the state reads GAMEPLAY before
		// the first Show.
		Engine.RunFrames(1);
		Console.WriteLine(Show(hud));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(hud, line);
			}
			catch (Exception e)
			{
				Console.WriteLine("That line could not run: " + e.Message);
			}
			Console.WriteLine(Show(hud));
		}
	}
}
