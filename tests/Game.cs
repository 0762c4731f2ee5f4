// Plays the game through the example's scenes in this process: each Start is a new run of the app
// (the game's statics as at load, a new engine world from scene 0), on this game's prefs file, and
// each call gives back the lines printed meanwhile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public sealed class Game {
	public readonly string Prefs = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".prefs");
	readonly StringWriter output = new StringWriter ();
	int read;

	// The game's statics as at load (a collection as a new empty one).
	static readonly List<(FieldInfo, object)> atLoad = typeof (AppController).Assembly.GetTypes ()
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).Select (f => (f, f.GetValue (null))).ToList ();

	public List<string> Start () {
		foreach (var (f, value) in atLoad)
			f.SetValue (null, value == null || f.FieldType.IsValueType ? value : Activator.CreateInstance (value.GetType ()));
		Player.Start (Scenes.All, Prefs, output);
		return Take ();
	}

	public List<string> Run (params string[] lines) {
		foreach (var line in lines)
			Program.Run (line);
		return Take ();
	}

	// Starts and plays the usual way to that level, until its scripts have started.
	public List<string> Reach (int level, string donut = "HoleDonut") {
		Start ();
		return Run (Round (level, donut));
	}

	// From the splash or the menu to that level.
	public static string[] Round (int level, string donut = "HoleDonut") {
		string[][] steps = {
			new[] { "wait 7.1" },
			new[] { "tap Play" },
			new[] { "tap " + donut, "wait 3" },
			new[] { "event Bowl LoadNxtLevel", "wait 2" },
			new[] { "event Dough LoadNxtLevel" },
			new[] { "event Oil EnableArrow", "wait 3", "tap Arrow" },
			new[] { "tap SelectPlate", "tap 100 640", "tap RightArrow" } };
		return steps.Take (level).SelectMany (s => s).Append ("wait 0.1").ToArray ();
	}

	List<string> Take () {
		string all = output.ToString ();
		var lines = all.Substring (read).Split ('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList ();
		read = all.Length;
		return lines;
	}
}
