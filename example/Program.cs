/*
 * Reads option pairs, starts the app scene and then reads commands from standard input, printing
 * each command's output. A command that throws prints the exception, and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the app as Unity would, then takes one typed command a line, each followed by a frame.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.Android;
		// The default sheet address is a file template whose {0} GoogleSheetsManager replaces with
		// a sheet's name, giving a path ending in sheets/Balance.csv.
		string sheets = "file://" + Path.GetFullPath("sheets") + "/{0}.csv";
		string prefs = Path.GetFullPath("playerprefs.json");
		bool microphone = true;
		// Options come in pairs, so a last option with no value is ignored; an unknown option ends
		// the program with code 2 before the scene starts.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--platform": platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
				case "--sheets": sheets = args[i + 1]; break;
				case "--prefs": prefs = Path.GetFullPath(args[i + 1]); break;
				// Any value other than "none" counts as a connected microphone.
				case "--microphone": microphone = args[i + 1] != "none"; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}

		AppScene.Start(platform, prefs, sheets);
		// This is set after Start, so the first frame has already run by then.
		Host.MicrophoneConnected = microphone;
		string line;
		// The loop stops at end of input, at "quit", or once Host reports a quit, which is checked
		// before each read.
		while (!Host.HasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.Write(Run(line.Trim()));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
		return 0;
	}

	/// <summary>
	/// Runs one command and the frames after it; returns what it prints.
	/// </summary>
	public static string Run(string command)
	{
		// Only the first space splits the command word from its argument, so the argument keeps
		// its own spaces.
		string[] words = command.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		string output = "";
		int frames = 1;
		switch (words[0])
		{
			case "":
				return "";
			case "click":
				// Find returns null on success, so the ?? goes on to tap the target it found.
				output = Find(rest, out GameObject target) ?? (Host.Tap(target) ? "" : "cannot click " + rest + ": hidden or disabled\n");
				break;
			case "type":
				string[] typed = rest.Split(' ', 2);
				output = Find(typed[0], out GameObject field) ?? Type(field, typed.Length > 1 ? typed[1] : "", typed[0]);
				break;
			case "choose":
				string[] chosen = rest.Split(' ');
				output = Find(chosen[0], out GameObject list) ?? Choose(list, int.Parse(chosen[1], CultureInfo.InvariantCulture), chosen[0]);
				break;
			case "wait":
				// Seconds are turned into frames: "wait 1" runs 30 frames, and "wait 0.01" rounds
				// to 0.
				frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / AppScene.Frame);
				break;
			case "back":
				Host.PressKey(KeyCode.Escape);
				break;
			case "gui":
				Host.PressGuiButton(rest);
				break;
			case "mic":
				Host.MicrophoneLevel = float.Parse(rest, CultureInfo.InvariantCulture);
				break;
			case "focus":
				Host.Focus(rest == "on");
				break;
			case "show":
				// The listing is taken before this command's frame runs.
				output = string.Join("\n", AppScene.Show()) + "\n";
				break;
			default:
				return "unknown command: " + command + "\n";
		}
		for (int i = 0; i < frames; i++)
		{
			Host.Frame(AppScene.Frame);
		}
		// A gui command reports a missing button only after its frame has run, replacing its
		// otherwise empty output.
		if (words[0] == "gui" && !Host.GuiButtonPressed)
		{
			output = "no GUI button " + rest + "\n";
		}
		return output;
	}

	private static string Find(string path, out GameObject target)
	{
		target = AppScene.Find(path);
		return target == null ? "cannot find " + path + "\n" : null;
	}

	private static string Type(GameObject target, string text, string path)
	{
		InputField field = target.GetComponent<InputField>();
		if (field == null || !target.activeInHierarchy)
		{
			return "cannot type into " + path + "\n";
		}
		field.text = text;
		// onEndEdit is raised with the new text, so its listeners see it as finished typing.
		field.onEndEdit.Invoke(text);
		return "";
	}

	private static string Choose(GameObject target, int value, string path)
	{
		Dropdown dropdown = target.GetComponent<Dropdown>();
		// Only an active dropdown and an index inside its options are accepted.
		if (dropdown == null || !target.activeInHierarchy || value < 0 || value >= dropdown.options.Count)
		{
			return "cannot choose " + value + " in " + path + "\n";
		}
		dropdown.value = value;
		return "";
	}
}
