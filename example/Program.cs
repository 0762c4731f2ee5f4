// The start: does the engine player's part. It registers the game's eight scenes with the engine
// stand-in, loads scene 0 and runs frames on the typed commands, one a line (see README.md).
using System;
using System.Globalization;
using StandIn;
using UnityEngine;

/// <summary>
/// Each command turns into whole frames of Player. A tap takes 2 frames, a drag takes 12 and a wait
/// takes one frame per 1/30 s.
/// </summary>
public static class Program {
	/// <summary>
	/// A drag is one Began frame, DragSteps Moved frames and one Ended frame.
	/// </summary>
	public const int DragSteps = 10;

	public static void Main (string[] args) {
		int at = Array.IndexOf (args, "--prefs");
		// The prefs path follows "--prefs". If that flag is missing or is the last argument,
		// "prefs.txt" is used.
		Player.Start (Scenes.All, at >= 0 && at + 1 < args.Length ? args [at + 1] : "prefs.txt", Console.Out);
		string line;
		// Input ends on a "quit" line, at the end of input, or once the game calls
		// Application.Quit.
		while (!Player.Quitted && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Run (line);
	}

	public static void Run (string line) {
		// A null separator splits on any whitespace, so repeated spaces give no empty words.
		string[] w = line.Split ((char[]) null, StringSplitOptions.RemoveEmptyEntries);
		try {
			if (w.Length == 0) {
			} else if (w [0] == "tap" && w.Length == 3) {
				Tap (new Vector2 (Number (w [1]), Number (w [2])));
			} else if (w [0] == "tap" && w.Length == 2) {
				Tap (Find (w [1]).transform.position);
			} else if (w [0] == "drag" && w.Length == 5) {
				var from = new Vector2 (Number (w [1]), Number (w [2]));
				// With "drag 0 0 100 50" the step is (10, 5). The Moved frames sit at (10, 5) to
				// (100, 50), each carrying that step as its delta.
				var step = new Vector2 ((Number (w [3]) - from.x) / DragSteps, (Number (w [4]) - from.y) / DragSteps);
				Player.Frame (new[] { Finger (from, TouchPhase.Began, new Vector2 ()) });
				for (int i = 1; i <= DragSteps; i++)
					Player.Frame (new[] { Finger (new Vector2 (from.x + step.x * i, from.y + step.y * i), TouchPhase.Moved, step) });
				Player.Frame (new[] { Finger (new Vector2 (Number (w [3]), Number (w [4])), TouchPhase.Ended, new Vector2 ()) });
			} else if (w [0] == "back" && w.Length == 1) {
				Player.Frame (back: true);
			} else if (w [0] == "event" && w.Length == 3) {
				var target = Find (w [1]);
				// The message is sent inside the frame, after every Update and before the
				// coroutines resume.
				Player.Frame (events: () => target.SendMessage (w [2]));
			} else if (w [0] == "wait" && w.Length == 2) {
				// "wait 1" gives 30 frames. "wait 0.01" rounds to none.
				for (int frames = (int) Math.Round (Number (w [1]) / Player.Step); frames > 0; frames--)
					Player.Frame ();
			} else {
				Player.Print ("unknown command: " + line.Trim () + " (tap X Y, tap NAME, drag X1 Y1 X2 Y2, back, event NAME METHOD, wait SECONDS, quit)");
			}
		} catch (FormatException e) {
			Player.Print ("bad line: " + line.Trim () + ": " + e.Message);
		}
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static GameObject Find (string name) {
		var go = GameObject.Find (name);
		if (!go)
			throw new FormatException ("no active object " + name);
		return go;
	}

	static UnityEngine.Touch Finger (Vector2 position, TouchPhase phase, Vector2 delta) {
		return new UnityEngine.Touch { position = position, deltaPosition = delta, deltaTime = Player.Step, phase = phase };
	}

	// One frame with the finger down, one with it up.
	static void Tap (Vector2 at) {
		Player.Frame (new[] { Finger (at, TouchPhase.Began, new Vector2 ()) });
		Player.Frame (new[] { Finger (at, TouchPhase.Ended, new Vector2 ()) });
	}
}
