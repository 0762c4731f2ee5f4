// Stand-in for the engine's player loop, part of the UnityEngine stand-in: it holds the world,
// builds the scenes that the host registers, and runs fixed frames of 1/30 s on the input that the
// host gives: Start, Update, animation events, coroutines, OnGUI, then a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn {

	// Everything the engine holds; Player.Start makes a fresh one.
	class World {
		internal readonly List<GameObject> objects = new List<GameObject> ();
		internal readonly List<Routine> routines = new List<Routine> ();
		internal readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();
		internal readonly Stack<Vector2> gui = new Stack<Vector2> ();
		internal readonly List<KeyValuePair<Rect, GUIStyle>> drawn = new List<KeyValuePair<Rect, GUIStyle>> ();
		internal IList<Action> scenes = new Action [0];
		internal TextWriter output = Console.Out;
		internal string prefsPath;
		// The labels drawn in this frame's OnGUI and in the last one's.
		internal HashSet<string> labels = new HashSet<string> (), shown = new HashSet<string> ();
		internal int frame, level = -1, pendingLevel = -1, width = 720, height = 1280;
		internal double time;
		internal bool building, quitted, paused, back, up;
		internal UnityEngine.Touch[] touches = new UnityEngine.Touch [0];
		internal Vector3 mouse;
		internal Vector2 down, upAt;
	}

	class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal double at;
	}

	public static class Player {
		public const float Step = 1f / 30;
		internal static World W = new World ();
		// Resources.Load finds what the host registers here under its path.
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object> ();

		public static bool Quitted { get { return W.quitted; } }
		// What the last frame's OnGUI placed, in screen rects with y from the top.
		public static IList<KeyValuePair<Rect, GUIStyle>> Drawn { get { return W.drawn; } }

		// A fresh world: reads the prefs file, then builds and wakes scene 0.
		public static void Start (IList<Action> scenes, string prefsPath, TextWriter output) {
			W = new World { scenes = scenes, prefsPath = prefsPath, output = output };
			if (File.Exists (prefsPath))
				foreach (var kv in File.ReadAllLines (prefsPath).Select (l => l.Split ('=')))
					W.prefs [kv [0]] = int.Parse (kv [1]);
			Load (0);
		}

		public static void SetScreen (int width, int height) { W.width = width; W.height = height; }

		// Places the object and gives it a BoxCollider2D of that size.
		public static void Box (GameObject go, float x, float y, float width, float height) {
			go.transform.position = new Vector3 (x, y, 0);
			((BoxCollider2D) go.AddComponent (typeof (BoxCollider2D))).size = new Vector2 (width, height);
		}

		public static void Parent (GameObject child, GameObject parent) { child.parent = parent; }

		public static void Print (string line) { if (!W.building) W.output.WriteLine (line); }

		internal static string Name (Object o) { return !o ? "none" : o.name == "" ? "(unnamed)" : o.name; }

		public static void Frame (UnityEngine.Touch[] touches = null, bool back = false, Action events = null) {
			if (W.quitted)
				return;
			W.time = W.frame++ / 30.0;
			W.touches = touches ?? new UnityEngine.Touch [0];
			W.back = back;
			W.up = false;
			if (W.touches.Length > 0) {
				var t = W.touches [0];
				W.mouse = t.position;
				W.upAt = new Vector2 (t.position.x, W.height - t.position.y);
				if (t.phase == TouchPhase.Began)
					W.down = W.upAt;
				W.up = t.phase == TouchPhase.Ended;
			}
			foreach (var b in Starts ())
				if (Live (b) && b.started)
					Call (b, "Update");
			if (events != null)
				events ();
			foreach (var r in W.routines.ToList ())
				if (W.time >= r.at - 1e-9)
					Resume (r);
			W.drawn.Clear ();
			(W.shown, W.labels) = (W.labels, new HashSet<string> ());
			foreach (var b in Starts ())
				if (Live (b)) {
					W.gui.Clear ();
					W.gui.Push (new Vector2 ());
					Call (b, "OnGUI");
				}
			if (W.pendingLevel >= 0)
				Load (W.pendingLevel);
		}

		// Start for the active scripts that have not had it, before Update and again before OnGUI,
		// so that one made active during Update gets no Update in that frame.
		static List<MonoBehaviour> Starts () {
			var list = W.objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in list)
				if (Live (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			return list;
		}

		static bool Live (MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

		static MethodInfo Method (Type t, string name) {
			for (; t != typeof (MonoBehaviour); t = t.BaseType) {
				var m = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m;
			}
			return null;
		}

		// Calls a script's method of that name, whatever its access; what it throws is printed.
		internal static object Call (MonoBehaviour b, string name) {
			var m = Method (b.GetType (), name);
			try {
				return m == null ? null : m.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Print (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " in " + b.GetType () + "." + name);
				return null;
			}
		}

		internal static void SendMessage (GameObject go, string name) {
			var receivers = go.components.OfType<MonoBehaviour> ().Where (b => Method (b.GetType (), name) != null).ToList ();
			if (receivers.Count == 0)
				Print ("SendMessage " + name + " has no receiver!");
			foreach (var b in receivers)
				StartCoroutine (b, Call (b, name) as IEnumerator);
		}

		// Runs the routine to its first yield; WaitForSeconds resumes it in the first frame at or
		// after that time, anything else in the next frame.
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			if (body == null)
				return;
			var r = new Routine { owner = owner, body = body };
			W.routines.Add (r);
			Resume (r);
		}

		static void Resume (Routine r) {
			bool more = false;
			try {
				more = Live (r.owner) && r.body.MoveNext ();
			} catch (Exception e) {
				Print (e.GetType ().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType ());
			}
			var wait = more ? r.body.Current as WaitForSeconds : null;
			r.at = W.time + (wait != null ? wait.seconds : Step / 2.0);
			if (!more)
				W.routines.Remove (r);
		}

		static void Wake (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (Live (b))
				Call (b, "OnEnable");
		}

		internal static void Added (Component c) {
			var b = c as MonoBehaviour;
			if (b != null && !W.building && c.gameObject.activeInHierarchy)
				Wake (b);
		}

		static List<GameObject> Below (GameObject root) {
			return W.objects.Where (o => { for (; o is not null; o = o.parent) if (ReferenceEquals (o, root)) return true; return false; }).ToList ();
		}

		// Objects that this makes active wake now; those it makes inactive get OnDisable.
		internal static void SetActive (GameObject go, bool value) {
			if (go.self == value)
				return;
			var before = Below (go).Where (o => o.activeInHierarchy).ToList ();
			go.self = value;
			Print (go.name + (value ? " active" : " inactive"));
			if (W.building)
				return;
			foreach (var o in value ? Below (go).Where (o => o.activeInHierarchy).ToList () : before)
				foreach (var b in o.components.OfType<MonoBehaviour> ().ToList ())
					if (value)
						Wake (b);
					else if (b.awoken)
						Call (b, "OnDisable");
		}

		internal static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go)
				foreach (var o in Below (go)) {
					o.destroyed = true;
					o.components.ForEach (c => c.destroyed = true);
					W.objects.Remove (o);
				}
		}

		internal static void SavePrefs () { File.WriteAllLines (W.prefsPath, W.prefs.Select (kv => kv.Key + "=" + kv.Value)); }

		// Destroys all but the DontDestroyOnLoad objects, builds the scene, then wakes its active
		// objects in creation order.
		static void Load (int level) {
			W.pendingLevel = -1;
			if (level < 0 || level >= W.scenes.Count || W.scenes [level] == null) {
				Print ("level " + level + " is missing");
				return;
			}
			foreach (var o in W.objects.Where (o => o.parent == null && !o.keep).ToList ())
				Destroy (o);
			Print ("level " + level + " loaded");
			W.level = level;
			int first = W.objects.Count;
			W.building = true;
			W.scenes [level] ();
			W.building = false;
			foreach (var b in W.objects.Skip (first).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ())
				if (Live (b))
					Wake (b);
		}
	}
}
