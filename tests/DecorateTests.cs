/*
 * Checks the plate and decorating scenes, levels 6 and 7. Each test drives a Game with scripted
 * taps, drags and waits, then compares the lines it prints, the AppController statics and the
 * engine objects. Every Reach restarts from scene 0 on the same prefs file. So counts written by
 * Played, or stored by an earlier round or purchase, carry into the next Reach of that game.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class DecorateTests {
	/// <summary>
	/// The test compares this as a whole printed line, so the double spaces are part of it. Game
	/// trims each line only at its ends, and Assert.Contains matches whole entries.
	/// </summary>
	const string Dialogue = "label: Make 1 more Donut  to unlock this item or  pay $0.99 to unlock  all game content";

	/// <summary>
	/// Returns the names from Scenes.Lists whose "&lt;name&gt;List" object GameObject.Find can
	/// find, in Scenes.Lists order. The tests expect exactly one, so opening a category must hide
	/// the other lists.
	/// </summary>
	static string[] ShownLists () { return Scenes.Lists.Where (n => GameObject.Find (n + "List")).ToArray (); }
	/// <summary>
	/// Counts drawn entries whose object is named lock. Zero means every item of the shown list is
	/// open.
	/// </summary>
	static int Locks () { return Player.Drawn.Count (d => d.Value != null && d.Value.name == "lock"); }
	/// <summary>
	/// Reads the named object's current sprite texture, so the tests can check pixel alpha after a
	/// bite.
	/// </summary>
	internal static Texture2D Bitten (string item) { return ((SpriteRenderer) GameObject.Find (item).GetComponent (typeof (SpriteRenderer))).sprite.texture; }

	/// <summary>
	/// Writes the prefs before the game starts, so the next Reach begins with these played and
	/// purchased counts. The menu tests show that the splash reads an existing file without
	/// rewriting it.
	/// </summary>
	static Game Played (int played, int purchased = 0) {
		var game = new Game ();
		File.WriteAllText (game.Prefs, "Purchased=" + purchased + "\nPlayed=" + played + "\n");
		return game;
	}

	[Fact]
	public void APlateChosenInThePlateSceneShowsOnTheDecoratingScene () {
		var game = new Game ();
		game.Reach (6);
		Assert.Contains ("bg active", game.Run ("tap SelectPlate"));
		// The opener's collider is off while the list is open. The later tap on SelectPlate after
		// Close shows it is turned back on.
		Assert.False (GameObject.Find ("SelectPlate").collider2D.enabled);
		Assert.Equal (new[] { "android: playSound(0, False)", "bg inactive", "RightArrow active" }, game.Run ("tap Close"));
		game.Run ("tap SelectPlate");
		// Dragging 300 to the left brings a plate that a new game has not unlocked under x 100.
		// Tapping it shows the purchase dialogue instead of selecting it.
		Assert.Contains (Dialogue, game.Run ("drag 400 640 100 640", "tap 100 640"));
		// Closes the dialogue at 600 570, then drags back so the first plate is under x 100 again.
		game.Run ("tap 600 570", "drag 100 640 400 640");
		// Item number 0 gives sprite Plates/1 and PlateNo 1, so plate numbers count from one.
		Assert.Equal (new[] { "log: Player selected Item Number 0", "Plate shows sprite Plates/1", "bg inactive", "android: playSound(0, False)" }, game.Run ("tap 100 640"));
		Assert.Equal (1, AppController.PlateNo);
		// The plate chosen here must survive the load of level 7, which shows it again.
		var lines = game.Run ("tap RightArrow", "wait 0.1");
		Assert.Contains ("level 7 loaded", lines);
		Assert.Contains ("Plate shows sprite Plates/1", lines);
		Assert.Contains ("DonutHole active", lines);
	}

	[Fact]
	public void ACategoryRowShowsItsListAloneByTheDonutType () {
		var game = Played (6);
		game.Reach (7);
		// On the row at y 200, x 420 opens the icing list and titles it Categories/4. Then x 660
		// opens the toppings, and 1100 850 the fruits.
		Assert.Contains ("Title shows sprite Categories/4", game.Run ("tap 420 200"));
		Assert.Equal (new[] { "IcingDonutHole" }, ShownLists ());
		game.Run ("tap 660 200");
		Assert.Equal (new[] { "ToppingDonutHole" }, ShownLists ());
		game.Run ("tap 1100 850");
		Assert.Equal (new[] { "Fruits" }, ShownLists ());

		// The chosen donut decides which list a category opens: FullDonut swaps each Hole list for
		// its Full one.
		game.Reach (7, "FullDonut");
		game.Run ("tap 420 200");
		Assert.Equal (new[] { "IcingDonutFull" }, ShownLists ());
		game.Run ("tap 660 200");
		Assert.Equal (new[] { "ToppingDonutFull" }, ShownLists ());
	}

	[Fact]
	public void AnItemTappedInItsListShowsAndDragsAndAFlickKeepsTheListMoving () {
		var game = new Game ();
		game.Reach (7);
		game.Run ("tap 60 200");
		// Item 0 first shows an unnamed sprite, then Chocolate/1, after one texture is applied
		// with nothing transparent.
		Assert.Equal (new[] { "log: Player selected Item Number 0", "Chocolate active", "texture 100x100 applied, 0 pixels transparent", "Chocolate shows sprite (unnamed)", "Chocolate shows sprite Chocolate/1", "android: playSound(0, False)" }, game.Run ("tap 100 1000"));
		// The shown item starts at 360, 640, and a drag from there moves it to where the drag
		// ends.
		game.Run ("drag 360 640 400 700");
		Assert.Equal (new Vector3 (400, 700, 0), GameObject.Find ("Chocolate").transform.position);
		var list = (SubItemScroller_2) GameObject.Find ("ChocolateList").GetComponent (typeof (SubItemScroller_2));
		// A 60 pixel drag to the left on the list row. The scroll position must already be past
		// zero on release and still grow during the half second after, so the list keeps moving.
		game.Run ("drag 160 1000 100 1000");
		float lifted = list.scrollPosition.x;
		game.Run ("wait 0.5");
		Assert.True (lifted > 0 && list.scrollPosition.x > lifted);
	}

	[Fact]
	public void ALockedItemOpensTheDialogueAndOnlyAPurchaseOpensEveryItem () {
		var game = new Game ();
		game.Reach (7);
		game.Run ("tap 60 200", "tap 100 1000");
		// In a new game, with nothing played or bought, the chocolate list has locked items.
		Assert.True (Locks () > 0);
		// Items sit 200 apart from x 100, so x 300 is the second one, which is locked.
		Assert.Contains (Dialogue, game.Run ("tap 300 1000"));
		Assert.True (AppController.showPurchaseDialogue && AppController.isDialogue);
		// While the dialogue is up, taps and drags print nothing and the item stays at 360, 640.
		Assert.Empty (game.Run ("tap 100 1000", "drag 360 640 400 700"));
		Assert.Equal (new Vector3 (360, 640, 0), GameObject.Find ("Chocolate").transform.position);
		Assert.Equal (new[] { "android: playSound(0, False)" }, game.Run ("tap 600 570"));
		Assert.False (AppController.showPurchaseDialogue || AppController.isDialogue);

		game.Run ("tap 300 1000");
		// Buying only asks for the purchase. isPurchased stays 0 until OnPurchaseSuccess reaches
		// the Purchased object.
		Assert.Equal (new[] { "android: playSound(0, False)", "android: generateGAEvent(UX, Purchased, Buy, null)", "android: callInApp()" }, game.Run ("tap 225 580"));
		Assert.Equal (0, AppController.isPurchased);
		GameObject.Find ("Purchased").SendMessage ("OnPurchaseSuccess");
		// A successful purchase stores Purchased = 1, closes the dialogue and removes every lock.
		// Then x 700 picks the fourth item, sprite Chocolate/4.
		Assert.Contains ("prefs Purchased = 1", game.Run ("wait 0.1"));
		Assert.Equal (1, AppController.isPurchased);
		Assert.False (AppController.showPurchaseDialogue || AppController.isDialogue);
		Assert.Equal (0, Locks ());
		Assert.Contains ("Chocolate shows sprite Chocolate/4", game.Run ("tap 700 1000"));

		// A new run reads Purchased = 1 back from prefs, so the list opens without locks.
		game.Reach (7);
		Assert.Equal (1, AppController.isPurchased);
		Assert.Equal (0, Locks ());
	}

	[Fact]
	public void DoneEatAndMainMenuEndTheRoundAndTheNextRoundDecoratesAgain () {
		var game = new Game ();
		game.Reach (7);
		game.Run ("tap 60 200", "tap 100 1000");
		var lines = game.Run ("tap Done");
		// Done hides the scroller, shows Eat and MainMenu and the GameLoopEnd interstitial before
		// any texture work, and finally hides itself. Eight untouched textures are applied in
		// between.
		Assert.Equal (new[] { "android: playSound(0, False)", "Scroller inactive", "Eat active", "MainMenu active", "chartboost shows GameLoopEnd" }, lines.Take (5));
		Assert.Equal (8, lines.Count (l => l == "texture 100x100 applied, 0 pixels transparent"));
		Assert.Equal ("Done inactive", lines.Last ());
		// After Done the item can no longer be dragged.
		game.Run ("drag 360 640 400 700");
		Assert.Equal (new Vector3 (360, 640, 0), GameObject.Find ("Chocolate").transform.position);
		Assert.Equal (new[] { "android: playSound(0, False)", "Eat inactive", "android: generateGAEvent(UX, touch, Eat, null)" }, game.Run ("tap Eat"));

		// The item is centred at 360, 640 with a 100x100 texture. The tap at 380, 660 is 20 right
		// and 20 up, at pixel (70, 70), and clears a 20x20 square from 60 to 79 on each axis: 400
		// pixels, with sound 1 for the bite.
		Assert.Equal (new[] { "texture 100x100 applied, 400 pixels transparent", "android: playSound(1, False)" }, game.Run ("tap 380 660"));
		var bitten = Bitten ("Chocolate");
		Assert.Equal (0, bitten.GetPixel (70, 70).a);
		Assert.Equal (0, bitten.GetPixel (60, 60).a);
		Assert.Equal (1, bitten.GetPixel (59, 70).a);
		Assert.Equal (1, bitten.GetPixel (70, 80).a);
		// The asset sprite's pixel stays opaque, so the bite must not alter the asset's own
		// texture.
		Assert.Equal (1, ((Sprite) Player.Assets ["Chocolate/1"]).texture.GetPixel (70, 70).a);

		// Going to the menu counts the round, so Played becomes 2.
		lines = game.Run ("tap MainMenu", "wait 0.1");
		Assert.Contains ("prefs Played = 2", lines);
		Assert.Contains ("chartboost shows MainMenu", lines);
		// Skip (1) leaves out the splash wait, since the game is already at the menu.
		game.Run (Game.Round (7).Skip (1).ToArray ());
		game.Run ("tap 60 200", "tap 100 1000", "drag 360 640 400 700");
		Assert.Equal (new Vector3 (400, 700, 0), GameObject.Find ("Chocolate").transform.position);
		// Tapping the item in the new round makes no bite sound, so eating does not carry over.
		Assert.DoesNotContain ("android: playSound(1, False)", game.Run ("tap 400 700"));
	}

	[Fact]
	public void AnItemOpensForGoodOnceEnoughDonutsAreMade () {
		var game = new Game ();
		game.Reach (7);
		// One finished round through Done and MainMenu makes gamePlayed 2 in the next run.
		game.Run ("tap Done", "tap MainMenu");
		game.Reach (7);
		Assert.Equal (2, AppController.gamePlayed);
		game.Run ("tap 60 200");
		// With two rounds played, the second item opens on Chocolate/2 without the dialogue, while
		// the third, at x 500, stays locked.
		var lines = game.Run ("tap 300 1000");
		Assert.Contains ("Chocolate shows sprite Chocolate/2", lines);
		Assert.DoesNotContain (lines, l => l.StartsWith ("label"));
		Assert.Contains (Dialogue, game.Run ("tap 500 1000"));
	}

	[Fact]
	public void RulesOfTheLastRowTheFallbackAdAndTheBiteAtTheEdge () {
		// With four rounds played, a scroll to the end of the plate list and a tap at x 722 select
		// the fourth plate.
		var game = Played (4);
		game.Reach (6);
		game.Run ("tap SelectPlate", "drag 400 640 100 640", "wait 1");
		Assert.Contains ("Plate shows sprite Plates/4", game.Run ("tap 722 640"));

		// Purchased = 1 opens every item from the first round.
		game = Played (1, purchased: 1);
		game.Reach (7);
		// On the category row, x 722 logs item number 5 and shows the topping list. A tap at 1100
		// 180 then changes nothing.
		Assert.Contains ("log: Player selected Item Number 5", game.Run ("tap 722 200"));
		Assert.Equal (new[] { "ToppingDonutHole" }, ShownLists ());
		game.Run ("tap 1100 180");
		Assert.Equal (new[] { "ToppingDonutHole" }, ShownLists ());
		// At the end of the topping list, x 722 picks item 3, the last one.
		game.Run ("drag 400 1000 100 1000", "wait 1");
		Assert.Contains ("log: Player selected Item Number 3", game.Run ("tap 722 1000"));

		// Showing GameLoopEnd once beforehand makes Done print the fallback interstitial line
		// instead.
		ChartBoostAndroid.showInterstitial ("GameLoopEnd");
		Assert.Contains ("admob shows an interstitial", game.Run ("tap Done"));
		game.Run ("tap Eat");
		// A bite near the lower left corner is cut off at the texture's edge. Exactly one texture
		// is applied, the near corner turns transparent and the far corners stay opaque, so
		// nothing wraps around.
		Assert.Equal (1, game.Run ("tap 312 592").Count (l => l.StartsWith ("texture 100x100 applied")));
		var edge = Bitten ("ToppingDonutHole");
		Assert.Equal (0, edge.GetPixel (5, 5).a);
		Assert.Equal (1, edge.GetPixel (95, 5).a);
		Assert.Equal (1, edge.GetPixel (5, 95).a);
	}
}
