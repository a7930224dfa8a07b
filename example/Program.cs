/*
 * Reads option pairs from the arguments, creates the data folder, boots the game through
 * Scenes.Boot, then hands each line of standard input to Run. The loop ends on Host.quitRequested,
 * at the end of input, or on a line that is just "quit". Run skips blank lines and lines starting
 * with #, echoes each command, drives input through Host, and advances frames with Host.Frame.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: boots the game and runs the engine loop on commands read from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		PlayerControllerType controller = PlayerControllerType.Keyboard;
		string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
		// Arguments are read in pairs, so an unpaired last argument is skipped, and so is an
		// unknown flag together with its value.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--controller") {
				// Enum.Parse throws on a name that is not a PlayerControllerType member, and
				// nothing here catches it.
				controller = (PlayerControllerType)Enum.Parse(typeof(PlayerControllerType), args[i + 1]);
			} else if (args[i] == "--data") {
				dataPath = Path.GetFullPath(args[i + 1]);
			}
		}
		Directory.CreateDirectory(dataPath);
		Scenes.Boot(controller, dataPath);
		string line;
		// Host.quitRequested is tested before reading, so no further line is taken once quit is
		// asked for.
		while (!Host.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Run(line);
		}
		return 0;
	}

	/// <summary>
	/// Runs one command: wait S, key K [S], mouse DX DY, click, look YAW PITCH, button Type.Method.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return;
		}
		Host.Print("> " + line.Trim());
		switch (words[0]) {
		case "wait":
			Host.Run(Number(words[1]));
			break;
		case "key":
			// The key is held for S if S is given, otherwise for one frame, and the release gets a
			// frame of its own.
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
			Host.KeyDown(key);
			if (words.Length > 2) {
				Host.Run(Number(words[2]));
			} else {
				Host.Frame();
			}
			Host.KeyUp(key);
			Host.Frame();
			break;
		case "mouse":
			Host.SetMouseDelta(Number(words[1]), Number(words[2]));
			Host.Frame();
			break;
		case "click":
			Host.MouseDown(0);
			Host.Frame();
			Host.MouseUp(0);
			Host.Frame();
			break;
		case "look":
			// Pitch is negated because a positive x angle tilts the view down; "look 90 10" gives
			// Euler(-10, 90, 0).
			Camera.main.transform.localRotation = Quaternion.Euler(-Number(words[2]), Number(words[1]), 0);
			Host.Frame();
			break;
		case "button":
			string[] parts = words[1].Split('.');
			// The type is found by name in GameManager's assembly and located with
			// FindObjectOfType, built by reflection because T is only known at run time; the
			// method must be public, instance and parameterless.
			Type type = typeof(GameManager).Assembly.GetType(parts[0]);
			UnityEngine.Object target = type == null ? null : (UnityEngine.Object)typeof(UnityEngine.Object).GetMethod("FindObjectOfType", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
			if (target == null) {
				Host.Print("no " + parts[0]);
				break;
			}
			type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance).Invoke(target, null);
			Host.Frame();
			break;
		default:
			Host.Print("unknown command: " + words[0]);
			break;
		}
	}

	private static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}
}
