// The start: `dotnet run --project player -- SCENE [--data DIR] < input.txt` builds the scene, then
// runs one frame of the engine stand-in's loop for each input line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

public static class Player
{
	const int FramesAfterInput = 5;

	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: player SCENE [--data DIR] [--platform NAME] [--set Script.field=value ...] < input.txt");
			return 2;
		}
		string data = "playerdata";
		List<string> inspector = new List<string>();
		for (int i = 1; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[i + 1];
			if (args[i] == "--set") inspector.Add(args[i + 1]);
			if (args[i] == "--platform") inspector.Add("platform=" + args[i + 1]);
		}
		return Run(args[0], data, ReadLines(Console.In), Console.Out, inspector.ToArray());
	}

	static IEnumerable<string> ReadLines(TextReader r)
	{
		string line;
		while ((line = r.ReadLine()) != null) yield return line;
	}

	// Builds the scene, runs a frame, then the input lines, then a few frames more.
	public static int Run(string scene, string dataFolder, IEnumerable<string> lines, TextWriter output, params string[] inspector)
	{
		Engine.Out = output;
		Engine.Reset(dataFolder);
		foreach (string item in inspector)
			if (item.StartsWith("platform=")) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), item.Substring(9));
		// The purchase check stays in force: no setting turns `paid` on.
		foreach (string item in inspector)
			if (item.Contains(".paid=")) output.WriteLine("(--set " + item + " refused: paid cannot be set, the purchase check stays in force)");
		Scenes.Register(Array.FindAll(inspector, item => !item.StartsWith("platform=") && !item.Contains(".paid=")));
		if (!Engine.HasScene(scene))
		{
			output.WriteLine("Unknown scene '" + scene + "'. Scenes: " + string.Join(", ", Scenes.Names));
			output.Flush();
			return 2;
		}
		Engine.LoadScene(scene);
		Engine.Frame();
		foreach (string line in lines)
		{
			if (Engine.QuitRequested) break;
			try { Do(line.Trim()); }
			catch (FormatException) { output.WriteLine("(cannot read input line: " + line + ")"); }
			catch (IndexOutOfRangeException) { output.WriteLine("(cannot read input line: " + line + ")"); }
		}
		for (int i = 0; i < FramesAfterInput && !Engine.QuitRequested; i++) Engine.Frame();
		if (Engine.QuitRequested) output.WriteLine("(application quit)");
		output.Flush();
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

	// Splits "NAME [N]" where NAME may hold spaces: a last word that is a number is N. A NAME in
	// double quotes is taken as it stands, so "" names a control without text or texture.
	static void Named(string kind, string rest)
	{
		int n = 1, sp = rest.LastIndexOf(' ');
		if (sp > 0 && int.TryParse(rest.Substring(sp + 1), NumberStyles.None, CultureInfo.InvariantCulture, out n)) rest = rest.Substring(0, sp).TrimEnd();
		else n = 1;
		if (rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"') rest = rest.Substring(1, rest.Length - 2);
		GUI.Command(kind, rest, n);
		Frame();
	}

	static void Frame() { if (!Engine.QuitRequested) Engine.Frame(); }

	static void Finger(Vector2 p, TouchPhase phase) { Fingers(phase, p); }

	static void Fingers(TouchPhase phase, params Vector2[] p)
	{
		if (Engine.QuitRequested) return;
		Input.SetFingers(phase, p);
		Engine.Frame();
	}

	// `drag` and `drag2`: each finger's start and end point (X1 Y1 X2 Y2, then X3 Y3 X4 Y4 for the
	// second finger), then FRAMES; the fingers go down, move in even steps and lift together.
	static void Drag(string[] a, int fingers)
	{
		Vector2[] from = new Vector2[fingers], to = new Vector2[fingers];
		for (int f = 0; f < fingers; f++)
		{
			from[f] = new Vector2(F(a[4 * f]), F(a[4 * f + 1]));
			to[f] = new Vector2(F(a[4 * f + 2]), F(a[4 * f + 3]));
		}
		int moves = Math.Max(1, I(a[4 * fingers]) - 2);
		Fingers(TouchPhase.Began, from);
		for (int i = 1; i <= moves; i++)
		{
			Vector2[] at = new Vector2[fingers];
			for (int f = 0; f < fingers; f++) at[f] = from[f] + (to[f] - from[f]) * ((float)i / moves);
			Fingers(TouchPhase.Moved, at);
		}
		Fingers(TouchPhase.Ended, to);
	}

	static void Do(string line)
	{
		if (line.Length == 0 || line.StartsWith("#")) return;
		int sp = line.IndexOf(' ');
		string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (verb)
		{
			case "wait":
				for (int i = 0, n = I(a[0]); i < n; i++) Frame();
				break;
			case "key":
				Input.PressKey(a[0]);
				Frame();
				break;
			case "click":
			case "type":
			case "slide":
				Named(verb, rest);
				break;
			case "tap":
				Finger(new Vector2(F(a[0]), F(a[1])), TouchPhase.Began);
				Finger(new Vector2(F(a[0]), F(a[1])), TouchPhase.Ended);
				break;
			case "hold":
			{
				Vector2 p = new Vector2(F(a[0]), F(a[1]));
				int frames = Math.Max(2, I(a[2]));
				Finger(p, TouchPhase.Began);
				for (int i = 0; i < frames - 2; i++) Finger(p, TouchPhase.Stationary);
				Finger(p, TouchPhase.Ended);
				break;
			}
			case "drag":
				Drag(a, 1);
				break;
			case "drag2":
				Drag(a, 2);
				break;
			case "show":
				Engine.Out.Write(GUI.Shown());
				Engine.Log("--");
				break;
			default:
				Engine.Log("(unknown input line: " + line + ")");
				break;
		}
	}
}
