// The game's eight scenes, built in code from the project's classes and wired as the scene files
// would wire them (shared/DESIGN.md, "The scenes"). Art is blank placeholders.
using System;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// An action's index is its level number: Player loads level n by calling All[n], and Common is
	/// given the same n.
	/// </summary>
	public static readonly Action[] All = { Splash, Menu, Donut, Ingredients, Rolling, Frying, Plate, Decorate };
	// UnlockedArray's order, from chocolate on.
	public static readonly string[] Lists = { "Chocolate", "Cookies", "Fruits", "IcingDonutFull", "IcingDonutHole", "Lines", "ToppingDonutFull", "ToppingDonutHole" };
	/// <summary>
	/// The order gives ButtonNo 1 to 8 and the TouchObj fields that Ingredients fills.
	/// </summary>
	static readonly string[] Ingredient = { "Milk", "Sugar", "Butter", "Flour", "Salt", "BakingPowder", "Egg", "Blender" };
	/// <summary>
	/// One 100 by 100 opaque sprite is shared by all eight decorate items.
	/// </summary>
	static readonly Sprite placeholder = Blank ("placeholder", 100, 1);
	static readonly Texture2D biteMask = Blank ("bite", 20, 0).texture;

	// Item sprites are opaque white, the bite mask fully transparent.
	static Scenes () {
		// Registers 42 sprites under keys such as "Chocolate/1" to "Chocolate/4", "Plates/1" to
		// "Plates/4" and "Categories/1" to "Categories/6". Player.Assets sits outside the World,
		// so Player.Start keeps them.
		foreach (string path in Lists.Select (l => l + "/").Concat (new[] { "Plates/", "Categories/" }))
			for (int i = 1; i <= (path == "Categories/" ? 6 : 4); i++)
				Player.Assets [path + i] = Blank (path + i, 100, 1);
	}

	static Sprite Blank (string name, int size, float alpha) {
		var texture = new Texture2D (size, size);
		// Fills every pixel with the same colour, size × size of them.
		texture.SetPixels (Enumerable.Repeat (new Color (1, 1, 1, alpha), size * size).ToArray ());
		var sprite = Sprite.Create (texture, new Rect (0, 0, size, size), new Vector2 (0.5f, 0.5f), 100);
		sprite.name = name;
		return sprite;
	}

	static T Add<T> (GameObject go) where T : Component { return (T) go.AddComponent (typeof (T)); }
	static T New<T> (string name) where T : Component { return Add<T> (new GameObject (name)); }
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// The collider is a square centred on (x, y), so "tap NAME", which taps the object's position,
	/// always lands inside it.
	/// </summary>
	static GameObject Button (string name, float x, float y, float size = 160) {
		var go = new GameObject (name);
		Player.Box (go, x, y, size, size);
		return go;
	}

	/// <summary>
	/// Scenes are built with Player in building mode, so this prints nothing and sends no
	/// OnDisable.
	/// </summary>
	static GameObject Hidden (GameObject go) {
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// Only a positive width gives the style a background texture; without one it has none.
	/// </summary>
	static GUIStyle Style (string name, int width = 0, int height = 0) {
		var style = new GUIStyle { name = name };
		if (width > 0)
			style.normal.background = new Texture2D (width, height);
		return style;
	}

	// Styles "1" to rows, then the lock.
	static GUISkin Numbered (int rows) {
		// Numbered (4) gives the styles "1", "2", "3", "4" and "lock", in that order.
		return new GUISkin { customStyles = Enumerable.Range (1, rows).Select (i => Style (i.ToString ())).Append (Style ("lock")).ToArray () };
	}

	// The layout fields that the four scroller scripts share.
	static void Layout (dynamic list, int rows, Vector2 rowSize, Vector2 windowMargin) {
		// The list is dynamic, so these fields are bound by name only when the scene is built. A
		// script without one of them throws RuntimeBinderException then.
		list.optionsSkin = Numbered (rows);
		list.rowSelectedStyle = Style ("window");
		list.numRows = rows;
		list.rowSize = rowSize;
		list.windowMargin = windowMargin;
		list.buttonMargin = new Vector2 (10, 10);
	}

	/// <summary>
	/// Level 0, the splash, gets only the camera. Every later scene also gets an EscapeButton that
	/// knows its level and the screen name to log.
	/// </summary>
	static void Common (int level, string screen) {
		var camera = new GameObject ("Main Camera");
		Add<Camera> (camera);
		Add<bgMultiRes> (camera);
		if (level == 0)
			return;
		var escape = new GameObject ("EscapeButton");
		Add<EscapeButton> (escape).CurrentLevel = level;
		Add<GAScreenLog> (escape).screenName = screen;
	}

	// The first item of each list is open from the start, the others at 2, 3, ... donuts made.
	static void Unlocked () {
		var u = New<UnlockedArray> ("UnlockedArray");
		u.plates = new[] { 1, 2, 3, 4 };
		u.itemScroll = new[] { 1, 2, 3, 4, 5, 6 };
		// All eight item lists and plates hold one and the same array object.
		u.chocolate = u.cookie = u.fruit = u.icingDonutFull = u.icingDonutHole = u.lines = u.toppingDonutFull = u.toppingDonutHole = u.plates;
	}

	static void Splash () {
		Common (0, null);
		New<NextLevel> ("NextLevel");
		New<GoogleAnalytics> ("GoogleAnalytics");
		New<SoundPoolInit> ("SoundPoolInit");
		New<ChartBoostInit> ("ChartBoostInit");
		New<GamePlayedCount> ("GamePlayedCount");
		New<Purchased> ("Purchased");
		// The dialogue skin's label has a 600 by 700 background, followed by the Buy, Close and
		// text styles.
		New<InAppDialogue> ("InAppDialogue").newSkin = new GUISkin { label = Style ("label", 600, 700), customStyles = new[] { Style ("Buy", 250, 100), Style ("Close", 80, 80), Style ("text") } };
	}

	static void Menu () {
		Common (1, "MainMenu");
		New<Audio> ("Audio");
		// The ad object is made here and handed to ChartBoostCall as its GameObject.
		New<ChartBoostCall> ("ChartBoostCall").AdMobInt = New<AdMobInt> ("AdMobInt").gameObject;
		string[] names = { "Play", "RateUs", "MoreApps", "Sound" };
		var buttons = new GameObject [4];
		for (int i = 0; i < 4; i++)
			buttons [i] = Button (names [i], 360, 800 - 200 * i);
		// Only the Sound button is animated, and every Touch below is given it as SoundBtn.
		Add<Animator> (buttons [3]);
		for (int i = 0; i < 4; i++) {
			var touch = Add<Touch> (buttons [i]);
			touch.ButtonNo = i + 1;
			touch.SoundBtn = buttons [3];
		}
	}

	static void Donut () {
		Common (2, "SelectDonut");
		New<SoundInit> ("GamePlayM").SoundClip = Clip ("GamePlayMusic");
		// HoleDonut becomes ButtonNo 1 and FullDonut ButtonNo 2. Both ticks start hidden.
		GameObject[] donuts = { Button ("HoleDonut", 200, 640), Button ("FullDonut", 520, 640) };
		GameObject[] ticks = { Hidden (new GameObject ("HoleDonutTick")), Hidden (new GameObject ("FullDonutTick")) };
		for (int i = 0; i < 2; i++) {
			var select = Add<SelectDonut> (donuts [i]);
			select.ButtonNo = i + 1;
			select.HoleDonut = donuts [0];
			select.FullDonut = donuts [1];
			select.HoleDonutTick = ticks [0];
			select.FullDonutTick = ticks [1];
		}
	}

	static void Ingredients () {
		Common (3, "Ingredients");
		var g = new GameObject [8];
		for (int i = 0; i < 8; i++) {
			// Four columns of 180 and two rows of 200: Milk at (90, 1000), Flour at (630, 1000),
			// Salt at (90, 800) and Blender at (630, 800).
			g [i] = Button (Ingredient [i], 90 + 180 * (i % 4), 1000 - 200 * (i / 4));
			Add<Animator> (g [i]);
		}
		for (int i = 0; i < 8; i++) {
			var touch = Add<TouchObj> (g [i]);
			touch.ButtonNo = i + 1;
			touch.Milk = g [0];
			touch.Sugar = g [1];
			touch.Butter = g [2];
			touch.Flour = g [3];
			touch.Salt = g [4];
			touch.BakingPowder = g [5];
			touch.Egg = g [6];
			touch.Blender = g [7];
		}
		var bowl = new GameObject ("Bowl");
		Add<AudioSource> (bowl);
		var calls = Add<AnimCalls> (bowl);
		// The bowl is given every ingredient except Milk.
		calls.Sugar = g [1];
		calls.Butter = g [2];
		calls.Flour = g [3];
		calls.Salt = g [4];
		calls.BakingPowder = g [5];
		calls.Egg = g [6];
		calls.Blender = g [7];
		// Four clips, named Impact0 to Impact3.
		calls.Impact = Enumerable.Range (0, 4).Select (i => Clip ("Impact" + i)).ToArray ();
	}

	static void Rolling () {
		Common (4, "Rolling");
		var dough = new GameObject ("Dough");
		Add<Animator> (dough);
		Add<AudioSource> (dough);
		Add<Anim> (dough).Impact = Clip ("RollingDough");
		// The pin is ButtonNo 1, and its Flour field points at the dough.
		var pin = Add<TouchPin> (Button ("Pin", 360, 300));
		pin.ButtonNo = 1;
		pin.Flour = dough;
	}

	static void Frying () {
		Common (5, "Frying");
		var pan = new GameObject ("Pan");
		Add<Animator> (pan);
		var oil = new GameObject ("Oil");
		Add<Animator> (oil);
		Add<AudioSource> (oil);
		var call = Add<AnimCall> (oil);
		var full = Hidden (new GameObject ("DonutFull"));
		var hole = Hidden (new GameObject ("DonutHole"));
		var fry = Button ("FryBtn", 360, 200);
		Add<Animator> (fry);
		// The arrow starts hidden. Below, FryBtn is ButtonNo 1 and the arrow ButtonNo 2, and both
		// scripts hold FryBtn as Btn.
		var arrow = Hidden (Button ("Arrow", 620, 100));
		call.Arrow = arrow;
		call.Oil = oil;
		call.Impact = Clip ("OilSound");
		GameObject[] buttons = { fry, arrow };
		for (int i = 0; i < 2; i++) {
			var touch = Add<Tch> (buttons [i]);
			touch.ButtonNo = i + 1;
			touch.Pan = pan;
			touch.Oil = oil;
			touch.DonutFull = full;
			touch.DonutHole = hole;
			touch.Btn = fry;
		}
	}

	static void Plate () {
		Common (6, "SelectPlate");
		Unlocked ();
		var select = Button ("SelectPlate", 360, 300);
		var bg = Hidden (new GameObject ("bg"));
		var close = Button ("Close", 650, 1150);
		// Close and the plate list sit under bg, so while bg is inactive neither is active in the
		// hierarchy.
		Player.Parent (close, bg);
		var list = new GameObject ("PlateList");
		Player.Parent (list, bg);
		var plate = new GameObject ("Plate");
		Add<SpriteRenderer> (plate);
		Add<SubItemSpriteChange> (plate);
		var arrow = Hidden (Button ("RightArrow", 650, 100));
		var plates = Add<SubItemScroller> (list);
		// Category 0 with the path "Plates/" reads the four plate sprites registered under
		// "Plates/1" to "Plates/4".
		plates.itemCategoryNumber = 0;
		plates.pathString = "Plates/";
		plates.subItemGameObject = plate;
		plates.Bg = bg;
		plates.RightArrow = arrow;
		// Four rows of 200 by 200, with the window 540 down.
		Layout (plates, 4, new Vector2 (200, 200), new Vector2 (0, 540));
		GameObject[] buttons = { select, close, arrow };
		for (int i = 0; i < 3; i++) {
			// SelectPlate is ButtonNo 1, Close 2 and RightArrow 3, and each is given all three
			// shared objects.
			var touch = Add<TochDetect> (buttons [i]);
			touch.ButtonNo = i + 1;
			touch.bg = bg;
			touch.SelectPlate = select;
			touch.RightArrow = arrow;
		}
	}

	static void Decorate () {
		Common (7, "Decorate");
		Unlocked ();
		var plate = new GameObject ("Plate");
		Add<SpriteRenderer> (plate);
		var shown = New<j> ("j");
		shown.Plate = plate;
		shown.DonutFull = Hidden (new GameObject ("DonutFull"));
		shown.DonutHole = Hidden (new GameObject ("DonutHole"));
		var scroller = new GameObject ("Scroller");
		var categories = new GameObject ("Categories");
		Player.Parent (categories, scroller);
		var title = new GameObject ("Title");
		Add<SpriteRenderer> (title);
		Add<SubItemSpriteChange> (title);
		// ScrollerNo [1..8] are the lists; the items sit in the middle, between the lists above
		// and the categories below.
		var lists = new GameObject [9];
		// Slot 0 of lists stays null, so ScrollerNo [n] is list n.
		var items = new GameObject [8];
		for (int i = 0; i < 8; i++) {
			// Gives names such as "ChocolateList", all starting hidden under the scroller.
			lists [i + 1] = Hidden (new GameObject (Lists [i] + "List"));
			Player.Parent (lists [i + 1], scroller);
			// Each item is a hidden 100 square at the screen centre. Its sprite is set while
			// building, so nothing is printed.
			items [i] = Hidden (Button (Lists [i], 360, 640, 100));
			Add<SpriteRenderer> (items [i]).sprite = placeholder;
			Add<SubItemSpriteChange> (items [i]);
			Add<ItemDrag> (items [i]);
			Add<Eatable> (items [i]).dummyTexture = biteMask;
			var list = Add<SubItemScroller_2> (lists [i + 1]);
			// Category numbers run from 2 for chocolate to 9 for the topping with a hole; 0 is
			// plates and 1 the category row.
			list.itemCategoryNumber = i + 2;
			list.pathString = Lists [i] + "/";
			list.subItemGameObject = items [i];
			Layout (list, 4, new Vector2 (200, 200), new Vector2 (0, 440));
		}
		var rows = Add<SubItemScroller_1> (categories);
		rows.itemCategoryNumber = 1;
		rows.pathString = "Categories/";
		rows.subItemGameObject = title;
		// The whole array is handed over, null slot 0 included.
		rows.ScrollerNo = lists;
		// Six category rows, each 110 square.
		Layout (rows, 6, new Vector2 (110, 110), new Vector2 (0, 440));
		var categoryList = new GameObject ("CategoryList");
		Player.Parent (categoryList, scroller);
		var buttonList = Add<ItemButtonScroller> (categoryList);
		// Skip (1) drops the null slot, so this array holds the eight lists in Lists order.
		buttonList.subItemsArray = lists.Skip (1).ToArray ();
		Layout (buttonList, 8, new Vector2 (200, 100), new Vector2 (160, 155));
		// Done is ButtonNo 1 and visible; Eat (2) and MainMenu (3) start hidden.
		GameObject[] buttons = { Button ("Done", 620, 640, 100), Hidden (Button ("Eat", 620, 500, 100)), Hidden (Button ("MainMenu", 100, 500, 100)) };
		var adMob = New<AdMobInt> ("AdMobInt").gameObject;
		for (int i = 0; i < 3; i++) {
			var touch = Add<TouchButtons> (buttons [i]);
			touch.ButtonNo = i + 1;
			touch.AdMobInt = adMob;
			touch.DoneBtn = buttons [0];
			touch.EatBtn = buttons [1];
			touch.MainMenuBtn = buttons [2];
			touch.Scroller = scroller;
			touch.Chocolate = items [0];
			touch.Cookies = items [1];
			touch.Fruits = items [2];
			touch.IcingDonutFull = items [3];
			touch.IcingDonutHole = items [4];
			touch.Lines = items [5];
			touch.ToppingDonutFull = items [6];
			touch.ToppingDonutHole = items [7];
		}
	}
}
