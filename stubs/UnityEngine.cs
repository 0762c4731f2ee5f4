// Stand-in for the Unity 4 engine (UnityEngine): only the members that the game's scripts call,
// with the engine behaviour they rely on (shared/DESIGN.md, "The engine stand-in"). It draws and
// plays nothing: each effect is printed as one plain line. The player loop that the example drives
// is StandIn.Player, in Player.cs beside this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine {

	public class Object {
		public string name = "";
		internal bool destroyed;

		// A destroyed Object is false and equals null, as in the engine.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return (a && b) ? ReferenceEquals (a, b) : (bool) a == (bool) b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return this == other as Object; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) {
			if (obj is GameObject && obj)
				Player.Print (obj.name + " destroyed");
			// The object counts as destroyed at once, while Unity destroys it only after the
			// current update loop.
			Player.Destroy (obj);
		}
		/// <summary>
		/// Only a GameObject is accepted here; a component throws InvalidCastException, while Unity
		/// keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject) target).keep = true; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal GameObject parent;
		internal bool self = true, keep;

		public GameObject (string name) {
			this.name = name;
			Player.W.objects.Add (this);
			AddComponent (typeof (Transform));
		}

		public Transform transform { get { return (Transform) components [0]; } }
		public bool activeInHierarchy { get { return self && (parent == null || parent.activeInHierarchy); } }
		public Collider2D collider2D { get { return (Collider2D) GetComponent (typeof (Collider2D)); } }

		public Component AddComponent (Type componentType) {
			var c = (Component) Activator.CreateInstance (componentType);
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			// Unity runs Awake inside AddComponent on an active object; here, while a scene is
			// being built, it waits until the build ends.
			Player.Added (c);
			return c;
		}

		// Finds components of inactive objects too.
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public static GameObject Find (string name) { return Player.W.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		public void SetActive (bool value) { Player.SetActive (this, value); }
		public void SendMessage (string methodName) { Player.SendMessage (this, methodName); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return (AudioSource) GetComponent (typeof (AudioSource)); } }
		public Collider2D collider2D { get { return (Collider2D) GetComponent (typeof (Collider2D)); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Player.StartCoroutine (this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine ((IEnumerator) Player.Call (this, methodName)); }
	}

	public class ExecuteInEditMode : Attribute {}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains (Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { t = Math.Clamp (t, 0f, 1f); return a + (b - a) * t; }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static int FloorToInt (float f) { return (int) Math.Floor (f); }
	}

	public static class Time {
		public static float time { get { return (float) Player.W.time; } }
		/// <summary>
		/// This is always exactly 1/30 s, while Unity's delta time varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return Player.Step; } }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width { get { return Player.W.width; } }
		public static int height { get { return Player.W.height; } }
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input {
		public static int touchCount { get { return Player.W.touches.Length; } }
		public static Touch[] touches { get { return (Touch[]) Player.W.touches.Clone (); } }
		public static Touch GetTouch (int index) { return Player.W.touches [index]; }
		public static Vector3 mousePosition { get { return Player.W.mouse; } }
		public static bool GetMouseButtonDown (int button) { return button == 0 && touchCount > 0 && GetTouch (0).phase == TouchPhase.Began; }
		public static bool GetKeyDown (KeyCode key) { return key == KeyCode.Escape && Player.W.back; }
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Player.W.level; } }
		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) { Player.W.pendingLevel = index; }
		public static void OpenURL (string url) { Player.Print ("open url " + url); }
		public static void Quit () { Player.Print ("quit"); Player.W.quitted = true; }
	}

	public static class Debug {
		public static void Log (object message) { Player.Print ("log: " + message); }
	}

	// Int values kept in the file that the host names, written on every change.
	public static class PlayerPrefs {
		public static bool HasKey (string key) { return Player.W.prefs.ContainsKey (key); }
		public static int GetInt (string key) { int value; return Player.W.prefs.TryGetValue (key, out value) ? value : 0; }
		public static void SetInt (string key, int value) {
			Player.W.prefs [key] = value;
			Player.Print ("prefs " + key + " = " + value);
			Save ();
		}
		public static void Save () { Player.SavePrefs (); }
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			Object asset;
			return Player.Assets.TryGetValue (path, out asset) && systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
		}
	}

	public class Camera : Component {
		public float aspect;
		/// <summary>
		/// This takes the first active object that has a Camera, where Unity looks for the camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera) Player.W.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent (typeof (Camera))).FirstOrDefault (c => c); } }
		// World units are screen pixels.
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
	}

	public class Animator : Component {
		public void SetTrigger (string name) { Player.Print (this.name + " trigger " + name); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play () { Player.Print (name + " plays " + Player.Name (clip) + (loop ? " looping" : "")); }
		public void PlayOneShot (AudioClip clip) { Player.Print (name + " plays once " + Player.Name (clip)); }
		public void Stop () { Player.Print (name + " stops"); }
	}

	public static class AudioListener {
		public static bool pause {
			get { return Player.W.paused; }
			set { if (value != Player.W.paused) Player.Print ("audio listener " + (value ? "paused" : "unpaused")); Player.W.paused = value; }
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		internal readonly Color[] pixels;
		public Texture2D (int width, int height) { this.width = width; this.height = height; pixels = new Color [width * height]; }
		// Coordinates outside the texture repeat it, as the default wrap mode does.
		int At (int x, int y) { return (y % height + height) % height * width + (x % width + width) % width; }
		public Color GetPixel (int x, int y) { return pixels [At (x, y)]; }
		public void SetPixel (int x, int y, Color color) { pixels [At (x, y)] = color; }
		public void SetPixels (Color[] colors) { Array.Copy (colors, pixels, pixels.Length); }
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) {
			var block = new Color [blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy (pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void Apply () { Player.Print ("texture " + width + "x" + height + " applied, " + pixels.Count (p => p.a == 0) + " pixels transparent"); }
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		/// <summary>
		/// The pivot and pixels per unit are dropped, and the sprite's name stays empty.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class SpriteRenderer : Component {
		Sprite shown;
		public Sprite sprite {
			get { return shown; }
			set { if (value != shown) Player.Print (name + " shows sprite " + Player.Name (value)); shown = value; }
		}
	}

	public class Collider2D : Component {
		public bool enabled = true;
	}

	// A box of the size that the host gives, centred on transform.position.
	public class BoxCollider2D : Collider2D {
		internal Vector2 size;
		internal bool Holds (Vector2 p) { return Math.Abs (p.x - transform.position.x) <= size.x / 2 && Math.Abs (p.y - transform.position.y) <= size.y / 2; }
	}

	public static class Physics2D {
		public static Collider2D[] OverlapPointAll (Vector2 point) {
			return Player.W.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<BoxCollider2D> ()).Where (c => c.enabled && c.Holds (point)).ToArray<Collider2D> ();
		}
		// The last created when several hold the point.
		public static Collider2D OverlapPoint (Vector2 point) { return OverlapPointAll (point).LastOrDefault (); }
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState ();
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle label;
		public GUIStyle[] customStyles;
		/// <summary>
		/// A missing name throws InvalidOperationException here, while Unity logs a warning and
		/// returns GUIStyle.none.
		/// </summary>
		public GUIStyle GetStyle (string styleName) { return styleName == "label" ? label : customStyles.First (s => s.name == styleName); }
	}

	// Immediate-mode GUI: rects are placed inside the current window, group or scroll view, with y
	// counted from the top of the screen. Nothing is drawn; Player.Drawn lists what was placed.
	public static class GUI {
		public delegate void WindowFunction (int id);

		static Rect Place (Rect r, GUIStyle style) {
			r.x += Player.W.gui.Peek ().x;
			r.y += Player.W.gui.Peek ().y;
			Player.W.drawn.Add (new KeyValuePair<Rect, GUIStyle> (r, style));
			return r;
		}

		public static void Window (int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			BeginGroup (clientRect, text, style);
			func (id);
			EndGroup ();
		}

		public static void BeginGroup (Rect position, string text, GUIStyle style) {
			Rect r = Place (position, style);
			Player.W.gui.Push (new Vector2 (r.x, r.y));
		}

		public static void EndGroup () { Player.W.gui.Pop (); }

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) {
			return BeginScrollView (position, scrollPosition, viewRect, false, false);
		}

		// Clamps the scroll position to the content, as the engine does, and returns it.
		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			scrollPosition.x = Math.Clamp (scrollPosition.x, 0, Math.Max (0, viewRect.width - position.width));
			scrollPosition.y = Math.Clamp (scrollPosition.y, 0, Math.Max (0, viewRect.height - position.height));
			Rect r = Place (position, null);
			Player.W.gui.Push (new Vector2 (r.x - scrollPosition.x, r.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView () { Player.W.gui.Pop (); }

		public static void Label (Rect position, string text, GUIStyle style) {
			Place (position, style);
			// Printed when it appears: not drawn in the last frame's OnGUI.
			if (Player.W.labels.Add (text) && !Player.W.shown.Contains (text))
				Player.Print ("label: " + text.Replace ('\n', ' '));
		}

		// True when a touch went down and came up inside this button.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect r = Place (position, style);
			return Player.W.up && r.Contains (Player.W.down) && r.Contains (Player.W.upAt);
		}
	}

	public class AndroidJavaObject {
		public void Call (string methodName, params object[] args) { Player.Print ("android: " + methodName + "(" + string.Join (", ", (args ?? new object[] { null }).Select (a => a ?? "null")) + ")"); }
		/// <summary>
		/// This only prints the call and returns the type's default, so for example playSound gives
		/// 0, unlike a real Java result.
		/// </summary>
		public ReturnType Call<ReturnType> (string methodName, params object[] args) { Call (methodName, args); return default (ReturnType); }
	}

	// UnityPlayer's "currentActivity" is the stand-in of the game's activity: it prints each call.
	public class AndroidJavaClass : AndroidJavaObject {
		readonly string className;
		public AndroidJavaClass (string className) { this.className = className; }
		public FieldType GetStatic<FieldType> (string fieldName) {
			return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (FieldType) (object) new AndroidJavaObject () : default (FieldType);
		}
	}
}
